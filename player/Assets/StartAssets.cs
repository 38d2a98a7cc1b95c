// Asset stand-ins: the application settings, the intro's clips and the language source, with small sample data.
using System.Collections.Generic;
using UnityEngine;

public static class StartAssets
{
    /// <summary>
    /// 44100 samples, one channel, at 44100 Hz: a one-second mono clip that is not streamed.
    /// </summary>
    public static AudioClip SilentClip(string name)
    {
        return AudioClip.Create(name, 44100, 1, 44100, false);
    }

    [AssetStandIn("ApplicationSettings")]
    static Object ApplicationSettings()
    {
        var settings = ScriptableObject.CreateInstance<ApplicationSettings>();
        var spots = new List<SpotData>();
        // One SpotData per entry of MapAssets.SpotLocations, with ids 0..7, so the application
        // settings and the map settings agree on the number of spots.
        for (var id = 0; id < MapAssets.SpotLocations.Length; id++)
        {
            var spot = new SpotData();
            Stage.Set(spot, "id", id);
            spots.Add(spot);
        }
        Stage.Set(settings, "spots", spots);
        return settings;
    }

    [AssetStandIn("IntroSettings")]
    static Object IntroSettings()
    {
        var settings = ScriptableObject.CreateInstance<IntroSettings>();
        // One one-second silent clip per audioClip_ field, named intro_ plus the language.
        foreach (var language in new[] { "fr", "en", "bzh" })
        {
            Stage.Set(settings, "audioClip_" + language, SilentClip("intro_" + language));
        }
        return settings;
    }
}
