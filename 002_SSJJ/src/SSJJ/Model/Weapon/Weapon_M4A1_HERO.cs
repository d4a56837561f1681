/*
 * Extends the rifle pattern with a melee stage and a timed skill that share cooldown timers.
 * Ordinary shots go through fire, which sets spread and calls baseFire and fireBullets, while
 * kickBack picks recoil arguments by movement state. secondaryFire and skillActiveBtn play effects
 * and animations and push NextSecondaryAttackTimer and NextAttackTimer forward, and
 * canSecondaryFire compares a time against that shared timer. Each PostFrame refreshes the private
 * isMeleeStartAttack flag, which switches getMins, getMaxs and shotDistance between a short melee
 * box and normal long range and fires bullets on frames where it is set.
 */
using System;
using SSJJ.Battle;
using SSJJ.Model.Entity;
using UnityEngine;
using BSPLib.Math;
using SSJJ.Manager;
using SSJJ.Utility;
namespace SSJJ.Model.Weapon
{
    public class Weapon_M4A1_HERO : BaseWeapon
    {
        /// <summary>
        /// 是否近战第一段攻击
        /// </summary>
        private bool isMeleeStartAttack = false;

        /// <summary>
        /// bio击杀数
        /// </summary>
        public int bioKill = 0;
        /// <summary>
        /// bio伤害
        /// </summary>
        public float bioDamage = 0;
        /// <summary>
        /// bio副武器存活时间
        /// </summary>
        public int bioSecondary = 0;
        /// <summary>
        /// activepVP击杀数
        /// </summary>
        public int pvpKill = 0;
        /// <summary>
        /// pvp爆头数
        /// </summary>
        public int pvpHeadShot = 0;
        /// <summary>
        /// pvp副武器存活时间
        /// </summary>
        public int pvpSecondary = 0;
        /// <summary>
        /// activepVE击杀数
        /// </summary>
        public int pveKill = 0;
        /// <summary>
        /// pve爆头数
        /// </summary>
        public int pveHeadShot = 0;
        /// <summary>
        /// pve副武器存活时间
        /// </summary>
        public int pveSecondary = 0;
        public Weapon_M4A1_HERO()
        {
            WeaponName = "m4a1_hero";
            AttackInterval = 95;
            NextAttackTimer = 0f;
            damage = 33;
            // Starts full, with 36 of 36 loaded and 72 of 72 in reserve.
            Clip = 36;
            CarryClip = 72;
            MaxClip = 36;
            MaxCarryClip = 72;
            penetration = 2;
            rangeModifier = 0.98f;
            accuracyDivisor = 255;
            accuracyOffset = 0.3f;
            maxInaccuracy = 1f;
            // delayAttackStabTime (500) and HasBayonet are inherited settings set here besides the
            // rifle stats. The bio, pvp and pve counters keep their zero initialisers.
            delayAttackStabTime = 500;
            Type = 1;
            HasBayonet = true;
        }

        public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
        {
            // Running takes priority, then airborne, then standing with DuckState 0, and any other
            // DuckState takes the last set; only the airborne branch passes 6 as the last
            // argument.
            if (isRunKickBack(player, isWeightlessness))
            {
                baseKickBack(player, seed, 0.85f, 0.4f, 0.28f, 0.02f, 3f, 1.5f, 8);
            }
            else if (!player.OnGround)
            {
                baseKickBack(player, seed, 1.2f, 0.5f, 0.23f, 0.15f, 5.5f, 3.5f, 6);
            }
            else if (player.DuckState == 0)
            {
                baseKickBack(player, seed, 0.58f, 0.3f, 0.17f, 0.012f, 2f, 1f, 8);
            }
            else
            {
                baseKickBack(player, seed, 0.65f, 0.33f, 0.22f, 0.015f, 2.25f, 1.1f, 8);
            }
        }

