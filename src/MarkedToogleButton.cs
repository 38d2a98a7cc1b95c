/*
 * Animator-driven toggle that can also be marked good or bad. A pointer click first raises the C#
 * Click event and then the inspector UnityEvent. On, Off and Mark only fire triggers, so the
 * visible state follows the animator, and IsOn and IsOff read the current state on layer 0.
 */
using Telletia.Unity.Common;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class MarkedToogleButton : AbstractBuildableMecanimedObject<MarkedToogleAnimatorController>, IPointerClickHandler {


    [SerializeField]
    private UnityEvent clickUnityEvent;

    /// <summary>
    /// Private backing event: subscribers attach through Click, but only this class can raise it.
    /// </summary>
    private event UnityAction evtClick;
    public event UnityAction Click {
        add {
            evtClick += value;
        }
        remove {
            evtClick -= value;
        }
    }

    public virtual void OnPointerClick(PointerEventData eventData) {
        OnClick();
        clickUnityEvent.Invoke();
    }

    public virtual void On() {
        if (IsOn(true) && !cptAnimator.isInitialized) return;
        SetTrigger(MarkedToogleAnimatorController.TRIGGER_ON, true, true);
    }

    public virtual void Off() {
        if (IsOff(true) && !cptAnimator.isInitialized) return;
        SetTrigger(MarkedToogleAnimatorController.TRIGGER_OFF, true, true);
    }

    public virtual void Mark(bool bGood) {
        SetTrigger(bGood ? MarkedToogleAnimatorController.TRIGGER_GOOD : MarkedToogleAnimatorController.TRIGGER_BAD, true, true);
    }

    public virtual bool IsOn(bool bIncludeInTransistion = false) {
        // With bIncludeInTransistion set to true, a transition into the on state already counts as
        // on.
        return IsCurrentState(MarkedToogleAnimatorController.STATE_ON, bIncludeInTransistion, 0);
    }

    public virtual bool IsOff(bool bIncludeInTransistion = false) {
        return IsCurrentState(MarkedToogleAnimatorController.STATE_OFF, bIncludeInTransistion, 0);
    }

    public void Toggle(bool bGood) {
        if (IsOn(true)) Off(); else On();
    }

    protected virtual void OnClick() {
        if (evtClick != null) evtClick();
    }
    
}
