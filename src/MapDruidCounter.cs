/*
 * Toggle button that shows druid progress from a localized template.
 */
using Telletia.Unity.UI;
using I2.Loc;
using System;
using TMPro;
using UnityEngine;

public class MapDruidCounter : ToggleButton {

    private const string TERM_DRUID_COUNT = "uiMap_druid_count";
    private const string KEY_DRUID_COUNT = "#count#";
    private const string KEY_DRUID_TOTAL = "#total#";

    [SerializeField]
    private TextMeshProUGUI textCount;

    public void SetDruidCount(int count, int total) {
        var translation = LocalizationManager.GetTermTranslation(TERM_DRUID_COUNT);
        // The placeholders #count# and #total# are replaced by the numbers; with count 3 and total
        // 7, they become 3 and 7.
        translation = translation.Replace(KEY_DRUID_COUNT, "" + count).Replace(KEY_DRUID_TOTAL, "" + total);
        textCount.text = translation;
    }
    
}
