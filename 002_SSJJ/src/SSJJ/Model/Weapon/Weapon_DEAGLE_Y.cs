/*
 * A semi-automatic pistol: fire takes one shot, then both fire and canFire refuse while ShotsFired
 * is 1 or more. Each accepted shot picks a spread from movement state and Accuracy, spends a
 * round, schedules NextAttackTimer and hands off to fireBullets.
 */
using SSJJ.Data;
using SSJJ.Model.Entity;
using SSJJ.Manager;
using UnityEngine;
using SSJJ.Util;

namespace SSJJ.Model.Weapon
{
    public class Weapon_DEAGLE_Y : BaseWeapon
    {
        public Weapon_DEAGLE_Y ()
        {
            //名称
            WeaponName = "deagle_y";
            Type = 0;
            //攻击间隔
            AttackInterval = 225;
            //伤害
            damage = 53;
            //弹夹
            Clip = 9;
            //储备弹夹
            CarryClip = 36;
            //单个弹夹容量
            MaxClip = 9;
            //最大储备弹夹容量
            MaxCarryClip = 36;
            //穿透力
            penetration = 2;
            //伤害衰减]
            rangeModifier = 0.81f;
            spreadScaleY = 1;
            //匀速跑时的初始偏移量（枪械的精准程度）
            DefaultAccuracy = 0.9f;
            Accuracy = DefaultAccuracy;
        }

        //射击参数设置
        public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
        {
            if (ShotsFired >= 1)
                return;
            ShotsFired++;
            // Being airborne outranks speed, and a weightless airborne player falls through to the
            // speed and crouch checks. At Accuracy 0.9 the spread is 0.15 airborne, 0.009 above
            // speed 13, 0.008 standing and 0.009 crouched.
            if (!player.OnGround && !isWeightlessness)
            {
               spread = 1.5f * (1.0f - this.Accuracy);
            }
            else if (player.Length2D > 13.0f)
            {
                spread = 0.09f * (1.0f - this.Accuracy);
            }
            else if (player.DuckState == 0)
            {
                spread = 0.08f * (1.0f - this.Accuracy);
            }
            else
            {
                spread = 0.09f * (1.0f - this.Accuracy);
            }
            Clip--;
            NextAttackTimer = player.ClientTime + AttackInterval;
            // A LastFire of 0 means there was no earlier shot, so the first shot leaves Accuracy
            // unchanged.
            if (LastFire == 0)
                LastFire = player.ClientTime;
            else
            {
                // Gaps under 300 lower Accuracy and longer gaps raise it. A 100 gap costs 0.22 *
                // 0.2 = 0.044, taking 0.9 to 0.856. A 500 gap adds 0.044 and the result is clamped
                // to 0.92.
                Accuracy -= 0.22f * (0.3f - (float)(player.ClientTime - LastFire) / 1000.0f);
                if (Accuracy > 0.92f)
                    Accuracy = 0.92f;
                else if (Accuracy < 0.7f)
                    Accuracy = 0.7f;
                LastFire = player.ClientTime;
            }
            this.fireBullets(player, seed, buttons);
        }

        //后坐力参数设置
        public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
        {
            // Recoil is a fixed pitch kick; seed and weightlessness are ignored.
            player.PunchPitch += 2.8f;
        }

        public override bool canFire(int time)
        {
            if (ShotsFired >= 1)
                return false;
            return base.canFire(time);
        }

        public override BaseWeapon Clone()
        {
            BaseWeapon weapon = new Weapon_DEAGLE_Y();
            weapon.Copy(this);
            return weapon;
        }

        public override float GetMaxSpeed(PlayerEntity entity)
        {
            return 615;
        }

    }


}
