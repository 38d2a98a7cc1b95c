/*
 * Holds intro audio in three languages and picks one from the current I2 Localization language
 * name.
 */
using UnityEngine;

public class IntroSettings : ScriptableObject {

    [SerializeField]
    private AudioClip audioClip_fr;
    [SerializeField]
    private AudioClip audioClip_en;
    [SerializeField]
    private AudioClip audioClip_bzh;

    public AudioClip AudioClip {
        get {
            // Only the exact names Breton and French select their own clips; every other language,
            // English included, gets the English clip.
            switch (I2.Loc.LocalizationManager.CurrentLanguage) {
                case "Breton":
                    return audioClip_bzh;
                case "French":
                    return audioClip_fr;
                default:
                    return audioClip_en;
            }
        }
    }
}
