/*
 * Holds three versions of one audio clip and picks one by the current I2 Localization language
 * name.
 */
using UnityEngine;
using I2.Loc;

public class ChurchSettings : ScriptableObject 
{
    #region Attributes
    [SerializeField]
    private AudioClip audioClip_fr;
    [SerializeField]
    private AudioClip audioClip_en;
    [SerializeField]
    private AudioClip audioClip_bzh;
    #endregion

    #region Properties
    public AudioClip AudioClip
    {
        get
        {
            switch(LocalizationManager.CurrentLanguage) 
            {
                // Only the exact names "Breton" and "French" select their own clips.
                case "Breton":
                    return audioClip_bzh;
                case "French":
                    return audioClip_fr;
                // Any other language, including an unset one, falls back to the English clip.
                default:
                    return audioClip_en;
            }
        }
    }
    #endregion
}
