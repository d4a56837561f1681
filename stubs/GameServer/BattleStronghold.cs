// Stand-in for the game's battle server, the blade stronghold mode (race type 26): stronghold 1 stands left of the
// spawn (the box of bomb area A); while players of one team only stand in it, its progress moves toward that team
// by StrongholdSpeed a second (updateStronghold: the players of each team in it, the progress, its holder); at full
// progress the team holds it (bladeStrongholdMessage 2, held; 1 to the team that lost it) and scores a point.
namespace GameServer
{
    public partial class BattleServer
    {
        public const int BladeStronghold = 26, UpdateStronghold = 86, BladeStrongholdMessage = 87, StrongholdSpeed = 25;
        public static int StrongholdProgress, StrongholdTeam, StrongholdProgressTeam;

        static void StartStronghold()
        {
            StrongholdProgress = StrongholdTeam = StrongholdProgressTeam = 0;
        }

        /// <summary>Once a second: the stronghold's progress by who stands in it.</summary>
        public static void StrongholdTick()
        {
            if (RaceType != BladeStronghold || Over) return;
            int team1 = 0, team2 = 0;
            foreach (var f in Fighters)
                if (!f.Dead && InAreaA(f.X, f.Z)) { if (f.Team == 1) team1++; else team2++; }
            int team = team1 > 0 && team2 == 0 ? 1 : team2 > 0 && team1 == 0 ? 2 : 0;
            if (team == 0 || team == StrongholdTeam && StrongholdProgress == 0) return;
            if (StrongholdProgressTeam != team && StrongholdProgress > 0) StrongholdProgress -= StrongholdSpeed; // taking it back first
            else { StrongholdProgressTeam = team; StrongholdProgress += StrongholdSpeed; }
            if (StrongholdProgress < 0) StrongholdProgress = 0;
            if (StrongholdProgress >= 100)
            {
                StrongholdProgress = 0;
                int lost = StrongholdTeam;
                StrongholdTeam = team;
                if (team == 1) Team1Score++; else Team2Score++;
                if (BattleLog != null) BattleLog("stronghold 1 is held by team " + team);
                Queue(BladeStrongholdMessage, Message(BladeStrongholdMessage, "BladeStrongholdMessageData", "Type", 2).Value);
                if (lost != 0) Queue(BladeStrongholdMessage, Message(BladeStrongholdMessage, "BladeStrongholdMessageData", "Type", 1).Value);
                Queue(BroadcastScore, ScoreMessage());
            }
            Queue(UpdateStronghold, Message(UpdateStronghold, "StrongholdData", "Id", 1, "Team1Num", team1, "Team2Num", team2,
                "Progress", StrongholdProgress, "Team", StrongholdTeam, "Speed", (float)StrongholdSpeed, "ProgressTeam", StrongholdProgressTeam).Value);
        }
    }
}
