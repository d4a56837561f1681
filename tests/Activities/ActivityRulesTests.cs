/*
 * Tests the daily-task and mastery rules on plain data, with no scene. Each test writes into the
 * shared LobbyManager singleton (a task table, or userInfo) and undoes that in finally, so later
 * tests don't inherit the change.
 */
using System.Collections;
using SSJJ.Manager;
using SSJJ.Model;
using Xunit;

namespace Tests.Activities
{
    /// <summary>The rules the daily tasks and the masteries rest on: a task's state from its table row, the
    /// server's mastery answer and the points a level leaves.</summary>
    public class ActivityRulesTests
    {
        [Fact]
        public void ATaskIsUnfinishedFinishedOrClaimedByItsRowsCount()
        {
            var lobby = LobbyManager.Instance;
            // Task 2's row asks for 3 completions. The Clear() in finally empties every table, not
            // only this one.
            lobby.tpDataList["taskperday"] = new Hashtable { { 2, new Hashtable { { "ConditionValue", "3" } } } };
            try
            {
                // Against a goal of 3, two done gives 1, three gives 0, and four with the reward
                // taken gives 2.
                Assert.Equal(1, new DailyTaskData { taskId = 2, completeNums = 2 }.IsCompleted());
                Assert.Equal(0, new DailyTaskData { taskId = 2, completeNums = 3 }.IsCompleted());
                Assert.Equal(2, new DailyTaskData { taskId = 2, completeNums = 4, isGetedReward = 1 }.IsCompleted());
            }
            finally { lobby.tpDataList.Clear(); }
        }

        [Fact]
        public void TheMasteryAnswerGivesResetsFreeGpAndLevelsAndALevelItsPoints()
        {
            var lobby = LobbyManager.Instance;
            var old = lobby.userInfo;
            try
            {
                lobby.userInfo = new UserInfo { lv = 10 };
                var mastery = new MasteryPoxy();
                // As the asserts read this answer, "0" is the reset count and "100" the free-GP
                // flag. Each other key is a skill id mapped to its level: skill 3 at 4, skill 11
                // at 1.
                mastery.initData(new ArrayList { new Hashtable { { "0", 2 }, { "100", 1 }, { "3", 4 }, { "11", 1 } } });
                Assert.Equal(2, mastery.resetTimes);
                Assert.True(mastery.HasGetFreeGP);
                Assert.Equal(4, mastery.masteryList[3]);
                Assert.Equal(1, mastery.masteryList[11]);
                Assert.Equal(5, mastery.GetMasteryPoint());
                Assert.False(mastery.isNowPlayer());

                // The same skill levels at player level 4 give 0 points, so GetMasteryPoint reads
                // userInfo on each call.
                lobby.userInfo = new UserInfo { lv = 4 };
                Assert.Equal(0, mastery.GetMasteryPoint());
                var fresh = new MasteryPoxy();
                fresh.initData(new ArrayList { new Hashtable { { "0", 0 }, { "100", 0 } } });
                Assert.True(fresh.isNowPlayer());
            }
            finally { lobby.userInfo = old; }
        }
    }
}
