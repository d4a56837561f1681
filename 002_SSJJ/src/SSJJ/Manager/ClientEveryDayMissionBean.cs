/*
 * Daily mission progress record: activity and mission ids, completion count, reward-claimed flag
 * and info time.
 */
using SSJJ.Model;

namespace SSJJ.Manager
{
    public class ClientEveryDayMissionBean
    {
        public int activityId = 0;
        public int missionId = 0;
        public int completeNum = 0;
        public bool rewarded = false;
        public long infoDate = 0;//当前信息时间
    }
}
