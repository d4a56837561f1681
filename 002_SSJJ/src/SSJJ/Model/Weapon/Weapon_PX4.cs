/*
 * Models a semi-automatic sidearm that fires one shot per trigger press. Spread comes from the
 * player's movement state and a running Accuracy value, and Accuracy drifts with the time between
 * shots. Both canFire and fire refuse while ShotsFired is 1 or more, so another shot needs
 * ShotsFired lowered below 1 first. GetMaxSpeed returns a fixed 615.
 */
using System;
using SSJJ.Model.Entity;

namespace SSJJ.Model.Weapon
{
    public class Weapon_PX4 : BaseWeapon
    {
        public Weapon_PX4() : base()
        {
            WeaponName = "px4";

            AttackInterval = 150;

            damage = 32;

            Clip = 15;
            CarryClip = 45;
            MaxClip = 15;
            MaxCarryClip = 45;

            penetration = 2;

            rangeModifier = 0.90f;
            spreadScaleY = 0.9f;


            DefaultAccuracy = 0.9f;
            Accuracy = DefaultAccuracy;
            Type = 0;
	    }

		public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
		{
			// Same guard as canFire: a call made before ShotsFired drops below 1 returns without
			// spending ammo or changing timers.
			if (ShotsFired >= 1)
			{
				return;
			}
			ShotsFired++;
			// Spread scales with (1 - Accuracy), so higher Accuracy gives tighter shots. At the
			// default 0.9 a slow player with DuckState 0 gets 0.08 * 0.1 = 0.008, while an
			// airborne, non-weightless player gets 1.5 * 0.1 = 0.15.
			if (!player.OnGround && !isWeightlessness)
			{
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
			// A LastFire of 0 marks the first shot, which has no earlier shot to measure an
			// interval from.
			if (LastFire == 0)
			{
				LastFire = player.ClientTime;
			}
			else
			{
				// ClientTime is divided by 1000, so l is the gap in seconds. Gaps under 0.25 s
				// lower Accuracy and longer gaps raise it: 0.1 s gives -0.0255, and 0.5 s gives
				// +0.0425. The result is then clamped to 0.7..0.92.
				float l = (float)((player.ClientTime - LastFire) / 1000d);
				Accuracy -= 0.17f * (0.25f - l);
				if (Accuracy > 0.92f)
				{
					Accuracy = 0.92f;
				}
				else if (Accuracy < 0.7f)
				{
					Accuracy = 0.7f;
				}
				LastFire = player.ClientTime;
			}
			fireBullets(player, seed, buttons);
		}

        public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
        {
            player.PunchPitch += 1.9;
        }

        public override bool canFire(int time)
        {
            if (ShotsFired >= 1)
                return false;

            return base.canFire(time);
        }

		public override BaseWeapon Clone()
        {
            BaseWeapon weapon = new Weapon_PX4();
            weapon.Copy(this);
            return weapon;
        }

        public override float GetMaxSpeed(PlayerEntity player)
        {
            return 615;
        }
    }
}
