/*
 * Clones a GameObject at a fixed position and rotation as one step of a task chain, and emits the
 * clone downstream. The source object arrives through the constructor or through an upstream
 * task's OnNext. The clone is made and emitted, and the task completed, all within the Started
 * transition, so no per-frame Update is needed.
 */
namespace Telletia.Common.Tasks
{
  using UnityEngine;

  public class Instantiate : InputOutputTask<GameObject, GameObject>
  {
    private GameObject gameObject;
    private Vector3 position;
    private Quaternion rotation;

    public Instantiate(Vector3 position, Quaternion rotation)
    {
      this.position = position;
      this.rotation = rotation;
      this.Status = TaskStatus.WaitingForInputData;
    }

    public Instantiate(GameObject gameObject, Vector3 position, Quaternion rotation)
    {
      this.gameObject = gameObject;
      this.position = position;
      this.rotation = rotation;
    }

    public override void OnNext(GameObject value)
    {
      base.OnNext(value);

      this.gameObject = value;
      this.Status = TaskStatus.Initializing;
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
          this.Subject.OnNext(UnityEngine.Object.Instantiate(this.gameObject, this.position, this.rotation));
          this.Subject.OnCompleted();
          this.Status = TaskStatus.Done;
          break;
      }
    }
  }
}
