/*
 * Movie texture stream on the unsupported base, so IsSupported is always false.
 */
using UnityEngine;

namespace Telletia.VideoStream.Unity
{
    public class MovieTextureStream : UnsuportedVideoStreamObservable
    {
        public MovieTextureStream()
        {
        }
    }
}
