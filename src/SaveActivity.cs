/*
 * Shows the save screen and, when Next is asked for, resets the stored preferences if requested
 * and then reports GOTO_NEXT; the handler is attached only while the run state is active.
 */
using Telletia.Unity.Activity;
using UnityEngine;

public class SaveActivity : AbstractAdaptiveUserInterfaceActivity<IUserInterfaceSave>, ILRDActivity
{

    #region Private Constants

    private const string Name = "SaveActivity";

    #endregion

    #region AbstractAdaptiveUserInterfaceActivity

    protected override string GetSceneName()
	{
		return Name;
	}

	protected override void OnStateRunBegin()
	{
		uiGeneric.NextWanted += OnNextWanted;

		base.OnStateRunBegin ();
	}

	protected override void OnStateRunEnd()
	{
		uiGeneric.NextWanted -= OnNextWanted;

		base.OnStateRunEnd ();
	}

	#endregion

    #region ILRDActivity

    /// <summary>
    /// Preferences are reset before the result is reported.
    /// </summary>
    protected virtual void OnNextWanted(bool reset)
    {
        if (reset)
        {
            LRDApplication.ResetPrefs();
        }

        OnUIResult(ActivityResultCode.GOTO_NEXT);
    }

    /// <summary>
    /// Offers no way back from this screen.
    /// </summary>
    public bool HasBack()
    {
        return false;
    }

    #endregion
}
