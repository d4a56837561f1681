/*
 * Defines eight pistol variants built on one pattern: fire gives one shot, then it and canFire
 * refuse until ShotsFired falls below 1 again. Each shot picks spread from movement and Accuracy,
 * spends a round, sets NextAttackTimer, shifts Accuracy by the gap since LastFire within 0.7 to
 * 0.92, and calls fireBullets; kickBack only raises PunchPitch. Variants differ in interval (225
 * or 190 ms), clip size, accuracy factor and recoil, and Weapon_DEAGLE_HUNTER alone adds a
 * two-step zoom that slows the player to 450.
 */
using SSJJ.Data;
using SSJJ.Model.Entity;
using SSJJ.Sound;
using System;

namespace SSJJ.Model.Weapon
{
    public class Weapon_DEAGLE : BaseWeapon
    {
        public Weapon_DEAGLE()
        {
            WeaponName = "deagle";
            Type = 0;

            AttackInterval = 225;
            damage = 53;

            Clip = 7;
            CarryClip = 28;
            MaxClip = 7;
            MaxCarryClip = 28;

            penetration = 2;
            rangeModifier = .81f;
            spreadScaleY = 1;

            DefaultAccuracy = .9f;
            Accuracy = DefaultAccuracy;
        }

        public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
        {
            // A ShotsFired of 1 or more means the single shot is already spent; canFire applies
            // the same test before the base timer check.
            if (!(ShotsFired < 1)) { return; }

            ShotsFired++; /* 记录开枪数量 */

            // Checked in order: airborne 1.5, faster than 13 gives 0.09, DuckState 0 gives 0.08,
            // else 0.09, each times (1 − Accuracy); at 0.9 that is 0.15, 0.009, 0.008 and 0.009.
            if (!player.OnGround && !isWeightlessness)
            {
                spread = 1.5f * (1f - Accuracy);
            }
            else if (player.Length2D > 13)
            {
                spread = .09f * (1f - Accuracy);
            }
            else if (player.DuckState == 0)
            {
                spread = .08f * (1f - Accuracy);
            }
            else
            {
                spread = .09f * (1f - Accuracy);
            }

            Clip--; /* 消耗子弹量 */

            NextAttackTimer = player.ClientTime + AttackInterval;

            // A LastFire of 0 marks the first shot, which only stores the time. With factor 0.25,
            // a follow-up after 225 ms costs 0.25 × (0.3 − 0.225) ≈ 0.019, while one after 700 ms
            // adds 0.1, capped at 0.92.
            if (LastFire == 0)
            {
                LastFire = player.ClientTime;
            }
            else
            {
                Accuracy -= .25f * (0.3f - (player.ClientTime - LastFire) / 1000f);
                if (Accuracy > 0.92) Accuracy = 0.92f;
                else if (Accuracy < 0.7) Accuracy = 0.7f;
                LastFire = player.ClientTime;
            }

            fireBullets(player, seed, buttons);
        }

        public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
        {
            // Fixed recoil of 3 whatever the movement state or seed.
            player.PunchPitch += 3; /* 射击时视野上抬量 */
        }

        public override bool canFire(int time)
        {
            if (!(ShotsFired < 1)) {
                return false;
            }

            return base.canFire(time);
        }
        /// <summary>
        /// Builds a new instance of this exact type so its overrides are kept, then copies this
        /// weapon's state onto it through Copy.
        /// </summary>
        public override BaseWeapon  Clone()
        {
            BaseWeapon weapon = new Weapon_DEAGLE();
            weapon.Copy(this);
            return weapon;
        }

        public override float GetMaxSpeed(PlayerEntity entity)
        {
            return 615F;
        }
    }
    /// <summary>
    /// Same as Weapon_DEAGLE apart from a 9/36 load, a 0.22 accuracy factor and 2.8 recoil.
    /// </summary>
    public class Weapon_DEAGLE_A : BaseWeapon
    {
        public Weapon_DEAGLE_A()
        {
            WeaponName = "deagle_a";
            Type = 0;

            AttackInterval = 225;
            damage = 53;

            Clip = 9;
            CarryClip = 36;
            MaxClip = 9;
            MaxCarryClip = 36;

            penetration = 2;
            rangeModifier = .81f;
            spreadScaleY = 1;

            DefaultAccuracy = .9f;
            Accuracy = DefaultAccuracy;
        }

