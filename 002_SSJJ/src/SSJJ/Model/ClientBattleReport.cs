/*
 * Carries the outcome of one battle: the room, the winning team and scores, the character ids
 * picked for each end-of-match title, best-weapon kill data, and lists of player reports, bot
 * reports and dropped goods.
 */
using System.Collections;

namespace SSJJ.Model
{
	public class ClientBattleReport
	{
		public int type;

		public RoomData roomData;

		public long roomId = 0L;

		public int winTeam = 0;

		public int team1Score = 0;

		public int team2Score = 0;

		public long aceCharacterId;

		public long ctMvpCharacterId;

		public long tMvpCharacterId;

		public long firstKillCharacterId;

		public long lastKillCharacterId;

		public long maxHidePackCharacterId;

		public long maxOpenPackCharacterId;

		public long kingCharacterId;

		public long ctKdKingCharacterId;

		public long tKdKingCharacterId;

		public long kdKingCharacterId;

		public long bioAceCharacterId;

		public long maxLiveCharacterId;

		public long maxInfectionCharacterId;

		public long terminatorCharacterId;

		public long overloadCharacterId;

		public string weaponBestKillName;

		public int weaponBestKillNum;

		public bool heavenArtifactSwitch;

		public long goldHunterCT;

		public long goldHunterT;

		public long auxiliary_team1;

		public long auxiliary_team2;

		public long mechKinger_team1;

		public long mechKinger_team2;

		public long mechKiller_team1;

		public long mechKiller_team2;

		/// <summary>
		/// These are ArrayLists, so their entries are untyped and readers must cast them.
		/// </summary>
		public ArrayList userReportList = new ArrayList();

		public ArrayList botReportList = new ArrayList();

		public ArrayList heavenGoodsBeansList = new ArrayList();

		public long ace2CharacterId = 0L;

		public long ace3CharacterId = 0L;

		/// <summary>
		/// A PvE run counts as won only when winTeam is 1. Any other value, including the default
		/// 0, is a loss.
		/// </summary>
		public bool isPVESuc()
		{
			return 1 == this.winTeam;
		}
	}
}
