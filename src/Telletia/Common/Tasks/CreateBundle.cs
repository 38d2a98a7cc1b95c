/*
 * Loads an AssetBundle from a file path, from bytes given up front, or from bytes received as
 * chain input. Initialization records the byte count as TotalProgress; starting writes any bytes
 * to a temporary file and opens it through a file URL with WWW, and Update polls that request
 * until it emits the bundle or an error. Disposal releases the request and deletes the temporary
 * file.
 */
namespace Telletia.Common.Tasks
{
    using System;
    using System.IO;
    using UnityEngine;

    public class CreateBundle : InputOutputTask<byte[], AssetBundle>
    {
        private string filePath = string.Empty;
        private byte[] data = null;
        private WWW www = null;
        private bool isTemporaryFile = false;

        /// <summary>
        /// Only this constructor waits for input; the other two leave the task Created so the group
        /// initializes it directly.
        /// </summary>
        public CreateBundle()
        {
            Status = TaskStatus.WaitingForInputData;
        }

        public CreateBundle(string filePath)
        {
            this.filePath = filePath;
        }

        public CreateBundle(byte[] data)
        {
            this.data = data;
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
                CurrentProgress = TotalProgress;

                if (!String.IsNullOrEmpty(www.error))
                {
                    Subject.OnError(new Exception(www.error));
                }
                else
                {
                    Subject.OnNext(www.assetBundle);
                    Subject.OnCompleted();
                }

                Memory.DisposeAndSetNull(ref www);
                Status = TaskStatus.Done;
            }
            else
            {
                // Example: TotalProgress 2048 and progress 0.456 give 2048 * 45 / 100 = 921; a
                // lower value than before is ignored by CurrentProgress.
                CurrentProgress = CurrentProgressFromRatio(www.progress);
            }
        }


        public override void OnNext(byte[] value)
        {
            base.OnNext(value);

            data = value;
            Status = TaskStatus.Initializing;
        }

        protected override void OnStatusChangedImpl(TaskStatus newStatus)
        {
            base.OnStatusChangedImpl(newStatus);

            switch (newStatus)
            {
                case TaskStatus.Initializing:
                    // Data has precedence over filePath.
                    if (data != null)
                    {
                        TotalProgress = data.Length;
                    }
                    else if (!String.IsNullOrEmpty(filePath))
                    {
                        var fileInfo = new FileInfo(filePath);
                        TotalProgress = fileInfo.Length;
                    }
                    Status = TaskStatus.Initialized;
                    break;

                case TaskStatus.Started:
                    isTemporaryFile = data != null;
                    if (isTemporaryFile)
                    {
                        filePath = StandardPaths.GenerateTemporaryFilePath("txt");
                        File.WriteAllBytes(filePath, data);
                        // Drops this task's reference to the bytes once they are on disk.
                        data = null;
                    }

                    www = new WWW("file://" + filePath);
                    break;

                case TaskStatus.Disposed:
                    Memory.DisposeAndSetNull(ref www);

                    if (isTemporaryFile)
                    {
                        // Runs when the group disposes the Done task, so the temporary file lasts
                        // until then.
                        File.Delete(filePath);
                    }
                    break;
            }
        }
    }
}
