/*
 * One player's line in a battle report. It holds combat counts and base experience and GP. Each
 * bonus source is stored both as an amount and as a ratio. There are also PvE and mode-specific
 * stats, and two totals computed from the amounts.
 */
using System.Collections;

namespace SSJJ.Model
{
	public class ClientUserReport
	{
		public int dId = 0;

		public long characterId = 0L;

		public string playerName = "";

		public int team = 0;

		public int killNum = 0;

		public int beKillNum = 0;

		public int duration = 0;

		public int aliveNum = 0;

		public int lv = 0;

		public int baseExp = 0;

		public int addExp = 0;

		public int baseGp = 0;

		public int addGp = 0;

		public int assistsNum = 0;

		public int teamId = 0;

		public int whiteCrystalNum = 0;

		public int teamAndFriendAddExp = 0;

		public int primaryExpCardAddExp = 0;

		public int primaryGpCardAddGp = 0;

		public int advancedExpCardAddExp = 0;

		public int advancedGpCardAddGp = 0;

		public int decorationAddExp = 0;

		public int decorationAddGp = 0;

		public int doubleExpAndGpCount = 0;

		public int heroWeaponAddGp = 0;

		public int heroWeaponAddExp = 0;

		public bool hasHeroWeapon = false;

		public int knifeKill = 0;

		public int rushWinNum = 0;

		public int moreLianSha = 0;

		public int hidePackSucNum = 0;

		public int openPackSucNum = 0;

		public int headKill = 0;

		public int rampagNum = 0;

		public int heroKillNum = 0;

		/// <summary>
		/// These are untyped lists; readers cast each entry.
		/// </summary>
		public ArrayList sectionBestKill = new ArrayList();

		public ArrayList multiCampaigns = new ArrayList();

		/// <summary>
		/// The ratio fields are stored alongside the amounts and do not feed the totals below.
		/// </summary>
		public float battleAddExpRatio = 0f;

		public float battleAddGpRatio = 0f;

		public float heroWeaponAddExpRatio = 0f;

		public float heroWeaponAddGpRatio = 0f;

		public float teamAndFriendAddExpRatio = 0f;

		public float primaryExpCardAddExpRatio = 0f;

		public float primaryGpCardAddGpRatio = 0f;

		public float advancedExpCardAddExpRatio = 0f;

		public float advancedGpCardAddGpRatio = 0f;

		public float decorationAddExpRatio = 0f;

		public float decorationAddGpRatio = 0f;

		public string career = "";

		public int killHeroKill = 0;

		public int killQueenNum = 0;

		public int reliveTeammateNumSuccess = 0;

		public int score = 0;

		public double personalPerf = 0.0;

		public bool disconnectedFlag = false;

		public bool isNurse = false;

		public int treatment = 0;

		public long pveEvaluateAddExpRatio = 0L;

		public int needTimeForPveAward = 0;

		public int reliveOtherNum = 0;

		public bool pvePerfect = false;

		public int helpful = 0;

		public int masteryAddExp = 0;

		public int masteryAddGP = 0;

		public int title = 0;

		public int battleAddGold = 0;

		public int totalChickenNum = 0;

		/// <summary>
		/// Sums base, extra, primary and advanced card, team-and-friend, decoration, hero weapon
		/// and mastery experience. Ratios and battleAddGold are left out. Example: base 100, addExp
		/// 20 and a primary card 10, with the rest 0, give 130.
		/// </summary>
		public int getTotalExp()
		{
			return this.baseExp + this.addExp + this.primaryExpCardAddExp + this.advancedExpCardAddExp + this.teamAndFriendAddExp + this.decorationAddExp + this.heroWeaponAddExp + this.masteryAddExp;
		}

		/// <summary>
		/// Follows the same pattern for GP but has no team-and-friend term. Example: base 50 plus
		/// decoration 5 gives 55.
		/// </summary>
		public int getTotalGp()
		{
			return this.baseGp + this.addGp + this.primaryGpCardAddGp + this.advancedGpCardAddGp + this.decorationAddGp + this.heroWeaponAddGp + this.masteryAddGP;
		}
	}
}
