/*
 * Mini-game activity for the market game that adds an asynchronous loading step before play. It
 * starts loading the MarketGameSettings asset from Resources, polls the request until it finishes,
 * then instantiates the settings' dictionary object and relocalizes all text so the game's terms
 * resolve. Unloading destroys that instance and releases the asset. It also supplies the scene
 * name and the localization terms for instructions and congratulations.
 */
using UnityEngine;
using Telletia.Common;

#pragma warning disable 0649

//==============================================
// Class
//==============================================
public class MarketGameActivity : AbstractMiniGameActivity<IUserInterfaceMarketGame> {
	
	//==============================================
	// Private/Protected AttributesPrivate Methods
	//==============================================
	private const string InstructionsTerm = "marketGame_tutorial";
	private const string CongratulationsTerm = "marketGame_congratulation";
	private const string Name = "MarketGameActivity";

	private MarketGameSettings settings = null;
	private ResourceRequest loadingSettingRequest;
	private GameObject specificLanguageSource;

	protected override string GetSceneName() {
		return Name;
	}

	protected override bool HasSpecificLoading() {
		return true;
	}

	protected override void StateLoadingSpecificBegin(object param) {
		loadingSettingRequest = Resources.LoadAsync("MarketGameSettings", typeof(MarketGameSettings));
	}

	/// <summary>
	/// Polls the request started in StateLoadingSpecificBegin, so it must run after it;
	/// OnSpecificLoadingEnd is signalled only after the dictionary exists and LocalizeAll(true) has
	/// refreshed text with it.
	/// </summary>
	protected override void StateLoadingSpecificUpdate() {
		if (loadingSettingRequest.isDone) {
			settings = loadingSettingRequest.asset as MarketGameSettings;
			
			specificLanguageSource = Instantiate(settings.Dictionary);
			I2.Loc.LocalizationManager.LocalizeAll(true);
			
			OnSpecificLoadingEnd();
		}
	}

	protected override void StateLoadingSpecificEnd() {
		base.StateLoadingSpecificEnd();
	}
	
	protected override void StateUnloadingSpecificBegin(object param) {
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
	
}
