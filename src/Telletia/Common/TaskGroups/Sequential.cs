/*
 * Group with a single slot, so tasks are initialized and started one at a time in list order; it
 * starts paused until Start().
 */
namespace Telletia.Common.TaskGroups
{
    public sealed class Sequential : TaskGroup
    {
        public Sequential(string name, TaskGroupFillTotalProgressMode fillTotalProgressMode = TaskGroupFillTotalProgressMode.SetAsAverage,
            TaskGroupTaskRemovalStrategy taskRemovalStrategy = TaskGroupTaskRemovalStrategy.WaitForAllDisposed) :
            base(name, 1, fillTotalProgressMode, taskRemovalStrategy)
        {
            // No Op
        }
    }
}
