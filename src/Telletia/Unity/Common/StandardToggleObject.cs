/*
 * Turns an animated object on and off with the triggerOn and triggerOff triggers, and reads the
 * stateOn and stateOff states on layer 0. TurningOn or TurningOff is raised right after the
 * trigger is set, before the animator has moved.
 */
using System;

namespace Telletia.Unity.Common
{
    public class StandardToggleObject : MecanimedObject, IMecanimedToggleObject
    {
        private const string TriggerOn = "triggerOn";
        private const string TriggerOff = "triggerOff";
        private const string StateOn = "stateOn";
        private const string StateOff = "stateOff";

        public event Action TurningOn;
        public event Action TurningOff;

        #region IMecanimedToggleObject
        public virtual void On()
        {
            // With the default arguments, triggers still waiting from earlier non-immediate calls
            // are reset first.
            SetTrigger(TriggerOn);
            OnTurningOn();
        }

        public virtual void Off()
        {
            SetTrigger(TriggerOff);
            OnTurningOff();
        }

        public virtual void Toggle()
        {
            // IsOn(true) counts a transition into stateOn as on, so toggling during the on
            // animation turns the object off. Any other state, stateOff included, turns it on.
            if (IsOn(true)) Off(); else On();
        }

        public virtual bool IsOn(bool bIncludeInTransistion = false)
        {
            return IsCurrentState(StateOn, bIncludeInTransistion);
        }

        /// <summary>
        /// IsOn and IsOff can both be false, for example in a third state or while leaving one of
        /// them.
        /// </summary>
        public virtual bool IsOff(bool bIncludeInTransistion = false)
        {
            return IsCurrentState(StateOff, bIncludeInTransistion);
        }
        #endregion IMecanimedToggleObject

        #region Handlers
        protected virtual void OnTurningOn()
        {
            if (TurningOn != null) TurningOn();
        }

        protected virtual void OnTurningOff()
        {
            if (TurningOff != null) TurningOff();
        }
        #endregion Handlers
    }
}
