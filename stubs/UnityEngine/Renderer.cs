// Stand-in for the Unity engine's Renderer and Material: nothing is drawn.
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
        public void SetTextureOffset(string propertyName, Vector2 offset)
        {
        }
    }
}
