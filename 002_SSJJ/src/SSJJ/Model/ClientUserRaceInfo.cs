/*
 * Plain data holders for race users. LoginRaceUser is one member of a race room: it holds
 * readiness, an optional rank bean and display data. MatchProxy keeps these in its user list.
 * ClientRaceUserOverviewInfo carries one character's lifetime race counters, which
 * MatchProxy.addRacePop stores per character id.
 */
namespace SSJJ.Model
{
	public class LoginRaceUser
	{
		public int cId;
		/// <summary>
		/// Starts at -1 rather than 0 until a room id is assigned.
		/// </summary>
		public long raceRoomId = -1;
		public bool isReady = false;
		public RankUserBean rankBean = null;
		public string cName = null;
		public int lv = 0;
		public string teamName = null;
		public int defaultAvatar = 0;
	}

    public class ClientRaceUserOverviewInfo
    {
        public int cId;
        public int winNum;
        public int runNum;//逃跑的次数
        public int killNum;
        public int deadNum;
        public int headKillNum;
        /// <summary>
        /// 总对局场次
        /// </summary>
        public int battleNum;
        /// <summary>
        /// 已结束对局场次
        /// </summary>
        public int battleEndNum;
        //赛季期间开始的有效对局场次
        public int seasonStartGameNum;
    }
}
