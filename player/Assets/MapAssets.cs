// Asset stand-ins for the Map: its settings, with one spot per spot activity around a real place, and a blank map.
using System.Collections.Generic;
using UnityEngine;

public static class MapAssets
{
    // Spots 0..7 in the order of the spot activities, a hundred metres or so apart.
    public static readonly Vector2[] SpotLocations =
    {
        new Vector2(-1.6800f, 48.1110f), new Vector2(-1.6790f, 48.1115f), new Vector2(-1.6780f, 48.1108f), new Vector2(-1.6770f, 48.1112f),
        new Vector2(-1.6810f, 48.1100f), new Vector2(-1.6820f, 48.1120f), new Vector2(-1.6760f, 48.1098f), new Vector2(-1.6830f, 48.1105f)
    };

    [AssetStandIn("MapSettings")]
    static Object MapSettings()
    {
        var settings = ScriptableObject.CreateInstance<MapSettings>();
        Stage.Set(settings, "gpsLocationUpLeft", new Vector2(-1.6900f, 48.1180f));
        Stage.Set(settings, "gpsLocationDownRight", new Vector2(-1.6700f, 48.1040f));
        Stage.Set(settings, "backgroundMap", new Texture2D(64, 48));
        var spots = new List<MapSpotSettings>();
        for (var i = 0; i < SpotLocations.Length; i++)
        {
            var spot = new MapSpotSettings();
            Stage.Set(spot, "id", i);
            Stage.Set(spot, "gpsLocation", SpotLocations[i]);
            spots.Add(spot);
        }
        Stage.Set(settings, "spots", spots);
        Stage.Set(settings, "places", new List<Vector2>());
        return settings;
    }
}
