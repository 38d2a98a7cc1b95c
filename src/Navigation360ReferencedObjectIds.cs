/*
 * Object ids grouped in hundreds; NONE is -1, so the default value zero means CAMERA.
 */
using UnityEngine;
using UnityEngine.UI;

using Telletia.Unity.UI;

public enum Navigation360ReferencedObjectIds
{
    NONE = -1,
    CAMERA = 0,
    UI_NAVIGATION360 = 10,
    UI_CAMERA = 11,
    UI_POI = 12,
    BOX = 100,
    STEREOBOX = 101,
    SPHERE = 102,
    AUDIOSOURCE = 200
}
