// Stand-in for UnityEngine's WebCamTexture and WebCamDevice (Unity engine): the device camera, a blank image of its size.
namespace UnityEngine
{
    public partial struct WebCamDevice
    {
        public string name { get; set; }
        public bool isFrontFacing { get; set; }
    }

    public partial class WebCamTexture : Texture
    {
        // The device's cameras: one back camera.
        public static WebCamDevice[] devices { get; set; } = { new WebCamDevice { name = "Camera 0" } };

        public WebCamTexture() : this(null, 1280, 720) { }
        public WebCamTexture(string deviceName) : this(deviceName, 1280, 720) { }
        public WebCamTexture(int requestedWidth, int requestedHeight) : this(null, requestedWidth, requestedHeight) { }
        public WebCamTexture(int requestedWidth, int requestedHeight, int requestedFPS) : this(null, requestedWidth, requestedHeight) { }
        public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight, int requestedFPS) : this(deviceName, requestedWidth, requestedHeight) { }

        public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight)
        {
            width = requestedWidth;
            height = requestedHeight;
        }

        public bool isPlaying { get; private set; }
        // A new camera image every frame while playing.
        public bool didUpdateThisFrame => isPlaying;
        public int videoRotationAngle => 0;
        public bool videoVerticallyMirrored => false;

        public void Play() { isPlaying = true; }
        public void Pause() { isPlaying = false; }
        public void Stop() { isPlaying = false; }
    }
}
