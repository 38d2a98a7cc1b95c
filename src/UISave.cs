/*
 * Lets the user choose between continuing and starting anew with two toggles, which are always set
 * to opposite states, and passes the choice through NextWanted when Next is called. Each time the
 * screen is turned on, the choice goes back to continue.
 */
using Telletia.Unity.UI;
using UnityEngine;

public class UISave : AdaptiveUserInterface, IUserInterfaceSave
{
	#region Fields

	private bool isResetWanted;

	[SerializeField]
	private ToggleButton toggleNew;
	[SerializeField]
	private ToggleButton toggleContinue;

	#endregion

	#region Events

	public event System.Action<bool> NextWanted;

	protected virtual void OnNextWanted(bool reset)
	{
		if (NextWanted != null)
			NextWanted (reset);
	}

	#endregion

	#region Public Methods

	public void Next()
    {
		OnNextWanted (isResetWanted);
    }

	#endregion


	#region AdaptiveUserInterface

	public override void On ()
	{
		base.On ();
		toggleNew.Off ();
		toggleContinue.On ();
		isResetWanted = false;
	}

	#endregion

	public void SetChoice(bool resetWanted)
	{
		isResetWanted = resetWanted;

		if (resetWanted) {
			toggleNew.On ();
			toggleContinue.Off ();
		} else {
			toggleNew.Off ();
			toggleContinue.On ();
		}
	}
}
