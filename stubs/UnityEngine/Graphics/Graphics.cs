// Stand-in for UnityEngine's Graphics (Unity engine): copies pixels between Texture2Ds; render targets hold none.
namespace UnityEngine
{
    public static partial class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat) { }

        public static void CopyTexture(Texture src, Texture dst)
        {
            if (src is Texture2D s && dst is Texture2D d) d.SetPixels32(s.pixels);
        }
    }
}
