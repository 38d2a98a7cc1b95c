// Telletia.Common: task groups, chained/file/network/bundle tasks, hierarchical states, string serializer,
// singletons and the version panel, driven frame by frame on the engine stand-in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using CommonTestStates;
using Telletia.Common;
using Telletia.Common.States;
using Telletia.Common.TaskGroups;
using Telletia.Common.Tasks;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Parallel = Telletia.Common.TaskGroups.Parallel;

public class CommonTests
{
    /// <summary>
    /// xUnit builds one instance per test, so FrameLoop.Reset runs at the start of every test in
    /// this class.
    /// </summary>
    public CommonTests()
    {
        FrameLoop.Reset();
    }

    /// <summary>
    /// Starts the group and steps until it reports done; used where only the group's end result is
    /// checked.
    /// </summary>
    static void Run(TaskGroup group)
    {
        group.Start();
        Play.UntilInTime(() => group.IsDone);
    }

    // A loopback HTTP server giving the same status and body (with an ETag) for every path.
    static HttpListener Serve(byte[] body, out string root, int status = 200)
    {
        // Port 0 lets the system pick a free port; the probe is stopped at once and only its
        // number is kept for the HttpListener.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        var listener = new HttpListener();
        // HttpListener prefixes must end in a slash, and root ends in one so callers add only the
        // file name.
        root = "http://127.0.0.1:" + port + "/";
        listener.Prefixes.Add(root);
        listener.Start();
        // The answer loop runs in the background until GetContextAsync throws, which happens once
        // the caller's using closes the listener.
        System.Threading.Tasks.Task.Run(async () =>
        {
            while (true)
            {
                HttpListenerContext context;
                try { context = await listener.GetContextAsync(); }
                catch (Exception) { return; }
                context.Response.StatusCode = status;
                // The quoted ETag is the exact string the bundle test hashes and expects in its
                // hash cache.
                context.Response.Headers["ETag"] = "\"v1\"";
                // A HEAD request gets the status and ETag only, with no body.
                if (context.Request.HttpMethod != "HEAD")
                {
                    context.Response.ContentLength64 = body.Length;
                    context.Response.OutputStream.Write(body, 0, body.Length);
                }
                context.Response.Close();
            }
        });
        return listener;
    }

    [Fact]
    public void SequentialAndParallelGroupsRunTheirTasksReportProgressAndEnd()
    {
        var order = new List<string>();
        var sequential = new Sequential("sequential");
        // The tasks weigh 10 and 30 out of 40, so after the first alone the ratio is 10 / 40 =
        // 0.25, which the recorded ratios must contain.
        sequential.AddTasks(new Custom(() => order.Add("a")) { TotalProgress = 10 }, new Custom(() => order.Add("b")) { TotalProgress = 30 });
        var ratios = new List<float>();
        sequential.Start();
        // The ratio is recorded each time the condition is checked, so the values the group passes
        // through are kept.
        Play.UntilInTime(() => { ratios.Add(sequential.ProgressRatio); return sequential.IsDone; });
        Assert.Equal(new[] { "a", "b" }, order);
        Assert.Contains(0.25f, ratios);
        Assert.Equal(1f, sequential.ProgressRatio);

        bool released = false, waited = false;
        var parallel = new Parallel("parallel", 2);
        var failures = new List<Exception>();
        // ExceptionAction receives each failing task with its exception; here they are only
        // collected.
        parallel.ExceptionAction = (task, exception) => failures.Add(exception);
        var waiting = new WaitForCondition(() => released) { TotalProgress = 10 };
        // One task waits on a flag and the other throws at once, each weighing 10.
        parallel.AddTasks(waiting, new Custom(() => { throw new InvalidOperationException("boom"); }) { TotalProgress = 10 });
        parallel.Start();
        // Local coroutine that sets waited only once WaitUntilDone lets it go on past the waiting
        // task's end.
        IEnumerator WaitForTheTask()
        {
            yield return waiting.WaitUntilDone();
            waited = true;
        }
        Coroutines.Add(WaitForTheTask());
        Play.UntilInTime(() => failures.Count > 0);
        // Five further frames show the failure does not end the group: it is not done, the
        // coroutine has not resumed, and the failed task's 10 counts as done, giving 10 / 20 =
        // 0.5.
        for (int i = 0; i < 5; i++) FrameLoop.Step();
        Assert.False(parallel.IsDone);
        Assert.False(waited);
        Assert.Equal(0.5f, parallel.ProgressRatio);
        // Releasing the flag lets the waiting task, the group and the coroutine all finish, and
        // the throw is reported only once.
        released = true;
        Play.UntilInTime(() => parallel.IsDone && waited);
        Assert.Equal("boom", Assert.Single(failures).Message);
    }

