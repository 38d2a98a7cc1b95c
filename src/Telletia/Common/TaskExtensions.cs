namespace Telletia.Common
{
    using System;

    public static class TaskExtensions
    {
        /// <summary>
        ///     Sets the label for this task.
        /// </summary>
        /// <typeparam name="T">Type of the task.</typeparam>
        /// <param name="task">The task.</param>
        /// <param name="label">The value of label.</param>
        /// <returns>The parameter task.</returns>
        public static T WithLabel<T>(this T task, string label) where T : Task
        {
            task.Label = label;
            return task;
        }

        /// <summary>
        ///     Makes this task ignore its progress value it the computation of the group's total progress.
        /// </summary>
        /// <typeparam name="T">Type of the task.</typeparam>
        /// <param name="task">The task.</param>
        /// <returns>The parameter task.</returns>
        public static T WithIgnoreProgress<T>(this T task) where T : Task
        {
            task.IgnoreProgress = true;
            return task;
        }

        /// <summary>
        ///     Sets a function which will be executed right before starting the task.
        ///     The task will be marked as done if this function returns false.
        /// </summary>
        /// <typeparam name="T">Type of the task.</typeparam>
        /// <param name="task">The task.</param>
        /// <returns>The parameter task.</returns>
        public static T WithCondition<T>(this T task, Func<bool> conditionFunction) where T : Task
        {
            task.ConditionFunction = conditionFunction;
            return task;
        }

        /// <summary>
        ///     Sets the function which will be called if an exception occurs during the processing of this task.
        /// </summary>
        /// <typeparam name="T">Type of the task.</typeparam>
        /// <param name="task">The task.</param>
        /// <returns>The parameter task.</returns>
        public static T WithExceptionAction<T>(this T task, Action<Exception> exceptionAction) where T : Task
        {
            task.ExceptionAction = exceptionAction;
            return task;
        }

        /// <summary>
        ///     Sets the error message for this task.
        /// </summary>
        /// <typeparam name="T">Type of the task.</typeparam>
        /// <param name="task">The task.</param>
        /// <param name="errorMessage">The value of error message.</param>
        /// <returns>The parameter task.</returns>
        public static T WithErrorMessage<T>(this T task, string errorMessage) where T : Task
        {
            task.ErrorMessage = errorMessage;
            return task;
        }
    }
} // namespace Telletia.Common
