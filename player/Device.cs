// Device stand-in settings of the player: a phone with a gyroscope and a location service, held upright facing
// north, standing at the first spot.
using UnityEngine;

public static class Device
{
    static float heading;

    public static void Setup()
    {
        Application.isMobilePlatform = SystemInfo.supportsGyroscope = true;
        Input.deviceOrientation = DeviceOrientation.Portrait;
        Screen.orientation = ScreenOrientation.Portrait;
        SystemInfo.supportsLocationService = true;
        Input.location.lastData = new LocationInfo { longitude = MapAssets.SpotLocations[0].x, latitude = MapAssets.SpotLocations[0].y };
        heading = 0f;
        Turn(0f);
    }

    // Turns the phone, held upright, about the vertical axis (clockwise seen from above): gravity stays down the
    // screen, the magnetic field (north, dipping down) turns the other way in the phone's axes, the compass
    // heading and the gyroscope's attitude (the Dive sensor's, upright facing north at Euler(0, 0, -90)) follow.
    public static void Turn(float degrees)
    {
        heading = Mathf.Repeat(heading + degrees, 360f);
        var angle = heading * Mathf.Deg2Rad;
        Input.gyro.gravity = new Vector3(0f, -1f, 0f);
        Input.compass.rawVector = new Vector3(-20f * Mathf.Sin(angle), -20f, -20f * Mathf.Cos(angle));
        Input.compass.trueHeading = Input.compass.magneticHeading = heading;
        Input.gyro.attitude = Quaternion.Euler(0f, heading, 0f) * Quaternion.Euler(0f, 0f, -90f);
    }
}
