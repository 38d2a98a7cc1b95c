/*
 * Takes the AssetBundlePrefab produced by a bundle extraction step and instantiates its Prefab at
 * a set position and rotation. The new GameObject is passed downstream. The prefab comes from the
 * constructor or from OnNext, which starts initialization. Everything else happens synchronously
 * when the task reaches Started: the result is emitted, the stream completed and the task marked
 * Done in one step.
 */
namespace Telletia.Common.Tasks
{
  using UnityEngine;

  public class InstantiateAssetBundlePrefab : InputOutputTask<AssetBundlePrefab, GameObject>
  {
    private AssetBundlePrefab assetBundlePrefab;
    private Vector3 position;
    private Quaternion rotation;

    public InstantiateAssetBundlePrefab(Vector3 position, Quaternion rotation)
    {
      this.position = position;
      this.rotation = rotation;
      this.Status = TaskStatus.WaitingForInputData;
    }

    public InstantiateAssetBundlePrefab(AssetBundlePrefab assetBundlePrefab, Vector3 position, Quaternion rotation)
    {
      this.assetBundlePrefab = assetBundlePrefab;
      this.position = position;
      this.rotation = rotation;
    }

    public override void OnNext(AssetBundlePrefab value)
    {
      base.OnNext(value);

      this.assetBundlePrefab = value;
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
          this.Subject.OnNext(Object.Instantiate(this.assetBundlePrefab.Prefab, this.position, this.rotation));
          this.Subject.OnCompleted();
          this.Status = TaskStatus.Done;
          break;
      }
    }
  }
}
