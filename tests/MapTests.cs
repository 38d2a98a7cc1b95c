/*
 * Drives the map and menu as a player would. It covers spot buttons built from MapSettings, the
 * location indicator, opening a spot, druid unlocks kept in PlayerPrefs and cleared by a new save,
 * menu navigation and screen rotation. Each test starts with Play.Start. Spot activities are found
 * by their offset from the map in Play.Activities. Most waits use Play.Until on the running or
 * current activity, and a few steps run a fixed number of frames first.
 */
using System.Linq;
using Telletia.Unity.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class MapTests
{
    /// <summary>
    /// Index of the map in Play.Activities. The second spot button opens Activities[Home + 2], and
    /// the menu's third spot entry opens Activities[Home + 3].
    /// </summary>
    static int Home => Play.Activities.FindIndex(a => a is MapActivity);

    /// <summary>
    /// Being a property, it searches the map UI again on each use.
    /// </summary>
    static MapButton[] SpotButtons => Play.Ui<UIMap>().GetComponentsInChildren<MapButton>();

    [Fact]
    public void MapShowsEverySpotAndTheUserAndTurnsOnTheButtonsNearHim()
    {
        Play.Start();
        // Three frames run before the buttons and indicator are read.
        Game.Frames(3);
        var spots = Resources.Load<MapSettings>("MapSettings").Spots;
        Assert.Equal(spots.Count, SpotButtons.Length);
        Assert.Equal("1", Stage.Get<TMPro.TextMeshProUGUI>(SpotButtons[0], "txtId").text);
        Assert.Equal("The panorama", Stage.Get<I2.Loc.Localize>(SpotButtons[0], "locLabel").GetComponent<TMPro.TextMeshProUGUI>().text);
        // The menu also lists the spots, and its eighth child reads The gate.
        Assert.Equal("The gate", Stage.Get<Transform>(Play.Ui<UIMenu>(), "spotsLayout").GetChild(7).GetComponent<TMPro.TextMeshProUGUI>().text);
        // Only the first spot is near the user here, so its button is on and the second is off.
        Assert.Equal(new[] { true, false }, SpotButtons.Take(2).Select(b => b.IsOn(true)));
        var indicator = Stage.Get<RectTransform>(Play.Ui<UIMap>(), "locationIndicator");
        // The indicator shares the first button's anchorMin, which places it on that spot.
        Assert.Equal(SpotButtons[0].GetComponent<RectTransform>().anchorMin, indicator.anchorMin);
    }

    [Fact]
    public void ClickingASpotOpensItsActivity()
    {
        Play.Start();
        SpotButtons[1].OnPointerClick(new PointerEventData(EventSystem.current));
        // All three must hold: the spot activity is current, the map is no longer running, and
        // there is somewhere to go back to.
        Play.Until(() => Play.Current == Play.Activities[Home + 2] && !Play.IsRunning<MapActivity>() && Play.Current.HasBack());
        Assert.Equal(1, LRDApplication.CurrentSpotId);
    }

    [Fact]
    public void DruidsUnlockOnceEverySpotIsLeftAndSaveResetLocksThem()
    {
        Play.Start();
        var menu = Play.Ui<UIMenu>();
        var spots = Resources.Load<ApplicationSettings>("ApplicationSettings").Spots;
        // Each spot is visited and left through the menu in turn. Before each visit not all druids
        // are unlocked, and after returning to the map that spot's druid is.
        foreach (var spot in spots)
        {
            Assert.False(LRDApplication.IsAllDruidUnlocked());
            Play.Ui<UIMap>().GoToSpot(spot.Id);
            Play.Until(() => Play.Current is not MapActivity && Play.IsRunning<ILRDActivity>());
            menu.GoToMap();
            Play.Until(() => Play.IsRunning<MapActivity>());
            Assert.True(LRDApplication.IsDruidUnlocked(spot.Id));
        }
        Assert.True(LRDApplication.IsAllDruidUnlocked());
        Assert.True(Play.Ui<UIMap>().GetComponentInChildren<MapDruidCounter>().IsOn(true));
        // Choosing English and then a new save goes on to Intro with the druids locked again.
        menu.GoToLanguage();
        Play.Until(() => Play.IsRunning<LanguageActivity>());
        Game.Click("English");
        Play.Until(() => Play.IsRunning<SaveActivity>());
        Game.Click("toggleNew");
        Game.Click("buttonNext");
        Play.Until(() => Play.IsRunning<IntroActivity>());
        Assert.False(LRDApplication.IsAllDruidUnlocked());
    }

    [Fact]
    public void MenuGoesToLanguageMapAndSpotsAndBackOnlyWhereThereIsOne()
    {
        Play.Start();
        var menu = Play.Ui<UIMenu>();
        // The mail button is active exactly when MailsStackUtils counts waiting mails.
        Assert.Equal(MailsStackUtils.GetMailsCount() > 0, Stage.Get<GameObject>(menu, "btSendingMail").activeSelf);
        Game.Click("buttonBack");
        Game.Frames(30);
        Assert.True(Play.IsRunning<MapActivity>());
        menu.ToggleOpenClose();
        menu.GoToLanguage();
        Play.Until(() => Play.IsRunning<LanguageActivity>());
        Assert.True(menu.IsOff(true));
        menu.GoToMap();
        Play.Until(() => Play.IsRunning<MapActivity>());
        Assert.True(menu.IsOn(true));
        menu.ToggleOpenClose();
        // The third spot entry's onClick is invoked directly. It opens spot 2 and leaves the menu
        // closed.
        Stage.Get<Transform>(menu, "spotsLayout").GetChild(2).GetComponent<Button>().onClick.Invoke();
        Play.Until(() => Play.Current == Play.Activities[Home + 3] && Play.Current.HasBack());
        Assert.True(menu.IsCurrentState("stateClosed", true, 1));
        Assert.Equal(2, LRDApplication.CurrentSpotId);
        Game.Frames(10);
        Game.Click("buttonBack");
        Play.Until(() => Play.IsRunning<MapActivity>());
    }

    [Fact]
    public void TurningTheScreenReachesTheRunningActivitysUi()
    {
        Play.Start();
        foreach (var spot in Resources.Load<ApplicationSettings>("ApplicationSettings").Spots)
        {
            // Setting every druid_ key to 1 unlocks all druids in storage without visiting a spot.
            // The counter stays off until the screen turns.
            PlayerPrefs.SetInt("druid_" + spot.Id, 1);
        }
        var counter = Play.Ui<UIMap>().GetComponentInChildren<MapDruidCounter>();
        Assert.False(counter.IsOn(true));
        Screen.orientation = ScreenOrientation.AutoRotation;
        // Picking the opposite of the current orientation makes the device turn whatever the
        // starting orientation was.
        Input.deviceOrientation = Screen.orientation == ScreenOrientation.Portrait ? DeviceOrientation.LandscapeLeft : DeviceOrientation.Portrait;
        Game.Frames(2);
        Assert.True(counter.IsOn(true));
        var map = Stage.Get<RawImage>(Play.Ui<UIMap>(), "backgroundMap").GetComponent<RectTransform>();
        // After the turn the map background has finite anchors and a positive width.
        Assert.True(float.IsFinite(map.anchorMin.x) && float.IsFinite(map.anchorMax.y) && map.rect.width > 0);
    }
}
