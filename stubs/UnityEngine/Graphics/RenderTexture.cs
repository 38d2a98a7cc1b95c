// Stand-in for UnityEngine's RenderTexture (Unity engine): a size, no GPU side.
namespace UnityEngine
{
    public partial class RenderTexture
    {
        public static RenderTexture active { get; set; }
        public int anisoLevel { get; set; }
        public bool useMipMap { get; set; }

        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }

        public void DiscardContents() { }
    }
}
