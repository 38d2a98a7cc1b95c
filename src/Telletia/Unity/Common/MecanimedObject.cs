/*
 * Drives the Animator on the same object: it sets triggers, tracking some so that a later call can
 * reset them, and tells whether a layer is in, or moving into, a named state. cptAnimator is
 * assigned in Awake, so every method needs Awake to have run.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Telletia.Unity.Common
{
    [RequireComponent(typeof(Animator))]
    public class MecanimedObject : MonoBehaviour, IMecanimedObject
    {
        protected Animator cptAnimator;

        // Triggers poses sans application immediate, encore en attente :
        private readonly List<string> lstWaitingTriggers = new List<string>();

        protected virtual void Awake()
        {
            cptAnimator = GetComponent<Animator>();
        }

        #region IMecanimedObject
        public void SetTrigger(string strTrigger, bool bResetAllTriggers = true, bool bImmediatly = true)
        {
            // Only triggers set with bImmediatly false are tracked and reset. For example,
            // SetTrigger("a", false, false) followed by SetTrigger("b") resets "a" before setting
            // "b".
            if (bResetAllTriggers)
            {
                foreach (var trigger in lstWaitingTriggers)
                {
                    cptAnimator.ResetTrigger(trigger);
                }
                lstWaitingTriggers.Clear();
            }

            cptAnimator.SetTrigger(strTrigger);

            if (!bImmediatly)
            {
                lstWaitingTriggers.Add(strTrigger);
            }
        }

        public bool IsCurrentState(string strStateName, bool bIncludeInTransistion = false, int layer = 0)
        {
            // When the layer is in a transition and bIncludeInTransistion is true, the target
            // state is checked, so the state being left already reads as not current.
            if (bIncludeInTransistion && cptAnimator.IsInTransition(layer))
            {
                return cptAnimator.GetNextAnimatorStateInfo(layer).IsName(strStateName);
            }

            return cptAnimator.GetCurrentAnimatorStateInfo(layer).IsName(strStateName);
        }

        public bool IsInTransition(int layer = 0)
        {
            return cptAnimator.IsInTransition(layer);
        }
        #endregion IMecanimedObject
    }
}
