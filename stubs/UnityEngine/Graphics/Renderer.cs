// Stand-in for UnityEngine's Renderer and MeshRenderer (Unity engine).
namespace UnityEngine
{
    public partial class Renderer : Component
    {
        Material[] m_Materials = new Material[1];

        public bool receiveShadows { get; set; } = true;
        public Rendering.ShadowCastingMode shadowCastingMode { get; set; } = Rendering.ShadowCastingMode.On;
        public Material[] materials { get => m_Materials; set => m_Materials = value ?? new Material[0]; }
        /// <summary>
        /// Unity's material getter clones the shared one; here both give one object.
        /// </summary>
        public Material sharedMaterial { get => material; set => material = value; }

        public Material material
        {
            get => m_Materials.Length > 0 ? m_Materials[0] : null;
            set { if (m_Materials.Length == 0) m_Materials = new Material[1]; m_Materials[0] = value; }
        }
    }

    public partial class MeshRenderer : Renderer { }
}
