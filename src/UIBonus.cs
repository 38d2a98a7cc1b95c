/*
 * A bonus background interface with no behaviour beyond its base class.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Telletia.Unity.Common;
using Telletia.Unity.UI;

public class UIBonus : AdaptiveUserInterface, IUserInterfaceBonus
{
    public UIBonus()
    { }
}
