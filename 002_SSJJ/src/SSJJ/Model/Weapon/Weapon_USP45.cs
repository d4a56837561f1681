/*
 * A Type 0 weapon that fires at most once until ShotsFired returns to 0; fire and canFire both
 * check that latch. Spread scales with 1 − Accuracy. Accuracy is adjusted by the gap between
 * consecutive shots and kept between 0.7 and 0.9.
 */
namespace SSJJ.Model.Weapon
{
    using SSJJ.Model.Entity;
    using SSJJ.Manager;

    public class Weapon_USP45 : BaseWeapon
    {
        public Weapon_USP45()
        {
            WeaponName = "usp45";
            Type = 0;

            AttackInterval = 150;

            damage = 30;
            Clip = 12;
            CarryClip = 48;
            MaxClip = 12;
            MaxCarryClip = 48;
            penetration = 1;
            rangeModifier = 0.79f;
            spreadScaleY = 1f;

            DefaultAccuracy = 0.92f;
            Accuracy = DefaultAccuracy;
        }

        public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
        {
            if (ShotsFired >= 1)
                return;

            ShotsFired++;

            if (!player.OnGround && !isWeightlessness)
            {
                // With Accuracy 0.92, standing unducked on the ground gives 0.08 × 0.08 = 0.0064,
                // and airborne gives 0.08.
                spread = 1f * (float)(1f - Accuracy);
            }
            else if (player.Length2D > 13)
            {
                // Any ground speed over 13 uses factor 0.1, whether or not the player is ducked.
                spread = 0.1f * (float)(1f - Accuracy);
            }
            else if (player.DuckState == PlayerDuckState.UNDUCKED)
            {
                spread = 0.08f * (float)(1f - Accuracy);
            }
            else
            {
                spread = 0.1f * (float)(1f - Accuracy);
            }

            Clip--;

            NextAttackTimer = player.ClientTime + AttackInterval;

            // The first shot, with LastFire still 0, only records the time; later shots adjust
            // Accuracy.
            if (LastFire == 0)
            {
                LastFire = player.ClientTime;
            }
            else
            {
                // Gaps under 300 ms lower Accuracy and longer ones raise it. Shots 150 ms apart
                // subtract 0.175 × 0.15 = 0.02625, and shots 500 ms apart add 0.035.
                Accuracy -= 0.175f * (0.3f - (player.ClientTime - LastFire) / 1000f);
                // Because of this clamp, the starting 0.92 is never reached again after the second
                // shot.
                if (Accuracy > 0.9)
                    Accuracy = 0.9f;
                else if (Accuracy < 0.7)
                    Accuracy = 0.7f;
                LastFire = player.ClientTime;
            }

            fireBullets(player, seed, buttons);
        }

        public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
        {
            player.PunchPitch += 2.0d;
        }

        public override bool canFire(int time)
        {
            if (ShotsFired >= 1)
            {
                return false;
            }
            return base.canFire(time);
        }

        public override BaseWeapon Clone()
        {
            BaseWeapon weapon = new Weapon_USP45();
            weapon.Copy(this);
            return weapon;
        }

        public override float GetMaxSpeed(PlayerEntity entity)
        {
            return 615f;
        }
    }
}
