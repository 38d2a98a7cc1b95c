/*
 * Chain step that maps its input through a function and forwards the result. The received value is
 * stored and the task readied at once; when the group starts it, the function runs synchronously
 * and its result, followed by completion, goes to subscribers. An exception goes to subscribers
 * with OnError rather than to ExceptionOccured, and the task ends Done either way.
 */
namespace Telletia.Common.Tasks
{
    using System;

    public class CustomInputOutput<InputT, OutputT> : InputOutputTask<InputT, OutputT>
    {
        private readonly Func<InputT, OutputT> action;
        private InputT data;

        public CustomInputOutput(Func<InputT, OutputT> action)
        {
            this.action = action;
            Status = TaskStatus.WaitingForInputData;
        }

        public override void OnNext(InputT value)
        {
            base.OnNext(value);

            data = value;
            Status = TaskStatus.Initializing;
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
                        Subject.OnNext(action(data));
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
