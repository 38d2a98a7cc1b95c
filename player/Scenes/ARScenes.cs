// Scene stand-ins for the AR activities: the gate's model (knights and gate; the castle's is the Castle's) and the
// camera-view screens (sensor referential and AR camera, video container, calibration slider and toggle,
// instructions, photo form).
using Telletia.Unity.Activity;
using Telletia.Unity.Common;
using Telletia.Unity.UI;
using Telletia.VideoStream.Observers;
using UnityEngine;
using UnityEngine.UI;

public static class ARScenes
{
    [SceneBuilder("GateModel")]
    static void GateModel()
    {
        // A bare object named gateModel marks the loaded model.
        new GameObject("gateModel");
        // The knight controller at REF_4 gets two knights, knight0 and knight1, as children, each
        // with its own animator controller.
        Stage.Build<RAGateKnightController>(UIReferencedObjectIds.REF_4, controller =>
        {
            var knights = new RAGateKnight[2];
            for (var i = 0; i < knights.Length; i++)
            {
                var go = new GameObject("knight" + i);
                go.transform.SetParent(controller.transform, false);
                // The new object starts bare, so the Animator read on the next line can only come
                // from this Add.
                knights[i] = Stage.Add<RAGateKnight>(go);
                // triggerFight and triggerIdle both act on layer 1; the Fight state goes back to
                // Idle after an exit time of 4.
                go.GetComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController
                {
                    Triggers = { ["triggerFight"] = (1, "Fight"), ["triggerIdle"] = (1, "Idle") },
                    ExitTimes = { ["Fight"] = (4f, "Idle") }
                };
            }
            Stage.Set(controller, "knights", knights);
        });
        // The toggle object at REF_5 is renamed "gate" so Game.Find can reach it by that name.
        Stage.Build<StandardToggleObject>(UIReferencedObjectIds.REF_5).name = "gate";
    }

    [SceneBuilder("RACastleActivity")]
    static void RACastle()
    {
        // The castle view takes SpotLocations[6] as the sensors' origin, and the gate view takes
        // SpotLocations[7].
        Screen<UIRACastle>(MapAssets.SpotLocations[6]);
        ChurchCastleScenes.Instructions();
    }

    [SceneBuilder("RAGateActivity")]
    static void RAGate()
    {
        Screen<UIRAGate>(MapAssets.SpotLocations[7], ui =>
        {
            // The animation toggle's Click event plays the knights' fight, and buttonScreenshot
            // takes the picture handled by the screenshot UI below.
            Stage.Get<ToggleButton>(ui, "animationButton").Click += ui.PlayAnimation;
            Stage.Button(ui.transform, "buttonScreenshot", ui.Screenshot);
        });
        ChurchCastleScenes.Instructions();
        // The capture component at REF_9 and the screenshot UI at UI_1 are built after the camera
        // view and the instructions.
        Stage.Build<CaptureAndSave>(UIReferencedObjectIds.REF_9);
        Stage.Build<UIRAGateScreenshot>(UIReferencedObjectIds.UI_1, ui =>
        {
            // Preview, mail and error share layer 2, so each trigger replaces whichever of these
            // states is shown.
            ui.GetComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController
            {
                Triggers = { ["triggerPreview"] = (2, "statePreview"), ["triggerMail"] = (2, "stateMail"), ["triggerError"] = (2, "stateError") }
            };
            // The fitter goes on the preview image's own object, next to its RawImage.
            Stage.Add<AspectRatioFitter>(Stage.Get<RawImage>(ui, "previewContainer").gameObject);
            Stage.Get<Button>(ui, "sendButton").onClick.AddListener(ui.Send);
            Stage.Button(ui.transform, "buttonClose", ui.Back);
            Stage.Button(ui.transform, "buttonSave", ui.Save);
            Stage.Button(ui.transform, "buttonRetry", ui.Retry);
        });
    }

    // The sensors' referential with its origin at the spot and the AR camera that SensorsAR turns in it, then the
    // camera view.
    static void Screen<T>(Vector2 spot, System.Action<T> setup = null) where T : UIRAActivity
    {
        // The referential is created first because SensorsAR needs it. The camera stays inactive
        // while SensorsAR gets referentiel and origin, and it is only activated after both are
        // set.
        var referentiel = new GameObject("referentiel");
        referentiel.AddComponent<UIReferencedObject>().Id = UIReferencedObjectIds.REF_2;
        var camera = new GameObject("ARCamera");
        camera.SetActive(false);
        camera.AddComponent<Camera>();
        var sensors = camera.AddComponent<SensorsAR>();
        sensors.referentiel = referentiel.transform;
        // The origin is built from the spot's x (longitude) and y (latitude), in MapAssets' order.
        sensors.origin = new DradaTia.Location(spot.x, spot.y, 0, 0);
        camera.SetActive(true);
        // The view at UI_ACTIVITY gets an observer on its video container. The calibration panel
        // is listed as on during calibration and the AR panel as off, and buttonCalibration
        // toggles between them.
        Stage.Build<T>(UIReferencedObjectIds.UI_ACTIVITY, ui =>
        {
            var container = Stage.Get<RawImage>(ui, "webCamTextureContainer");
            Stage.Set(ui, "videoStreamObserver", Stage.Add<UiRawImageObserverMB>(container.gameObject));
            Stage.Set(ui, "objectsOnInCalibration", new[] { Panel(ui, "calibrationPanel") });
            Stage.Set(ui, "objectsOffInCalibration", new[] { Panel(ui, "arPanel") });
            Stage.Button(ui.transform, "buttonCalibration", ui.ToggleCalibration);
            // setup is optional: the castle view passes none, and the gate view wires its
            // animation and screenshot buttons here.
            setup?.Invoke(ui);
        });
    }

    /// <summary>
    /// A panel is a bare child of the UI carrying a StandardToggleObject, named as given so
    /// Game.Find can reach it.
    /// </summary>
    static GameObject Panel(Component parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        Stage.Add<StandardToggleObject>(go);
        return go;
    }
}
