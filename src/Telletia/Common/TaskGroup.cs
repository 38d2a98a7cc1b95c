/*
 * Runs a list of Task objects frame by frame, limits how many are initializing or started at once,
 * and aggregates their progress. Each group owns a GameObject whose TaskGroupMonoBehaviour calls
 * Update every frame. Pausing stops new tasks from starting and defers clearing, but tasks already
 * in the list keep updating. Tasks advance in list order: Created tasks are initialized first,
 * Initialized tasks are started next, and Done tasks are disposed on the following pass. The
 * chained overloads link output tasks to input tasks through observables inside one group, and a
 * finished running group clears its list and, by default, disposes itself.
 */
namespace Telletia.Common
{
    using Telletia.Common.Internal;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;
    using UniRx;

    /// <summary>
    /// A class which allows you to launch tasks in sequence or in parallel while reporting progress
    /// via the CurrentProgress, TotalProgress and ProgressRatio properties.
    ///
    /// Note: You can also use IsPaused to suspend&resume all operations, like Pause&Play buttons on a media player.
    /// </summary>
    public class TaskGroup : IDisposable
    {
        private const int DefaultGroupParallelTaskCount = 1;
        /// <summary>
        /// Every Task joins this group in its constructor; the private constructor starts it and
        /// sets NeverDispose, so it keeps running after it empties.
        /// </summary>
        public static readonly TaskGroup Default = new TaskGroup();

        private string name = null;
        private GameObject gameObject = null;

        /// <summary>
        /// FindNextTaskToRun scans this list from the front, so tasks added earlier are initialized
        /// and started first.
        /// </summary>
        private List<Task> tasks = new List<Task>();

        /// <summary>
        /// Upper bound on tasks counted as Initializing or Started during one Update; a task that
        /// goes from Created straight to Initialized still takes a slot for that frame.
        /// </summary>
        private int parallelTaskCount = DefaultGroupParallelTaskCount;
        /// <summary>
        /// Groups other than Default begin paused, so tasks added before Start() are updated but
        /// none is initialized or started.
        /// </summary>
        private bool isPaused = true;

        /// <summary>
        /// Rebuilt on every Update as sums over tasks whose IgnoreProgress is false; disposed tasks
        /// still in the list are included.
        /// </summary>
        private long currentProgress = 0;
        private long totalProgress = 0;
        private float progressRatio = 0f;
        private string currentLabel = string.Empty;

        private bool isDone = false;

        private Action<Task, Exception> exceptionAction = null;

        private string currentErrorMessage = string.Empty;

        /// <summary>
        /// Decides what TotalProgress a task that reports zero receives once no task is still
        /// waiting to initialize; see the end of Update.
        /// </summary>
        private TaskGroupFillTotalProgressMode fillTotalProgressMode = TaskGroupFillTotalProgressMode.SetAsAverage;
        private TaskGroupTaskRemovalStrategy taskRemovalStrategy = TaskGroupTaskRemovalStrategy.WaitForAllDisposed;
        private TaskGroupDisposalStrategy groupDisposalStrategy = TaskGroupDisposalStrategy.DisposeWhenDone;

        /// <summary>
        /// ProgressRatio is scaled into the range between these two bounds, and each setter
        /// recomputes it at once.
        /// </summary>
        private float minimumProgressRatio = 0.0f;
        private float maximumProgressRatio = 1.0f;

        /// <summary>
        /// Initializes a new TaskGroup with the given name and number of concurrent tasks.
        /// </summary>
        /// <param name="name">The group name</param>
        /// <param name="parallelTaskCount">Number of tasks which can be started simultaneously</param>
        public TaskGroup(string name, int parallelTaskCount, TaskGroupFillTotalProgressMode fillTotalProgressMode = TaskGroupFillTotalProgressMode.SetAsAverage,
            TaskGroupTaskRemovalStrategy taskRemovalStrategy = TaskGroupTaskRemovalStrategy.WaitForAllDisposed)
        {
            this.name = name;
            this.parallelTaskCount = parallelTaskCount;
            this.fillTotalProgressMode = fillTotalProgressMode;
            this.taskRemovalStrategy = taskRemovalStrategy;

            // The GameObject survives scene loads, so the group keeps updating across them until
            // Dispose destroys it.
            gameObject = new GameObject("TaskGroup_" + name);
            UnityEngine.Object.DontDestroyOnLoad(gameObject);

            TaskGroupMonoBehaviour monoBehaviour = gameObject.AddComponent<TaskGroupMonoBehaviour>();
            monoBehaviour.TaskGroup = this;
        }

