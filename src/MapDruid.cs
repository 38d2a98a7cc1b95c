/*
 * Druid indicator whose On and Off show or hide an image by setting its alpha to 1 or 0 while
 * keeping its colour.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapDruid : MonoBehaviour {

    [SerializeField]
    private Image imageOn;

    public void On() {
        imageOn.color = new Color(imageOn.color.r, imageOn.color.g, imageOn.color.b, 1.0f);
    }

    public void Off() {
        imageOn.color = new Color(imageOn.color.r, imageOn.color.g, imageOn.color.b, 0.0f);
    }
}
