/*
 * A pistol that fires one round per trigger press, built on BaseWeapon. fire refuses to shoot
 * while ShotsFired is 1 or more, picks a spread from the player's movement, spends a round and
 * sets the next attack time. It then adjusts Accuracy from the gap since the last shot and calls
 * fireBullets. canFire applies the same ShotsFired gate, so the two checks must change together.
 */
using System;
using SSJJ.Model.Entity;
using SSJJ.Manager;
using BSPLib.Math;
using UnityEngine;

namespace SSJJ.Model.Weapon
{
	public class Weapon_92FS:BaseWeapon
	{
		public Weapon_92FS() : base()
		{
			WeaponName = "92fs";
			AttackInterval = 175;
			damage = 32;
			Clip = 15;
			CarryClip = 45;
			MaxClip = 15;
			MaxCarryClip = 45;
			penetration = 2;
			rangeModifier = 0.9f;
			spreadScaleY = 1f;
			DefaultAccuracy = 0.9f;
			Accuracy = DefaultAccuracy;
			Type = 0;
		}

		public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
		{
			if (ShotsFired >= 1) return;
			ShotsFired++;
			if (!player.OnGround && !isWeightlessness)
			{
				// Spread scales with 1 - Accuracy. At the default 0.9, an airborne shot gets 1.5 *
				// 0.1 = 0.15, while a slow shot with DuckState 0 gets 0.08 * 0.1 = 0.008.
				spread = 1.5f * (1f - Accuracy);
			}
			else if (player.Length2D > 13f)
			{
				spread = 0.1f * (1f - Accuracy);
			}
			else if (player.DuckState == 0)
			{
				spread = 0.08f * (1f - Accuracy);
			}
			else
			{
				spread = 0.1f * (1f - Accuracy);
			}

			descreseClip(player);
			NextAttackTimer = player.ClientTime + AttackInterval;

			// The first shot only records its time, because there is no earlier shot to measure a
			// gap from.
			if (this.LastFire == 0.0)
			{
				this.LastFire = player.ClientTime;
			}
			else
			{
				// Spread was already set from the old Accuracy, so this change only affects the
				// next shot. Shots 100 ms apart subtract 0.2 * (0.3 - 0.1) = 0.04. A gap longer
				// than 300 ms makes the term negative, so Accuracy rises, and the clamp below
				// keeps it within 0.7 to 0.92.
				this.Accuracy -= 0.2f * (0.3f - ((float)player.ClientTime - (float)this.LastFire) / 1000f);
				if ((double)this.Accuracy > 0.92)
				{
					this.Accuracy = 0.92f;
				}
				else if ((double)this.Accuracy < 0.7)
				{
					this.Accuracy = 0.7f;
				}
				this.LastFire = player.ClientTime;
			}
            fireBullets(player, seed, buttons);
		}

		public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
		{
			player.PunchPitch += 2.0;
		}

		public override bool canFire(int clientTime)
		{
			if (this.ShotsFired >= 1)
			{
				return false;
			}
			return base.canFire(clientTime);
		}

		public override BaseWeapon Clone()
		{
			BaseWeapon item = new Weapon_92FS();
			item.Copy(this);
			return item;
		}

		public override float GetMaxSpeed(PlayerEntity player)
		{
			return 615f;
		}
	}
}
