/*
 * Language picker: after its scene loads, it refreshes the I2 Localization sources and hands every
 * known language name to the UI. When one is chosen, it sets the current language and advances.
 * The choice handler is attached only between run begin and run end.
 */
using Telletia.Unity.Activity;
using UnityEngine;

public class LanguageActivity : AbstractAdaptiveUserInterfaceActivity<IUserInterfaceLanguage>, ILRDActivity {

    private const string Name = "LanguageActivity";

    protected override string GetSceneName() {
        return Name;
    }

    protected override void OnScenesLoaded() {
        base.OnScenesLoaded();
        I2.Loc.LocalizationManager.UpdateSources();
        uiGeneric.SetLanguages(I2.Loc.LocalizationManager.GetAllLanguages(true).ToArray());
    }

    protected override void OnStateRunBegin() {
        uiGeneric.LanguageWanted += OnLanguageWanted;
        base.OnStateRunBegin();
    }

    protected override void OnStateRunEnd() {
        uiGeneric.LanguageWanted -= OnLanguageWanted;
        base.OnStateRunEnd();
    }

    protected virtual void OnLanguageWanted (string strLanguage) {
        // The language is set before GOTO_NEXT, so the next activity already reads the new
        // language.
        I2.Loc.LocalizationManager.CurrentLanguage  = strLanguage;
        OnUIResult(ActivityResultCode.GOTO_NEXT);
    }

    public bool HasBack() {
        return false;
    }
}
