using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Telletia.Common.States {
  /// <summary>
  /// Base class for all neighboring states.
  /// 
  /// This operates a trivial FSM. This can be described as:
  ///  - consecutive in-order traversal: only neighboring states can be entered/exited from other states (including its parent states)
  ///  - hot state changing: state changing can be requested at any time (even during OnEntering/OnExiting)
  ///  - state changing can forced to allow reloading the current state
  ///  - when changing from any parent state to a child state, the first leaf state is chosen
  /// </summary>
  public abstract class BaseState : IDisposable, IEnumerable<BaseState> {
    // private class used to store the shorted path to a state
    private class StatePathElement {
      public BaseState State;
      public bool IsGoingUp;

      public StatePathElement(BaseState state, bool isGoingUp) {
        State = state;
        IsGoingUp = isGoingUp;
      }
    }

    public const string StateTag = "State";

    private BaseState parent;
    private BaseState root;
    private BaseState current;

    private BaseState[] allStates;

    private GameObject gameObject;
    private List<BaseState> children = new List<BaseState>();
    private bool isChangingCurrentState;
    private int stateIndex;
    private string baseName;

    private Dictionary<Type, StateSharedData> sharedDataInstances;


    protected BaseState() {
      sharedDataInstances = new Dictionary<Type, StateSharedData>();

      // derive the default game object name from the namespace (assuming it is the same as the class name)
      baseName = GetType().Namespace;
      var index = baseName.LastIndexOf('.');
      baseName = baseName.Remove(0, index + 1);

      // create a new empty game object with the same name
      gameObject = new GameObject(baseName);
      // try to tag the game object for reference purpose
      try {
        if (!gameObject.CompareTag(BaseState.StateTag)) {
          gameObject.tag = BaseState.StateTag;
        }
      } catch (UnityException) {
        Debug.LogError("Failed setting the tag \"State\", please make sure that it has been defined in the tag manager");
      }

      // ensure that the game object won't get destroyed when a scene is unloaded
      UnityEngine.Object.DontDestroyOnLoad(gameObject);

      // add our state mono behaviour to forward unity messages
      var stateMonoBehaviour = gameObject.AddComponent<StateMonoBehaviour>();
      stateMonoBehaviour.State = this;

      // by default the root state is the state itself
      root = this;
    }


    /// <summary>
    /// The list of children states.
    /// </summary>
    public List<BaseState> Children {
      get {
        return children;
      }
    }


    /// <summary>
    /// Parent state. Can be null if this state isn't added to any parent.
    /// </summary>
    public BaseState Parent {
      get {
        return parent;
      }
      set {
        parent = value;
      }
    }


    /// <summary>
    /// The root state.
    /// </summary>
    public BaseState Root {
      get {
        return root;
      }
    }


    /// <summary>
    /// The current state. This is shared among all states.
    /// </summary>
    public BaseState Current {
      get {
        return root.current;
      }
      private set {
        // if there is a current state, revert its name to default
        if (root.current != null) {
          root.current.gameObject.name = root.current.baseName;
        }

        root.current = value;
        // give the current state a special name
        value.gameObject.name = "***" + value.baseName + "***";
      }
    }


    /// <summary>
    /// Returns whether this state is the root state.
    /// </summary>
    public bool IsRoot {
      get {
        return parent == null;
      }
    }


    /// <summary>
    /// Returns whether this state is a leaf state, i.e. it has no children.
    /// </summary>
    public bool IsLeaf {
      get {
        return children.Count == 0;
      }
    }


    // return the list of all states (valid only for the root state)
    private BaseState[] AllStates {
      get {
        return root.allStates;
      }
    }


    // Get/set whether the current state is changing.
    private bool IsChangingCurrentState {
      get {
        return root.isChangingCurrentState;
      }
      set {
        root.isChangingCurrentState = value;
      }
    }


    /// <summary>
    /// Destroys the state.
    /// </summary>
    public void Dispose() {
      UnityEngine.Object.Destroy(gameObject);
      foreach (var child in children) {
        child.Dispose();
      }
    }


    /// <summary>
    /// By default, prints the name of the state.
    /// </summary>
    /// <returns></returns>
    public override string ToString() {
      return baseName;
    }


    /// <summary>
    /// Adds a new state as a child of this state.
    /// </summary>
    /// <param name="newState"></param>
    public void Add(BaseState newState) {
      newState.parent = this;
      Transform newStateTransform = newState.gameObject.GetComponent<Transform>();
      newStateTransform.parent = this.gameObject.GetComponent<Transform>();

      children.Add(newState);
      newState.root = root;

      UpdateRoot();
    }


    /// <summary>
    /// Request to change to this state, optionally reloading it if it is already the current state.
    /// </summary>
    /// <param name="allowReloadingState"></param>
    public void ChangeState(bool allowReloadingState = false) {
      ChangeState(GetType(), allowReloadingState);
    }


    /// <summary>
    /// Request to change to a specific state, optionally reloading it if it is already the current state.
    /// </summary>
    /// <param name="allowReloadingState"></param>
    public void ChangeState<T>(bool allowReloadingState = false) where T : BaseState {
      ChangeState(typeof(T), allowReloadingState);
    }


    /// <summary>
    /// This method is called when the state object gets created.
    /// </summary>
    public virtual IEnumerator Start() {
      BindSharedData(new SharedDataBinder(this));

      // if the state is the root state, transition straight into it
      if (IsRoot) {
        yield return Coroutines.AddAndWait(ChangeStateCoroutine(this, true));
      }
    }


    /// <summary>
    /// Called when the state gets entered. Use this function to do initialization for your state.
    /// </summary>
    public virtual IEnumerator OnEntering() { yield break; }


    /// <summary>
    /// Called when the state is fully enter, after the coroutine is complete.
    /// </summary>
    public virtual void OnEntered() { }


    /// <summary>
    /// Called after OnEntered.
    /// </summary>
    public virtual IEnumerator Run() { yield break; }


    /// <summary>
    /// Called when the state is active.
    /// </summary>
    public virtual void Update() { }


    /// <summary>
    /// Called when the state is going to be exited. This won't happen right away, as calling ChangeState will result in
    /// multiple states switching between each other.
    /// </summary>
    public virtual IEnumerator OnExiting() { yield break; }


    /// <summary>
    /// Called when the states has been exited.
    /// </summary>
    public virtual void OnExited() { }


    /// <summary>
    /// Returns the list of children states. Implementation of the IEnumerable interface.
    /// </summary>
    /// <returns></returns>
    public IEnumerator<BaseState> GetEnumerator() {
      return children.GetEnumerator();
    }


    public T CreateOrGetSharedDataInstance<T>() where T : StateSharedData, new() {
      var root = Root;

      if (root.sharedDataInstances.ContainsKey(typeof(T))) {
        return (T)root.sharedDataInstances[typeof(T)];
      }

      var data = new T();
      root.sharedDataInstances[typeof(T)] = data;

      return data;
    }


    /// <summary>
    /// Override for users that wants to bind settings from the scene. The default implementation doesn't do anything.
    /// </summary>
    protected virtual void BindSettings(SettingsBinder binder) { }
    

    /// <summary>
    /// Override for users that wants to bind external shared data. The default implementation doesn't do anything.
    /// </summary>
    protected virtual void BindSharedData(SharedDataBinder binder) { }


    IEnumerator OnEntering_Internal() {
      BindSettings(new SettingsBinder());

      // allow the state object to receive Unity messages (Update)
      gameObject.GetComponent<StateMonoBehaviour>().UpdatesAllowed = true;

      yield return Coroutines.AddAndWait(OnEntering());
    }


    void OnEntered_Internal() {
      OnEntered();
    }


    IEnumerator OnExiting_Internal() {
      yield return Coroutines.AddAndWait(OnExiting());
    }


    void OnExited_Internal() {
      // stop the state object from forwarding unity messages
      gameObject.GetComponent<StateMonoBehaviour>().UpdatesAllowed = false;

      OnExited();
    }


    // update all state variables recursively
    void UpdateRoot() {
      if (parent != null) {
        parent.UpdateRoot();
        return;
      }

      // collect all states and reset their root and current state
      List<BaseState> foundStates = new List<BaseState>();
      foundStates.Add(this);
      FindAllStates(this, ref foundStates);
      allStates = foundStates.ToArray();

      for (int i = 0; i < allStates.Length; ++i) {
        var state = allStates[i];

        state.stateIndex = i;
        state.root = this;
        state.current = this;

        if (state != this) {
          state.allStates = null;
        }
      }
    }


    IEnumerator System.Collections.IEnumerable.GetEnumerator() {
      return GetEnumerator();
    }


    // Change to an arbitrary state, given its type. Set allowReloadingState
    // to true to allow reloading the same state.
    void ChangeState(Type newStateType, bool allowReloadingState = false) {
      if (!allowReloadingState && Current.GetType() == newStateType)
        return;

      // find the corresponding state
      BaseState newState = AllStates.FirstOrDefault((a) => a.GetType() == newStateType);
      if (newState == null) {
        Debug.LogError("Unable to change state for " + newStateType + ", the requested state cannot be found");
        return;
      }

      ChangeState(newState, allowReloadingState);
    }


    // Changes to an arbitrary state. Set allowReloadingState
    // to true to allow reloading the same state.
    void ChangeState(BaseState newState, bool allowReloadingState = false) {
      Coroutines.Add(ChangeStateCoroutine(newState, false, allowReloadingState));
    }


    BaseState FirstLeafState(BaseState state) {
      if (state.IsLeaf)
        return state;

      return FirstLeafState(state.Children.First());
    }


    IEnumerator ChangeStateCoroutine(BaseState newState, bool initialStateChange, bool allowReloadingState = false) {
      // if it is a parent state, directly go to the first leaf state
      newState = FirstLeafState(newState);

      // do not allow duplicates
      BaseState currentState = Current;
      if (allowReloadingState && currentState == newState) {
        yield return Coroutines.AddAndWait(currentState.OnExiting_Internal());
        currentState.OnExited_Internal();
        yield return Coroutines.AddAndWait(currentState.OnEntering_Internal());
        currentState.OnEntered_Internal();
        yield return Coroutines.AddAndWait(currentState.Run());
        yield break;
      } else if (currentState == newState)
        yield break;

      // using IsChangingState allow for the state changing request during OnEntering/OnExiting.
      // not a thread-safe implementation though.
      while (IsChangingCurrentState) {
        yield return null;
      }

      // the current state may have changed while waiting
      currentState = Current;
      if (currentState == newState)
        yield break;

      IsChangingCurrentState = true;

      var pathToNewState = FindPathToState(newState);
      if (pathToNewState == null || pathToNewState.Count == 0) {
        Debug.LogError("Unable to change state for " + newState);

        IsChangingCurrentState = false;
        yield break;
      }

      // for initial state change we do not want to yield the OnExiting task
      if (!initialStateChange)
        pathToNewState.First().IsGoingUp = true;

      bool skipNext = false;

      for (int stateIndex = 0; stateIndex < pathToNewState.Count; ++stateIndex) {
        var newStatePath = pathToNewState[stateIndex];

        if (skipNext) {
          skipNext = false;
          continue;
        }

        var nextStatePath = (stateIndex + 1) < pathToNewState.Count ? pathToNewState[stateIndex + 1] : null;
        // the direction changes, one state exits while the next one enters at the same time
        if (nextStatePath != null && newStatePath.IsGoingUp != nextStatePath.IsGoingUp) {
          // first start both OnEntering and OnExiting in the correct order
          var exitingCoroutine = newStatePath.State.OnExiting_Internal();
          var enteringCoroutine = nextStatePath.State.OnEntering_Internal();

          Coroutines.Add(exitingCoroutine);
          Coroutines.Add(enteringCoroutine);

          // wait until OnExiting is completed (OnEntering is still running)
          while (!Coroutines.IsFinished(exitingCoroutine)) {
            yield return null;
          }

          newStatePath.State.OnExited_Internal();
          
          // wait until OnEntering is completed (finally)
          while (!Coroutines.IsFinished(enteringCoroutine)) {
            yield return null;
          }

          nextStatePath.State.OnEntered_Internal();
          Coroutines.Add(nextStatePath.State.Run());

          // the next entering state is already done
          skipNext = true;

          continue;
        }

        // we are going up, will exit one now
        if (newStatePath.IsGoingUp && stateIndex < pathToNewState.Count) {
          yield return Coroutines.AddAndWait(newStatePath.State.OnExiting_Internal());
          newStatePath.State.OnExited_Internal();
        }
        // we are going down, enter one by one now as usual
        else {
          yield return Coroutines.AddAndWait(newStatePath.State.OnEntering_Internal());
          newStatePath.State.OnEntered_Internal();
          Coroutines.Add(newStatePath.State.Run());
        }
      }

      // set the current state to the new state
      Current = newState;

      IsChangingCurrentState = false;
    }


    List<StatePathElement> FindPathToState(BaseState state) {
      int n = AllStates.Length;
      var parent = new int[n];
      var distance = new int[n];
      for (int i = 0; i < n; ++i) {
        distance[i] = -1;
        parent[i] = -1;
      }

      Queue<int> queue = new Queue<int>();
      queue.Enqueue(Current.stateIndex);
      distance[Current.stateIndex] = 0;

      List<StatePathElement> path = new List<StatePathElement>();

      while (queue.Count != 0) {
        var currentState = queue.Dequeue();

        foreach (var adjacentState in AllStates[currentState].AdjacentStates()) {
          if (distance[adjacentState.stateIndex] != -1)
            continue;

          queue.Enqueue(adjacentState.stateIndex);
          distance[adjacentState.stateIndex] = distance[currentState] + 1;
          parent[adjacentState.stateIndex] = currentState;

          // found the shortest path!
          if (adjacentState.stateIndex == state.stateIndex) {
            int foundState = adjacentState.stateIndex;
            bool previousIsGoingUp = false;
            bool wasGoingUp = false;

            while (foundState != -1) {
              var pathState = AllStates[foundState];
              bool isGoingUp = false;
              if (parent[foundState] != -1) {
                var predecessorState = AllStates[parent[foundState]];
                isGoingUp = pathState.parent != predecessorState;
              }

              // do not add the element that is going up in case we are changing directly to a parent state
              // i.e. we will have duplicates of two adjacent elements that are going up
              if (path.Count == 0 || wasGoingUp || isGoingUp == previousIsGoingUp)
                path.Add(new StatePathElement(pathState, isGoingUp));

              if (isGoingUp != previousIsGoingUp)
                wasGoingUp = true;

              foundState = parent[foundState];
              previousIsGoingUp = isGoingUp;
            }

            // we "went up" the graph, so we need to reverse it
            path.Reverse();
            return path;
          }
        }
      }

      // path not found!
      return null;
    }


    // Find all states adjacent to the current one
    List<BaseState> AdjacentStates() {
      List<BaseState> states = new List<BaseState>();
      if (Parent != null)
        states.Add(Parent);

      states.AddRange(Children);

      return states;
    }


    // Recursively find all states, must be called from the root
    void FindAllStates(BaseState currentState, ref List<BaseState> foundStates) {
      foreach (var childState in currentState.Children) {
        foundStates.Add(childState);
        FindAllStates(childState, ref foundStates);
      }
    }
  }
}
