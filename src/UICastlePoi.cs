/*
 * Panel of CastleToggle items. Showing it subscribes to each toggle's click and switches every
 * toggle off. A click turns that toggle on and raises InformationWanted with its Key, and hiding
 * the panel unsubscribes.
 */
using UnityEngine;
using Telletia.Unity.UI;

public class UICastlePoi : UserInterface, IUserInterfaceCastlePoi 
{
    #region Attributes
    [SerializeField]
    private CastleToggle[] toggles;
    #endregion

    #region Methods
    public event System.Action<string> InformationWanted;

    public override void On()
    {
        base.On();

        foreach(CastleToggle toggle in toggles) 
        {
            // Subscribing is not guarded, so On must be paired with Off; two calls to On would
            // deliver every click twice.
            toggle.ClickWithObject += OnItemClick;
            toggle.Off();
        }
    }

    public override void Off()
    {
        base.Off();

        foreach(CastleToggle toggle in toggles) 
        {
            toggle.ClickWithObject -= OnItemClick;
        }
    }

    private void OnItemClick(CastleToggle toggle)
    {
        // Only the clicked toggle is switched on here; the others keep their current state.
        toggle.On();
        OnInformationWanted(toggle.Key);
    }

    private void OnInformationWanted(string key)
    {
        if(InformationWanted != null)
        {
            InformationWanted(key);
        }
    }
    #endregion
}
