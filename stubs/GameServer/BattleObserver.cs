// Stand-in for the game's battle server, the observer in blast (race types 2 and 27, no relive within the round): the
// client, once dead, watches the player who killed it (the snapshot's Observer) and is told that player's record
// (OBSERVERINFO: kills per death, kills per round played, rounds alive per round) until the next round.
namespace GameServer
{
    public partial class BattleServer
    {
        public const int ObserverInfoId = 30;
        public static int ObservedId, RoundsPlayed;

        public static void Observe(Fighter killer, Fighter dead)
        {
            if (dead != Self || (RaceType != Blast && RaceType != 27)) return;
            ObservedId = killer.Id;
            int rounds = System.Math.Max(1, RoundsPlayed);
            if (BattleLog != null) BattleLog(Self.Name + " watches " + killer.Name);
            Queue(ObserverInfoId, Message(ObserverInfoId, "ObserverInfoData", "Id", killer.Id, "Lv", 1, "RaceRankLv", 1,
                "Kd", (float)killer.Kills / System.Math.Max(1, killer.Deaths), "KillEfficiency", (float)killer.Kills / rounds,
                "AliveEfficiency", (float)(rounds - killer.Deaths) / rounds).Value);
        }
    }
}
