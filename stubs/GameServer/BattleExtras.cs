// Stand-in for the game's battle server, the messages about the players themselves: their pings once a second
// (Ping: the snapshot latency that the client's latest user command reports), the
// tactics sounds a player picks, passed on to the players (TACTICS_SOUND), the view turned back to the spawn's
// on a relive (ResetYaw), and the experience a kill brings (addExp).
using System;

namespace GameServer
{
    public partial class BattleServer
    {
        public const int TacticsSound = 5, TacticsSoundId = 22, PingId = 24, ResetYaw = 21, AddExp = 67, KillExp = 10, MaxExp = 100;
        public static int ClientPing, Exp;

        partial void OnClientPing(byte[] data);

        /// <summary>The client's datagram (length 4, connection id 4, method 1) opens with its snapshot latency (1 byte).</summary>
        partial void OnClientPing(byte[] data)
        {
            if (data.Length > 9) ClientPing = data[9];
        }

        static void ExtrasTick(int seq)
        {
            if (seq % 10 != 0) return;
            var list = new System.Collections.Generic.List<object>();
            foreach (var f in Fighters) list.Add(Make("PlayerPingData", "Id", f.Id, "Ping", f == Self ? ClientPing : 0));
            Queue(PingId, Message(PingId, "PingListData", "List", list.ToArray()).Value);
        }

        /// <summary>A tactics sound the client picked (its index as a bare int), passed on with who said it.</summary>
        static void OnTacticsSound(byte[] content)
        {
            int p = 1;
            int sound = content != null && content.Length > 1 && content[0] == 8 ? (int)ReadVarint(content, ref p) : 0;
            if (BattleLog != null) BattleLog("player says tactics sound " + sound);
            Queue(TacticsSoundId, Message(TacticsSoundId, "TacticsSoundData", "SoundId", sound, "PlayerId", SelfId, "PlayerName", Self.Name, "IsWoman", false).Value);
        }

        static void ResetView(Fighter f)
        {
            if (f != Self) return;
            Yaw = 0;
            Queue(ResetYaw, Message(ResetYaw, "ResetYawData", "Yaw", 0f, "Pitch", 0f).Value);
        }

        static void KillExperience(Fighter killer)
        {
            if (killer != Self) return;
            Exp += KillExp;
            Queue(AddExp, Message(AddExp, "AddExpData", "Exp", Exp, "MaxExp", MaxExp, "AddExp", KillExp).Value);
        }
    }
}
