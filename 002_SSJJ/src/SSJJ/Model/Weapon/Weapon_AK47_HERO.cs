/*
 * Defines a bayonet rifle whose primary fire shoots bullets with spread and recoil that depend on
 * the player's state, and whose secondary fire starts a delayed melee strike. secondaryFire plays
 * the stab animation, locks both attack timers for 1000 units of player.ClientTime, raises the
 * inherited meleeStartAttack flag and queues a short-lived visual effect. On each PostFrame the
 * result of the inherited DelayAttack is stored in isMeleeStartAttack. While that flag is true,
 * getMins, getMaxs and shotDistance switch from a zero box with 20000 reach to an 80×80×90 box
 * with 160 reach, and fireBullets runs with them.
 */
using UnityEngine;
using BSPLib.Math;
using SSJJ.Model.Entity;
using SSJJ.Manager;
using SSJJ.Battle;
using SSJJ.Network;
using SSJJ.UI;
using SSJJ.Utility;
namespace SSJJ.Model.Weapon
{
    public class Weapon_AK47_HERO : BaseWeapon
    {
        /// <summary>
        /// Reassigned on every PostFrame from DelayAttack. It is true on the frames when PostFrame
        /// fires the melee trace, and the hull and reach overrides read it.
        /// </summary>
        private bool isMeleeStartAttack = false;
        public int bioKill=0;
        public float bioDamage=0;
        public int bioSecondary=0;
        public int pvpKill=0;
        public int pvpHeadShot=0;
        public int pvpSecondary=0;
        public int pveKill=0;
        public int pveHeadShot=0;
        public int pveSecondary=0;


        public Weapon_AK47_HERO()
            : base()
        {
            WeaponName = "ak47_hero";
            AttackInterval = 100;
            NextAttackTimer = 0;
            // The magazine starts full (Clip equals MaxClip), and the reserve holds exactly two
            // magazines: 36 and 72.
            damage = 36;
            Clip = 36;
            CarryClip = 72;
            MaxClip = 36;
            MaxCarryClip = 72;
            penetration = 2;
            this.rangeModifier = 0.98f;
            this.accuracyDivisor = 250;
            this.accuracyOffset = 0.35f;
            this.maxInaccuracy = 1.25f;
            delayAttackStabTime = 500;
            Type = (int)EN_WEAPON_TYPE.EN_WEAPON_TYPE_MA;
            HasBayonet = true;
        }


        public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
        {
            // Branches are tested in order, so a running player gets the running recoil even in
            // the air. The crouched set is the fallback once standing (DuckState 0) is ruled out.
            if (this.isRunKickBack(player, isWeightlessness))
            {
                this.baseKickBack(player, seed, 1.3f, 0.45f, 0.225f, 0.02f, 4.0f, 1.5f, 7);
            }
            else if (!player.OnGround)
            {
                this.baseKickBack(player, seed, 2.0f, 1.0f, 0.5f, 0.15f, 6.5f, 4.5f, 5);
            }
            else if (player.DuckState == 0)
            {
                this.baseKickBack(player, seed, 0.9f, 0.31f, 0.14f, 0.012f, 2.4f, 1.0f, 9);
            }
            else
            {
                this.baseKickBack(player, seed, 1.0f, 0.36f, 0.175f, 0.015f, 2.75f, 1.0f, 8);
            }
        }
        public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
        {
            // Airborne fire without weightlessness spreads 22 times wider: with Accuracy 0.5 the
            // spread is 0.22 instead of 0.01.
            if (!player.OnGround && !isWeightlessness)
            {
                this.spread = 0.44f * this.Accuracy;
            }
            else
            {
                this.spread = 0.02f * this.Accuracy;

            }
            // spread is set before baseFire and fireBullets, so its value for this shot is in
            // place when both run.
            this.baseFire(player);
            this.fireBullets(player, seed, buttons);
        }

