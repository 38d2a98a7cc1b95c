// Scene stand-ins for the first screens: Language, Save and Intro.
using Telletia.Unity.Activity;
using Telletia.Unity.UI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the first screens, wiring their buttons as the scenes' click events would.
/// </summary>
public static class StartScenes
{
    [SceneBuilder("LanguageActivity")]
    static void Language()
    {
        Stage.Build<UILanguage>(UIReferencedObjectIds.UI_ACTIVITY, ui =>
        {
            var prefab = Stage.Get<GameObject>(ui, "buttonPrefab");
            Stage.Add<Button>(prefab);
            Stage.Add<Text>(prefab);
        });
    }

    [SceneBuilder("SaveActivity")]
    static void Save()
    {
        Stage.Build<UISave>(UIReferencedObjectIds.UI_ACTIVITY, ui =>
        {
            // Fill created the two ToggleButton placeholders; their Click sets the choice to true
            // for a new game and false for continuing.
            Stage.Get<ToggleButton>(ui, "toggleNew").Click += () => ui.SetChoice(true);
            Stage.Get<ToggleButton>(ui, "toggleContinue").Click += () => ui.SetChoice(false);
            Stage.Button(ui.transform, "buttonNext", ui.Next);
        });
    }

    [SceneBuilder("IntroActivity")]
    static void Intro()
    {
        Stage.Build<UIIntro>(UIReferencedObjectIds.UI_ACTIVITY, ui => Stage.Button(ui.transform, "buttonNext", ui.Next));
        // Intro also needs an AudioSource, found at REF_1.
        Stage.Build<AudioSource>(UIReferencedObjectIds.REF_1);
    }
}
