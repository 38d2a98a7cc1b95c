/*
 * Intro screen that loads IntroSettings from Resources asynchronously, plays the audio clip for
 * the current language once the run starts, and moves on when the UI asks for the next step. The
 * settings must finish loading before the run begins, because OnStateRunBegin reads
 * settings.AudioClip. The UI's NextWanted event is hooked only while running, and unloading
 * releases the asset.
 */
using Telletia.Unity.Activity;
using UnityEngine;

public class IntroActivity : AbstractAdaptiveUserInterfaceActivity<IUserInterfaceIntro>, ILRDActivity {

    private const string Name = "IntroActivity";

    private ResourceRequest loadingSettingRequest;

    private IntroSettings settings;

    private AudioSource audioSource;

    protected override string GetSceneName() {
        return Name;
    }

    protected override void OnScenesLoaded() {
        base.OnScenesLoaded();
        audioSource = GetComponent<AudioSource>(UIReferencedObjectIds.REF_1);
    }

    protected override void OnStateRunBegin() {
        audioSource.clip = settings.AudioClip;
        audioSource.loop = false;
        audioSource.Play();
        uiGeneric.NextWanted += OnNextWanted;
        base.OnStateRunBegin();
    }

    protected override void OnStateRunEnd() {
        uiGeneric.NextWanted -= OnNextWanted;
        base.OnStateRunEnd();
    }

    protected virtual void OnNextWanted() {
        OnUIResult(ActivityResultCode.GOTO_NEXT);
    }

    public bool HasBack() {
        return false;
    }

    protected override bool HasSpecificLoading() {
        return true;
    }

    protected override void StateLoadingSpecificBegin(object param) {
        // The request is not awaited; StateLoadingSpecificUpdate polls it on every loading update.
        loadingSettingRequest = Resources.LoadAsync<IntroSettings>("IntroSettings");
    }

    protected override void StateLoadingSpecificUpdate() {
        if (loadingSettingRequest.isDone) {
            settings = loadingSettingRequest.asset as IntroSettings;
            OnSpecificLoadingEnd();
        }
    }

    protected override void StateLoadingSpecificEnd() {
        base.StateLoadingSpecificEnd();
    }

    protected override void StateUnloadingSpecificBegin(object param) {
        // Unloads the settings asset explicitly, then lets Unity drop any assets left
        // unreferenced, before reporting the unloading as finished.
        Resources.UnloadAsset(settings);
        Resources.UnloadUnusedAssets();
        OnSpecificUnloadingEnd();
    }

}
