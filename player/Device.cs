// Device stand-in settings of the player: a phone held upright, with a location service, standing at the first spot.
using UnityEngine;

public static class Device
{
    public static void Setup()
    {
        Input.deviceOrientation = DeviceOrientation.Portrait;
        Screen.orientation = ScreenOrientation.Portrait;
        SystemInfo.supportsLocationService = true;
        Input.location.lastData = new LocationInfo { longitude = MapAssets.SpotLocations[0].x, latitude = MapAssets.SpotLocations[0].y };
    }
}
