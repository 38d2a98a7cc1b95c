/*
 * Downloads an image with WWW and emits it as a Texture2D. Update completes initialization instead
 * of the status change, so the task spends one group pass in Initializing. Starting creates the
 * request, and Update polls it, reporting progress, then emitting the texture or an error before
 * marking itself Done.
 */
namespace Telletia.Common.Tasks
{
    using System;
    using UnityEngine;
    using UnityEngine.Networking;

    public class DownloadAndCreateTexture : OutputTask<Texture2D>
    {
        private string uri = string.Empty;
        private WWW request = null;

        public DownloadAndCreateTexture(string uri)
        {
            this.uri = uri;
        }

        public override void Update()
        {
            base.Update();

            switch (Status)
            {
                case TaskStatus.Initializing:
                    Status = TaskStatus.Initialized;
                    break;

                case TaskStatus.Started:
                    if (request == null)
                    {
                        break;
                    }

                    if (request.isDone)
                    {
                        if (!String.IsNullOrEmpty(request.error))
                        {
                            Subject.OnError(new Exception(request.error));
                            Status = TaskStatus.Done;

                            Memory.DisposeAndSetNull(ref request);

                            return;
                        }

                        Subject.OnNext(request.texture);
                        Subject.OnCompleted();
                        Status = TaskStatus.Done;
                    }
                    else
                    {
                        // TotalProgress stays 0 until the group fills it in, so progress reads 0
                        // before then.
                        CurrentProgress = CurrentProgressFromRatio(request.progress);
                    }
                    break;
            }
        }

        protected override void OnStatusChangedImpl(TaskStatus newStatus)
        {
            base.OnStatusChangedImpl(newStatus);

            switch (newStatus)
            {
                case TaskStatus.Initializing:
                    break;

                case TaskStatus.Started:
                    request = new WWW(uri);
                    break;

                case TaskStatus.Disposed:
                    // Also runs after success, once the group disposes the Done task, releasing
                    // the request.
                    Memory.DisposeAndSetNull(ref request);
                    break;
            }
        }
    }
}
