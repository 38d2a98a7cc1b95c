/*
 * Language list UI: SetLanguages replaces all buttons with one per language, each named and
 * labelled with it, and a click raises LanguageWanted with that language.
 */
using System;
using Telletia.Unity.Common;
using Telletia.Unity.UI;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class UILanguage : AdaptiveUserInterface, IUserInterfaceLanguage {

    [SerializeField]
    private GameObject buttonPrefab;
    [SerializeField]
    private Transform buttonsLayout;

    public event Action<string> LanguageWanted; 

    public void SetLanguages(string[] languages) {
        Reset();
        foreach (var language in languages) {
            var button = Instantiate(buttonPrefab, buttonsLayout, false);
            button.name = language;
            button.GetComponentInChildren<Text>().text = language;
            // Each iteration's language is captured separately, so every button reports its own
            // name.
            button.GetComponentInChildren<Button>().onClick.AddListener(() => SetLanguage(language));
        }
    }

    protected virtual void Reset() {
        // DestroyImmediate removes the child at once, so child 0 changes on each pass; deferred
        // Destroy would leave childCount unchanged and the loop would never end.
        while (buttonsLayout.transform.childCount > 0) {
            DestroyImmediate(buttonsLayout.transform.GetChild(0).gameObject);
        }
    }

    protected virtual void OnLanguageWanted(string language) {
        var handler = LanguageWanted;
        if (handler != null) handler(language);
    }

    public void SetLanguage(string language) {
        OnLanguageWanted(language);
    }
    
}
