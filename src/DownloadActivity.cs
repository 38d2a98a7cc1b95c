/*
 * Runs the data download through a DownloadActivityController, which is built from the interface
 * and the server flag and updated every frame. When the controller reports the parsed JSONDatas,
 * the activity stores them in LRDApplication.Data and requests the next activity.
 */
using UnityEngine;
using Telletia.Unity.Activity;

public class DownloadActivity : AbstractUserInterfaceActivity<IUserInterfaceDownload>, ILRDActivity 
{
    #region Constantes
    private const string Name = "DownloadActivity";
    #endregion

    #region Attributes
    private DownloadActivityController downloadController;
    private bool bConnectToProductionServer;
    #endregion
    public DownloadActivity(bool bConnectToProductionServer)
    {
        this.bConnectToProductionServer = bConnectToProductionServer;
    }

    protected override string GetSceneName()
    {
        return Name;
    }

    #region States
    #region Method override
    protected override void OnStateRunBegin() 
    {
        base.OnStateRunBegin();

        // A new controller is created on each run begin and subscribed before Start, so an End
        // raised during Start is still handled.
        downloadController = new DownloadActivityController(uiGeneric, bConnectToProductionServer);
        downloadController.End += OnDownloadEnd;
        downloadController.Start();
    }

    protected override void OnStateRunUpdate() 
    {
        base.OnStateRunUpdate();
        downloadController.Update();
    }

    protected override void OnStateRunEnd() 
    {
        base.OnStateRunEnd();

        downloadController.Stop();
        // Dropped here, so OnStateRunUpdate must not run after this point.
        downloadController = null;
    }
    #endregion
    #region Callbacks
    private void OnDownloadEnd(JSONDatas data)
    {
        // Unsubscribing first ensures this handler runs at most once per controller; OnStateRunEnd
        // later calls Stop again on the same controller.
        downloadController.End -= OnDownloadEnd;
        downloadController.Stop();

        LRDApplication.Data = data;

        OnUIResult(ActivityResultCode.GOTO_NEXT);
    }
    #endregion
    #endregion

    public bool HasBack() 
    {
        return false;
    }
}
