/*
 * Models a rifle with two fire modes, toggled by secondaryAttack through specialMode. Normal mode
 * fires like the other automatic rifles. specialMode fires a three-round burst: fire sends the
 * first round and sets burstModeShotsFired to 2. PostFrame then sends each remaining round through
 * fireRemaining once more than 60 ms has passed since LastFire, and canFire stays false until the
 * count reaches 0. The mode also changes recoil, grounded spread (0.035 against 0.02) and the
 * weapon animation (20 against 15).
 */
using System;
using SSJJ.Model.Entity;
using UnityEngine;
using SSJJ.Manager;
using SSJJ.Data;

namespace SSJJ.Model.Weapon
{
    public class Weapon_QBZ97 : BaseWeapon
    {
		public Weapon_QBZ97() : base()
		{
			WeaponName = "qbz97";

			AttackInterval = 95;
			NextAttackTimer = 0f;

			damage = 32;

			Clip = 35;
			CarryClip = 70;
			MaxClip = 35;
			MaxCarryClip = 70;

            penetration = 2;

			rangeModifier = 0.96f;

			accuracyDivisor = 265;
			accuracyOffset = 0.3f;
			maxInaccuracy = 1f;

            HasBayonet = true;

			Type = 1;
        }

        public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
		{
			// In burst mode each kickBack adds a flat 0.3 pitch. fireRemaining adds 0.6 per
			// follow-up round directly.
			if (specialMode)
			{
				player.PunchPitch += 0.3f;
			}
			else
			{
				if (isRunKickBack(player, isWeightlessness))
				{
					baseKickBack(player, seed, 1.15f, 0.36f, 0.18f, 0.016f, 2.5f, 1.3f, 9);
				}
				else if (!player.OnGround)
				{
					baseKickBack(player, seed, 1.2f, 0.5f, 0.23f, 0.15f, 5.5f, 3.5f, 6);
				}
				else if (player.DuckState == 0)
				{
					baseKickBack(player, seed, 1f, 0.3f, 0.15f, 0.0125f, 2.1f, 1.1f, 9);
				}
				else
				{
					baseKickBack(player, seed, 1f, 0.3f, 0.15f, 0.0125f, 2.1f, 1.1f, 9);
				}
			}
		}

		public override void setFireAnim(PlayerEntity player)
		{
			if (this.specialMode)
			{
				AnimationManager.Instance.PlayTorsoAnimation(player, 15);
				AnimationManager.Instance.PlayMyAnimation(player, 20, true);
			}
			else
			{
				AnimationManager.Instance.PlayTorsoAnimation(player, 15);
				AnimationManager.Instance.PlayMyAnimation(player, 15, true);
			}
		}

		public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
		{
			if (specialMode)
			{
				if (!player.OnGround && !isWeightlessness)
				{
					spread = 0.435f * Accuracy;
				}
				else
				{
					spread = 0.035f * Accuracy;
				}

				baseFire(player);

				fireBullets(player, seed, buttons);

				// This runs after baseFire and adds 500 ms to whatever NextAttackTimer holds.
				// LastFire starts the 60 ms clock for the follow-up rounds.
				NextAttackTimer += 500f;
				LastFire = player.ClientTime;
				burstModeShotsFired = 2;
				ShotsFired = 1;
			}
			else
			{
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
		}

        public override void secondaryAttack(PlayerEntity player)
        {
            if (NextSecondaryAttackTimer > player.ClientTime)
            {
                return;
            }

            // Both the next toggle and the next shot wait 800 ms. The raised event carries the new
            // mode value.
            NextSecondaryAttackTimer = player.ClientTime + 800;
            this.specialMode = !this.specialMode;
            NextAttackTimer = player.ClientTime + 800;
            EventManager.Instance.RaiseEvent("modelchangetip", this.specialMode, null, true);

			// Both branches play animation 37, so the mode does not affect it.
			if (specialMode)
			{
				AnimationManager.Instance.PlayMyAnimation(player, 37, true);
			}
			else
			{
				AnimationManager.Instance.PlayMyAnimation(player, 37, true);
			}
		}

		public override bool canFire(int clientTime)
		{
			// Blocks new shots while a burst still has rounds left to fire.
			if (burstModeShotsFired > 0)
			{
				return false;
			}

			return base.canFire(clientTime);
		}
        
		private void fireRemaining(PlayerEntity playerEntity, int randomSeed, int buttons)
		{
			descreseClip(playerEntity);

			// If descreseClip left Clip below zero, Clip is clamped to 0 and the burst is
			// cancelled without firing.
			if (Clip < 0)
			{
				Clip = 0;
				burstModeShotsFired = 0;
			}
			else
			{
				burstModeShotsFired--;
				LastFire = playerEntity.ClientTime;
				fireBullets(playerEntity, randomSeed, buttons);
				playerEntity.PunchPitch += 0.6f;
			}
		}

		public override void PostFrame(PlayerEntity player, int seed, int buttons)
		{
			// Each follow-up round gets a different seed: seed + 2 for the second round and seed +
			// 1 for the third, since the count drops after each round. For a burst started at t =
			// 0, round two fires on the first frame after 60 ms, and round three on the first
			// frame more than 60 ms after that.
			if ((this.burstModeShotsFired > 0 && player.ClientTime - this.LastFire > 60))
				this.fireRemaining(player, seed + this.burstModeShotsFired, buttons);
		}

        public override BaseWeapon Clone()
        {
            BaseWeapon weapon = new Weapon_QBZ97();
            weapon.Copy(this);
            return weapon;
        }

        public override float GetMaxSpeed(PlayerEntity player)
        {
            return 565;
        }
	}
}
