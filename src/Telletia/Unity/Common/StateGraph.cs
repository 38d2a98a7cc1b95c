/*
 * Keeps at most one current state. ChangeState ends the current state and begins the new one with
 * the parameter, Update forwards to the current state, and StopState ends it and leaves none.
 */
namespace Telletia.Unity.Common
{
    public class StateGraph<T> where T : State
    {
        private T currentState;

        #region Methods
        // Les callbacks peuvent rappeler le graphe : l'etat courant est vide avant End et pose avant Begin.
        public void ChangeState(T state, object param = null)
        {
            // A loop rather than one call, because an End action may set a new state through
            // ChangeState; that state is stopped as well, until none remains.
            while (currentState != null)
            {
                StopState();
            }

            currentState = state;
            if (state != null) state.Begin(param);
        }

        public T GetState()
        {
            return currentState;
        }

        public void StopState()
        {
            var state = currentState;
            if (state == null) return;

            // Cleared before End, so inside End the graph reads as stopped and a nested StopState
            // returns at once.
            currentState = null;
            state.End();
        }

        public bool IsStopped()
        {
            return currentState == null;
        }

        public void Update()
        {
            if (currentState != null) currentState.Update();
        }
        #endregion Methods
    }

    public class StateGraph : StateGraph<State>
    {
    }
}
