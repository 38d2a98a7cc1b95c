// Stand-in for UnityEngine's Material (Unity engine).
// Keeps its shader and main texture; other shader properties are not kept.
namespace UnityEngine
{
    public partial class Material : Object
    {
        public Material(Shader shader) => this.shader = shader;

        public Shader shader { get; set; }
        public Texture mainTexture { get; set; }
        public Vector2 mainTextureOffset { get; set; } = Vector2.zero;
        public Vector2 mainTextureScale { get; set; } = Vector2.one;

        public void SetVector(string name, Vector4 value) { }
        public void SetMatrix(int nameID, Matrix4x4 value) { }
    }
}
