// Stand-in for the game's battle server, the mech warrior mode (race type 29): a human charges with the damage it
// deals (mechWarriorHumanInfo: its energy out of MechMaxEnergy); fully charged it is given its mech's first level
// (mechWarriorInfo, its energy full) and a charge gift (mechCharageMessage); each kill updates the two best scores
// (updateMechMaxScoreMessage).
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class BattleServer
    {
        public const int Mech = 29, MechHumanInfo = 93, MechInfo = 94, MechChargeGift = 101, MechMaxScore = 102, MechMaxEnergy = 300;

        /// <summary>The client's hit in mech warrior: its energy, and the mech's first level once it is full.</summary>
        static void MechCharge(int before)
        {
            if (RaceType != Mech) return;
            int energy = Math.Min(Dealt(Self), MechMaxEnergy);
            Queue(MechHumanInfo, Message(MechHumanInfo, "MechHumanLvUpData", "Energy", energy, "MaxEnergy", MechMaxEnergy).Value);
            if (before >= MechMaxEnergy || energy < MechMaxEnergy) return;
            if (BattleLog != null) BattleLog("mech warrior: player is fully charged");
            Queue(MechInfo, Message(MechInfo, "MechWarriorLvUpData", "Lv", 1, "Exp", 0, "MaxExp", 100, "Energy", MechMaxEnergy, "MaxEnergy", MechMaxEnergy,
                "ChargeEffect", true).Value);
            Queue(MechChargeGift, Message(MechChargeGift, "MechWarriorChargeGiftData", "Cid", (long)SelfId, "Type", Enum("MechWarriorChargeGiftType", 3), "Time", 10000).Value);
        }

        /// <summary>A kill in mech warrior: the two best scores.</summary>
        static void MechScores()
        {
            if (RaceType != Mech) return;
            var best = new List<Fighter>(Fighters);
            best.Sort((a, b) => b.Score.CompareTo(a.Score));
            Queue(MechMaxScore, Message(MechMaxScore, "MechWarriorMaxScoreData", "PlayerName1", best[0].Name, "Score1", best[0].Score,
                "PlayerName2", best.Count > 1 ? best[1].Name : "", "Score2", best.Count > 1 ? best[1].Score : 0).Value);
        }
    }
}
