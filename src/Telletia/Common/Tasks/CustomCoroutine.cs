/*
 * Wraps an enumerator as a task: starting hands it to Coroutines.Add, and each Update asks
 * Coroutines.IsFinished until it reports true, then marks the task Done. The task holds a group
 * slot in Started for as long as the coroutine runs.
 */
namespace Telletia.Common.Tasks
{
    using System.Collections;

    public class CustomCoroutine : Task
    {
        private readonly IEnumerator coroutine;

        public CustomCoroutine(IEnumerator coroutine)
        {
            this.coroutine = coroutine;
        }

        public override void Update()
        {
            base.Update();

            if (Status != TaskStatus.Started)
            {
                return;
            }

            if (Coroutines.IsFinished(coroutine))
            {
                Status = TaskStatus.Done;
            }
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
                    Coroutines.Add(coroutine);
                    break;
            }
        }
    }
}
