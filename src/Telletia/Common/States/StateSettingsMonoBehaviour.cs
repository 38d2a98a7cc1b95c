/*
 * Scene component that holds one SettingsT object; Awake tags the game object so SettingsBinder
 * can find it, and ExecuteInEditMode makes this run in the editor as well as at runtime.
 */
using UnityEngine;

namespace Telletia.Common.States {
  [ExecuteInEditMode]
  public abstract class StateSettingsMonoBehaviour<SettingsT> : BaseStateSettingsMonoBehaviour where SettingsT : StateSettings {
    /// <summary>
    /// The settings to be loaded when the state is entered.
    /// </summary>
    public SettingsT Settings;


    protected virtual void Awake() {
      try {
        if (!gameObject.CompareTag(StateSettingsTag)) {
          gameObject.tag = StateSettingsTag;
        }
      } catch (UnityException) {
        Debug.LogError("Failed setting the tag \"StateSettings\", please make sure that it has been defined in the tag manager");
      }
    }
  }
}
