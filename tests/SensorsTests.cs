// DradaTia sensors on the device stand-in (Input.gyro/compass/location, SystemInfo, Application flags).
using System;
using System.Collections.Generic;
using System.Linq;
using DradaTia;
using DradaTia.Telletia;
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit builds a new instance for every test, so the constructor and Dispose bracket each test.
/// Sensors subscribed through Observe stay live until Dispose, so the Input values a test sets are
/// read on each frame it runs.
/// </summary>
public class SensorsTests : IDisposable
{
    /// <summary>
    /// Filled only by Observe. Dispose ends every subscription in it, and the editor test also
    /// disposes them all early to check the clean-up.
    /// </summary>
    readonly List<IDisposable> subscriptions = new List<IDisposable>();

    // Each test starts and ends on a device with no sensors, whatever the player's phone left.
    public SensorsTests()
    {
        FrameLoop.Reset();
        NoDevice();
    }

    public void Dispose()
    {
        // Subscriptions end before the inputs are cleared, so no sensor is still emitting while
        // the device is reset.
        subscriptions.ForEach(s => s.Dispose());
        NoDevice();
    }

    /// <summary>
    /// Resets every Input value these tests write to a neutral reading: no gravity, identity
    /// attitude, a zero magnetic vector, heading 0 and an empty location fix.
    /// </summary>
    static void NoDevice()
    {
        SetPhone(false);
        Input.gyro.gravity = Vector3.zero;
        Input.gyro.attitude = Quaternion.identity;
        Input.compass.rawVector = Vector3.zero;
        Input.compass.trueHeading = 0;
        Input.location.lastData = default(LocationInfo);
        // Set back to true because the location test ends with the user refusing location.
        Input.location.isEnabledByUser = true;
    }

