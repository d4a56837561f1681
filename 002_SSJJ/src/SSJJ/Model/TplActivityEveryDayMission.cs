/*
 * Data row for a daily activity mission: race kind, required count and owning activity id.
 */
namespace SSJJ.Model
{
    public class TplActivityEveryDayMission
    {
        public int id;                          // - 任务id
        public int raceId;                       // - 比赛种类
        public int num;                      // - 次数
        public int activityId;                  // - 活动id
    }
}
