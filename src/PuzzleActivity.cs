/*
 * Supplies the puzzle scene name and the localization term keys for the tutorial and
 * congratulation texts to the mini-game base class, typed on the puzzle user interface; it keeps
 * no state or logic of its own.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Puzzle activity
/// </summary>
public class PuzzleActivity : AbstractMiniGameActivity<IUserInterfacePuzzle>
{
    #region Consts

    // Scene name
    private const string Name = "PuzzleActivity";

    // Texts
    private const string InstructionsTerm = "puzzle_tutorial";
    private const string CongratulationsTerm = "puzzle_congratulation";

    #endregion

    #region  AbstractScenesActivity

    protected override string GetSceneName()
    {
        return Name;
    }

    protected override string GetInstructionsTerm()
    {
        return InstructionsTerm;
    }

    protected override string GetCongratulationsTerm()
    {
        return CongratulationsTerm;
    }
    #endregion
}
