// Scene stand-ins for the Church (audio source, play/pause UI, instructions) and the Castle (the model with the
// orbit camera, the POI UI, the information panel and the instructions).
using System.Linq;
using Telletia.Unity.Activity;
using Telletia.Unity.UI;
using UnityEngine;
using UnityEngine.UI;

public static class ChurchCastleScenes
{
    // The instructions panel at UI_8, opening and closing on its layer 2, its text shown, buttonInstructions
    // toggling it.
    public static UIInstructions Instructions()
    {
        return Stage.Build<UIInstructions>(UIReferencedObjectIds.UI_8, ui =>
        {
            ui.GetComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController
            {
                Triggers = { ["triggerOpen"] = (2, "stateOpened"), ["triggerClose"] = (2, "stateClosed") }
            };
            Stage.Add<Text>(Stage.Get<I2.Loc.Localize>(ui, "textInstruction").gameObject);
            Stage.Button(ui.transform, "buttonInstructions", ui.ToogleOpenClose);
        });
    }

    [SceneBuilder("ChurchActivity")]
    static void Church()
    {
        Stage.Build<AudioSource>(UIReferencedObjectIds.REF_1);
        Stage.Build<UIChurch>(UIReferencedObjectIds.UI_ACTIVITY, ui => Stage.Get<ToggleButton>(ui, "playButton").Click += ui.PlayPause);
        Instructions();
    }

    [SceneBuilder("CastleModel")]
    static void CastleModel()
    {
        new GameObject("castle");
        Stage.Build<GarleRen.NavCamOrbital>(UIReferencedObjectIds.REF_1, cam => cam.transform.position = new Vector3(0f, 0.05f, -1f));
    }

    [SceneBuilder("CastleActivity")]
    static void Castle()
    {
        Stage.Build<UICastlePoi>(UIReferencedObjectIds.UI_ACTIVITY, ui => Stage.Set(ui, "toggles", new[] { "tower", "keep", "chapel" }
            .Select(key => Stage.Build<CastleToggle>(UIReferencedObjectIds.NONE, toggle => { toggle.name = "poi_" + key; Stage.Set(toggle, "key", key); }, ui.transform))
            .ToArray()));
        Stage.Build<UICastle>(UIReferencedObjectIds.UI_1, ui =>
        {
            Stage.Add<Text>(Stage.Get<I2.Loc.Localize>(ui, "textTitle").gameObject);
            Stage.Add<Text>(Stage.Get<I2.Loc.Localize>(ui, "textMessage").gameObject);
            Stage.Button(ui.transform, "buttonClose", ui.Back);
        });
        Instructions();
    }
}
