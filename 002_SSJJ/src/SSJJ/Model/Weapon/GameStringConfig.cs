/*
 * Holds display names for hero weapons and two announcement templates whose %s1 and %s2
 * placeholders are left for the caller to fill.
 */
namespace SSJJ.Model.Weapon
{
    public class GameStringConfig
    {
        public const string RPK_HERO_USEDNAME = "雷霆之怒";
        public const string AWM_HERO_USEDNAME = "炎魔咆哮";
        public const string SANDAN_HERO_USEDNAME = "末日审判";
        public const string M4A1_HERO_USEDNAME = "圣光骑士";
        public const string AK47_HERO_USEDNAME = "魔龙骑士";
        public const string USEHEROWEAPON_LOGIN = "%s1携带英雄武器%s2参战！";
        public const string USEHEROWEAPON_LOGOUT = "%s1携带英雄武器%s2退出了战场。";
    }
}
