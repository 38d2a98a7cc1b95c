// Scene stand-ins for Navigation360 (skies, camera, POI and information UIs, audio) and Bonus (its screens, the
// 360 and cardboard cameras, the video).
using System;
using System.Linq;
using I2.Loc;
using Telletia.Unity.Activity;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// Builds the Navigation360 and Bonus activities, giving each object the id that the activity looks
/// up.
/// </summary>
public static class Navigation360BonusScenes
{
    /// <summary>
    /// Face suffixes: six for the cube skies and one for the sphere; each becomes a child's name
    /// and its map's textureName.
    /// </summary>
    public static readonly string[] CubeMaps = { "_front", "_back", "_left", "_right", "_up", "_down" };
    public static readonly string[] SphereMaps = { "_sphere" };

    // As Stage.Build, with the Navigation360 ReferencedObject id; the object is named after the id.
    static T Build<T>(Navigation360ReferencedObjectIds id, Action<T> setup = null) where T : Component
    {
        // The object is named after the id, for example CAMERA.
        return Stage.Build<T, Navigation360ReferencedObject, Navigation360ReferencedObjectIds>(id.ToString(), id, setup);
    }

    /// <summary>
    /// Builds a sky with one child per texture name, each with a MeshRenderer wrapped in a
    /// Navigation360Map; the maps array keeps the order of the names.
    /// </summary>
    static void Sky(Navigation360ReferencedObjectIds id, string[] textureNames)
    {
        Build<Navigation360Sky>(id, sky => Stage.Set(sky, "maps", textureNames.Select(textureName =>
        {
            var face = new GameObject(textureName);
            face.transform.SetParent(sky.transform, false);
            var renderer = face.AddComponent<MeshRenderer>();
            renderer.materials = new[] { new Material((Shader)null) };
            var map = new Navigation360Map();
            Stage.Set(map, "textureName", textureName);
            Stage.Set(map, "renderer", renderer);
            return map;
        }).ToArray()));
    }

    /// <summary>
    /// Builds the camera, the three UIs, the three skies and the audio source, each under its own
    /// Navigation360 id.
    /// </summary>
    [SceneBuilder("Navigation360Activity")]
    static void Navigation360()
    {
        Build<Navigation360Camera>(Navigation360ReferencedObjectIds.CAMERA);
        Build<UINavigation360>(Navigation360ReferencedObjectIds.UI_NAVIGATION360, ui =>
        {
            // The title is built by hand because textTitles is an array, and Stage.Fill only fills
            // GameObject and Component fields.
            var title = new GameObject("textTitle");
            title.transform.SetParent(ui.transform, false);
            title.AddComponent<Text>();
            Stage.Set(ui, "textTitles", new[] { title.AddComponent<Localize>() });
            // textInformation already holds a Localize placeholder from Fill; a Text is added on
            // its object.
            Stage.Add<Text>(Stage.Get<Localize>(ui, "textInformation").gameObject);
            Stage.Button(ui.transform, "buttonClose", ui.Back);
        });
        Build<UINavigation360Camera>(Navigation360ReferencedObjectIds.UI_CAMERA);
        Build<UINavigation360Poi>(Navigation360ReferencedObjectIds.UI_POI, ui =>
        {
            var button = Stage.Add<Navigation360PoiButton>(Stage.Prefab("poiButton").gameObject);
            Stage.Fill(button);
            Stage.Set(ui, "prefabButton", button.gameObject);
        });
        // BOX and STEREOBOX share the six cube faces, while SPHERE has the single sphere map.
        Sky(Navigation360ReferencedObjectIds.BOX, CubeMaps);
        Sky(Navigation360ReferencedObjectIds.STEREOBOX, CubeMaps);
        Sky(Navigation360ReferencedObjectIds.SPHERE, SphereMaps);
        Build<AudioSource>(Navigation360ReferencedObjectIds.AUDIOSOURCE);
    }

    /// <summary>
    /// The Bonus screens sit on UI ids and the two cameras and the video player on REF ids, as
    /// Bonus looks them up.
    /// </summary>
    [SceneBuilder("BonusActivity")]
    static void Bonus()
    {
        Stage.Build<UIBonus>(UIReferencedObjectIds.UI_ACTIVITY);
        Stage.Build<UIBonusPlace>(UIReferencedObjectIds.UI_5, ui =>
        {
            // Each pair of buttons calls the same method, true for the first choice and false for
            // the second.
            Stage.Button(ui.transform, "buttonHere", () => ui.ChoosePlace(true));
            Stage.Button(ui.transform, "buttonNotHere", () => ui.ChoosePlace(false));
        });
        Stage.Build<UIBonusDevices>(UIReferencedObjectIds.UI_1, ui =>
        {
            Stage.Button(ui.transform, "buttonCardboard", () => ui.ChooseDevice(true));
            Stage.Button(ui.transform, "button360", () => ui.ChooseDevice(false));
        });
        Stage.Build<UIBonusTutorial>(UIReferencedObjectIds.UI_2, ui => Stage.Button(ui.transform, "buttonTutorialNext", ui.Next));
        Stage.Build<UIBonusCardboard>(UIReferencedObjectIds.UI_3, ui => Stage.Button(ui.transform, "buttonCardboardNext", ui.Next));
        // The same camera UI type as in Navigation360, here under a UI id.
        Stage.Build<UINavigation360Camera>(UIReferencedObjectIds.UI_4);
        Stage.Build<CardboardCamera>(UIReferencedObjectIds.REF_1);
        Stage.Build<Navigation360Camera>(UIReferencedObjectIds.REF_2);
        Stage.Build<VideoPlayer>(UIReferencedObjectIds.REF_3);
    }
}
