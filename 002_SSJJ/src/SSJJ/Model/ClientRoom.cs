/*
 * Client view of one room, with display fields and helpers that pull the channel out of the packed
 * room id.
 */
using System;

namespace SSJJ.Model
{
	public class ClientRoom
	{
		public string roomName = "";

		public long roomId = 0L;

		public long roomDisplayId = 0L;

		public int raceType = 0;

		public int subRaceType = 0;

		public int limitNumber = 0;

		public int accessNumber = 0;

		public int sceneId = 0;

		public int status = 0;

		public bool isJoin = true;

		public bool isEncrypt = false;

		public int ruleType = 0;

		public int ruleValue = 0;

		public string createCharName = "";

		public int reLiveTime = 3;

		public int gameStatus = 0;

		public int gameLimitNumber = 0;

		public string battleTeamName = "";

		public bool observerFlag = false;

		public int battleNumber = 0;

		public bool teamRelateFlag = false;

		public bool countryRelateFlag = false;

		private int friendNumber = 0;

		public bool isGmCreated = false;

		public bool onlyGMJoinObserver = false;

		/// <summary>
		/// Returns the display id, not the internal roomId.
		/// </summary>
		public long getRoomId()
		{
			return this.roomDisplayId;
		}

		/// <summary>
		/// The channel is roomId divided by 2^38 and padded to three digits, and the display id is
		/// appended to it. Example: channel 5 with display id 12 gives 00512.
		/// </summary>
		public string RoomIdwithChannel()
		{
			string text = "";
			text = string.Format("{0:000}", (int)((double)this.roomId / Math.Pow(2.0, 38.0)));
			return text + this.roomDisplayId;
		}

		/// <summary>
		/// Uses the same division as RoomIdwithChannel but returns the bare channel number.
		/// </summary>
		public int getRoomChannelId()
		{
			return (int)((double)this.roomId / Math.Pow(2.0, 38.0));
		}
	}
}
