/*
 * Defines a melee glove weapon with a reach of 140 whose fire animation is FAKE_RIGHT_STAB when
 * specialMode is set and FAKE_RIGHT_SLASH otherwise. Landing a hit (hitPlayer) adds a short extra
 * delay to the attack timers, after which the flag is cleared. setOtherFireAnim can chain a
 * leftAttack just after FAKE_RIGHT_SLASH1 starts.
 */
using System;
using SSJJ.Model.Entity;
using SSJJ.Common;
using UnityEngine;
using SSJJ.Manager;
using SSJJ.Battle;
namespace SSJJ.Model.Weapon
{
	public class Weapon_GLOVES : BaseWeapon
	{
		public Weapon_GLOVES()
		{
			WeaponName ="gloves";
			AttackInterval = 1000;
			damage =20;
			Type = 2;

            // Timings for each slash/stab combination; delayAttackSlashTime reuses UPMAX_LENGTH2D.
            slashSlashTime = 630;
            slashStabTime = 630;
            stabSlashTime = 1000;
            stabStabTime = 1000;
            delayAttackSlashTime = UPMAX_LENGTH2D;
            delayAttackStabTime = 700;
		}

        #region 武器方法

        public override void AddLocalBulletHole(Vector3 end, Vector3 normal)
        {
            BulletHoleManager.Instance.AddClientBulletHole(end, normal, 34);
        }

        public override void setOtherFireAnim(PlayerEntity player)
        {
            if (!meleeStartAttack)
            {
                // When no melee attack is under way and FAKE_RIGHT_SLASH1 began less than 50 ms
                // ago (its duration minus the remaining timer), leftAttack runs with specialMode
                // raised only for that call. Any code it reaches that reads specialMode sees true.
                if (player.ViewAnim == GameConst.FAKE_RIGHT_SLASH1)
                {
                    float duration = AnimationManager.Instance.GetViewAnimDuration(player, GameConst.FAKE_RIGHT_SLASH1);
                    if (duration - player.ViewAnimationTimer < 50)
                    {
                        specialMode = true;
                        leftAttack(player);
                        specialMode = false;
                    }
                }
            }
        }

        /// <summary>
        /// 播放左右手各自的动作
        /// </summary>
        /// <param name="player"></param>
        public override void setFireAnim(PlayerEntity player)
        {
            if (specialMode)
            {
                AnimationManager.Instance.PlayTorsoAnimation(player, GameConst.PLAYER_ATTACK1);
                AnimationManager.Instance.PlayMyAnimation(player, GameConst.FAKE_RIGHT_STAB, true);
                return;
            }
            AnimationManager.Instance.PlayTorsoAnimation(player, GameConst.PLAYER_ATTACK1);
            AnimationManager.Instance.PlayMyAnimation(player, GameConst.FAKE_RIGHT_SLASH, true);

        }
        public override bool hasMuzzleFlash()
        {
            return false;
        }

        public override float GetMaxSpeed(PlayerEntity entity)
        {
            return 635;
        }

        public override BaseWeapon Clone()
        {
            BaseWeapon bw = new Weapon_GLOVES();
            bw.Copy(this);

            return bw;
        }

        public override void postFire()
        {
            // A hit adds 50 to NextAttackTimer, and clearing hitPlayer applies the penalty once
            // per hit.
            if (hitPlayer)
            {
                NextAttackTimer += 50;
                hitPlayer = false;
            }
        }
        public override void postSecondaryAttack()
        {
            // A hit delays both attack timers by 100.
            if (hitPlayer)
            {
                NextAttackTimer += 100;
                NextSecondaryAttackTimer += 100;
                hitPlayer = false;
            }
        }

        public override bool canFire(int clientTime)
        {
            if (clientTime < NextAttackTimer)
            {
                return false;
            }
            return true;
        }
        public override int shotDistance(int buttons)
        {
            // Both branches return 140, so bit 64 does not change reach.
            if ((buttons & 64) > 0)
            {
                return 140;
            }
            else
            {
                return 140;
            }
        }

        public override bool canSecondaryFire(int clientTime)
        {
            if (clientTime < NextSecondaryAttackTimer)
            {
                return false;
            }
            return true;
        }
        #endregion
	}
}
