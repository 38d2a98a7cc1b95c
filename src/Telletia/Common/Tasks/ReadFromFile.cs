/*
 * Reads a whole file into a byte array in one synchronous step and emits it as the first link of a
 * task chain.
 */
namespace Telletia.Common.Tasks
{
  using System;
  using System.IO;

  public class ReadFromFile : OutputTask<byte[]>
  {
    private readonly string filePath;

    public ReadFromFile(string filePath)
    {
      this.filePath = filePath;
    }

    protected override void OnStatusChangedImpl(TaskStatus newStatus)
    {
      base.OnStatusChangedImpl(newStatus);

      switch (newStatus)
      {
        case TaskStatus.Initializing:
          // A missing file leaves TotalProgress unset here. The read in Started then throws, and
          // the exception is reported through OnError.
          if (File.Exists(this.filePath))
          {
            FileInfo fileInfo = new FileInfo(this.filePath);
            this.TotalProgress = fileInfo.Length;
          }

          this.Status = TaskStatus.Initialized;
          break;

        case TaskStatus.Started:
          byte[] data = null;

          try
          {
            data = File.ReadAllBytes(this.filePath);
          }
          catch (Exception ex)
          {
            this.Subject.OnError(ex);
            this.Status = TaskStatus.Done;
            break;
          }

          // Progress is set to the byte count, for example 2048 for a 2048-byte file. This matches
          // the total set at initialization if the file did not change in between.
          this.CurrentProgress = data.Length;

          this.Subject.OnNext(data);
          this.Subject.OnCompleted();
          this.Status = TaskStatus.Done;
          break;

        case TaskStatus.Disposed:
          break;
      }
    }
  }
}
