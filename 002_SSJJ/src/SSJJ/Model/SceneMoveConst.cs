/*
 * Holds scene-wide movement settings as static state: gravity, three jump launch speeds, and two
 * switches. parse updates them from a space-separated "key:value" string. getJumpVelocity picks a
 * launch speed from the player's career through PlayerCareerConstant. Because the values are
 * static and parse only touches keys it finds, any setting missing from a later string keeps its
 * earlier value.
 */
using LitJson;
using SSJJ.Utility;
using System;

namespace SSJJ.Model
{
    public class SceneMoveConst
    {
        /// <summary>
        /// 重力
        /// </summary>
        private static int worldGravity = 2032;

        /// <summary>
        /// 人类的向上加速度
        /// </summary>
        private static int humanityJumpVelocity = 780;

        /// <summary>
        /// 敌人的向上加速度
        /// </summary>
        private static int dounJumpVelocity = 780;

        /// <summary>
        /// 角色的向上加速度
        /// </summary>
        private static int heroJumpVelocity = 780;

        /// <summary>
        /// 游戏在使用toc_warStart以后会把HasBigJump这个标签转换为jumpDamage, 1就是开启跳跃受到伤害关闭，0就是开启跳跃受到伤害开启
        /// </summary>
        private static bool jumpDamage = true;

        /// <summary>
        /// 角色在跳跃以后处于失重状态
        /// </summary>
        private static bool isWeightlessness = false;

        /// <summary>
        /// 重力
        /// </summary>
        /// <returns></returns>
        public static int getWorldGravity()
        {
            return SceneMoveConst.worldGravity;
        }

        /// <summary>
        /// 跳跃是否受到伤害
        /// </summary>
        /// <returns></returns>
        public static bool getJumpDamage()
        {
            return jumpDamage;
        }

        public static bool getIsWeightlessness()
        {
            return isWeightlessness;
        }

        /// <summary>
        /// 角色的场景的重力
        /// </summary>
        public static void parse(string data)
        {
            // A null string leaves every setting as it was.
            if (data == null)
                return;
            // Tokens are split on single spaces, so a double space yields an empty token, which
            // the Length check below skips.
            string[] vs = data.Split(new char[] {' '});

            foreach(string v in vs)
            {
                string[] key_value = v.Split(new char[] {':'});
                // Tokens without a colon, and keys not listed in the switch, are ignored without
                // error. For "a:b:c" only "b" is read as the value.
                if (key_value.Length > 1)
                {
                    switch (key_value[0])
                    {
                        case "worldGravity":
                            // Int32.Parse throws on a value that is not an integer, which stops
                            // parsing and leaves the remaining tokens unapplied. For example,
                            // "worldGravity:1800 jumpDamage:0" sets gravity to 1800 and jumpDamage
                            // to false.
                            worldGravity = Int32.Parse(key_value[1]);
                            break;
                        case "humanityJumpVelocity":
                            humanityJumpVelocity = Int32.Parse(key_value[1]);
                            break;
                        case "dounJumpVelocity":
                            dounJumpVelocity = Int32.Parse(key_value[1]);
                            break;
                        case "heroJumpVelocity":
                            heroJumpVelocity = Int32.Parse(key_value[1]);
                            break;
                        case "jumpDamage":
                            // Any non-zero integer turns the switch on; only 0 turns it off.
                            jumpDamage = 0 == Int32.Parse(key_value[1]) ? false : true;
                            break;
                        case "isWeightlessness":
                            isWeightlessness = 0 == Int32.Parse(key_value[1]) ? false : true;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// 根据角色的种类得到角色跳跃的初速度
        /// </summary>
        /// <param name="playerCareer"></param>
        /// <returns></returns>
        public static int getJumpVelocity(string playerCareer)
        {
            // The default is the humanity speed. A hero gets heroJumpVelocity, and any career that
            // is neither hero nor humanity gets dounJumpVelocity. All three start at 780, so the
            // choice only matters after parse changes them.
            int ret = humanityJumpVelocity;

            if (PlayerCareerConstant.isHero(playerCareer))
            {
                ret = heroJumpVelocity;
            }
            else if (!PlayerCareerConstant.isHumanity(playerCareer))
            {
                ret = dounJumpVelocity;
            }

            return ret;
        }

    }
}
