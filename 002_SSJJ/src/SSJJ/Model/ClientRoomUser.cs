/*
 * Per-user room state. A new entry starts on team 2 at level 1, not ready and outside the game
 * server.
 */
namespace SSJJ.Model
{
	public class ClientRoomUser
	{
		public int timer;

		public int dId = 0;

		public string playerName = "";

		public long characterId = 0L;

		public int readyGame = 0;

		public bool inGameServer = false;

		public int team = 2;

		public int lv = 1;

		public string teamName = "";

		public bool observerFlag = false;

		public int teamId = 0;

		public long lastInviteTime = 0L;
	}
}
