/*
 * Abstract base for the settings objects that SettingsBinder loads from scene components.
 */
using UnityEngine;

namespace Telletia.Common.States {
  public abstract class StateSettings {
  }
}
