namespace Telletia.Common
{
    using System;
    using System.Collections;
    using UnityEngine;

    /// <summary>
    ///     A class which performs an asynchronous operation and reports it's progress via the TaskGroups it belongs to.
    /// </summary>
    public abstract class Task : IDisposable
    {
        private TaskGroup group = null;

        private long currentProgress = 0;
        private long previousProgress = 0;
        private long totalProgress = 0;
        private TaskStatus status = TaskStatus.Created;
        private string label = string.Empty;
        private string errorMessage = string.Empty;
        private bool ignoreProgress = false;

        private Func<bool> conditionFunction = null;

        private Action<Exception> exceptionAction = null;

        /// <summary>
        ///     Intializes a new Task, and adds it to TaskGroup.Default.
        /// </summary>
        protected Task()
        {
            Group = TaskGroup.Default;
        }

        public event Action<TaskStatus, TaskStatus> OnStatusChanged;

        /// <summary>
        ///     Gets or sets the group of this Task.
        /// </summary>
        public TaskGroup Group
        {
            get
            {
                return group;
            }
            set
            {
                if (group != null)
                {
                    group.RemoveTask(this, value == null);
                }
                group = value;
                if (group != null)
                {
                    group.AddTasks(this);
                }
            }
        }

        /// <summary>
        ///     Gets the progress ratio for the task.
        /// </summary>
        public float ProgressRatio
        {
            get
            {
                return totalProgress <= 0 ? 0f : (float)currentProgress / totalProgress;
            }
        }

        /// <summary>
        ///     Gets or sets the current progress of this task. The value has to be equal or greater than the previous progress for it to change.
        /// </summary>
        public long CurrentProgress
        {
            get
            {
                return currentProgress;
            }
            protected set
            {
                if (value < previousProgress)
                {
                    return;
                }
                previousProgress = value;
                currentProgress = value;
            }
        }

        /// <summary>
        ///     Gets or sets the total progress for this task.
        /// </summary>
        public long TotalProgress
        {
            get
            {
                return totalProgress;
            }
            set
            {
                totalProgress = value;
            }
        }

        /// <summary>
        ///     Gets or sets the status of this task.
        /// </summary>
        public TaskStatus Status
        {
            get
            {
                return status;
            }
            set
            {
                if (status == value)
                {
                    return;
                }
                if (value == TaskStatus.Done && CurrentProgress == 0)
                {
                    CurrentProgress = TotalProgress;
                }

                var previousStatus = status;
                if (OnStatusChanged != null)
                {
                    OnStatusChanged(previousStatus, value);
                }
                status = value;
                OnStatusChangedImpl(value);
            }
        }

        /// <summary>
        ///     Gets or sets the label associated with this task.
        /// </summary>
        public string Label
        {
            get
            {
                return label;
            }
            set
            {
                label = value;
            }
        }

        /// <summary>
        ///     Gets or sets the error message associated with this task.
        /// </summary>
        public string ErrorMessage
        {
            get
            {
                return errorMessage;
            }
            set
            {
                errorMessage = value;
            }
        }

        /// <summary>
        ///     Gets or sets a boolean determining whether this task should be taken in account when computing the group's total progress.
        /// </summary>
        public bool IgnoreProgress
        {
            get
            {
                return ignoreProgress;
            }
            set
            {
                ignoreProgress = value;
            }
        }

        /// <summary>
        ///     Gets or sets a function which will be executed right before starting the task.
        ///     The task will be marked as done if this function returns false.
        /// </summary>
        public Func<bool> ConditionFunction
        {
            get
            {
                return conditionFunction;
            }
            set
            {
                conditionFunction = value;
            }
        }

        /// <summary>
        ///     Gets or sets the action to execute in case of an exception.
        /// </summary>
        public Action<Exception> ExceptionAction
        {
            get
            {
                return exceptionAction;
            }
            set
            {
                exceptionAction = value;
            }
        }

        /// <summary>
        ///     Disposes this task.
        ///     The task will be removed from the group at the next opportunity.
        /// </summary>
        public void Dispose()
        {
            if (status == TaskStatus.Disposed)
            {
                return;
            }
            Status = TaskStatus.Disposed;
        }

        public Coroutine WaitUntilDone()
        {
            return Coroutines.AddAndWait(WaitUntilDoneImpl());
        }

        /// <summary>
        ///     Override to implement status-specific behaviour.
        /// </summary>
        public virtual void Update()
        {
            // No Op
        }

        public void SetGroupWithoutAddingTheTask(TaskGroup group)
        {
            this.group = group;
        }

        protected virtual void OnStatusChangedImpl(TaskStatus newStatus)
        {
            // No Op
        }

        /// <summary>
        ///     Computes the current progress value from a 0.0f to 1.0f ratio.
        /// </summary>
        /// <param name="ratio">Input ratio, has to be in the 0.0f to 1.0f range.</param>
        /// <returns>The current progress value, rounded down to whole percents of the total progress.</returns>
        protected long CurrentProgressFromRatio(float ratio)
        {
            return TotalProgress * (long)(ratio * 100f) / 100L;
        }

        protected void ExceptionOccured(Exception exception)
        {
            if (exceptionAction != null)
            {
                exceptionAction(exception);
            }
        }

        private IEnumerator WaitUntilDoneImpl()
        {
            while (status < TaskStatus.Done)
            {
                yield return null;
            }
        }
    }
}
