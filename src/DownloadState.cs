using System;
using UnityEngine;

public class DownloadState : ProgressState
{
    #region Attributes
    private WWW www;

    private Action<byte[]> actDownloaded;
    private Action<string> actError;
    #endregion
    #region Methods
    public DownloadState(Action<byte[]> actDownloaded, Action<string> actError, Action<float> actProgress)
        : base(actProgress)
    {
        actBegin = StateDownloadBegin;
        actUpdate = StateDownloadUpdate;
        actEnd = StateDownloadEnd;

        this.actDownloaded = actDownloaded;
        this.actError = actError;
    }
    #region Properties
    public override float Progress
    {
        get
        {
            return www == null ? 0 : www.progress;
        }
    }
    #endregion
    #region Callbacks
    private void StateDownloadBegin(object param)
    {
        string url = (string)param;

        // A null or empty URL reports an error and creates no request, so Progress stays 0 and
        // updates do nothing.
        if(url == null || url.Length == 0)
        {
            actError("Can't download null URL...");
        }
        else
        {
            www = new WWW(url);
        }
    }

    private void StateDownloadUpdate()
    {
        if(www != null && www.isDone)
        {
            if(www.error == null)
            {
                actDownloaded(www.bytes);

                // www is checked again after the callback, because StateDownloadEnd sets it to
                // null if the callback ends this state.
                if(www != null)
                {
                    www.Dispose();
                    www = null;
                }
            }
            else
            {
                // The failed request is kept, so it stays done with an error, and actError is
                // called again on every update until the state ends.
                if(actError != null)
                {
                    actError(www.error);
                }
            }
        }
    }

    private void StateDownloadEnd()
    {
        if(www != null)
        {
            www.Dispose();
            www = null;
        }
    }
    #endregion
    #endregion
}
