/*
 * Holds the integer game mode codes as constants. Two-digit codes extend a one-digit parent: 31
 * and 32 follow TEAM (3), 41 to 45 follow SPRECIAL (4), and 51 to 57 follow PERSON (5). Because
 * these are const, each value is copied into compiled callers, so changing one means rebuilding
 * every assembly that uses it.
 */
using UnityEngine;

namespace SSJJ.Model {
    public static class GameModeType {
        public const int COMPETETIVE_MODE = 1;//竞技模式
        public const int BOMB = 2;//炸弹模式
        public const int TEAM = 3;//组队模式
        public const int TEAM_ALL = 31;//全面模式
        public const int JOY_TEAM = 32;//欢乐组队
        public const int SPRECIAL = 4;
        public const int PERSON = 5;
        public const int SPRECIAL_KNIFE = 41;//特攻刀
        public const int SPRECIAL_AWP = 42;//特攻AWP
        public const int SPRECIAL_HANDGUN = 43;//特攻手枪
        public const int SPRECIAL_GRENADE = 44;//特攻榴弹
        public const int SPRECIAL_SANDAN = 45;//特攻孙丹
        public const int PERSON_ALL_WEAPONS_FREE = 51;//个人练习（免费）
        public const int PERSON_KNIFE = 52;//个人练习（刀）
        public const int PERSON_AWP = 53;//个人练习（AWP）
        public const int PERSON_HANDGUN = 54;//个人练习（手枪）
        public const int PERSON_GRENADE = 55;//个人练习（榴弹）
        public const int PERSON_SUBMACHINE_GUN = 56;//个人练习（冲锋枪）
        public const int PERSON_SANDAN = 57;//个人练习（孙丹）
        /// <summary>
        /// KING_OF_GUN is 9, the same value as GUN_MASTER, so a check against either matches both,
        /// and a switch cannot list both as case labels.
        /// </summary>
        public const int KING_OF_GUN = 9;//枪王模式
        /// <summary>
        /// PERSON_SHOTGUN reuses 57 with PERSON_SANDAN, so a mode code of 57 cannot tell the two
        /// apart.
        /// </summary>
        public const int PERSON_SHOTGUN = 57;//个人练习（孙丹）现版本为霰弹枪
        public const int VARIATION_EVIL = 6;
        public const int HERO = 7;// ""英雄模式""
        public const int JOY_BOMB = 8;// 欢乐团队炸弹
        public const int GUN_MASTER = 9;// 枪王对决
        public const int TEAM_GUN_MASTER = 10;// 团队枪王
        public const int TEAM_MASTER = 11;// 团队王牌
        public const int DEATH_MATCH = 12;//死斗模式
        public const int DEATH_BOMB = 13; //死斗炸弹
        public const int FINAL_VARIATION = 14;//基因组队
        public const int GHOST_VARIATION = 17;//幽灵模式
        public const int KNIFE_SOLDIER = 15;//刀王模式
        public const int SUPER_VARIATION = 16;// 激斗组队
        public const int TOWER_DEFENCE = 18;//防守模式
        public const int BIG_HEAD = 19;//巨头模式
        public const int VARIATION_AWAKEN = 20;//AWAKEN
        public const int GHOST_BOMB = 23;// 幽魂炸弹
        public const int TEAM_HERO = 24;// 极限射击
        public const int HIDE_AND_SEEK = 25;//警匪训练
        public const int BLADE_STRONGHOLD = 26;
        public const int EXPLODE_GOLD = 27;// 爆头KING
        public const int MECHWARRIOR = 29;// 机甲模式
        /// <summary>
        /// ROBOT uses 2003, outside both the small codes above and the 1001-based series below.
        /// </summary>
        public const int ROBOT = 2003;//机器人模式
        public const int ROB_CHICKEN = 34;//吃鸡模式
        public const int BIG_HEAD_KNIFE = 35;//炫刀模式
        public const int BIG_HEAD_SNIPER = 36;//狙巨头
        public const int ROB_CHICKEN_GROUP = 37;//组队吃鸡
        //PVE模式 从1001开始后面的几几为一个PVE的分类 (不是guildMode数据源)
        public const int ZOMBIE_SIEGE = 1001; //生存集权PVE模式
        public const int ZOMBIE_SIEGE2 = 1002;
        public const int ZOMBIE_SIEGE3 = 1003;
    }
}
