/*
 * Holds two crossbows with identical logic that differ only in name, damage, ammunition and
 * unscoped speed. secondaryAttack steps the field of view 90 → 40 → 10 → 90, GetMaxSpeed drops to
 * 203 whenever Fov is not 90, and fire snaps the view back to 90 after saving the zoom level in
 * LastFov. An impact is shown as a sound plus an explosion effect at the hit point. Reload
 * requests are ignored; checkReloadLogic refills only once the clip is empty and reserve
 * ammunition remains.
 */
using SSJJ.Data;
using SSJJ.Manager;
using SSJJ.Model.Entity;
using SSJJ.Sound;
using UnityEngine;
using System;

namespace SSJJ.Model.Weapon
{
    public class Weapon_CROSSBOW : BaseWeapon
    {
        public Weapon_CROSSBOW()
        {
            WeaponName = "crossbow";

            AttackInterval = 1300; /* 开火CD 单位：毫秒*/
            NextAttackTimer = 0;
            damage = 135; /* 基础伤害*/

            Clip = 10; /* 本枪初始弹匣装弹量*/
            CarryClip = 20; /* 初始备弹量*/
            MaxClip = 10; /* 上限装弹量*/
            MaxCarryClip = 20; /* 上限备弹量*/

            penetration = 1; /* 穿透次*/
            rangeModifier = 1f; /* 衰减因子 小于1一定会衰减*/

            accuracyDivisor = -1; /* 与误差公式有关 -1*/
            accuracyOffset = 0; /* 与误差公式有关 0*/
            maxInaccuracy = 0; /* 精准度 0 ~ 1*/

            Type = 5; /* 开火动作*/
        }

        public override float GetMaxSpeed(PlayerEntity entity)
        {
            // Either zoom level counts as scoped, since any Fov other than 90 caps speed at 203.
            if (entity.Fov != 90)
            {
                return 203f;
            }

            return 510f;
        }

        /// <summary>
        /// Plays the crossbow sound and adds an explosion at end, oriented by normal, in place of a
        /// bullet hole.
        /// </summary>
        public override void AddLocalBulletHole(Vector3 end, Vector3 normal)
        {
            SoundManager.PlayGunSound("crossbow", 15, 1f);
            GrenadeExplosionManager.Instance.AddExplosion(end, normal, 3);
        }

        public override void AddLocalBulletRail(Vector3 start, Vector3 end)
        {
            BulletRailManager.Instance.AddBulletRail(start, end, 100, 20f, 8f, 30000f);
        }

        public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
        {
            player.PunchPitch += 1.5; /* 射击时视野提起量 */
        }

        public override void secondaryAttack(PlayerEntity player)
        {
            // Zoom changes are throttled: until ClientTime reaches NextSecondaryAttackTimer the
            // call does nothing. The delay added here is the UPMAX_LENGTH2D constant, while fire
            // pushes the same timer AttackInterval (1300 ms) ahead so the view cannot be re-zoomed
            // right after a shot.
            if (NextSecondaryAttackTimer > player.ClientTime) {
                return;
            }

            NextSecondaryAttackTimer = player.ClientTime + UPMAX_LENGTH2D; /* 开镜时间*/

            // Cycles 90 → 40 → 10; any other Fov, including 10, goes back to 90. DelayFov is kept
            // equal to Fov at every step.
            if (player.Fov == 90)
            {
                player.Fov = 40;
                player.DelayFov = 40;
            }
            else if (player.Fov == 40)
            {
                player.Fov = 10;
                player.DelayFov = 10;
            }
            else
            {
                player.Fov = 90;
                player.DelayFov = 90;
            }
        }

        public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
        {
            // First match wins: airborne 0.85, speed over 350 gives 0.2, over 40 gives 0.1,
            // standing with DuckState 0 gives 0, otherwise 0.001. The 350 test must stay before
            // the 40 test or it would never be reached.
            if (!player.OnGround && !isWeightlessness)
            {
                spread = .85f;
            }
            else if (player.Length2D > 350f)
            {
                spread = .2f;
            }
            else if (player.Length2D > 40f)
            {
                spread = .1f;
            }
            else if (player.DuckState == 0)
            {
                spread = 0f;
            }
            else
            {
                spread = .001f;
            }

            // A scoped shot keeps the state-based spread and unzooms, saving the old Fov in
            // LastFov; an unscoped shot adds 0.03, so standing still gives 0 scoped but 0.03
            // unscoped.
            if (player.Fov != 90)
            {
                player.LastFov = player.Fov;

                player.DelayFov = 90;
                player.Fov = 90;
            }
            else
            {
                spread += .03f; /* 增加误差 */
            }

            baseFire(player); /* 播放开火动作和音效*/

            // Set after the unzoom so secondaryAttack cannot zoom again for 1300 ms after a shot.
            NextSecondaryAttackTimer = player.ClientTime + AttackInterval; /* 第二攻击下一次时间 */

            fireBullets(player, seed, buttons);
        }

