// Stand-in for the game's battle server, the big head mode (race type 19): the client's head grows with its kills, a
// kill BigHeadKillProgress of a phase's 100 (bigHeadProgress: the phase and its progress), up to the last phase,
// where the client may debut as the hero (bigHeadMessage CAN_HERODEBUT); the section's start tells the heroes a team
// may have: one per player of the team (bigHeadMessage SHOW_HERO; the serializer maps no hero_omit).
namespace GameServer
{
    public partial class BattleServer
    {
        public const int BigHead = 19, BigHeadProgressId = 64, BigHeadMessageId = 65, BigHeadKillProgress = 50, BigHeadLastPhase = 5;
        public static int BigHeadPhase, BigHeadProgress;

        public static void StartBigHead()
        {
            if (RaceType != BigHead) return;
            BigHeadPhase = BigHeadProgress = 0;
            int heroes = 0;
            foreach (var f in Fighters) if (f.Team == Self.Team) heroes++;
            Queue(BigHeadMessageId, Message(BigHeadMessageId, "BigHeadMessageData", "Type", Enum("BigHeadMessageType", 7), "MaxHeroNum", heroes).Value);
            Queue(BigHeadProgressId, Message(BigHeadProgressId, "BigHeadProgressData", "Lv", 0, "Progress", 0).Value);
        }

        /// <summary>The client's kill in big head: its head grows; the last phase lets it debut as the hero.</summary>
        public static void BigHeadKill(Fighter killer)
        {
            if (RaceType != BigHead || killer != Self || BigHeadPhase == BigHeadLastPhase) return;
            BigHeadProgress += BigHeadKillProgress;
            if (BigHeadProgress >= 100) { BigHeadPhase++; BigHeadProgress -= 100; }
            if (BattleLog != null) BattleLog("big head: player's head at phase " + BigHeadPhase + ", " + BigHeadProgress + "%");
            Queue(BigHeadProgressId, Message(BigHeadProgressId, "BigHeadProgressData", "Lv", BigHeadPhase, "Progress", BigHeadProgress).Value);
            if (BigHeadPhase == BigHeadLastPhase)
                Queue(BigHeadMessageId, Message(BigHeadMessageId, "BigHeadMessageData", "Type", Enum("BigHeadMessageType", 1)).Value);
        }
    }
}
