/*
 * Unity component that ties a TaskGroup to its GameObject: each frame's Update drives the group,
 * disabling pauses it, enabling resumes it, and destroying the object disposes the group.
 */
namespace Telletia.Common.Internal
{
    using UnityEngine;

    public class TaskGroupMonoBehaviour : MonoBehaviour
    {
        public TaskGroup TaskGroup;

        protected virtual void OnDestroy()
        {
            TaskGroup.Dispose();
        }

        protected virtual void OnDisable()
        {
            TaskGroup.IsPaused = true;
        }

        protected virtual void OnEnable()
        {
            if (TaskGroup == null)
            {
                return;
            }
            TaskGroup.IsPaused = false;
        }

        protected virtual void Update()
        {
            TaskGroup.Update();
        }
    }
}
