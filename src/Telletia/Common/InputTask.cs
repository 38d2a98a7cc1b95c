using System;
using UniRx;

namespace Telletia.Common {
  /// <summary>
  /// A Task receiving an input of InputT only.
  /// </summary>
  public abstract class InputTask<InputT> : Task, System.IObserver<InputT> {
    public virtual void OnCompleted() { }


    public virtual void OnError(Exception error) { }


    public virtual void OnNext(InputT value) { }
  }
}
