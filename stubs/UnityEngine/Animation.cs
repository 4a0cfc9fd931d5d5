// Stand-in for the Unity engine's legacy animation: Animation, AnimationClip, AnimationState, PlayMode, WrapMode.
// Nothing is drawn; a state keeps its clip and how it wraps.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum PlayMode
    {
        StopSameLayer = 0,
        StopAll = 4,
    }

    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Loop = 2,
    }

    public sealed class AnimationClip : Object
    {
        public float length { get; }
    }

    public sealed class AnimationState
    {
        internal AnimationClip m_clip;

        public WrapMode wrapMode;
    }

    public sealed class Animation : Behaviour
    {
        private readonly Dictionary<string, AnimationState> m_states = new Dictionary<string, AnimationState>();

        public AnimationState this[string name]
        {
            get { return m_states.TryGetValue(name, out AnimationState s) ? s : null; }
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            if (clip != null) m_states[newName] = new AnimationState { m_clip = clip };
        }

        public AnimationClip GetClip(string name)
        {
            return this[name]?.m_clip;
        }

        public bool Play(string animation, PlayMode mode)
        {
            return this[animation] != null;
        }

        public void Stop(string name)
        {
        }
    }
}