        public override bool canSecondaryFire(int time)
        {
            // Allowed once time reaches the timer: with the timer at 5000, a time of 4999 gives
            // false and 5000 gives true.
            if (time < this.NextSecondaryAttackTimer)
            {
                return false;
            }
            return true;
        }
        public override void secondaryFire(PlayerEntity player, int seed, int buttons)
        {
            // GenerateSecEffect is not spawned here but queued through Loom.QueueOnMainThread with
            // a 0.3 delay argument.
            Loom.QueueOnMainThread(() =>
            {
                this.GenerateSecEffect();
            }, 0.3f);
            this.setSecoundaryFireAnim(player);
            // Primary fire is pushed to the same moment, so the rifle cannot shoot during the
            // 1000-unit stab window.
            this.NextSecondaryAttackTimer = player.ClientTime + 1000;
            this.NextAttackTimer = NextSecondaryAttackTimer;
            // This sets the inherited flag. The private isMeleeStartAttack changes only in
            // PostFrame, from DelayAttack's result.
            this.meleeStartAttack = true;
        }
        /// <summary>
        /// Sets the layer on root, then recurses into each child, so every descendant at any depth
        /// ends up on the same layer.
        /// </summary>
        private void UpdateChildLayer(Transform root, int Layer)
        {
            root.gameObject.layer = Layer;
            foreach (Transform item in root)
            {
                item.gameObject.layer = Layer;
                UpdateChildLayer(item, Layer);
            }
        }
        public override BSPLib.Math.Vector3 getMins()
        {
            // The same mins instance is mutated and returned on each call, so a caller holding an
            // earlier result sees it change.
            if (isMeleeStartAttack)
            {
                this.mins.setTo(-40.0f, -40.0f, -45.0f);
            }
            else
            {
                this.mins.setTo(0.0f, 0.0f, 0.0f);
            }
            return this.mins;
        }
        public override BSPLib.Math.Vector3 getMaxs()
        {
            if (this.isMeleeStartAttack)
            {
                this.maxs.setTo(40.0f, 40.0f, 45.0f);
            }
            else
            {
                this.maxs.setTo(0.0f, 0.0f, 0.0f);
            }
            return this.maxs;
        }

        private void GenerateSecEffect()
        {
            // Loads the "seceffect" asset from a path built from WeaponName, here
            // Weapons/weapon_ak47_hero, and clones it.
            GameObject go = Object.Instantiate(BattleUtility.LoadAsset("Weapons/weapon_" + WeaponName, "seceffect")) as GameObject;
            // The whole clone hierarchy is moved onto the FPS Arm layer, and Unity destroys it 0.3
            // seconds later.
            UpdateChildLayer(go.transform, LayerMask.NameToLayer("FPS Arm"));
            Object.Destroy(go, 0.3f);
        }
        public override void PostFrame(PlayerEntity player, int seed, int buttons)
        {
            // CheckMeleeStartAttack runs before DelayAttack on every frame. The flag is assigned
            // before fireBullets, so the box and reach overrides already match this frame.
            CheckMeleeStartAttack(player);
            this.isMeleeStartAttack = DelayAttack(player);
            if (this.isMeleeStartAttack)
            {
                this.fireBullets(player, seed, buttons);
            }
        }
        public override int shotDistance(int buttons)
        {
            if (isMeleeStartAttack)
            {
                // Melee reach is 40 × 4.0 = 160, against 20000 for bullets.
                return (int)(40 * 4.0f);
            }
            else
            {
                return 20000;
            }
        }
        public override BaseWeapon Clone()
        {
            // Builds a fresh instance with constructor defaults, then calls Copy(this) on it.
            BaseWeapon weapon = new Weapon_AK47_HERO();
            weapon.Copy(this);
            return weapon;
        }

        public override float GetMaxSpeed(PlayerEntity player)
        {
            // A fixed 530, whatever the zoom or stance.
            return 530;
        }
        public override void setFireAnim(PlayerEntity player)
        {
            // ShotsFired values 0 to 3 play SHOOT_WIN2; from 4 upward, SHOOT_WIN is played.
            if (this.ShotsFired > 3)
            {
                AnimationManager.Instance.PlayMyAnimation(player, (int)EN_ANIM_IDX.EN_ANIM_IDX_SHOOT_WIN, true);
            }
            else
            {
                AnimationManager.Instance.PlayMyAnimation(player, (int)EN_ANIM_IDX.EN_ANIM_IDX_SHOOT_WIN2, true);
            }

        }
    }
}
