// The mini-games through LRDApplication: MCQ, Puzzle and Market game, their instructions and congratulations.
using System.Collections.Generic;
using I2.Loc;
using Telletia.Unity.Common;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MiniGameTests
{
    /// <summary>
    /// Reads the term on a Localize kept in a private field of the UI, so tests check which text
    /// was chosen and not its translation.
    /// </summary>
    static string Term(Component ui, string field) => Stage.Get<Localize>(ui, field).Term;

    /// <summary>
    /// Positions within 0.01 count as equal, so float rounding after a drag does not fail the
    /// check.
    /// </summary>
    static bool StaysAt(GameObject go, Vector3 position) => Vector3.Distance(go.transform.position, position) < 0.01f;

    /// <summary>
    /// Waits for the congratulations UI to turn on, checks its term and returns it.
    /// </summary>
    static UICongratulations Congratulated(string term)
    {
        var congratulations = Play.Ui<UICongratulations>();
        Play.Until(() => congratulations.IsOn());
        Assert.Equal(term, Term(congratulations, "textCongrats"));
        return congratulations;
    }

    [Fact]
    public void MCQ_MarksWrongBadRightGood_CongratulatesAfterLastQuestion_NextGoesToMap()
    {
        Play.Start();
        Play.OpenSpot<MCQActivity>();
        Play.Until(() => Game.Find("mcq_q1_a1") != null);
        // The MCQ opens with no instructions shown.
        Assert.False(Play.Ui<UIInstructions>().IsOn(true));

        Game.Click("mcq_q1_a1");
        // Validating the wrong a1 marks it stateBad and reveals a2 as stateGood one frame later.
        Game.Click("buttonValidate");
        Game.Frames(1);
        Assert.True(Game.Find("mcq_q1_a1").GetComponent<MCQToggle>().IsCurrentState("stateBad"));
        Assert.True(Game.Find("mcq_q1_a2").GetComponent<MCQToggle>().IsCurrentState("stateGood"));

        // A second validate moves on to question two. There, answering and validating twice ends
        // the last question with congratulations.
        Game.Click("buttonValidate");
        Play.Until(() => Game.Find("mcq_q2_a1") != null);
        Game.Click("mcq_q2_a1");
        Game.Click("buttonValidate");
        Game.Click("buttonValidate");
        Congratulated("mcq_congratulation");

        Game.Click("buttonNext");
        Play.Until(() => Play.IsRunning<MapActivity>());
    }

    [Fact]
    public void Puzzle_PieceStaysOnItsSlotOnly_AllPlacedCongratulates()
    {
        Play.Start();
        Play.OpenSpot<PuzzleActivity>();
        Game.Frames(1);
        var instructions = Play.Ui<UIInstructions>();
        Assert.True(instructions.IsOn());
        Assert.Equal("puzzle_tutorial", Term(instructions, "textInstruction"));
        // The puzzle turns the screen to landscape.
        Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);

        var piece = Game.Find("piece1");
        var tray = piece.transform.parent;
        var inTray = piece.transform.position;
        // The count is read first so that exactly one vibration can be checked after the wrong
        // drop.
        var vibrations = Handheld.vibrations;
        // At a wrong slot, piece1 returns to its tray parent and position, and the phone vibrates
        // once.
        Game.Drag("piece1", 1230f, 810f);
        Assert.Equal(tray, piece.transform.parent);
        Assert.True(StaysAt(piece, inTray));
        Assert.Equal(vibrations + 1, Handheld.vibrations);

        // At its own slot the piece moves into puzzleArea at the drop point.
        Game.Drag("piece1", 690f, 810f);
        Assert.Equal("puzzleArea", piece.transform.parent.name);
        Assert.True(StaysAt(piece, new Vector3(690f, 810f, 0f)));
        Assert.False(Play.Ui<UICongratulations>().IsOn(true));

        // Shown again, the puzzle goes on where it was.
        Play.Ui<UIPuzzle>().On();
        // The four slots are the corners of a grid: x is 690 or 1230 and y is 810 or 270.
        Game.Drag("piece2", 1230f, 810f);
        Game.Drag("piece3", 690f, 270f);
        Game.Drag("piece4", 1230f, 270f);
        Congratulated("puzzle_congratulation");
    }

    [Fact]
    public void Puzzle_ThreePieces_TheOneAloneInItsTrayIsPlacedAndFound()
    {
        Play.Start();
        // When the PuzzleActivity scene loads, the fourth piece is removed from the scene and from
        // the UI's private list, so the puzzle is played with three pieces.
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.name == "PuzzleActivity")
            {
                var pieces = Stage.Get<List<PuzzleItem>>(Play.Ui<UIPuzzle>(), "pieces");
                Object.DestroyImmediate(pieces[3].gameObject);
                pieces.RemoveAt(3);
            }
        };
        Play.OpenSpot<PuzzleActivity>();

        var alone = Game.Find("piece2");
        // With three pieces, piece2 sits alone in its tray and its y position is still a number,
        // not NaN.
        Assert.Equal(1, alone.transform.parent.childCount);
        Assert.False(float.IsNaN(alone.transform.position.y));
        Game.Drag("piece2", 1230f, 810f);
        Assert.Equal("puzzleArea", alone.transform.parent.name);
    }

    [Fact]
    public void MarketGame_ItemAcceptedByBasketOfItsTypeOnly_AllSortedCongratulates()
    {
        Play.Start();
        Play.OpenSpot<MarketGameActivity>();
        Game.Frames(1);
        Assert.True(Play.Ui<UIInstructions>().IsOn());
        Assert.Equal("marketGame_tutorial", Term(Play.Ui<UIInstructions>(), "textInstruction"));

        var apple = Game.Find("apple");
        var shelf = apple.transform.position;
        // The drink basket at x 1440 refuses the apple. The apple stays active at its shelf
        // position, and the basket shows stateBad.
        Game.Drag("apple", 1440f, 300f);
        Game.Frames(1);
        Assert.True(apple.activeSelf);
        Assert.True(StaysAt(apple, shelf));
        Assert.True(Game.Find("basketDrink").GetComponent<MarketBasket>().IsCurrentState("stateBad"));

        // The basket at x 480 takes the apple and the carrot, hiding each one it accepts.
        // Congratulations wait until cider, the third item, reaches the drink basket.
        Game.Drag("apple", 480f, 300f);
        Assert.False(apple.activeSelf);
        Game.Drag("carrot", 480f, 300f);
        Assert.False(Play.Ui<UICongratulations>().IsOn(true));
        Game.Drag("cider", 1440f, 300f);
        // After the three items the counter reads 3/3.
        Assert.Equal("3/3 items found", Stage.Get<TMPro.TextMeshProUGUI>(Play.Ui<UIMarketGame>(), "textItemFound").text);
        Congratulated("marketGame_congratulation");
    }

    [Fact]
    public void HarbourInformation_FillsItsTextsFromTheTermsAndIcon_CloseAsksToLeave()
    {
        Game.Boot();
        var source = Play.Ui<LanguageSource>();
        // Each term gets three translations, and the English ones are read once CurrentLanguage is
        // English.
        source.AddTerm("harbourGame_crab_name", "Crabe", "Crab", "Krank");
        source.AddTerm("harbourGame_crab_name_latin", "Cancer pagurus", "Cancer pagurus", "Cancer pagurus");
        source.AddTerm("harbourGame_crab_family", "Crabes", "Crabs", "Krenked");
        source.AddTerm("harbourGame_family", "Famille : ", "Family: ", "Familh : ");
        LocalizationManager.CurrentLanguage = "English";
        var name = new GameObject("textName").AddComponent<TMPro.TextMeshProUGUI>();
        var image = new GameObject("imageIcon").AddComponent<UnityEngine.UI.Image>();
        // The UI is built with its name texts and icon images supplied as one-element arrays.
        var ui = Stage.Build<UIHarbourInformation>(Telletia.Unity.Activity.UIReferencedObjectIds.NONE, info =>
        {
            Stage.Set(info, "textNames", new[] { name });
            Stage.Set(info, "imageIcons", new[] { image });
        });
        var closed = false;
        ui.CloseWanted += () => closed = true;
        var icon = new Sprite();

        ui.On("crab", icon);
        // The name is followed by the Latin name on a new line at 75% size.
        Assert.Equal("Crab\n<size=75%>Cancer pagurus</size>", name.text);
        // The family label is coloured and placed before the family term's text.
        Assert.Equal("<color=#EF685FFF>Family: </color>Crabs", Stage.Get<TMPro.TextMeshProUGUI>(ui, "textFamily").text);
        // No kind term was added, so textKind stays null.
        Assert.Null(Stage.Get<TMPro.TextMeshProUGUI>(ui, "textKind").text);
        Assert.Same(icon, image.sprite);
        Assert.True(ui.IsOn(true));
        ui.Close();
        // Close raises CloseWanted.
        Assert.True(closed);
    }
}
