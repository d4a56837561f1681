/*
 * Dual automatic guns with a switchable three-round burst. secondaryAttack toggles
 * notResetSpecialMode with a 100 debounce. In burst mode, fire shoots one round and sets
 * burstModeShotsFired to 2; PostFrame then fires the two queued rounds through fireRemaining, each
 * once more than 50 has passed since LastFire. Both modes share the spread, ammo and timer steps
 * and differ only in the Accuracy step factor. setFireAnim plays one fixed animation in burst mode
 * and otherwise alternates two animations using LeftGunFire.
 */
using SSJJ.Data;
using SSJJ.Manager;
using SSJJ.Model.Entity;
using SSJJ.Network;
using UnityEngine;

namespace SSJJ.Model.Weapon
{
	public class Weapon_DOUBLE_FMG_DARK : BaseWeapon
	{
		/// <summary>
		/// This starts true, so on a fresh instance the first non-burst setFireAnim call flips it
		/// to false and plays animation 29.
		/// </summary>
		private bool LeftGunFire = true;

        public Weapon_DOUBLE_FMG_DARK ()
        {
            //名称
            WeaponName = "double_fmg_dark";
            //攻击间隔
            AttackInterval = 90;
            NextAttackTimer = 0;
            //伤害
            damage = 22;
            //弹夹
            Clip = 70;
            //储备弹夹
            CarryClip = 140;
            //单个弹夹容量
            MaxClip = 70;
            //最大储备弹夹容量
            MaxCarryClip = 140;
            //穿透力
            penetration = 2;
            //伤害衰减
            rangeModifier = 0.84f;
            spreadScaleY = 0.8f;
            accuracyDivisor = 200;
            accuracyOffset = 0.45f;
            maxInaccuracy = 1.0f;
            Type = 1;
            HasBayonet = true;
        }

        //后坐力参数设置
        public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
        {
            // Only the airborne branch uses different arguments; the isRunKickBack, standing and
            // crouched branches pass the same values.
            if (isRunKickBack(player, isWeightlessness))
            {
                baseKickBack(player, seed, 1f, 0.175f, 0.125f, 0.01f, 2.2f, 1f, 6);
            }
            else if (!player.OnGround)
            {
                baseKickBack(player, seed, 1.2f, 0.2f, 0.23f, 0.01f, 2.5f, 1.15f, 9);
            }
            else if (player.DuckState == 0)
            {
                baseKickBack(player, seed, 1f, 0.175f, 0.125f, 0.01f, 2.2f, 1f, 6);
            }
            else
            {
                baseKickBack(player, seed, 1f, 0.175f, 0.125f, 0.01f, 2.2f, 1f, 6);
            }
        }

        //射击参数设置
        public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
        {
            // ShotsFired is counted but never checked in this class, so fire runs on every call.
            ShotsFired++;           
            if (notResetSpecialMode)
            {
                if (!player.OnGround && !isWeightlessness)
                {
                    // Spread scales with Accuracy directly: at 0.9 it is 0.3915 airborne and
                    // 0.0315 otherwise. A weightless airborne player gets the ground value.
                    this.spread = 0.435f * this.Accuracy;
                }
                else
                {
                    this.spread = 0.035f * this.Accuracy;
                }                
                descreseClip(player);
                // The next attack waits AttackInterval plus 50, so a shot at 1000 allows the next
                // at 1140. The burst rounds fired from PostFrame do not change this timer.
                NextAttackTimer = player.ClientTime + AttackInterval + 50;
                if (LastFire == 0)
                    LastFire = player.ClientTime;
                else
                {
                    // Burst mode uses 0.175 instead of 0.2, so a 90 gap costs 0.175 * 0.21 =
                    // 0.03675 here versus 0.042 in normal mode.
                    Accuracy -= 0.175f * (0.3f - (float)(player.ClientTime - LastFire) / 1000.0f);
                    if (Accuracy > 0.9f)
                        Accuracy = 0.9f;
                    else if (Accuracy < 0.7f)
                        Accuracy = 0.7f;
                    LastFire = player.ClientTime;
                }
                fireBullets(player, seed, buttons);

                // This queues the two remaining burst rounds for PostFrame.
                burstModeShotsFired = 2;                               
            }
            else
            {
                if (!player.OnGround && !isWeightlessness)
                {
                    this.spread = 0.435f * this.Accuracy;
                }
                else
                {
                    this.spread = 0.035f * this.Accuracy;
                }
                descreseClip(player);
                NextAttackTimer = player.ClientTime + AttackInterval + 50;
                if (LastFire == 0)
                    LastFire = player.ClientTime;
                else
                {
                    Accuracy -= 0.2f * (0.3f - (float)(player.ClientTime - LastFire) / 1000.0f);
                    if (Accuracy > 0.9f)
                        Accuracy = 0.9f;
                    else if (Accuracy < 0.7f)
                        Accuracy = 0.7f;
                    LastFire = player.ClientTime;
                }
                this.fireBullets(player, seed, buttons);
            }
        }

