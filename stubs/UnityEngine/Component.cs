// Stand-in for the Unity engine: Component, Behaviour and MonoBehaviour (messages, coroutines, Invoke).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_gameObject;
        internal bool m_awoken;
        internal bool m_started;
        internal bool m_enabledCalled;

        public GameObject gameObject
        {
            get { return m_gameObject; }
        }

        public Transform transform
        {
            get { return m_gameObject.transform; }
        }

        public override string name
        {
            get { return m_gameObject.name; }
            set { m_gameObject.name = value; }
        }

        public Renderer renderer
        {
            get { return GetComponent<Renderer>(); }
        }

        public Component GetComponent(Type type)
        {
            return m_gameObject.GetComponent(type);
        }

        public T GetComponent<T>() where T : Component
        {
            return m_gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>() where T : Component
        {
            return m_gameObject.GetComponents<T>();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            return m_gameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component
        {
            return m_gameObject.GetComponentsInChildren<T>(includeInactive);
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            m_gameObject.SendMessage(methodName, value, options);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            m_gameObject.SendMessage(methodName, null, options);
        }
    }

    public class Behaviour : Component
    {
        private bool m_enabled = true;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                PlayerLoop.EnabledChanged(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> m_coroutines = new List<Coroutine>();

        public static void print(object message)
        {
            Debug.Log(message);
        }

        // Calls a lifecycle or message method by name (any access level), with or without its one argument.
        internal bool CallMessage(string methodName, object value)
        {
            for (Type t = GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = null;
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == methodName && mi.GetParameters().Length <= 1 && (m == null || (mi.GetParameters().Length == 1) == (value != null)))
                        m = mi;
                if (m == null) continue;
                object[] args = m.GetParameters().Length == 0 ? null : new object[] { value };
                try
                {
                    object ret = m.Invoke(this, args);
                    if (ret is IEnumerator e) StartCoroutine(e);
                }
                catch (TargetInvocationException ex)
                {
                    Debug.LogError(ex.InnerException.ToString());
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Unlike Unity, which refuses with an error to start a coroutine on an inactive game
        /// object, this stub starts it and runs its first step whether or not the object is active.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine(this, routine);
            m_coroutines.Add(co);
            co.Step();
            return co;
        }

        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            // A name with no such method ends in a NullReferenceException in this stub, where
            // Unity logs an error that the coroutine couldn't be started.
            MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            object[] args = m.GetParameters().Length == 0 ? null : new object[] { value };
            return StartCoroutine((IEnumerator)m.Invoke(this, args));
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in m_coroutines.ToArray()) co.Stop();
        }

        /// <summary>
        /// Invoke and InvokeRepeating run here as ordinary coroutines, so StopAllCoroutines cancels
        /// them; in Unity it does not, and CancelInvoke is needed.
        /// </summary>
        public void Invoke(string methodName, float time)
        {
            StartCoroutine(InvokeLater(methodName, time, -1f));
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            StartCoroutine(InvokeLater(methodName, time, repeatRate));
        }

        private IEnumerator InvokeLater(string methodName, float time, float repeatRate)
        {
            yield return new WaitForSeconds(time);
            do
            {
                CallMessage(methodName, null);
                if (repeatRate < 0) yield break;
                yield return new WaitForSeconds(repeatRate);
            } while (true);
        }
    }
}
