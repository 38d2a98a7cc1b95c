/*
 * Task that runs an Action synchronously when the group starts it; an exception goes to
 * ExceptionOccured and from there to the task's ExceptionAction, where its group's handler reports
 * it, and the task ends Done either way.
 */
namespace Telletia.Common.Tasks
{
    using System;

    public class Custom: Task
    {
        private readonly Action action;

        public Custom(Action action)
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
                        action();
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
