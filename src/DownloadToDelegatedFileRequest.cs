/*
 * Download request whose URL and size are fixed at construction, while its target path is computed
 * by calling funcPath each time Path is read.
 */
#region Using
using System;
#endregion

public class DownloadToDelegatedFileRequest : ADownloadToFileRequest
{
    #region Attributes
    private string strUrl;
    private Func<string> funcPath;
    private int iSize;
    #endregion

    #region Methods
    public DownloadToDelegatedFileRequest(string strUrl, Func<string> funcPath, int iSize)
    {
        this.strUrl = strUrl;
        this.funcPath = funcPath;
        this.iSize = iSize;
    }

    #region Properties
    public override string Url
    {
        get
        {
            return strUrl;
        }
    }

    /// <summary>
    /// DownloadToFileState reads Path twice for each finished file, once for actDownloaded and once
    /// to write, so funcPath runs twice per file.
    /// </summary>
    public override string Path
    {
        get
        {
            return funcPath();
        }
    }

    public override int Size
    {
        get
        {
            return iSize;
        }
    }
    #endregion
    #endregion
}
