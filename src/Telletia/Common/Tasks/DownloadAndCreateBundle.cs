/*
 * Downloads an AssetBundle in two phases tied to the task's status. Initializing sends a HEAD
 * request that Update polls for the content length, used as TotalProgress, and for a version hash
 * derived from the ETag or else the Last-Modified header. Starting requests the bundle with that
 * hash or, when none was obtained, with one recorded earlier for the same file name in
 * AssetBundleHashCache. Update then reports progress and emits the bundle, recording its hash on
 * success; disposal aborts any request still held.
 */
namespace Telletia.Common.Tasks
{
    using System;
    using System.IO;
    using UnityEngine;
    using UnityEngine.Networking;

    public class DownloadAndCreateBundle : OutputTask<AssetBundle>
    {
        private string uri = string.Empty;
        private UnityWebRequest request = null;
        private Hash128 bundleHash;

        public DownloadAndCreateBundle(string uri)
        {
            this.uri = uri;
        }

        public override void Update()
        {
            base.Update();

            switch (Status)
            {
                // The HEAD request keeps the task in Initializing across frames, so it holds a
                // group slot until the response arrives.
                case TaskStatus.Initializing:
                    if (request.isDone)
                    {
                        // A failed HEAD request still moves on to Initialized; with no hash,
                        // starting falls back to the cache.
                        if (request.isError)
                        {
                            Memory.DisposeAndSetNull(ref request);
                            Status = TaskStatus.Initialized;
                            return;
                        }

                        string contentLength = request.GetResponseHeader("content-length");
                        long contentLengthResult;
                        if (!string.IsNullOrEmpty(contentLength) && Int64.TryParse(contentLength, out contentLengthResult))
                        {
                            TotalProgress = contentLengthResult;
                        }

                        string etag = request.GetResponseHeader("etag");
                        if (!string.IsNullOrEmpty(etag))
                        {
                            bundleHash = Hashing.GenerateHash128(etag);
                        }

                        // Last-Modified is consulted only when no ETag produced a valid hash.
                        if (!bundleHash.isValid)
                        {
                            string lastModified = request.GetResponseHeader("last-modified");
                            if (!string.IsNullOrEmpty(lastModified))
                            {
                                bundleHash = Hashing.GenerateHash128(lastModified);
                            }
                        }

                        Memory.DisposeAndSetNull(ref request);
                        Status = TaskStatus.Initialized;
                    }
                    break;

                case TaskStatus.Started:
                    // Null when starting found no cached hash and has already reported the error.
                    if (request == null)
                    {
                        break;
                    }

                    DownloadHandlerAssetBundle downloadHandler = (DownloadHandlerAssetBundle)request.downloadHandler;
                    if (request.isDone)
                    {
                        if (request.isError || downloadHandler.assetBundle == null)
                        {
                            Subject.OnError(new Exception(request.isError ? request.error : "Failed creating a bundle from " + uri));
                            Status = TaskStatus.Done;

                            Memory.DisposeAndSetNull(ref request);

                            return;
                        }

                        Subject.OnNext(downloadHandler.assetBundle);
                        Subject.OnCompleted();

                        // Recording the hash under the file name lets a later download of the same
                        // file fall back to it when its HEAD request fails.
                        string filename = GetUriFilename(uri);
                        AssetBundleHashCache.AddEntry(filename, bundleHash);

                        Status = TaskStatus.Done;
                    }
                    else
                    {
                        CurrentProgress = CurrentProgressFromRatio(request.downloadProgress);
                    }
                    break;
            }
        }

        protected override void OnStatusChangedImpl(TaskStatus newStatus)
        {
            base.OnStatusChangedImpl(newStatus);

            switch (newStatus)
            {
                case TaskStatus.Initializing:
                    request = UnityWebRequest.Head(uri);
                    request.Send();
                    break;

                case TaskStatus.Started:
                    var filename = GetUriFilename(uri);
                    if (!bundleHash.isValid)
                    {
                        if (AssetBundleHashCache.HasEntry(filename))
                        {
                            bundleHash = AssetBundleHashCache.GetEntry(filename);
                            // With a hash, GetAssetBundle can serve a matching bundle from Unity's
                            // cache; a CRC of 0 skips the CRC check.
                            request = UnityWebRequest.GetAssetBundle("file://" + filename, bundleHash, 0);
                            request.Send();
                        }
                        else
                        {
                            Subject.OnError(new Exception("Failed downloading " + uri + ": server unreachable and not stored in cache"));
                            Status = TaskStatus.Done;
                        }
                    }
                    else
                    {
                        request = UnityWebRequest.GetAssetBundle(uri, bundleHash, 0);
                        request.Send();
                    }
                    break;

                // Also reached after Done, once the group disposes the task, which is where the
                // request from a successful download is released.
                case TaskStatus.Disposed:
                    if (request != null)
                    {
                        request.Abort();
                    }
                    Memory.DisposeAndSetNull(ref request);
                    break;
            }
        }

        private static string GetUriFilename(string uri)
        {
            // new Uri throws on relative strings, so uri must be absolute; an absolute path of
            // /bundles/ui.unity3d yields ui.unity3d.
            var uriInstance = new Uri(uri);
            return Path.GetFileName(uriInstance.AbsolutePath);
        }
    }
}
