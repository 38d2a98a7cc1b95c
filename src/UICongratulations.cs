/*
 * Congratulations screen that shows a localized message chosen by the caller and raises NextWanted
 * when Next is called.
 */
using System;
using Telletia.Unity.UI;
using I2.Loc;
using UnityEngine;
using UnityEngine.Assertions;

public class UICongratulations : AdaptiveUserInterface, IUserInterfaceCongratulations
{
    #region Fields

    [SerializeField] private Localize textCongrats;

    #endregion

    public event Action NextWanted;

    protected virtual void OnNext()
    {
        var handler = this.NextWanted;
        if (handler != null)
        {
            handler();
        }
    }

    public void Next()
    {
        this.OnNext();
    }

    public void On(string term)
    {
        // The term is set before the base On, so the screen appears with the new text.
        textCongrats.SetTerm(term);

        base.On();
    }
}
