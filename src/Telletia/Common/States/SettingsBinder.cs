/*
 * Loads a state's settings object from a tagged scene component into the caller's variable;
 * BaseState creates a new binder and passes it to BindSettings each time the state is entered, so
 * settings are read again on every entry.
 */
using System;
using System.Linq;
using UnityEngine;

namespace Telletia.Common.States {
  public class SettingsBinder {
    public SettingsBinder() {
    }


    /// <summary>
    /// Binds the to-be-loaded settings. 
    /// </summary>
    public SettingsBinder BindSettings<T>(ref T settings) where T : StateSettings {
      // FindGameObjectsWithTag returns only active objects, and GetComponent matches components of
      // type StateSettingsMonoBehaviour<T> for this exact T, including subclasses of it.
      var gameObjects = GameObject.FindGameObjectsWithTag(BaseStateSettingsMonoBehaviour.StateSettingsTag);
      var stateSettings = gameObjects
          .Where((gameObject) => (gameObject.GetComponent<StateSettingsMonoBehaviour<T>>()) != null)
          .Select((gameObject) => gameObject.GetComponent<StateSettingsMonoBehaviour<T>>())
          .ToArray();

      // With no match the ref argument keeps its previous value.
      if (stateSettings.Length == 0) {
        Debug.LogError(GetNullSettingsHelp<T>());
        return this;
      } else if (stateSettings.Length > 1) {
        Debug.LogError("Error: multiple state settings detected, only the first one will be used");
      }

      settings = stateSettings.First().Settings;

      return this;
    }


    static string GetNullSettingsHelp<T>() {
      // Example: a T in namespace A.B.C gives the path /Settings/A/B/C.
      return "Null state settings. Please ensure that the state settings game object with tag \"" + BaseStateSettingsMonoBehaviour.StateSettingsTag + "\" exists in the scene. It should reside in /Settings/" + typeof(T).Namespace.Replace('.', '/') + ". Please note that state settings are only loaded when the state is first entered. They cannot be accessed in the state constructor.";
    }
  }
}
