/*
 * A place choice interface whose ChoosePlace method passes its flag on through PlaceWanted; with
 * no subscriber, nothing happens.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Telletia.Unity.Common;
using Telletia.Unity.UI;

public class UIBonusPlace : AdaptiveUserInterface, IUserInterfaceBonusPlace
{
    public event Action<bool> PlaceWanted;

    public UIBonusPlace()
    { }

    protected virtual void OnPlaceWanted(bool here)
    {
        Action<bool> handler = PlaceWanted;
        if (handler != null)
        {
            handler(here);
        }
    }

    public void ChoosePlace(bool here)
    {
        OnPlaceWanted(here);
    }
}
