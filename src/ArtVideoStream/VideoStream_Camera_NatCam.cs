/*
 * Camera video stream whose IsSupported is always false. The parameterless constructor selects
 * device index 0, and the other passes the device's Index on to the private constructor.
 */
using Telletia.VideoStream;
using System;
using UniRx;
using UnityEngine;
using Object = UnityEngine.Object;

namespace ArtVideoStream
{
    public class VideoStream_Camera_NatCam : AbstractVideoStreamObservable
    {
        public VideoStream_Camera_NatCam() : this(0)
        { }

        public VideoStream_Camera_NatCam(ImageProviderDevice device)
            : this(device.Index)
        { }

        private VideoStream_Camera_NatCam(int deviceIndex)
        { }

        #region IObservableVideoStream

        public override bool IsSupported
        {
            get { return false; }
        }

        #endregion
    }
}
