/*
 * Defines an automatic rifle with a 35-round clip and 70 in reserve, spread scaled by Accuracy,
 * and a four-way recoil table chosen by movement state.
 */
using System;
using SSJJ.Model.Entity;
using SSJJ.Common;
using SSJJ.Manager;
namespace SSJJ.Model.Weapon
{
	public class Weapon_HK416 : BaseWeapon
	{
		public Weapon_HK416()
		{
			WeaponName = "hk416";
			AttackInterval = 95;
			NextAttackTimer = 0;
			damage = 32;
			Clip = 35;
			CarryClip = 70;
			MaxClip = 35;
			MaxCarryClip = 70;
			penetration = 2;
			rangeModifier = 0.98f;
			accuracyDivisor = 250;
			accuracyOffset = 0.35f;
			maxInaccuracy = 100 * 0.01f;
			Type = 1;
		}

        #region 武器方法

        /// <summary>
        /// Running is checked first, then airborne, then standing versus crouched. Airborne uses
        /// the largest kicks and 6 instead of 8 as the last argument.
        /// </summary>
        public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
        {
            if (isRunKickBack(player, isWeightlessness))
            {
                baseKickBack(player, seed, 0.85f, 0.45f, 0.28f, 0.02f, 3.35f, 1.8f, 8);
            }
            else if (!player.OnGround)
            {
                baseKickBack(player, seed, 1.2f, 0.5f, 0.23f, 0.15f, 5.5f, 3.5f, 6);
            }
            else if (player.DuckState == PlayerEntity.STATE_NORMAL)
            {
                baseKickBack(player, seed, 0.58f, 0.3f, 0.17f, 0.012f, 2f, 1f, 8);
            }
            else
            {
                baseKickBack(player, seed, 0.65f, 0.35f, 0.2f, 0.015f, 2f, 1.2f, 8);
            }
        }

        public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
        {
            // On the ground or when weightless, spread is 0.02 * Accuracy, e.g. 0.35 gives 0.007.
            // Airborne without weightlessness, it is 0.435 * Accuracy.
            if (!player.OnGround && !isWeightlessness)
            {
                spread = 0.435f * Accuracy;
            }
            else
            {
                spread = 0.02f * Accuracy;
            }
            baseFire(player);
            fireBullets(player, seed, buttons);
        }

        public override void setFireAnim(PlayerEntity player)
        {
            // Until ShotsFired exceeds 3, M4A1_ATTACK plays; after that, HK416_ATTACK plays.
            if (ShotsFired > 3)
            {
                AnimationManager.Instance.PlayMyAnimation(player, GameConst.HK416_ATTACK, true);
            }
            else
            {
                AnimationManager.Instance.PlayMyAnimation(player, GameConst.M4A1_ATTACK, true);
            }
        }

        public override BaseWeapon Clone()
        {
            BaseWeapon bw = new Weapon_HK416();
            bw.Copy(this);

            return bw;
        }

        #endregion
        public override float GetMaxSpeed(PlayerEntity player)
        {
            return 550;
        }
	}
}
