// Test helper: drives the game from its start as a player would, through the player's Game.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Telletia.Unity.Common;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Play
{
    const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

    public static void Until(Func<bool> condition, int maxFrames = 600)
    {
        for (var i = 0; i < maxFrames; i++)
        {
            if (condition())
            {
                return;
            }
            Game.Frames(1);
        }
        throw new Xunit.Sdk.XunitException("condition not reached in " + maxFrames + " frames");
    }

    // Runs frames until the condition holds, for work that ends in real time (network, files): 20 s at most.
    public static void UntilInTime(Func<bool> condition)
    {
        var deadline = DateTime.UtcNow.AddSeconds(20);
        while (!condition())
        {
            Xunit.Assert.True(DateTime.UtcNow < deadline, "timed out");
            Game.Frames(1);
            System.Threading.Thread.Sleep(1);
        }
    }

    // The first component of that type in the loaded scenes.
    public static T Ui<T>() where T : Component
    {
        for (var i = 0; i < SceneManager.sceneCount; i++)
        {
            foreach (var root in SceneManager.GetSceneAt(i).GetRootGameObjects())
            {
                var found = root.GetComponentInChildren<T>(true);
                if (found != null)
                {
                    return found;
                }
            }
        }
        return null;
    }

    public static List<ILRDActivity> Activities => (List<ILRDActivity>)typeof(LRDApplication).GetField("lrdActivities", Private).GetValue(Game.Application);

    public static ILRDActivity Current => Activities[(int)typeof(LRDApplication).BaseType.GetField("currentActivityIndex", Private).GetValue(Game.Application)];

    public static bool IsRunning<T>() where T : ILRDActivity
    {
        var running = typeof(LRDApplication).BaseType.GetField("stateActivity", Private).GetValue(Game.Application);
        return Current is T && Game.Application.GetState() == running;
    }

    // Boots and goes through the first screens (English, a new game) to the Map.
    public static LRDApplication Start()
    {
        Game.Boot();
        Until(() => IsRunning<LanguageActivity>(), 3000);
        Game.Click("English");
        Until(() => IsRunning<SaveActivity>());
        Game.Click("toggleNew");
        Game.Click("buttonNext");
        Until(() => IsRunning<IntroActivity>());
        Game.Click("buttonNext");
        Until(() => IsRunning<MapActivity>());
        return Game.Application;
    }

    // The spot whose position in the settings matches the activity's position after the Map, chosen on the Map.
    public static int OpenSpot<T>() where T : ILRDActivity
    {
        var position = Activities.FindIndex(a => a is T) - Activities.FindIndex(a => a is MapActivity) - 1;
        var id = Resources.Load<ApplicationSettings>("ApplicationSettings").Spots[position].Id;
        Ui<UIMap>().GoToSpot(id);
        Until(() => IsRunning<T>());
        return id;
    }
}
