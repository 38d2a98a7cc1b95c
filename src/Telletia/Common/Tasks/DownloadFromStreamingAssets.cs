/*
 * Reads a file from the StreamingAssets folder with WWW and emits its raw bytes. It takes no input
 * and initializes at once; on start it builds the path from StandardPaths.StreamingAssets and the
 * given relative path. Update polls the request and reports progress, and on completion it emits
 * the bytes or the error, releases the request and ends Done.
 */
namespace Telletia.Common.Tasks
{
    using System;
    using UnityEngine;

    /// <summary>
    ///     Usage of this task will not work on the Android platform directory, use it with file paths files on the root of the streaming assets folder.
    /// </summary>
    public class DownloadFromStreamingAssets : OutputTask<byte[]>
    {
        private readonly string filepath = null;
        private WWW www = null;

        public DownloadFromStreamingAssets(string filepath)
        {
            this.filepath = filepath;
        }

        public override void Update()
        {
            base.Update();
            if (Status != TaskStatus.Started)
            {
                return;
            }

            if (www.isDone)
            {
                if (!String.IsNullOrEmpty(www.error))
                {
                    Subject.OnError(new Exception(www.error));
                }
                else
                {
                    Subject.OnNext(www.bytes);
                    Subject.OnCompleted();
                }

                Memory.DisposeAndSetNull(ref www);

                // Marks the read as fully progressed before Done, so the group sums it at its full
                // total.
                CurrentProgress = TotalProgress;
                Status = TaskStatus.Done;
            }
            else
            {
                CurrentProgress = CurrentProgressFromRatio(www.progress);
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
                    string protocol = string.Empty;

                    www = new WWW(protocol + StandardPaths.StreamingAssets + "/" + filepath);
                    break;

                case TaskStatus.Disposed:
                    // Releases the request if the task is disposed before the read finishes.
                    Memory.DisposeAndSetNull(ref www);
                    break;
            }
        }
    }
}
