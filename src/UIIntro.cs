/*
 * Intro UI that raises NextWanted when Next is called and switches the Breton toggle according to
 * the scroll position.
 */
using Telletia.Unity.Common;
using Telletia.Unity.UI;
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIIntro : AdaptiveUserInterface, IUserInterfaceIntro {

    [SerializeField]
    private StandardToggleObject bzhToggle;

    public event Action NextWanted;

    protected virtual void OnNextWanted() {
        var handler = NextWanted;
        if (handler != null) handler();
    }

    public void Next() {
        OnNextWanted();
    }

    public override void On() {
        base.On();
        bzhToggle.On();
    }

    public void OnScrollRectValueChanged(Vector2 value) {
        Debug.Log(value.y);
        // ScrollRect's normalized y is 1 at the top, so the toggle is on only while the view is
        // scrolled fully up; On also turns it on.
        if (value.y >= 1f) {
            bzhToggle.On();
        }
        else {
            bzhToggle.Off();
        }
    }

}
