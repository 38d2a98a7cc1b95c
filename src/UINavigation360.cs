using Telletia.Unity.UI;
using I2.Loc;
using UnityEngine;

/// <summary>
/// Navigation360 UI Information panel
/// </summary>
public class UINavigation360 : AdaptiveUserInterface, IUserInterfaceNavigation360
{
    #region Attributes

    /// <summary>
    /// Title text
    /// </summary>
    [SerializeField]
    private Localize[] textTitles;

    /// <summary>
    /// Message text
    /// </summary>
    [SerializeField]
    private Localize textInformation;

    #endregion

    #region Public methods

    public void On(string termTitle, string termMessage)
    {
        foreach (Localize textTitle in textTitles)
        {
            textTitle.SetTerm(termTitle);
        }

        textInformation.SetTerm(termMessage);
        On();
    }

    #endregion

    #region UserInterfaceWithBack

    /// <summary>
    /// Back wanted callback
    /// </summary>
    public event System.Action BackWanted;

    /// <summary>
    /// Call when back button is clicked
    /// </summary>
    protected virtual void OnBackWanted()
    {
        System.Action callBack = BackWanted;
        if (callBack != null)
        {
            callBack();
        }
    }

    /// <summary>
    /// Back system button clicked
    /// </summary>
    public void Back()
    {
        OnBackWanted();
    }

    #endregion
}
