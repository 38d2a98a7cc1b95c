/*
 * Base for streams whose IsSupported is always false and whose Dispose does nothing.
 */
using System;

namespace Telletia.VideoStream
{
    public abstract class UnsuportedVideoStreamObservable : AbstractVideoStreamObservable, IDisposable
    {
        protected UnsuportedVideoStreamObservable()
        { }

        public override bool IsSupported
        {
            get { return false; }
        }

        public void Dispose()
        { }
    }
}
