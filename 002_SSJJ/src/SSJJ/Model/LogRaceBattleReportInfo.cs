/*
 * Holds one character's race battle statistics for a single report as a flat set of counters. The
 * counters cover aces, MVP, games started and ended, wins and losses, kill types, shots and hits,
 * pack actions, teammate revives and rounds. Every field starts at zero. lianShaAdded is the only
 * double; all other fields are integers.
 */
namespace SSJJ.Model
{
	public class LogRaceBattleReportInfo
	{
        public int charId = 0;
        public int raceType = 0;
        public int subRaceType = 0;
        public int ace1 = 0;
        public int ace2 = 0;
        public int ace3 = 0;
        public int mvp = 0;
        public int startGameNum = 0;
        public int battleEndNum = 0;
        public int winNum = 0;
        public int failNum = 0;
        public int onlineTime = 0;
        public int deadNum = 0;
        public int killNum = 0;
        public int headKill = 0;
        public int wallKill = 0;
        public int knifeKill = 0;
        public int grenadeKill = 0;
        public int moreLianSha = 0;
        public int fireNum = 0;
        public int hitNum = 0;
        public int assistsNum = 0;
        public int hidePackNum = 0;
        public int hidePackSucNum = 0;
        public int openPackNum = 0;
        public int openPackSucNum = 0;
        public int reliveTeammateNum = 0;
        public int reliveTeammateNumSuccess = 0;
        public int roundNum = 0;
        public double lianShaAdded = 0;
        public int seasonStartGameNum = 0;
    }
}
