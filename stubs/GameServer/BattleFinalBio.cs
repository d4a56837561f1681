// Stand-in for the game's battle server, final bio's mother zombie energy (race type 14, FinalBioMessage): once it
// turns, the mother zombie gathers energy for GenerationTime (GENERATION); a human's hit on it breaks the gathering
// off (INTERRUPT), else it is done at its end (GENERATION_OVER).
namespace GameServer
{
    public partial class BattleServer
    {
        public const int FinalBio = 14, FinalBioMessage = 59, GenerationTime = 12000;
        public static long GenerationEndsAt;

        static byte[] FinalBioMessageOf(int type, int time)
        {
            return Message(FinalBioMessage, "FinalBioMessageData", "Type", Enum("FinalBioMessageType", type), "Time", time, "Num", infections).Value;
        }

        static void StartGeneration()
        {
            if (RaceType != FinalBio) return;
            GenerationEndsAt = now + GenerationTime;
            if (BattleLog != null) BattleLog("the mother zombie gathers energy");
            Queue(FinalBioMessage, FinalBioMessageOf(0, GenerationTime));
        }

        /// <summary>A hit on a zombie: a human's breaks its gathering off.</summary>
        public static void InterruptGeneration(Fighter shooter)
        {
            if (RaceType != FinalBio || GenerationEndsAt == 0 || IsZombie(shooter)) return;
            GenerationEndsAt = 0;
            if (BattleLog != null) BattleLog(shooter.Name + " breaks the mother zombie's gathering off");
            Queue(FinalBioMessage, FinalBioMessageOf(2, 0));
        }

        static void GenerationTick()
        {
            if (RaceType != FinalBio || GenerationEndsAt == 0 || now < GenerationEndsAt) return;
            GenerationEndsAt = 0;
            Queue(FinalBioMessage, FinalBioMessageOf(3, 0));
        }
    }
}
