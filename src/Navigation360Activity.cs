using I2.Loc;
using UnityEngine;
using Telletia.Unity.Activity;
using Telletia.Unity.Common;

/// <summary>
/// 360 Navigation activity
/// </summary>
public class Navigation360Activity : AbstractScenesActivity<Navigation360ReferencedObject, Navigation360ReferencedObjectIds>, ILRDActivity
{
    #region Const

    // Scene name
    private const string Name = "Navigation360Activity";

    // Term suffix
    private const string TermSuffixName = "_name";
    private const string TermSuffixDescription = "_desc";
    private const string TermPrefix = "navigation360_";

    #endregion

    #region Attributes

    // Camera
    protected Navigation360Camera cameraNavigation;

    // Skies
    protected Navigation360Sky skyBox;
    protected Navigation360Sky skyStereoBox;
    protected Navigation360Sky skySphere;
    protected Navigation360Sky currentSky;

    // Interfaces
    protected IUserInterfaceNavigation360Poi uiPoi;
    protected IUserInterfaceNavigation360 uiNavigation360;
    protected IUserInterfaceNavigation360Camera uiCamera;

    // Settings
    protected Navigation360Settings settings;

    #endregion

    #region Loading attributes

    private int loadingIndex;
    private int unloadingIndex;
    private ResourceRequest loadingRequest;
    private GameObject specificLanguageSource;
    private AudioSource audioSource;

    #endregion

    #region ActivityBase

    /// <summary>
    /// Scenes names
    /// </summary>
    /// <returns>Scene names</returns>
    protected override string[] GetScenesName()
    {
        return new string[] { Name };
    }

    /// <summary>
    /// Check if stereo is supported
    /// </summary>
    protected virtual bool IsStereoSupported { get { return false; } }

    /// <summary>
    /// Call from ActivityManager to check if back system button should
    /// be centralized
    /// </summary>
    /// <returns>true if implements, false else</returns>
    public bool HasBack()
    {
        return true;
    }

    protected override bool HasExit()
    {
        return true;
    }

    protected override bool HasSpecificLoading()
    {
        return true;
    }

    /// <summary>
    /// Callback when all the scenes have been loaded
    /// </summary>
    protected override void OnScenesLoaded()
    {
        skyBox = GetComponent<Navigation360Sky>(Navigation360ReferencedObjectIds.BOX);
        skyStereoBox = GetComponent<Navigation360Sky>(Navigation360ReferencedObjectIds.STEREOBOX);
        skySphere = GetComponent<Navigation360Sky>(Navigation360ReferencedObjectIds.SPHERE);

        uiPoi = GetInterface<IUserInterfaceNavigation360Poi>(Navigation360ReferencedObjectIds.UI_POI);

        cameraNavigation = GetComponent<Navigation360Camera>(Navigation360ReferencedObjectIds.CAMERA);
        uiNavigation360 = GetInterface<IUserInterfaceNavigation360>(Navigation360ReferencedObjectIds.UI_NAVIGATION360);
        uiCamera = GetInterface<IUserInterfaceNavigation360Camera>(Navigation360ReferencedObjectIds.UI_CAMERA);
        audioSource = GetComponent<AudioSource>(Navigation360ReferencedObjectIds.AUDIOSOURCE);

        skyBox.Off();
        skyStereoBox.Off();
        skySphere.Off();
    }

    /// <summary>
    /// Callback when all the scenes have been unloaded
    /// </summary>
    protected override void OnScenesUnloaded()
    {
        skyBox = null;
        skyStereoBox = null;
        uiPoi = null;
        cameraNavigation = null;
        uiNavigation360 = null;
    }

    /// <summary>
    /// Callback on state loading begins
    /// </summary>
    protected override void OnStateLoadingBegin()
    {
        base.OnStateLoadingBegin();

        // Zero degree orientation
        ApplicationUtils.SetScreenOrientation(false, true);
    }

    /// <summary>
    /// Callback on state loading end
    /// </summary>
    protected override void OnStateLoadingEnd()
    {
        base.OnStateLoadingEnd();
        // Restore orientation
        ApplicationUtils.SetScreenOrientation(false, true);
    }

    /// <summary>
    /// Callback on state unloading end
    /// </summary>
    protected override void OnStateUnloadingEnd()
    {
        base.OnStateUnloadingEnd();
        // Restore orientation
        ApplicationUtils.SetScreenOrientation(true, true);
    }

    /// <summary>
    /// Called when specific loading is beginning
    /// Prepare specific begin loading
    /// </summary>
    protected override void StateLoadingSpecificBegin(object param)
    {
        loadingIndex = 0;
        settings = Resources.Load<Navigation360Settings>("Navigation360Settings_" + LRDApplication.CurrentSpotId);

        switch (settings.MappingMethod)
        {
            case Navigation360MappingMethod.CUBE:
                currentSky = IsStereoSupported && settings.IsStereoscopic ? skyStereoBox : skyBox;
                break;
            case Navigation360MappingMethod.HALFSPHERE:
                Debug.Log("Half sphere not supported, shown on the sphere");
                currentSky = skySphere;
                break;
            case Navigation360MappingMethod.SPHERE:
                currentSky = skySphere;
                break;
        }
    }

