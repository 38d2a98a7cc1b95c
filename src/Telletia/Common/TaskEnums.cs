/*
 * Enumerations for task groups (how total progress is filled, when tasks are removed, when the
 * group is disposed) and for the stages of a task; they only declare names and values.
 */
using UnityEngine;

namespace Telletia.Common
{
	public enum TaskGroupFillTotalProgressMode
	{
		SetAsAverage = 0,
		SetAsPrevious = 1
	}

	public enum TaskGroupTaskRemovalStrategy
	{
		RemoveWhenDisposed = 0,
		WaitForAllDisposed = 1
	}

	public enum TaskGroupDisposalStrategy
	{
		DisposeWhenDone = 0,
		NeverDispose = 1
	}
	public enum TaskStatus
	{
		Created = 0, 
		WaitingForInputData = 1,
		Initializing = 2, 
		Initialized = 3, 
		Started = 4,
		Paused = 5,
		Done = 6, 
		Disposed = 7
	}
}
