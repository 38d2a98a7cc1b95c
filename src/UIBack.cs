/*
 * Screen whose only action, Back, raises BackWanted; with no subscriber, nothing happens.
 */
using System;
using Telletia.Unity.UI;

public class UIBack : AdaptiveUserInterface, IUserInterfaceBack
{
    public event Action BackWanted;

    protected virtual void OnBackWanted()
    {
        var handler = this.BackWanted;
        if (handler != null)
        {
            handler();
        }
    }

    public void Back()
    {
        this.OnBackWanted();
    }
}
