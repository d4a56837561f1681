// Stand-in for the game's lobby, room and battle servers: starts them with the HTTP server
// (GameServerHost.StartTcp / StopTcp). Ports 18090 (lobby), 18091 (room), 18100 (battle TCP) and
// 18100 + 51 (battle UDP), or the GAMESERVER_LOBBY_PORT / GAMESERVER_ROOM_PORT / GAMESERVER_BATTLE_PORT
// environment variables.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace GameServer
{
    public static partial class GameServerHost
    {
        public static int LobbyPort = GameServerTcp.Env("GAMESERVER_LOBBY_PORT", 18090);
        public static int RoomPort = GameServerTcp.Env("GAMESERVER_ROOM_PORT", 18091);
        public static int BattlePort = GameServerTcp.Env("GAMESERVER_BATTLE_PORT", 18100);

        static LobbyServer lobby;
        static LobbyServer room;
        static BattleServer battle;

        static partial void StartTcp()
        {
            var state = LobbyState.Accounts;
            lobby = new LobbyServer("Lobby", LobbyPort, state);
            room = new LobbyServer("Room", RoomPort, state);
            battle = new BattleServer(BattlePort);
            lobby.Start();
            room.Start();
            battle.Start();
        }

        static partial void StopTcp()
        {
            if (lobby != null) lobby.Stop();
            if (room != null) room.Stop();
            if (battle != null) battle.Stop();
            lobby = room = null;
            battle = null;
        }
    }

    /// <summary>A TCP listener on 127.0.0.1 that gives each accepted connection its own thread.</summary>
    public abstract class GameServerTcp
    {
        public readonly string Name;
        public readonly int Port;
        TcpListener listener;

        /// <summary>A number setting from the environment, else the fallback.</summary>
        public static int Env(string name, int fallback)
        {
            int v;
            return int.TryParse(Environment.GetEnvironmentVariable(name), out v) ? v : fallback;
        }

        protected GameServerTcp(string name, int port)
        {
            Name = name;
            Port = port;
        }

        public virtual void Start()
        {
            listener = new TcpListener(IPAddress.Loopback, Port);
            listener.Start();
            Log("listening on 127.0.0.1:" + Port);
            var l = listener;
            new Thread(() => AcceptLoop(l)) { IsBackground = true, Name = "GameServer." + Name }.Start();
        }

        public virtual void Stop()
        {
            var l = listener;
            listener = null;
            if (l != null)
            {
                try { l.Stop(); } catch (Exception) { }
                Log("stopped");
            }
        }

        public void Log(string text)
        {
            Console.WriteLine("[GameServer." + Name + "] " + text);
        }

        void AcceptLoop(TcpListener l)
        {
            while (true)
            {
                TcpClient client;
                try { client = l.AcceptTcpClient(); }
                catch (Exception) { return; }
                new Thread(() =>
                {
                    try
                    {
                        using (client)
                            Serve(client.GetStream());
                    }
                    catch (IOException) { }
                    catch (ObjectDisposedException) { }
                    catch (Exception e) { Log("connection error : " + e.Message); }
                }) { IsBackground = true, Name = "GameServer." + Name + ".Client" }.Start();
            }
        }

        /// <summary>Runs one connection until the client closes it.</summary>
        protected abstract void Serve(NetworkStream stream);

        /// <summary>Reads exactly count bytes; null when the connection ends first.</summary>
        protected static byte[] ReadExactly(Stream stream, int count)
        {
            var buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n <= 0)
                    return null;
                read += n;
            }
            return buffer;
        }

        /// <summary>The next length-framed message (4-byte big-endian length, then the body), or null at the end.</summary>
        protected static byte[] ReadFrame(Stream stream, out byte[] header)
        {
            header = ReadExactly(stream, 4);
            if (header == null)
                return null;
            int length = (header[0] << 24) | (header[1] << 16) | (header[2] << 8) | header[3];
            if (length < 0 || length > 16 * 1024 * 1024)
                throw new IOException("bad frame length " + length);
            return ReadExactly(stream, length);
        }

        protected static byte[] Frame(byte[] body)
        {
            var framed = new byte[body.Length + 4];
            framed[0] = (byte)(body.Length >> 24);
            framed[1] = (byte)(body.Length >> 16);
            framed[2] = (byte)(body.Length >> 8);
            framed[3] = (byte)body.Length;
            Buffer.BlockCopy(body, 0, framed, 4, body.Length);
            return framed;
        }
    }
}
