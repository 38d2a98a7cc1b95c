/*
 * Emits one StreamedImage wrapping the same fixed texture on every frame.
 */
using UnityEngine;
using UniRx;
using Telletia.VideoStream;

namespace Telletia.VideoStream.Unity
{
    public class TextureStream : AbstractVideoStreamObservable 
    {
        public TextureStream(Texture texture)
        {
            // Share makes all subscribers use one EveryUpdate subscription.
            observable = Observable.EveryUpdate()
                                   .Select(frameCount => new StreamedImage(texture))
                                   .Share();
        }

        public override bool IsSupported
        {
            get { return true; }
        }
    }
}
