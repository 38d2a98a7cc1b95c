/*
 * Downloads a queue of requests one at a time with WWW and writes each one to its Path. Begin
 * takes a List<T> as its parameter and sums the expected sizes. Each update polls the current
 * request; when it finishes, the bytes go to actDownloaded and then to disk, or an error is
 * reported, and the head of the queue is removed before the next request starts. After the last
 * request, actCompleted runs and all state is reset. The list itself is consumed: it is not
 * copied, so the caller's list is emptied as downloads proceed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Linq;

public class DownloadToFileState<T> : ProgressState where T : ADownloadToFileRequest
{
    #region Attributes
    private WWW www;

    private List<T> aRequests;
    private Action actCompleted;
    private Action<string> actError;
    private Action<byte[], string> actDownloaded;

    private bool bResetOnError;

    private int iTotalSize;
    private int iDownloadedSize;
    private int iCurrentSize;
    #endregion
    #region Methods
    public DownloadToFileState(Action actCompleted, Action<byte[], string> actDownloaded, Action<string> actError, Action<float> actProgress = null, bool bResetOnError = false)
        : base(actProgress)
    {
        actBegin = StateDownloadBegin;
        actUpdate = StateDownloadUpdate;
        actEnd = StateDownloadEnd;

        this.actCompleted = actCompleted;
        this.actError = actError;
        this.actDownloaded = actDownloaded;
        this.bResetOnError = bResetOnError;
    }

    #region Properties
    /// <summary>
    /// Combines the sizes of finished files with the share done of the current one. Example: sizes
    /// 100 and 300 give a total of 400; after the first file, with the second at 50%, the result is
    /// (150 + 100) / 400 = 0.625.
    /// </summary>
    public override float Progress
    {
        get
        {
            return iTotalSize == 0 ? 0 : ((float)(iCurrentSize + iDownloadedSize)) / ((float)iTotalSize);
        }
    }
    #endregion

    #region Callbacks
    private void StateDownloadBegin(object param)
    {
        aRequests = (List<T>)param;
        // An empty list gives a total of 0, so Progress stays 0, and Download completes
        // immediately.
        iTotalSize = aRequests.Sum(item => item.Size);
        iDownloadedSize = 0;

        Download();
    }

    private void StateDownloadUpdate()
    {
        if(www != null)
        {
            if(www.isDone)
            {
                if(www.error == null)
                {
                    try
                    {
                        // actDownloaded gets the bytes before the file is written, so a failed
                        // write is reported only after that callback has already run.
                        OnDownloaded(www.bytes, aRequests[0].Path);
                        WriteToFile(aRequests[0].Path, www.bytes);
                    }
                    catch(Exception e)
                    {
                        OnError(e == null ? String.Empty : aRequests[0].Url + "  " + e.Message);
                    }
                }
                else
                {
                    OnError(aRequests[0].Url + "  " + www.error);
                }

                // When bResetOnError has reset the state, aRequests is null, so nothing advances,
                // www is null and updates stop without actCompleted being called. Otherwise a
                // failed file is skipped but still counted as downloaded.
                if(aRequests != null && aRequests.Count > 0)
                {
                    iDownloadedSize += aRequests[0].Size;
                    aRequests.RemoveAt(0);
                    Download();
                }
            }
            else
            {
                // An estimate of bytes received from the expected size, truncated to an int; for
                // example, a size of 300 at progress 0.5 gives 150.
                iCurrentSize = (int)(aRequests[0].Size * www.progress);
            }
        }
    }

    private void StateDownloadEnd()
    {
        Reset();
    }
    #endregion

    /// <summary>
    /// Disposes the request and clears the queue, which is the caller's list, then zeroes every
    /// counter.
    /// </summary>
    private void Reset()
    {
        if(www != null)
        {
            www.Dispose();
            www = null;
        }

        if(aRequests != null)
        {
            aRequests.Clear();
            aRequests = null;
        }

        iDownloadedSize = 0;
        iCurrentSize = 0;
        iTotalSize = 0;
    }

    private void OnCompleted()
    {
        if(actCompleted != null)
        {
            actCompleted();
        }

        Reset();
    }

    private void OnDownloaded(byte[] bytes, string path)
    {
        if(actDownloaded != null)
        {
            actDownloaded(bytes, path);
        }
    }

    private void OnError(string error)
    {
        if(actError != null)
        {
            actError(error);
        }

        if(bResetOnError)
        {
            Reset();
        }
    }

    #region Sub methods
    private void Download()
    {
        // Cleared so that the previous file's partial size is not counted again after it has been
        // added to iDownloadedSize.
        iCurrentSize = 0;

        if(aRequests == null || aRequests.Count == 0)
        {
            OnCompleted();
        }
        else
        {
            // The finished request is disposed before it is replaced by the request for the new
            // head of the queue.
            if(www != null)
            {
                www.Dispose();
            }
            www = new WWW(aRequests[0].Url);
        }
    }

    private void WriteToFile(string filePath, byte[] bytes)
    {
        // An existing file is deleted and rewritten; the folder check only runs when no file
        // exists at the path.
        if(File.Exists(filePath))
        {
            File.Delete(filePath);
        }
        else
        {
            string folder = Path.GetDirectoryName(filePath);

            if(!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
        }

        File.WriteAllBytes(filePath, bytes);
    }
    #endregion
    #endregion
}

/// <summary>
/// Non-generic form for fixed-path requests; unlike the generic constructor, actProgress has no
/// default here.
/// </summary>
public class DownloadToFileState : DownloadToFileState<DownloadToFileRequest>
{
    public DownloadToFileState(Action actCompleted, Action<byte[], string> actDownloaded, Action<string> actError, Action<float> actProgress, bool bResetOnError = false)
        : base(actCompleted, actDownloaded, actError, actProgress, bResetOnError)
    {

    }
}
