// Stand-in for UnityEngine's WWWForm and WWW's POST constructor (Unity engine): the fields sent url-encoded.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine.Networking;

namespace UnityEngine
{
    public partial class WWWForm
    {
        readonly List<string> fields = new List<string>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(Uri.EscapeDataString(fieldName) + "=" + Uri.EscapeDataString(value));
        }

        public byte[] data => Encoding.UTF8.GetBytes(string.Join("&", fields));
    }

    public partial class WWW
    {
        public WWW(string url, WWWForm form) { transfer = new WebTransfer(url, "POST", form.data, "application/x-www-form-urlencoded"); }
    }
}
