// Stand-in for the game's battle server, the death match's relive messages (race type 12, deathMatchMessage): a
// player who dies calls their living teammates for help (SEND_HELP, which the client hears for a teammate of its own),
// or, with none left, hears that no one can relive them (NO_PLAYER_RELIVE_YOU, the client's at its own death); at the
// relive time their call for help is taken back (CANCEL_HELP) and a living teammate who heard it relives them (the
// client, relived, hears who: RELIVEPLAYER_E), else they relive by themselves (RELIVE_SELF, the client's at its own).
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
            bool helper = LivingTeammate(dead) != null;
            if (BattleLog != null) BattleLog(dead.Name + (helper ? " calls for help" : ": no one can relive them"));
            if (helper ? dead != Self && dead.Team == Self.Team : dead == Self)
                Queue(DeathMatchMessage, DeathMatchMessageFor(helper ? 7 : 4, dead));
        }

        /// <summary>A relive in death match, by a living teammate, else by the player themselves.</summary>
        public static void DeathMatchRelive(Fighter f)
        {
            if (RaceType != DeathMatch) return;
            var helper = LivingTeammate(f);
            Queue(DeathMatchMessage, DeathMatchMessageFor(8, f));
            if (f == Self) Queue(DeathMatchMessage, helper == null ? DeathMatchMessageFor(2, f) : DeathMatchMessageFor(0, helper));
            if (helper != null && BattleLog != null) BattleLog(helper.Name + " relives " + f.Name);
        }

        static Fighter LivingTeammate(Fighter f)
        {
            return Fighters.Find(m => m != f && m.Team == f.Team && !m.Dead);
        }
    }
}
