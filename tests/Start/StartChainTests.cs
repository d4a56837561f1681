/*
 * Each test builds a PlayerRun, a temp folder with StreamingAssets copied and config.xml pointed
 * at a free port, then seeds PlayerPrefs.json, environment variables or config and starts the
 * Player in its own process. A callback reads each printed line and may answer with commands typed
 * on standard input, such as "quit", "show", "touch" or "wait". The run returns stdout and stderr
 * merged. AssertInOrder then checks that expected fragments appear in sequence, and the data
 * folder is inspected afterwards. One test instead calls Loader.HttpUtility.Download in this
 * process against a one-shot TCP server.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;
using static Tests.Start.LogAssert;

namespace Tests.Start
{
    /// <summary>
    /// The start chain as the start command runs it: Loader → Start → Login, with the update check against the
    /// stand-in HTTP server.
    /// </summary>
    [Collection("Start runs")]
    public class StartChainTests
    {
        [Fact]
        public void FirstStart_PlaysTheIntro_ChecksForUpdates_AndLoadsLogin()
        {
            using (var run = new PlayerRun())
            {
                // RunToLogin answers "quit" as soon as a line starts with "[Player] scene Login",
                // so the log ends shortly after the Login scene loads.
                var log = run.RunToLogin();
                AssertInOrder(log, "[Player] scene Loader", "SceneManager go to scene : Start success", "[Player] scene Start",
                    "Moive Start", "Movie OVER", "/app/status?os=pc", "app status code : 0", "check update complete",
                    "SceneManager go to scene : Login", "[Player] scene Login", "for SSJJ.Login.LoginScene");
                // A first start leaves a PlayCG key in PlayerPrefs.json, and the later tests seed
                // {"PlayCG":1} to skip the intro.
                Assert.Contains("\"PlayCG\"", File.ReadAllText(Path.Combine(run.Data, "PlayerPrefs.json")));
            }
        }

        [Fact]
        public void StartWithPlayCG_SkipsTheIntro()
        {
            using (var run = new PlayerRun())
            {
                run.PlayerPrefs("{\"PlayCG\":1}");
                var log = run.RunToLogin();
                AssertInOrder(log, "[Player] scene Start", "app status code : 0", "[Player] scene Login");
                // "Moive Start" is matched exactly as the program prints it, so correcting the
                // spelling here would make this check pass vacuously.
                Assert.DoesNotContain("Moive Start", log);
            }
        }

        [Fact]
        public void ServerDown_ShowsTheError_AndATouchRetries()
        {
            using (var run = new PlayerRun())
            {
                run.PlayerPrefs("{\"PlayCG\":1}");
                int checks = 0;
                // The first "check update complete" gets two commands in one answer, since
                // WriteLine sends "show\ntouch" as two lines. The second gets "quit", so the log
                // holds exactly two update checks.
                var log = run.Run(line => line == "check update complete" ? (++checks == 1 ? "show\ntouch" : "quit") : null, 40, "--no-server");
                AssertInOrder(log, "[Player] scene Start", "failed : 3", "check update complete", "ErrorText text=\"连接服务器失败，请点击屏幕重试\"",
                    "touched", "failed : 3", "check update complete");
                Assert.DoesNotContain("[Player] scene Login", log);
            }
        }

        [Fact]
        public void HotUpdate_UnpacksThePackIntoPersistentData_AndRewritesConfig()
        {
            using (var run = new PlayerRun())
            {
                run.PlayerPrefs("{\"PlayCG\":1}");
                run.Env["GAMESERVER_VERSION"] = "1.0.1";
                var log = run.RunToLogin();
                AssertInOrder(log, "app status code : 2, ver : 1.0.1", "/update/1.0.1/pack_1.0.1.zip", "persistent config path", "[Player] scene Login");
                Assert.True(File.Exists(Path.Combine(run.Data, "special_devices.json")));
                // The pack must be gone after unpacking while its files, such as
                // special_devices.json, stay in the data folder.
                Assert.False(File.Exists(Path.Combine(run.Data, "UpdateFiles", "pack_1.0.1.zip")));
                Assert.Contains("<version>1.0.1</version>", File.ReadAllText(Path.Combine(run.Data, "config.xml")));
            }
        }

        [Fact]
        public void ResumedPackDownload_AnsweredWith200_KeepsOnlyTheNewBody()
        {
            // A server without range support answers the resume of a partly downloaded pack with the whole body (200).
            var listener = new TcpListener(IPAddress.Loopback, 0);
            // Port 0 lets the OS pick a free loopback port, read back on the next line.
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            byte[] body = Encoding.ASCII.GetBytes("the whole pack");
            var server = new Thread(() =>
            {
                using (var client = listener.AcceptTcpClient())
                {
                    var stream = client.GetStream();
                    var request = new StringBuilder();
                    var b = new byte[1];
                    // The request is read a byte at a time up to the blank line ending the
                    // headers. Any Range header is ignored and the whole body is sent with 200.
                    while (!request.ToString().EndsWith("\r\n\r\n") && stream.Read(b, 0, 1) == 1)
                        request.Append((char)b[0]);
                    var head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
                    stream.Write(head, 0, head.Length);
                    stream.Write(body, 0, body.Length);
                }
            }) { IsBackground = true };
            server.Start();
            string path = Path.Combine(Path.GetTempPath(), "pack_" + System.Guid.NewGuid().ToString("N") + ".zip");
            // The partial file "the who" is 7 bytes, a prefix of the 14-byte body. Appending the
            // 200 body would give "the whothe whole pack", but the test expects exactly "the whole
            // pack".
            File.WriteAllText(path, "the who");
            try
            {
                var done = new ManualResetEvent(false);
                Loader.Model.HttpResult result = null;
                // The file path is the last argument. The callback stores the result and sets the
                // event, so the test thread can wait for completion.
                Loader.HttpUtility.Download("http://127.0.0.1:" + port + "/update/pack.zip", null, r => { result = r; done.Set(); }, null, 10000, path);
                Assert.True(done.WaitOne(10000));
                Assert.Equal(0, result.ErrorCode);
                Assert.Equal(body, File.ReadAllBytes(path));
            }
            finally
            {
                listener.Stop();
                File.Delete(path);
            }
        }

        [Fact]
        public void LanguageFromPlayerPrefs_IntroInThatLanguage()
        {
            using (var run = new PlayerRun())
            {
                run.PlayerPrefs("{\"Language\":\"eng\"}");
                var log = run.Run(line =>
                {
                    // "wait 2.5" lets the intro run before "show" prints its visible text, which
                    // must contain the English line.
                    if (line.StartsWith("[Player] scene Start")) return "wait 2.5\nshow";
                    if (line.StartsWith("[Player] scene Login")) return "quit";
                    return null;
                });
                AssertInOrder(log, "Language/language_eng.json", "text=\"The war", "[Player] scene Login");
            }
        }

        [Fact]
        public void StatusCodeAbove2_ShowsItsMessage_AndStaysInStart()
        {
            using (var run = new PlayerRun())
            {
                run.PlayerPrefs("{\"PlayCG\":1}");
                run.Env["GAMESERVER_STATUS_CODE"] = "3";
                run.Env["GAMESERVER_STATUS_MSG"] = "maintenance until noon";
                // The short wait lets the status message reach ErrorText before "show" prints it
                // and "quit" ends the run.
                var log = run.Run(line => line == "check update complete" ? "wait 0.2\nshow\nquit" : null, 30);
                AssertInOrder(log, "app status code : 3", "ErrorText text=\"maintenance until noon\"");
                Assert.DoesNotContain("[Player] scene Login", log);
            }
        }

        [Fact]
        public void FirstServerDown_TheNextServerOfConfigIsAsked()
        {
            using (var run = new PlayerRun())
            {
                run.PlayerPrefs("{\"PlayCG\":1}");
                // Port 1 is listed first so the status request fails there and the client moves to
                // the run's own port, the next entry in the comma-separated list.
                run.Config = run.Config.Replace("<server>127.0.0.1:" + run.Port + "</server>", "<server>127.0.0.1:1,127.0.0.1:" + run.Port + "</server>");
                var log = run.RunToLogin();
                AssertInOrder(log, "http://127.0.0.1:1/app/status", "try next server 127.0.0.1:" + run.Port, "app status code : 0", "[Player] scene Login");
            }
        }
    }
}
