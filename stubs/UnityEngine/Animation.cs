// Stand-in for the Unity engine's legacy animation: Animation, AnimationClip, AnimationState, PlayMode, WrapMode.
// Nothing is drawn; a state keeps when it was played (Time.time) and how it wraps.
using System.Collections.Generic;
using System.Globalization;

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

    // A clip file in Resources holds the clip's length in seconds, as text.
    public sealed class AnimationClip : Object
    {
        public float length { get; internal set; }

        internal static AnimationClip FromText(string name, string text)
        {
            return new AnimationClip { name = name, length = float.Parse(text.Trim(), CultureInfo.InvariantCulture) };
        }
    }

    public sealed class AnimationState
    {
        internal AnimationClip m_clip;
        internal float m_startTime = -1f;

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
            AnimationState state = this[animation];
            if (state == null) return false;
            if (mode == PlayMode.StopAll)
                foreach (AnimationState s in m_states.Values) s.m_startTime = -1f;
            state.m_startTime = Time.time;
            return true;
        }

        public void Stop(string name)
        {
            AnimationState state = this[name];
            if (state != null) state.m_startTime = -1f;
        }
    }
}
