/*
 * Download request holding a fixed URL, destination path and expected size, all given at
 * construction.
 */
#region Using
#endregion

public class DownloadToFileRequest : ADownloadToFileRequest
{
    #region Attributes
    private string strUrl;
    private string strPath;
    private int iSize;
    #endregion

    #region Methods
    public DownloadToFileRequest(string strUrl, string strPath, int iSize)
    {
        this.strUrl = strUrl;
        this.strPath = strPath;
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

    public override string Path
    {
        get
        {
            return strPath;
        }
    }

    /// <summary>
    /// DownloadToFileState uses this size to weight the file's share of overall progress.
    /// </summary>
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
