// Stand-in for UnityEngine's Screen, Input, Application, SystemInfo, Handheld and PlayerPrefs (Unity engine): settable device values.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace UnityEngine
{
    public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5, Landscape = 3 }
    public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }
    public sealed partial class SleepTimeout { public const int NeverSleep = -1, SystemSetting = -2; }

    // Orientation: a fixed orientation applies at once; AutoRotation follows Input.deviceOrientation (where the
    // autorotateTo* flags allow) at the start of each frame. Width and height swap between portrait and landscape;
    // a size change sends OnRectTransformDimensionsChange to the enabled behaviours on RectTransforms next frame.
    public static partial class Screen
    {
        /// <summary>
        /// Plain settable fields here; in Unity width, height and dpi are read-only and come from
        /// the display.
        /// </summary>
        public static int width = 1080, height = 1920, sleepTimeout = SleepTimeout.SystemSetting;
        public static float dpi = 420f;
        public static bool autorotateToPortrait = true, autorotateToPortraitUpsideDown = true,
            autorotateToLandscapeLeft = true, autorotateToLandscapeRight = true;
        static ScreenOrientation current = ScreenOrientation.Portrait;
        static bool auto;
        static int lastWidth = width, lastHeight = height;

        public static ScreenOrientation orientation
        {
            get { return current; }
            set { auto = value == ScreenOrientation.AutoRotation; if (auto) FollowDevice(); else Apply(value); }
        }

        static void Apply(ScreenOrientation o)
        {
            bool portrait = o == ScreenOrientation.Portrait || o == ScreenOrientation.PortraitUpsideDown;
            if (portrait != (height >= width)) { int w = width; width = height; height = w; }
            current = o;
        }

        static void FollowDevice()
        {
            switch (Input.deviceOrientation)
            {
                case DeviceOrientation.Portrait: if (autorotateToPortrait) Apply(ScreenOrientation.Portrait); break;
                case DeviceOrientation.PortraitUpsideDown: if (autorotateToPortraitUpsideDown) Apply(ScreenOrientation.PortraitUpsideDown); break;
                case DeviceOrientation.LandscapeLeft: if (autorotateToLandscapeLeft) Apply(ScreenOrientation.LandscapeLeft); break;
                case DeviceOrientation.LandscapeRight: if (autorotateToLandscapeRight) Apply(ScreenOrientation.LandscapeRight); break;
            }
        }

        internal static void DispatchDimensionsChange()
        {
            if (auto) FollowDevice();
            if (width == lastWidth && height == lastHeight) return;
            lastWidth = width; lastHeight = height;
            foreach (var b in FrameLoop.behaviours.ToList())
                if (b.isActiveAndEnabled && b.transform is RectTransform) LifecycleMethods.Call(b, "OnRectTransformDimensionsChange");
        }
    }

    public static partial class Input
    {
        /// <summary>
        /// Settable here; in Unity it is read-only and comes from the device sensors.
        /// </summary>
        public static DeviceOrientation deviceOrientation = DeviceOrientation.Portrait;
    }

    // Paths lie under $UNITY_STUB_ROOT (default: <temp>/unity-stub), read at each use.
    public static partial class Application
    {
        /// <summary>
        /// Fixed, settable fields; in Unity these are read-only and describe the running player.
        /// </summary>
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static bool isEditor, isMobilePlatform, isPlaying = true;
        public static string version = "1.0", unityVersion = "2017.4.0f1";

        static string Root
        {
            get { string r = Environment.GetEnvironmentVariable("UNITY_STUB_ROOT"); return string.IsNullOrEmpty(r) ? Path.Combine(Path.GetTempPath(), "unity-stub") : r; }
        }
        static string Dir(string sub) { string d = Path.Combine(Root, sub); Directory.CreateDirectory(d); return d; }
        public static string persistentDataPath { get { return Dir("persistent"); } }
        public static string temporaryCachePath { get { return Dir("cache"); } }
        public static string streamingAssetsPath { get { return Dir("StreamingAssets"); } }
    }

    public static partial class SystemInfo
    {
        /// <summary>
        /// Fixed, settable values; Unity reads them from the hardware and they are read-only.
        /// </summary>
        public static string deviceModel = "Unity stand-in";
        public static bool supportsGyroscope, supportsLocationService, supportsImageEffects = true;
        public static Rendering.CopyTextureSupport copyTextureSupport = Rendering.CopyTextureSupport.Basic;
    }

    public static partial class Handheld
    {
        public static int vibrations;
        /// <summary>
        /// Only counts calls; no device vibrates.
        /// </summary>
        public static void Vibrate() { vibrations++; }
    }

    // Kept in memory; Save() writes persistentDataPath/PlayerPrefs.json, read again at the first use after FrameLoop.Reset.
    public static partial class PlayerPrefs
    {
        static Dictionary<string, object> prefs;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
        static Dictionary<string, object> Prefs
        {
            get
            {
                if (prefs != null) return prefs;
                prefs = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                    foreach (var p in JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(FilePath)))
                        prefs[p.Key] = p.Value is long l ? (int)l : p.Value is double d ? (float)d : p.Value;
                return prefs;
            }
        }
        internal static void ResetMemory() { prefs = null; }

        public static void SetInt(string key, int value) { Prefs[key] = value; }
        public static int GetInt(string key, int defaultValue = 0) { return Prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
        public static void DeleteKey(string key) { Prefs.Remove(key); }
        public static void Save() { if (prefs != null) File.WriteAllText(FilePath, JsonConvert.SerializeObject(prefs)); }
    }
}

namespace UnityEngine.Rendering
{
    [Flags] public enum CopyTextureSupport { None = 0, Basic = 1, Copy3D = 2, DifferentTypes = 4, TextureToRT = 8, RTToTexture = 16 }
}
