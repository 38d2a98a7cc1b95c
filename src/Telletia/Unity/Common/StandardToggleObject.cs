using System;
using UnityEngine;

namespace Telletia.Unity.Common
{
    public class StandardToggleObject : MecanimedObject, IMecanimedToggleObject
    {
        private const string TriggerOn = "triggerOn";
        private const string TriggerOff = "triggerOff";
        private const string StateOn = "stateOn";
        private const string StateOff = "stateOff";

        // Etat vise par le dernier On/Off, encore en attente pendant la frame du trigger :
        private string wantedState;
        private int wantedFrame = -1;

        public event Action TurningOn;
        public event Action TurningOff;

        #region IMecanimedToggleObject
        public virtual void On()
        {
            SetTrigger(TriggerOn);
            SetWantedState(StateOn);
            OnTurningOn();
        }

        public virtual void Off()
        {
            SetTrigger(TriggerOff);
            SetWantedState(StateOff);
            OnTurningOff();
        }

        public virtual void Toggle()
        {
            if (IsOn(true)) Off(); else On();
        }

        public virtual bool IsOn(bool bIncludeInTransistion = false)
        {
            return IsToggleState(StateOn, bIncludeInTransistion);
        }

        public virtual bool IsOff(bool bIncludeInTransistion = false)
        {
            return IsToggleState(StateOff, bIncludeInTransistion);
        }
        #endregion IMecanimedToggleObject

        private void SetWantedState(string state)
        {
            wantedState = state;
            wantedFrame = Time.frameCount;
        }

        private bool IsToggleState(string state, bool bIncludeInTransistion)
        {
            if (bIncludeInTransistion && wantedFrame == Time.frameCount)
            {
                return wantedState == state;
            }

            return IsCurrentState(state, bIncludeInTransistion, 0);
        }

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
