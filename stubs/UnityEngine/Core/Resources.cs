// Stand-in for UnityEngine's Resources (Unity engine): assets are registered by path instead of read from a build.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static partial class Resources
    {
        static readonly Dictionary<string, Func<Object>> factories = new Dictionary<string, Func<Object>>();
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        // Stand-in API: a fixed asset, or a factory called on first load (and again after UnloadAsset).
        public static void Register(string path, Object asset) { factories[path] = () => asset; loaded.Remove(path); }
        public static void Register(string path, Func<Object> factory) { factories[path] = factory; loaded.Remove(path); }
        internal static void ResetRegistry() { factories.Clear(); loaded.Clear(); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (!loaded.TryGetValue(path, out var asset) || asset == null)
            {
                if (!factories.TryGetValue(path, out var f)) return null;
                loaded[path] = asset = f();
            }
            return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }

        public static ResourceRequest LoadAsync<T>(string path) where T : Object { return LoadAsync(path, typeof(T)); }
        public static ResourceRequest LoadAsync(string path, Type type)
        {
            var r = new ResourceRequest { load = () => Load(path, type) };
            FrameLoop.NextFrame(r.Finish);
            return r;
        }

        public static void UnloadAsset(Object assetToUnload)
        {
            // This stub drops the cache entry for any object, even a GameObject or Component,
            // which Unity's UnloadAsset rejects with an error.
            foreach (var k in loaded.Where(p => ReferenceEquals(p.Value, assetToUnload)).Select(p => p.Key).ToList()) loaded.Remove(k);
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            var op = new AsyncOperation();
            // Nothing is freed here; Unity unloads assets that are no longer referenced.
            FrameLoop.NextFrame(op.Complete);
            return op;
        }
    }
}
