/*
 * Downloads the content in three steps driven by a StateGraph: the JSON, then every spot's media
 * files, then its audio clips. Each step's success callback starts the next step, and the progress
 * of each step fills one third of the bar. Any error moves to the error state, which shows the
 * message and waits for a retry that restarts from the JSON. The owner calls Start, then Update
 * each frame, and Stop when leaving; End hands over the parsed data.
 */
using System;
using System.IO;
using System.Linq;
using Telletia.Unity.Common;
using UnityEngine;

public class DownloadActivityController
{
    #region Constantes
    private const string LocalFolder = "web";
    #endregion

    #region Settings
    // Addresses of the content JSON: settings that the host sets, none is written here.
    public static string ProductionServerUrl;
    public static string TestServerUrl;
    #endregion

    #region Attributes
    private IUserInterfaceDownload ui;
    private string url;
    private JSONDatas data;

    private StateGraph graph = new StateGraph();
    private DownloadState stateJson;
    private DownloadToFileState stateMedias;
    private DownloadToDelegatedFileState stateAudios;
    private DownloadErrorState stateError;
    #endregion

    public event Action<JSONDatas> End;

    #region Methods
    public DownloadActivityController(IUserInterfaceDownload ui, bool connectToProductionServer)
    {
        this.ui = ui;
        // The address is read once, in the constructor, so later changes to the settings do not
        // reach this controller.
        url = connectToProductionServer ? ProductionServerUrl : TestServerUrl;

        // The step numbers 0, 1 and 2 place each state's progress in its third of the bar.
        stateJson = new DownloadState(OnJsonDownloaded, OnError, progress => OnProgress(0, progress));
        stateMedias = new DownloadToFileState(OnMediasDownloaded, null, OnError, progress => OnProgress(1, progress));
        stateAudios = new DownloadToDelegatedFileState(OnAudiosDownloaded, null, OnError, progress => OnProgress(2, progress));
        stateError = new DownloadErrorState(StateErrorBegin, null, StateErrorEnd);
    }

    public void Start()
    {
        graph.ChangeState(stateJson, url);
    }

    public void Update()
    {
        graph.Update();
    }

    public void Stop()
    {
        graph.StopState();
    }

    #region Callbacks
    private void OnProgress(int step, float progress)
    {
        // For example step 1 at half progress gives (1 + 0.5) / 3 = 0.5.
        ui.SetProgress((step + progress) / 3f);
    }

    private void OnJsonDownloaded(byte[] bytes)
    {
        data = new JSONDatas(bytes);

        // One request per media of every spot, in spot order, from the resolved server address to
        // the same relative path under the local folder.
        graph.ChangeState(stateMedias, data.Spots.SelectMany(spot => spot.Medias).Select(media =>
            new DownloadToFileRequest(GetServerUrl(media.Path), GetLocalPath(media.Path), 1)).ToList());
    }

    private void OnMediasDownloaded()
    {
        // Empty or null clip names are skipped; the local path is passed as a function, so it is
        // computed on the request's side.
        graph.ChangeState(stateAudios, data.Spots.SelectMany(spot => spot.AudioClips).Where(clip => !string.IsNullOrEmpty(clip)).Select(clip =>
            new DownloadToDelegatedFileRequest(GetServerUrl(clip), () => GetLocalPath(clip), 1)).ToList());
    }

    private void OnAudiosDownloaded()
    {
        // The graph is stopped and the bar set full before End is raised.
        graph.StopState();
        ui.SetProgress(1);

        if(End != null)
        {
            End(data);
        }
    }

    private void OnError(string error)
    {
        graph.ChangeState(stateError, error);
    }

    private void StateErrorBegin(object error)
    {
        Debug.LogError("Download: " + error);
        ui.ShowError((string)error);
        // The retry handler lives only while the error state does: it is added on begin and
        // removed on end, so handlers do not stack up across errors.
        ui.RetryWanted += OnRetryWanted;
    }

    private void StateErrorEnd()
    {
        ui.RetryWanted -= OnRetryWanted;
        ui.HideError();
    }

    private void OnRetryWanted()
    {
        // A retry starts the whole download again from the JSON.
        Start();
    }
    #endregion

    // The JSON's baseUrl may be relative to the JSON's own address.
    private string GetServerUrl(string path)
    {
        // The JSON's server address plus the path resolves against the JSON's own address: a
        // relative base lands beside the JSON, and an absolute one replaces it.
        return new Uri(new Uri(url), data.ServerUrl + path).AbsoluteUri;
    }

    private static string GetLocalPath(string path)
    {
        // For example "img/a.jpg" becomes persistentDataPath/web/img/a.jpg.
        return Path.Combine(Application.persistentDataPath, LocalFolder, path);
    }
    #endregion
}