        public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
        {
            // Airborne without weightlessness uses 0.435 times Accuracy and other cases use 0.02
            // times Accuracy; the value is set before baseFire and fireBullets run.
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

        /// <summary>
        /// 近战副武器
        ///剑的点燃
        /// </summary>
        public override bool canSecondaryFire(int time)
        {
            // The comparison is strict less-than, so a time equal to the timer is allowed. After
            // secondaryFire at ClientTime 5000 the timer is 6000, so 5999 returns false and 6000
            // returns true.
            if (time < NextSecondaryAttackTimer)
            {
                return false;
            }
            return true;
        }

        public override void secondaryFire(PlayerEntity player, int seed, int buttons)
        {
            // The first-person effect is skipped when there is no current hand, but the animation,
            // the delayed effect and the timer updates below still run.
            if (RenderManager.Instance.FirstPerson.CurrentHand != null) RenderManager.Instance.FirstPerson.CurrentHand.PlayM4A1LaserSwordEffect();
            setSecoundaryFireAnim(player);
            // GenerateSecEffect is queued through Loom with a 0.5 delay argument instead of being
            // called here, so the effect object is created later on the main thread.
            Utility.Loom.QueueOnMainThread(() =>
            {
                GenerateSecEffect();
            }, 0.5f);
            NextSecondaryAttackTimer = player.ClientTime + 1000;
            // NextAttackTimer takes the same value, so the primary attack is held for the same
            // 1000 as the secondary.
            NextAttackTimer = NextSecondaryAttackTimer;
            // This sets the inherited meleeStartAttack, not the private isMeleeStartAttack. The
            // private flag changes only in PostFrame.
            meleeStartAttack = true;
        }

        public override void skillActiveBtn(PlayerEntity player)
        {
            ///技能冷却中，此时不能使用技能
            if (NextSecondaryAttackTimer > player.ClientTime)
                return;
            // Power is read from MyPlayerManager.Instance.CurrentWeapon, not from this instance.
            // Below 200 the method returns with no effect and no timer change.
            if (MyPlayerManager.Instance.CurrentWeapon.getPower() < 200)
            {
                return;
            }
            if (RenderManager.Instance.FirstPerson.CurrentHand != null) RenderManager.Instance.FirstPerson.CurrentHand.PlayM4A1LaserEffect();
            //技能开始释放动作
            AnimationManager.Instance.PlayTorsoAnimation(player, 28);
            AnimationManager.Instance.PlayMyAnimation(player, 28, true);
            // Both timers move 3000 ahead. At ClientTime 10000, canSecondaryFire and this method's
            // own cooldown check both refuse until ClientTime reaches 13000.
            NextAttackTimer = player.ClientTime + 3000;
            NextSecondaryAttackTimer = player.ClientTime + 3000;
        }





        /// <summary>
        /// 最大可使用数量
        /// 超级炸弹
        /// </summary>
        public int getMaxSuperBoomNum()
        {
            int g_RaceType = BattleGameManager.Instance.RaceType;
            // Bio and mech race types are checked first and return 1, PvE returns 3, and any other
            // race type returns 0.
            if (Rule.isBioMode(g_RaceType) || Rule.isMechRule(g_RaceType))
            {
                return 1;
            }
            else if (Rule.isPve(g_RaceType))
            {
                return 3;
            }
            return 0;
        }
        private void UpdateChildLayer(Transform root, int Layer)
        {
            root.gameObject.layer = Layer;
            // Recursion walks the whole subtree, so every nested child ends on the given layer.
            foreach (Transform child in root)
            {
                child.gameObject.layer = Layer;
                UpdateChildLayer(child, Layer);
            }
        }
        /// <summary>
        /// 获取近战攻击区域
        /// </summary>
        public override BSPLib.Math.Vector3 getMins()
        {
            // When melee is active the box spans ±40, ±40 and ±45, which is 80 by 80 by 90;
            // otherwise it collapses to zero size. The inherited mins object is changed in place
            // and returned.
            if (isMeleeStartAttack)
            {
                mins.setTo(-40, -40, -45);
            }
            else
            {
                mins.setTo(0, 0, 0);
            }
            return mins;
        }

        /// <summary>
        /// 获取近战攻击区域
        /// </summary>
        public override BSPLib.Math.Vector3 getMaxs()
        {
            // This mirrors getMins: the upper corner is 40, 40, 45 during melee and zero
            // otherwise, written into the shared maxs object.
            if (isMeleeStartAttack)
            {
                maxs.setTo(40, 40, 45);
            }
            else
            {
                maxs.setTo(0, 0, 0);
            }
            return maxs;
        }

        private void GenerateSecEffect()
        {
            // The bundle path is built from WeaponName, which with the constructor's name is
            // "Weapons/weapon_m4a1_hero"; "seceffect" is the asset name.
            GameObject obj = (GameObject)GameObject.Instantiate(BattleUtility.LoadAsset("Weapons/weapon_" + WeaponName, "seceffect"));
            // The effect is moved onto the FPS Arm layer and raised 150 units on y, then Unity
            // destroys it 0.3 seconds after creation.
            UpdateChildLayer(obj.transform, LayerMask.NameToLayer("FPS Arm"));
            obj.transform.position += new UnityEngine.Vector3(0, 150f, 0);
            GameObject.Destroy(obj, 0.3f);
        }

        public override void PostFrame(PlayerEntity player, int seed, int buttons)
        {
            // CheckMeleeStartAttack runs before DelayAttack samples the state. The result is kept
            // for getMins, getMaxs and shotDistance to read until the next PostFrame.
            CheckMeleeStartAttack(player);
            isMeleeStartAttack = DelayAttack(player);
            if (isMeleeStartAttack)
            {
                // On melee frames fireBullets is called directly without fire, so no spread is set
                // and baseFire is not called for this hit.
                fireBullets(player, seed, buttons);
            }
        }


        public override int shotDistance(int buttons)
        {
            // While melee is active the reach is 160, and otherwise it is 20000; the buttons
            // argument is not consulted.
            if (isMeleeStartAttack)
            {
                return 160;
            }
            return 20000;
        }

        public override BaseWeapon Clone()
        {
            // Rebuilding the concrete type keeps the melee overrides on the copy before Copy takes
            // state from this.
            BaseWeapon weapon = new Weapon_M4A1_HERO();
            weapon.Copy(this);
            return weapon;
        }

        public override float GetMaxSpeed(PlayerEntity player)
        {
            return 560f;
        }

        public override void setFireAnim(PlayerEntity player)
        {
            // ShotsFired of 4 or more plays animation 32 and lower counts play 15. The early
            // return means only one animation call is made.
            if (ShotsFired > 3)
            {
                AnimationManager.Instance.PlayMyAnimation(player, 32, true);
                return;
            }
            AnimationManager.Instance.PlayMyAnimation(player, 15, true);
        }
    }
}
