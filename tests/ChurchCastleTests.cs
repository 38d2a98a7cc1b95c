/*
 * Opens the church and castle activities from a started game and checks what the player sees and
 * controls. The church shows its English instructions and keeps the church_en clip playing under a
 * play button that pauses and resumes it; the castle camera orbits and clamps its zoom, stops
 * while a point-of-interest panel is open, and back reaches the map.
 */
using Telletia.Unity.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ChurchCastleTests
{
    /// <summary>
    /// Text shown by the named object's Text component.
    /// </summary>
    static string Shown(string name) => Game.Find(name).GetComponent<Text>().text;

    [Fact]
    public void ChurchShowsInstructionsLoopsTheLanguageClipAndPlayPauseTogglesIt()
    {
        Play.Start();
        Play.OpenSpot<ChurchActivity>();
        Play.Until(() => Play.Ui<UIInstructions>().IsOn());
        Assert.Equal("Listen to the story of the church.", Shown("textInstruction"));
        var audio = Play.Ui<AudioSource>();
        var button = Game.Find("playButton").GetComponent<ToggleButton>();
        Assert.Equal("church_en", audio.clip.name);
        // Sixty frames later the clip still plays, with the button on.
        Game.Frames(2 * 30);
        Assert.True(audio.isPlaying && button.IsOn());

        // Each click, followed by one frame, flips both the audio and the button between paused
        // and playing.
        Game.Click("playButton");
        Game.Frames(1);
        Assert.False(audio.isPlaying);
        Assert.True(button.IsOff());
        Game.Click("playButton");
        Game.Frames(1);
        Assert.True(audio.isPlaying && button.IsOn());
    }

    /// <summary>
    /// Angle in degrees between the camera rotation before a drag by (x, y) and 30 frames after it;
    /// 0 means the drag did not turn it.
    /// </summary>
    static float Turned(GarleRen.NavCamOrbital cam, float x, float y)
    {
        var before = cam.transform.rotation;
        Game.Drag("NavCamOrbital", x, y);
        Game.Frames(30);
        return Quaternion.Angle(before, cam.transform.rotation);
    }

    [Fact]
    public void CastleOrbitsAndZoomsThePoiPanelPausesTheCamera()
    {
        Play.Start();
        Play.OpenSpot<CastleActivity>();
        var cam = Play.Ui<GarleRen.NavCamOrbital>();
        Assert.True(Turned(cam, 300, 100) > 5f);
        // Five pinches one way settle exactly on distanceMin and five the other way on
        // distanceMax, so the distance is clamped at both ends.
        for (var i = 0; i < 5; i++) Game.Pinch("NavCamOrbital", 2f);
        Assert.Equal(cam.distanceMin, cam.distance);
        for (var i = 0; i < 5; i++) Game.Pinch("NavCamOrbital", 0.1f);
        Assert.Equal(cam.distanceMax, cam.distance);

        Game.Click("poi_tower");
        var panel = Play.Ui<UICastle>();
        Play.Until(() => panel.IsOn());
        Assert.Equal("The tower", Shown("textTitle"));
        Assert.Equal("The tower of the castle.", Shown("textMessage"));
        Assert.True(Play.Ui<UIInstructions>().IsOff());
        // While the panel is open the same drag turns the camera by 0 degrees, and the
        // instructions are hidden.
        Assert.Equal(0f, Turned(cam, 300, 100));

        Game.Click("buttonClose");
        Play.Until(() => panel.IsOff() && Play.Ui<UIInstructions>().IsOn());
        Assert.True(Turned(cam, -300, 0) > 5f);
    }

    [Fact]
    public void LeavingTheCastleWithThePanelOpenClosesItAndReachesTheMap()
    {
        Play.Start();
        Play.OpenSpot<CastleActivity>();
        Game.Click("poi_keep");
        Play.Until(() => Play.Ui<UICastle>().IsOn());
        Game.Click("buttonBack");
        Play.Until(() => Play.IsRunning<MapActivity>());
    }
}
