// Stand-in for UnityEngine's Texture2D.EncodeToPNG (Unity engine): PNG written with StbImageWriteSharp.
using System.IO;
using StbImageWriteSharp;

namespace UnityEngine
{
    public partial class Texture2D
    {
        public byte[] EncodeToPNG()
        {
            var data = new byte[width * height * 4];
            // Unity's rows go from the bottom up, the PNG's from the top down.
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    var c = pixels[y * width + x];
                    int i = ((height - 1 - y) * width + x) * 4;
                    data[i] = c.r; data[i + 1] = c.g; data[i + 2] = c.b; data[i + 3] = c.a;
                }
            var stream = new MemoryStream();
            new ImageWriter().WritePng(data, width, height, ColorComponents.RedGreenBlueAlpha, stream);
            return stream.ToArray();
        }
    }
}
