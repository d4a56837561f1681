using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;

namespace Tests.Start
{
    /// <summary>
    /// One start of the program (the Player with its stand-in servers) in its own process, as the start command
    /// runs it: a fresh persistent data folder, StreamingAssets copied with the HTTP server on a free port.
    /// </summary>
    sealed class PlayerRun : IDisposable
    {
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "start_test_" + Guid.NewGuid().ToString("N"));
        public string Data { get { return Path.Combine(Dir, "data"); } }
        public string Assets { get { return Path.Combine(Dir, "root", "StreamingAssets"); } }
        public readonly int Port = freePort();
        public readonly Dictionary<string, string> Env = new Dictionary<string, string>();
        public readonly List<string> Lines = new List<string>();

        public PlayerRun()
        {
            copy(Path.Combine(RepoRoot(), "StreamingAssets"), Assets);
            Config = Config.Replace("127.0.0.1:18080", "127.0.0.1:" + Port);
            Directory.CreateDirectory(Data);
        }

        public string Config
        {
            get { return File.ReadAllText(Path.Combine(Assets, "config.xml")); }
            set { File.WriteAllText(Path.Combine(Assets, "config.xml"), value); }
        }

        public void PlayerPrefs(string json)
        {
            File.WriteAllText(Path.Combine(Data, "PlayerPrefs.json"), json);
        }

        public string Log { get { lock (Lines) return string.Join("\n", Lines); } }

        static string RepoRoot([CallerFilePath] string here = null)
        {
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(here), "..", ".."));
        }

        static int freePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        static void copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (var f in Directory.GetFiles(from)) File.Copy(f, Path.Combine(to, Path.GetFileName(f)));
            foreach (var d in Directory.GetDirectories(from)) copy(d, Path.Combine(to, Path.GetFileName(d)));
        }

        /// <summary>Next to the tests (a reference), else where the same build put it (artifacts or bin/&lt;config&gt;/&lt;tfm&gt;).</summary>
        static string playerDll()
        {
            var leaf = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
            foreach (var p in new[] {
                Path.Combine(leaf.FullName, "Player.dll"),
                Path.Combine(leaf.Parent.Parent.FullName, "Player", leaf.Name, "Player.dll"),
                Path.Combine(RepoRoot(), "stubs", "Player", "bin", leaf.Parent.Name, leaf.Name, "Player.dll") })
                if (File.Exists(p)) return Path.GetFullPath(p);
            throw new FileNotFoundException("Player.dll not found next to the tests");
        }

        /// <summary>
        /// Where the machine lets a process have a loopback network of its own (unshare -rn), each run gets one, so
        /// that runs side by side do not meet on the stand-in servers' fixed ports.
        /// </summary>
        static readonly bool Isolated = canIsolate();

        static bool canIsolate()
        {
            try
            {
                using (var p = Process.Start(new ProcessStartInfo("unshare", "-rn true") { UseShellExecute = false, RedirectStandardError = true }))
                {
                    p.WaitForExit(10000);
                    return p.HasExited && p.ExitCode == 0;
                }
            }
            catch (Exception) { return false; }
        }

        /// <summary>
        /// Runs the program; each line it prints goes to onLine, whose answer (if any) is typed on its standard input.
        /// Ends when the program does, or after the given seconds.
        /// </summary>
        public string Run(Func<string, string> onLine, double seconds = 40, params string[] args)
        {
            var dotnet = Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet";
            var psi = new ProcessStartInfo(Isolated ? "unshare" : dotnet)
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
                StandardOutputEncoding = Encoding.UTF8,
            };
            if (Isolated)
                foreach (var a in new[] { "-rn", "sh", "-c", "ip link set lo up 2>/dev/null || true; exec \"$@\"", "isolated", dotnet })
                    psi.ArgumentList.Add(a);
            psi.ArgumentList.Add(playerDll());
            foreach (var a in args) psi.ArgumentList.Add(a);
            psi.ArgumentList.Add("--seconds");
            psi.ArgumentList.Add(seconds.ToString(System.Globalization.CultureInfo.InvariantCulture));
            psi.Environment["SSJJ_ROOT"] = Path.Combine(Dir, "root");
            psi.Environment["SSJJ_DATA"] = Data;
            psi.Environment["GAMESERVER_HTTP_PORT"] = Port.ToString();
            foreach (var e in Env) psi.Environment[e.Key] = e.Value;
            using (var p = Process.Start(psi))
            {
                p.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (Lines) Lines.Add(e.Data); };
                p.BeginErrorReadLine();
                string line;
                while ((line = p.StandardOutput.ReadLine()) != null)
                {
                    lock (Lines) Lines.Add(line);
                    var answer = onLine(line);
                    if (answer != null)
                    {
                        try { p.StandardInput.WriteLine(answer); p.StandardInput.Flush(); } catch (IOException) { }
                    }
                }
                if (!p.WaitForExit((int)(seconds * 1000) + 10000)) p.Kill(true);
            }
            return Log;
        }

        /// <summary>Runs until the code loads the scene "Login" (or the time is up).</summary>
        public string RunToLogin(params string[] args)
        {
            return Run(line => line.StartsWith("[Player] scene Login") ? "quit" : null, 40, args);
        }

        public void Dispose()
        {
            try { Directory.Delete(Dir, true); } catch (Exception) { }
        }
    }
}
