/*
 * Wraps a device camera's WebCamTexture as a frame stream. Every constructor reduces to a factory,
 * and the shared pipeline creates the texture only when the first subscriber connects. It then
 * starts the texture and pauses or resumes it along with the application. Frames are emitted only
 * on updates where the camera is playing and delivered a new image, each carrying flip and
 * rotation data read from the texture. When the last subscriber leaves, the pause hook is released
 * and the texture is paused, stopped and destroyed.
 */
using System;
using System.Linq;
using UnityEngine;
using UniRx;
using Telletia.VideoStream;

namespace Telletia.VideoStream.Unity
{
    public class WebCamStream : AbstractVideoStreamObservable
    {
        #region Static fields

        private static ImageProviderDevice[] _AvailableDevices;

        #endregion

        #region Properties

        public WebCamTexture webCamTexture { get; private set; }

        public static ImageProviderDevice[] AvailableDevices {
            get {
                if (_AvailableDevices == null) {
                    // Built once from WebCamTexture.devices and cached statically. Each entry's
                    // index is its position in that array, and devices connected later do not
                    // appear.
                    _AvailableDevices = WebCamTexture.devices.Select((d, i) => new ImageProviderDevice(d.name, d.isFrontFacing ? ImageProviderDevice.FrontFacingStatus.FrontFacing : ImageProviderDevice.FrontFacingStatus.BackFacing, i)).ToArray ();
                }
                return _AvailableDevices;
            }
        }

        #endregion

        #region Fields

        readonly Func<WebCamTexture> factory;

        // Pause
        IDisposable disposablePause;

        #endregion

        #region Constructors/Destructors

        public WebCamStream(WebCamDevice webCamDevice)
            : this(webCamDevice.name)
        { }

        public WebCamStream(ImageProviderDevice device)
            : this(device.Name)
        { }

        public WebCamStream()
            : this(() => new WebCamTexture())
        { }

        public WebCamStream(int requestedWidth, int requestedHeight, int requestedFPS)
            : this(() => new WebCamTexture(requestedWidth, requestedHeight, requestedFPS))
        { }

        public WebCamStream(int requestedWidth, int requestedHeight)
            : this(() => new WebCamTexture(requestedWidth, requestedHeight))
        { }

        public WebCamStream(string deviceName, int requestedWidth, int requestedHeight)
            : this(() => new WebCamTexture(deviceName, requestedWidth, requestedHeight))
        { }

        public WebCamStream(string deviceName, int requestedWidth, int requestedHeight, int requestedFPS)
            : this(() => new WebCamTexture(deviceName, requestedWidth, requestedHeight, requestedFPS))
        { }

        public WebCamStream(string deviceName)
            : this(() => new WebCamTexture(deviceName))
        { }

        WebCamStream(Func<WebCamTexture> factory)
        {
            this.factory = factory;

            // With Share, DoOnSubscribe runs when the first subscriber connects and DoOnCancel
            // runs when the last one disposes, so one texture serves all subscribers. OnSubscribe
            // runs before EveryUpdate starts, so the Where filter always finds a texture.
            observable = Observable
                .EveryUpdate()
                .DoOnSubscribe(OnSubscribe)
                .DoOnCancel(OnCancel)
                .Where(frameCount => webCamTexture.isPlaying && webCamTexture.didUpdateThisFrame)
                .Select(OnSelect)
                .Share();
        }

        #endregion

        #region IObservableVideoStream

        public override bool IsSupported
        {
            // True when the cached device list has at least one entry.
            get { return AvailableDevices.Any(); }
        }

        #endregion

        #region UniRx methods



        void OnSubscribe()
        {
            webCamTexture = factory();
            OnPause(false);
            
            // EveryApplicationPause emits true on pause and false on resume, which OnPause maps to
            // Pause and Play.
            disposablePause = Observable.EveryApplicationPause().Subscribe(OnPause);
            
        }

        void OnCancel()
        {
            if (disposablePause != null) disposablePause.Dispose();
            OnPause(true);

            if (webCamTexture != null) webCamTexture.Stop();
            if (webCamTexture != null) UnityEngine.GameObject.Destroy(webCamTexture);
        }

        StreamedImage OnSelect(long frameCount)
        {
            var rotationAngle = webCamTexture.videoRotationAngle;
            // Angles of 180 or more are reduced by 180 and set the portrait flag, which flips x
            // and toggles the vertical mirror. For example, 270 on an unmirrored texture becomes
            // 90, with scale (-1, -1), offset (1, 1) and a true last argument because 90 is
            // non-zero. An angle of 0 gives identity scale and offset and false.
            var isPortrait = (rotationAngle >= 180);
            if (isPortrait) rotationAngle -= 180;
            var isMirrored = isPortrait ^ webCamTexture.videoVerticallyMirrored;
            var scale = new Vector2(isPortrait ? -1 : 1, isMirrored ? -1 : 1);
            var offset = new Vector2(isPortrait ? 1 : 0, isMirrored ? 1 : 0);
            return new StreamedImage(webCamTexture, scale, offset, rotationAngle != 0);
        }

        #endregion

        protected void OnPause(bool pause)
        {
            if (webCamTexture != null)
            {
                if (pause) webCamTexture.Pause();
                else webCamTexture.Play();
            }
        }
    }
}
