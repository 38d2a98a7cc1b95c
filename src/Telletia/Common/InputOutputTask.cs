using System;
using UniRx;

namespace Telletia.Common {
  /// <summary>
  /// A Task receiving an InputT and producing an OutputT.
  /// </summary>
  public abstract class InputOutputTask<InputT, OutputT> : OutputTask<OutputT>, System.IObserver<InputT> {
    public virtual void OnCompleted() { }


    public virtual void OnError(Exception error) {
      Subject.OnError(error);
    }


    public virtual void OnNext(InputT value) { }
  }
}
