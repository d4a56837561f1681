// Stand-in for the game's HTTP status server: the version check that Loader.AppManager asks for
// (/app/status?os=..&bundle_ver=..&app_ver=..&compatible_ver=..&_=nonce), the boards, the hot-update packs,
// and the stat server (/app/device, /app/event).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace GameServer
{
    public static partial class HttpServer
    {
        /// <summary>The resource version the server holds (env GAMESERVER_VERSION). A client below it gets the packs of
        /// Packs/&lt;version&gt;/ (code 2); a client at it gets code 0.</summary>
        public static string Version = Environment.GetEnvironmentVariable("GAMESERVER_VERSION") ?? "1.0";
        /// <summary>A forced status code above 2 (env GAMESERVER_STATUS_CODE, e.g. 3 for maintenance) and its message
        /// (env GAMESERVER_STATUS_MSG, which any other status answer carries too: the update's message).</summary>
        public static int ForcedCode = int.TryParse(Environment.GetEnvironmentVariable("GAMESERVER_STATUS_CODE"), out var c) ? c : 0;
        public static string ForcedMessage = Environment.GetEnvironmentVariable("GAMESERVER_STATUS_MSG") ?? "服务器维护中，请稍后再试";
        /// <summary>Where the pack folders are (Packs/&lt;version&gt;/ next to the assembly).</summary>
        public static string PackRoot = Path.Combine(AppContext.BaseDirectory, "Packs");

        public const int LobbyPort = 18090;

        static void AddStatusRoutes()
        {
            Map("/app/status", status);
            Map("/board/board.php", boards);
            Map("/update/", pack);
            Map("/app/device", statDevice);
            Map("/app/event", statEvent);
        }

        static int[] parseVersion(string v)
        {
            var r = new int[3];
            var s = (v ?? "").Split('.');
            for (int i = 0; i < r.Length && i < s.Length; i++) int.TryParse(s[i], out r[i]);
            return r;
        }

        static int compareVersion(string a, string b)
        {
            var x = parseVersion(a);
            var y = parseVersion(b);
            for (int i = 0; i < 3; i++)
                if (x[i] != y[i]) return x[i].CompareTo(y[i]);
            return 0;
        }

        public static object[] ServerList()
        {
            return new object[] {
                new { id = 1, sid = "1", name = "本地服务器", status = "1", msg = "", othersid = "", address = Address, port = LobbyPort, tag = "new" },
                new { id = 2, sid = "2", name = "本地二服", status = "1", msg = "", othersid = "", address = Address, port = LobbyPort, tag = "hot" },
            };
        }

        static object[] boardList()
        {
            return new object[] {
                new { id = 1, name = "notice", type = 1, title = "公告", description = "欢迎来到本地服务器", tag = "" },
            };
        }

        static HttpReply status(HttpRequest req)
        {
            var appVer = req.Arg("app_ver", "0");
            int code = 0;
            string msg = Environment.GetEnvironmentVariable("GAMESERVER_STATUS_MSG") ?? "";
            var packs = new List<object>();
            if (ForcedCode > 2)
            {
                code = ForcedCode;
                msg = ForcedMessage;
            }
            else if (compareVersion(appVer, Version) < 0)
            {
                // with no GAMESERVER_STATUS_MSG the Start scene shows the download progress without its update panel
                code = 2;
                var zip = packZip(Version);
                if (zip != null) packs.Add(new { name = "pack_" + Version + ".zip", size = zip.Length, download_dir = Version });
            }
            return HttpReply.Json(new
            {
                code,
                msg,
                ver = code == 2 ? Version : appVer,
                bundle_size = 0,
                download_url = "http://" + req.Host + "/update",
                packs,
                servers = ServerList(),
                products = new object[] {
                    new { id = 1, product_id = 1001, product_name = "60钻石", diamond_num = 60, diamond_num_symbol = "+", diamond_num_1 = 0, money_type = "CNY", money_num = 6, flag = "" },
                    new { id = 2, product_id = 1002, product_name = "300钻石", diamond_num = 300, diamond_num_symbol = "+", diamond_num_1 = 30, money_type = "CNY", money_num = 30, flag = "hot" },
                    new { id = 3, product_id = 1003, product_name = "980钻石", diamond_num = 980, diamond_num_symbol = "+", diamond_num_1 = 98, money_type = "CNY", money_num = 98, flag = "1" },
                    new { id = 4, product_id = 1004, product_name = "1280钻石", diamond_num = 1280, diamond_num_symbol = "+", diamond_num_1 = 128, money_type = "CNY", money_num = 128, flag = "" },
                    new { id = 5, product_id = 1005, product_name = "1980钻石", diamond_num = 1980, diamond_num_symbol = "+", diamond_num_1 = 198, money_type = "CNY", money_num = 198, flag = "" },
                    new { id = 6, product_id = 1006, product_name = "3280钻石", diamond_num = 3280, diamond_num_symbol = "+", diamond_num_1 = 328, money_type = "CNY", money_num = 328, flag = "" },
                    new { id = 7, product_id = 1007, product_name = "4880钻石", diamond_num = 4880, diamond_num_symbol = "+", diamond_num_1 = 488, money_type = "CNY", money_num = 488, flag = "" },
                    new { id = 8, product_id = 1008, product_name = "6480钻石", diamond_num = 6480, diamond_num_symbol = "+", diamond_num_1 = 648, money_type = "CNY", money_num = 648, flag = "" },
                },
                online_configs = new object[] {
                    new { name = "main", group = "stat", value = "true" },
                    new { name = "newbie", group = "stat", value = "true" },
                    new { name = "performance", group = "stat", value = "false" },
                    new { name = "quick_login", group = "lobby", value = "false" },
                    new { name = "pay", group = "lobby", value = "true" },
                    // env GAMESERVER_ACTIVATION=1: a new character needs an activation code first
                    new { name = "activation_code", group = "activation", value = Environment.GetEnvironmentVariable("GAMESERVER_ACTIVATION") == "1" ? "true" : "false" },
                    new { name = "isopen", group = "webview", value = "true" },
                },
                boards = boardList(),
            });
        }

        static HttpReply boards(HttpRequest req)
        {
            return HttpReply.Json(new { code = 0, boards = boardList() });
        }

        static readonly Dictionary<string, byte[]> zips = new Dictionary<string, byte[]>();

        /// <summary>Zips Packs/&lt;version&gt;/ once; null when the folder is missing.</summary>
        static byte[] packZip(string version)
        {
            lock (zips)
            {
                byte[] bytes;
                if (zips.TryGetValue(version, out bytes)) return bytes;
                var dir = Path.Combine(PackRoot, version);
                if (!Directory.Exists(dir)) return null;
                using (var ms = new MemoryStream())
                {
                    using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
                    {
                        foreach (var file in Directory.GetFiles(dir, "*", SearchOption.AllDirectories))
                        {
                            var name = Path.GetRelativePath(dir, file).Replace('\\', '/');
                            using (var entry = zip.CreateEntry(name).Open())
                            using (var src = File.OpenRead(file))
                                src.CopyTo(entry);
                        }
                    }
                    bytes = ms.ToArray();
                }
                zips[version] = bytes;
                return bytes;
            }
        }

        /// <summary>/update/&lt;version&gt;/pack_&lt;version&gt;.zip</summary>
        static HttpReply pack(HttpRequest req)
        {
            var parts = req.Path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 3 && parts[2] == "pack_" + parts[1] + ".zip")
            {
                var zip = packZip(parts[1]);
                if (zip != null) return HttpReply.File(zip);
            }
            return HttpReply.Text("no such pack", 404);
        }

        static HttpReply statDevice(HttpRequest req)
        {
            Log("device opened : " + req.BodyText);
            return HttpReply.Json(new { code = 0 });
        }

        static HttpReply statEvent(HttpRequest req)
        {
            Log("stat event " + req.Arg("event") + " : " + req.Arg("args"));
            return HttpReply.Json(new { code = 0 });
        }
    }
}
