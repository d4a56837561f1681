/*
 * Dual pistols that fire one round per trigger: fire and canFire refuse once ShotsFired is 1 or
 * more, and AutoFire strips bit 64 from the command in that state. A shot chooses its spread from
 * movement state and Accuracy, spends a round through descreseClip, sets NextAttackTimer 210
 * ahead, adjusts Accuracy by the gap since LastFire and calls fireBullets. setFireAnim flips
 * specialMode on every call, so view animations 15 and 29 alternate shot by shot.
 */
using SSJJ.Data;
using SSJJ.Model.Entity;
using SSJJ.Manager;
using UnityEngine;
using SSJJ.Util;

namespace SSJJ.Model.Weapon
{
    public class Weapon_DOUBLE_DEAGLE : BaseWeapon
    {
        public Weapon_DOUBLE_DEAGLE ()
        {
            //名称
            WeaponName = "double_deagle";
            //攻击间隔
            AttackInterval = 210;
            //伤害
            damage = 53;
            //弹夹
            Clip = 14;
            //储备弹夹
            CarryClip = 56;
            //单个弹夹容量
            MaxClip = 14;
            //最大储备弹夹容量
            MaxCarryClip = 56;
            //穿透力
            penetration = 2;
            //伤害衰减]
            rangeModifier = 0.81f;
            spreadScaleY = 1;
            //匀速跑时的初始偏移量（枪械的精准程度）
            DefaultAccuracy = 0.9f;
            Accuracy = DefaultAccuracy;
            Type = 0;
        }


        public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
        {
            if (ShotsFired >= 1)
                return;
            ShotsFired++;

                // A weightless airborne player skips the 1.5 factor and is judged by speed and
                // crouch. At Accuracy 0.9 the values are 0.15, 0.009, 0.008 and 0.009 in branch
                // order.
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
                descreseClip(player);
                NextAttackTimer = player.ClientTime + AttackInterval;
                // A LastFire of 0 marks that there was no earlier shot, so the first round only
                // stores the time.
                if (LastFire == 0)
                    LastFire = player.ClientTime;
                else
                {
                    // Gaps shorter than 300 cost accuracy: a 50 gap gives 0.22 * 0.25 = 0.055,
                    // taking 0.9 to 0.845. Gaps above 300 raise Accuracy, up to 0.92.
                    Accuracy -= 0.22f * (0.3f - (float)(player.ClientTime - LastFire) / 1000.0f);
                    if (Accuracy > 0.92f)
                        Accuracy = 0.92f;
                    else if (Accuracy < 0.7f)
                        Accuracy = 0.7f;
                    LastFire = player.ClientTime;
                }
                this.fireBullets(player, seed, buttons);
                
        }

        //双持开枪动画不同设置
        public override void setFireAnim(PlayerEntity player)
        {
            // Because the flip comes before the test, consecutive calls alternate between
            // animations 15 and 29.
            specialMode = !specialMode;
            if (specialMode)
            {
                //发射动作
                //上半身动作
                AnimationManager.Instance.PlayTorsoAnimation(player, 15);
                AnimationManager.Instance.PlayMyAnimation(player, 15, true);    
            }
            else
            {
                AnimationManager.Instance.PlayTorsoAnimation(player, 15);
                AnimationManager.Instance.PlayMyAnimation(player, 29, true);    
            }               
        }

        //后坐力参数设置
        public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
        {
            player.PunchPitch += 3.0f;
        }

        public override bool canFire(int clientTime)
        {
            if (ShotsFired >= 1)
                return false;
            return base.canFire(clientTime);
        }

        public override BaseWeapon Clone()
        {
            Weapon_DOUBLE_DEAGLE weapon = new Weapon_DOUBLE_DEAGLE();
            weapon.Copy(this);
            return weapon;
        }

        public override float GetMaxSpeed(PlayerEntity player)
        {   
            return 615;
        }

        //双持武器自动开枪开镜改动
        public override void AutoFire(UserCmd cmd)
        {
            //如果已经开过一枪，则屏蔽开枪的cmd命令，只让开镜的cmd命令赋值
            if (ShotsFired == 1)
            {
                // Only bit 64 is cleared, so Buttons 65 becomes 1 and every other bit survives.
                cmd.Buttons &= ~64;
            }
        }
    }
}