        public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
        {
            if (!(ShotsFired < 1)) { return; }

            ShotsFired += 1; /* 记录开枪数量 */

            // With Accuracy at its 0.7 floor the airborne spread reaches 1.5 × 0.3 = 0.45, against
            // 0.15 at 0.9.
            if (!player.OnGround && !isWeightlessness)
            {
                spread = 1.5f * (1f - Accuracy);
            }
            else if (player.Length2D > 13)
            {
                spread = .09f * (1f - Accuracy);
            }
            else if (player.DuckState == 0)
            {
                spread = .08f * (1f - Accuracy);
            }
            else
            {
                spread = .09f * (1f - Accuracy);
            }

            Clip--; /* 消耗子弹量 */

            NextAttackTimer = player.ClientTime + AttackInterval;

            if (LastFire == 0)
            {
                LastFire = player.ClientTime;
            }
            else
            {
                // At 0.22 × (0.3 − gap), shots 200 ms apart lower Accuracy by 0.022 each, so from
                // 0.9 about nine such follow-ups reach the 0.7 floor.
                Accuracy -= .22f * (0.3f - (player.ClientTime - LastFire) / 1000f);
                if (Accuracy > 0.92) Accuracy = 0.92f;
                else if (Accuracy < 0.7) Accuracy = 0.7f;
                LastFire = player.ClientTime;
            }

            fireBullets(player, seed, buttons);
        }

        public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
        {
            player.PunchPitch += 2.8f; /* 射击时视野上抬量 */
        }

        public override bool canFire(int time)
        {
            if (!(ShotsFired < 1)) {
                return false;
            }

            return base.canFire(time);
        }
        public override BaseWeapon Clone()
        {
            BaseWeapon weapon = new Weapon_DEAGLE_A();
            weapon.Copy(this);
            return weapon;
        }

        public override float GetMaxSpeed(PlayerEntity entity)
        {
            return 615f;
        }
    }

    /// <summary>
    /// Identical in code to Weapon_DEAGLE_A; only WeaponName differs.
    /// </summary>
    public class Weapon_DEAGLE_C : BaseWeapon
    {
        public Weapon_DEAGLE_C()
        {
            WeaponName = "deagle_c";
            Type = 0;

            AttackInterval = 225;
            damage = 53;

            Clip = 9;
            CarryClip = 36;
            MaxClip = 9;
            MaxCarryClip = 36;

            penetration = 2;
            rangeModifier = .81f;
            spreadScaleY = 1;

            DefaultAccuracy = .9f;
            Accuracy = DefaultAccuracy;
        }

        public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
        {
            if (!(ShotsFired < 1)) { return; }

            ShotsFired += 1; /* 记录开枪数量 */

            if (!player.OnGround && !isWeightlessness)
            {
                spread = 1.5f * (1f - Accuracy);
            }
            else if (player.Length2D > 13)
            {
                spread = .09f * (1f - Accuracy);
            }
            else if (player.DuckState == 0)
            {
                spread = .08f * (1f - Accuracy);
            }
            else
            {
                spread = .09f * (1f - Accuracy);
            }

            Clip--; /* 消耗子弹量 */

            NextAttackTimer = player.ClientTime + AttackInterval;

            // A gap of exactly 300 ms leaves Accuracy unchanged; shorter gaps lower it and longer
            // ones raise it, always within 0.7 to 0.92.
            if (LastFire == 0)
            {
                LastFire = player.ClientTime;
            }
            else
            {
                Accuracy -= .22f * (0.3f - (player.ClientTime - LastFire) / 1000f);
                if (Accuracy > 0.92) Accuracy = 0.92f;
                else if (Accuracy < 0.7) Accuracy = 0.7f;
                LastFire = player.ClientTime;
            }

            fireBullets(player, seed, buttons);
        }

        public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
        {
            player.PunchPitch += 2.8f; /* 射击时视野上抬量 */
        }

        public override bool canFire(int time)
        {
            if (!(ShotsFired < 1)) {
                return false;
            }

            return base.canFire(time);
        }
        public override BaseWeapon Clone()
        {
            BaseWeapon weapon = new Weapon_DEAGLE_C();
            weapon.Copy(this);
            return weapon;
        }

         public override float GetMaxSpeed(PlayerEntity entity)
        {
            return 615f;
        }
    }

