/*
 * Holds a task chain until a caller-supplied predicate returns true, checking it once per Update
 * while the task is Started.
 */
namespace Telletia.Common.Tasks
{
  using System;

  public class WaitForCondition : Task
  {
    private readonly Func<bool> condition;

    public WaitForCondition(Func<bool> condition)
    {
      this.condition = condition;
    }

    public override void Update()
    {
      base.Update();

      if (this.Status != TaskStatus.Started)
      {
        return;
      }

      try
      {
        // There is no partial progress: progress jumps to the total once the condition holds. An
        // exception from the condition goes to ExceptionOccured instead of escaping Update.
        if (this.condition.Invoke())
        {
          this.CurrentProgress = this.TotalProgress;
          this.Status = TaskStatus.Done;
        }
      }
      catch (Exception ex)
      {
        this.ExceptionOccured(ex);
      }
    }

    protected override void OnStatusChangedImpl(TaskStatus newStatus)
    {
      base.OnStatusChangedImpl(newStatus);

      switch (newStatus)
      {
        case TaskStatus.Initializing:
          this.Status = TaskStatus.Initialized;
          break;

        case TaskStatus.Started:
          break;
      }
    }
  }
}
