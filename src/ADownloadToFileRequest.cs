/*
 * Abstract description of one download: source URL, destination file path and expected size.
 */
#region Using
#endregion

public abstract class ADownloadToFileRequest
{
    public abstract string Url
    {
        get;
    }

    public abstract string Path
    {
        get;
    }

    public abstract int Size
    {
        get;
    }
}
