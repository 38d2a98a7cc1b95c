/*
 * A cardboard view interface whose Next method raises NextWanted; with no subscriber, the call
 * does nothing.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Telletia.Unity.Common;
using Telletia.Unity.UI;

public class UIBonusCardboard : AdaptiveUserInterface, IUserInterfaceBonusCardboard
{
	public event Action NextWanted;

    public UIBonusCardboard()
    { }

    protected virtual void OnNextWanted()
    {
        Action handler = NextWanted;
        if (handler != null)
        {
            handler();
        }
    }

    public void Next()
    {
        OnNextWanted();
    }
}
