// Stand-in for the Unity engine's yield instructions: what a coroutine may wait on.
namespace UnityEngine
{
    public class YieldInstruction
    {
        internal virtual bool keepWaiting
        {
            get { return false; }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        private readonly float m_until;

        public WaitForSeconds(float seconds)
        {
            // The deadline is fixed here at construction, unlike Unity, which counts from each
            // yield.
            m_until = Time.time + seconds;
        }

        internal override bool keepWaiting
        {
            get { return Time.time < m_until; }
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }

        internal override bool keepWaiting
        {
            get { return !isDone; }
        }
    }
}
