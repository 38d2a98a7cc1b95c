// Stand-in for the transfer under UnityEngine's WWW and UnityWebRequest (Unity engine): real HTTP through System.Net.Http, files for file:// and plain paths, done in the background and polled each frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;

namespace UnityEngine.Networking
{
    internal sealed class WebTransfer
    {
        static readonly HttpClient client = new HttpClient();
        readonly CancellationTokenSource cancel = new CancellationTokenSource();
        volatile bool done;
        long received, total;
        internal byte[] bytes = new byte[0];
        internal string error, httpError;
        internal long responseCode;
        internal Dictionary<string, string> headers = new Dictionary<string, string>();

        internal WebTransfer(string url, string method, byte[] body = null, string contentType = null)
        {
            // A local file (file:// or a plain path) is read at once, as a frame-counted run expects.
            if (url.StartsWith("http://") || url.StartsWith("https://")) System.Threading.Tasks.Task.Run(() => Run(url, method, body, contentType));
            else Run(url, method, body, contentType).Wait();
        }

        internal bool isDone { get { return done; } }
        internal float progress { get { return done ? 1f : total > 0 ? (float)Interlocked.Read(ref received) / total : 0f; } }
        internal void Abort() { cancel.Cancel(); }

        async System.Threading.Tasks.Task Run(string url, string method, byte[] body, string contentType)
        {
            try
            {
                if (!url.StartsWith("http://") && !url.StartsWith("https://"))
                {
                    bytes = File.ReadAllBytes(url.StartsWith("file://") ? Uri.UnescapeDataString(url.Substring(7)) : url);
                    responseCode = 200;
                }
                else
                {
                    var request = new HttpRequestMessage(new HttpMethod(method), url);
                    if (body != null)
                    {
                        request.Content = new ByteArrayContent(body);
                        if (contentType != null) request.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(contentType);
                    }
                    using (var response = await client.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, cancel.Token))
                    {
                        responseCode = (long)response.StatusCode;
                        headers = response.Headers.Concat(response.Content.Headers)
                            .ToDictionary(h => h.Key.ToLowerInvariant(), h => string.Join(", ", h.Value));
                        total = response.Content.Headers.ContentLength ?? 0;
                        var stream = await response.Content.ReadAsStreamAsync(cancel.Token);
                        var memory = new MemoryStream();
                        var buffer = new byte[16384];
                        int n;
                        while ((n = await stream.ReadAsync(buffer, 0, buffer.Length, cancel.Token)) > 0)
                        {
                            memory.Write(buffer, 0, n);
                            Interlocked.Add(ref received, n);
                        }
                        bytes = memory.ToArray();
                        if (!response.IsSuccessStatusCode) httpError = responseCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
            done = true;
        }
    }
}
