/*
 * Builds one clickable point-of-interest button per entry in the settings list, parenting each
 * prefab instance under a layout transform and placing it from that entry's normalized position.
 * SetDatas first tears down earlier buttons through Reset, so calling it again replaces the set
 * instead of adding to it. A click raises InformationWanted with that point's name as key.
 */
using Telletia.Unity.UI;
using UnityEngine;

/// <summary>
/// Navigation360 UI Interested Points
/// </summary>
public class UINavigation360Poi : UserInterface, IUserInterfaceNavigation360Poi
{
    #region Attributes

    /// <summary>
    /// Button prefab to instantiate
    /// </summary>
    [SerializeField]
    private GameObject prefabButton;

    /// <summary>
    /// Button parent
    /// </summary>
    [SerializeField]
    protected Transform buttonsLayout;

    protected System.Collections.Generic.List<INavigation360PoiButton> buttons;
    #endregion

    #region Events

    public event System.Action<string> InformationWanted;

    #endregion

    #region Public methods

    /// <summary>
    /// Fill pois interface with given 360 navigation settings
    /// </summary>
    /// <param name="settings">given 360 navigation settings</param>
    public virtual void SetDatas(Navigation360Settings settings)
    {
        Reset();

        buttons = new System.Collections.Generic.List<INavigation360PoiButton>();
        System.Collections.Generic.List<Navigation360PoiSettings> pois = settings.Pois;
        for (int i = 0; i < pois.Count; ++i)
        {
            Navigation360PoiSettings poi = pois[i];

            GameObject goButton = GameObject.Instantiate(prefabButton);
            INavigation360PoiButton button = goButton.GetComponent<INavigation360PoiButton>();
            // SetParent keeps the world transform by default, so local position, scale and
            // rotation are reset afterwards to put the button at the layout origin before
            // SetNormalizedPosition orients it.
            goButton.transform.SetParent(buttonsLayout);

            goButton.transform.localPosition = Vector3.zero;
            goButton.transform.localScale = new Vector3(1, 1, 1);
            goButton.transform.localRotation = Quaternion.Euler(Vector3.zero);

            button.SetData(poi.Name);
            button.SetNormalizedPosition(poi.Position);
            // poi is declared inside the loop body, so each lambda captures its own entry and
            // reports that button's name, not the last one.
            button.AddClickListener(() => OnInformationWanted(poi.Name));
            buttons.Add(button);
        }
    }

    /// <summary>
    /// Destroy all pois instantiate
    /// </summary>
    protected virtual void Reset()
    {
        if (buttons != null)
        {
            buttons.Clear();
            buttons = null;
        }

        while (buttonsLayout.transform.childCount > 0)
        {
            // DestroyImmediate detaches the child at once, so childCount drops on each pass and
            // the loop ends; a deferred Destroy would leave the count unchanged within the frame.
            DestroyImmediate(buttonsLayout.transform.GetChild(0).gameObject);
        }
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Call when an informations is wanted
    /// </summary>
    /// <param name="key">informations key</param>
    protected virtual void OnInformationWanted(string key)
    {
        // Copying the event to a local before the null check keeps the invoked delegate fixed even
        // if a handler unsubscribes meanwhile.
        System.Action<string> callBack = InformationWanted;
        if (callBack != null)
        {
            callBack(key);
        }
    }

    #endregion
}
