/*
 * Models a 180-round automatic weapon whose fire rate a skill can lower. fire sets FireRate to
 * 0.85 when the firing player's skill is active and 1 otherwise, before baseFire runs. SetFireRate
 * instead checks the local player and combines that skill with a radical-attack state. setFireAnim
 * changes the weapon animation after the third shot.
 */
using System;
using SSJJ.Model.Entity;
using SSJJ.Manager;
using UnityEngine;

namespace SSJJ.Model.Weapon
{
	public class Weapon_RPK_HERO : BaseWeapon
	{
		private int OriAttackInterval;

		public Weapon_RPK_HERO() : base()
		{
			WeaponName = "rpk_hero";

			AttackInterval = 100;
			OriAttackInterval = 100;

			NextAttackTimer = 0f;

			damage = 32;

			Clip = 180;
			CarryClip = 180;
			MaxClip = 180;
			MaxCarryClip = 180;

            penetration = 2;

			rangeModifier = 0.96f;

			accuracyDivisor = 170;
			accuracyOffset = 0.45f;
			maxInaccuracy = 1f;

			Type = 1;
        }

		public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
		{
			if (isRunKickBack(player, isWeightlessness))
			{
				baseKickBack(player, seed, 0.8f, 0.175f, 0.2f, 0.01f, 3.2f, 1.5f, 9);
			}
			else if (!player.OnGround)
			{
				baseKickBack(player, seed, 1.2f, 1f, 0.23f, 0.15f, 5.5f, 3.5f, 6);
			}
			else if (player.DuckState == 0)
			{
				baseKickBack(player, seed, 0.72f, 0.175f, 0.2f, 0.008f, 2.8f, 1.6f, 9);
			}
			else
			{
				baseKickBack(player, seed, 0.8f, 0.175f, 0.2f, 0.01f, 2.9f, 1.5f, 9);
			}
		}

		public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
		{
			if (!player.OnGround && !isWeightlessness)
			{
				spread = 0.435f * Accuracy;
			}
			else
			{
				spread = 0.03f * Accuracy;
			}

			// The skill lookup uses the firing player's CharacterID. FireRate is set before
			// baseFire runs.
			if (BattleGameManager.Instance.PlayerInfoList.getUserRpkHeroSkillActive(player.CharacterID))
				FireRate = 0.85f;
			else
				FireRate = 1f;

			baseFire(player);

			fireBullets(player, seed, buttons);
        }

		public override void SetFireRate()
		{
			PlayerEntity MyEntity = MyPlayerManager.Instance.MyEntity;
			
			// With no local entity the method returns early, and FireRate keeps its previous
			// value.
			if (MyEntity == null)
				return;

			// Takes the smallest applicable rate: skill alone gives 0.85, radical attack alone
			// 0.9, both 0.85, and neither 1.
			float sumRate = 1f;

			if (BattleGameManager.Instance.PlayerInfoList.getUserRpkHeroSkillActive(MyEntity.CharacterID))
			{
				float rate = 0.85f;
				sumRate = Mathf.Min (sumRate, rate);
			}

			if (MyPlayerManager.Instance.MyEntity.getPlayerStateType(PlayerPorpType.enum_radical_attack))
			{
				float rate = 0.9f;
				sumRate = Mathf.Min (sumRate, rate);
			}

			FireRate = sumRate;
		}

        public override BaseWeapon Clone()
        {
            BaseWeapon weapon = new Weapon_RPK_HERO();
            weapon.Copy(this);
            return weapon;
        }

        public override float GetMaxSpeed(PlayerEntity player)
        {
            return 520;
        }

		public override void setFireAnim(PlayerEntity player)
		{
			// From the fourth shot on (ShotsFired above 3) the weapon animation changes from 15 to
			// 32. The torso animation is 15 in every case.
			if (ShotsFired > 3)
			{
				AnimationManager.Instance.PlayMyAnimation(player, 32, true);
			}
			else
			{
				AnimationManager.Instance.PlayMyAnimation(player, 15, true);
			}
			AnimationManager.Instance.PlayTorsoAnimation(player, 15);
		}
	}
}
