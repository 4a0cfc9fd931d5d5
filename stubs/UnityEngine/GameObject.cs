// Stand-in for the Unity engine (UnityEngine.GameObject): components, activation, messages, blank placeholders.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_activeSelf = true;
        internal bool m_placeholder;    // blank stand-in for a prefab that has no file: fills what a prefab would have wired
        internal bool m_asset;          // loaded from Resources: no frame loop until instantiated
        private Transform m_transform;

        // Set by the host: the kinds of component a blank placeholder has when asked for one, as its prefab would.
        public static Predicate<Type> placeholderComponents;

        public int layer;

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            m_transform = new Transform();
            Attach(m_transform);
            if (inScene) PlayerLoop.AddRoot(this);
        }

        public Transform transform
        {
            get { return m_transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return m_activeSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = m_transform; t != null; t = t.parent)
                    if (!t.gameObject.m_activeSelf) return false;
                return !m_asset && !m_destroyed;
            }
        }

        public Animation animation
        {
            get { return GetComponent<Animation>(); }
        }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value) return;
            bool was = activeInHierarchy;
            m_activeSelf = value;
            PlayerLoop.ActiveChanged(this, was);
        }

        internal void Attach(Component c)
        {
            c.m_gameObject = this;
            m_components.Add(c);
        }

        public Component AddComponent(Type componentType)
        {
            var c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c);
            if (m_placeholder) FillFields(c, c.transform, 0);
            PlayerLoop.Added(c);
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        // A component added to a blank placeholder gets blank children for the objects its prefab would have wired;
        // a field of a [Serializable] class gets an instance, as Unity's serializer makes, wired under a child of its name.
        private static void FillFields(object o, Transform parent, int depth)
        {
            if (depth > 6) return;
            for (Type t = o.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Only public fields are filled here, while Unity's serializer also fills
                    // private fields marked [SerializeField].
                    if (!f.IsPublic) continue;
                    if (f.GetValue(o) != null) continue;
                    Type ft = f.FieldType;
                    Component wired = typeof(Component).IsAssignableFrom(ft) ? Wired(parent, f.Name, ft) : null;
                    if (wired != null)
                        f.SetValue(o, wired);
                    else if (ft.IsArray && (typeof(Component).IsAssignableFrom(ft.GetElementType()) || ft.GetElementType() == typeof(GameObject)))
                        f.SetValue(o, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft == typeof(GameObject))
                        f.SetValue(o, parent.FindOrMake(f.Name).gameObject);
                    else if (ft == typeof(Transform))
                        f.SetValue(o, parent.FindOrMake(f.Name));
                    else if (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract)
                    {
                        GameObject child = parent.FindOrMake(f.Name).gameObject;
                        Component existing = child.GetComponent(ft);
                        if (existing == null)
                        {
                            existing = (Component)Activator.CreateInstance(ft, true);
                            child.Attach(existing);
                            FillFields(existing, child.transform, depth + 1);
                            PlayerLoop.Added(existing);
                        }
                        f.SetValue(o, existing);
                    }
                    else if (IsSerializableClass(ft))
                    {
                        object value = Activator.CreateInstance(ft);
                        f.SetValue(o, value);
                        FillFields(value, parent.FindOrMake(f.Name), depth + 1);
                    }
                }
        }

        // A plain [Serializable] class of the game's, which Unity stores by value inside a component.
        internal static bool IsSerializableClass(Type t)
        {
            return t.IsSerializable && t.IsClass && !t.IsAbstract && !t.IsGenericType && t.Assembly != typeof(object).Assembly
                && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null;
        }

        // A part the host already put in the placeholder: a descendant of that name carrying the type.
        private static Component Wired(Transform t, string name, Type type)
        {
            foreach (Transform child in t.m_children)
            {
                Component found = child.gameObject.name == name ? child.gameObject.GetComponent(type) : null;
                if ((found ?? (found = Wired(child, name, type))) != null) return found;
            }
            return null;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_components)
                if (type.IsInstanceOfType(c) && !c.m_destroyed) return c;
            // Unity's GetComponent never adds a component. On a placeholder this stub adds one of
            // the asked type when the host's predicate accepts it, and that component's Awake and
            // OnEnable run at once if the placeholder is active.
            if (m_placeholder && !type.IsAbstract && placeholderComponents != null && placeholderComponents(type)) return AddComponent(type);
            return null;
        }

        public T GetComponent<T>() where T : Component
        {
            return GetComponent(typeof(T)) as T;
        }

        public T[] GetComponents<T>() where T : Component
        {
            var list = new List<T>();
            foreach (Component c in m_components)
                if (c is T t && !c.m_destroyed) list.Add(t);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            return m_transform.FirstInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component
        {
            return m_transform.AllInChildren<T>(includeInactive);
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!activeInHierarchy) return;
            bool found = false;
            foreach (Component c in m_components.ToArray())
                if (c is MonoBehaviour mb && !c.m_destroyed)
                    found |= mb.CallMessage(methodName, value);
            if (!found && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        public static GameObject Find(string name)
        {
            // Only an exact name matches here, while Unity also accepts a path of names separated
            // by '/'.
            foreach (GameObject go in PlayerLoop.AllObjects())
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }
    }
}