        /// <summary>
        /// Initializes the default TaskGroup, which runs one task at a time and is never disposed.
        /// </summary>
        private TaskGroup()
            : this("Default", DefaultGroupParallelTaskCount, TaskGroupFillTotalProgressMode.SetAsAverage, TaskGroupTaskRemovalStrategy.WaitForAllDisposed)
        {
            // The chained constructor already passes the first two values; NeverDispose is what
            // differs, and Start() lets Default run tasks without an explicit call.
            fillTotalProgressMode = TaskGroupFillTotalProgressMode.SetAsAverage;
            taskRemovalStrategy = TaskGroupTaskRemovalStrategy.WaitForAllDisposed;
            groupDisposalStrategy = TaskGroupDisposalStrategy.NeverDispose;
            Start();
        }

        public Task[] Tasks
        {
            get
            {
                // Returns a copy, so callers can iterate it while Update changes the list.
                return tasks.ToArray();
            }
        }

        /// <summary>
        /// Gets the sum of all tasks CurrentProgress of this TaskGroup.
        /// </summary>
        public long CurrentProgress
        {
            get
            {
                return currentProgress;
            }
        }

        /// <summary>
        /// Gets the sum of all tasks TotalProgress of this TaskGroup.
        /// </summary>
        public long TotalProgress
        {
            get
            {
                return totalProgress;
            }
        }

        /// <summary>
        /// Gets the value of CurrentProgress/TotalProgress.
        /// </summary>
        public float ProgressRatio
        {
            get
            {
                return progressRatio;
            }
        }

        /// <summary>
        /// Gets the label of the last task started.
        /// </summary>
        public string CurrentLabel
        {
            get
            {
                return currentLabel;
            }
        }

