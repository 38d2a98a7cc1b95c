/*
 * Base for video sources. Subclasses assign the protected observable in their constructors, and
 * Subscribe forwards each observer straight to it.
 */
using System;
using UniRx;

namespace Telletia.VideoStream
{
    public abstract class AbstractVideoStreamObservable : IObservableVideoStream
    {
        protected IObservable<StreamedImage> observable;

        public abstract bool IsSupported { get; }

        protected AbstractVideoStreamObservable()
        { }

        public System.IDisposable Subscribe(IObserver<StreamedImage> observer)
        {
            return observable.Subscribe(observer);
        }
    }
}
