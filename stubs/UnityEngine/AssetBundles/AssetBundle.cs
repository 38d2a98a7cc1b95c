// Stand-in for UnityEngine's AssetBundle and AssetBundleRequest (Unity engine). The stand-in's own format: a zip whose entries are the named assets; .png/.jpg give a Texture2D, .prefab a GameObject named after the entry (kept under an inactive holder), anything else a TextAsset.
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
    public partial class AssetBundle : Object
    {
        readonly byte[] data;

        internal AssetBundle(byte[] data) { this.data = data; }

        public AssetBundleRequest LoadAllAssetsAsync<T>() where T : Object
        {
            // Each call builds fresh objects from the zip, whereas Unity hands back the same
            // loaded asset objects on repeated loads.
            var request = new AssetBundleRequest { assets = LoadAll().OfType<T>().ToArray<Object>() };
            FrameLoop.NextFrame(request.Complete);
            return request;
        }

        /// <summary>
        /// Does nothing here; Unity frees the bundle and, given true, also destroys the assets
        /// loaded from it.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) { }

        IEnumerable<Object> LoadAll()
        {
            GameObject holder = null;
            using (var zip = new ZipArchive(new MemoryStream(data)))
                foreach (var entry in zip.Entries)
                {
                    var content = new MemoryStream();
                    using (var stream = entry.Open()) stream.CopyTo(content);
                    string name = Path.GetFileNameWithoutExtension(entry.Name);
                    switch (Path.GetExtension(entry.Name).ToLowerInvariant())
                    {
                        case ".png":
                        case ".jpg":
                            var texture = new Texture2D(2, 2) { name = name };
                            texture.LoadImage(content.ToArray());
                            yield return texture;
                            break;
                        case ".prefab":
                            if (holder == null)
                            {
                                holder = new GameObject("AssetBundle");
                                holder.SetActive(false);
                                DontDestroyOnLoad(holder);
                            }
                            var prefab = new GameObject(name);
                            prefab.transform.SetParent(holder.transform, false);
                            yield return prefab;
                            break;
                        default:
                            yield return new TextAsset(System.Text.Encoding.UTF8.GetString(content.ToArray())) { name = name };
                            break;
                    }
                }
        }
    }

    public partial class AssetBundleRequest : AsyncOperation
    {
        internal Object[] assets;
        public Object asset { get { return assets.FirstOrDefault(); } }
        public Object[] allAssets { get { return assets; } }
    }
}
