// Navigation360 (sky textures, POIs, clip, information, camera mode, unloading) and Bonus (place, devices,
// cardboard, 360 view), driven from the Map as a player would.
using System;
using System.Linq;
using System.Reflection;
using DradaTia;
using Telletia.Unity.Common;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

/// <summary>
/// xUnit calls Dispose after each test. It returns to a device without a gyro and resets the saved
/// prefs, so sensor choices and druid unlocks do not carry over to the next test.
/// </summary>
public class Navigation360BonusTests : IDisposable
{
    // A new device: the sensors are chosen again at their first use.
    static void Device(bool gyro)
    {
        // Both flags take the same value, which gives either a phone with a gyroscope or a desktop
        // without one.
        Application.isMobilePlatform = SystemInfo.supportsGyroscope = gyro;
        // Clears every static non-public field of BestSensors to null.
        foreach (var field in typeof(BestSensors).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
        {
            field.SetValue(null, null);
        }
    }

    public void Dispose()
    {
        Device(false);
        LRDApplication.ResetPrefs();
    }

    static Navigation360Sky Sky(string id)
    {
        return Game.Find(id).GetComponent<Navigation360Sky>();
    }

    static Texture MapTexture(Navigation360Map map)
    {
        // The texture of one face, taken from the material at the map's index in its renderer.
        return map.Renderer.materials[map.MaterialIndex].mainTexture;
    }

    [Fact]
    public void Navigation360_LoadsTheSpotSky_PoiShowsItsInformation_DragPansGyroFollowsThePhone_LeavingUnloadsTextures()
    {
        Play.Start();
        Play.OpenSpot<Navigation360Activity>();
        var box = Sky("BOX");
        var textures = box.Maps.Select(MapTexture).ToList();
        // There is one texture per cube face, named Navigation360_0 followed by the matching
        // CubeMaps entry.
        Assert.Equal(Navigation360BonusScenes.CubeMaps.Select(n => "Navigation360_0" + n), textures.Select(t => t.name));
        Assert.Equal(2, Game.Find("buttonsLayout").transform.childCount);
        var audio = Game.Find("AUDIOSOURCE").GetComponent<AudioSource>();
        // The spot's audio loops while it is open.
        Assert.True(audio.isPlaying && audio.loop);
        Play.Until(() => box.IsOn() && Sky("SPHERE").IsOff());

        var camera = Game.Find("CAMERA").GetComponent<Navigation360Camera>();
        Game.Click("poiButton(Clone)");
        Play.Until(() => Play.Ui<UINavigation360>().IsOn());
        Assert.Equal("The chapel", Game.Find("textTitle").GetComponent<Text>().text);
        Assert.Equal("A 15th century chapel.", Game.Find("textInformation").GetComponent<Text>().text);
        // Opening a POI pauses the camera through its private isPaused, and closing the
        // information resumes it.
        Assert.True(Stage.Get<bool>(camera, "isPaused"));
        Game.Click("buttonClose");
        Assert.False(Stage.Get<bool>(camera, "isPaused"));

        Assert.Equal(Navigation360CameraMode.TOUCH, camera.GetMode());
        var before = camera.Rotation;
        // In touch mode, dragging 200 across the box turns the camera by more than 5 degrees.
        Game.Command("drag BOX 200 0");
        Assert.True(Quaternion.Angle(before, camera.Rotation) > 5f);

        Game.Click("toggleButton");
        Assert.Equal(Navigation360CameraMode.GYRO, camera.GetMode());
        Play.Until(() => Game.Find("toggleButton").GetComponent<Navigation360CameraModeButton>().IsOn());
        // After 40 frames in gyro mode the camera is within 1 degree of the phone's rest rotation.
        // A 90 degree turn is then followed within 10 frames.
        Game.Frames(40);
        Assert.True(Quaternion.Angle(Quaternion.identity, camera.Rotation) < 1f);
        Game.Command("turn 90");
        Game.Frames(10);
        Assert.True(Quaternion.Angle(Quaternion.Euler(0, 90, 0), camera.Rotation) < 1f);
        Game.Click("toggleButton");
        Assert.Equal(Navigation360CameraMode.TOUCH, camera.GetMode());
        // Stopped, the camera counts as gyro: a toggle goes to touch.
        camera.Stop();
        camera.ToggleMode();
        Assert.Equal(Navigation360CameraMode.TOUCH, camera.GetMode());

        Game.Click("buttonBack");
        Play.Until(() => Play.Current is MapActivity);
        // Leaving for the map unloads every face's texture and stops the audio. Loading the front
        // texture again gives a new object, not the one shown before.
        Assert.All(box.Maps, map => Assert.Null(MapTexture(map)));
        Assert.NotSame(textures[0], Resources.Load<Texture>("Navigation360_0_front"));
        Assert.False(audio.isPlaying);
    }

    [Theory]
    [InlineData(Navigation360MappingMethod.SPHERE)]
    [InlineData(Navigation360MappingMethod.HALFSPHERE)]
    public void Navigation360_SphereOrHalfSphereSpot_LoadsTheSphereSkyOnly(Navigation360MappingMethod mappingMethod)
    {
        Play.Start();
        // Spot 0 loads spot 9's settings with the mapping method forced, so SPHERE and HALFSPHERE
        // are both tried on the same sphere texture.
        Resources.Register("Navigation360Settings_0", () =>
        {
            var settings = Resources.Load<Navigation360Settings>("Navigation360Settings_9");
            Stage.Set(settings, "mappingMethod", mappingMethod);
            return settings;
        });
        Play.OpenSpot<Navigation360Activity>();
        Assert.Equal("Navigation360_9_sphere", MapTexture(Sky("SPHERE").Maps[0]).name);
        // No box face gets a texture.
        Assert.All(Sky("BOX").Maps, map => Assert.Null(MapTexture(map)));
        Play.Until(() => Sky("SPHERE").IsOn() && Sky("BOX").IsOff());
    }

    // The player's phone has a gyroscope; without one, the device is changed once at the Map.
    static void OpenBonus(bool gyro)
    {
        Play.Start();
        if (!gyro)
        {
            Device(false);
        }
        // Every druid_ key is set to 1 before Bonus is clicked, and the test waits for the place
        // question.
        foreach (var spot in Resources.Load<ApplicationSettings>("ApplicationSettings").Spots)
        {
            PlayerPrefs.SetInt("druid_" + spot.Id, 1);
        }
        Game.Click("buttonBonus");
        Play.Until(() => Play.IsRunning<BonusActivity>());
        Play.Until(() => Play.Ui<UIBonusPlace>().IsOn());
    }

    [Fact]
    public void Bonus_NotHereGoesToTheMap_HereOnAPhoneWithAGyroLeadsToTheCardboardView()
    {
        OpenBonus(true);
        // Not here returns to the map, from where Bonus can be opened again.
        Game.Click("buttonNotHere");
        Play.Until(() => Play.IsRunning<MapActivity>());
        Game.Click("buttonBonus");
        Play.Until(() => Play.IsRunning<BonusActivity>());

        Game.Click("buttonHere");
        Play.Until(() => Play.Ui<UIBonusDevices>().IsOn());
        Game.Click("buttonCardboard");
        Play.Until(() => Play.Ui<UIBonusTutorial>().IsOn());
        Game.Click("buttonTutorialNext");
        // The cardboard view hides both the menu and the back button.
        Play.Until(() => Play.Ui<UIBonusCardboard>().IsOn() && Play.Ui<UIMenu>().IsOff() && Play.Ui<UIBack>().IsOff());
        var video = Play.Ui<VideoPlayer>();
        Assert.True(video.isPlaying);
        Assert.True(Play.Ui<CardboardCamera>().gameObject.activeSelf);
        // The screen stays awake during the cardboard video and returns to the system setting on
        // leaving.
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);

        Game.Click("buttonCardboardNext");
        Play.Until(() => Play.IsRunning<ILRDActivity>() && !(Play.Current is BonusActivity));
        Assert.False(video.isPlaying);
        Assert.Equal(SleepTimeout.SystemSetting, Screen.sleepTimeout);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void Bonus_360View_GyroModeWithItsToggle_OrTouchModeWithoutAGyro(bool gyro)
    {
        OpenBonus(gyro);
        Game.Click("buttonHere");
        // Only a device with a gyro is offered the device choice. Without one, Here leads to the
        // 360 view.
        if (gyro)
        {
            Play.Until(() => Play.Ui<UIBonusDevices>().IsOn());
            Game.Click("button360");
        }
        var camera = Play.Ui<Navigation360Camera>();
        Play.Until(() => camera.gameObject.activeSelf && Play.Ui<UIBonusPlace>().IsOff(), 100);
        Assert.True(Play.Ui<VideoPlayer>().isPlaying);
        Assert.Equal(gyro ? Navigation360CameraMode.GYRO : Navigation360CameraMode.TOUCH, camera.GetMode());
        var ui360 = Play.Ui<UINavigation360Camera>();
        // Two frames run before the camera UI is read. It is on only in gyro mode, where its
        // toggle switches to touch.
        Game.Frames(2);
        Assert.Equal(gyro, ui360.IsOn());
        if (gyro)
        {
            Game.Click("toggleButton");
            Assert.Equal(Navigation360CameraMode.TOUCH, camera.GetMode());
        }
    }
}
