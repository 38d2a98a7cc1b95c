/*
 * Base for the mini-game activities. When the scenes load it looks up the instructions UI at UI_8
 * and the congratulations UI at UI_9, so every mini-game scene must hold both. Each run sets the
 * game's screen orientation, subscribes to the game UI's End and the congratulations' NextWanted,
 * and shows instructions when a term is given. Ending the game shows the congratulations, and
 * asking for next returns home. Run end removes both handlers and gives rotation back to the
 * device.
 */
using Telletia.Unity.Activity;
using UnityEngine;

public abstract class AbstractMiniGameActivity<T> : AbstractAdaptiveUserInterfaceActivity<T>, ILRDActivity
    where T : class, IUserInterfaceMiniGame
{
    #region Attributes
    private IUserInterfaceInstructions uiInstructions;
    private IUserInterfaceCongratulations uiCongratulations;
    #endregion

    #region Abstract Methods
    // null : pas d'instructions
    protected abstract string GetInstructionsTerm();
    /// <summary>
    /// The term passed to the congratulations UI when the game UI raises End.
    /// </summary>
    protected abstract string GetCongratulationsTerm();
    #endregion

    /// <summary>
    /// Landscape left unless a game overrides it; it is applied at each run begin.
    /// </summary>
    protected virtual ScreenOrientation GetScreenOrientation()
    {
        return ScreenOrientation.LandscapeLeft;
    }

    public bool HasBack()
    {
        return true;
    }

    #region States
    protected override void OnScenesLoaded()
    {
        base.OnScenesLoaded();

        uiInstructions = GetInterface<IUserInterfaceInstructions>(UIReferencedObjectIds.UI_8);
        uiCongratulations = GetInterface<IUserInterfaceCongratulations>(UIReferencedObjectIds.UI_9);
    }

    protected override void OnStateRunBegin()
    {
        // The orientation is set before the base run begin, and run end turns auto rotation back
        // on.
        Screen.orientation = GetScreenOrientation();

        base.OnStateRunBegin();

        uiGeneric.End += OnGameEnd;
        uiCongratulations.NextWanted += OnNextWanted;

        // A null term skips the instructions overlay; the method is called twice, so it should
        // return the same term both times.
        if (GetInstructionsTerm() != null)
        {
            uiInstructions.On(GetInstructionsTerm());
        }
    }

    protected override void OnStateRunEnd()
    {
        base.OnStateRunEnd();

        uiGeneric.End -= OnGameEnd;
        uiCongratulations.NextWanted -= OnNextWanted;

        Screen.orientation = ScreenOrientation.AutoRotation;
    }
    #endregion

    #region Events triggers
    private void OnGameEnd()
    {
        uiCongratulations.On(GetCongratulationsTerm());
    }

    private void OnNextWanted()
    {
        // After the congratulations the player goes back to the home activity, not to the next one
        // in the list.
        OnUIResult(ActivityResultCode.GOTO_HOME);
    }
    #endregion
}
