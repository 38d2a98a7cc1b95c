// Stand-in for UnityEngine's Texture2D (Unity engine): a size and a pixel buffer, no GPU side.
namespace UnityEngine
{
    public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

    public partial class Texture2D : Texture
    {
        internal Color32[] pixels;
        public TextureFormat format { get; internal set; }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            format = textureFormat;
            pixels = new Color32[width * height];
        }

        public Color32[] GetPixels32() => (Color32[])pixels.Clone();

        public void SetPixels32(Color32[] colors) => System.Array.Copy(colors, pixels, System.Math.Min(colors.Length, pixels.Length));

        // No render target holds pixels here, so reading from the active one leaves the buffer as is.
        public void ReadPixels(Rect source, int destX, int destY) { }

        public void Apply() { }
    }
}
