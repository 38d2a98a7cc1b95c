// Stand-in for UnityEngine.Networking's UnityWebRequest and download handlers (Unity engine); asset bundles are kept in a cache by file name and hash.
using System;
using System.IO;

namespace UnityEngine.Networking
{
    public partial class UnityWebRequest : IDisposable
    {
        readonly string url, method;
        WebTransfer transfer;
        public DownloadHandler downloadHandler;

        public UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
        }

        public static UnityWebRequest Head(string uri) { return new UnityWebRequest(uri, "HEAD"); }

        /// <summary>
        /// The crc argument is ignored here; Unity compares a nonzero crc with the downloaded
        /// bundle's checksum and does not load the bundle when they differ.
        /// </summary>
        public static UnityWebRequest GetAssetBundle(string uri, Hash128 hash, uint crc)
        {
            string name = uri.Split('?')[0];
            name = name.Substring(name.LastIndexOf('/') + 1);
            return new UnityWebRequest(uri, "GET")
            {
                downloadHandler = new DownloadHandlerAssetBundle { cacheFile = Path.Combine(Application.temporaryCachePath, "UnityCache", name, hash.ToString()) }
            };
        }

        public void Send()
        {
            var bundleHandler = downloadHandler as DownloadHandlerAssetBundle;
            transfer = new WebTransfer(bundleHandler != null && File.Exists(bundleHandler.cacheFile) ? bundleHandler.cacheFile : url, method);
            if (downloadHandler != null) downloadHandler.transfer = transfer;
        }

        public bool isDone { get { return transfer != null && transfer.isDone; } }
        public bool isError { get { return error != null; } }
        public string error { get { return isDone ? transfer.error : null; } }
        public float downloadProgress { get { return transfer == null ? 0f : transfer.progress; } }

        public string GetResponseHeader(string name)
        {
            string value;
            return isDone && transfer.headers.TryGetValue(name.ToLowerInvariant(), out value) ? value : null;
        }

        public void Abort() { if (transfer != null) transfer.Abort(); }
        /// <summary>
        /// Dispose does nothing here, unlike Unity, where it releases the request's resources.
        /// </summary>
        public void Dispose() { }
    }

    public partial class DownloadHandler
    {
        internal WebTransfer transfer;
    }

    public partial class DownloadHandlerAssetBundle : DownloadHandler
    {
        internal string cacheFile;
        AssetBundle bundle;

        public AssetBundle assetBundle
        {
            get
            {
                if (bundle == null && transfer != null && transfer.isDone && transfer.error == null && transfer.httpError == null)
                {
                    if (!File.Exists(cacheFile))
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(cacheFile));
                        File.WriteAllBytes(cacheFile, transfer.bytes);
                    }
                    bundle = new AssetBundle(transfer.bytes);
                }
                return bundle;
            }
        }
    }
}
