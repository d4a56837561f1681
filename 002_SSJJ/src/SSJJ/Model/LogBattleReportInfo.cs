/*
 * Accumulated battle statistics for one character within a race type and subtype. It covers match
 * counts and results, kills, deaths, hits and assists, bomb-pack and revive counts, title counts,
 * and bio-mode infection, hero and nurse figures.
 */
namespace SSJJ.Model
{
	public class LogBattleReportInfo
	{
		/// <summary>
		/// killHeroNum and harm have no initializer, so they start at 0 like the rest.
		/// </summary>
		public int killHeroNum;
		public int harm;
		public int did = 0;
		public int charId = 0;
		public string charName = "";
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
		public int aliveNum = 0;
		/// <summary>
		/// The only fractional number; every other statistic is an int.
		/// </summary>
		public double lianShaAdded = 0.0;
		public int maxScore = 0;
		public int bioAce = 0;
		public int maxLive = 0;
		public int maxInfectionLord = 0;
		public int killZombieNum = 0;
		public int killZombieHeroNum = 0;
		public int infectionNum = 0;
		public int changeHeroNum = 0;
		public int heroMaxKillNum = 0;
		public int heroKillNum = 0;
		public int maxInfectionNum = 0;
		public int bigHeadTerminator = 0;
		public int bigHeadOverload = 0;
		public int nurse = 0;
		public int treatment = 0;
	}
}
