/*
 * Decodes image bytes, such as PNG or JPG file contents, into a Texture2D and emits it downstream.
 * The bytes come from the constructor or from an upstream OnNext. Initialization records the byte
 * count as total progress. Decoding happens synchronously on Started and ends with either the
 * texture plus completion, or an error.
 */
namespace Telletia.Common.Tasks
{
  using System;
  using UnityEngine;

  public class LoadTexture2D : InputOutputTask<byte[], Texture2D>
  {
    private byte[] data;
    /// <summary>
    /// When true, LoadImage drops the CPU-side pixel copy after upload, so scripts can no longer
    /// read the pixels back.
    /// </summary>
    private readonly bool markNonReadable;

    public LoadTexture2D(bool markNonReadable = true)
    {
      this.markNonReadable = markNonReadable;
      this.Status = TaskStatus.WaitingForInputData;
    }

    public LoadTexture2D(byte[] data, bool markNonReadable = true)
    {
      this.data = data;
      this.markNonReadable = markNonReadable;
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
          this.Status = TaskStatus.Initialized;
          break;

        case TaskStatus.Started:
          // The 0×0 size is only a starting point, because LoadImage resizes the texture to the
          // decoded image.
          var texture = new Texture2D(0, 0);

          if (!texture.LoadImage(this.data, this.markNonReadable))
          {
            UnityEngine.Object.Destroy(texture);
            this.Subject.OnError(new Exception("Failed to load a texture"));
            this.Status = TaskStatus.Done;

            break;
          }

          this.Subject.OnNext(texture);
          this.Subject.OnCompleted();
          this.Status = TaskStatus.Done;
          break;
      }
    }
  }
}
