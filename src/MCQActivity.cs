/*
 * Quiz mini-game activity. During its specific loading it loads MCQSettings from Resources,
 * instantiates the asset's dictionary prefab and passes the settings to the quiz UI; unloading
 * tears these down again. It allows auto-rotation and supplies a congratulations term but no
 * instructions term.
 */
using UnityEngine;
using Telletia.Unity.Activity;
using Telletia;

public class MCQActivity : AbstractMiniGameActivity<IUserInterfaceMCQ> {

    private MCQSettings settings;
    private ResourceRequest loadingSettingRequest;
    private GameObject specificLanguageSource;

    private const string Name = "MCQActivity";
    /// <summary>
    /// No instructions term is supplied for this game.
    /// </summary>
    private const string InstructionsTerm = null;
    private const string CongratulationsTerm = "mcq_congratulation";

    #region implemented abstract members of AbstractActivity
    protected override string GetSceneName() {
        return Name;
    }

    protected override ScreenOrientation GetScreenOrientation() {

        return ScreenOrientation.AutoRotation;
    }
    #endregion
    #region implemented abstract members of AbstractMiniGameActivity
    protected override bool HasSpecificLoading() {
        return true;
    }
    protected override void StateLoadingSpecificBegin(object param) {
        loadingSettingRequest = Resources.LoadAsync<MCQSettings>("MCQSettings");
    }
    
    protected override void StateLoadingSpecificUpdate() {
        // Polled on each loading update; the dictionary copy and the UI data both need the loaded
        // asset, so they wait for isDone.
        if (loadingSettingRequest.isDone) {
            settings = loadingSettingRequest.asset as MCQSettings;
            specificLanguageSource = Instantiate(settings.Dictionary);
            uiGeneric.SetData(settings);
            OnSpecificLoadingEnd();
        }
    }
    protected override void StateLoadingSpecificEnd() {
        base.StateLoadingSpecificEnd();
    }
    protected override void StateUnloadingSpecificBegin(object param) {
        // DestroyImmediate removes the dictionary copy at once, before the settings asset it came
        // from is unloaded.
        DestroyImmediate(specificLanguageSource);
        Resources.UnloadAsset(settings);
        Resources.UnloadUnusedAssets();
        OnSpecificUnloadingEnd();
    }
    protected override string GetInstructionsTerm() {
        return InstructionsTerm;
    }
    protected override string GetCongratulationsTerm() {
        return CongratulationsTerm;
    }
    #endregion
}
