/*
 * A toggle button that carries a key set in the inspector and, after the base click handling,
 * raises ClickWithObject with itself, so one listener can serve many toggles and read Key.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Telletia.Unity.UI;

public class CastleToggle : ToggleButton
{
    [SerializeField]
    private string key;

    public event Action<CastleToggle> ClickWithObject;

    public CastleToggle()
    {

    }

    public string Key
    {
        get
        {
            return key;
        }
    }

    protected override void OnClick()
    {
        base.OnClick();
        if (ClickWithObject != null)
        {
            ClickWithObject(this);
        }
    }
}
