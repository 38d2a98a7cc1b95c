/*
 * Group with several slots, two by default, for tasks initializing or started at once; like every
 * group except Default it starts paused until Start().
 */
namespace Telletia.Common.TaskGroups
{
    public sealed class Parallel : TaskGroup
    {
        public Parallel(string name, int parallelTaskCount = 2, TaskGroupFillTotalProgressMode fillTotalProgressMode = TaskGroupFillTotalProgressMode.SetAsAverage,
            TaskGroupTaskRemovalStrategy taskRemovalStrategy = TaskGroupTaskRemovalStrategy.WaitForAllDisposed) :
            base (name, parallelTaskCount, fillTotalProgressMode, taskRemovalStrategy)
        {
            // No Op
        }
    }
}
