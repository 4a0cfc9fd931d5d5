// Stand-in for the Unity engine (UnityEngine.Object): names, destruction at the end of the frame it falls due, Instantiate by cloning.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string m_name;
        internal bool m_destroyed;

        public virtual string name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public static implicit operator bool(Object exists)
        {
            return !IsNull(exists);
        }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && IsNull(this);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        private static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.m_destroyed;
        }

        public override string ToString()
        {
            return m_name + " (" + GetType().Name + ")";
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (!IsNull(obj)) PlayerLoop.QueueDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (!IsNull(obj)) PlayerLoop.DestroyNow(obj);
        }

        /// <summary>
        /// The body is empty in this stub. Unity keeps such an object alive through a scene load,
        /// whereas here PlayerLoop.Reset destroys it along with every other root.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        public static Object FindObjectOfType(Type type)
        {
            // Inactive objects are searched too, which Unity's FindObjectOfType skips.
            foreach (GameObject go in PlayerLoop.AllObjects())
                foreach (Component c in go.m_components)
                    if (type.IsInstanceOfType(c) && !c.m_destroyed) return c;
            return null;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object o = Instantiate(original);
            Transform t = o is GameObject g ? g.transform : (o as Component)?.transform;
            if (t != null) { t.position = position; t.rotation = rotation; }
            return o;
        }

        public static Object Instantiate(Object original)
        {
            if (original is GameObject go) return Clone(go);
            if (original is Component c) return Clone(c.gameObject).GetComponent(c.GetType());
            // Any other kind of object comes back as itself, where Unity would return a new copy.
            return original;
        }

        // Copies the hierarchy and each component's fields, pointing references inside the copied tree at the copies;
        // a readonly field, which Unity doesn't store, keeps the copy's own value.
        private static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(original, map);
            foreach (var pair in map)
                if (pair.Key is Component src && !(src is Transform)) CopyFields(src, pair.Value, map);
            copy.name = original.name + "(Clone)";
            PlayerLoop.AddRoot(copy);
            PlayerLoop.Awaken(copy);
            return copy;
        }

        // A reference into the copied tree points at the copy; a [Serializable] class's object is copied by value.
        private static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            if (v is Object ov) return map.TryGetValue(ov, out Object mapped) ? mapped : v;
            if (v == null || !GameObject.IsSerializableClass(v.GetType())) return v;
            object copy = Activator.CreateInstance(v.GetType());
            CopyFields(v, copy, map);
            return copy;
        }

        private static void CopyFields(object src, object copy, Dictionary<Object, Object> map)
        {
            // Unlike Unity, which copies only serialized fields, every non-readonly field is
            // copied here, private and [NonSerialized] ones included. Lists and arrays are shared
            // by reference rather than copied.
            for (Type t = src.GetType(); t != null && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly) f.SetValue(copy, CopyValue(f.GetValue(src), map));
        }

        private static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, false);
            go.m_activeSelf = src.m_activeSelf;
            go.m_placeholder = src.m_placeholder;
            go.layer = src.layer;
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.CopyFrom(src.transform);
            foreach (Component c in src.m_components)
            {
                if (c is Transform) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(nc);
                map[c] = nc;
            }
            foreach (Transform child in src.transform.m_children.ToArray())
                CopyTree(child.gameObject, map).transform.SetParentRaw(go.transform);
            return go;
        }
    }
}
