/*
 * Drives the start screens from a fresh boot. Choosing a language sets the localization language
 * and unloads that screen's scene. The save screen's new or continue choice decides whether stored
 * druid progress survives, and the intro plays the clip for the chosen language. A last test
 * checks StateGraph callbacks that change or stop the graph while a state is beginning.
 */
using System.Collections.Generic;
using I2.Loc;
using Telletia.Unity.Common;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartsOnLanguageAndChoosingOneSetsItAndMovesToSave()
    {
        Game.Boot();
        Play.Until(() => Play.IsRunning<LanguageActivity>(), 3000);
        Assert.Equal("Breton", Game.Find("Breton").GetComponentInChildren<UnityEngine.UI.Text>().text);
        Game.Click("French");
        Assert.Equal("French", LocalizationManager.CurrentLanguage);
        Play.Until(() => Play.IsRunning<SaveActivity>());
        Assert.False(UnityEngine.SceneManagement.SceneManager.GetSceneByName("LanguageActivity").isLoaded);
    }

    [Theory]
    [InlineData("toggleNew", false)]
    [InlineData("toggleContinue", true)]
    public void SaveResetClearsProgressAndContinueKeepsIt(string choice, bool kept)
    {
        Game.Boot();
        Play.Until(() => Play.IsRunning<LanguageActivity>(), 3000);
        // Stored after boot but before the save choice, so the clicked toggle decides whether the
        // unlock survives.
        PlayerPrefs.SetInt("druid_1", 1);
        Game.Click("English");
        Play.Until(() => Play.IsRunning<SaveActivity>());
        Game.Click(choice);
        Game.Click("buttonNext");
        Play.Until(() => Play.IsRunning<IntroActivity>());
        Assert.Equal(kept, LRDApplication.IsDruidUnlocked(1));
    }

    [Fact]
    public void IntroPlaysTheLanguageClipAndNextLeaves()
    {
        Game.Boot();
        Play.Until(() => Play.IsRunning<LanguageActivity>(), 3000);
        Game.Click("Breton");
        Play.Until(() => Play.IsRunning<SaveActivity>());
        // No toggle is clicked, so the save screen goes on with whichever choice it starts with.
        Game.Click("buttonNext");
        Play.Until(() => Play.IsRunning<IntroActivity>());
        var audio = Play.Ui<AudioSource>();
        Assert.Equal("intro_bzh", audio.clip.name);
        Assert.True(audio.isPlaying);
        Game.Click("buttonNext");
        Play.Until(() => !Play.IsRunning<IntroActivity>());
    }

    [Fact]
    public void StateGraphCallbacksMayChangeOrStopTheGraph()
    {
        var graph = new StateGraph();
        var log = new List<string>();
        State second = null;
        var first = new State("first", p => log.Add("begin first"), null, () => { log.Add("end first"); });
        second = new State("second", p => { log.Add("begin second " + p); graph.StopState(); }, null, () => log.Add("end second"));
        var third = new State("third", p => graph.ChangeState(second, "from third"), null, null);
        graph.ChangeState(first);
        graph.ChangeState(third);
        Assert.True(graph.IsStopped());
        // ChangeState(third) ends first, then third's begin switches straight to second with "from
        // third". Second's begin stops the graph, which ends second. Third has no end callback, so
        // nothing is logged for it.
        Assert.Equal(new[] { "begin first", "end first", "begin second from third", "end second" }, log);
    }
}
