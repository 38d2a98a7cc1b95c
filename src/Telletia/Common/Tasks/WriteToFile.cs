/*
 * Writes bytes to a file at the end of a task chain, either replacing the file or appending to it.
 * In append mode the FileStream is opened during initialization, written during Started and
 * released only on Disposed. Otherwise the whole file is written at once on Started. Written files
 * get a no-backup flag unless their path contains the temporary cache path.
 */
namespace Telletia.Common.Tasks
{
  using System;
  using System.IO;

  public class WriteToFile : InputTask<byte[]>
  {
    private string filePath;
    private byte[] data;
    private bool append = false;
    private FileStream fileStream = null;

    public WriteToFile(string filePath, bool append = false)
    {
      this.filePath = filePath;
      this.append = append;
      this.Status = TaskStatus.WaitingForInputData;
    }

    public WriteToFile(string filePath, byte[] data, bool append = false)
    {
      this.filePath = filePath;
      this.data = data;
      this.append = append;
    }

    public override void OnNext(byte[] value)
    {
      base.OnNext(value);

      this.data = value;
      this.Status = TaskStatus.Initializing;
    }

    protected override void OnStatusChangedImpl(TaskStatus newStatus)
    {
      base.OnStatusChangedImpl(newStatus);

      switch (newStatus)
      {
        case TaskStatus.Initializing:
          this.TotalProgress = this.data.Length;

          // The stream is opened only when none is held yet. A repeated initialization of the same
          // task therefore keeps writing to the already open stream.
          if (this.append && this.fileStream == null)
          {
            this.fileStream = new FileStream(this.filePath, FileMode.Append);
            SetNoBackupFlag(this.filePath);
          }

          this.Status = TaskStatus.Initialized;
          break;

        case TaskStatus.Started:
          try
          {
            if (this.append)
            {
              this.fileStream.Write(this.data, 0, this.data.Length);
            }
            else
            {
              File.WriteAllBytes(this.filePath, this.data);
              SetNoBackupFlag(this.filePath);
            }
          }
          catch (Exception e)
          {
            this.ExceptionOccured(e);
          }

          // A failed write still ends as Done, after the exception has been passed to
          // ExceptionOccured.
          this.Status = TaskStatus.Done;
          break;

        case TaskStatus.Disposed:
          Memory.DisposeAndSetNull(ref this.fileStream);
          break;
      }
    }

    private static void SetNoBackupFlag(string filePath)
    {
      if (!filePath.Contains(StandardPaths.TemporaryCache))
      {
        PlatformTools.SetNoBackupFlag(filePath);
      }
    }
  }
}
