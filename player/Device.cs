// Device stand-in settings of the player: a phone with a location service, standing at the first spot.
using UnityEngine;

public static class Device
{
    public static void Setup()
    {
        SystemInfo.supportsLocationService = true;
        Input.location.lastData = new LocationInfo { longitude = MapAssets.SpotLocations[0].x, latitude = MapAssets.SpotLocations[0].y };
    }
}
