/*
 * Configures a Type 1 automatic weapon with a bayonet, 150 rounds loaded and 150 in reserve, an
 * attack interval of 100 and a fixed 505 maximum speed. fire sets spread from Accuracy by whether
 * the player is airborne and traces one round. kickBack chooses baseKickBack arguments according
 * to whether the player is running, airborne, standing or ducking. secondaryAttack is a timed
 * special attack gated by the race-type rule, the secondary timer and specialMode.
 */
using SSJJ.Battle;
using SSJJ.Model.Entity;
using SSJJ.Manager;

namespace SSJJ.Model.Weapon
{
    public class Weapon_M249_HOWITZER_GALVORIO : BaseWeapon
    {
        public Weapon_M249_HOWITZER_GALVORIO()
        {
            WeaponName = "m249_howitzer_galvorio";
            AttackInterval = 100;
            NextAttackTimer = 0;
            damage = 31;
            Clip = 150;
            CarryClip = 150;
            MaxClip = 150;
            MaxCarryClip = 150;
            penetration = 2;
            rangeModifier = 0.96f;
            accuracyDivisor = 175;
            accuracyOffset = 0.40f;
            maxInaccuracy = 0.9f;
            Type = 1;
            HasBayonet = true;
        }

        public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
        {
            // Running is tested before the ground check, so a running player uses the run set even
            // in the air. Standing passes 2.8 and 1.5 as the seventh and eighth arguments; ducking
            // passes 3 and 1.7.
            if (isRunKickBack(player, isWeightlessness))
            {
                baseKickBack(player, seed, 0.8f, 0.2f, 0.2f, 0.01f, 3.25f, 1.8f, 10);
            }
            else
            {
                if (!player.OnGround)
                {
                    baseKickBack(player, seed, 1.2f, 1.0f, 0.23f, 0.15f, 5.5f, 3.5f, 6);
                }
                else
                {
                    if (player.DuckState == 0)
                    {
                        baseKickBack(player, seed, 0.8f, 0.2f, 0.2f, 0.01f, 2.8f, 1.5f, 10);
                    }
                    else
                    {
                        baseKickBack(player, seed, 0.8f, 0.2f, 0.2f, 0.01f, 3f, 1.7f, 10);
                    }
                }
            }
        }

        public override void secondaryAttack(PlayerEntity player)
        {
            int raceType = BattleGameManager.Instance.RaceType;
            if (!Rule.canUseWeaponSpecialAttackType(raceType))
                return;

            if (NextSecondaryAttackTimer > player.ClientTime
                || specialMode == true)
                return;

            // specialMode is set and never cleared in this method, so while it stays true, later
            // calls stop at the check above.
            specialMode = true;
            // Both timers share one deadline: at ClientTime 7200 each becomes 8200.
            NextSecondaryAttackTimer = player.ClientTime + 1000;
            NextAttackTimer = player.ClientTime + 1000;
            AnimationManager.Instance.PlayMyAnimation(player, 20);
            AnimationManager.Instance.PlayTorsoAnimation(player, 15);
            player.PunchPitch += 3;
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

            baseFire(player);
            fireBullets(player, seed, buttons);
        }

        public override BaseWeapon Clone()
        {
            BaseWeapon newWeapon = new Weapon_M249_HOWITZER_GALVORIO();
            newWeapon.Copy(this);
            return newWeapon;
        }

        public override float GetMaxSpeed(PlayerEntity player)
        {
            return 505f;
        }
    }
}
