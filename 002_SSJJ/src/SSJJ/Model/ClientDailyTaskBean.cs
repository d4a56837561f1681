/*
 * Plain data holder for a daily-task panel: a score, four treasure-claimed flags and a list of
 * task entries.
 */
using System.Collections;

namespace SSJJ.Model
{
    public class ClientDailyTaskBean
    {
        public int score = 0;
        public bool firstTreasureGetFlag = false;
        public bool secondTreasureGetFlag = false;
        public bool thirdTreasureGetFlag = false;
        public bool fourthTreasureGetFlag = false;
        public ArrayList dailyTaskArr = null;
    }
}
