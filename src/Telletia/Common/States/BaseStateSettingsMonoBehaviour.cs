/*
 * Non-generic base that holds the tag SettingsBinder searches for.
 */
using UnityEngine;

namespace Telletia.Common.States {
  public abstract class BaseStateSettingsMonoBehaviour : MonoBehaviour {
    public const string StateSettingsTag = "StateSettings";
  }
}
