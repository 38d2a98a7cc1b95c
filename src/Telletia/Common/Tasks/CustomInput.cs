/*
 * Chain end that runs an Action on the value it receives. It waits in WaitingForInputData, stores
 * the value and becomes Initialized when one arrives, and calls the action only when the group
 * starts it, using the last value received. Exceptions go to ExceptionOccured, and the task ends
 * Done either way.
 */
namespace Telletia.Common.Tasks
{
    using System;

    public class CustomInput<InputT> : InputTask<InputT>
    {
        private readonly Action<InputT> action;
        private InputT data;

        public CustomInput(Action<InputT> action)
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
                        action(data);
                    }
                    catch (Exception exception)
                    {
                        ExceptionOccured(exception);
                    }
                    Status = TaskStatus.Done;
                    break;
            }
        }
    }
}
