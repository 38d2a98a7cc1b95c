/*
 * Adds a pressed or released state to a ToggleButton on animator layer 1, apart from on/off on
 * layer 0. Press and Release set their triggers, then raise TurningPressed or TurningReleased, and
 * the state is read from statePressed on that layer.
 */
using System;
using Telletia.Unity.Common;

namespace Telletia.Unity.UI
{
    // Etat enfonce/relache sur son propre calque de l'animator :
    public class PressableToggleButton : ToggleButton, IMecanimedPressableToggleObject
    {
        private const string TriggerPressed = "triggerPressed";
        private const string TriggerReleased = "triggerReleased";
        private const string StatePressed = "statePressed";
        private const int LayerPressed = 1;

        public event Action TurningPressed;
        public event Action TurningReleased;

        #region IMecanimedPressableToggleObject
        public virtual void Press()
        {
            SetTrigger(TriggerPressed);
            if (TurningPressed != null) TurningPressed();
        }

        public virtual void Release()
        {
            SetTrigger(TriggerReleased);
            if (TurningReleased != null) TurningReleased();
        }

        public void TogglePressedReleased()
        {
            // IsPressed(true) counts a transition into statePressed, so a second toggle during the
            // press animation releases.
            if (IsPressed(true)) Release(); else Press();
        }

        public bool IsPressed(bool bIncludeInTransistion = false)
        {
            return IsCurrentState(StatePressed, bIncludeInTransistion, LayerPressed);
        }

        public bool IsReleased(bool bIncludeInTransistion = false)
        {
            // Released is simply not pressed: any layer-1 state other than statePressed, with no
            // released state of its own.
            return !IsPressed(bIncludeInTransistion);
        }
        #endregion IMecanimedPressableToggleObject
    }
}
