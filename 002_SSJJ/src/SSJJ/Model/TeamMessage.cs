/*
 * Plain data rows for team members, team details and team ranking. ClientTeamRankBean adds two
 * helpers: one maps team experience to a tier from 0 to 5, and one checks whether the member count
 * has reached the limit.
 */
using SSJJ.Manager;

namespace SSJJ.Model
{
    public class ClientTeamUserBean
    {
        public int id = 0;
        public int teamId = 0;
        public int charId = 0;
        public string playerName = "";
        public int lv = 1;
        public long teamExp = 0;
        public int teamLv = 0;
        public int jobFlag = 0;

        public long dateline = 0;
        public int status = 0;
        public long logoutTime = 0;
        public int avatarId = 0;
    }

    public class ClientTeamBean
    {
        public int teamId = 0;
        public string name = "";
        public int createCharId = 0;
        public int leaderCharId = 0;
        public string leaderName = "";
        public int mNumber = 0;
        public int mNumberLimit = 0;
        public long teamExp = 0;
        public int teamLv = 0;
        public string declaration = "";
        public string notice = "";
        public string homepage = "";
        public string qq = "";
        public string yy = "";
        public int rank = 0;
        public int battleEndNum = 0;
        public int winNum = 0;
        public int failNum = 0;
        public long dateline = 0;
        public int limit = 0;
        public int mode = 0; 
    }


    public class ClientTeamRankBean
    {
        public int teamId = 0;
        public string name = "";
        public string leaderName = "";
        public long teamExp = 0;
        public int teamLv = 0;
        public int mNumber = 0;
        public int mNumberLimit = 0;
        public string declaration = "";

        public int getTeamRankByExp()
        {
            // The bands are half-open, [low, high), so a value on a boundary goes to the higher
            // tier: 4500 gives 1, 250000 gives 2, and 6800000 or more gives 5.
            if (teamExp >= 0 && teamExp < 4500)
            {
                return 0;
            }
            else if (teamExp >= 4500 && teamExp < 250000)
            {
                return 1;
            }
            else if (teamExp >= 250000 && teamExp < 3000000)
            {
                return 2;
            }
            else if (teamExp >= 3000000 && teamExp < 4500000)
            {
                return 3;
            }
            else if (teamExp >= 4500000 && teamExp < 6800000)
            {
                return 4;
            }
            else if (teamExp >= 6800000)
            {
                return 5;
            }
            // Reached only for negative experience, which maps to tier 0.
            return 0;
        }
        public bool IsFull()
        {
            // Only an exact match counts as full; a member count above the limit returns false.
            if (mNumber == mNumberLimit)
            {
                return true;
            }
            return false;
        }
    }
}
