// Asset stand-ins for Navigation360: a cube-mapped spot (id 0) and a sphere-mapped one (id 9), two POIs each with
// their terms in the spot's dictionary, a silent looping clip, and blank textures named as the sky maps ask.
using System.Collections.Generic;
using UnityEngine;

public static class Navigation360Assets
{
    /// <summary>
    /// Spot 0 is cube-mapped and spot 9 sphere-mapped; each passes the texture-name list of its
    /// mapping from Navigation360BonusScenes.
    /// </summary>
    [AssetStandIn("Navigation360Settings_0")]
    static Object Spot0()
    {
        return Settings("Navigation360_0", Navigation360MappingMethod.CUBE, Navigation360BonusScenes.CubeMaps);
    }

    [AssetStandIn("Navigation360Settings_9")]
    static Object Spot9()
    {
        return Settings("Navigation360_9", Navigation360MappingMethod.SPHERE, Navigation360BonusScenes.SphereMaps);
    }

    /// <summary>
    /// name prefixes the clip, the dictionary prefab (name + "_dictionary") and every texture path,
    /// so these three stay tied to one spot.
    /// </summary>
    static Navigation360Settings Settings(string name, Navigation360MappingMethod mappingMethod, string[] textureNames)
    {
        var settings = ScriptableObject.CreateInstance<Navigation360Settings>();
        Stage.Set(settings, "name", name);
        Stage.Set(settings, "mappingMethod", mappingMethod);
        Stage.Set(settings, "audioClip", StartAssets.SilentClip(name));
        // The POI names chapel and well match the navigation360_chapel_* and navigation360_well_*
        // terms added below.
        Stage.Set(settings, "pois", new List<Navigation360PoiSettings> { Poi("chapel", 0.1f, 0.2f), Poi("well", 0.6f, -0.1f) });
        var dictionary = Stage.Prefab(name + "_dictionary").gameObject;
        var source = Languages.Source(dictionary);
        source.AddTerm("navigation360_chapel_name", "La chapelle", "The chapel", "Ar chapel");
        source.AddTerm("navigation360_chapel_desc", "Une chapelle du XVe siècle.", "A 15th century chapel.", "Ur chapel eus ar XVvet kantved.");
        source.AddTerm("navigation360_well_name", "Le puits", "The well", "Ar puñs");
        source.AddTerm("navigation360_well_desc", "Le puits du village.", "The village well.", "Puñs ar gêr.");
        Stage.Set(settings, "dictionnary", dictionary);
        foreach (var textureName in textureNames)
        {
            // The path is name and texture name joined with no separator. For example,
            // Navigation360_0 plus a CubeMaps entry gives a single path, so any separator must
            // come from the texture name itself.
            var path = name + textureName;
            // path is declared inside the loop, so each factory captures its own value; the
            // texture it makes is 1x1 and carries that path as its name.
            Resources.Register(path, () => new Texture2D(1, 1) { name = path });
        }
        return settings;
    }

    static Navigation360PoiSettings Poi(string name, float x, float y)
    {
        var poi = new Navigation360PoiSettings();
        Stage.Set(poi, "name", name);
        Stage.Set(poi, "position", new Vector2(x, y));
        return poi;
    }
}
