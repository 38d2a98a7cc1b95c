// Scene stand-in for the application scene: the object holding LRDApplication and the overlay UIs it refers to.
using Telletia.Unity.Activity;
using UnityEngine;

public static class ApplicationScene
{
    public static LRDApplication Build()
    {
        var go = new GameObject("Application");
        go.SetActive(false);
        Languages.Build(go.transform);
        var app = go.AddComponent<LRDApplication>();
        Stage.Set(app, "uiBack", Stage.Build<UIBack>(UIReferencedObjectIds.NONE, ui => Stage.Button(ui.transform, "buttonBack", ui.Back), go.transform));
        Stage.Set(app, "uiLoading", Stage.Build<UILoading>(UIReferencedObjectIds.NONE, null, go.transform));
        Stage.Set(app, "applicationSettings", Resources.Load<ApplicationSettings>("ApplicationSettings"));
        Stage.Set(Stage.Add<UIScreenOrientationChanged>(go), "application", app);
        go.SetActive(true);
        return app;
    }
}
