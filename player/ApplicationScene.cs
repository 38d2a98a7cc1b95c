// Scene stand-in for the application scene: the object holding LRDApplication and the overlay UIs it refers to.
using Telletia.Unity.Activity;
using UnityEngine;

public static class ApplicationScene
{
    /// <summary>
    /// Builds the application object while it is inactive. It attaches the language source, the
    /// LRDApplication, its three overlay UIs, the settings and the mail address, then activates the
    /// object and returns the app; Game.Boot calls it once, after the asset builders are registered
    /// and the device is set up.
    /// </summary>
    public static LRDApplication Build()
    {
        var go = new GameObject("Application");
        // Unity delays Awake and OnEnable for components added to an inactive object until it is
        // activated, so LRDApplication and UIScreenOrientationChanged only start once every
        // reference below is filled.
        go.SetActive(false);
        Stage.ScreenSized(go);
        Languages.Build(go.transform);
        var app = go.AddComponent<LRDApplication>();
        Stage.Set(app, "uiMenu", Stage.Build<UIMenu>(UIReferencedObjectIds.NONE, ui =>
        {
            // Each trigger maps to a (layer, state) pair; open/close, help and credits run on
            // layers 1, 3 and 4, so turning help on leaves the opened state alone.
            ui.GetComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController { Triggers =
            {
                ["triggerOpen"] = (1, "stateOpened"), ["triggerClose"] = (1, "stateClosed"),
                ["triggerHelpOn"] = (3, "stateHelpOn"), ["triggerHelpOff"] = (3, "stateHelpOff"),
                ["triggerCreditsOn"] = (4, "stateCreditsOn"), ["triggerCreditsOff"] = (4, "stateCreditsOff")
            } };
            // The default spot button prefab and its three smartphone landscape variants each get
            // a button, a localization and a text component, so each prefab the menu refers to
            // carries a clickable, localized label.
            foreach (var prefab in new[] { "spotButtonPrefab", "spotButtonPrefabSmartphoneLandscapeRight", "spotButtonPrefabSmartphoneLandscapeLeft", "spotButtonPrefabSmartphoneLandscapeCenter" })
            {
                var button = Stage.Get<GameObject>(ui, prefab);
                Stage.Add<UnityEngine.UI.Button>(button);
                Stage.Add<I2.Loc.Localize>(button);
                Stage.Add<TMPro.TextMeshProUGUI>(button);
            }
            Stage.Button(ui.transform, "buttonMenu", ui.ToggleOpenClose);
            Stage.Button(ui.transform, "buttonMap", ui.GoToMap);
            Stage.Button(ui.transform, "buttonLanguage", ui.GoToLanguage);
            Stage.Add<UnityEngine.UI.Button>(Stage.Get<GameObject>(ui, "btSendingMail")).onClick.AddListener(ui.SendMail);
        }, go.transform));
        Stage.Set(app, "uiBack", Stage.Build<UIBack>(UIReferencedObjectIds.NONE, ui => Stage.Button(ui.transform, "buttonBack", ui.Back), go.transform));
        // The loading overlay needs no setup, hence the null.
        Stage.Set(app, "uiLoading", Stage.Build<UILoading>(UIReferencedObjectIds.NONE, null, go.transform));
        Stage.Set(app, "applicationSettings", Resources.Load<ApplicationSettings>("ApplicationSettings"));
        // MailService.Start runs here, before activation, so the app already holds the address
        // when it wakes.
        Stage.Set(app, "mailServiceUrl", MailService.Start());
        // The orientation handler sits on the same object and is pointed back at the app through
        // its "application" reference.
        Stage.Set(Stage.Add<UIScreenOrientationChanged>(go), "application", app);
        go.SetActive(true);
        return app;
    }
}