    static void SetPhone(bool phone)
    {
        // One chained assignment sets the gyroscope, location support and mobile flags to the same
        // value. isEditor is always cleared, so only the phone flag differs between the two kinds
        // of device.
        SystemInfo.supportsGyroscope = SystemInfo.supportsLocationService = Application.isMobilePlatform = phone;
        Application.isEditor = false;
        // BestSensors picks the orientation sensor once; forget it so it is picked for this device.
        typeof(BestSensors).GetField("_Orientation", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
    }

    /// <summary>
    /// Subscribes with the list's Add, so every emitted value is recorded in order. The list keeps
    /// growing as frames run, and callers read Last() after Game.Frames.
    /// </summary>
    List<T> Observe<T>(IObservable<T> source)
    {
        var seen = new List<T>();
        subscriptions.Add(source.Subscribe(seen.Add));
        return seen;
    }

    /// <summary>
    /// Quaternion.Angle returns the angle between two rotations in degrees, so the tolerance is in
    /// degrees.
    /// </summary>
    static void AssertNear(Quaternion expected, Quaternion actual, float degrees)
    {
        Assert.True(Quaternion.Angle(expected, actual) < degrees, "expected " + expected + " got " + actual);
    }

    /// <summary>
    /// The tolerance is a straight-line distance in the same units as the vectors.
    /// </summary>
    static void AssertNear(Vector3 expected, Vector3 actual, float tolerance)
    {
        Assert.True((expected - actual).magnitude < tolerance, "expected " + expected + " got " + actual);
    }

    /// <summary>
    /// All seven BestSensors properties. Accelero and Heading are checked only through IsSupported,
    /// never by type.
    /// </summary>
    static IObservableSensor[] All()
    {
        return new IObservableSensor[] { BestSensors.Accelero, BestSensors.Gravito, BestSensors.GPS, BestSensors.Compass, BestSensors.Rotation, BestSensors.Heading, BestSensors.Orientation };
    }

    [Fact]
    public void BestSensorsAreSupportedOnlyWhereTheDeviceHasThem()
    {
        // SetPhone has just cleared the cached orientation sensor, so Orientation is chosen here
        // as the phone's complementary filter.
        SetPhone(true);
        Assert.IsType<DradaTia.Unity.GravitySensor>(BestSensors.Gravito);
        Assert.IsType<DradaTia.Unity.LocationSensor>(BestSensors.GPS);
        Assert.IsType<DradaTia.Unity.CompassSensor>(BestSensors.Compass);
        Assert.IsType<DradaTia.DivePlugin.MobileRotationSensor>(BestSensors.Rotation);
        Assert.IsType<ComplementaryFilterOrientationSensor>(BestSensors.Orientation);
        Assert.All(All(), s => Assert.True(s.IsSupported));

        // Clearing the cache again makes Orientation fall back to the gravity-and-magnetic sensor
        // once no gyroscope is reported.
        SetPhone(false);
        Assert.IsType<GravitoMagneticOrientationSensor>(BestSensors.Orientation);
        Assert.All(All(), s => Assert.False(s.IsSupported));
    }

    [Fact]
    public void OrientationSensorsTurnGravityMagneticHeadingAndGyroIntoOrientation()
    {
        // Held upright facing east: gravity down the screen, the field north (device's left) and down.
        Input.gyro.gravity = new Vector3(0, -1, 0);
        Input.compass.rawVector = new Vector3(-20, -20, 0);
        Input.compass.trueHeading = 90;
        // East is a 90° turn about the vertical axis, matching the true heading of 90.
        var east = Quaternion.Euler(0, 90, 0);
        var magnetic = Observe(new GravitoMagneticOrientationSensor());
        var heading = Observe(new GravitoHeadingOrientationSensor());
        var filtered = Observe(new ComplementaryFilterOrientationSensor());
        // Another filter follows its own compass, here the editor's still one.
        var other = Observe(new ComplementaryFilterOrientationSensor(new DradaTia.EditorDebug.OrientationSensor(), BestSensors.Rotation));
        // Four frames give every sensor time to emit. The filters get 1° of slack against 0.1° for
        // the direct sensors because they blend their sources.
        Game.Frames(4);
        AssertNear(east, magnetic.Last(), 0.1f);
        AssertNear(east, heading.Last(), 0.1f);
        AssertNear(east, filtered.Last(), 1f);
        AssertNear(Quaternion.identity, other.Last(), 1f);

        // Once settled, the filter follows the gyroscope at once and the compass only slowly.
        Game.Frames(1000);
        // A 30° roll about the device's z axis, given to the gyroscope alone.
        Input.gyro.attitude = Quaternion.Euler(0, 0, 30);
        Game.Frames(2);
        // Gravity and the magnetic field are unchanged, so the magnetic sensor still reads east.
        AssertNear(east, magnetic.Last(), 0.1f);
        // The roll is multiplied on the right, so it applies in the device's own frame on top of
        // the east heading.
        AssertNear(east * Quaternion.Euler(0, 0, 30), filtered.Last(), 1f);
    }

    [Fact]
    public void LocationSensorEmitsDeviceFixesAndLocationHelperPlacesThem()
    {
        // 100 m east, then 100 m north of the origin, from the WGS84 radii of curvature.
        Location origin = Location.TELLETIA;
        // e2 is the WGS84 first eccentricity squared, and w = 1 − e2·sin²(latitude).
        double rad = Math.PI / 180, e2 = 0.00669437999014, sin = Math.Sin(origin.Latitude * rad), w = 1 - e2 * sin * sin;
        // With the 6378137 m equatorial radius, n = a/√w is the prime-vertical radius and m =
        // a(1−e2)/w^1.5 is the meridional radius.
        double n = 6378137 / Math.Sqrt(w), m = 6378137 * (1 - e2) / Math.Pow(w, 1.5);
        // 100 m along the parallel, whose radius is n·cos(latitude), gives an angle in radians;
        // dividing by rad turns it into degrees.
        float eastLon = origin.Longitude + (float)(100 / (n * Math.Cos(origin.Latitude * rad)) / rad);
        // 100 m along the meridian, of radius m, converted to degrees in the same way.
        float northLat = origin.Latitude + (float)(100 / m / rad);
        // Altitude 12 and timestamp 5 let the next assertion check that the fix carries both
        // through.
        Input.location.lastData = new LocationInfo { latitude = origin.Latitude, longitude = eastLon, altitude = 12, timestamp = 5 };

        var fixes = Observe(BestSensors.GPS);
        // SetAltitude(0) keeps the height component at zero. The assertions show ToPosition gives
        // metres from the origin, with x east and z north.
        var positions = Observe(BestSensors.GPS.SetAltitude(0).ToPosition(origin));
        Game.Frames(1);
        // Subscribing and running one frame is enough to start the location service.
        Assert.Equal(LocationServiceStatus.Running, Input.location.status);
        // The arguments run longitude, latitude, altitude, timestamp, as the fix values show.
        Assert.Equal(new Location(eastLon, origin.Latitude, 12, 5), fixes.Last());
        // The expected x is recomputed from the float longitude, so float rounding of the degrees
        // does not count against the 2 cm tolerance.
        AssertNear(new Vector3((float)((eastLon - origin.Longitude) * rad * n * Math.Cos(origin.Latitude * rad)), 0, 0), positions.Last(), 0.02f);

        // Only latitude moves from the origin here, so only z should be non-zero.
        Input.location.lastData = new LocationInfo { latitude = northLat, longitude = origin.Longitude };
        Game.Frames(1);
        AssertNear(new Vector3(0, 0, (float)((northLat - origin.Latitude) * rad * m)), positions.Last(), 0.02f);

        // A user who refused location gives no fixes.
        Input.location.isEnabledByUser = false;
        // A new subscription made after the refusal receives nothing over three frames.
        var refused = Observe(BestSensors.GPS);
        Game.Frames(3);
        Assert.Empty(refused);
    }

    [Fact]
    public void EditorDebugSensorsEmitFromTheirHiddenTransform()
    {
        var orientation = Observe<Quaternion>(new DradaTia.EditorDebug.OrientationSensor());
        var gravity = Observe<Vector3>(new DradaTia.EditorDebug.GravitySensor());
        var heading = Observe<float>(new DradaTia.EditorDebug.HeadingSensor());
        var location = Observe(new DradaTia.EditorDebug.LocationSensor());
        Game.Frames(1);
        // Before any hidden transform is moved, the location sensor reports Location.TELLETIA to
        // four decimals.
        Assert.Equal(Location.TELLETIA.Latitude, location.Last().Latitude, 4);
        Assert.Equal(Location.TELLETIA.Longitude, location.Last().Longitude, 4);

        // Searches every Transform by name. SingleOrDefault yields null once the object is gone
        // and throws if two share the name.
        Func<string, Transform> hidden = name => UnityEngine.Object.FindObjectsOfType<Transform>().SingleOrDefault(t => t.name == name);
        hidden("DummyDebugSensor").rotation = Quaternion.Euler(30, 90, 0);
        hidden("DummyDebug_LocationSensor").localPosition = new Vector3(-1.6f, 20f, 48.2f);
        Game.Frames(1);
        AssertNear(Quaternion.Euler(30, 90, 0), orientation.Last(), 0.01f);
        // Pitching 30° tilts downward gravity in the device frame to (0, −cos 30°, sin 30°), about
        // (0, −0.866, 0.5).
        AssertNear(new Vector3(0, -0.866f, 0.5f), gravity.Last(), 0.001f);
        Assert.Equal(90f, heading.Last(), 2);
        // The hidden position reads as x = longitude, y = altitude, z = latitude. The timestamp is
        // taken from the emitted value, so it is not compared.
        Assert.Equal(new Location(-1.6f, 48.2f, 20f, location.Last().Timestamp), location.Last());

        // Disposing every subscription and running one frame destroys both hidden transforms.
        subscriptions.ForEach(s => s.Dispose());
        Game.Frames(1);
        Assert.Null(hidden("DummyDebugSensor"));
        Assert.Null(hidden("DummyDebug_LocationSensor"));
    }
}
