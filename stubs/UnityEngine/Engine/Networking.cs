// Stand-in for Unity's UnityWebRequest, DownloadHandler(File) and WWW: real HTTP (System.Net.HttpWebRequest) on a
// background thread; the async operation's isDone is what coroutines poll. Only the members src calls.
using System;
using System.IO;
using System.Net;
using System.Threading;

namespace UnityEngine.Networking
{
    internal static class Http
    {
        /// <summary>Fetches url on a thread of its own (waiting requests must not starve the pool that local servers
        /// answer on), then calls done(body, status code (0: no answer), error).</summary>
        internal static void Fetch(string url, string method, int timeoutSeconds, Action<byte[], long, string> done)
        {
            // Unity has no 2-connections-per-host limit; no kept-alive connection outlives a server that stopped
            ServicePointManager.DefaultConnectionLimit = 64;
            new Thread(() =>
            {
                try
                {
                    var req = (HttpWebRequest)WebRequest.Create(url);
                    req.Method = method;
                    req.KeepAlive = false;
                    if (timeoutSeconds > 0) req.Timeout = req.ReadWriteTimeout = timeoutSeconds * 1000;
                    using (var resp = (HttpWebResponse)req.GetResponse()) done(Read(resp), (long)resp.StatusCode, null);
                }
                catch (WebException e) when (e.Response is HttpWebResponse r)
                {
                    using (r) done(Read(r), (long)r.StatusCode, $"HTTP/1.1 {(int)r.StatusCode} {r.StatusDescription}");
                }
                catch (Exception e)
                {
                    done(null, 0, e is WebException w && w.Status == WebExceptionStatus.Timeout ? "Request timeout" : "Cannot connect to destination host: " + e.Message);
                }
            }) { IsBackground = true }.Start();
        }
        static byte[] Read(WebResponse r)
        {
            var m = new MemoryStream();
            using (var s = r.GetResponseStream()) s.CopyTo(m);
            return m.ToArray();
        }
    }

    public class DownloadHandler
    {
        internal byte[] data;
        internal virtual void Receive(byte[] body, bool ok) => data = body;
    }

    public sealed class DownloadHandlerFile : DownloadHandler
    {
        readonly string path;
        public bool removeFileOnAbort { get; set; }
        public DownloadHandlerFile(string path) { this.path = path; }
        internal override void Receive(byte[] body, bool ok)
        {
            base.Receive(body, ok);
            if (ok) { Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path))); File.WriteAllBytes(path, body); }
            else if (removeFileOnAbort && File.Exists(path)) File.Delete(path);
        }
    }

    public sealed class UnityWebRequestAsyncOperation : AsyncOperation { }

    public sealed class UnityWebRequest : IDisposable
    {
        public const string kHttpVerbGET = "GET";
        readonly string url;
        long code;
        public string method { get; set; } = kHttpVerbGET;
        public int timeout { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public string error { get; private set; }
        public bool isNetworkError => error != null && code == 0;
        public bool isHttpError => code >= 400;

        UnityWebRequest(string url) { this.url = url; }
        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri) { downloadHandler = new DownloadHandler() };

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var op = new UnityWebRequestAsyncOperation();
            Http.Fetch(url, method, timeout, (body, status, err) =>
            {
                code = status; error = err;
                try { downloadHandler?.Receive(body, err == null); }
                catch (Exception e) { error = e.Message; }
                op.done = true;
            });
            return op;
        }
        public void Dispose() { }
    }
}

namespace UnityEngine
{
    /// <summary>Unity's old WWW: a GET that a coroutine can wait on.</summary>
    public sealed class WWW : AsyncOperation
    {
        byte[] body;
        public WWW(string url) => Networking.Http.Fetch(url, "GET", 0, (b, status, err) => { body = b; done = true; });

        /// <summary>A PNG's size is read from its header; anything else gives Unity's 8x8 "unreadable" texture.</summary>
        public Texture2D texture
        {
            get
            {
                bool png = body != null && body.Length > 24 && body[1] == 'P' && body[2] == 'N' && body[3] == 'G';
                int w = png ? body[16] << 24 | body[17] << 16 | body[18] << 8 | body[19] : 8;
                int h = png ? body[20] << 24 | body[21] << 16 | body[22] << 8 | body[23] : 8;
                return new Texture2D(w, h);
            }
        }
    }
}