    /// <summary>
    /// Faster variant: 190 ms interval, 10/40 load, accuracy factor 0.2 and 2.3 recoil.
    /// </summary>
    public class Weapon_DEAGLE_G : BaseWeapon
    {
        public Weapon_DEAGLE_G()
        {
            WeaponName = "deagle_g";
            Type = 0;

            AttackInterval = 190;
            damage = 53;

            Clip = 10;
            CarryClip = 40;
            MaxClip = 10;
            MaxCarryClip = 40;

            penetration = 2;
            rangeModifier = .81f;
            spreadScaleY = 1;

            DefaultAccuracy = .9f;
            Accuracy = DefaultAccuracy;
        }

        public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
        {
            if (!(ShotsFired < 1)) { return; }

            ShotsFired += 1; /* 记录开枪数量 */

            // At the 0.92 cap the moving spread is 0.09 × 0.08 = 0.0072; at the 0.7 floor it is
            // 0.027.
            if (!player.OnGround && !isWeightlessness)
            {
                spread = 1.5f * (1f - Accuracy);
            }
            else if (player.Length2D > 13)
            {
                spread = .09f * (1f - Accuracy);
            }
            else if (player.DuckState == 0)
            {
                spread = .08f * (1f - Accuracy);
            }
            else
            {
                spread = .09f * (1f - Accuracy);
            }

            Clip--; /* 消耗子弹量 */

            NextAttackTimer = player.ClientTime + AttackInterval;

            if (LastFire == 0)
            {
                LastFire = player.ClientTime;
            }
            else
            {
                // A follow-up 190 ms later costs 0.2 × (0.3 − 0.19) = 0.022.
                Accuracy -= .2f * (0.3f - (player.ClientTime - LastFire) / 1000f);
                if (Accuracy > 0.92) Accuracy = 0.92f;
                else if (Accuracy < 0.7) Accuracy = 0.7f;
                LastFire = player.ClientTime;
            }

            fireBullets(player, seed, buttons);
        }

        public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
        {
            player.PunchPitch += 2.3f; /* 射击时视野上抬量 */
        }

        public override bool canFire(int time)
        {
            if (!(ShotsFired < 1)) {
                return false;
            }

            return base.canFire(time);
        }
        public override BaseWeapon Clone()
        {
            BaseWeapon weapon = new Weapon_DEAGLE_G();
            weapon.Copy(this);
            return weapon;
        }

        public override float GetMaxSpeed(PlayerEntity entity)
        {
            return 615f;
        }
    }

    /// <summary>
    /// 190 ms interval, 9/36 load, accuracy factor 0.2 and 2.5 recoil; rounds are spent through
    /// descreseClip rather than by decrementing Clip directly.
    /// </summary>
    public class Weapon_DEAGLE_GLORY : BaseWeapon
    {
        public Weapon_DEAGLE_GLORY()
        {
            WeaponName = "deagle_glory";

            AttackInterval = 190;
            damage = 53;

            Clip = 9;
            CarryClip = 36;
            MaxClip = 9;
            MaxCarryClip = 36;

            penetration = 2;
            rangeModifier = .81f;
            spreadScaleY = 1;

            DefaultAccuracy = .9f;
            Accuracy = DefaultAccuracy;

            Type = 0;
        }

        public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
        {
            if (!(ShotsFired < 1)) { return; }

            ShotsFired++; /* 记录开枪数量 */

            if (!player.OnGround && !isWeightlessness)
            {
                spread = 1.5f * (1f - Accuracy);
            }
            else if (player.Length2D > 13)
            {
                spread = .09f * (1f - Accuracy);
            }
            else if (player.DuckState == 0)
            {
                spread = .08f * (1f - Accuracy);
            }
            else
            {
                spread = .09f * (1f - Accuracy);
            }

            descreseClip(player); /* 消耗子弹量 */

            NextAttackTimer = player.ClientTime + AttackInterval;

            // The first shot records LastFire only; after that 0.2 × (0.3 − gap in seconds) is
            // subtracted and held to 0.7..0.92, so a 150 ms gap costs 0.03.
            if (LastFire == 0)
            {
                LastFire = player.ClientTime; /* 上次开枪时间 */
            }
            else
            {
                /* 射击时准度渐变 */
                Accuracy -= .2f * (0.3f - (player.ClientTime - LastFire) / 1000f);
                /* 射击精准度保持最小最大 */
                if (Accuracy > 0.92f) Accuracy = 0.92f;
                else if (Accuracy < 0.7f) Accuracy = 0.7f;
                LastFire = player.ClientTime;
            }

            fireBullets(player, seed, buttons);
        }

