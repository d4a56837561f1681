// Stand-in for the game's server side: starts the HTTP server (status, server list, boards, stat server, /app/*)
// and the TCP servers (lobby, room, battle; StartTcp/StopTcp are implemented in GameServerTcp.cs).
namespace GameServer
{
    public static partial class GameServerHost
    {
        static readonly object gate = new object();
        static bool started;

        public static void Start()
        {
            lock (gate)
            {
                if (started) return;
                started = true;
                StartHttp();
                StartTcp();
            }
        }

        public static void Stop()
        {
            lock (gate)
            {
                if (!started) return;
                started = false;
                StopTcp();
                HttpServer.Stop();
            }
        }

        static void StartHttp()
        {
            HttpServer.Start();
        }

        static partial void StartTcp();
        static partial void StopTcp();
    }
}
