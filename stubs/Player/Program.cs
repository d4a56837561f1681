// Stand-in for the Unity player (the host's part): loads the game's four assemblies as Unity does at start,
// starts the stand-in game servers (unless --no-server), builds the Loader scene and runs frames; scenes the
// code loads by name are built by Scenes.Build. Standard input drives it (see Commands.cs).
//
// Clock: frames run in real time, paced to Application.targetFrameRate when the code sets one, else to --fps
// (default 60); Time.deltaTime is the real time between frames (capped by Time.maximumDeltaTime), so network
// waits and timers behave as on a device.
//
// Usage: Player [--no-server] [--seconds N] [--fps N]
using System;
using System.Diagnostics;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Player
{
    static class Program
    {
        static readonly string[] GameAssemblies = { "Loader", "SSJJ.Data3", "SSJJ.Serializer3", "Assembly-CSharp" };

        static int Main(string[] args)
        {
            bool server = true;
            double seconds = 0;
            int fps = 60;
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--no-server": server = false; break;
                    case "--seconds": seconds = double.Parse(args[++i], System.Globalization.CultureInfo.InvariantCulture); break;
                    case "--fps": fps = int.Parse(args[++i]); break;
                    default:
                        Console.Error.WriteLine("usage: Player [--no-server] [--seconds N] [--fps N]");
                        return 2;
                }
            }
            Console.OutputEncoding = Encoding.UTF8;
            Log("streaming assets " + Application.streamingAssetsPath + ", persistent data " + Application.persistentDataPath);

            foreach (var name in GameAssemblies)
            {
                try { Assembly.Load(name); Log("assembly " + name + " loaded"); }
                catch (Exception e) { Log("assembly " + name + " not loaded: " + e.Message); }
            }

            if (server)
            {
                try { GameServer.GameServerHost.Start(); Log("game servers started"); }
                catch (Exception e) { Log("game servers not started: " + e.Message); }
            }

            EngineLoop.SceneNames.AddRange(Scenes.Names);
            EngineLoop.SceneBuilder = Scenes.Build;
            SceneManager.LoadScene("Loader");
            Commands.StartReading();
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; Commands.Quit(); };

            var clock = Stopwatch.StartNew();
            double last = -1.0 / fps;
            try
            {
                while (!Application.QuitRequested && !Commands.QuitRequested)
                {
                    double now = clock.Elapsed.TotalSeconds;
                    if (seconds > 0 && now >= seconds) { Log("time limit of " + seconds + " s reached"); break; }
                    Commands.Process(now);
                    try { EngineLoop.Frame((float)(now - last)); }
                    catch (Exception e) { UnityEngine.Debug.LogException(e); }
                    last = now;
                    int rate = Application.targetFrameRate > 0 ? Application.targetFrameRate : fps;
                    double next = now + 1.0 / rate;
                    double wait = next - clock.Elapsed.TotalSeconds;
                    if (wait > 0) Thread.Sleep(TimeSpan.FromSeconds(wait));
                }
            }
            finally
            {
                EngineLoop.Shutdown();
                if (server)
                {
                    try { GameServer.GameServerHost.Stop(); } catch (Exception e) { Log("game servers stop: " + e.Message); }
                }
                Log("stopped after " + Time.frameCount + " frames");
            }
            return 0;
        }

        internal static void Log(string text)
        {
            Console.Out.WriteLine("[Player] " + text);
        }
    }
}
