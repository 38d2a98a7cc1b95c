// Stand-in for the Capture and Save plug-in (CaptureAndSave component, CaptureAndSaveEventListener events).
using System;
using System.Collections;
using UnityEngine;

public partial class CaptureAndSave : MonoBehaviour
{
    // The screen as drawn at the end of the frame: a blank texture of the screen's size.
    public void GetFullScreenShot()
    {
        StartCoroutine(Capture());
    }

    IEnumerator Capture()
    {
        yield return new WaitForEndOfFrame();
        CaptureAndSaveEventListener.ScreenShot(new Texture2D(Screen.width, Screen.height));
    }
}

public static partial class CaptureAndSaveEventListener
{
    public static event Action<string> onError;
    public static event Action<string> onSuccess;
    public static event Action<Texture2D> onScreenShotInvoker;

    internal static void ScreenShot(Texture2D texture)
    {
        onScreenShotInvoker?.Invoke(texture);
    }
}
