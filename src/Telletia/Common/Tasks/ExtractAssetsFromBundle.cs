/*
 * Pulls every asset of type AssetT out of an AssetBundle as one array. The bundle comes either
 * from the constructor or from an upstream task through OnNext, which moves the task into
 * initialization. Reaching Started begins LoadAllAssetsAsync. Update then polls that request each
 * frame and turns its 0–1 progress into task progress. When the request finishes, it emits the
 * cast array once, completes the stream and marks the task Done.
 */
namespace Telletia.Common.Tasks
{
  using System;
  using System.Linq;
  using UnityEngine;

  public class ExtractAssetsFromBundle<AssetT> : InputOutputTask<AssetBundle, AssetT[]> where AssetT : UnityEngine.Object
  {
    private AssetBundle assetBundle;
    private AssetBundleRequest loadRequest;
    /// <summary>
    /// When true, the bundle is unloaded after the assets are emitted. Unload(false) releases the
    /// bundle but keeps the already loaded assets alive.
    /// </summary>
    private bool unloadBundleOnCompletion = true;

    /// <summary>
    /// Use this form when a preceding task will supply the bundle through OnNext.
    /// </summary>
    public ExtractAssetsFromBundle(bool unloadBundleOnCompletion = true)
    {
      this.unloadBundleOnCompletion = unloadBundleOnCompletion;
      this.Status = TaskStatus.WaitingForInputData;
    }

    public ExtractAssetsFromBundle(AssetBundle assetBundle, bool unloadBundleOnCompletion = true)
    {
      this.assetBundle = assetBundle;
      this.unloadBundleOnCompletion = unloadBundleOnCompletion;
    }

    public override void Update()
    {
      base.Update();

      if (this.Status != TaskStatus.Started)
      {
        return;
      }

      if (this.loadRequest.isDone)
      {
        this.CurrentProgress = this.TotalProgress;
        // Each asset is cast to AssetT. The cast holds because the request was made with
        // LoadAllAssetsAsync<AssetT>, which returns only assets of that type.
        this.Subject.OnNext(this.loadRequest.allAssets.Select(asset => (AssetT)asset).ToArray());
        this.Subject.OnCompleted();

        if (this.unloadBundleOnCompletion)
        {
          this.assetBundle.Unload(false);
          Resources.UnloadUnusedAssets();
        }

        this.Status = TaskStatus.Done;
      }
      else
      {
        this.CurrentProgress = this.CurrentProgressFromRatio(this.loadRequest.progress);
      }
    }

    public override void OnNext(AssetBundle value)
    {
      base.OnNext(value);

      this.assetBundle = value;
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
          this.loadRequest = this.assetBundle.LoadAllAssetsAsync<AssetT>();
          break;

        case TaskStatus.Disposed:
          if (this.loadRequest == null)
          {
          }
          else
          {
            if (!this.loadRequest.isDone)
            {
              Debug.LogWarning("Unable to stop loading and extracting an asset bundle");
            }

            break;
          }

          break;
      }
    }
  }
}