    /// <summary>
    /// Called on specific loading
    /// </summary>
    protected override void StateLoadingSpecificUpdate()
    {
        if (loadingIndex < currentSky.Maps.Length)
        {
            if (loadingRequest == null)
            {
                loadingRequest = Resources.LoadAsync<Texture>(settings.Name + currentSky.Maps[loadingIndex].TextureName);
            }
            else if (loadingRequest.isDone)
            {
                Texture texture = loadingRequest.asset as Texture;
                if (texture == null)
                {
                    Debug.LogError("Can't load texture " + settings.Name + currentSky.Maps[loadingIndex].TextureName);
                }

                currentSky.Maps[loadingIndex].Renderer.materials[currentSky.Maps[loadingIndex].MaterialIndex].mainTexture = texture;
                loadingRequest = null;
                ++loadingIndex;
            }
        }
        else
        {
            OnSpecificLoadingEnd();
        }
    }

    /// <summary>
    /// Called after the specific loading
    /// Clean after-specific loading
    /// </summary>
    protected override void StateLoadingSpecificEnd()
    {
        specificLanguageSource = Object.Instantiate(settings.Dictionary);
    }

    /// <summary>
    /// Called when specific unloading is beginning
    /// Prepare specific begin unloading
    /// </summary>
    protected override void StateUnloadingSpecificBegin(object param)
    {
        Object.DestroyImmediate(specificLanguageSource);
        Resources.UnloadAsset(settings);

        unloadingIndex = 0;
    }

    /// <summary>
    /// Called on specific unloading
    /// </summary>
    protected override void StateUnloadingSpecificUpdate()
    {
        if (unloadingIndex < currentSky.Maps.Length)
        {
            Texture texture = currentSky.Maps[unloadingIndex].Renderer.materials[currentSky.Maps[unloadingIndex].MaterialIndex].mainTexture;
            currentSky.Maps[unloadingIndex].Renderer.materials[currentSky.Maps[unloadingIndex].MaterialIndex].mainTexture = null;
            Resources.UnloadAsset(texture);
            texture = null;

            unloadingIndex++;
        }
        else
        {
            OnSpecificUnloadingEnd();
        }
    }

    /// <summary>
    /// Called after the specific unloading
    /// Clean after-specific unloading
    /// </summary>
    protected override void StateUnloadingSpecificEnd()
    {
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Enter into RUN state
    /// </summary>
    protected override void OnStateRunBegin()
    {
        if (settings.AudioClip != null)
        {
            audioSource.clip = settings.AudioClip;
            audioSource.loop = true;
            audioSource.volume = 1f;
            audioSource.Play();
        }

        cameraNavigation.SetMode(Navigation360CameraMode.TOUCH);

        currentSky.On();
        uiPoi.SetDatas(settings);
        uiPoi.On();
        uiPoi.InformationWanted += OnInformationWanted;
        uiNavigation360.BackWanted += OnInformationCloseWanted;

        uiCamera.On();
        uiCamera.ToggleCameraModeWanted += OnToggleCameraModeWanted;
    }

    /// <summary>
    /// Called on run update
    /// </summary>
    protected override void OnStateRunUpdate()
    { }

    /// <summary>
    /// Called on run leave
    /// </summary>
    protected override void OnStateRunEnd()
    {
        cameraNavigation.Stop();
        audioSource.Stop();
        audioSource.clip = null;

        uiCamera.ToggleCameraModeWanted -= OnToggleCameraModeWanted;
        uiPoi.InformationWanted -= OnInformationWanted;
        uiNavigation360.BackWanted -= OnInformationCloseWanted;
    }

    #endregion

    #region Private methods

    protected override void OnStateExitBegin()
    {
        Close();
    }

    /// <summary>
    /// Close scene
    /// </summary>
    protected virtual void Close()
    {
        uiNavigation360.Off();
        currentSky.Off();
        uiPoi.Off();
        uiCamera.Off();
    }

    /// <summary>
    /// Check if activity is closed
    /// </summary>
    /// <returns>true if activity is closed, false else</returns>
    protected virtual bool IsClosed()
    {
        return currentSky.IsOff(false) && uiPoi.IsOff(false) && uiNavigation360.IsOff(false) && uiCamera.IsOff(false);
    }

    /// <summary>
    /// Update when is closing
    /// </summary>
    protected override void OnStateExitUpdate()
    {
        if (IsClosed())
        {
            OnExitEnd();
        }
    }

    /// <summary>
    /// Callback on exit end
    /// </summary>
    protected override void OnStateExitEnd()
    { }

    /// <summary>
    /// Call when back button is click
    /// </summary>
    protected void OnBackWanted()
    {
        ReachResult(ActivityResultCode.GOTO_PREVIOUS);
    }

    /// <summary>
    /// Call when change camera is wanted
    /// </summary>
    protected void OnToggleCameraModeWanted()
    {
        cameraNavigation.ToggleMode();
        uiCamera.SetCameraMode(cameraNavigation.GetMode());
    }

    private void OnInformationCloseWanted()
    {
        uiNavigation360.Off();
        cameraNavigation.Pause(false);
    }

    /// <summary>
    /// Call when pois is clicked
    /// </summary>
    /// <param name="key">Poi key</param>
    private void OnInformationWanted(string key)
    {
        uiNavigation360.On(TermPrefix + key + TermSuffixName, TermPrefix + key + TermSuffixDescription);
        cameraNavigation.Pause(true);
    }

    /// <summary>
    /// On screen rotation change
    /// </summary>
    /// <param name="screenOrientation">new screen orientation</param>
    public override void OnScreenOrientationChanged(ScreenOrientation screenOrientation)
    {
        base.OnScreenOrientationChanged(screenOrientation);

        if (uiNavigation360 != null)
        {
            uiNavigation360.OnScreenOrientationChanged(screenOrientation);
        }
    }

    #endregion
}
