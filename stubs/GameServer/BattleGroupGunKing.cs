// Stand-in for the game's battle server, the group gun king mode (race type 10): the teams fight through the stages
// (levels 0 to GroupStages - 1); each kill counts for the killer's team in the stage (groupKingOfGunKillNum: the
// stage's team kills and the client's own kills in it); the team first to GroupStageKills wins the stage and the
// next begins (groupKingOfGunMessage PHASESTART with the winner and the kills); the last stage's winner wins the
// battle. The battle's start is told with GAMESTART.
namespace GameServer
{
    public partial class BattleServer
    {
        public const int GroupGunKing = 10, GroupKillNum = 49, GroupMessage = 50, GroupStageKills = 3, GroupStages = 6;
        public static int GroupLv, GroupTeam1Kills, GroupTeam2Kills, GroupSelfKills;

        public static void StartGroupGunKing()
        {
            if (RaceType != GroupGunKing) return;
            GroupLv = GroupTeam1Kills = GroupTeam2Kills = GroupSelfKills = 0;
            Queue(GroupMessage, Message(GroupMessage, "GroupKingOfGunMessageData", "Type", Enum("GroupKingOfGunMessageType", 1), "Lv", 0).Value);
        }

        /// <summary>A kill in group gun king: the stage's kills, and the stage won at its kill count.</summary>
        public static void GroupGunKingKill(Fighter killer)
        {
            if (RaceType != GroupGunKing) return;
            if (killer.Team == 1) GroupTeam1Kills++; else GroupTeam2Kills++;
            if (killer == Self) GroupSelfKills++;
            Queue(GroupKillNum, Message(GroupKillNum, "GroupKingOfGunScoreData", "Lv", GroupLv, "Team1KillNum", GroupTeam1Kills,
                "Team2KillNum", GroupTeam2Kills, "MaxKillNum", GroupStageKills, "Score", GroupSelfKills).Value);
            if (System.Math.Max(GroupTeam1Kills, GroupTeam2Kills) < GroupStageKills) return;
            int winner = GroupTeam1Kills >= GroupStageKills ? 1 : 2;
            if (BattleLog != null) BattleLog("group gun king: stage " + GroupLv + " won by team " + winner);
            if (GroupLv == GroupStages - 1) { EndBattle(winner); return; }
            GroupLv++;
            Queue(GroupMessage, Message(GroupMessage, "GroupKingOfGunMessageData", "Type", Enum("GroupKingOfGunMessageType", 2), "Lv", GroupLv,
                "WinTeam", winner, "Team1KillNum", GroupTeam1Kills, "Team2KillNum", GroupTeam2Kills).Value);
            GroupTeam1Kills = GroupTeam2Kills = GroupSelfKills = 0;
        }
    }
}
