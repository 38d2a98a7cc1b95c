/*
 * Camera-device video stream that always reports IsSupported as false. Both public constructors
 * chain into a private one that takes a device index: 0 when no device is given, otherwise the
 * device's Index. Dispose does nothing.
 */
using System;
using Telletia.VideoStream;
using UnityEngine;

namespace ArtVideoStream
{
    public class VideoStream_Camera_AVProLiveCam : AbstractVideoStreamObservable, IDisposable
    {
        public VideoStream_Camera_AVProLiveCam(GameObject cameraManagerPrefab)
            : this(cameraManagerPrefab, 0)
        { }

        public VideoStream_Camera_AVProLiveCam(GameObject cameraManagerPrefab, ImageProviderDevice device)
            : this(cameraManagerPrefab, device.Index)
        { }

        private VideoStream_Camera_AVProLiveCam(GameObject cameraManagerPrefab, int deviceIndex)
        { }

        public override bool IsSupported
        {
            get { return false; }
        }

        public void Dispose()
        { }
    }
}
