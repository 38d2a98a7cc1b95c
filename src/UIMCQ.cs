/*
 * Quiz UI that alternates two sheets: the main sheet shows the current item, and the transition
 * sheet is pre-filled with the next item while a transition trigger runs. End is raised once the
 * last item has been answered.
 */
using I2.Loc;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIMCQ : Telletia.Unity.UI.AdaptiveUserInterface, IUserInterfaceMCQ {

    private const string TRIGGER_TRANSITION = "triggerTransition";

    private int currentItem;
    private MCQSettings settings;

    [SerializeField]
    private MCQSheet mainSheet;
    [SerializeField]
    private MCQSheet transitionSheet;

    public event Action End;

    private void OnEnd() {
        if (End != null) End();
    }

    public void SetData(MCQSettings settings) {
        this.settings = settings;
        // currentItem starts at 0, so the item list needs at least one entry.
        mainSheet.SetData(settings.Items[currentItem], this);
        if (currentItem + 1 < settings.Items.Count)
            transitionSheet.SetData(settings.Items[currentItem + 1], this);
    }

    /// <summary>
    /// With three items, answering item 2 makes currentItem 3, which equals Count, so End fires
    /// instead of a transition.
    /// </summary>
    public void NextQuestion() {
        currentItem++;
        if (currentItem < settings.Items.Count) {
            SetTrigger(TRIGGER_TRANSITION, true, true);
        }
        // signal end
        else {
            OnEnd();
        }
        
    }

    public void OnTransitionEnd() {
        mainSheet.SetData(settings.Items[currentItem], this);
        if (currentItem + 1 < settings.Items.Count)
            transitionSheet.SetData(settings.Items[currentItem + 1], this);
    }
    
}
