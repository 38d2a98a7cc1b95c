/*
 * Lets a state bind shared data objects that are held by its root state, so every state in one
 * tree that binds the same type receives the same instance.
 */
using UnityEngine;

namespace Telletia.Common.States {
  public class SharedDataBinder {
    private BaseState state;

    public SharedDataBinder(BaseState state) {
      this.state = state;
    }

    /// <summary>
    /// Binds the external shared data.
    /// </summary>
    public SharedDataBinder BindSharedData<T>(ref T sharedData) where T : StateSharedData, new() {
      sharedData = state.CreateOrGetSharedDataInstance<T>();
      return this;
    }
  }
}
