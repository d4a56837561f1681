// Stand-in for UnityEngine.WWW: real reads - file:// URLs and plain paths from disk, http(s) URLs
// with HttpClient (GET, or POST when data is given) - done on a worker thread; the code yields
// on it (WWW is a yield instruction). A folder read as a bundle gives an AssetBundle of that folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public partial class WWW : CustomYieldInstruction, IDisposable
    {
        /// <summary>
        /// Requests give up after 30 seconds and then report "Request timeout"; Unity's WWW sets no
        /// time limit of its own.
        /// </summary>
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        readonly string urlValue;
        volatile bool done;
        byte[] data;
        string errorText;
        string localPath;
        AssetBundle bundle;

        public WWW(string url) : this(url, (byte[])null, null) { }
        public WWW(string url, byte[] postData) : this(url, postData, null) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            urlValue = url;
            var requestHeaders = headers != null ? new Dictionary<string, string>(headers) : new Dictionary<string, string>();
            Task.Run(() => Fetch(url, postData, requestHeaders));
        }

        void Fetch(string url, byte[] postData, Dictionary<string, string> requestHeaders)
        {
            try
            {
                if (url == null) throw new ArgumentNullException("url");
                if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                {
                    var req = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, url);
                    if (postData != null)
                    {
                        req.Content = new ByteArrayContent(postData);
                        string ct;
                        req.Content.Headers.TryAddWithoutValidation("Content-Type", requestHeaders.TryGetValue("Content-Type", out ct) ? ct : "application/x-www-form-urlencoded");
                    }
                    foreach (var kv in requestHeaders)
                        if (kv.Key != "Content-Type") req.Headers.TryAddWithoutValidation(kv.Key, kv.Value);
                    using (var resp = http.SendAsync(req).GetAwaiter().GetResult())
                    {
                        data = resp.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                        if (!resp.IsSuccessStatusCode) errorText = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                    }
                }
                else
                {
                    var path = url;
                    if (path.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                    {
                        path = path.Substring(7);
                        // file:///C:/x on Windows, file:///home/x elsewhere
                        if (path.Length > 2 && path[0] == '/' && path[2] == ':') path = path.Substring(1);
                    }
                    path = Uri.UnescapeDataString(path);
                    localPath = path;
                    if (Directory.Exists(path)) data = new byte[0];
                    else if (File.Exists(path)) data = File.ReadAllBytes(path);
                    else errorText = "Couldn't open file " + path;
                }
            }
            catch (Exception e)
            {
                errorText = e is TaskCanceledException ? "Request timeout" : e.InnerException?.Message ?? e.Message;
            }
            finally { done = true; }
        }

        public override bool keepWaiting { get { return !done; } }
        /// <summary>
        /// Gives a fixed 0.5 until the read ends, where Unity's WWW reports how much of the
        /// download has arrived.
        /// </summary>
        public float progress { get { return done ? 1f : 0.5f; } }
        public string error { get { return done ? errorText : null; } }
        public byte[] bytes { get { return done ? (data ?? new byte[0]) : new byte[0]; } }
        public string text
        {
            get
            {
                var b = bytes;
                if (b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF) return Encoding.UTF8.GetString(b, 3, b.Length - 3);
                return Encoding.UTF8.GetString(b);
            }
        }
        /// <summary>
        /// Only stored here; in Unity it sets the priority of the thread that decompresses an asset
        /// bundle.
        /// </summary>
        public ThreadPriority threadPriority { get; set; }
        public AssetBundle assetBundle
        {
            get
            {
                if (!done || errorText != null) return null;
                if (bundle == null) bundle = localPath != null ? AssetBundle.FromPath(localPath) : AssetBundle.FromBytes(bytes);
                return bundle;
            }
        }
        /// <summary>
        /// Does nothing here, so a request still running goes on; Unity's Dispose stops the
        /// download and frees it.
        /// </summary>
        public void Dispose() { }

        public static string EscapeURL(string s) { return EscapeURL(s, Encoding.UTF8); }
        public static string EscapeURL(string s, Encoding e) { return s == null ? null : System.Web.HttpUtility.UrlEncode(s, e); }
        public static string UnEscapeURL(string s, Encoding e) { return s == null ? null : System.Web.HttpUtility.UrlDecode(s, e); }
    }
}
