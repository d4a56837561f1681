/*
 * Holds chat text templates for revive events and picks one by integer index. The %s1 and %s2
 * placeholders stay in the text, since nothing here replaces them, so the caller must substitute
 * the player names.
 */
namespace SSJJ.Model.Constants
{
    public class BattleMessageConstant
    {
        public const string RELIVEPLAYER_GOODTOPPRAISEK = "%s1将倒地的%s2救助复活,好顶赞!";
        public const string RELIVEPLAYER_NICEWORK = "%s1成功救助了%s2,干的漂亮!";
        public const string RELIVEPLAYER_BATTLE = "%s1机智的救助了%s2,瞬间扭转战局!";
        public const string RELIVEPLAYER_WIN = "%s1在关键时刻救助了%s2,胜利必将属于我们!";
        public const string RELIVE_ME = "%s1 向你求救：过路的高手，快99我!";
        public const string RELIVE_ME_COMEBACK = "%s1 向你求救：救我！走近我，使用救助箱进行救助吧！";
        public const string RELIVE_ME_THANKS = "%s1 向你求救：9我9我9我，谢谢哈";
        public const string RELIVE_ME_LOOKOUT = "%s1 向你求救：大神救救我吧，小心周围的敌人!";
        public const string RELIVE_ME_HPMAX = "%s1 向你求救：好人救我，你将会恢复满血量和弹匣!";

        /// <summary>
        /// Maps 0 to 3 onto the four revive announcements in declaration order. Any other value,
        /// negative or 4 and above, yields an empty string, so a caller drawing a random index must
        /// keep it in the range 0 to 3.
        /// </summary>
        public static string GetRelivePlayerMessage(int seed)
        {
            switch (seed)
            {
                case 0:
                    return RELIVEPLAYER_GOODTOPPRAISEK;
                case 1:
                    return RELIVEPLAYER_NICEWORK;
                case 2:
                    return RELIVEPLAYER_BATTLE;
                case 3:
                    return RELIVEPLAYER_WIN;
                default: return "";
            }
        }

        /// <summary>
        /// Same scheme with five templates, so valid indices run from 0 to 4. Any other value gives
        /// an empty string.
        /// </summary>
        public static string GetHelpMessage(int seed)
        {
            switch (seed)
            {
                case 0:
                    return RELIVE_ME;
                case 1:
                    return RELIVE_ME_COMEBACK;
                case 2:
                    return RELIVE_ME_THANKS;
                case 3:
                    return RELIVE_ME_LOOKOUT;
                case 4:
                    return RELIVE_ME_HPMAX;

                default: return "";
            }
        }
    }
}
