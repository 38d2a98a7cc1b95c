/*
 * Plays a localized audio clip in a loop while the activity runs, and lets the user pause and
 * resume it from the interface. During the specific loading phase it loads ChurchSettings
 * asynchronously from Resources. The run phase needs both that asset and the references fetched in
 * OnScenesLoaded to be in place, because it reads settings.AudioClip, audioSource and
 * uiInstructions. Unloading releases the settings asset before it reports that unloading has
 * ended.
 */
using UnityEngine;
using Telletia.Unity.Activity;

public class ChurchActivity : AbstractAdaptiveUserInterfaceActivity<IUserInterfaceChurch>, ILRDActivity
{
    #region Constantes
    private const string Name = "ChurchActivity";
    private const string InstructionsTerm = "church_tutorial";
    #endregion

    #region Attributes
    private IUserInterfaceInstructions uiInstructions;
    private ResourceRequest loadingSettingRequest;
    private ChurchSettings settings;
    private AudioSource audioSource;

    private bool playingState = false;
    /// <summary>
    /// The setter also updates the interface's play button, so the flag and the button stay in
    /// step; the update is skipped while uiGeneric is null.
    /// </summary>
    private bool PlayingState 
    {
        get
        {
            return playingState;
        }
        set
        {
            playingState = value;

            if(uiGeneric != null)
            {
                uiGeneric.SetPlayingState(value);
            }
        }
    }
    #endregion

    #region Methods
    protected override string GetSceneName()
    {
        return Name;
    }
    #region States
    #region Method override
    protected override void OnScenesLoaded() 
    {
        base.OnScenesLoaded();

        audioSource = GetComponent<AudioSource>(UIReferencedObjectIds.REF_1);
        uiInstructions = GetInterface<IUserInterfaceInstructions>(UIReferencedObjectIds.UI_8);
    }

    protected override void OnStateRunBegin() 
    {
        base.OnStateRunBegin();

        audioSource.clip = settings.AudioClip;
        audioSource.loop = true;
        audioSource.Play();
        PlayingState = true;

        // This subscription is removed in OnStateRunEnd; each run begin adds exactly one handler.
        uiGeneric.PlayPauseWanted += OnToggle;

        uiInstructions.On(InstructionsTerm);
    }

    protected override void OnStateRunUpdate() 
    {
        base.OnStateRunUpdate();

        // Pausing already clears playingState, so this branch only fires when the source stops
        // playing while it is still flagged as playing, and it brings the flag and the button back
        // in line.
        if(playingState && !audioSource.isPlaying)
        {
            PlayingState = false;
        }
    }

    protected override void OnStateRunEnd() 
    {
        base.OnStateRunEnd();

        audioSource.Stop();
        uiGeneric.PlayPauseWanted -= OnToggle;
    }
    #endregion

    public bool HasBack() 
    {
        return true;
    }

    #region Events triggers
    private void OnToggle()
    {
        if(playingState)
        {
            audioSource.Pause();
            PlayingState = false;
        }
        else
        {
            audioSource.Play();
            PlayingState = true;
        }
    }
    #endregion

    #region Loading
    protected override bool HasSpecificLoading() 
    {
        return true;
    }

    protected override void StateLoadingSpecificBegin(object param) 
    {
        // Loads the asset named "ChurchSettings" from a Resources folder;
        // StateLoadingSpecificUpdate polls the request.
        loadingSettingRequest = Resources.LoadAsync<ChurchSettings>("ChurchSettings");
    }

    protected override void StateLoadingSpecificUpdate() 
    {
        // Polled each frame; loading is reported as ended only once the asset is available, so
        // settings is set before the run phase reads it.
        if(loadingSettingRequest.isDone) 
        {
            settings = loadingSettingRequest.asset as ChurchSettings;
            OnSpecificLoadingEnd();
        }
    }

    protected override void StateLoadingSpecificEnd() 
    {
        base.StateLoadingSpecificEnd();
    }
    #endregion

    #region Unloading
    protected override void StateUnloadingSpecificBegin(object param) 
    {
        // The settings asset is released first, then unreferenced assets such as its clips can be
        // freed.
        Resources.UnloadAsset(settings);
        Resources.UnloadUnusedAssets();
        OnSpecificUnloadingEnd();
    }
    #endregion
    #endregion
    #endregion
}
