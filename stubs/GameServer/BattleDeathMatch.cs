// Stand-in for the game's battle server, the death match's relive messages (race type 12, deathMatchMessage): a
// player who dies calls their living teammates for help (SEND_HELP), or, with none left, hears that no one can
// relive them (NO_PLAYER_RELIVE_YOU); at the relive time they relive by themselves (RELIVE_SELF) and their call
// for help is taken back (CANCEL_HELP).
namespace GameServer
{
    public partial class BattleServer
    {
        public const int DeathMatch = 12, DeathMatchMessage = 56;

        static byte[] DeathMatchMessageFor(int type, Fighter f)
        {
            return Message(DeathMatchMessage, "DeathMatchMessageData", "type", Enum("DeathMatchMessageType", type), "playerName", f.Name,
                "id", f.Id, "team", f.Team, "x", f.X, "y", 0f, "z", f.Z).Value;
        }

        /// <summary>A death in death match: a call for help, or no one to come.</summary>
        static void DeathMatchDeath(Fighter dead)
        {
            if (RaceType != DeathMatch) return;
            bool helper = false;
            foreach (var f in Fighters) if (f != dead && f.Team == dead.Team && !f.Dead) helper = true;
            if (BattleLog != null) BattleLog(dead.Name + (helper ? " calls for help" : ": no one can relive them"));
            Queue(DeathMatchMessage, DeathMatchMessageFor(helper ? 7 : 4, dead));
        }

        /// <summary>A relive in death match, by the player themselves.</summary>
        static void DeathMatchRelive(Fighter f)
        {
            if (RaceType != DeathMatch) return;
            Queue(DeathMatchMessage, DeathMatchMessageFor(8, f));
            Queue(DeathMatchMessage, DeathMatchMessageFor(2, f));
        }
    }
}
