// Asset stand-ins: the Church's clip per language (silent) and the Castle's dictionary, a language source
// prefab with each POI's name and description.
using UnityEngine;

public static class ChurchCastleAssets
{
    /// <summary>
    /// Game.Boot's attribute scan registers this method under the path ChurchSettings.
    /// </summary>
    [AssetStandIn("ChurchSettings")]
    static Object ChurchSettings()
    {
        var settings = ScriptableObject.CreateInstance<ChurchSettings>();
        // Each language gets a one-second silent clip, named church_ plus the language, in the
        // matching audioClip_ field.
        foreach (var language in new[] { "fr", "en", "bzh" })
        {
            Stage.Set(settings, "audioClip_" + language, StartAssets.SilentClip("church_" + language));
        }
        return settings;
    }

    [AssetStandIn("CastleSettings")]
    static Object CastleSettings()
    {
        var settings = ScriptableObject.CreateInstance<CastleSettings>();
        // The dictionary is the prefab's object given a three-language source, so each AddTerm
        // below takes French, English, Breton in that order.
        var source = Languages.Source(Stage.Prefab("CastleDictionary").gameObject);
        foreach (var (key, fr, en, br) in new[] { ("tower", "La tour", "The tower", "An tour"), ("keep", "Le donjon", "The keep", "An dour-kreñv"), ("chapel", "La chapelle", "The chapel", "Ar chapel") })
        {
            source.AddTerm("castle_" + key + "_name", fr, en, br);
            // Each key yields a name term and a description term. For example, "keep" gives
            // castle_keep_name and castle_keep_desc, whose English text is "The keep of the
            // castle."
            source.AddTerm("castle_" + key + "_desc", fr + " du château.", en + " of the castle.", br + " ar c'hastell.");
        }
        Stage.Set(settings, "dictionnary", source.gameObject);
        return settings;
    }
}