    [Fact]
    public void ProcessOutputEndsAfterItsLastLine_EvenWhenReadAfterTheExit()
    {
        // The shell exits at once; its background child writes the last line later.
        using var process = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("sh", new[] { "-c", "echo first; (sleep 0.3; echo last) &" })
        {
            RedirectStandardOutput = true,
            UseShellExecute = false
        });
        // The observable is made before the exit and subscribed only after it.
        var output = process.StandardOutputObservable();
        // Waits for the end of the redirected output too.
        process.WaitForExit();
        var lines = new List<string>();
        var completed = false;
        // completed is checked right after Subscribe with no frame stepped, so both lines and the
        // completion must reach at once a subscriber that arrives after the output has ended.
        output.Subscribe(lines.Add, () => completed = true);
        Assert.True(completed);
        Assert.Equal(new[] { "first", "last" }, lines);
    }

    [Fact]
    public void ChainedTasksPassDataFromStageToStage()
    {
        string result = null;
        var group = new Sequential("chain");
        // 21 leaves the first stage, is doubled to 42 and turned into the string "42" by the
        // second, and the third stores it.
        group.AddChainedTasks(new CustomOutput<int>(() => 21), new CustomInputOutput<int, string>(x => (x * 2).ToString()), new CustomInput<string>(s => result = s));
        Run(group);
        Assert.Equal("42", result);
    }

    [Fact]
    public void FileTasksWriteAppendReadAndReadStreamingAssets()
    {
        string path = Path.Combine(Application.temporaryCachePath, "common-file.txt");
        // File.Delete does nothing for a missing file, and clearing a leftover from an earlier run
        // makes the append give exactly abcd.
        File.Delete(path);
        var write = new Sequential("write");
        write.AddTasks(new WriteToFile(path, Encoding.UTF8.GetBytes("ab")));
        Run(write);
        var append = new Sequential("append");
        // The true argument appends, so ab followed by cd reads back as abcd.
        append.AddTasks(new WriteToFile(path, Encoding.UTF8.GetBytes("cd"), true));
        Run(append);

        string text = null;
        var read = new Sequential("read");
        read.AddChainedTasks(new ReadFromFile(path), new ConvertByteArrayToString(), new CustomInput<string>(s => text = s));
        Run(read);
        Assert.Equal("abcd", text);

        // The file is written straight into streamingAssetsPath and then fetched by its name only.
        File.WriteAllText(Path.Combine(Application.streamingAssetsPath, "common-streamed.txt"), "streamed");
        var streaming = new Sequential("streaming");
        streaming.AddChainedTasks(new DownloadFromStreamingAssets("common-streamed.txt"), new ConvertByteArrayToString(), new CustomInput<string>(s => text = s));
        Run(streaming);
        Assert.Equal("streamed", text);
    }

    [Fact]
    public void DownloadAndCreateTextureGetsAPngFromALoopbackServer()
    {
        var png = new MemoryStream();
        // A 3 by 2 RGBA image of zeros, 3 * 2 * 4 = 24 bytes, encoded as PNG so the downloaded
        // texture's size can be checked.
        new StbImageWriteSharp.ImageWriter().WritePng(new byte[3 * 2 * 4], 3, 2, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, png);
        string root;
        // The server is disposed after the check, which ends its answer loop.
        using (var server = Serve(png.ToArray(), out root))
        {
            Texture2D texture = null;
            var group = new Sequential("texture");
            group.AddChainedTasks(new DownloadAndCreateTexture(root + "image.png"), new CustomInput<Texture2D>(t => texture = t));
            Run(group);
            Assert.Equal(3, texture.width);
            Assert.Equal(2, texture.height);
        }
    }

    [Fact]
    public void BundlesDownloadLoadFromTheCacheOfflineAndGiveTheirPrefab()
    {
        var zip = new MemoryStream();
        // leaveOpen is true so the stream can still be read with ToArray after disposing the
        // archive has written out the zip.
        using (var archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
        {
            // The bundle bytes are a zip with an empty knight.prefab entry and a note.txt holding
            // hello, read below as prefab and as text asset.
            archive.CreateEntry("knight.prefab");
            using (var writer = new StreamWriter(archive.CreateEntry("note.txt").Open())) writer.Write("hello");
        }
        // A fresh GUID name means no earlier run has this bundle in the cache.
        string name = Guid.NewGuid().ToString("N") + ".bundle", root = null, text = null;
        // Builds a new chain on each call and reads root at that moment, so one download runs
        // against the server and the next after it is gone.
        Func<TaskGroup> download = () =>
        {
            var group = new Sequential("bundle");
            group.AddChainedTasks(new DownloadAndCreateBundle(root + name), new ExtractAssetsFromBundle<TextAsset>(), new CustomInput<TextAsset[]>(a => text = a.Single().text));
            return group;
        };
        using (Serve(zip.ToArray(), out root))
        {
            Run(download());
        }
        Assert.Equal("hello", text);
        // The hash cache entry for the name is the Hash128 of the server's ETag, quotes included.
        Assert.Equal(Hashing.GenerateHash128("\"v1\""), AssetBundleHashCache.GetEntry(name));

        text = null;
        // The server is disposed by now, so this second run can only be served from the cache.
        Run(download());
        Assert.Equal("hello", text);

        // Runs a download expected to fail and returns the message of its single failure.
        Func<string, string> failure = uri =>
        {
            var failures = new List<Exception>();
            var failing = new Sequential("failing") { ExceptionAction = (task, exception) => failures.Add(exception) };
            failing.AddChainedTasks(new DownloadAndCreateBundle(uri), new CustomInput<AssetBundle>(b => { }));
            failing.Start();
            Play.UntilInTime(() => failures.Count > 0);
            return failures.Single().Message;
        };
        // root still points at the closed server and this name was never downloaded, so neither
        // network nor cache can give it.
        Assert.Contains("not stored in cache", failure(root + "missing.bundle"));

        // A server that answers with an error page gives no bundle: the task fails.
        using (Serve(Encoding.UTF8.GetBytes("<html>error</html>"), out root, 500))
        {
            // The failure message names the requested bundle.
            Assert.Contains("refused.bundle", failure(root + "refused.bundle"));
        }

        GameObject knight = null;
        var create = new Sequential("create");
        // The same bytes made into a bundle directly, with no download, give the prefab, placed at
        // (1, 2, 3) and active.
        create.AddChainedTasks(new CreateBundle(zip.ToArray()), new ExtractPrefabFromBundle(),
            new InstantiateAssetBundlePrefab(new Vector3(1, 2, 3), Quaternion.identity), new CustomInput<GameObject>(g => knight = g));
        Run(create);
        // The copy is named as Unity names instances, with (Clone) after the prefab's name.
        Assert.Equal("knight(Clone)", knight.name);
        Assert.Equal(new Vector3(1, 2, 3), knight.transform.position);
        Assert.True(knight.activeInHierarchy);
    }

    [Fact]
    public void StatesChangeThroughTheHierarchyWithSettingsAndSharedDataBound()
    {
        // Log is static and shared by all tests, so it is cleared before use.
        LoggedState.Log.Clear();
        var settingsObject = new GameObject("settings");
        settingsObject.AddComponent<MenuSettingsHolder>().Settings = new MenuSettings { Title = "menu" };
        var root = new RootState();
        var home = new HomeState();
        var menu = new MenuState();
        root.Add(home);
        root.Add(menu);
        // Adding states to the root enters the first one added, which logs entering, entered and
        // Run in that order.
        Play.UntilInTime(() => LoggedState.Log.Contains("HomeState.Run"));
        Assert.Equal(new[] { "HomeState.OnEntering", "HomeState.OnEntered", "HomeState.Run" }, LoggedState.Log);

        LoggedState.Log.Clear();
        root.ChangeState<MenuState>();
        Play.UntilInTime(() => root.Current == menu);
        // The exit and entry coroutines each yield once and run side by side: both have begun
        // before either finishing callback, and Run comes last.
        Assert.Equal(new[] { "HomeState.OnExiting", "MenuState.OnEntering", "HomeState.OnExited", "MenuState.OnEntered", "MenuState.Run" }, LoggedState.Log);
        // Settings come from the MenuSettingsHolder on a scene object, and the Journal is one
        // shared instance handed to both states.
        Assert.Equal("menu", menu.Settings.Title);
        Assert.Same(home.Journal, menu.Journal);
        Assert.NotNull(menu.Journal);

        var button = new GameObject("toHome");
        button.SetActive(false);
        button.AddComponent<Button>();
        var changer = button.AddComponent<UIStateChanger>();
        changer.StateName = typeof(HomeState).FullName;
        // The parameter's string "3" reaches HomeState's Floor field as the int 3.
        changer.Parameters = new List<UIStateChanger.Parameter> { new UIStateChanger.Parameter("Floor", "3") };
        button.SetActive(true);
        button.GetComponent<Button>().onClick.Invoke();
        Play.UntilInTime(() => root.Current == home);
        Assert.Equal(3, home.Floor);
        LoggedState.Log.Clear();
        // Asking again for the state that is already current runs no lifecycle step in ten frames.
        button.GetComponent<Button>().onClick.Invoke();
        Game.Frames(10);
        Assert.Empty(LoggedState.Log);
    }

    /// <summary>
    /// Off and On take the values 0 and 1, so On serializes as "1".
    /// </summary>
    enum Mode { Off, On }

    [Fact]
    public void StringSerializerTurnsValuesIntoStringsAndBack()
    {
        Assert.Equal(42, StringSerializer.FromString<int>(StringSerializer.ToString(42)));
        Assert.Equal(2.5f, StringSerializer.FromString<float>(StringSerializer.ToString(2.5f)));
        Assert.Equal("1", StringSerializer.ToString(Mode.On));
        Assert.Equal(Mode.On, StringSerializer.FromString("1", typeof(Mode)));
        // Vector components are written separated by semicolons, so (1, 2, 3) gives "1;2;3".
        Assert.Equal("1;2;3", StringSerializer.ToString(new Vector3(1, 2, 3)));
        Assert.Equal(new Vector2(4, 5), StringSerializer.FromString<Vector2>(StringSerializer.ToString(new Vector2(4, 5))));
        Assert.Equal(new Color(0.5f, 0.25f, 1, 1), StringSerializer.FromString<Color>(StringSerializer.ToString(new Color(0.5f, 0.25f, 1, 1))));
        Assert.Equal(new Rect(1, 2, 3, 4), StringSerializer.FromString(StringSerializer.ToString(new Rect(1, 2, 3, 4)), typeof(Rect)));
        var rotation = new Quaternion(0, 0.6f, 0, 0.8f);
        Assert.True(rotation.Equals(StringSerializer.FromString<Quaternion>(StringSerializer.ToString(rotation))));
        var matrix = new Matrix4x4 { m00 = 1, m01 = 2, m13 = 3, m32 = 4, m33 = 1 };
        Assert.Equal(matrix, StringSerializer.FromString<Matrix4x4>(StringSerializer.ToString(matrix)));
        // An empty string gives the default value rather than failing.
        Assert.Equal(default(Vector3), StringSerializer.FromString<Vector3>(""));
    }

    class Counter : Singleton<Counter>
    {
        /// <summary>
        /// Static and never reset, so the count of 1 below holds only while this test is the only
        /// one to make a Counter.
        /// </summary>
        public static int Created;
        public int Initialized;
        /// <summary>
        /// Each construction adds one to Created.
        /// </summary>
        Counter() { Created++; }
        public override void Initialize() { Initialized++; }
    }

    class Keeper : PersistentMonoSingleton<Keeper>
    {
    }

    [Fact]
    public void SingletonsAreCreatedOnceAndPersistentOnesSurviveASceneUnload()
    {
        // Both ways of getting the singleton give one instance, built and initialized once.
        Assert.Same(Counter.Instance, Singletons.Get<Counter>());
        Assert.Equal(1, Counter.Created);
        Assert.Equal(1, Counter.Instance.Initialized);

        // The registered builder makes the scene: a holder object with the Keeper on a child.
        SceneManager.RegisterBuilder("CommonSingletons", () =>
        {
            var holder = new GameObject("holder");
            var child = new GameObject("keeper");
            child.transform.SetParent(holder.transform);
            child.AddComponent<Keeper>();
        });
        SceneManager.LoadSceneAsync("CommonSingletons", LoadSceneMode.Additive);
        Play.UntilInTime(() => Game.Find("holder") != null);
        // The instance is the child that carries the component.
        var keeper = Keeper.Instance;
        Assert.Equal("keeper", keeper.name);
        SceneManager.UnloadSceneAsync("CommonSingletons");
        // After the unload has removed the holder, the keeper is still alive and is still the
        // instance.
        Play.UntilInTime(() => Game.Find("holder") == null);
        Assert.True(keeper != null);
        Assert.Same(keeper, Keeper.Instance);
    }

    [Fact]
    public void VersionUIShowsTheVersionAfterThreeTaps()
    {
        // The version data is a JSON text asset under the name version, with a tag, a bundle
        // version and one installed module.
        Resources.Register("version", new TextAsset("{\"LatestTag\":\"v2.1\",\"BundleVersion\":\"21\",\"InstalledModules\":[{\"Name\":\"common\",\"CurrentCommit\":\"abc\"}]}"));
        var go = new GameObject("version");
        // The private fields are filled while the object is inactive; activation then shows v plus
        // Application.version with the panel hidden.
        go.SetActive(false);
        go.AddComponent<Button>();
        var ui = go.AddComponent<VersionUI>();
        var panel = new GameObject("panel", typeof(Button));
        Func<string, Text> text = name => new GameObject(name).AddComponent<Text>();
        Text header = text("header"), modules = text("modules"), packages = text("packages"), version = text("versionText");
        Stage.Set(ui, "versionUiGameObject", panel);
        Stage.Set(ui, "headerText", header);
        Stage.Set(ui, "modulesText", modules);
        Stage.Set(ui, "packagesText", packages);
        Stage.Set(ui, "versionText", version);
        go.SetActive(true);
        Assert.False(panel.activeSelf);
        Assert.Equal("v" + Application.version, version.text);

        Game.Click("version");
        Game.Click("version");
        // A frame passes between the second and third taps, and the taps still add up to three.
        FrameLoop.Step();
        Assert.False(panel.activeSelf);
        Game.Click("version");
        // The third tap opens the panel: the header shows the tag, modules lists each module as
        // name: commit on its own line, and packages is empty since the data has none.
        Assert.True(panel.activeSelf);
        Assert.Contains("tag: v2.1", header.text);
        Assert.Equal("common: abc\n", modules.text);
        Assert.Equal("", packages.text);
    }
}

