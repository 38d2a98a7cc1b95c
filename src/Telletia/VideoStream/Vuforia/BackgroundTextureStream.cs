/*
 * Background texture stream on the unsupported base, so IsSupported is always false.
 */
namespace Telletia.VideoStream.Vuforia
{
    public class BackgroundTextureStream : UnsuportedVideoStreamObservable
    {
        public BackgroundTextureStream()
        { }
    }
}
