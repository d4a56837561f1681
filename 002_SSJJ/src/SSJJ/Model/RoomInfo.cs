/*
 * Serializable room description with settings, creator, bot options and GM flags. Its helpers map
 * the bot settings to localized names and split the channel out of the packed room id.
 */
using System;

namespace SSJJ.Model
{
	[Serializable]
	public class RoomInfo
	{
		public string roomName = "";

		public long roomDisplayId = 0L;

		public long roomId = 0L;

		public int raceType = 0;

		public int subRaceType = 0;

		public int limitNumber = 0;

		public int accessNumber = 0;

		public int battleNumber = 0;

		public string password = "";

		public int sceneId = 0;

		public int ruleType = 0;

		public int ruleValue = 0;

		public long createCharacterId = 0L;

		public string createCharName = "";

		public int reLiveTime = 3;

		public bool isJoin = true;

		public bool observerFlag = false;

		public bool quickStartFlag = true;

		public bool mateBoomHurtInvalid = true;

		public int gameLimitNumber = 0;

		public string battleTeamName = "";

		protected bool onlyGMJoinObserver = false;

		protected bool isGmCreated = false;

		public int status;

		public int gameStatus;

		public int botLevel = 1;

		public int botWeapon = 7;

		public long getRoomId()
		{
			return this.roomDisplayId;
		}

		/// <summary>
		/// Returns true on the first entry of Constant.COUNTRY_LOGIN found as a substring of
		/// battleTeamName, and false otherwise.
		/// </summary>
		public bool IsCountryRoom()
		{
			for (int i = 0; i < Constant.COUNTRY_LOGIN.Length; i++)
			{
				if (this.battleTeamName.Contains(Constant.COUNTRY_LOGIN[i]))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// An argument of 0 means this room's botLevel is used. Levels 1 to 4 map to localized
		/// texts, and any other value returns an empty string.
		/// </summary>
		public string getBotLevelName(int botlv = 0)
		{
			if (botlv == 0)
			{
				botlv = this.botLevel;
			}
			string result = "";
			switch (botlv)
			{
			case 1:
				result = Loader.LanguageManager.GetString(722);
				break;
			case 2:
				result = Loader.LanguageManager.GetString(32);
				break;
			case 3:
				result = Loader.LanguageManager.GetString(411);
				break;
			case 4:
				result = Loader.LanguageManager.GetString(817);
				break;
			}
			return result;
		}

		/// <summary>
		/// Uses the same scheme for bot weapons: 0 falls back to botWeapon (default 7). Codes 7, 1,
		/// 2 and 4 have texts, and anything else gives an empty string.
		/// </summary>
		public string getBotWeaponName(int botweapon = 0)
		{
			if (botweapon == 0)
			{
				botweapon = this.botWeapon;
			}
			string result = "";
			switch (botweapon)
			{
			case 7:
				result = Loader.LanguageManager.GetString(724);
				break;
			case 1:
				result = Loader.LanguageManager.GetString(98);
				break;
			case 2:
				result = Loader.LanguageManager.GetString(99);
				break;
			case 4:
				result = Loader.LanguageManager.GetString(104);
				break;
			}
			return result;
		}

		/// <summary>
		/// Builds the same three-digit channel prefix plus display id as
		/// ClientRoom.RoomIdwithChannel, but returns it typed as object.
		/// </summary>
		internal object RoomIdwithChannel()
		{
			string text = "";
			text = string.Format("{0:000}", (int)((double)this.roomId / Math.Pow(2.0, 38.0)));
			return text + this.roomDisplayId;
		}
	}
}
