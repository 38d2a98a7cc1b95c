/*
 * Publishes OutputT values through a Subject that observers reach via Subscribe; each error passes
 * through ExceptionOccured on its way to an observer, and the subject is disposed and released
 * once the task status becomes Disposed.
 */
using System;
using UniRx;

namespace Telletia.Common {
  /// <summary>
  /// A Task producing an OutputT.
  /// </summary>
  public abstract class OutputTask<OutputT> : Task, System.IObservable<OutputT> {
    protected Subject<OutputT> Subject = new Subject<OutputT>();


    public IDisposable Subscribe(System.IObserver<OutputT> observer) {
      return Subject.DoOnError((error) => ExceptionOccured(error)).Subscribe(observer);
    }


    protected override void OnStatusChangedImpl(TaskStatus newStatus) {
      base.OnStatusChangedImpl(newStatus);

      if (newStatus == TaskStatus.Disposed) {
        Subject.Dispose();
        Subject = null;
      }
    }
  }
}
