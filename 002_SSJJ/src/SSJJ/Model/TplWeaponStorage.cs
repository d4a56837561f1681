/*
 * Data row for one arsenal reward: item, kind, amount, duration, rate, beginRate and endRate, and
 * flags for lucky, ticker and chat announcements.
 */
namespace SSJJ.Model
{
    public class TplWeaponStorage
    {
        public int id = 0;
        public int position = 0;
        public int type = 0;
        public int kind = 0;
        public int itemId = 0;
        public int num = 0;     //数量
        public int time = 0;       //时长
        public int rate = 0;     //几分之几
        public bool luckyFlag = false;      //是否幸运 
        public bool noticeFlag = false;     //是否走马灯。
        public bool chatFlag = false;       //是否喊话。
        public int beginRate = 0;
        public int endRate = 0;

        /// <summary>
        /// Returns a fixed display name for arsenal types 1 to 6 and an empty string for any other
        /// type. These names are literal strings, not looked up through LanguageManager.
        /// </summary>
        public string getJHKname()
        {
            switch (this.type)
            {
                case 1: return "白银军火库";
                case 2: return "超级白银军火库";
                case 3: return "精英军火库 ";
                case 4: return "超级精英军火库 ";
                case 5: return "黄金军火库 ";
                case 6: return "超级黄金军火库";
                default: break;
            }
            return "";
        }
    }
}