        public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
        {
            player.PunchPitch += 2.5; /* 视野提起量 */
        }

        public override bool canFire(int time)
        {
            if (!(ShotsFired < 1)) {
                return false;
            }

            return base.canFire(time);
        }
        public override BaseWeapon Clone()
        {
            BaseWeapon weapon = new Weapon_DEAGLE_GLORY();
            weapon.Copy(this);
            return weapon;
        }

        public override float GetMaxSpeed(PlayerEntity player)
        {
            return 615f;
        }
    }

    /// <summary>
    /// Fires like Weapon_DEAGLE_UC (190 ms, 9/36, factor 0.22, 2.3 recoil) and adds a zoom.
    /// </summary>
    public class Weapon_DEAGLE_HUNTER : BaseWeapon
    {
        public Weapon_DEAGLE_HUNTER()
        {
            WeaponName = "deagle_hunter";

            AttackInterval = 190;
            damage = 53;

            Clip = 9;
            CarryClip = 36;
            MaxClip = 9;
            MaxCarryClip = 36;

            penetration = 2;
            rangeModifier = .81f;
            spreadScaleY = 1;

            DefaultAccuracy = .9f;
            Accuracy = DefaultAccuracy;

            Type = 0;
        }

        public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
        {
            if (!(ShotsFired < 1)) { return; }

            ShotsFired++; /* 记录开枪数量 */

            if (!player.OnGround && !isWeightlessness)
            {
                spread = 1.5f * (1f - Accuracy);
            }
            else if (player.Length2D > 13)
            {
                spread = .09f * (1f - Accuracy);
            }
            else if (player.DuckState == 0)
            {
                spread = .08f * (1f - Accuracy);
            }
            else
            {
                spread = .09f * (1f - Accuracy);
            }

            descreseClip(player); /* 消耗子弹量 */

            NextAttackTimer = player.ClientTime + AttackInterval;

            if (LastFire == 0)
            {
                LastFire = player.ClientTime; /* 上次开枪时间 */
            }
            else
            {
                /* 射击时准度渐变 */
                Accuracy -= .22f * (0.3f - (player.ClientTime - LastFire) / 1000f);
                /* 射击精准度保持最小最大 */
                if (Accuracy > 0.92f) Accuracy = 0.92f;
                else if (Accuracy < 0.7f) Accuracy = 0.7f;
                LastFire = player.ClientTime;
            }

            fireBullets(player, seed, buttons);
        }

        public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
        {
            player.PunchPitch += 2.3f; /* 射击时视野上抬量 */
        }

        public override bool canFire(int time)
        {
            if (!(ShotsFired < 1)) {
                return false;
            }

            return base.canFire(time);
        }
        public override BaseWeapon Clone()
        {
            BaseWeapon weapon = new Weapon_DEAGLE_HUNTER();
            weapon.Copy(this);
            return weapon;
        }

        public override float GetMaxSpeed(PlayerEntity player)
        {
            // Any zoomed Fov slows the player from 615 to 450.
            if (player.Fov != 90)
            {
                return 450F;
            }

            return 615F;
        }

        public override void secondaryAttack(PlayerEntity player)
        {
            // Toggling zoom blocks both zoom and fire until 466 ms from now.
            if (NextSecondaryAttackTimer > player.ClientTime) {
                return;
            }

            NextSecondaryAttackTimer = player.ClientTime + 466; /* 开镜时间*/
            NextAttackTimer = player.ClientTime + 466;

            // Only two steps: 90 goes to 40, and any other Fov returns to 90, with DelayFov kept
            // equal.
            if (player.Fov == 90)
            {
                player.Fov = 40;
                player.DelayFov = 40;
            }
            else
            {
                player.Fov = 90;
                player.DelayFov = 90;
            }
        }
    }

    /// <summary>
    /// 225 ms interval, 9/36 load, accuracy factor 0.2 and 2.3 recoil.
    /// </summary>
    public class Weapon_DEAGLE_I : BaseWeapon
    {
        public Weapon_DEAGLE_I()
        {
            WeaponName = "deagle_i";
            Type = 0;

            AttackInterval = 225;
            damage = 53;

            Clip = 9;
            CarryClip = 36;
            MaxClip = 9;
            MaxCarryClip = 36;

            penetration = 2;
            rangeModifier = .81f;
            spreadScaleY = 1;

            DefaultAccuracy = .9f;
            Accuracy = DefaultAccuracy;
        }

