/*
 * Chain head that produces a value from a function. It needs no input, so it stays Created until
 * the group initializes it; on start it emits the result and completes, or sends the function's
 * exception to subscribers through OnError, and it ends Done either way.
 */
namespace Telletia.Common.Tasks
{
    using System;
    using UniRx;

    public class CustomOutput<OutputT> : OutputTask<OutputT>
    {
        private readonly Func<OutputT> action;

        public CustomOutput(Func<OutputT> action)
        {
            this.action = action;
        }

        protected override void OnStatusChangedImpl(TaskStatus newStatus)
        {
            base.OnStatusChangedImpl(newStatus);

            switch (newStatus)
            {
                case TaskStatus.Initializing:
                    Status = TaskStatus.Initialized;
                    break;

                case TaskStatus.Started:
                    try
                    {
                        Subject.OnNext(action());
                        Subject.OnCompleted();
                    }
                    catch (Exception exception)
                    {
                        Subject.OnError(exception);
                    }
                    Status = TaskStatus.Done;
                    break;
            }
        }
    }
}
