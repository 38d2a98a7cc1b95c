/*
 * Panel that sets localized title and message terms before showing itself, and that raises
 * BackWanted when Back is called.
 */
using UnityEngine;
using Telletia.Unity.Common;
using Telletia.Unity.UI;
using I2.Loc;

public class UICastle : AdaptiveUserInterface, IUserInterfaceCastle, IMecanimedToggleObject
{
    #region Attributes
    [SerializeField]
    private Localize textTitle;
    [SerializeField]
    private Localize textMessage;
    #endregion

    #region Methods
    /// <summary>
    /// The terms are set before On so that the panel does not appear with the previous texts.
    /// </summary>
    public void On(string termTitle, string termMessage)
    {
        textTitle.SetTerm(termTitle);
        textMessage.SetTerm(termMessage);

        On();
    }

    #region Events
    public event System.Action BackWanted;
    #endregion

    #region Events raisers
    /// <summary>
    /// Invoking the event with no subscribers would throw, hence the null check.
    /// </summary>
    protected virtual void OnBackWanted()
    {
        if (BackWanted != null)
        {
            BackWanted();
        }
    }
    #endregion

    #region Events triggers
    public void Back()
    {
        OnBackWanted();
    }
    #endregion
    #endregion
}
