/*
 * Unity component that forwards Start, Update and OnDestroy to its BaseState; Update reaches the
 * state only between entering and exiting, because BaseState sets and clears UpdatesAllowed.
 */
using System.Collections;
using UnityEngine;

namespace Telletia.Common.States {
  public class StateMonoBehaviour : MonoBehaviour {
    public BaseState State;

    [HideInInspector]
    public bool UpdatesAllowed;


    protected virtual IEnumerator Start() {
      yield return Coroutines.AddAndWait(State.Start());
    }


    protected virtual void Update() {
      if (UpdatesAllowed)
        State.Update();
    }


    protected virtual void OnDestroy() {
      State.Dispose();
    }
  }
}
