/*
 * Lets a Toggle or Button switch the state machine to a named state. Awake resolves StateName to a
 * BaseState subclass by its full type name across the loaded assemblies, finds the live instance
 * among objects tagged State, and hooks the control's event. When the control is used, ChangeState
 * writes each Parameters entry into the matching field of that instance, parsed by
 * StringSerializer, then requests the change, forcing a reload when a field value actually
 * changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Telletia.Common.States {
  [RequireComponent(typeof(Selectable))]
  public class UIStateChanger : MonoBehaviour {
    /// <summary>
    /// The name of the state to change to when the UI element is used.
    /// </summary>
    public string StateName;
    /// <summary>
    /// The state type. Will be found automatically using the state name.
    /// </summary>
    public Type StateType;

    /// <summary>
    /// Optional state parameters that are set through reflection when changing state.
    /// </summary>
    public List<Parameter> Parameters;

    [Serializable]
    public struct Parameter {
      public string Name;
      public string Value;
      public bool Used;

      public Parameter(string name, string value) {
        Name = name;
        Value = value;
        Used = false;
      }
    }


    #region Private members

    private Selectable selectable;
    private BaseState state;

    #endregion


    #region Publics

    /// <summary>
    /// Searches for the proper state type using the state name.
    /// </summary>
    public void FindStateTypeFromName() {
      foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies()) {
        // ToString gives the namespace-qualified name, so StateName must be written in that form,
        // for example A.B.MenuState; IsSubclassOf excludes BaseState itself.
        StateType = assembly.GetTypes()
          .Where((type) => type.IsSubclassOf(typeof(BaseState)))
          .Where((type) => type.ToString() == StateName)
          .FirstOrDefault();

        // The first assembly that contains a match wins.
        if (StateType != null)
          break;
      }
    }

    #endregion


    #region Unity callbacks

    protected virtual void Awake() {
      if (!string.IsNullOrEmpty(StateName)) {
        FindStateTypeFromName();

        if (StateType == null) {
          Debug.LogError("Failed finding any state type named " + StateName);
          // This leaves state null, so no listener is attached further down.
          StateName = string.Empty;
        } else {
          // find the state instance of this type
          state = GameObject.FindGameObjectsWithTag(BaseState.StateTag)
              .Select((gameObject) => gameObject.GetComponent<StateMonoBehaviour>().State)
              .Where((currentState) => currentState.GetType() == StateType)
              .FirstOrDefault();

          if (state == null) {
            Debug.LogError("Failed finding the state " + StateType);

            return;
          }
        }
      } else {
        StateType = null;
      }

      if (state == null) {
        return;
      }

      // bind it to the appropriate event
      selectable = GetComponent<Selectable>();

      if (selectable is Toggle) {
        Toggle selectableAsToggle = (Toggle)selectable;
        // Fires on every value change, both when checking and when unchecking.
        selectableAsToggle.onValueChanged.AddListener((value) => ChangeState());
      } else if (selectable is Button) {
        Button selectableAsButton = (Button)selectable;
        selectableAsButton.onClick.AddListener(() => ChangeState());
      } else {
        Debug.LogError("UIStateChanger does not support " + selectable);
      }
    }

    #endregion


    #region Private implementations

    void ChangeState() {
      if (state == null) {
        Debug.LogError("Target state is null, cannot change state for " + StateType);
        return;
      }

      bool hasChanged = false;

      if (StateType != null && Parameters != null) {
        foreach (var parameter in Parameters) {
          // Non-public instance fields are included, but GetFields does not return private fields
          // declared in a base class.
          var field = StateType.GetFields(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance)
            .Where((f) => f.Name == parameter.Name)
            .FirstOrDefault();

          if (field == null) {
            Debug.LogError("Failed finding any field named " + parameter.Name);
            continue;
          }

          var oldValue = field.GetValue(state);
          // An empty Value gives the field type's default, which resets the field.
          var newValue = StringSerializer.FromString(parameter.Value, field.FieldType);

          // Static Equals compares the boxed values, so writing the same value again does not
          // count as a change.
          if (!Equals(newValue, oldValue)) {
            field.SetValue(state, newValue);
            hasChanged = true;
          }
        }
      }

      // hasChanged acts as the reload flag: if the target is already current, the request does
      // nothing unless some parameter changed, in which case the state exits and enters again.
      state.ChangeState(hasChanged);
    }

    #endregion
  }
}
