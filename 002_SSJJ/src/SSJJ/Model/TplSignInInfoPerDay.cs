/*
 * Data row for one sign-in reward: item, duration and amount.
 */
namespace SSJJ.Model
{
    public class TplSignInInfoPerDay
    {
        public int id = 0;
        public int type = 0;          //  每日签到/ 累计签到
        public int itemID = 0;
        public int time = 0;          //  时效
        public int amount = 0;        //  数量
    }
}
