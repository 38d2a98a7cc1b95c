/*
 * Loads the GameObjects of an AssetBundle asynchronously and passes one of them on, wrapped in
 * AssetBundlePrefab, for a later task to instantiate. The bundle comes from the constructor or
 * from an upstream OnNext, which moves the task into initialization. Started launches the request.
 * Update then polls it each frame and maps its progress into task progress. When the request
 * finishes, it emits the prefab, completes the stream and optionally unloads the bundle.
 */
namespace Telletia.Common.Tasks
{
  using UnityEngine;

  public class ExtractPrefabFromBundle : InputOutputTask<AssetBundle, AssetBundlePrefab>
  {
    private AssetBundle assetBundle;
    private AssetBundleRequest loadRequest;
    private bool unloadBundleOnCompletion = true;

    public ExtractPrefabFromBundle(bool unloadBundleOnCompletion = true)
    {
      this.unloadBundleOnCompletion = unloadBundleOnCompletion;
      this.Status = TaskStatus.WaitingForInputData;
    }

    public ExtractPrefabFromBundle(AssetBundle assetBundle, bool unloadBundleOnCompletion = true)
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
        // The request's asset is cast to GameObject and wrapped. Only this single object is passed
        // on, even when the bundle holds several GameObjects.
        this.Subject.OnNext(new AssetBundlePrefab((GameObject)this.loadRequest.asset));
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
          this.loadRequest = this.assetBundle.LoadAllAssetsAsync<GameObject>();
          break;

        // A load already in flight cannot be cancelled, so disposing the task during the load only
        // logs a warning.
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
