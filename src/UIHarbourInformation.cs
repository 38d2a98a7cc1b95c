/*
 * Information panel for a harbour game entry. On fills every name label, five titled fields and
 * every icon image from localization terms built from a key, then scrolls back to the start and
 * shows the panel. Close raises CloseWanted for any subscriber.
 */
using Telletia.Unity.UI;
using TMPro;
using UnityEngine;
using I2.Loc;
using Telletia.Unity.Common;
using System;
using UnityEngine.UI;

public class UIHarbourInformation : AdaptiveUserInterface, IUserInterfaceHarbourInformation {

    private const string TERM_HARBOURGAME_PREFIX = "harbourGame_";
    private const string FIELD_NAME = "name";
    private const string FIELD_NAME_LATIN = "name_latin";
    private const string FIELD_FAMILY = "family";
    private const string FIELD_KIND = "kind";
    private const string FIELD_LONGEVITY = "longevity";
    private const string FIELD_AREA = "area";
    private const string FIELD_FEATURE = "feature";
    /// <summary>
    /// Rich-text tags for TextMeshPro: a coloured field title and a smaller Latin name.
    /// </summary>
    private const string RICHTEXT_TITLE_BEGIN = "<color=#EF685FFF>";
    private const string RICHTEXT_TITLE_END = "</color>";
    private const string RICHTEXT_NAME_LATIN_BEGIN = "<size=75%>";
    private const string RICHTEXT_NAME_LATIN_END = "</size>";

    [SerializeField]
    private TextMeshProUGUI[] textNames;
    [SerializeField]
    private TextMeshProUGUI textFamily;
    [SerializeField]
    private TextMeshProUGUI textKind;
    [SerializeField]
    private TextMeshProUGUI textLongevity;
    [SerializeField]
    private TextMeshProUGUI textArea;
    [SerializeField]
    private TextMeshProUGUI textFeature;
    [SerializeField]
    private Image[] imageIcons;
    [SerializeField]
    private Scrollbar scrollBar;

    public event Action CloseWanted;

    public void On(string key, Sprite icon) {
        foreach (var textName in textNames) {
            // Each name label gets the translated name, a line break, then the Latin name at 75%
            // size; for key k, the terms are harbourGame_k_name and harbourGame_k_name_latin.
            textName.text = LocalizationManager.GetTermTranslation(TERM_HARBOURGAME_PREFIX + key + "_" + FIELD_NAME)
                + "\n"
                + RICHTEXT_NAME_LATIN_BEGIN + LocalizationManager.GetTermTranslation(TERM_HARBOURGAME_PREFIX + key + "_" + FIELD_NAME_LATIN) + RICHTEXT_NAME_LATIN_END;
        }
        textFamily.text = GetLocalization(key, FIELD_FAMILY);
        textKind.text = GetLocalization(key, FIELD_KIND);
        textLongevity.text = GetLocalization(key, FIELD_LONGEVITY);
        textArea.text = GetLocalization(key, FIELD_AREA);
        textFeature.text = GetLocalization(key, FIELD_FEATURE);
        foreach (var imageIcon in imageIcons) {
            imageIcon.sprite = icon;
        }
        // Resets the scrollbar so that each opened entry starts at the same scroll position.
        scrollBar.value = 0f;
        base.On();
    }

    public void Close() {
        OnCloseWanted();
    }

    protected virtual void OnCloseWanted() {
        var handler = CloseWanted;
        if (handler != null) handler();  
    }


    /// <summary>
    /// For key k and field family, this reads harbourGame_k_family. An empty or missing translation
    /// returns null for that text; otherwise the coloured shared title term harbourGame_family is
    /// prefixed directly to the value.
    /// </summary>
    private string GetLocalization(string key, string field) {
        var value = LocalizationManager.GetTermTranslation(TERM_HARBOURGAME_PREFIX + key + "_" + field);
        if (value == null || value.Length == 0) {
            return null;
        }
        return RICHTEXT_TITLE_BEGIN + LocalizationManager.GetTermTranslation(TERM_HARBOURGAME_PREFIX + field) + RICHTEXT_TITLE_END + value;
    }
}
