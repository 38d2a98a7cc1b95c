// Scene stand-in for the first screen: Download, with the retry button its error view would hold.
using Telletia.Unity.Activity;

public static class DownloadScenes
{
    [SceneBuilder("DownloadActivity")]
    static void Download()
    {
        Stage.Build<UIDownload>(UIReferencedObjectIds.UI_ACTIVITY, ui => Stage.Button(ui.transform, "buttonRetry", ui.Retry));
    }
}
