/*
 * Shows a castle model with an orbital camera and point-of-interest information panels. The
 * specific loading step loads CastleSettings asynchronously and instantiates its Dictionary
 * object; unloading destroys that instance and releases the asset. While running, an information
 * request from the generic UI hides the instructions, opens the message panel with terms built
 * from the point's key, and pauses the camera. Closing the panel reverses all three. The exit
 * phase waits until the generic, message and instruction interfaces are all off.
 */
using System;
using Telletia.Unity.Activity;
using Telletia.Unity.Common;

public class CastleActivity : AbstractUserInterfaceActivity<IUserInterfaceCastlePoi>, ILRDActivity
{
    private CastleSettings settings;
    private UnityEngine.ResourceRequest loadingSettingRequest;
    private UnityEngine.GameObject specificLanguageSource;
    private IUserInterfaceCastle uiMessage;
    private IUserInterfaceInstructions uiInstructions;
    private GarleRen.NavCamOrbital orbitalCamera;

    private const string Name = "CastleActivity";
    private const string ModelName = "CastleModel";
    private const string TermInstructions = "castle_tutorial";
    private const string TermSuffixName = "_name";
    private const string TermSuffixDescription = "_desc";
    private const string TermPrefix = "castle_";
    
    public CastleActivity()
    {

    }

    public bool HasBack()
    {
        return true;
    }

    protected override string[] GetScenesName()
    {
        // Two scenes, the model scene listed first.
        return new string[] { ModelName, Name };
    }

    protected override string GetSceneName()
    {
        return null;
    }

    protected override void OnScenesLoaded()
    {
        base.OnScenesLoaded();
        uiMessage = GetInterface<IUserInterfaceCastle>(UIReferencedObjectIds.UI_1);
        uiInstructions = GetInterface<IUserInterfaceInstructions>(UIReferencedObjectIds.UI_8);
        orbitalCamera = GetComponent<GarleRen.NavCamOrbital>(UIReferencedObjectIds.REF_1);
    }

    protected override bool HasSpecificLoading()
    {
        return true;
    }

    protected override void OnStateLoadingBegin()
    {
        base.OnStateLoadingBegin();
        ApplicationUtils.SetScreenOrientation(false, true);
    }

    protected override void OnStateLoadingEnd()
    {
        base.OnStateLoadingEnd();
        ApplicationUtils.SetScreenOrientation(false, true);
    }

    protected override void OnStateUnloadingEnd()
    {
        base.OnStateUnloadingEnd();
        ApplicationUtils.SetScreenOrientation(true, true);
    }

    /// <summary>
    /// The request is started here and polled in StateLoadingSpecificUpdate until it completes.
    /// </summary>
    protected override void StateLoadingSpecificBegin(object param)
    {
        loadingSettingRequest = UnityEngine.Resources.LoadAsync<CastleSettings>("CastleSettings");
    }

    protected override void StateLoadingSpecificUpdate()
    {
        if (loadingSettingRequest.isDone)
        {
            // The `as` cast yields null when the loaded asset is not a CastleSettings.
            settings = loadingSettingRequest.asset as CastleSettings;
            specificLanguageSource = UnityEngine.Object.Instantiate(settings.Dictionary);
            // Loading ends only after the dictionary copy exists, so it is in place before the run
            // phase shows any text.
            OnSpecificLoadingEnd();
        }
    }

    protected override void StateLoadingSpecificEnd()
    {
        base.StateLoadingSpecificEnd();
    }

    protected override void StateUnloadingSpecificBegin(object param)
    {
        // The instantiated dictionary is destroyed before the settings asset is unloaded, and
        // unloading then finishes in the same call.
        UnityEngine.Object.DestroyImmediate(specificLanguageSource);
        UnityEngine.Resources.UnloadAsset(settings);
        UnityEngine.Resources.UnloadUnusedAssets();
        OnSpecificUnloadingEnd();
    }

    protected override void OnStateRunBegin()
    {
        base.OnStateRunBegin();
        // Both handlers are removed again in OnStateRunEnd, so they fire only during the run
        // phase.
        uiGeneric.InformationWanted += OnInformationWanted;
        uiMessage.BackWanted += OnInformationCloseWanted;
        orbitalCamera.Pause(false);
        uiInstructions.On(TermInstructions);
    }

    protected override void OnStateRunEnd()
    {
        uiGeneric.InformationWanted -= OnInformationWanted;
        uiMessage.BackWanted -= OnInformationCloseWanted;
        base.OnStateRunEnd();
        // The run ends by disabling the camera component, unlike the pause used while a panel is
        // open.
        orbitalCamera.enabled = false;
    }

    protected virtual void OnNextWanted()
    {
        // Reports GOTO_PREVIOUS through OnUIResult.
        OnUIResult(ActivityResultCode.GOTO_PREVIOUS);
    }

    private void OnInformationWanted(string key)
    {
        uiInstructions.Off();
        // For the key "tower", the panel gets "castle_tower_name" as its title term and
        // "castle_tower_desc" as its description term.
        uiMessage.On(TermPrefix + key + TermSuffixName, TermPrefix + key + TermSuffixDescription);
        orbitalCamera.Pause(true);
    }

    private void OnInformationCloseWanted()
    {
        uiInstructions.On();
        uiMessage.Off();
        orbitalCamera.Pause(false);
    }

    protected override void OnStateExitBegin()
    {
        // The base exit step runs first; the check in OnStateExitUpdate then waits for the two
        // panels turned off here.
        base.OnStateExitBegin();
        uiMessage.Off();
        uiInstructions.Off();
    }

    protected override void OnStateExitUpdate()
    {
        if (uiGeneric.IsOff() && uiMessage.IsOff() && uiInstructions.IsOff())
        {
            this.OnExitEnd();
        }
    }

    protected override void OnUiClosed()
    {

    }

    public override void OnScreenOrientationChanged(UnityEngine.ScreenOrientation screenOrientation)
    {
        base.OnScreenOrientationChanged(screenOrientation);
        // The null checks cover orientation changes that arrive before OnScenesLoaded has assigned
        // the interfaces.
        if (uiInstructions != null)
        {
            uiInstructions.OnScreenOrientationChanged(screenOrientation);
        }
        if (uiMessage != null)
        {
            uiMessage.OnScreenOrientationChanged(screenOrientation);
        }
    }
}
