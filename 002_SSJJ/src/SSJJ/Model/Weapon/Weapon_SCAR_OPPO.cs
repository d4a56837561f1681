/*
 * An automatic rifle with a 30-round clip whose recoil and spread depend on how the player is
 * moving. fire sets spread from Accuracy, calls baseFire, then traces one bullet with fireBullets.
 */
using System;
using SSJJ.Model.Entity;
namespace SSJJ.Model.Weapon
{
	public class Weapon_SCAR_OPPO : BaseWeapon
	{
		public Weapon_SCAR_OPPO()
			: base()
		{
			WeaponName = "scar_oppo";
			//远程攻击的时间
			AttackInterval = 98;
			NextAttackTimer = 0f;
			damage = 33;
			Clip = 30;
			CarryClip = 60;
			MaxClip = 30;

			MaxCarryClip = 60;
			penetration = 2;
			rangeModifier = 0.96f;
			spreadScaleY = 0.6f;

			accuracyDivisor = 280;
			accuracyOffset = 0.2f;
			maxInaccuracy = 0.7f;
			Type = 1;
		}

		/// <summary>
		/// 武器的巨大的抖动。
		/// 在这里虚拟了之前的Void、Float。
		/// </summary>
		/// <param name="player">当前玩家</param>
		public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
		{
			// Checked in order: running, airborne, standing (DuckState 0), then any other
			// DuckState. The airborne set is the strongest, e.g. a first value of 2 against 0.72
			// when standing.
			if (isRunKickBack(player, isWeightlessness))
			{
				baseKickBack(player, seed, 1.05f, 0.45f, 0.24f, 0.019f, 3.7f, 1.8f, 6);
			}
			else if (!player.OnGround)
			{
				baseKickBack(player, seed, 2f, 1.0f, 0.50f, 0.15f, 6.5f, 4.5f, 5);
			}
			else if (player.DuckState == 0)//站着的时候
			{
				baseKickBack(player, seed, 0.72f, 0.3f, 0.15f, 0.012f, 2.1f, 1.2f, 7);
			}
			else
			{
				baseKickBack(player, seed, 0.80f, 0.35f, 0.18f, 0.015f, 2.7f, 1.5f, 6);

			}
		}

		public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
		{

			// Airborne without weightlessness, spread is 22 times wider (0.44 against 0.02 times
			// Accuracy).
			if (!player.OnGround && !isWeightlessness)
			{
				spread = 0.44f * Accuracy;
			}
			else
			{
				spread = 0.02f * Accuracy;
			}
			this.baseFire(player);
			this.fireBullets(player, seed, buttons);
		}

		public override BaseWeapon Clone()
		{
			BaseWeapon weapon = new Weapon_SCAR_OPPO();
			weapon.Copy(this);
			return weapon;
		}
		public override float GetMaxSpeed(PlayerEntity player)
		{
			// 250 * 2 * 1.15 = 575.
			return 250f * 2f * 1.15f;
		}

	}
}
