// Stand-in for the game's battle server, the blast mode's bomb (race type 2): the client (team 1) carries the C4
// from the section's start (PICKUP); held out (weapon 5) with attack down inside bomb area A (a box left of the
// spawn), it is planted over the plant time (START_PROGRESS, cancelled with time 0 when attack is let go or the
// client leaves the area); once planted (C4ACTIVE with the bomb's time, C4MESSAGE ACTIVE at its place) it explodes
// at the end of its time, which wins the round for team 1; a new round hands the C4 back. A living stand-in of team 2
// goes to the planted bomb (beside it, out of its fire's range and the spawn's line of fire) and defuses it over the defuse time, unless it is
// killed first: the bomb's timer stops (C4ACTIVE off), C4MESSAGE DEMOLITION_SUCCESS with its name, team 2 wins the round.
using System;

namespace GameServer
{
    public partial class BattleServer
    {
        public const int C4Active = 14, StartProgress = 15, C4Message = 16, Blast = 2;
        public const int PlantTime = 3000, BombTime = 35000, DefuseTime = 5000, DefuseAside = 45, DemolitionSuccess = 7;
        /// <summary>Bomb area A in the server's plane (X across, Z ahead): left of the spawn, out of the stand-in's range.</summary>
        public const float AreaAMinX = -60, AreaAMaxX = -20, AreaAHalfZ = 20;
        public static bool HasC4;
        static long plantStartedAt;
        public static long explodesAt, DefusedAt;
        public static Fighter Defuser;
        public static bool BombPlanted { get { return explodesAt != 0; } }

        public static bool InAreaA(float x, float z)
        {
            return x >= AreaAMinX && x <= AreaAMaxX && Math.Abs(z) <= AreaAHalfZ;
        }

        /// <summary>The bomb at the section's (or round's) start: with the client.</summary>
        static void HandC4()
        {
            plantStartedAt = explodesAt = 0;
            Defuser = null;
            ObservedId = 0;
            RoundsPlayed++;
            HasC4 = RaceType == Blast;
            if (HasC4)
                Queue(C4Message, Message(C4Message, "C4MessageData", "Type", Enum("C4MessageType", 1), "PlayerName", Self.Name).Value);
        }

        /// <summary>Each tick: planting while the C4 is held out with attack down in area A, and the planted bomb's time.</summary>
        static void BombTick()
        {
            if (RaceType != Blast || Over || newRoundAt != 0) return;
            if (explodesAt != 0)
            {
                if (Defuser != null) { DefuseTick(); return; }
                if (now < explodesAt) return;
                explodesAt = 0;
                if (BattleLog != null) BattleLog("the bomb explodes");
                Queue(C4Active, Message(C4Active, "C4ActiveData", "Active", false, "Time", 0).Value);
                EndRound(1);
                return;
            }
            bool planting = HasC4 && !Self.Dead && CurrentWeapon == 5 && (Buttons & 64) != 0 && InAreaA(X, Z);
            if (planting && plantStartedAt == 0)
            {
                plantStartedAt = now;
                if (BattleLog != null) BattleLog("planting the bomb");
                Queue(StartProgress, Message(StartProgress, "ProgressData", "Type", Enum("ProgressType", 0), "Time", PlantTime, "PlayerName", Self.Name).Value);
            }
            else if (!planting && plantStartedAt != 0)
            {
                plantStartedAt = 0;
                if (BattleLog != null) BattleLog("planting stopped");
                Queue(StartProgress, Message(StartProgress, "ProgressData", "Type", Enum("ProgressType", 0), "Time", 0, "PlayerName", Self.Name).Value);
            }
            else if (planting && now - plantStartedAt >= PlantTime)
            {
                plantStartedAt = 0;
                HasC4 = false;
                CurrentWeapon = 1;
                explodesAt = now + BombTime;
                if (BattleLog != null) BattleLog("the bomb is planted at " + X + "," + Z);
                Queue(StartProgress, Message(StartProgress, "ProgressData", "Type", Enum("ProgressType", 0), "Time", 0, "PlayerName", Self.Name).Value);
                Queue(C4Active, Message(C4Active, "C4ActiveData", "Active", true, "Time", BombTime).Value);
                Queue(C4Message, Message(C4Message, "C4MessageData", "Type", Enum("C4MessageType", 2), "PlayerName", Self.Name, "X", X, "Y", 0f, "Z", Z).Value);
                StartDefuse(X, Z);
            }
        }

        /// <summary>The first living stand-in of team 2 goes to the bomb at (x, z) and starts defusing it.</summary>
        public static void StartDefuse(float x, float z)
        {
            foreach (var f in Fighters)
                if (f.Team == 2 && !f.Dead) { Defuser = f; break; }
            if (Defuser == null) return;
            Defuser.X = x + DefuseAside; Defuser.Z = z;
            DefusedAt = now + DefuseTime;
            if (BattleLog != null) BattleLog(Defuser.Name + " defuses the bomb");
        }

        /// <summary>The defuse: stopped by the defuser's death (the bomb goes on), else done at its time.</summary>
        public static void DefuseTick()
        {
            if (Defuser.Dead)
            {
                if (BattleLog != null) BattleLog(Defuser.Name + " is killed defusing the bomb");
                Defuser = null;
                return;
            }
            if (now < DefusedAt) return;
            explodesAt = 0;
            if (BattleLog != null) BattleLog(Defuser.Name + " has defused the bomb");
            Queue(C4Active, Message(C4Active, "C4ActiveData", "Active", false, "Time", 0).Value);
            Queue(C4Message, Message(C4Message, "C4MessageData", "Type", Enum("C4MessageType", DemolitionSuccess), "PlayerName", Defuser.Name).Value);
            Defuser = null;
            EndRound(2);
        }
    }
}