        public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
        {
            if (!(ShotsFired < 1)) { return; }

            ShotsFired += 1; /* 记录开枪数量 */

            if (!player.OnGround && !isWeightlessness)
            {
                spread = 1.5f * (1f - Accuracy);
            }
            else if (player.Length2D > 13)
            {
                spread = .09f * (1f - Accuracy);
            }
            else if (player.DuckState == 0)
            {
                spread = .08f * (1f - Accuracy);
            }
            else
            {
                spread = .09f * (1f - Accuracy);
            }

            Clip--; /* 消耗子弹量 */

            NextAttackTimer = player.ClientTime + AttackInterval;

            if (LastFire == 0)
            {
                LastFire = player.ClientTime;
            }
            else
            {
                // At 225 ms between shots each follow-up costs 0.2 × 0.075 = 0.015, so from 0.9
                // about fourteen follow-ups reach the 0.7 floor.
                Accuracy -= .2f * (0.3f - (player.ClientTime - LastFire) / 1000f);
                if (Accuracy > 0.92) Accuracy = 0.92f;
                else if (Accuracy < 0.7) Accuracy = 0.7f;
                LastFire = player.ClientTime;
            }

            fireBullets(player, seed, buttons);
        }

        public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
        {
            player.PunchPitch += 2.3f; /* 视野提起量 */
        }

        public override bool canFire(int time)
        {
            if (!(ShotsFired < 1)) {
                return false;
            }

            return base.canFire(time);
        }

        public override float GetMaxSpeed(PlayerEntity entity)
        {
            return 615f;
        }

        public override BaseWeapon  Clone()
        {
            BaseWeapon weapon = new Weapon_DEAGLE_I();
            weapon.Copy(this);
            return weapon;
        }
    }

    /// <summary>
    /// 190 ms interval, 9/36 load, accuracy factor 0.22 and 2.3 recoil; firing matches
    /// Weapon_DEAGLE_HUNTER without the zoom.
    /// </summary>
    public class Weapon_DEAGLE_UC : BaseWeapon
    {
        public Weapon_DEAGLE_UC()
        {
            WeaponName = "deagle_uc";
            Type = 0;

            AttackInterval = 190;
            damage = 53;

            Clip = 9;
            CarryClip = 36;
            MaxClip = 9;
            MaxCarryClip = 36;

            penetration = 2;
            rangeModifier = .81f;
            spreadScaleY = 1;

            DefaultAccuracy = .9f;
            Accuracy = DefaultAccuracy;
        }

        public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
        {
            if (!(ShotsFired < 1)) { return; }

            ShotsFired += 1;

            if (!player.OnGround && !isWeightlessness)
            {
                spread = 1.5f * (1f - Accuracy);
            }
            else if (player.Length2D > 13)
            {
                spread = .09f * (1f - Accuracy);
            }
            else if (player.DuckState == 0)
            {
                spread = .08f * (1f - Accuracy);
            }
            else
            {
                spread = .09f * (1f - Accuracy);
            }

            Clip--; /* 消耗子弹量 */

            NextAttackTimer = player.ClientTime + AttackInterval;

            if (LastFire == 0)
            {
                LastFire = player.ClientTime;
            }
            else
            {
                // A 190 ms gap costs 0.22 × 0.11 ≈ 0.024 per follow-up, while gaps over 300 ms win
                // accuracy back up to 0.92.
                Accuracy -= .22f * (0.3f - (player.ClientTime - LastFire) / 1000f);
                if (Accuracy > 0.92) Accuracy = 0.92f;
                else if (Accuracy < 0.7) Accuracy = 0.7f;
                LastFire = player.ClientTime;
            }

            fireBullets(player, seed, buttons);
        }

        public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
        {
            player.PunchPitch += 2.3f; /* 射击时视野上抬量 */
        }

        public override bool canFire(int time)
        {
            if (!(ShotsFired < 1)) {
                return false;
            }

            return base.canFire(time);
        }
        public override BaseWeapon Clone()
        {
            BaseWeapon weapon = new Weapon_DEAGLE_UC();
            weapon.Copy(this);
            return weapon;
        }

        public override float GetMaxSpeed(PlayerEntity entity)
        {
            return 615f;
        }
    }
}
