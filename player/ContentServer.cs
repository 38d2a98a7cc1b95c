// The content server stand-in: the sample content folder (stubs/ContentServer, copied beside the player) read by
// file:// addresses, which the player sets as the download's production and test addresses.
using System;
using System.IO;

public static class ContentServer
{
    public static readonly string Folder = Path.Combine(AppContext.BaseDirectory, "ContentServer");

    public static void Use(string folder)
    {
        DownloadActivityController.ProductionServerUrl = DownloadActivityController.TestServerUrl =
            new Uri(Path.Combine(folder, "content.json")).AbsoluteUri;
    }
}
