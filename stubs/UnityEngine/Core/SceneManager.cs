// Stand-in for UnityEngine.SceneManagement (Unity engine): scenes are built by registered builder actions.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    internal sealed class SceneData
    {
        static int nextHandle;
        public readonly int handle = ++nextHandle;
        public string name;
        public bool loaded, unloaded;
        public readonly List<GameObject> roots = new List<GameObject>();
    }

    public partial struct Scene : IEquatable<Scene>
    {
        internal readonly SceneData data;
        internal Scene(SceneData data) { this.data = data; }

        public string name { get { return data?.name; } set { if (data != null) data.name = value; } }
        public bool isLoaded { get { return data != null && data.loaded; } }
        public int handle { get { return data?.handle ?? 0; } }
        public bool IsValid() { return data != null && !data.unloaded; }
        /// <summary>
        /// A scene that is not loaded still yields its roots, or an empty array when invalid, while
        /// Unity throws an ArgumentException for a scene that is not loaded.
        /// </summary>
        public GameObject[] GetRootGameObjects() { return data?.roots.ToArray() ?? new GameObject[0]; }

        public bool Equals(Scene other) { return data == other.data; }
        public override bool Equals(object obj) { return obj is Scene s && Equals(s); }
        public override int GetHashCode() { return handle; }
    }

    // Scene 0 is the application scene ("Main", renamable through Scene.name) where objects go by default.
    public static partial class SceneManager
    {
        static readonly List<SceneData> scenes = new List<SceneData>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<string> buildOrder = new List<string>();
        static SceneData active, building;
        internal static SceneData dontDestroyScene;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;

        static SceneManager() { ResetScenes(); }

        internal static SceneData TargetScene { get { return building ?? active; } }

        internal static void ResetScenes()
        {
            scenes.Clear(); builders.Clear(); buildOrder.Clear();
            active = new SceneData { name = "Main", loaded = true };
            scenes.Add(active);
            dontDestroyScene = new SceneData { name = "DontDestroyOnLoad", loaded = true };
            building = null;
            sceneLoaded = null; sceneUnloaded = null;
        }

        // Stand-in API: the builder makes the scene's objects; it runs when LoadSceneAsync completes (next frame).
        public static void RegisterBuilder(string sceneName, Action builder)
        {
            if (!builders.ContainsKey(sceneName)) buildOrder.Add(sceneName);
            builders[sceneName] = builder;
        }

        public static int sceneCount { get { return scenes.Count; } }
        public static Scene GetSceneAt(int index) { return new Scene(scenes[index]); }
        public static Scene GetSceneByName(string name) { return new Scene(scenes.FirstOrDefault(s => s.name == name)); }

        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.isLoaded || !scenes.Contains(scene.data)) return false;
            active = scene.data;
            return true;
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (sceneBuildIndex < 1 || sceneBuildIndex > buildOrder.Count)
            {
                Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded because it has no builder registered");
                return null;
            }
            return LoadSceneAsync(buildOrder[sceneBuildIndex - 1], mode);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (!builders.TryGetValue(sceneName, out var builder))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has no builder registered (SceneManager.RegisterBuilder)");
                return null;
            }
            var op = new AsyncOperation();
            FrameLoop.NextFrame(() =>
            {
                if (mode == LoadSceneMode.Single) foreach (var s in scenes.ToList()) Unload(s);
                var data = new SceneData { name = sceneName };
                scenes.Add(data);
                if (active == null) active = data;
                var previous = building;
                building = data;
                try { builder(); }
                catch (Exception e) { Debug.LogException(e); }
                finally { building = previous; }
                data.loaded = true;
                if (mode == LoadSceneMode.Single) active = data;
                sceneLoaded?.Invoke(new Scene(data), mode);
                op.Complete();
            });
            return op;
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName) { return UnloadSceneAsync(GetSceneByName(sceneName)); }
        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            // Unloading the last remaining scene is allowed here and leaves no active scene, while
            // Unity refuses to unload the last loaded scene.
            if (!scene.IsValid() || !scenes.Contains(scene.data))
            {
                Debug.LogError("Scene to unload is invalid");
                return null;
            }
            var op = new AsyncOperation();
            FrameLoop.NextFrame(() => { Unload(scene.data); op.Complete(); });
            return op;
        }

        static void Unload(SceneData s)
        {
            if (!scenes.Remove(s)) return;
            foreach (var g in s.roots.ToList()) Object.DestroyImmediate(g);
            s.loaded = false; s.unloaded = true;
            if (active == s) active = scenes.FirstOrDefault();
            sceneUnloaded?.Invoke(new Scene(s));
        }
    }
}
