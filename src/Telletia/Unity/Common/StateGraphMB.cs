/*
 * A MonoBehaviour that owns a StateGraph of State and forwards to it. Unity's Update calls the
 * graph's Update, so the current state's update action runs once per frame while the component is
 * enabled.
 */
using UnityEngine;

namespace Telletia.Unity.Common
{
    public class StateGraphMB : MonoBehaviour
    {
        private readonly StateGraph graph = new StateGraph();

        #region Methods
        public void ChangeState(State state, object param = null)
        {
            graph.ChangeState(state, param);
        }

        public State GetState()
        {
            return graph.GetState();
        }

        public void StopState()
        {
            graph.StopState();
        }

        public bool IsStopped()
        {
            return graph.IsStopped();
        }

        protected virtual void Update()
        {
            graph.Update();
        }
        #endregion Methods
    }
}
