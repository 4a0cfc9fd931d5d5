// Stand-in for the Unity engine (UnityEngine.Transform): the hierarchy, Find/FindChild, local and world position.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> m_children = new List<Transform>();
        private Transform m_parent;

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get { return m_parent; }
            set
            {
                if (m_parent == value) return;
                bool was = gameObject.activeInHierarchy;
                SetParentRaw(value);
                PlayerLoop.ActiveChanged(gameObject, was);
            }
        }

        internal void SetParentRaw(Transform value)
        {
            if (m_parent != null) m_parent.m_children.Remove(this);
            else PlayerLoop.RemoveRoot(gameObject);
            m_parent = value;
            if (value != null) value.m_children.Add(this);
            else if (!gameObject.m_asset) PlayerLoop.AddRoot(gameObject);
        }

        internal void CopyFrom(Transform t)
        {
            localPosition = t.localPosition;
            localScale = t.localScale;
            localRotation = t.localRotation;
        }

        public Vector3 position
        {
            // Parent rotation is ignored here: only scale and offset compose, unlike Unity, which
            // also rotates the child's local position by the parents.
            get { return m_parent == null ? localPosition : m_parent.position + Vector3.Scale(m_parent.lossyScale, localPosition); }
            set { localPosition = m_parent == null ? value : Vector3.Scale(value - m_parent.position, m_parent.lossyScale.Inverse()); }
        }

        public Vector3 lossyScale
        {
            get { return m_parent == null ? localScale : Vector3.Scale(m_parent.lossyScale, localScale); }
        }

        public Quaternion rotation
        {
            // Returns the local rotation even under a rotated parent, unlike Unity, which composes
            // all parent rotations.
            get { return localRotation; }
            set { localRotation = value; }
        }

        public Matrix4x4 localToWorldMatrix
        {
            get { return Matrix4x4.TS(position, lossyScale); }
        }

        public Matrix4x4 worldToLocalMatrix
        {
            get { return Matrix4x4.TS(position, lossyScale).InverseTS(); }
        }

        public int childCount
        {
            get { return m_children.Count; }
        }

        public Transform GetChild(int index)
        {
            return m_children[index];
        }

        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
                if ((t = t.FindOrMake(part, t.gameObject.m_placeholder)) == null) return null;
            return t;
        }

        public Transform FindChild(string name)
        {
            return Find(name);
        }

        // A blank placeholder answers what its prefab would have held: a missing child is made, blank (unless !make).
        internal Transform FindOrMake(string name, bool make = true)
        {
            foreach (Transform c in m_children)
                if (c.gameObject.name == name && !c.m_destroyed) return c;
            if (!make) return null;
            var go = new GameObject(name, false);
            go.m_placeholder = true;
            go.m_asset = gameObject.m_asset;
            go.layer = gameObject.layer;
            go.transform.SetParentRaw(this);
            return go.transform;
        }

        public bool IsChildOf(Transform p)
        {
            for (Transform t = this; t != null; t = t.m_parent)
                if (t == p) return true;
            return false;
        }

        public IEnumerator GetEnumerator()
        {
            return m_children.ToArray().GetEnumerator();
        }

        internal T FirstInChildren<T>() where T : Component
        {
            T[] all = AllInChildren<T>(false);
            return all.Length > 0 ? all[0] : null;
        }

        internal T[] AllInChildren<T>(bool includeInactive) where T : Component
        {
            var list = new List<T>();
            Collect(list, includeInactive);
            return list.ToArray();
        }

        private void Collect<T>(List<T> list, bool includeInactive) where T : Component
        {
            if (!includeInactive && !gameObject.m_activeSelf) return;
            foreach (Component c in gameObject.m_components)
                if (c is T t && !c.m_destroyed) list.Add(t);
            foreach (Transform child in m_children) child.Collect(list, includeInactive);
        }
    }
}
