using System;

namespace SSJJ.Model
{
    /// <summary>
    /// 玩家状态字段标志
    /// </summary>
    public partial class PlayerStateTypeConstant
    {
        /// <summary>
        /// 无跳
        /// </summary>
        public static uint PLAYER_BIGJUMP_FLAG = 1 << 3;
        /// <summary>
        ///光
        /// </summary>
        public const uint PLAYER_INVINCIBLE_FLAG = 1 << 0;

        /// <summary>
        /// 加速
        /// </summary>
        public const uint PLAYER_ACCELERATE_FLAG = 1 << 1;

        /// <summary>
        /// 无枪
        /// </summary>
        public const uint PLAYER_DISARM_FLAG = 1 << 2;

        /// <summary>
        /// 飞行
        /// </summary>
        public static uint PLAYER_FLY_FLAG = 1 << 7;

        /// <summary>
        /// 飞行加速
        /// </summary>
        public static uint PLAYER_FLY_SPRINT_FLAG = 1 << 8;

        /// <summary>
        /// Shares bit 4 with PLAYER_WEAPON_FLASH_FLAG; the bits are only unique within the field
        /// each flag is tested against.
        /// </summary>
        public const uint PLAYER_SOULLINK_FLAG = 1 << 4;

        /// <summary>
        /// 死神召唤技能
        /// </summary>
        public const Int32 PLAYER_DEATHCALL_FLAG = 1 << 5;

        /// <summary>
        /// 闪光模式（单放枪时）
        /// </summary>
        public const Int32 PLAYER_WEAPON_FLASH_FLAG = 1 << 4;

        /// <summary>
        /// 模糊技能
        /// </summary>
        public const Int32 PLAYER_BLUR_FLAG = 1 << 5;

        /// <summary>
        /// 能量护盾技能
        /// </summary>
        public const Int32 PLAYER_ENERGYSHIELD_FLAG = 1 << 6;

        /// <summary>
        /// 人肉盾牌
        /// </summary>
        public const Int32 PLAYER_HUMAN_SHIELD_FLAG = (1 << 10);

        /// <summary>
        /// 隐身技能
        /// </summary>
        public const Int32 PLAYER_STEALTH1_FLAG = (1 << 11);

        /// <summary>
        /// 隐身技能
        /// </summary>
        public const Int32 PLAYER_STEALTH2_FLAG = (1 << 12);

        /// <summary>
        /// 隐身技能
        /// </summary>
        public const Int32 PLAYER_STEALTH3_FLAG = (1 << 13);

        /// <summary>
        /// 补弹包技能
        /// </summary>
        public const Int32 PLAYER_AMMUNITIONPACKAGE_FLAG = (1 << 15);

        /// <summary>
        /// 医疗包技能
        /// </summary>
        public const Int32 PLAYER_MEDICALPACKAGE_FLAG = (1 << 16);

        /// <summary>
        /// 复活队友技能
        /// </summary>
        public const Int32 PLAYER_HELPRELIVE_FLAG = (1 << 19);

        /// <summary>
        /// 玩家处于复活状态
        /// </summary>
        public const Int32 PLAYER_RELIVEING = (1 << 20);

        /// <summary>
        /// 使用血清
        /// </summary>
        public const Int32 PLAYER_USEING_ANTIDOTE_FLAG = (1 << 27);

        /// <summary>
        /// 死神属性
        /// </summary>
        public const Int32 PLAYER_BEDEATHCALL_FLAG = (1 << 30);

        /// <summary>
        /// 人类角色的高度标志
        /// </summary>
        public const Int32 PLAYER_HUMAN_UPSPEED_FLAG = (1 << 9);

        /// <summary>
        /// 增射速
        /// </summary>
        public const Int32 Weapon_Add_FireRate_FLAG = 1 << 19;

        /// <summary>
        /// 致幻弹减速
        /// </summary>
        public const Int32 PLAYER_WARRANT_DECELERATE_FLAG = 1 << 14;

        /// <summary>
        /// 隐形
        /// </summary>
        public const Int32 PLAYER_HIDE = 1 << 17;

        /// <summary>
        /// 能量护盾加速
        /// </summary>
        public const Int32 PLAYER_ENERGYSHIELD_SPEED_FLAG = 1 << 18;

        /// <summary>
        /// 遮罩队友移动（改变队友角色等等）
        /// </summary>
        public const Int32 PLAYER_MASKMOVE_TEAM = 1 << 21;

        /// <summary>
        /// 鸭子起跳标志
        /// </summary>
        public const uint PLAYER_SPACEDUCKJUMP_UP = 1 << 22;

        /// <summary>
        /// 鸭子下落标志
        /// </summary>
        public const uint PLAYER_SPACEDUCKJUMP_DOWN = 1 << 23;

        /// <summary>
        /// 玩家是否在梯子上的标志
        /// </summary>
        public const uint PLAYER_ONLADDERS_FLAG = (1 << 24);

        /// <summary>
        /// 玩家处在特殊滑行区域
        /// </summary>
        public const uint PLAYER_ONTHRUSTAREAMOVE_FLAG = (1 << 25);

        /// <summary>
        /// 玩家走正常摩擦力的标志
        /// </summary>
        public const uint PLAYER_NORMAL_FRICTION_FLAG = (1 << 26);

        /// <summary>
        /// 限制玩家移动时间标志
        /// </summary>
        public const uint PLAYER_NOT_MOVE_FLAG = (1 << 28);

        /// <summary>
        /// 跳跃的时候进入冲刺状态
        /// </summary>
        public const uint PLAYER_MOVE_SPRINT_FLAG = (1 << 29);

        /// <summary>
        /// 二段跳
        /// </summary>
        public const uint PLAYER_SECOND_JUMP_FLAG = (1u << 31);

        /// <summary>
        /// 换枪的时间间隔
        /// </summary>
        public const int MAX_DISARM_CHANGE_TIME = 500;

        /// <summary>
        /// 最大的无敌状态时间间隔
        /// </summary>
        public const int MAX_INVININCIBLE_CHANGE_TIME = 500;

        /// <summary>
        /// Stealth levels compared with ==, not bit flags.
        /// </summary>
        public const int PLAYER_NO_STEALTH = 0;
        public const int PLAYER_STEALTH_ALPHA = 1;
        public const int PLAYER_STEALTH = 2;
        public const int DETSCTOR_PLAYER_NO_STEALTH = 3;
        //非探测者看到的玩家透明状态
        public const int DETSCTOR_PLAYER_STEALTH_ALPHA = 4;

        /// <summary>
        /// 玩家是否处于隐身状态
        /// </summary>
        public static bool playerInStealth(int stealthFlag)
        {
            if (stealthFlag == PlayerStateTypeConstant.PLAYER_STEALTH_ALPHA || stealthFlag == PlayerStateTypeConstant.PLAYER_STEALTH || stealthFlag == PlayerStateTypeConstant.DETSCTOR_PLAYER_STEALTH_ALPHA)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 检查Stealth的标志
        /// </summary>
        public static bool hasPlayerStealthFlag(int playerStateFlag)
        {
            if ((playerStateFlag & PlayerStateTypeConstant.PLAYER_STEALTH1_FLAG) > 0 ||
                (playerStateFlag & PlayerStateTypeConstant.PLAYER_STEALTH2_FLAG) > 0 ||
                (playerStateFlag & PlayerStateTypeConstant.PLAYER_STEALTH3_FLAG) > 0)
            {
                return true;
            }

            return false;
        }
    }
}
