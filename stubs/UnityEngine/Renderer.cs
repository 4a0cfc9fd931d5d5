// Stand-in for the Unity engine's Renderer and Material: nothing is drawn; a material keeps its texture offsets.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material m_material;

        public Material material
        {
            get { return m_material ?? (m_material = new Material()); }
        }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, Vector2> m_offsets = new Dictionary<string, Vector2>();

        public void SetTextureOffset(string propertyName, Vector2 offset)
        {
            m_offsets[propertyName] = offset;
        }

        public Vector2 GetTextureOffset(string propertyName)
        {
            return m_offsets.TryGetValue(propertyName, out Vector2 v) ? v : Vector2.zero;
        }
    }
}
