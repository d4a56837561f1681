// Stand-in for the game's battle server, its room half: the battle a room asked for (the room id of the client's
// login names it: its race type, rounds and map), the end of that battle when its section time is up (RoomData.SectionTime,
// GAMESERVER_SECTION_TIME in ms) or it is won, and the result handed back to the room (LobbyServer.BattleEnded) with the scores
// the battle had. Datagrams go back to the address the client's own datagrams come from.
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;

namespace GameServer
{
    public partial class BattleServer
    {
        /// <summary>The address of the client's last datagram: the snapshots go there.</summary>
        public static IPEndPoint ClientEndPoint;
        /// <summary>Kills and deaths (by the room's user id) in the battles now running.</summary>
        public static readonly Dictionary<long, int[]> Scores = new Dictionary<long, int[]>();

        class RoomBattle
        {
            public long RoomId;
            public long UserId;
            public int RaceType;
        }

        static readonly ConditionalWeakTable<NetworkStream, RoomBattle> battles = new ConditionalWeakTable<NetworkStream, RoomBattle>();

        /// <summary>The room's race type and map for the battle the client logs in to.</summary>
        void JoinRoom(NetworkStream stream, long roomId, long userId, ref int raceType, ref int sceneId)
        {
            var room = Rooms.Find(roomId);
            if (room == null)
            {
                Log("no room " + roomId);
                return;
            }
            // the fight follows the room's mode, and a round mode's win score is the room's rounds (rule 3)
            raceType = RaceType = room.RaceType;
            sceneId = room.SceneId;
            WinScore = room.RuleType == 3 ? room.RuleValue : Env("GAMESERVER_WIN_SCORE", 100);
            // the client is named as the character that logged in
            lock (Rooms.Gate) { var user = room.Users.Find(u => u.Id == userId); if (user != null) SelfName = user.Name; }
            battles.AddOrUpdate(stream, new RoomBattle { RoomId = roomId, UserId = userId, RaceType = raceType });
            lock (Scores) Scores[userId] = new int[2];
            Log("battle of room " + roomId + ": race type " + raceType + ", scene " + sceneId);
        }

        int BattleRaceType(NetworkStream stream)
        {
            RoomBattle b;
            return battles.TryGetValue(stream, out b) ? b.RaceType : RaceType;
        }

        /// <summary>At the end of the section's time (snapshots every 100 ms), or the round's pause after the battle is won
        /// (at the win score; a PVE level once its monsters are dead), the battle is over: the client is told
        /// (Win) and let go; the room gets the result once the client has left the battle for the lobby.</summary>
        bool BattleOver(NetworkStream stream, int seq)
        {
            if ((seq + 1) * 100 < SectionTime && !(Over && now >= newRoundAt)) return false;
            Send(stream, Win, new byte[0]);
            Log("battle over after " + (seq + 1) / 10 + " s");
            stream.Close();
            RoomBattle b;
            if (battles.TryGetValue(stream, out b))
            {
                System.Threading.Thread.Sleep(1000);
                Dictionary<long, int[]> scores;
                // the client's kills and deaths in the fight (BattleFight)
                lock (Fight) lock (Scores) Scores[b.UserId] = new[] { Self.Kills, Self.Deaths };
                lock (Scores) scores = new Dictionary<long, int[]>(Scores);
                LobbyServer.BattleEnded(b.RoomId, SectionTime, scores);
            }
            return true;
        }

        /// <summary>The client left the battle before its end (it quit): the room hears that its player is back.</summary>
        void BattleLeft(NetworkStream stream)
        {
            RoomBattle b;
            if (!battles.TryGetValue(stream, out b)) return;
            Log("player " + b.UserId + " left the battle of room " + b.RoomId);
            LobbyServer.BattleLeft(b.RoomId, b.UserId);
        }

        public const int Win = 5;
    }
}
