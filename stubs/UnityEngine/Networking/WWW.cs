// Stand-in for UnityEngine's WWW (Unity engine): a GET of an http, file:// or plain-path address.
using System;
using UnityEngine.Networking;

namespace UnityEngine
{
    public partial class WWW : IDisposable
    {
        readonly WebTransfer transfer;
        AssetBundle bundle;

        public WWW(string url) { transfer = new WebTransfer(url, "GET"); }

        public bool isDone { get { return transfer.isDone; } }
        public float progress { get { return transfer.progress; } }
        public string error { get { return transfer.isDone ? transfer.error ?? transfer.httpError : null; } }
        public byte[] bytes { get { return transfer.isDone ? transfer.bytes : new byte[0]; } }

        public Texture2D texture
        {
            get
            {
                var texture = new Texture2D(2, 2);
                texture.LoadImage(bytes);
                return texture;
            }
        }

        public AssetBundle assetBundle { get { return bundle ?? (bundle = error == null && isDone ? new AssetBundle(bytes) : null); } }

        public void Dispose() { transfer.Abort(); }
    }
}
