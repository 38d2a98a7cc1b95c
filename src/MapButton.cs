/*
 * Map marker toggle that shows a numbered icon and a localized spot name, stores its GPS location
 * and places itself by anchors.
 */
using Telletia.Unity.UI;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class MapButton : PressableToggleButton, IMapButton {

    [SerializeField]
    private Image imageIcon;
    [SerializeField]
    private Localize locLabel;
    [SerializeField]
    private TextMeshProUGUI txtId;
    [SerializeField]
    private RectTransform pivot;

    private Vector2 gpsLocation;
    
    public Vector2 Location {
        get {
            return gpsLocation;
        }
    }

    public void SetData(int id, Sprite icon, Vector2 location, Vector2 rtPivot, float minWidth) {
        this.imageIcon.sprite = icon;
        this.imageIcon.type = Image.Type.Sliced;
        // The shown number is one-based, while ids and terms are zero-based.
        this.txtId.text = (id + 1).ToString();

        // Ids below 10 are padded with a zero: id 3 gives spot_03_name, and id 12 gives
        // spot_12_name.
        var term = ((id < 10 ? "spot_0" : "spot_") + id + "_name");
        locLabel.SetTerm(term);
        gpsLocation = location;

        pivot.pivot = rtPivot;
        pivot.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, minWidth);
    }

    public void AddClickListener(UnityAction onClick) {
        Click += onClick;
    }

    public void RemoveClickListener(UnityAction onClick) {
        Click -= onClick;
    }

    public void SetNormalizedPosition(Vector2 normalizedPosition) {
        var rt = GetComponent<RectTransform>();
        // Setting both anchors to the same normalized point with a zero offset pins the button
        // there; for example, (0.5, 0.25) centres it horizontally, a quarter of the way up from
        // the parent's bottom.
        rt.anchorMax = normalizedPosition;
        rt.anchorMin = normalizedPosition;
        rt.anchoredPosition = new Vector2(0,0);
    }
}
