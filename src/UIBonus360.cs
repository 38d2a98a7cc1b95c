/*
 * A 360 view interface whose ToggleMode method raises ToggleModeWanted for any listener.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Telletia.Unity.Common;
using Telletia.Unity.UI;

public class UIBonus360 : AdaptiveUserInterface, IUserInterfaceBonus360
{
	public event Action ToggleModeWanted;

    public UIBonus360()
    { }

    protected virtual void OnToggleModeWanted()
    {
        // Copying the delegate first means a handler removed between the null check and the call
        // cannot cause a null call.
        Action handler = ToggleModeWanted;
        if (handler != null)
        {
            handler();
        }
    }

    public void ToggleMode()
    {
        OnToggleModeWanted();
    }
}
