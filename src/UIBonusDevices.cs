/*
 * A device choice interface whose ChooseDevice method passes its flag on through DeviceWanted;
 * BonusActivity reads true as the cardboard choice.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Telletia.Unity.Common;
using Telletia.Unity.UI;

public class UIBonusDevices : AdaptiveUserInterface, IUserInterfaceBonusDevices
{
    public event Action<bool> DeviceWanted;

    public UIBonusDevices()
    { }

    protected virtual void OnDeviceWanted(bool cardboard)
    {
        Action<bool> handler = DeviceWanted;
        if (handler != null)
        {
            handler(cardboard);
        }
    }

    public void ChooseDevice(bool cardboard)
    {
        OnDeviceWanted(cardboard);
    }
}
