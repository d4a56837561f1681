/*
 * Daily-task reward values and per-task progress. IsCompleted compares progress with the
 * ConditionValue of the task's row in the lobby's "taskperday" template table.
 */
using System;
using System.Collections;
using SSJJ.Manager;
using SSJJ.Model;
using Loader;

namespace SSJJ.Model
{
    public class DailyTaskAwardBean
    {
        public int addExp = 0;
        public int addGp = 0;
        public int addGold = 0;
        public int addScore = 0;
        public string itemString = "";
    }

    public class DailyTaskData
    {
        public int taskId = 0;
        public int completeNums = 0;
        public int isGetedReward = 0;
        public int order = 0;

        public int IsCompleted()
        {
            Hashtable tplTable = LobbyManager.Instance.tpDataList["taskperday"] as Hashtable;
            Hashtable item = tplTable[taskId] as Hashtable;
            // Throws if the template table or the task's row is missing.
            int need  = Convert.ToInt32(item["ConditionValue"]);
            // Returns 0 when done but the reward is unclaimed, 2 when done and claimed, and 1 when
            // not done. For example, need 5 with completeNums 5 and isGetedReward 0 gives 0.
            if (completeNums >= need)
            {
                if (isGetedReward > 0)
                    return 2;
                return 0;
            }
            return 1;
        }

    }
}
