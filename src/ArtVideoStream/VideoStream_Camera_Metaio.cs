/*
 * Metaio is not included into the asset package to avoid clustering
 */

using System;
using Telletia.VideoStream;
using UnityEngine;

namespace ArtVideoStream
{
    /// <summary>
    /// Camera video stream whose IsSupported is always false. A prefab plus an optional device
    /// select the device index, which is 0 when no device is given.
    /// </summary>
    public class VideoStream_Camera_Metaio : AbstractVideoStreamObservable, IDisposable
    {
        private Texture2D texture;
        private const string glIssueEventName = "Metaio";
        private int nativeTextureId;

        public VideoStream_Camera_Metaio(GameObject sdkPrefab)
            : this(sdkPrefab, 0)
        { }

        public VideoStream_Camera_Metaio(GameObject sdkPrefab, ImageProviderDevice device)
            : this(sdkPrefab, device.Index)
        { }

        /// <summary>
        /// Both public constructors end here, with deviceIndex taken from device.Index or fixed at
        /// 0.
        /// </summary>
        private VideoStream_Camera_Metaio(GameObject sdkPrefab, int deviceIndex)
        { }

        public override bool IsSupported
        {
            get { return false; }
        }

        public void Dispose()
        { }
    }
}
