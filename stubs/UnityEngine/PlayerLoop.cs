// Stand-in for the Unity engine's player loop: Awake/OnEnable/Start/Update/LateUpdate/OnGUI/OnDisable/OnDestroy,
// coroutines, and destruction at the end of the frame it falls due. The host (stubs/Player) calls Step once a frame.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        private static readonly List<GameObject> s_roots = new List<GameObject>();
        private static readonly List<KeyValuePair<Object, float>> s_destroyQueue = new List<KeyValuePair<Object, float>>();

        internal static void AddRoot(GameObject go)
        {
            if (!s_roots.Contains(go)) s_roots.Add(go);
        }

        internal static void RemoveRoot(GameObject go)
        {
            s_roots.Remove(go);
        }

        // Every live object in the scene, parents before children.
        public static List<GameObject> AllObjects()
        {
            var list = new List<GameObject>();
            foreach (GameObject root in s_roots.ToArray()) Collect(root.transform, list);
            return list;
        }

        private static void Collect(Transform t, List<GameObject> list)
        {
            if (t.m_destroyed) return;
            list.Add(t.gameObject);
            foreach (Transform c in t.m_children.ToArray()) Collect(c, list);
        }

        // The whole scene is dropped; used when the host starts over.
        public static void Reset()
        {
            foreach (GameObject go in s_roots.ToArray()) DestroyNow(go);
            s_roots.Clear();
            s_destroyQueue.Clear();
            Time.Reset();
        }

        internal static void Added(Component c)
        {
            if (c.m_gameObject.activeInHierarchy) Wake(c);
        }

        internal static void Awaken(GameObject go)
        {
            if (go.activeInHierarchy) WakeTree(go.transform);
        }

        private static void WakeTree(Transform t)
        {
            if (!t.gameObject.m_activeSelf) return;
            foreach (Component c in t.gameObject.m_components.ToArray()) Wake(c);
            foreach (Transform child in t.m_children.ToArray()) WakeTree(child);
        }

        private static void Wake(Component c)
        {
            if (c.m_destroyed || !(c is MonoBehaviour mb)) return;
            if (!c.m_awoken)
            {
                c.m_awoken = true;
                mb.CallMessage("Awake", null);
            }
            if (mb.enabled && !c.m_enabledCalled && c.m_gameObject.activeInHierarchy)
            {
                c.m_enabledCalled = true;
                mb.CallMessage("OnEnable", null);
            }
        }

        private static void Sleep(Component c)
        {
            if (!(c is MonoBehaviour mb) || !c.m_enabledCalled) return;
            c.m_enabledCalled = false;
            mb.CallMessage("OnDisable", null);
        }

        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (now == wasActive) return;
            if (now) WakeTree(go.transform);
            else SleepTree(go.transform);
        }

        private static void SleepTree(Transform t)
        {
            foreach (Component c in t.gameObject.m_components.ToArray())
            {
                Sleep(c);
                if (c is MonoBehaviour mb) mb.StopAllCoroutines();
            }
            foreach (Transform child in t.m_children.ToArray()) SleepTree(child);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!b.m_gameObject.activeInHierarchy) return;
            if (b.enabled) Wake(b);
            else Sleep(b);
        }

        // Destroyed at the end of the first frame at least t seconds (Time.time) from now.
        internal static void QueueDestroy(Object obj, float t)
        {
            if (!s_destroyQueue.Exists(p => p.Key == obj)) s_destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.m_children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.m_components.ToArray()) DestroyComponent(c);
                go.m_destroyed = true;
                if (go.transform.parent != null) go.transform.parent.m_children.Remove(go.transform);
                s_roots.Remove(go);
            }
            else if (obj is Component comp)
            {
                // Destroying a Transform here destroys its whole game object; Unity refuses that
                // with an error and leaves the object in place.
                if (comp is Transform) DestroyNow(comp.m_gameObject);
                else { DestroyComponent(comp); comp.m_gameObject.m_components.Remove(comp); }
            }
            else obj.m_destroyed = true;
        }

        private static void DestroyComponent(Component c)
        {
            if (c.m_destroyed) return;
            if (c is MonoBehaviour mb)
            {
                Sleep(c);
                mb.StopAllCoroutines();
                if (c.m_awoken) mb.CallMessage("OnDestroy", null);
            }
            c.m_destroyed = true;
        }

        // One frame: Start for new behaviours, Update, coroutines, LateUpdate, OnGUI, then the destructions due.
        public static void Step(float deltaTime)
        {
            Time.Advance(deltaTime);
            List<MonoBehaviour> live = LiveBehaviours();
            // Unity also calls FixedUpdate during its frame; this stub never calls it.
            foreach (MonoBehaviour mb in live)
                if (!mb.m_started && IsLive(mb)) { mb.m_started = true; mb.CallMessage("Start", null); }
            foreach (MonoBehaviour mb in live)
                if (IsLive(mb)) mb.CallMessage("Update", null);
            foreach (MonoBehaviour mb in LiveBehaviours(true))
                foreach (Coroutine co in mb.m_coroutines.ToArray())
                    if (!mb.m_destroyed && mb.m_gameObject.activeInHierarchy) co.Step();
            foreach (MonoBehaviour mb in live)
                if (IsLive(mb)) mb.CallMessage("LateUpdate", null);
            GUI.labels.Clear();
            // OnGUI is called once a frame here, while Unity calls it once per GUI event, such as
            // layout and repaint, so GUI.labels reflects a single pass.
            foreach (MonoBehaviour mb in live)
                if (IsLive(mb)) mb.CallMessage("OnGUI", null);
            int due;
            while ((due = s_destroyQueue.FindIndex(p => p.Value <= Time.time)) >= 0)
            {
                Object o = s_destroyQueue[due].Key;
                s_destroyQueue.RemoveAt(due);
                DestroyNow(o);
            }
        }

        private static bool IsLive(MonoBehaviour mb)
        {
            return !mb.m_destroyed && mb.enabled && mb.m_gameObject.activeInHierarchy;
        }

        private static List<MonoBehaviour> LiveBehaviours(bool withDisabled = false)
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in AllObjects())
                if (go.activeInHierarchy)
                    foreach (Component c in go.m_components)
                        if (c is MonoBehaviour mb && c.m_awoken && (withDisabled || mb.enabled)) list.Add(mb);
            return list;
        }
    }

    // A running coroutine: steps its enumerator each frame once what it yielded is done.
    public sealed class Coroutine : YieldInstruction
    {
        private readonly MonoBehaviour m_owner;
        private readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        private object m_waitFor;
        internal bool m_done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_owner = owner;
            m_stack.Push(routine);
        }

        internal override bool keepWaiting
        {
            get { return !m_done; }
        }

        internal void Stop()
        {
            m_done = true;
            m_owner.m_coroutines.Remove(this);
        }

        internal void Step()
        {
            if (m_done) return;
            if (m_waitFor is YieldInstruction y && y.keepWaiting) return;
            m_waitFor = null;
            while (m_stack.Count > 0)
            {
                IEnumerator top = m_stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogError(e.ToString());
                    Stop();
                    return;
                }
                if (m_done) return;
                if (!more) { m_stack.Pop(); continue; }
                object cur = top.Current;
                if (cur is IEnumerator nested) { m_stack.Push(nested); continue; }
                m_waitFor = cur;
                return;
            }
            Stop();
        }
    }
}
