// Stand-in for UnityEngine's WebCamTexture pixel read (Unity engine); the camera side is the AR stand-in's.
namespace UnityEngine
{
    public partial class WebCamTexture : Texture
    {
        public Color32[] GetPixels32(Color32[] colors) => colors;
    }
}
