/*
 * Holds the client-side state and behaviour of one weapon: ammunition, attack timers, recoil,
 * spread, reload, melee timing and hit detection. Each frame, Frame reads the command's button
 * bits. It either routes to the zoom, secondary or skill handlers or, once bit 64 is released,
 * decays ShotsFired, and then it always runs the reload check. A shot goes through
 * baseFire/baseFire2, which raise ShotsFired, recompute Accuracy, spend ammo and push
 * NextAttackTimer. fireBullets turns the view angles plus spread into a direction, and
 * attackTargetMobile queues it as a HitInfo in the static hitInfos list. AttackTargetMobileLate
 * and Attack later replay every queued entry through Unity physics casts to set the aiming flag,
 * place bullet holes and apply damage. CreateBaseWeapon, Copy and the clone methods move state
 * between network data, pooled weapons and copies.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using BSPLib;
using BSPLib.Math;
using SSJJ.Utility;
using SSJJ.Model.Entity.Client;
using SSJJ.Render;
using SSJJ.Model;
using SSJJ.Model.Constants;
using SSJJ.Manager;
using SSJJ.Battle;
using SSJJ.Model.Entity;
using EntityManager = SSJJ.Manager.ClientEntityManager;

using UWL = UnityEngine.Mathf;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;

namespace SSJJ.Model.Weapon
{
    public partial class BaseWeapon {
        /// <summary>
        /// Used in two ways: as the horizontal speed (player.Length2D) above which isRunKickBack
        /// and baseKickBack treat the player as running, and as the cooldown added to ClientTime by
        /// attackCancle and changeSniperFov.
        /// </summary>
        public const int UPMAX_LENGTH2D = 300;

        public int WeaponID = 0;

        //武器name
        public string WeaponName = null;

        //弹仓弹药量
        public int Clip = 0;
        //一次消耗弹药量
        public int ClipPerShot = 1;
        //备用弹药量
        public int CarryClip = 0;
        public int Clip2 = 0;
        public int CarryClip2 = 0;
        public int MaxClip = 0;
        public int MaxCarryClip = 0;

        /// <summary>
        /// Category code compared throughout the class. 0 is what isPistol reports and also clears
        /// ShotsFired on release. 0, 1 and 6 report HasPriciseMode. 2 gets a non-zero melee box
        /// from getMins/getMaxs. 5 is the only type that reacts to the bit-512 zoom combinations in
        /// Frame.
        /// </summary>
        public int Type = 0;

        /// <summary>
        /// Set by leftAttack and rightAttack. It is cleared by DelayAttack once the hit delay has
        /// passed, and by CheckMeleeStartAttack when the view animation is no longer 31, 20, 15 or
        /// 29.
        /// </summary>
        private bool _meleeStartAttack = false;
        public bool meleeStartAttack {
            get {
                return _meleeStartAttack;
            }
            set {
                _meleeStartAttack = value;
            }
        }

        public int kill = 0;

        public int level = 0;

        public bool permanent = false;

        public float maxChargeTime = 800;
        public float minSpeed = 4000;
        public float maxSpeed = 40000;

        //射速
        private float fireRate = 1.0f;
        /// <summary>
        /// The getter calls SetFireRate before returning, so a value written through the setter
        /// survives only until the next read unless a subclass overrides SetFireRate.
        /// </summary>
        public float FireRate {
            get {
                SetFireRate();
                return fireRate;
            }
            set {
                fireRate = value;
            }
        }

        public virtual void SetFireRate()
        {
            // Slows nothing and speeds the interval: with state flag 524288u set on the local
            // entity the multiplier is 0.9, so an attackInterval of 100 becomes an AttackInterval
            // of 90.
            if (MyPlayerManager.Instance.MyEntity != null && MyPlayerManager.Instance.MyEntity.getPlayerStateType(524288u) == true)
            {
                fireRate = 0.9f;
            }
            else
            {
                fireRate = 1.0f;
            }
        }

        private int attackInterval = 0;
        //计算射速后of最终射击频率
        public int AttackInterval
        {
            get
            {
                // The product is truncated by the int cast, so an interval of 105 with rate 0.9
                // gives 94.5 and yields 94.
                return (int)(attackInterval * FireRate);
            }
            set
            {
                attackInterval = value;
            }
        }

        public bool HasPriciseMode
        {
            get
            {
                if (Type == 0 || Type == 1 || Type == 6)
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// Static and shared by every weapon instance. Only attackTargetMobile_Late writes it, when
        /// a PvE bot is hit.
        /// </summary>
        public static int LastHitBotId = 0;

        public void setHitPlayer(bool hit) {
            hitPlayer = hit;
        }

        public int LastFire = 0;
        //连续射击次数
        public int ShotsFired = 0;
        /// <summary>
        /// Holds a ClientTime deadline rather than a count. Frame sets it 150 ahead when fire is
        /// released and then 16 ahead after each one-step decrease of ShotsFired.
        /// </summary>
        public int DecreaseShotsFired = 0;
        public int BurstModeShotsFired = 0;
        /// <summary>
        /// Recomputed from ShotsFired in baseFire2 when accuracyDivisor is not -1, and put back to
        /// DefaultAccuracy by deploy.
        /// </summary>
        public float Accuracy = 0.2f;
        //默认射击精度
        public float DefaultAccuracy = 0.2f;

        /// <summary>
        /// Set by every baseFire2 call. Frame and Update clear it on the first pass without bit 64,
        /// and at that moment they cap ShotsFired at 8.
        /// </summary>
        public bool DelayFire = false;
        public int Direction = 0;
        /// <summary>
        /// Compared against the integer command time in canFire. leftAttack, rightAttack,
        /// baseFire2, startReload and setChangeWeaponNextAttackTime all push it forward.
        /// </summary>
        public float NextAttackTimer = 0f;
        public float NextSecondaryAttackTimer = 0f;

        protected int durable = 1;
        protected bool isStartReload = false;
        protected bool isStartReload2 = false;
        protected float reloadEndTime = 0f;
        protected float reloadEndTime2 = 0f;
        /// <summary>
        /// This protected counter is separate from the public BurstModeShotsFired. CanReload and
        /// init read and reset this one, while deploy resets only the public one.
        /// </summary>
        protected int burstModeShotsFired = 0;

        // 精度
        public int accuracyDivisor = -1;
        /// <summary>
        /// When accuracyDivisor stays at -1, baseFire2 leaves Accuracy untouched. Otherwise
        /// accuracyOffset is added to the cubic ShotsFired term and maxInaccuracy caps the result.
        /// </summary>
        public float accuracyOffset = 0f;
        protected float maxInaccuracy = 0.0f;
        /// <summary>
        /// Base damage per hit. CalcuteDamage multiplies it by 4 for head hits before Attack scales
        /// it by the penetration factor.
        /// </summary>
        protected int damage = 0;
        // 穿透
        protected int penetration = 1;
        protected float rangeModifier = 0.99f;
        public bool specialMode = false;
        public bool notResetSpecialMode = false;
        protected int power = 0;
        protected int maxPower = 0;
        /// <summary>
        /// spread widens the shot cone in CalculateShotingDir, and spreadScaleY shrinks only the
        /// vertical part of that cone.
        /// </summary>
        protected float spread = 0f;
        protected float spreadScaleY = 0.4f;
        /// <summary>
        /// The first word of each name is the attack just made and the second is the follow-up.
        /// leftAttack adds slashSlashTime to NextAttackTimer and slashStabTime to
        /// NextSecondaryAttackTimer, and rightAttack does the same with the stab pair.
        /// </summary>
        protected int slashSlashTime = 400;
        protected int slashStabTime = 500;
        protected int stabSlashTime = 1000;
        protected int stabStabTime = 1000;
        /// <summary>
        /// Delays checked by DelayAttack before a melee swing counts as a hit.
        /// delayAttackSlashTime2 replaces delayAttackSlashTime for view animation 29 only when it
        /// is above 0.
        /// </summary>
        protected int delayAttackSlashTime = 200;
        protected int delayAttackSlashTime2 = 0;
        protected int delayAttackStabTime = 200;
        protected bool hitPlayer = false;
        private float hitTimer = 0f;

        protected int weaponRifleType = 0;
        protected float pierce = 0.7f;
        protected float damageModifier = 0.7f;
        protected float penetrationPower = 110.0f;

        public bool HasBayonet = false;

        public bool AutoFireHideFireButton = true;

        protected int secondarySoundDelay = 0;
        protected int secondarySoundNeedAdd = 0;

        /// <summary>
        /// Reused buffers for MathUtility.anglesToVectors2Double. CalculateShotingDir returns
        /// forward itself, so its result is overwritten by the next call on the same weapon.
        /// </summary>
        private Vector3Double forward = new Vector3Double();
        private Vector3Double right = new Vector3Double();
        private Vector3Double up = new Vector3Double();

        /// <summary>
        /// Root transform instance IDs already damaged while one HitInfo is processed. Attack
        /// clears it per entry, so several colliders on one body deal damage only once per shot.
        /// </summary>
        private List<int> calDamageEntityHistoryList = new List<int>();

        public virtual bool canBeChange() {
            return true;
        }

        public virtual bool hasMuzzleFlash() {
            return true;
        }

        public bool isPistol() {
            return Type == 0;
        }

        public virtual void setOtherFireAnim(PlayerEntity player) { }

        /// <summary>
        /// Bit 64 selects the leftAttack path, which runs only when canFire passes and otherwise
        /// plays setOtherFireAnim. Any other call takes the rightAttack path, which the base
        /// canSecondaryFire always blocks unless a subclass overrides it.
        /// </summary>
        public virtual void beforeAttack(PlayerEntity player, int buttons)
        {
            if ((buttons & 64) > 0) {
                if (!canFire(player.ClientTime))
                {
                    setOtherFireAnim(player);
                    return;
                }
                leftAttack(player);
            }
            else {
                if (!canSecondaryFire(player.ClientTime)) {
                    return;
                }
                rightAttack(player);
            }
        }

        /// <summary>
        /// Both timers are set from the same ClientTime, so the primary and secondary follow-ups
        /// can open at different moments. meleeStartAttack then lets DelayAttack report the hit
        /// once.
        /// </summary>
        public void leftAttack(PlayerEntity player)
        {
            NextAttackTimer = player.ClientTime + slashSlashTime;
            NextSecondaryAttackTimer = player.ClientTime + slashStabTime;
            setFireAnim(player);
            meleeStartAttack = true;
        }
        //右键攻击
        public void rightAttack(PlayerEntity player)
        {
            NextAttackTimer = player.ClientTime + stabSlashTime;
            NextSecondaryAttackTimer = player.ClientTime + stabStabTime;
            setSecoundaryFireAnim(player);
            meleeStartAttack = true;
        }

        public virtual void postFire() { }

        public virtual void postSecondaryAttack() { }

        #region 武器碰撞box

        /// <summary>
        /// Shared buffers handed out by getMins and getMaxs. Each call rewrites and returns the
        /// same instance. getPreliminaryAttackTargetTrace reassigns these fields to another
        /// weapon's buffers, and attackTargetBSP zeroes them in place.
        /// </summary>
        protected BSPLib.Math.Vector3 mins = new BSPLib.Math.Vector3();
        protected BSPLib.Math.Vector3 maxs = new BSPLib.Math.Vector3();

        /// <summary>
        /// Working copies loaded from a HitInfo by AttackTargetMobileLate and PrepareRaycastAll, or
        /// filled by attackTargetMobile, before each cast.
        /// </summary>
        private bool knifeAttack = false;
        private Vector3 origin = new Vector3();
        private Vector3 dir = new Vector3();
        private int shootDistance = 0;

        /// <summary>
        /// Type 2 yields a box from -40,-40,-45 to 40,40,45, and every other type a zero point.
        /// Several methods set knifeAttack from getMins().x != 0, so a non-zero box is what turns a
        /// trace into a box cast.
        /// </summary>
        public virtual BSPLib.Math.Vector3 getMins()
        {
            if (Type == 2)
            {
                mins.setTo(-40f, -40f, -45f);
            }
            else
            {
                mins.setTo(0f, 0f, 0f);
            }
            return mins;
        }

        public virtual BSPLib.Math.Vector3 getMaxs()
        {
            if (Type == 2)
            {
                maxs.setTo(40f, 40f, 45f);
            }
            else
            {
                maxs.setTo(0f, 0f, 0f);
            }
            return maxs;
        }
        #endregion

        public BaseWeapon()
        {

        }

        /// <summary>
        /// Builds a plain BaseWeapon and copies the fields that Copy transfers. Subclass data needs
        /// CopySpecial.
        /// </summary>
        public BaseWeapon(BaseWeapon b)
        {
            Copy(b);
        }

        /// <summary>
        /// Clears reload progress and both shot counters. Accuracy and timers are left as they are.
        /// </summary>
        public virtual void init()
        {
            isStartReload = false;
            ShotsFired = 0;
            burstModeShotsFired = 0;
        }

        /// <summary>
        /// Type 0 gives 635, types 2 and 3 give 615, and all others give 609. The entity argument
        /// is not read here.
        /// </summary>
        public virtual float GetMaxSpeed(PlayerEntity entity)
        {
            if (Type == 0)
                return 635f;
            else if (Type == 2 || Type == 3)
                return 615f;
            else
                return 609f;
        }

        /// <summary>
        /// A null source leaves this weapon unchanged. Only the listed ammo, timer, mode,
        /// durability, reload and power fields are transferred, then CopySpecial lets subclasses
        /// add their own. Clip2, CarryClip2, Type and damage values are not part of this copy.
        /// </summary>
        public void Copy(BaseWeapon b)
        {
            if (b == null)
                return;

            WeaponID = b.WeaponID;
            WeaponName = b.WeaponName;
            Clip = b.Clip;
            CarryClip = b.CarryClip;
            ShotsFired = b.ShotsFired;
            DecreaseShotsFired = b.DecreaseShotsFired;
            DelayFire = b.DelayFire;
            specialMode = b.specialMode;
            notResetSpecialMode = b.notResetSpecialMode;

            NextSecondaryAttackTimer = b.NextSecondaryAttackTimer;
            NextAttackTimer = b.NextAttackTimer;
            Direction = b.Direction;
            durable = b.durable;
            isStartReload = b.isStartReload;
            MaxClip = b.MaxClip;
            MaxCarryClip = b.MaxCarryClip;
            power = b.power;
            maxPower = b.maxPower;
            CopySpecial(b);
        }

        public virtual void CopySpecial(BaseWeapon b)
        {

        }

        /// <summary>
        /// Returns a BaseWeapon even for subclasses unless they override it. CloneFromPool instead
        /// creates the instance by WeaponName so the concrete type matches, then copies state into
        /// it.
        /// </summary>
        public virtual BaseWeapon Clone()
        {
            return new BaseWeapon(this);
        }

        public BaseWeapon CloneFromPool()
        {
            BaseWeapon newWeapon = WeaponConstant.CreateWeaponFromName(this.WeaponName);
            newWeapon.Copy(this);
            return newWeapon;
        }

        /// <summary>
        /// Sets both timers to the same absolute time.
        /// </summary>
        public void setChangeWeaponNextAttackTime(float nextAttackTime)
        {
            NextAttackTimer = nextAttackTime;
            NextSecondaryAttackTimer = nextAttackTime;
        }

        /// <summary>
        /// Applies network data onto an existing weapon or a new one. The name is first mapped
        /// through getChannelWeaponName, which rewrites data.WeaponName itself. Because &amp;&amp;
        /// binds tighter than ||, a null p always triggers CreateWeaponFromName, even when no name
        /// is specified. A non-null p is replaced only when data carries a different, non-empty
        /// name. After that, each field is copied only if its Specified flag is set, and
        /// CopyNetSpecial lets subclasses read the rest.
        /// </summary>
        public static BaseWeapon CreateBaseWeapon(BaseWeapon p, SSJJ.Data.BaseWeaponData data)
        {
            data.WeaponName = WeaponConstant.getChannelWeaponName(data.WeaponName);
            if (p == null || p.WeaponName != data.WeaponName && data.WeaponNameSpecified && data.WeaponName != "")
            {
                p = WeaponConstant.CreateWeaponFromName(data.WeaponName);
            }

            if (p == null)
                return null;


            if (data.WeaponNameSpecified && data.WeaponName != "")
                p.WeaponID = data.Id;

            if (data.WeaponNameSpecified && data.WeaponName != "")
                p.WeaponName = data.WeaponName;

            if (data.ClipSpecified)
                p.Clip = data.Clip;

            if (data.CarryClipSpecified)
                p.CarryClip = data.CarryClip;

            if (data.ShotsFiredSpecified)
                p.ShotsFired = data.ShotsFired;

            if (data.DecreaseShotsFiredSpecified)
                p.DecreaseShotsFired = data.DecreaseShotsFired;

            if (data.DelayFireSpecified)
                p.DelayFire = data.DelayFire;

            if (data.SpecialModeSpecified)
                p.specialMode = data.SpecialMode;

            if (data.NotResetSpecialModeSpecified)
                p.notResetSpecialMode = data.NotResetSpecialMode;

            // The timers arrive as fractional values and are truncated here, so 1234.9 becomes
            // 1234.
            if (data.NextAttackTimerSpecified)
                p.NextAttackTimer = (int)data.NextAttackTimer;

            if (data.NextSecondaryAttackTimerSpecified)
                p.NextSecondaryAttackTimer = (int)data.NextSecondaryAttackTimer;

            // The boolean is stored as 1 or 0 because baseKickBack flips Direction with 1 -
            // Direction.
            if (data.DirectionSpecified)
                p.Direction = data.Direction ? 1 : 0;

            if (data.DurableSpecified)
                p.durable = data.Durable;

            if (data.IsStartReloadSpecified)
                p.isStartReload = data.IsStartReload;

            if (data.PowerSpecified)
                p.power = data.Power;

            if (data.MaxPowerSpecified)
                p.maxPower = data.MaxPower;

            p.CopyNetSpecial(data, p);
            return p;
        }

        public virtual void CopyNetSpecial(SSJJ.Data.BaseWeaponData data, BaseWeapon p)
        {

        }

        /// <summary>
        /// Any command with bit 512 returns early. Without bit 64 it applies the same release rules
        /// as Frame: clear DelayFire, cap ShotsFired at 8, and zero it for Type 0. It does not
        /// decay shots over time or touch RunUpMax.
        /// </summary>
        public void Update(UserCmd cmd) {
            if ((cmd.Buttons & 512) > 0)
            {
                return;
            }

            if ((cmd.Buttons & 64) == 0) {
                if (DelayFire) {
                    DelayFire = false;
                    if (ShotsFired > 8)
                        ShotsFired = 8;
                }

                if ( Type == 0 ) {
                    ShotsFired = 0;
                }
            }
        }

        #region 攻击
        public bool baseFire(PlayerEntity player) {
            return baseFire2(player, AttackInterval);
        }

        /// <summary>
        /// ShotsFired is incremented before accuracy is computed, so the first shot uses 1. For
        /// example, with divisor 200, offset 0.35 and the third shot, Accuracy is 27/200 + 0.35 =
        /// 0.485 and is then capped at maxInaccuracy. The maxInaccuracy field starts at 0, so a
        /// subclass that sets accuracyDivisor without raising maxInaccuracy ends up with Accuracy
        /// 0.
        /// </summary>
        public virtual bool baseFire2(PlayerEntity player, int cycleTime) {
            DelayFire = true;
            ShotsFired++;
            if ( ! (accuracyDivisor == -1 ) ) {
                  Accuracy = (float)(ShotsFired * ShotsFired * ShotsFired) / (float)accuracyDivisor + accuracyOffset;
                  if (Accuracy > maxInaccuracy)
                      Accuracy = maxInaccuracy;
            }

            descreseClip(player);

            // cycleTime is measured from the player's ClientTime, not from the previous timer
            // value, so a late frame does not pull the next shot earlier.
            NextAttackTimer = player.ClientTime + cycleTime;
            return true;
        }

        public void descreseClip() {
            Clip -= ClipPerShot;
        }

        /// <summary>
        /// No ammo is spent while state flag 512u is set on the shooter, or while the battle player
        /// list reports the hero skill named in the call for that character.
        /// </summary>
        public void descreseClip(PlayerEntity player) {
            if (!player.getPlayerStateType(512u) && !BattleGameManager.Instance.PlayerInfoList.getUseAk47HeroSkill(player.CharacterID))
            {
                Clip -= ClipPerShot;
            }
        }

        public void increaseClip()
        {
            Clip += ClipPerShot;
        }

        /// <summary>
        /// Resets the spray state so the next burst starts from DefaultAccuracy. startReload calls
        /// it, and Frame calls it on every released frame while ShotsFired is 0.
        /// </summary>
        public void deploy() {
            ShotsFired = 0;
            Accuracy = DefaultAccuracy;
            BurstModeShotsFired = 0;
        }

        public virtual void kickBack(PlayerEntity player, int seed, bool isWeightlessness) {
        }

        /// <summary>
        /// True when the last kick reached its vertical cap while running, when horizontal speed
        /// exceeds UPMAX_LENGTH2D, or when the player is airborne and isWeightlessness is set.
        /// </summary>
        protected bool isRunKickBack(PlayerEntity player, bool isWeightlessness)
        {
            if ((player.RunUpMax) || (player.Length2D > UPMAX_LENGTH2D) || (player.OnGround == false && isWeightlessness == true))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Recoil grows linearly with ShotsFired after the first shot. For example, upBase 1 with
        /// upModifier 0.2 gives 1.6 on the third shot. The result is added to the player's current
        /// punch angles rather than replacing them, so recoil accumulates across a burst until the
        /// caps apply.
        /// </summary>
        public void baseKickBack(PlayerEntity player, int seed, float upBase, float lateralBase, float upModifier, float lateralModifier,
            float upMax, float lateralMax, int directionChang)
        {
            float upValue = 0.0f;
            float lateralValue = 0.0f;
            if (ShotsFired == 1)
            {
                upValue = upBase;
                lateralValue = lateralBase;
            }
            else
            {
                upValue = upBase + ShotsFired * upModifier;
                lateralValue = lateralBase + ShotsFired * lateralModifier;
            }

            double kickBackNum_yaw = player.PunchYaw;
            double kickBackNum_pitch = player.PunchPitch;
            bool isOutOfUpMax = false;
            bool isOutOfLateralMax = false;

            kickBackNum_pitch += upValue;

            // The check allows an overshoot of AttackInterval * 0.01 but clamps back to upMax
            // itself. With upMax 5 and an interval of 100, a pitch of 5.8 is kept while 6.2 drops
            // to 5.
            if (kickBackNum_pitch > upMax + AttackInterval * 0.01)
            {
                kickBackNum_pitch = upMax;
                isOutOfUpMax = true;
            }

            // RunUpMax is latched only when the cap was hit while moving faster than
            // UPMAX_LENGTH2D. Frame clears it on release, and isRunKickBack reads it.
            if (player.Length2D > UPMAX_LENGTH2D)
            {
                if (isOutOfUpMax)
                {
                    player.RunUpMax = true;
                }
            }

            // Direction 1 pushes yaw up toward +lateralMax and 0 pushes it down toward
            // -lateralMax. Each side is clamped independently.
            if (Direction == 1)
            {
                kickBackNum_yaw += lateralValue;
                if (kickBackNum_yaw > lateralMax)
                {
                    kickBackNum_yaw = lateralMax;
                    isOutOfLateralMax = true;
                }
            }
            else
            {
                kickBackNum_yaw -= lateralValue;
                if (kickBackNum_yaw < -1.0f * lateralMax)
                {
                    kickBackNum_yaw = -1.0f * lateralMax;
                    isOutOfLateralMax = true;
                }
            }

            if (isOutOfUpMax)
            {
                // Integer division, so an interval of 95 gives a DecayTime of 47.
                player.DecayTime = AttackInterval / 2;
            }

            // The seeded draw keeps the side switch reproducible for a given seed. Yaw keeps
            // drifting one way until the draw between 0 and directionChang returns 0.
            if (UniformRandom.randomInt(seed, 0, directionChang) == 0)
                Direction = 1 - Direction;

            player.PunchYaw = kickBackNum_yaw;
            player.PunchPitch = kickBackNum_pitch;
        }

        /// <summary>
        /// View animations 31 and 15 map to delayAttackSlashTime, 29 prefers delayAttackSlashTime2
        /// when it is positive, and 20 maps to delayAttackStabTime. Any other animation yields 0.
        /// </summary>
        public int GetDelayAttackTime(PlayerEntity player)
        {
            int delayAttackTime = 0;

            if (player.ViewAnim == 31)
                delayAttackTime = delayAttackSlashTime;
            else if (player.ViewAnim == 29)
            {
                if (delayAttackSlashTime2 > 0)
                {
                    delayAttackTime = delayAttackSlashTime2;
                }
                else
                {
                    delayAttackTime = delayAttackSlashTime;
                }
            }
            else if (player.ViewAnim == 15)
            {
                delayAttackTime = delayAttackSlashTime;
            }
            else if (player.ViewAnim == 20)
            {
                delayAttackTime = delayAttackStabTime;
            }
            return delayAttackTime;
        }

        /// <summary>
        /// Uses the same animation mapping as GetDelayAttackTime, but an unknown animation returns
        /// false without clearing meleeStartAttack. For example, with duration 600, delay 200 and
        /// ViewAnimationTimer 350, 600 - 350 = 250 &gt; 200 reports the hit. Clearing the flag
        /// makes it report only once per swing.
        /// </summary>
        public virtual bool DelayAttack(PlayerEntity player)
        {
            if (meleeStartAttack)
            {
                int delayAttackTime = 0;

                if (player.ViewAnim == 31)
                    delayAttackTime = delayAttackSlashTime;
                else if (player.ViewAnim == 29)
                {
                    if (delayAttackSlashTime2 > 0)
                    {
                        delayAttackTime = delayAttackSlashTime2;
                    }
                    else
                    {
                        delayAttackTime = delayAttackSlashTime;
                    }
                }
                else if (player.ViewAnim == 15)
                {
                    delayAttackTime = delayAttackSlashTime;
                }
                else if (player.ViewAnim == 20)
                {
                    delayAttackTime = delayAttackStabTime;
                } else
                {
                    return false;
                }

                float t = AnimationManager.Instance.GetViewAnimDuration(player, player.ViewAnim);
                if (t - player.ViewAnimationTimer > delayAttackTime)
                {
                    meleeStartAttack = false;
                    return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Drops a pending melee hit when the view animation has moved away from all four
        /// animations that DelayAttack handles, so a swing interrupted by another animation never
        /// lands.
        /// </summary>
        public void CheckMeleeStartAttack(PlayerEntity player)
        {
            if (meleeStartAttack)
            {
                if (player.ViewAnim != 31 &&
                    player.ViewAnim != 20 &&
                    player.ViewAnim != 15 &&
                    player.ViewAnim != 29)
                {
                    meleeStartAttack = false;
                }
            }
        }

        /// <summary>
        /// 每帧处理武器状态
        /// </summary>
        /// <param name="player">player entity</param>
        /// <param name="cmd">command</param>
        public virtual void Frame(PlayerEntity player, UserCmd cmd)
        {
            int time = cmd.ClientTime;

            // Restores the saved field of view only after the attack cooldown has ended and only
            // while ResumeZoom is set, then clears the flag so this happens once.
            if(NextAttackTimer <= player.ClientTime && player.ResumeZoom == true )
            {
                Debug.Log("set last fov : " + player.LastFov);
                player.Fov = player.LastFov;
                player.DelayFov = player.LastFov;
                player.ResumeZoom = false;
            }

            // The branches are tested in this order. Bit 512 with 1024 cancels zoom, and bit 512
            // with 256 cycles the sniper zoom; both apply only to Type 5, and for other types
            // these combinations do nothing. Bit 512 alone runs secondaryAttack and bit 16384 runs
            // skillActiveBtn. Only when none of these match and bit 64 is clear does the release
            // and decay logic run.
            if ((cmd.Buttons & 512) > 0 && (cmd.Buttons & 1024) > 0)
            {
                if (this.Type == 5)
                {
                    attackCancle(player);
                }
            }
            else if ((cmd.Buttons & 512) > 0 && (cmd.Buttons & 256) > 0)
            {
                if (this.Type == 5)
                {
                    changeSniperFov(player);
                }
            }
            else if ((cmd.Buttons & 512) > 0)
            {
                secondaryAttack(player);
            }
            else if ((cmd.Buttons & 16384) > 0) {
                skillActiveBtn(player);
            }
            else if ((cmd.Buttons & 64) == 0)
            {
                if (DelayFire)
                {
                    DelayFire = false;
                    // On release, the burst is capped at 8 shots and decay waits 150 time units.
                    // This keeps a short tap-fire from fully resetting recoil.
                    if (player.RunUpMax)
                        player.RunUpMax = false;
                    if (ShotsFired > 8)
                        ShotsFired = 8;
                    DecreaseShotsFired = player.ClientTime + 150;
                }

                if (Type == 0)
                {
                    ShotsFired = 0;
                }
                else if (this.ShotsFired > 0 && DecreaseShotsFired < player.ClientTime)
                {
                    DecreaseShotsFired = player.ClientTime + 16;
                    this.ShotsFired--;
                }
                else if (this.ShotsFired == 0)
                {
                    deploy();
                }
            }
            // Runs every frame whatever buttons were pressed, so an empty magazine starts a reload
            // even while other actions are taken.
            checkReloadLogic(player);
        }
        /// <summary>
        /// 装弹
        /// </summary>
        public virtual void checkReloadLogic(PlayerEntity player)
        {
            if (isStartReload == true)
            {
                checkReload(player);
            }
            else
            {
                if (Clip == 0 && CarryClip > 0)
                {
                    startReload(player);
                }
            }
        }

        public virtual void PostFrame(PlayerEntity player, int seed, int buttons)
        {

        }

        //射击before判断
        public virtual bool canFire(int time) {
            if (time < NextAttackTimer)
            {//CD中
                return false;
            } else if (Clip == 0)
            {//没子弹
                return false;
            }
            return true;
        }
        //右key攻击判断
        public virtual bool canSecondaryFire(int time) {
            return false;
        }

        public virtual void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
        {
            fireBullets(player, seed, buttons);
        }

        public virtual void secondaryFire(PlayerEntity player, int seed, int buttons) {
            fireBullets(player, seed, buttons);
        }

        public virtual void skillActiveBtn(PlayerEntity player)
        {
        }

        /// <summary>
        /// Base range of 20000 for every button state. MasteryComponent can change it in
        /// fireBullets.
        /// </summary>
        public virtual int shotDistance(int buttons)
        {
            return 20 * 1000;
        }
        #endregion

        /// <summary>
        /// One queued shot: eye origin and direction already in Unity axes, the range, and whether
        /// it is a box (melee) cast.
        /// </summary>
        public class HitInfo
        {
            public int shootDistance;
            public Vector3 origin = new Vector3();
            public Vector3 dir = new Vector3();
            public bool knifeAttack = false;
        }

        /// <summary>
        /// Static, so shots queued by any weapon instance share it. fireBullets clears it when the
        /// seed equals the command sequence, and AttackTargetMobileLate and Attack read all
        /// entries.
        /// </summary>
        public static List<HitInfo> hitInfos = new List<HitInfo>();

        /// <summary>
        /// Runs only after attackTargetMobile has queued something, and replays every queued entry.
        /// For the first entry of a new cmdSeq the aiming flag is overwritten with that hit result.
        /// Later entries of the same command can only turn it on, so with several pellets one hit
        /// is enough.
        /// </summary>
        public void AttackTargetMobileLate()
        {
            if (false == needLateUpdate)
                return;
            int hitEntityID;
            foreach (HitInfo hitinfo in hitInfos)
            {
                knifeAttack = hitinfo.knifeAttack;
                origin.x = hitinfo.origin.x;
                origin.y = hitinfo.origin.y;
                origin.z = hitinfo.origin.z;
                dir.x = hitinfo.dir.x;
                dir.y = hitinfo.dir.y;
                dir.z = hitinfo.dir.z;
                shootDistance = hitinfo.shootDistance;
                hitEntityID = attackTargetMobile_Late();
                if (lastFireBulletsCmdSeq != cmdSeq)
                {
                    lastFireBulletsCmdSeq = cmdSeq;
                    RenderManager.Instance.FirstPerson.isAimingTarget = !(-1 == hitEntityID);
                }
                else
                {
                    if (!RenderManager.Instance.FirstPerson.isAimingTarget)
                        RenderManager.Instance.FirstPerson.isAimingTarget = !(-1 == hitEntityID);
                }
            }
            needLateUpdate = false;
        }

        /// <summary>
        /// Big-head mode lets the ray hit the Friend layer, and otherwise that layer is masked out.
        /// The first ray only leaves bullet holes and rails on map groups whose names start with
        /// BSPgroup or SCEgroup, skipped on iOS. Bow weapons pass the origin instead of the surface
        /// normal. For melee, a box cast then replaces the ray result. Returns the hit entity ID,
        /// or -1 when nothing attackable was hit.
        /// </summary>
        private int attackTargetMobile_Late()
        {
            int distance = shootDistance;
            bool bHitFriend = false;
            if (Rule.isBigHeadMode(BattleGameManager.Instance.RaceType))
                bHitFriend = true;


            int layerMask = -1;
            if (!bHitFriend)
            {
                layerMask = (1 << LayerMask.NameToLayer("Friend"));
                layerMask = ~layerMask;
            }

            Physics.Raycast(origin,
                                    dir,
                                    out hitInfo,
                                    distance,
                                    layerMask);
            if (hitInfo.collider != null)
            {
                if (hitInfo.collider.gameObject.layer == LayerMask.NameToLayer("Map") &&
                    (hitInfo.collider.gameObject.name.StartsWith("BSPgroup")
                     || hitInfo.collider.gameObject.name.StartsWith("SCEgroup")))
                {
                    if (Loader.PlatformManager.IsIOS == false)
                    {
                        if (WeaponConstant.IsBowWeapon(WeaponName))
                            AddLocalBulletHole(hitInfo.point, new Vector3(origin.x, origin.y, origin.z));
                        else
                            AddLocalBulletHole(hitInfo.point, hitInfo.normal);
                        AddLocalBulletRail(new Vector3(origin.x, origin.y, origin.z), hitInfo.point);
                    }
                }
            }

            if (knifeAttack)
            {
                // Half extents are half of each box side, with the game's y and z swapped into
                // Unity order. Type 2's box gives 40, 45, 40.
                Vector3 halfExtents = new Vector3((getMaxs().x - getMins().x) / 2, (getMaxs().z - getMins().z) / 2, (getMaxs().y - getMins().y) / 2);
                Physics.BoxCast(origin,
                                halfExtents,
                                dir,
                                out hitInfo,
                                Quaternion.identity,
                                distance,
                                layerMask);
            }

            if (hitInfo.collider != null)
            {
                if (hitInfo.collider.gameObject.layer == LayerMask.NameToLayer("Enemy") ||
                        (bHitFriend && hitInfo.collider.gameObject.layer == LayerMask.NameToLayer("Friend")))
                {
                    AddLocalBulletRail(new Vector3(origin.x, origin.y, origin.z), hitInfo.point);

                    // The numeric object name up the hierarchy gives the entity ID. The entity is
                    // looked up in the latest snapshot, and a dead third person is ignored.
                    int colliderID = getColliderID(hitInfo.collider.gameObject);
                    ThirdPerson hitPlayer = ThirdPlayerManager.Instance.GetThirdPersonWithId(colliderID);
                    ClientEntity hitClientEntity = ClientEntityManager.Instance.getClientEntityFormId(colliderID, SnapshotManager.Instance.LatestSnapshot);
                    if (hitClientEntity == null)
                    {
                        return -1;
                    }

                    if (hitClientEntity is ClientPlayerEntity)
                    {
                        if (hitPlayer != null && hitPlayer.entity.IsDead)
                        {
                            return -1;
                        }

                        int ret = attackHitPlayerMobile(MyPlayerManager.Instance.MyEntity, hitClientEntity, colliderID, hitInfo.collider.gameObject.name, hitInfo.point);
                        
                        // In PvE only the bot ID is recorded. Outside PvE the third person is
                        // flagged as hit, with hitTime set to DateTime.MinValue.
                        if (hitPlayer != null && Rule.isPve(BattleGameManager.Instance.RaceType) && hitPlayer.entity.isPveBot)
                        {
                            LastHitBotId = hitPlayer.entity.ID;
                        }
                        else if (hitPlayer != null && !Rule.isPve(BattleGameManager.Instance.RaceType))
                        {
                            hitPlayer.beingHit = true;
                            hitPlayer.hitTime = DateTime.MinValue;
                        }
                        return ret;
                    }

                }
            }

            // On iOS, where map bullet holes are skipped above, the BSP trace supplies them
            // instead. Its result does not change the -1 returned here.
            if (Loader.PlatformManager.IsIOS)
            {
                this.attackTargetBSP(origin, distance, dir);
            }

            return -1;
        }

        private int CalcuteDamage(bool hitHead)
        {
            // Head hits multiply damage by 4, so a damage of 30 becomes 120 before Attack applies
            // the penetration factor.
            int result = hitHead ? damage * 4 : damage;
            return result;
        }

        /// <summary>
        /// A seed equal to the command sequence starts a new list. Other seeds append, so several
        /// rays from one command are kept together. The direction comes from the local player's
        /// view plus punch angles and the current weapon's spread, not from playerEntity. cmdSeq is
        /// stored for AttackTargetMobileLate.
        /// </summary>
        public void fireBullets(PlayerEntity playerEntity, int randomSeed, int buttons)
        {
            if (randomSeed == playerEntity.CmdSquence)
            {
                hitInfos.Clear();
            }

            int distance = shotDistance(buttons);
            distance = MasteryComponent.Instance.StrengthenWeaponDistance(this, distance);

            PlayerEntity myEntity = MyPlayerManager.Instance.MyEntity;
            BaseWeapon currentWeapon = MyPlayerManager.Instance.CurrentWeapon;
            double yaw = myEntity.ViewYaw + myEntity.PunchYaw;
            double pitch = myEntity.ViewPitch + myEntity.PunchPitch;
            Vector3Double shotDir = currentWeapon.CalculateShotingDir(randomSeed, yaw, pitch);

            knifeAttack = getMins().x != 0.0f;
            attackTargetMobile(myEntity, distance, shotDir, this);
            cmdSeq = playerEntity.CmdSquence;
            EventManager.Instance.RaiseEvent("FireBullets", null, null, true);
        }

        /// <summary>
        /// Converts game coordinates, where Z is height and ViewHeight is added to it, into Unity
        /// order by swapping y and z. It then records the shot in hitInfos. No cast happens here
        /// and the return value is always -1; hits are resolved later by AttackTargetMobileLate and
        /// Attack.
        /// </summary>
        public int attackTargetMobile(PlayerEntity playerEntity, int distance, Vector3Double shotDir, BaseWeapon weapon )
        {
            needLateUpdate = true;

            knifeAttack = getMins().x != 0.0f;

            origin.x = playerEntity.X;
            origin.y = playerEntity.Z + playerEntity.ViewHeight;
            origin.z = playerEntity.Y;
            dir.x = (float)shotDir.x;
            dir.y = (float)shotDir.z;
            dir.z = (float)shotDir.y;
            shootDistance = distance;
           
            if (RenderManager.Instance.FirstPerson.CurrentHand != null)
            {
                // An observer whose watched entity plays view animation 20 is treated as making a
                // box attack too. The combined value is written to both the hand and knifeAttack.
                RenderManager.Instance.FirstPerson.CurrentHand.isKnifeAttack = knifeAttack = knifeAttack || MyPlayerManager.Instance.isObserver && MyPlayerManager.Instance.MyEntity.ViewAnim == 20;
                RenderManager.Instance.FirstPerson.CurrentHand.isShoot = true;
            }

            HitInfo hitInfo = new HitInfo();
            hitInfo.knifeAttack = knifeAttack;
            hitInfo.origin.x = origin.x;
            hitInfo.origin.y = origin.y;
            hitInfo.origin.z = origin.z;
            hitInfo.dir.x = dir.x;
            hitInfo.dir.y = dir.y;
            hitInfo.dir.z = dir.z;
            hitInfo.shootDistance = shootDistance;
            hitInfos.Add(hitInfo);

            return -1;
        }
       
        /// <summary>
        /// Walks from the collider up through its parents until an object name parses as an
        /// integer. For example, a head collider under an object named 17 gives 17. int.TryParse
        /// writes 0 on failure, so when no name parses the fallback is 0, and -1 is returned only
        /// for a null argument.
        /// </summary>
        private int getColliderID(GameObject collider)
        {
            GameObject obj = collider;
            int colliderID = -1;
            while (obj != null)
            {
                if (int.TryParse(obj.name, out colliderID))
                    return colliderID;

                obj = obj.transform.parent != null ? obj.transform.parent.gameObject : null ;
            }
            return colliderID;
        }

        /// <summary>
        /// Bullet-hole kind 4 marks a box (melee) impact and 0 a normal shot.
        /// </summary>
        public virtual void AddLocalBulletHole(Vector3 end, Vector3 normal)
        {
            if (knifeAttack)
                SSJJ.Manager.BulletHoleManager.Instance.AddClientBulletHole(end, normal, 4);
            else
                SSJJ.Manager.BulletHoleManager.Instance.AddClientBulletHole(end, normal, 0);

        }

        /// <summary>
        /// Empty in the base class. Subclasses can draw a tracer from start to end.
        /// </summary>
        public virtual void AddLocalBulletRail(Vector3 start, Vector3 end)
        {
        }

        /// <summary>
        /// Resolves a BSP trace hit. Targets with state flag 1u and teammates return -1. Otherwise
        /// it plays the hit sound unless the hit group is 1 or the attack is a box attack, sets the
        /// aiming flag, and spawns the impact effect at the endpoint with y and z swapped into
        /// Unity order.
        /// </summary>
        private int attackHitPlayer(PlayerEntity selfPlayerEntity, ClientEntity clientEntity, BSPLib.Trace.Trace bulletTrace, BaseWeapon weapon ) 
        {
            ClientPlayerEntity hitPlayer = clientEntity as ClientPlayerEntity;
            PlayerEntity otherPlayerEntity = hitPlayer.currentState as PlayerEntity;

            if ((otherPlayerEntity.PlayerStateFlag & 1u) != 0)
                return -1;

            if (selfPlayerEntity.Team == otherPlayerEntity.Team)
            {
                return -1;
            }

            int hitGroup = HitBoxGroupConstant.getHitGroup(bulletTrace.boneName);

            if (hitGroup != 1 && !knifeAttack)
            {
                Sound.SoundManager.PlaySound("attackplayer", 1f, true);
            }

            RenderManager.Instance.FirstPerson.isAimingTarget = true;

            PlayerEntity pe = MyPlayerManager.Instance.MyEntity;
            weapon.ShootEffect(otherPlayerEntity.ID, new Vector3(bulletTrace.endpos.x, bulletTrace.endpos.z, bulletTrace.endpos.y));
            return bulletTrace.entityNum;
        }

        /// <summary>
        /// cmdSeq is the command that last fired, and lastFireBulletsCmdSeq is the command whose
        /// first late result has already reset the aiming flag.
        /// </summary>
        int lastFireBulletsCmdSeq = 0;
        int cmdSeq = 0;

        bool needLateUpdate = false;

        /// <summary>
        /// Same filtering as attackHitPlayer, by state flag 1u and team, but with no sound or
        /// effect. It returns the given ID so AttackTargetMobileLate knows a target was under the
        /// aim.
        /// </summary>
        private int attackHitPlayerMobile(PlayerEntity selfPlayerEntity, ClientEntity clientEntity, int id, string boneName, Vector3 pos)
        {
            ClientPlayerEntity hitPlayer = clientEntity as ClientPlayerEntity;
            PlayerEntity otherPlayerEntity = hitPlayer.currentState as PlayerEntity;
            if ((otherPlayerEntity.PlayerStateFlag & 1u) != 0)
                return -1;

            if (selfPlayerEntity.Team == otherPlayerEntity.Team)
                return -1;
            RenderManager.Instance.FirstPerson.isAimingTarget = true;

            PlayerEntity pe = MyPlayerManager.Instance.MyEntity;
            return id;
        }

        /// <summary>
        /// The animator is looked up again only when the entity ID differs from the previous call.
        /// When the third person is missing or has no children, the previously cached animator is
        /// kept. The effect is chosen by animator name: the listed names spawn Death_Hit from the
        /// bio bundle, or from the PvE bundle in PvE, destroyed after 0.6 seconds. Every other name
        /// spawns HumanHitEffect for 2 seconds.
        /// </summary>
        public void ShootEffect(int entityID, Vector3 hitpoint)
        {
            // One StringBuilder is cleared and reused for every call to build the key compared
            // with lastBodyName.
            sb.Remove(0, sb.Length);
            sb.Append("Players/");
            sb.Append(entityID.ToString());

            string name = sb.ToString();

            if (lastBodyName != name)
            {
                lastBodyName = name;
                ThirdPerson tp = ThirdPlayerManager.Instance.getThirdPlayer(entityID);
                if (tp != null)
                {
                    if (tp.Object != null && tp.Object.transform.childCount > 0)
                        animator = tp.Object.transform.GetChild(0).GetComponent<Animator>();
                }
            }
            
            if (animator == null)
                return;

            animator.SetTrigger("TRIGGER_TORSO_HIT");

            switch (animator.name)
            {
                case "petrified":
                case "phantom":
                case "twine":
                case "death":
                case "queen":
                case "doun":
                case "mercenary":
                case "mercenary_1":
                case "mercenary_2":
                case "researcher":
                case "researcher_1":
                case "blast":
                case "pvepetrified":
                case "boss01":
                case "boss02":
                case "boss02_1":
                    string bundleName = "FX/fx_asset_bio";
                    const string AssetName = "Death_Hit";

                    AssetBundle bundle = Loader.AssetManager.GetBundle(bundleName);
                    if (Rule.isPve(BattleGameManager.Instance.RaceType))
                    {
                        bundle = Loader.AssetManager.GetBundle("FX/fx_asset_pve");
                        bundleName = "FX/fx_asset_pve";
                    }
                    GameObject go = InstantiateHelper.Instance.Instantiate(BattleUtility.LoadAsset(bundleName, AssetName), hitpoint, Quaternion.identity, bundleName, AssetName);
                    InstantiateHelper.Instance.Destroy(go, 0.6f);
                    break;

                default:
                    go = InstantiateHelper.Instance.Instantiate(BattleUtility.LoadAsset("FX/fx_asset", "HumanHitEffect"), hitpoint, Quaternion.identity, "FX/fx_asset", "HumanHitEffect");
                    InstantiateHelper.Instance.Destroy(go, 2.0f);
                break;
            }
        }

        string lastBodyName = "";
        StringBuilder sb = new StringBuilder();
        private Animator animator = null;

        /// <summary>
        /// The component type is resolved by name from the loaded assembly. The 0.6-second destroy
        /// is scheduled only when the component was not already present.
        /// </summary>
        public void SetToBillBoard(GameObject go)
        {
            System.Type t = Loader.AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Render.BillBoardToCamera");
            Component comp = null;
            if (go.GetComponent(t) == null)
            {
                comp = go.AddComponent(t);

                UnityEngine.Object.Destroy(go, 0.6f);
            }
        }

        /// <summary>
        /// Climbs until the parent is named Players and takes the first child's Animator. An object
        /// with no such ancestor eventually reaches a null parent and throws.
        /// </summary>
        public Animator GetBodyAnimator(Transform partofbody) {
            while (partofbody.parent.name != "Players")
                partofbody = partofbody.parent;
            return partofbody.GetChild(0).GetComponent<Animator>();
        }

        public string GetBodyName(Transform partofbody) {
            while (partofbody.parent.name != "Players")
                partofbody = partofbody.parent;
            return partofbody.name;
        }

        public virtual void secondaryAttack(PlayerEntity player)
        {
        }

        /// <summary>
        /// Restores a 90-degree view with the same cooldown as zoom toggling. A call during
        /// cooldown does nothing.
        /// </summary>
        public void attackCancle(PlayerEntity player)
        {
            if (NextSecondaryAttackTimer > player.ClientTime)
                return;

            NextSecondaryAttackTimer = player.ClientTime + BaseWeapon.UPMAX_LENGTH2D;
            player.Fov = 90;
            player.DelayFov = 90;
        }

        /// <summary>
        /// Cycles between 40 and 10. Any other field of view is left unchanged, but the cooldown is
        /// still started.
        /// </summary>
        public void changeSniperFov(PlayerEntity player)
        {
            if (NextSecondaryAttackTimer > player.ClientTime)
                return;

            NextSecondaryAttackTimer = player.ClientTime + BaseWeapon.UPMAX_LENGTH2D;
            if (player.Fov == 40)
            {
                player.Fov = 10;
                player.DelayFov = 10;

            }
            else if (player.Fov == 10)
            {
                player.Fov = 40;
                player.DelayFov = 40;
            }
        }

        /// <summary>
        /// Reload requires no protected burst shots pending, no reload already running, reserve
        /// ammo, and a clip below MaxClip.
        /// </summary>
        public virtual bool CanReload()
        {
            return  burstModeShotsFired <= 0 && !this.isStartReload && CarryClip > 0 && Clip < MaxClip;
        }

        /// <summary>
        /// The reload lasts for the combined durations of view animations 17 and 18. Both attack
        /// timers are pushed to the same end, so firing is blocked until then, and deploy clears
        /// the recoil state immediately.
        /// </summary>
        public virtual void startReload(PlayerEntity player)
        {
            if (!CanReload() )
            {
                return;
            }

            isStartReload = true;
            player.ResetFov();

            float duration = SSJJ.Manager.AnimationManager.Instance.GetViewAnimDuration(player, 17);

            duration += SSJJ.Manager.AnimationManager.Instance.GetViewAnimDuration(player, 18);

            reloadEndTime = player.ClientTime + duration;
            NextAttackTimer = player.ClientTime + duration;
            NextSecondaryAttackTimer = player.ClientTime + duration;

            SSJJ.Manager.AnimationManager.Instance.PlayTorsoAnimation(player, 17);
            SSJJ.Manager.AnimationManager.Instance.PlayMyAnimation(player, 17, true);
            deploy();
        }

        /// <summary>
        /// Ammo moves only once ClientTime reaches reloadEndTime. If view animation 20, 31 or 30
        /// starts first, the reload is dropped with no ammo change, while the pushed attack timers
        /// stay in place.
        /// </summary>
        protected void checkReload(PlayerEntity player)
        {
            if (isStartReload)
            {
                if (player.ClientTime >= reloadEndTime) {
                    isStartReload = false;
                    reloadClip(player);
                } else {
                    if (!canReloadAnim(player)) {
                        isStartReload = false;
                        reloadEndTime = 0;
                    }
                }
            }
        }

        private bool canReloadAnim(PlayerEntity player)
        {
            if (player.ViewAnim != 20
                && player.ViewAnim != 31
                && player.ViewAnim != 30)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 换弹
        /// </summary>
        public virtual void reloadClip(PlayerEntity player)
        {
                // For example, with Clip 5, MaxClip 30 and CarryClip 40, 45 exceeds 30, so Clip
                // becomes 30 and 25 is taken from reserve, leaving 15. With CarryClip 10 instead,
                // Clip becomes 15 and the whole 10 is taken.
                int oldClip = Clip;
                int maxClip = MaxClip;
                int oldCarryClip = CarryClip;
                int carryClipMissNum = 0;
                
                if (oldCarryClip + oldClip > maxClip)
                {
                    this.Clip = maxClip;
                    carryClipMissNum = maxClip - oldClip;
                }
                else
                {
                    Clip = oldCarryClip + oldClip;
                    carryClipMissNum = oldCarryClip;
                }
                subtractCarryClip(carryClipMissNum);
        }

        /// <summary>
        /// Same arithmetic as reloadClip but on Clip2 and CarryClip2, still capped by the shared
        /// MaxClip.
        /// </summary>
        protected void reloadClip2(PlayerEntity player)
        {
            int oldClip = Clip2;
            int maxClip = MaxClip;
            int oldCarryClip = CarryClip2;
            int carryClipMissNum = 0;

            if( oldCarryClip + oldClip > maxClip ) {
                this.Clip2 = maxClip;
                carryClipMissNum = maxClip - oldClip;
            }
            else
            {
                Clip2 = oldCarryClip + oldClip;
                carryClipMissNum = oldCarryClip;
            }
            subtractCarryClip2( carryClipMissNum );
        }

        protected void subtractCarryClip2(int num)
        {
            // In race types 9 and 10 the second reserve is never reduced.
            if (BattleGameManager.Instance.RaceType == 9 || BattleGameManager.Instance.RaceType == 10)
            {
                return;
            }
            else
                CarryClip2 -= num;
        }

        protected void subtractCarryClip(int num)
        {
            CarryClip -= num;
        }

        /// <summary>
        /// View animation 15 is one of those DelayAttack maps to the slash delay.
        /// </summary>
        public virtual void setFireAnim(PlayerEntity player)
        {
            SSJJ.Manager.AnimationManager.Instance.PlayTorsoAnimation(player, 15);
            SSJJ.Manager.AnimationManager.Instance.PlayMyAnimation(player, 15, true);
        }
        public virtual void setRaiseAim(PlayerEntity player) {
            SSJJ.Manager.AnimationManager.Instance.PlayMyAnimation(player, getTorsoRaiseAnim(), true);
        }
        public virtual int getTorsoRaiseAnim() {
            return 16;
        }

        /// <summary>
        /// The view plays animation 20, which DelayAttack maps to the stab delay, while the torso
        /// plays 13.
        /// </summary>
        public virtual void setSecoundaryFireAnim(PlayerEntity player) {
            SSJJ.Manager.AnimationManager.Instance.PlayTorsoAnimation(player, 13);
            SSJJ.Manager.AnimationManager.Instance.PlayMyAnimation(player, 20, true);
        }

        /// <summary>
        /// Two nulls match, and exactly one null does not. Otherwise ID, both mode flags, power and
        /// maxPower must be equal, and total ammo may differ by at most 1. For example, 30+60
        /// against 29+60 matches, while 28+60 does not.
        /// </summary>
        public static bool ComparisonPridict(BaseWeapon a, BaseWeapon b)
        {
            if (a != null && b != null)
            {
                if (a.WeaponID != b.WeaponID || a.specialMode != b.specialMode || a.notResetSpecialMode != b.notResetSpecialMode
                    || Math.Abs(a.CarryClip + a.Clip - b.CarryClip - b.Clip) > 1)
                    return false;
                if (a.getPower() != b.getPower())
                    return false;
                if (a.getMaxPower() != b.getMaxPower())
                    return false;
            }
            else if (a != null || b != null)
            {
                return false;
            }
            return true;
        }

        #region 武器弹道判断
        /// <summary>
        /// Each axis adds two seeded uniform draws in -0.5 to 0.5, giving -1 to 1 with most values
        /// near 0. With spread 0.1 and a horizontal draw of 0.4, right is scaled by 0.04, and the
        /// vertical offset is reduced further by spreadScaleY. The result is not normalized, and it
        /// is the forward buffer itself.
        /// </summary>
        public Vector3Double CalculateShotingDir(int seed, double yaw, double pitch)
        {
            MathUtility.anglesToVectors2Double(yaw, pitch, forward, right, up);

            // Seeds seed through seed+3 are used, so the same seed always reproduces the same
            // direction.
            double spreadX = SSJJ.Utility.UniformRandom.randomFloat(seed, -0.5, +0.5) + SSJJ.Utility.UniformRandom.randomFloat(seed + 1, -0.5, +0.5);
            double spreadY = SSJJ.Utility.UniformRandom.randomFloat(seed + 2, -0.5, +0.5) + SSJJ.Utility.UniformRandom.randomFloat(seed + 3, -0.5, +0.5);

            double scale_X = spread * spreadX;
            double scale_Y = spread * spreadY * spreadScaleY;

            right.Scale(scale_X);
            up.Scale(scale_Y);

            forward.Add(right);
            forward.Add(up);

            return forward;
        }


        private BSPLib.Math.Vector3 start = new BSPLib.Math.Vector3();
        private BSPLib.Math.Vector3 end = new BSPLib.Math.Vector3();
        private BSPLib.Math.Vector3 shotDir = new BSPLib.Math.Vector3();
        /// <summary>
        /// 获取target集合
        /// </summary>
        /// <param name="playerEntity">射击者</param>
        /// <param name="shotDir">出射方toward</param>
        /// <param name="teamMemberOnly">是否仅检查队友</param>
        /// <returns></returns>
        public IList<BSPLib.Trace.ClipMoveEntity> getPreliminaryAttackTargetTrace(PlayerEntity playerEntity, Vector3Double shotDir, BaseWeapon weapon, bool teamMemberOnly = false)
        {
            bool HitFriendModel = SSJJ.Battle.Rule.hitFriendModel(BattleGameManager.Instance.RaceType);

            start.x = playerEntity.X;
            start.y = playerEntity.Y;
            start.z = playerEntity.Z + playerEntity.ViewHeight;

            mins = weapon.getMins();
            maxs = weapon.getMaxs();

            return BattleGameManager.Instance.World.getPreliminaryBulletEntityNumList(start, mins, maxs,
                        shotDir, playerEntity.Team, ClientEntityManager.Instance._clipMoveEntityList, HitFriendModel, teamMemberOnly);
        }

        /// <summary>
        /// True only when both box corners have zero length, which is the non-Type-2 case in the
        /// base class.
        /// </summary>
        private bool isPointTrace()
        {
            BSPLib.Math.Vector3 mins = getMins();
            BSPLib.Math.Vector3 maxs = getMaxs();
            if (mins.length > 0.0f || maxs.length > 0.0f)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Converts Unity vectors back to game axes and traces from start to start + distance *
        /// dir, using this weapon's mins and maxs fields as they currently stand. A result of -2
        /// leaves a bullet hole. For a box attack, the trace is first repeated as a point trace so
        /// the hole lands on the exact surface, and that trace can come back empty. Every path
        /// returns -1.
        /// </summary>
        public int attackTargetBSP(Vector3 ori, int distance, Vector3 dir)
        {
            BSPLib.Trace.Trace bulletTrace = null;

            start.x = ori.x;
            start.y = ori.z;
            start.z = ori.y;
            shotDir.x = dir.x;
            shotDir.y = dir.z;
            shotDir.z = dir.y;
            knifeAttack = getMins().x != 0.0f;
            Math3D.vector3DMA(start, distance * 1.0f, shotDir, end);

            bulletTrace = BattleGameManager.Instance.World.getBulletTrace(start, mins, maxs,
                                                                        end, 100663297, null);

            Debug.DrawLine(new UnityEngine.Vector3(start.x, start.z, start.y), new UnityEngine.Vector3(end.x, end.z, end.y), UnityEngine.Color.red, 5.0f);

            // Surfaces flagged as no-impact end the shot with no rail and no hole.
            if (BSPLib.Model.BSPConstant.noImpact(bulletTrace.surfaceFlags))
            {
                return -1;
            }

            if (bulletTrace.entityNum == -1)
            {
                return bulletTrace.entityNum;
            }

            AddLocalBulletRail(new Vector3(start.x, start.z, start.y), new Vector3(bulletTrace.endpos.x, bulletTrace.endpos.z, bulletTrace.endpos.y));

            if (bulletTrace.entityNum == -2)
            {
                if (getMins().x != 0.0f)
                {
                    mins.setTo(0f, 0f, 0f);
                    maxs.setTo(0f, 0f, 0f);
                    bulletTrace = BattleGameManager.Instance.World.getBulletTrace(start, mins, maxs,
                                                                            end, 100663297, null);

                    if (bulletTrace.entityNum == -1)
                    {
                        return -1;
                    }
                }
                AddLocalBulletHole(new Vector3(bulletTrace.endpos.x, bulletTrace.endpos.z, bulletTrace.endpos.y), new Vector3(bulletTrace.plane.normal.x, bulletTrace.plane.normal.z, bulletTrace.plane.normal.y));
            }

            return -1;
        }
        #endregion

        /// <summary>
        /// Formats one bone as its name, position and local Euler angles with two decimals, ending
        /// with a newline.
        /// </summary>
        private string GetBoneInfo(Animator animator, HumanBodyBones bone)
        {
            string info = "";
            Transform boneTransform = animator.GetBoneTransform(bone);
            info = info + boneTransform.name + " ";
            info = info + boneTransform.position.ToString("#.00") + " ";
            info = info + boneTransform.localEulerAngles.ToString("#.00") + "\n";
            return info;
        }

        public virtual bool IsChargeDone(PlayerEntity player)
        {
            return false;
        }

        public virtual bool CanAutoFire()
        {
            return true;
        }

        public virtual void AutoFire(UserCmd cmd)
        {
        }

        /// <summary>
        /// Adds ammo and caps the result at MaxClip. There is no lower bound, so a negative n can
        /// push Clip below zero.
        /// </summary>
        public void AddClip(int n)
        {
            Clip += n;
            if (Clip > MaxClip)
                Clip = MaxClip;
        }

        /// <summary>
        /// Returns true when the weapons differ. Unlike ComparisonPridict, the total-ammo gap must
        /// be strictly below clipNum, so with clipNum 1 any ammo difference counts as a difference.
        /// </summary>
        public virtual bool judgeWeapon(BaseWeapon bagWeapon, int clipNum)
        {
            if (WeaponID != bagWeapon.WeaponID)
                return true;
            else if (specialMode != bagWeapon.specialMode)
                return true;
            else if (notResetSpecialMode != bagWeapon.notResetSpecialMode)
                return true;
            else if (!(Mathf.Abs(CarryClip + Clip - bagWeapon.CarryClip - bagWeapon.Clip) < clipNum))
                return true;
            else if (getPower() != bagWeapon.getPower())
                return true;
            else if (getMaxPower() != bagWeapon.getMaxPower())
                return true;
            else
                return false;
        }

        public int getPower()
        {
            return power;
        }

        public int getMaxPower()
        {
            return maxPower;
        }

        /// <summary>
        /// Compares only WeaponID. Two nulls count as the same, and exactly one null does not.
        /// </summary>
        public static bool isTheSameWeapon(BaseWeapon a, BaseWeapon b)
        {
            if (a == null && b != null)
                return false;
            else if (a != null && b == null)
                return false;
            else if (a == null && b == null)
                return true;
            else if (a.WeaponID != b.WeaponID)
                return false;
            else
                return true;
        }

        public virtual bool rightNoClip()
        {
            return false;
        }

        public virtual void forceReload(PlayerEntity player)
        {
            startReload(player);
        }

        #region attack返回信息
        /// <summary>
        /// Adds one shot to the PvE statistics per call, however many entries are queued. A box
        /// attack uses a single box cast without the Friend layer. Rays hit Enemy and Map only. In
        /// the ray branch fireDone is reset for each entry, so it reflects the last entry, while
        /// the box branch keeps any earlier true. The iOS BSP pass adds map holes for each entry.
        /// </summary>
        public bool Attack(BaseWeapon weapon)
        {
            Pve.Statistics.Ins.ShootTime +=1;
            bool fireDone = false;
            foreach (HitInfo hitinfo in hitInfos)
            {
                PrepareRaycastAll(hitinfo);

                ProcessHitInfoBulletHole();

                if (knifeAttack)
                {
                    calDamageEntityHistoryList.Clear();
                    Vector3 halfExtents = new Vector3((getMaxs().x - getMins().x) / 2,
                                                    (getMaxs().z - getMins().z) / 2,
                                                    (getMaxs().y - getMins().y) / 2);
                    Physics.BoxCast(origin, halfExtents,
                                    dir, out hitInfo,
                                    Quaternion.identity,
                                    shootDistance,
                                    ~(1 << LayerMask.NameToLayer("Friend"))
                                    );
                    fireDone = ProcessSingleHitInfoDamage(false, weapon, fireDone, 1f);
                }
                else
                {
                    calDamageEntityHistoryList.Clear();
                    fireDone = false;

                    List<RaycastHit> hitInfoSortList = new List<RaycastHit>();
                    for (int i = 0; i < hitInfolist.Length; i++)
                    {
                        bool add = true;
                        // Keeps one hit per root object, whichever appears first in the RaycastAll
                        // array, which Unity does not sort. The list is then sorted by distance.
                        foreach (RaycastHit hitInfoItem in hitInfoSortList)
                        {
                            if (hitInfoItem.collider.transform.root.GetInstanceID() == hitInfolist[i].collider.transform.root.GetInstanceID())
                            {
                                add = false;
                                break;
                            }
                        }

                        if (add)
                        {
                            hitInfoSortList.Add(hitInfolist[i]);
                        }
                    }

                    hitInfoSortList.Sort(delegate(RaycastHit a, RaycastHit b)
                    {
                        if (a.distance > b.distance) return 1;
                        else if (a.distance == b.distance) return 0;
                        else return -1;
                    }
                    );

                    // The shot counts as landed when the nearest remaining hit is on the Enemy
                    // layer.
                    if (hitInfoSortList.Count > 0)
                        fireDone = hitInfoSortList[0].collider.gameObject.layer == LayerMask.NameToLayer("Enemy");

                    // Stops at the first map surface, so bodies behind a wall take nothing.
                    for (int i = 0; i < hitInfoSortList.Count; i++)
                    {
                        hitInfo = hitInfoSortList[i];

                        if (hitInfo.collider.gameObject.layer == LayerMask.NameToLayer("Map"))
                        {
                            break;
                        }
                        // Each further body loses 2/penetration of full damage. With penetration 4
                        // the factors are 1.0, 0.5 and then 0, which ProcessSingleHitInfoDamage
                        // rejects. With the default of 1, only the first body is damaged.
                        ProcessSingleHitInfoDamage(false, weapon, fireDone, 1.0f - (1.0f / penetration) * i * 2.0f);
                    }
                }

                if (Loader.PlatformManager.IsIOS)
                {
                    this.attackTargetBSP(origin, shootDistance, dir);
                }
            }
            return fireDone;
        }


        /// <summary>
        /// Scratch results shared by PrepareRaycastAll, ProcessHitInfoBulletHole,
        /// ProcessSingleHitInfoDamage and the late raycast. Each method reads whatever the previous
        /// step left in them.
        /// </summary>
        RaycastHit[] hitInfolist;
        RaycastHit hitInfo;
        

        /// <summary>
        /// Loads one queued shot into the working fields. It resets hitInfo and collects every
        /// Enemy and Map hit along the ray into hitInfolist for the following steps.
        /// </summary>
        private void PrepareRaycastAll(HitInfo info)
        {
            knifeAttack = info.knifeAttack;
            origin.x = info.origin.x;
            origin.y = info.origin.y;
            origin.z = info.origin.z;
            dir.x = info.dir.x;
            dir.y = info.dir.y;
            dir.z = info.dir.z;
            shootDistance = info.shootDistance;

            shootDistance = info.shootDistance;

            hitInfo = new RaycastHit(); 

            hitInfolist = Physics.RaycastAll(origin, dir, shootDistance, 1 << LayerMask.NameToLayer("Enemy") | 1 << LayerMask.NameToLayer("Map") );
        }

        /// <summary>
        /// Places at most one hole: the first map hit in array order whose object name starts with
        /// BSPgroup. On iOS it still stops there without placing it.
        /// </summary>
        private void ProcessHitInfoBulletHole()
        {
            for ( int i = 0; i < hitInfolist.Length; i++ )
            {
                hitInfo = hitInfolist[i];
                Collider attackCollider = hitInfo.collider;
                if (attackCollider != null)
                {
                    if (attackCollider.gameObject.layer == LayerMask.NameToLayer("Map")
                    && attackCollider.gameObject.name.StartsWith("BSPgroup"))
                    {
                        if (Loader.PlatformManager.IsIOS == false)
                        {
                            AddLocalBulletHole(hitInfo.point, hitInfo.normal);
                        }
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// A factor of 0 or below deals nothing. Only colliders with a Bone component count, and a
        /// root already in calDamageEntityHistoryList returns true without dealing damage again.
        /// Colliders named Bip01 Head or Bip01_Head count as head hits. For example, damage 30 on a
        /// head at factor 0.5 gives (int)(120 * 0.5) = 60.
        /// </summary>
        private bool ProcessSingleHitInfoDamage(bool hitFriend, BaseWeapon weapon, bool attackEnemy, float damageModifier)
        {
            if (damageModifier <= 0)
                return false;

            Collider attackCollider = hitInfo.collider;
            if (attackCollider != null)
            {
                if (attackCollider.gameObject.layer == LayerMask.NameToLayer("Enemy")
                    || (hitFriend && attackCollider.gameObject.layer == LayerMask.NameToLayer("Friend") )
                    )
                {
                    Bone bone = attackCollider.gameObject.GetComponent<Bone>();                  

                    if (bone != null)
                    {
                        int thisRootID = attackCollider.transform.root.GetInstanceID();
                        if (calDamageEntityHistoryList.Contains(thisRootID))
                            return true;

                        calDamageEntityHistoryList.Add(thisRootID);
                        Pve.Statistics.Ins.HitTargetTime +=1;
                        bool hitHead = false;

                        BeingHitData data = new BeingHitData();
                        if (attackCollider && (attackCollider.name.Equals("Bip01 Head") || attackCollider.name.Equals("Bip01_Head")))
                        {
                            hitHead = true;
                        }

                        data.damage = (int)(weapon.CalcuteDamage(hitHead) * damageModifier);

                        data.HitHead = hitHead;

                        data.HitPos = hitInfo.point;
                        data.HitDir = dir.normalized;
                        data.HitInfo = hitInfo;
                        data.WeaponName = WeaponName;

                        bone.OnHitProcess(data);

                        attackEnemy = true;
                    }
                }
            }
            return attackEnemy;
        }

        /// <summary>
        /// A delay of 0 turns the secondary sound off. Otherwise the stored value is the ClientTime
        /// at which it is due.
        /// </summary>
        public void setSecondaryFireSound(PlayerEntity playerEntity)
        {
            if (secondarySoundDelay == 0)
                return;
            secondarySoundNeedAdd = playerEntity.ClientTime + secondarySoundDelay;
        }

        }
        #endregion
}