namespace CommonTestStates
{
    /// <summary>
    /// Shared data type that both logged states bind.
    /// </summary>
    public class Journal : StateSharedData
    {
    }

    public class MenuSettings : StateSettings
    {
        public string Title;
    }

    /// <summary>
    /// Component that carries a MenuSettings for MenuState to bind.
    /// </summary>
    public class MenuSettingsHolder : StateSettingsMonoBehaviour<MenuSettings>
    {
    }

    /// <summary>
    /// Parent state of HomeState and MenuState in the state test.
    /// </summary>
    public class RootState : BaseState
    {
    }

    /// <summary>
    /// Records each lifecycle step as type name and step in the shared Log; OnEntering and
    /// OnExiting yield once, so each spans a frame, while Run ends at once.
    /// </summary>
    public abstract class LoggedState : BaseState
    {
        public static readonly List<string> Log = new List<string>();
        public Journal Journal;

        /// <summary>
        /// Both subclasses bind this field, and the test checks they end up with the same Journal.
        /// </summary>
        protected override void BindSharedData(SharedDataBinder binder) { binder.BindSharedData(ref Journal); }
        public override IEnumerator OnEntering() { Log.Add(GetType().Name + ".OnEntering"); yield return null; }
        public override void OnEntered() { Log.Add(GetType().Name + ".OnEntered"); }
        public override IEnumerator Run() { Log.Add(GetType().Name + ".Run"); yield break; }
        public override IEnumerator OnExiting() { Log.Add(GetType().Name + ".OnExiting"); yield return null; }
        public override void OnExited() { Log.Add(GetType().Name + ".OnExited"); }
    }

    public class HomeState : LoggedState
    {
        /// <summary>
        /// Set to 3 by the UIStateChanger parameter in the state test.
        /// </summary>
        public int Floor;
    }

    public class MenuState : LoggedState
    {
        public MenuSettings Settings;

        /// <summary>
        /// Only MenuState binds settings, taken from the MenuSettingsHolder in the scene.
        /// </summary>
        protected override void BindSettings(SettingsBinder binder) { binder.BindSettings(ref Settings); }
    }
}