        public override BaseWeapon  Clone()
        {
            BaseWeapon weapon = new Weapon_CROSSBOW();
            weapon.Copy(this);
            return weapon;
        }

        public override void startReload(PlayerEntity player)
        {
            // Reload requests do nothing; refilling happens only through checkReloadLogic.
            return;
        }

        public override void checkReloadLogic(PlayerEntity player)
        {
            // Refills only an empty clip with reserve left; a partly used clip is never topped up
            // here.
            if (Clip == 0 && CarryClip > 0)
            {
                reloadClip(player);
            }
        }
    }
    /// <summary>
    /// Same behaviour as Weapon_CROSSBOW with a 15/30 load, 145 damage and 515 unscoped speed; a
    /// change to one class's logic is not shared with the other.
    /// </summary>
    public class Weapon_CROSSBOW_G : BaseWeapon
    {
        public Weapon_CROSSBOW_G()
        {
            WeaponName = "crossbow_g";

            AttackInterval = 1300; /* 开火CD 单位：毫秒*/
            NextAttackTimer = 0;
            damage = 145; /* 基础伤害*/

            Clip = 15; /* 本枪初始弹匣装弹量*/
            CarryClip = 30; /* 初始备弹量*/
            MaxClip = 15; /* 上限装弹量*/
            MaxCarryClip = 30; /* 上限备弹量*/

            penetration = 1; /* 穿透次*/
            rangeModifier = 1f; /* 衰减因子 小于1一定会衰减*/

            accuracyDivisor = -1; /* 与误差公式有关 -1*/
            accuracyOffset = 0; /* 与误差公式有关 0*/
            maxInaccuracy = 0; /* 精准度 0 ~ 1*/

            Type = 5; /* 开火动作*/
        }

        public override float GetMaxSpeed(PlayerEntity entity)
        {
            if (entity.Fov != 90)
            {
                return 203f;
            }

            return 515f;
        }

        public override void AddLocalBulletHole(Vector3 end, Vector3 normal)
        {
            SoundManager.PlayGunSound("crossbow", 15, 1f);
            GrenadeExplosionManager.Instance.AddExplosion(end, normal, 3);
        }

        public override void AddLocalBulletRail(Vector3 start, Vector3 end)
        {
            BulletRailManager.Instance.AddBulletRail(start, end, 100, 20f, 8f, 30000f);
        }

        public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
        {
            player.PunchPitch += 1.5; /* 射击时视野提起量 */
        }

        public override void secondaryAttack(PlayerEntity player)
        {
            if (NextSecondaryAttackTimer > player.ClientTime) {
                return;
            }

            NextSecondaryAttackTimer = player.ClientTime + UPMAX_LENGTH2D; /* 开镜时间*/

            if (player.Fov == 90)
            {
                player.Fov = 40;
                player.DelayFov = 40;
            }
            else if (player.Fov == 40)
            {
                player.Fov = 10;
                player.DelayFov = 10;
            }
            else
            {
                player.Fov = 90;
                player.DelayFov = 90;
            }
        }

        public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
        {
            // Same spread ladder as Weapon_CROSSBOW: 0.85 airborne, 0.2 or 0.1 by speed, then 0 or
            // 0.001 by crouch state.
            if (!player.OnGround && !isWeightlessness)
            {
                spread = .85f;
            }
            else if (player.Length2D > 350)
            {
                spread = .2f;
            }
            else if (player.Length2D > 40)
            {
                spread = .1f;
            }
            else if (player.DuckState == 0)
            {
                spread = 0f;
            }
            else
            {
                spread = .001f;
            }

            // Scoped shots unzoom and save LastFov; unscoped shots add 0.03 to the spread.
            if (player.Fov != 90)
            {
                player.LastFov = player.Fov;

                player.DelayFov = 90;
                player.Fov = 90;
            }
            else
            {
                spread += .03f; /* 增加误差 */
            }

            baseFire(player); /* 开火 */

            NextSecondaryAttackTimer = player.ClientTime + AttackInterval;

            fireBullets(player, seed, buttons); /* 开枪检测计算，然后开枪 */
        }

        public override BaseWeapon  Clone()
        {
            BaseWeapon weapon = new Weapon_CROSSBOW_G();
            weapon.Copy(this);
            return weapon;
        }

        public override void startReload(PlayerEntity player)
        {
            return;
        }

        public override void checkReloadLogic(PlayerEntity player)
        {
            // Reloads only when the clip is empty and CarryClip is above 0.
            if (Clip == 0 && CarryClip > 0)
            {
                reloadClip(player);
            }
        }
    }
   
}