        /// <summary>
        /// Gets a boolean indicating whether this TaskGroup has completed all of its tasks.
        /// </summary>
        public bool IsDone
        {
            get
            {
                return isDone;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this TaskGroup can process tasks.
        /// </summary>
        public bool IsPaused
        {
            get
            {
                return isPaused;
            }
            set
            {
                isPaused = value;
            }
        }

        public Action<Task, Exception> ExceptionAction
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

        public string CurrentErrorMessage
        {
            get
            {
                return currentErrorMessage;
            }
        }

        public float MinimumProgressRatio
        {
            get
            {
                return minimumProgressRatio;
            }
            set
            {
                minimumProgressRatio = value;
                ComputeProgressRatio();
            }
        }

        public float MaximumProgressRatio
        {
            get
            {
                return maximumProgressRatio;
            }
            set
            {
                maximumProgressRatio = value;
                ComputeProgressRatio();
            }
        }

        public TaskGroupDisposalStrategy DisposalStrategy
        {
            get
            {
                return groupDisposalStrategy;
            }
            set
            {
                groupDisposalStrategy = value;
            }
        }

        public void Start()
        {
            IsPaused = false;
        }

        public void AddTasks(params Task[] tasks)
        {
            foreach (var task in tasks)
            {
                // A task's constructor puts it in TaskGroup.Default, so a direct call takes it out
                // of that list first; through the Task.Group setter Group already returns this
                // group and nothing is found, while re-adding a task already here moves it to the
                // end.
                if (task.Group.tasks.Contains(task))
                {
                    task.Group.tasks.Remove(task);
                }
                this.tasks.Add(task);
                // Sets the field directly, since the Group setter would call AddTasks again.
                task.SetGroupWithoutAddingTheTask(this);

                var localTask = task;
                // One handler is appended per group the task ever joins, which is why each handler
                // checks the task's current group first.
                task.ExceptionAction += (exception) =>
                {
                    // Only the group that holds the task reports its errors
                    if (localTask.Group != this)
                    {
                        return;
                    }
                    if (exceptionAction != null)
                    {
                        exceptionAction(localTask, exception);
                    }
                    else
	                {
                        Debug.LogError("TaskGroup " + name + " has encountered an error: " + exception);
                    }
                };
            }
        }

        /// <summary>
        /// The Task.Group setter passes false unless the new group is null, so moving a task
        /// between groups keeps it alive.
        /// </summary>
        public void RemoveTask(Task task, bool disposeTask = true)
        {
            if (disposeTask)
            {
                task.Dispose();
            }
            tasks.Remove(task);
        }

        #region Chained task generation methods

        /// <summary>
        /// Each task joins this group in argument order, so the producer sits ahead of its
        /// consumer; t2 subscribes to t1's output and is returned as the observable for further
        /// links. Input tasks that start in WaitingForInputData are never picked by
        /// FindNextTaskToRun until a value moves them on.
        /// </summary>
        public IObservable<T2> AddChainedTasks<T1, T2>(OutputTask<T1> t1, InputOutputTask<T1, T2> t2)
        {
            t1.Group = this;
            t2.Group = this;

            t1.Subscribe(t2);

            return t2;
        }

        /// <summary>
        /// Longer overloads extend the shorter chain one link at a time; the new last task joins
        /// the group after subscribing, which still places it last in the list.
        /// </summary>
        public IObservable<T3> AddChainedTasks<T1, T2, T3>(OutputTask<T1> t1, InputOutputTask<T1, T2> t2, InputOutputTask<T2, T3> t3)
        {
            var io = AddChainedTasks(t1, t2);
            io.Subscribe(t3);

            t3.Group = this;

            return t3;
        }

        public IObservable<T4> AddChainedTasks<T1, T2, T3, T4>(OutputTask<T1> t1, InputOutputTask<T1, T2> t2, InputOutputTask<T2, T3> t3, InputOutputTask<T3, T4> t4)
        {
            var io = AddChainedTasks(t1, t2, t3);
            io.Subscribe(t4);

            t4.Group = this;

            return t4;
        }

        public IObservable<T5> AddChainedTasks<T1, T2, T3, T4, T5>(OutputTask<T1> t1, InputOutputTask<T1, T2> t2, InputOutputTask<T2, T3> t3, InputOutputTask<T3, T4> t4, InputOutputTask<T4, T5> t5)
        {
            var io = AddChainedTasks(t1, t2, t3, t4);
            io.Subscribe(t5);

            t5.Group = this;

            return t5;
        }

        public void AddChainedTasks<T1>(OutputTask<T1> t1, InputTask<T1> t2)
        {
            t1.Group = this;
            t2.Group = this;

            t1.Subscribe(t2);
        }

        public void AddChainedTasks<T1, T2>(OutputTask<T1> t1, InputOutputTask<T1, T2> t2, InputTask<T2> t3)
        {
            var io = AddChainedTasks(t1, t2);
            io.Subscribe(t3);

            t3.Group = this;
        }

        public void AddChainedTasks<T1, T2, T3>(OutputTask<T1> t1, InputOutputTask<T1, T2> t2, InputOutputTask<T2, T3> t3, InputTask<T3> t4)
        {
            var io = AddChainedTasks(t1, t2, t3);
            io.Subscribe(t4);

            t4.Group = this;
        }

        public void AddChainedTasks<T1, T2, T3, T4>(OutputTask<T1> t1, InputOutputTask<T1, T2> t2, InputOutputTask<T2, T3> t3, InputOutputTask<T3, T4> t4, InputTask<T4> t5)
        {
            var io = AddChainedTasks(t1, t2, t3, t4);
            io.Subscribe(t5);

            t5.Group = this;
        }

        #endregion Chained task generation methods

        /// <summary>
        /// Waits until the task group completes.
        /// </summary>
        /// <returns>
        /// The waiting coroutine, should be immediately waited upon.
        /// </returns>
        public Coroutine WaitUntilDone()
        {
            // Yields one frame at a time until IsDone; only Update refreshes IsDone, so a group
            // that is never updated never finishes.
            return Coroutines.AddAndWait(WaitUntilDoneImpl());
        }

        /// <summary>
        /// Disposing each task runs its Disposed cleanup; destroying the GameObject stops the
        /// behaviour from calling Update.
        /// </summary>
        public void Dispose()
        {
            foreach (var task in tasks)
            {
                task.Dispose();
            }
            tasks.Clear();

            UnityEngine.Object.Destroy(gameObject);
        }

        /// <summary>
        ///     This method is used by Telletia.Common.Internal.TaskGroupMonoBehaviour to drive Telletia.Common.TaskGroup
        ///     as well as its child Telletia.Common.Task.
        /// </summary>
        public void Update()
        {
            // isDone is cleared by any task that is neither Done nor Disposed, so an empty list
            // counts as done.
            int numberOfTasksBeingProcessed = 0;
            isDone = true;

            // Update tasks to compute progress and dispose finished ones.
            currentProgress = 0;
            totalProgress = 0;

            // Every task is updated even while paused, so work already under way keeps
            // progressing.
            foreach (var task in tasks)
            {
                task.Update();

                if (!task.IgnoreProgress)
                {
                    currentProgress += task.CurrentProgress;
                    totalProgress += task.TotalProgress;
                }

                switch (task.Status)
                {
                    case TaskStatus.Done:
                        // Disposed right away, so the status check below sees Disposed and the
                        // task no longer holds a slot.
                        task.Dispose();
                        break;
                    case TaskStatus.Disposed:
                        break;
                    default:
                        isDone = false;
                        break;
                }

                // Counts slots in use; a task waiting on asynchronous work in Initializing holds
                // its slot across frames.
                switch (task.Status)
                {
                    case TaskStatus.Initializing:
                    case TaskStatus.Started:
                        numberOfTasksBeingProcessed++;
                        break;
                }
            }

            // Under DisposeWhenDone, a started group with no tasks left destroys itself, including
            // one that is still empty at its first running Update.
            if (!isPaused && isDone)
            {
                tasks.Clear();
                if (groupDisposalStrategy == TaskGroupDisposalStrategy.DisposeWhenDone)
                {
                    Dispose();
                }
            }

            // Under WaitForAllDisposed, disposed tasks stay listed until the whole group is done,
            // keeping their totals in the sums.
            if (taskRemovalStrategy == TaskGroupTaskRemovalStrategy.RemoveWhenDisposed)
            {
                tasks.RemoveAll((task) => { return task.Status == TaskStatus.Disposed; });
            }

            ComputeProgressRatio();

            if (isPaused)
            {
                return;
            }

            // Start new tasks if we can.
            while (numberOfTasksBeingProcessed < parallelTaskCount)
            {
                // Trace with one slot and two Custom tasks A and B: frame 1 moves A from Created
                // to Initializing, which A turns into Initialized at once; frame 2 finds no busy
                // task and initializes B; frame 3 starts A, which runs and becomes Done; frame 4
                // disposes A and starts B; frame 5 disposes B and the group is done.
                var taskToRun = FindNextTaskToRun();
                if (taskToRun == null)
                {
                    break;
                }

                switch (taskToRun.Status)
                {
                    case TaskStatus.Created:
                        taskToRun.Status = TaskStatus.Initializing;
                        break;
                    case TaskStatus.Initialized:
                        // Empty labels and error messages keep the previous values, so
                        // CurrentLabel names the last started task that had a label.
                        if (!String.IsNullOrEmpty(taskToRun.Label))
                        {
                            currentLabel = taskToRun.Label;
                        }
                        if (!String.IsNullOrEmpty(taskToRun.ErrorMessage))
                        {
                            currentErrorMessage = taskToRun.ErrorMessage;
                        }
                        taskToRun.Status = TaskStatus.Started;
                        break;
                }

                // Counted whatever status the task reached, even if it went straight on to
                // Initialized or Done during the assignment above.
                numberOfTasksBeingProcessed++;
            }

            // Group has tasks and none of them is still waiting to be initialized.
            if (tasks.Count > 0 && tasks.Find((task) =>
                (task.Status <= TaskStatus.Initialized && task.Status != TaskStatus.WaitingForInputData)) == null)
            {
                // Reached once no task is at or before Initialized in TaskStatus order, apart from
                // tasks waiting for input; it runs again every frame but changes nothing once no
                // total is zero.
                long average = 0;
                var unvalidatedTotalProgressBuffer = new List<Task>();
                // Walks backwards so that, under SetAsPrevious, zero-total tasks are buffered
                // until the nearest earlier nonzero task. Example totals [300, 0, 0, 600]: the
                // average is 900 / 4 = 225, so SetAsAverage gives both zeros 225 and SetAsPrevious
                // gives both 300.
                for (int i = tasks.Count - 1; i >= 0; i--)
                {
                    var currentTask = tasks[i];

                    if (currentTask.TotalProgress == 0)
                    {
                        if (average == 0)
                        {
                            // Computed once, by integer division over all listed tasks including
                            // zeros and disposed ones; 10000 is used when every total is zero.
                            average = tasks.Sum((a) => a.TotalProgress) / tasks.Count;
                            if (average == 0)
                            {
                                average = 10000;
                            }
                        }

                        switch (fillTotalProgressMode)
                        {
                            case TaskGroupFillTotalProgressMode.SetAsAverage:
                                currentTask.TotalProgress = average;
                                break;
                            case TaskGroupFillTotalProgressMode.SetAsPrevious:
                                unvalidatedTotalProgressBuffer.Add(currentTask);
                                break;
                        }
                    }
                    else
                    {
                        foreach (var unvalidatedTask in unvalidatedTotalProgressBuffer)
                        {
                            unvalidatedTask.TotalProgress = currentTask.TotalProgress;
                        }
                        unvalidatedTotalProgressBuffer.Clear();
                    }
                }

                // Zero-total tasks with no earlier nonzero task, such as the first of [0, 500],
                // fall back to the average, here 250.
                foreach (var unvalidatedTask in unvalidatedTotalProgressBuffer)
                {
                    unvalidatedTask.TotalProgress = average;
                }
            }
        }

        private Task FindNextTaskToRun()
        {
            foreach (var task in tasks)
            {
                switch (task.Status)
                {
                    case TaskStatus.Created:
                        return task;
                    default:
                        break;
                }
            }
            foreach (var task in tasks)
            {
                switch (task.Status)
                {
                    case TaskStatus.Initialized:
                        // A failing condition marks the task Done without starting it, and the
                        // scan goes on; Update disposes it on its next pass.
                        if (task.ConditionFunction != null && !task.ConditionFunction())
                        {
                            task.Status = TaskStatus.Done;
                            break;
                        }
                        return task;
                    default:
                        break;
                }
            }
            return null;
        }

        private IEnumerator WaitUntilDoneImpl()
        {
            while (!IsDone)
            {
                yield return null;
            }
        }

        /// <summary>
        /// Example with minimum 0.5 and maximum 1.0: 40 of 100 gives 0.4 * 0.5 + 0.5 = 0.7; a zero
        /// total gives the minimum.
        /// </summary>
        private void ComputeProgressRatio()
        {
            progressRatio = totalProgress <= 0 ? 0f : (float)currentProgress / totalProgress;
            progressRatio *= (maximumProgressRatio - minimumProgressRatio);
            progressRatio += minimumProgressRatio;
        }
    } // class TaskGroup
}
