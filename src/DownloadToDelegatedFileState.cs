/*
 * Specializes the generic file download state to delegated-path requests, passing every
 * constructor argument straight to its base.
 */
using System;

public class DownloadToDelegatedFileState : DownloadToFileState<DownloadToDelegatedFileRequest>
{
    public DownloadToDelegatedFileState(Action actCompleted, Action<byte[], string> actDownloaded, Action<string> actError, Action<float> actProgress = null, bool bResetOnError = false)
        : base(actCompleted, actDownloaded, actError, actProgress, bResetOnError)
    {

    }
}
