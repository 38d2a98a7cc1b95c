// Stand-in for UnityEngine's Texture2D.LoadImage (Unity engine): PNG/JPG decoded with StbImageSharp.
using System;
using StbImageSharp;

namespace UnityEngine
{
    public partial class Texture2D
    {
        public bool LoadImage(byte[] data, bool markNonReadable = false)
        {
            ImageResult image;
            try { image = ImageResult.FromMemory(data, ColorComponents.RedGreenBlueAlpha); }
            catch (Exception) { return false; }
            width = image.Width;
            height = image.Height;
            format = TextureFormat.RGBA32;
            pixels = new Color32[width * height];
            // Unity's rows go from the bottom up, the decoder's from the top down.
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    int i = ((height - 1 - y) * width + x) * 4;
                    pixels[y * width + x] = new Color32(image.Data[i], image.Data[i + 1], image.Data[i + 2], image.Data[i + 3]);
                }
            return true;
        }
    }
}
