// Stand-in for the game's HTTP server (status/version check, server list, boards, stat server, /app/* calls)
// on 127.0.0.1:18080. Routing is a table of path -> handler: other files add their paths with Map(...)
// from AddRoutes (a partial method) or at any time before the client asks.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Unicode;
using System.Threading;
using System.Threading.Tasks;

namespace GameServer
{
    /// <summary>What the client sent.</summary>
    public class HttpRequest
    {
        public string Method;
        public string Path;
        public string Host;
        public Dictionary<string, string> Query = new Dictionary<string, string>();
        public WebHeaderCollection Headers = new WebHeaderCollection();
        public byte[] Body = new byte[0];
        public string BodyText { get { return Encoding.UTF8.GetString(Body); } }

        public string Arg(string name, string fallback = null)
        {
            string v;
            return Query.TryGetValue(name, out v) ? v : fallback;
        }
    }

    /// <summary>What the server answers.</summary>
    public class HttpReply
    {
        public int Status = 200;
        public string ContentType = "application/json; charset=utf-8";
        public byte[] Body = new byte[0];

        static readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.Create(UnicodeRanges.All) };

        public static HttpReply Json(object value)
        {
            return new HttpReply { Body = JsonSerializer.SerializeToUtf8Bytes(value, jsonOptions) };
        }

        public static HttpReply Text(string text, int status = 200)
        {
            return new HttpReply { Status = status, ContentType = "text/plain; charset=utf-8", Body = Encoding.UTF8.GetBytes(text) };
        }

        public static HttpReply File(byte[] bytes)
        {
            return new HttpReply { ContentType = "application/octet-stream", Body = bytes };
        }
    }

    public static partial class HttpServer
    {
        public const string Address = "127.0.0.1";
        /// <summary>18080, or GAMESERVER_HTTP_PORT (the tests run the program on a free port).</summary>
        public static int Port = int.TryParse(Environment.GetEnvironmentVariable("GAMESERVER_HTTP_PORT"), out var p) ? p : 18080;

        /// <summary>Exact paths, and prefixes ending in '/' (longest prefix wins).</summary>
        public static readonly Dictionary<string, Func<HttpRequest, HttpReply>> Routes =
            new Dictionary<string, Func<HttpRequest, HttpReply>>(StringComparer.OrdinalIgnoreCase);

        public static void Map(string path, Func<HttpRequest, HttpReply> handler)
        {
            lock (Routes) Routes[path] = handler;
        }

        /// <summary>Filled in other files (the /app/ calls of the login, lobby...).</summary>
        static partial void AddRoutes();

        static HttpListener listener;
        static bool routesAdded;

        public static bool Running { get { return listener != null && listener.IsListening; } }

        public static void Start()
        {
            if (Running) return;
            if (!routesAdded)
            {
                routesAdded = true;
                AddStatusRoutes();
                AddPaymentRoutes();
                AddRoutes();
            }
            listener = new HttpListener();
            listener.Prefixes.Add("http://" + Address + ":" + Port + "/");
            listener.Start();
            Log("listening on http://" + Address + ":" + Port + "/");
            var l = listener;
            new Thread(() => acceptLoop(l)) { IsBackground = true, Name = "GameServer.Http" }.Start();
        }

        public static void Stop()
        {
            var l = listener;
            listener = null;
            if (l == null) return;
            try { l.Stop(); l.Close(); } catch (Exception) { }
            Log("stopped");
        }

        public static void Log(string text)
        {
            Console.WriteLine("[GameServer.Http] " + text);
        }

        static void acceptLoop(HttpListener l)
        {
            while (l.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = l.GetContext(); }
                catch (Exception) { return; }
                Task.Run(() => serve(ctx));
            }
        }

        static Func<HttpRequest, HttpReply> find(string path)
        {
            lock (Routes)
            {
                Func<HttpRequest, HttpReply> h;
                if (Routes.TryGetValue(path, out h)) return h;
                string best = null;
                foreach (var key in Routes.Keys)
                    if (key.EndsWith("/") && path.StartsWith(key, StringComparison.OrdinalIgnoreCase) && (best == null || key.Length > best.Length))
                        best = key;
                return best != null ? Routes[best] : null;
            }
        }

        static void serve(HttpListenerContext ctx)
        {
            var req = new HttpRequest();
            HttpReply reply;
            try
            {
                req.Method = ctx.Request.HttpMethod;
                req.Path = ctx.Request.Url.AbsolutePath;
                req.Host = ctx.Request.Url.Authority;
                req.Headers.Add(ctx.Request.Headers);
                foreach (string key in ctx.Request.QueryString.AllKeys)
                    if (key != null) req.Query[key] = ctx.Request.QueryString[key];
                if (ctx.Request.HasEntityBody)
                {
                    using (var ms = new MemoryStream())
                    {
                        ctx.Request.InputStream.CopyTo(ms);
                        req.Body = ms.ToArray();
                    }
                }
                var handler = find(req.Path);
                reply = handler != null ? handler(req) : HttpReply.Text("not found", 404);
            }
            catch (Exception e)
            {
                reply = HttpReply.Text("server error : " + e.Message, 500);
            }
            try
            {
                write(ctx, reply);
            }
            catch (Exception e)
            {
                Log(req.Method + " " + req.Path + " write failed : " + e.Message);
            }
        }

        /// <summary>A "Range: bytes=N-" request (the client's resumable download) gets the rest of the body.</summary>
        static void write(HttpListenerContext ctx, HttpReply reply)
        {
            var body = reply.Body ?? new byte[0];
            int status = reply.Status;
            long from = 0;
            var range = ctx.Request.Headers["Range"];
            if (status == 200 && range != null && range.StartsWith("bytes="))
            {
                var spec = range.Substring(6).Split('-')[0];
                long.TryParse(spec, out from);
                if (from >= body.Length && body.Length > 0) { status = 416; from = 0; body = new byte[0]; }
                else if (from > 0) status = 206;
            }
            var length = body.Length - from;
            Log(ctx.Request.HttpMethod + " " + ctx.Request.Url.PathAndQuery + " -> " + status + " (" + length + " bytes)");
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = reply.ContentType;
            if (status == 206)
                ctx.Response.AddHeader("Content-Range", "bytes " + from + "-" + (body.Length - 1) + "/" + body.Length);
            ctx.Response.ContentLength64 = length;
            ctx.Response.OutputStream.Write(body, (int)from, (int)length);
            ctx.Response.OutputStream.Close();
        }
    }
}
