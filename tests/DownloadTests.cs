// Download, the first screen: the content JSON and its files fetched from the content server stand-in into local
// storage, then Language; a file missing on the server shows the error until a retry finds it.
using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

public class DownloadTests
{
    /// <summary>
    /// Relative paths of the content files. Each one is expected under files on the server and
    /// under web in local storage, and the first test compares each pair byte for byte.
    /// </summary>
    static readonly string[] Files =
    {
        "images/spot1.png", "images/spot2.png", "audio/spot1_fr.wav", "audio/spot1_en.wav", "audio/spot1_bzh.wav", "audio/spot2_fr.wav"
    };

    /// <summary>
    /// An empty path gives the web folder itself, which BootClean deletes.
    /// </summary>
    static string Local(string file) { return Path.Combine(Application.persistentDataPath, "web", file); }

    /// <summary>
    /// Resets to a first launch. It removes any earlier download and clears LRDApplication.Data,
    /// which the tests treat as the sign that the download is complete, and then boots.
    /// </summary>
    static void BootClean()
    {
        if (Directory.Exists(Local(""))) Directory.Delete(Local(""), true);
        LRDApplication.Data = null;
        Game.Boot();
    }

    [Fact]
    public void StartDownloadsTheContentAndEveryListedFileThenGoesToLanguage()
    {
        BootClean();
        Play.UntilInTime(() => Game.Find("UIDownload") != null);
        var text = Stage.Get<TextMeshProUGUI>(Game.Find("UIDownload").GetComponent<UIDownload>(), "textProgress");

        // Once Data is set, progress must read exactly 100% and the spots must be 1 and 2.
        Play.UntilInTime(() => LRDApplication.Data != null);
        Assert.Equal("100%", text.text);
        Assert.Equal(new[] { 1, 2 }, LRDApplication.Data.Spots.Select(s => s.Id));
        Assert.All(Files, f => Assert.Equal(File.ReadAllBytes(Path.Combine(ContentServer.Folder, "files", f)), File.ReadAllBytes(Local(f))));

        Play.UntilInTime(() => Game.Find("UILanguage") != null);
        // Reaching Language also removes the Download UI.
        Assert.Null(Game.Find("UIDownload"));
    }

    [Fact]
    public void AMissingFileShowsTheErrorAndRetryCompletesOnceItIsBack()
    {
        // The test works on a copy of the whole server folder under a unique temp name, so
        // deleting a file does not touch ContentServer.Folder for other tests.
        var server = Path.Combine(Path.GetTempPath(), "content-server-" + Guid.NewGuid());
        foreach (var file in Directory.GetFiles(ContentServer.Folder, "*", SearchOption.AllDirectories))
        {
            var copy = Path.Combine(server, Path.GetRelativePath(ContentServer.Folder, file));
            Directory.CreateDirectory(Path.GetDirectoryName(copy));
            File.Copy(file, copy);
        }
        var missing = Path.Combine(server, "files", "audio", "spot1_en.wav");
        // The bytes are kept so the file can be put back before the retry and compared with the
        // downloaded copy at the end.
        var kept = File.ReadAllBytes(missing);
        File.Delete(missing);

        // The test waits for the Error: Download: line on the console, so Console.Out is captured.
        // The finally block restores it and deletes the copied server even when an assertion
        // fails.
        var console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try
        {
            BootClean();
            ContentServer.Use(server);
            Play.UntilInTime(() => log.ToString().Contains("Error: Download:"));
            var ui = Game.Find("UIDownload").GetComponent<UIDownload>();
            var text = Stage.Get<TextMeshProUGUI>(ui, "textProgress");
            // The error text names the missing file.
            Assert.Contains("spot1_en.wav", text.text);
            // Thirty more frames pass with Data still null and the UI idle, so after the error
            // nothing completes or retries by itself.
            Game.Frames(30);
            Assert.Null(LRDApplication.Data);
            Assert.True(ui.IsCurrentState("stateIdle"));

            File.WriteAllBytes(missing, kept);
            Game.Click("buttonRetry");
            // One frame after Retry the UI is already in stateProgress and shows a percentage.
            Game.Frames(1);
            Assert.True(ui.IsCurrentState("stateProgress"));
            Assert.EndsWith("%", text.text);
            Play.UntilInTime(() => Game.Find("UILanguage") != null);
            // The restored file is fetched again with the bytes that were kept.
            Assert.Equal(kept, File.ReadAllBytes(Local("audio/spot1_en.wav")));
        }
        finally
        {
            Console.SetOut(console);
            Directory.Delete(server, true);
        }
    }
}
