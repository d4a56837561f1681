/*
 * Declares ranking codes and two row types for leaderboard data. RankType holds board codes 1 to 7
 * and period codes 1 to 4, so the two sets overlap in value and a value only has meaning with its
 * context. The codes are static fields, not const, so other code can reassign them.
 * CountryRankBean and ClientRankBean hold plain row fields, with no behaviour of their own.
 */
using UnityEngine;
using SSJJ.Manager;

namespace SSJJ.Model
{
    public static class RankType
    {
        public static int FREE_EXP = 1;
        public static int FREE_KILL_NUM = 2;
        public static int FREE_HEAD_KILL = 3;
        public static int FREE_GP = 4;

        public static int RACE_INTEGRAL = 5;
        public static int RACE_KING = 6;

        public static int TEAM_INTEGRAL = 7;

        /// <summary>
        /// Period codes reuse the values 1 to 4 that also name boards above.
        /// </summary>
        public static int TYPE_DAYE = 1;
        public static int TYPE_WEEK = 2;
        public static int TYPE_MONTH = 3;
        public static int TYPE_ALL = 4;
    }

    /// <summary>
    /// 国家排行类
    /// </summary>
    public class CountryRankBean
    {
        public int did = 0;
        public string country = "";
        public int winNum = 0;
        public int failNum = 0;
        public int winPer = 0;
        /// <summary>
        /// curRank and lastRank sit side by side so a rank change can be worked out from one row.
        /// </summary>
        public int curRank = 0;
        public int lastRank = 0;

        public int allNumber = 0;
        public int userTotal = 0;
    }

    /// <summary>
    /// 玩家排行类
    /// </summary>
    public class ClientRankBean
    {
        public int did = 0;
        public int charId = 0;
        public string country = "";
        public string charName = "";
        public int lv = 0;
        public string teamName = "";
        public int number = 0;
        public int curRank = 0;
        public int lastRank = 0;

        public int allNumber = 0;
        public int userTotal = 0;

        /// <summary>
        /// A second set of rank, previous-rank and total fields kept alongside the main trio, all
        /// defaulting to zero.
        /// </summary>
        public int curRankLogin =0;
        public int lastRankLogin = 0;
        public int userTotalLogin = 0;
    }


    


}
