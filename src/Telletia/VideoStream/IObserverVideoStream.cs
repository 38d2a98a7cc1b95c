using System;
using System.Collections.Generic;

namespace Telletia.VideoStream
{
    /// <summary>
    /// An observer of StreamedImage that is also a disposable collection of disposables.
    /// </summary>
    public interface IObserverVideoStream : IObserver<StreamedImage>, ICollection<IDisposable>, IDisposable
    {
    }
}
