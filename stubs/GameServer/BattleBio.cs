// Stand-in for the game's battle server, the bio mode (race type 6): everyone starts human (team 1); after the
// infection count-down the stand-in becomes the mother zombie (team 2, the petrified career and weapon, more health); a zombie
// within its reach of a human infects them instead of shooting (a human leaves a zombie be): the human turns zombie (SHOWCHANGEZOMBI, the
// zombie kinds it may pick), everyone hears of it (BioMessage SUCCESSFULINFECTION, BioDeadPlayerNum: the humans
// infected so far, by which the humans grow). A human's hits on zombies count as its damage score (BioDamage). The
// round ends when no human is left (the zombies win) or the time is up with humans alive (they win); its best human
// and zombie follow (biochemicalBest). Final bio (14) is bio with the mother zombie's energy: see BattleFinalBio.
using System;

namespace GameServer
{
    public partial class BattleServer
    {
        public const int Bio = 6, BioDeadPlayerNum = 23, BioMessageId = 25, BioDamage = 26, ShowChangeZombi = 41, BiochemicalBest = 60;
        public const int InfectDelay = 5000, ZombieHp = 1000;
        static long infectAt;
        static int infections;

        /// <summary>Bio and final bio (14), whose zombies work alike.</summary>
        public static bool IsBioMode(int raceType)
        {
            return raceType == Bio || raceType == FinalBio;
        }

        public static bool IsZombie(Fighter f)
        {
            return f.Career == "petrified";
        }

        /// <summary>A bio section's start: all human, the count-down to the mother zombie.</summary>
        static void StartBio()
        {
            if (!IsBioMode(RaceType)) return;
            infectAt = now + InfectDelay;
            infections = 0;
            foreach (var f in Fighters) f.Team = 1;
            GiveSkill(false);
        }

        /// <summary>Each tick: the mother zombie at the count-down's end.</summary>
        static void BioTick()
        {
            if (!IsBioMode(RaceType) || Over || newRoundAt != 0 || infectAt == 0 || now < infectAt) return;
            infectAt = 0;
            var mother = Fighters[1];
            Turn(mother);
            if (BattleLog != null) BattleLog(mother.Name + " is the mother zombie");
            StartGeneration();
            LastHuman();
        }

        static void Turn(Fighter f)
        {
            f.Team = 2;
            f.Career = "petrified";
            f.Weapon = "petrified"; // the zombie's weapon (Weapon_PETRIFIED)
            f.Hp = ZombieHp;
        }

        /// <summary>A zombie reaches a human: the human turns zombie.</summary>
        public static void Infect(Fighter zombie, Fighter human)
        {
            Turn(human);
            infections++;
            zombie.Kills++;
            if (BattleLog != null) BattleLog(zombie.Name + " infects " + human.Name + ", infected " + infections);
            if (human == Self) { Queue(ShowChangeZombi, Message(ShowChangeZombi, "IntData", "Data", 0).Value); GiveSkill(true); }
            Queue(BioMessageId, Message(BioMessageId, "BioMessageData", "Type", Enum("BioMessageType", 8), "PlayerName", zombie.Name, "Num", infections).Value);
            Queue(BioDeadPlayerNum, Message(BioDeadPlayerNum, "IntData", "Data", infections).Value);
            Queue(AllKillInfo, KillList());
        }

        /// <summary>The round's best human (by damage dealt, which only humans deal) and zombie (by infections).</summary>
        static void BioBest()
        {
            Fighter human = null, zombie = null;
            foreach (var f in Fighters)
            {
                if (Dealt(f) > 0 && (human == null || Dealt(f) > Dealt(human))) human = f;
                if (IsZombie(f) && (zombie == null || f.Kills > zombie.Kills)) zombie = f;
            }
            Queue(BiochemicalBest, Message(BiochemicalBest, "BiochemicalBestData", "BestHuman", human != null ? human.Name : "",
                "Damage", human != null ? Dealt(human) : 0, "BestZombie", zombie != null ? zombie.Name : "", "InfectionNum", zombie != null ? zombie.Kills : 0).Value);
        }
    }
}
