/*
 * GoogleVR is not included into the asset package to avoid project clustering
 */

using Telletia.VideoStream;

namespace ArtVideoStream
{
    public class VideoStream_File_GoogleVRVideoPlayer : AbstractVideoStreamObservable
    {
        public VideoStream_File_GoogleVRVideoPlayer(string filepath, bool loop = true)
        { }

        #region IObservableVideoStream

        public override bool IsSupported
        {
            get { return false; }
        }

        #endregion
    }
}
