/*
 * Data row for a gather-friends task: required level, player count and minimum matches, linked to
 * an activity.
 */
namespace SSJJ.Model
{
    public class TplActivityGatherFriends
    {
        public int id;                          // - 任务id
        public int reqLv;                       // - 要求角色等级
        public int reqNum;                      // - 要求人数
        public int activityId;                  // - 活动id
        public int reqMatches;                  //  - 最少挑战次数
    }
}