        //次要攻击检测（三连模式开关）
        public override void secondaryAttack(PlayerEntity player)
        {
            // This allows at most one toggle per 100 of client time, so rapid repeated calls do
            // not flip the mode back and forth.
            if(NextSecondaryAttackTimer > player.ClientTime)
                return;          
            NextSecondaryAttackTimer = player.ClientTime + 100;
            notResetSpecialMode = !notResetSpecialMode;
			if (notResetSpecialMode == true)
			{
				Debug.LogError("开启三连发模式");
			}
			else
			{
				Debug.LogError("关闭三连发模式");
			}
        }

        //双持开枪动画不同设置
        public override void setFireAnim(PlayerEntity player)
        {
            //三连发开枪动作不交替切换
            if (notResetSpecialMode == true)
			{
				// Burst mode returns before LeftGunFire is flipped, so the alternation resumes
				// where it left off when burst is switched off.
				AnimationManager.Instance.PlayMyAnimation(player, 20, true);
				AnimationManager.Instance.PlayTorsoAnimation(player, 15);
                return;
			}
            else
            {
                //连续发射交替切换动作
                LeftGunFire = !LeftGunFire;
                if(LeftGunFire){
                    AnimationManager.Instance.PlayTorsoAnimation(player, 15);
                    AnimationManager.Instance.PlayMyAnimation(player, 15, true);    
                }
                else
                {
                    AnimationManager.Instance.PlayTorsoAnimation(player, 15);
                    AnimationManager.Instance.PlayMyAnimation(player, 29, true);    
                }   
            }                                 
        }
		public override BaseWeapon Clone()
		{
			BaseWeapon baseWeapon = new Weapon_DOUBLE_FMG_DARK();
			baseWeapon.Copy(this);
			return baseWeapon;
		}

        public override float GetMaxSpeed(PlayerEntity player)
        {
            return 580f;
        }
        //三连发开枪模式下的特殊射击模式
        public override void PostFrame(PlayerEntity player, int seed, int buttons)
        {
            // Rounds are spaced by more than 50 because fireRemaining resets LastFire: a main shot
            // at 1000 allows the second at 1051 or later, and the third more than 50 after that.
            // The seed is offset by the remaining count, so seed 100 gives 102 and then 101.
            if(burstModeShotsFired > 0 && player.ClientTime - LastFire > 50)
                fireRemaining(player, seed+(int)burstModeShotsFired, buttons);
        }
        //三连发模式剩余子弹射击参数
        private void fireRemaining(PlayerEntity playerEntity, int randomSeed, int buttons)
		{	
            descreseClip(playerEntity);

            // If descreseClip leaves Clip negative, Clip is clamped back to 0 and the rest of the
            // burst is cancelled without firing.
            if (Clip < 0)
            {
                Clip = 0;
                burstModeShotsFired = 0;
            }        
            else
            {
                burstModeShotsFired--;
                // Updating LastFire here paces the next queued round, while Accuracy and
                // NextAttackTimer are left alone.
                LastFire = playerEntity.ClientTime;            
                fireBullets(playerEntity, randomSeed, buttons);
                playerEntity.PunchPitch += 0.2f;
            }        
		}
    }
}
