/*
 * Wraps a prefab GameObject so that prefabs extracted from a bundle travel between tasks as a
 * distinct type.
 */
namespace Telletia.Common
{
  using UnityEngine;

  public class AssetBundlePrefab
  {
    public GameObject Prefab;

    public AssetBundlePrefab(GameObject prefab)
    {
      Prefab = prefab;
    }
  }
}
