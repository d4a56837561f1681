/*
 * A shotgun with a bayonet and a timed special mode. In normal mode fire fires seven pellets and
 * needs ammo in the clip. secondaryFire starts a melee attack; each PostFrame refreshes
 * isMeleeStartAttack from DelayAttack, and that flag sizes the melee trace. skillActiveBtn enters
 * special mode once power is full. In special mode fire only plays an animation, setFireAnim
 * counts bombNum, and reload and secondary fire are blocked. PostFrame leaves special mode when
 * changeSpecialTime passes or bombNum reaches getMaxSuperBoomNum.
 */
using System;
using SSJJ.Model.Entity;
using SSJJ.Manager;
using SSJJ.Sound;
using SSJJ.Battle;

namespace SSJJ.Model.Weapon
{
	public class Weapon_SANDAN_HERO : BaseWeapon
	{
		/// <summary>
		/// Holds DelayAttack's result from the latest PostFrame; getMins, getMaxs and shotDistance
		/// read it to choose between the melee trace and the ranged trace.
		/// </summary>
		private bool isMeleeStartAttack = false;
		/// <summary>
		/// Counts setFireAnim calls made in special mode; normalToSpecialModel resets it to 0 and
		/// checkIsCanToNormalModel compares it with getMaxSuperBoomNum.
		/// </summary>
		private int bombNum = 0;

		public Weapon_SANDAN_HERO() : base()
		{
			WeaponName = "sandan_hero";
			//远程攻击的时间
			AttackInterval = 330;
			NextAttackTimer = 0f;
			damage = 23;
			Clip = 12;
			CarryClip = 36;
			MaxClip = 12;
			MaxCarryClip = 36;
			penetration = 2;
			rangeModifier = 0.67f;
			spreadScaleY = 1f;
			accuracyDivisor = 200;
			accuracyOffset = 0.35f;
			maxInaccuracy = 1.25f;
			delayAttackStabTime = 500;
			Type = 6;
			HasBayonet = true;
		}

		/// <summary>
		/// 武器的巨大的抖动。
		/// 在这里虚拟了之前的Void、Float。
		/// </summary>
		/// <param name="player">当前玩家</param>
		public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
		{
			// Fixed upward kick of 2.5 per shot; seed and isWeightlessness play no part.
			player.PunchPitch += 2.5;
		}

		public override bool canFire(int time)
		{
			if (time < NextAttackTimer) return false;
			//子弹不够子弹应该打不了
            if (!specialMode && this.Clip == 0) return false;
			return true;
		}

		public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
		{
            if (!specialMode)
            {
                this.baseFire(player);
                spread = 0.032f;
                // Seven pellets, each traced with seed + i so every pellet gets its own random
                // seed from the one shot seed.
                for (int i = 0; i < 7; i++)
                {
                    this.fireBullets(player, seed + i, buttons);
                }
            }
            else
            {
                AnimationManager.Instance.PlayMyAnimation(player, 40, true);
                // Special-mode attacks are gated by a fixed 800 delay instead of AttackInterval,
                // and baseFire is not called on this branch.
                NextAttackTimer = player.ClientTime + 800;
            }
		}

		public override bool canSecondaryFire(int time)
		{
            if (specialMode)
            {
                return false;
            }
			if (time < NextSecondaryAttackTimer) return false;
			return true;
		}

		public override void secondaryFire(PlayerEntity player, int seed, int buttons)
		{
			setSecoundaryFireAnim(player);

			// Both timers move to ClientTime + 1000, so a melee swing also blocks primary fire for
			// the same 1000.
			NextSecondaryAttackTimer = player.ClientTime + 1000;
			NextAttackTimer = NextSecondaryAttackTimer;

			meleeStartAttack = true;
		}

        public override void skillActiveBtn(PlayerEntity player)
        {
            // Power is not consumed here; the switch needs full power and the weapon still in
            // normal mode.
            if (this.power >= this.maxPower)
            {
                if (!specialMode) normalToSpecialModel(player);
            }
        }

       
		/// <summary>
		/// 获取短兵攻击的坐标
		/// </summary>
		public override BSPLib.Math.Vector3 getMins()
		{
			//只有短兵攻击
			if (isMeleeStartAttack)
			{
				mins.setTo(-40f, -40f, -45f);
			}
			else
			{
				mins.setTo(0f, 0f, 0f);
			}
			return mins;
		}

		/// <summary>
		/// 获取短兵攻击的坐标
		/// </summary>
		public override BSPLib.Math.Vector3 getMaxs()
		{
			//只有短兵攻击
			if (isMeleeStartAttack)
			{
				maxs.setTo(40f, 40f, 45f);
			}
			else
			{
				maxs.setTo(0f, 0f, 0f);
			}
			return maxs;
		}

		public override void PostFrame(PlayerEntity player, int seed, int buttons)
		{
			// Order matters: the melee flag must be set before fireBullets, so that getMins,
			// getMaxs and shotDistance give the melee box and the 160 range for this trace.
			CheckMeleeStartAttack(player);

			isMeleeStartAttack = DelayAttack(player);

			if (isMeleeStartAttack)
			{
				fireBullets(player, seed, buttons);
			}

            checkIsCanToNormalModel(player);
		}

        private void checkIsCanToNormalModel(PlayerEntity player)
        {
            if (!specialMode)
            {
                return;
            }
            //到时间了,或者次数用完了
            bool isCan = false;
            if (changeSpecialTime <= player.ClientTime)
            {
                isCan = true;
            }

            // With a limit of 0 (neither bio nor PvE), a fresh bombNum of 0 already meets it, so
            // special mode ends on the next PostFrame.
            if (bombNum >= getMaxSuperBoomNum())
            {
                isCan = true;
            }

            if (isCan)
            {
                specialToNormalModel(player);
            }
        }

        public int getBombNum()
        {
            return this.bombNum;
        }

        public int getMaxSuperBoomNum()
        {
            // The limit follows the current race type: 1 special attack in bio mode, 20 in PvE, 0
            // otherwise.
            int raceType = BattleGameManager.Instance.RaceType;
            if (Rule.isBioMode(raceType))
            {
                return 1;
            }
            else if (Rule.isPve(raceType))
            {
                return 20;
            }
            else
            {
                return 0;
            }
        }
        public override int shotDistance(int buttons)
		{
			if (isMeleeStartAttack)
			{
				return 160;
			}
			else
			{
				return 20000;
			}
		}

		public override BaseWeapon Clone()
		{
			BaseWeapon weapon = new Weapon_SANDAN_HERO();
			weapon.Copy(this);
			return weapon;
		}

		/// <summary>
		/// 120 * 1000 = 120000 ClientTime units per special mode; entered at ClientTime 5000, it
		/// ends at 125000.
		/// </summary>
		private static int SPUER_MODEL_TIME = 120 * 1000;
        /// <summary>
        /// Static, so this deadline is shared by every Weapon_SANDAN_HERO instance, clones
        /// included.
        /// </summary>
        private static int changeSpecialTime = 0;
		public override float GetMaxSpeed(PlayerEntity player)
		{
			return 528f;
		}

		public override int getTorsoRaiseAnim()
		{
            if (specialMode) return 47;
			return 16;
		}

		public override void setFireAnim(PlayerEntity player)
		{
            if (specialMode)
            {
                AnimationManager.Instance.PlayMyAnimation(player, 40, true);
                bombNum++;
                return;
            }
			AnimationManager.Instance.PlayMyAnimation(player, 15, true);
		}

		public override void Frame(PlayerEntity player, UserCmd cmd)
		{
			base.Frame(player, cmd);
            // In normal mode, holding button bit 4096 keeps view animation 44 playing; it restarts
            // only after another animation has replaced it.
            if (!specialMode && (cmd.Buttons & 4096) > 0)
            {
                if (player.ViewAnim != 44)
                    AnimationManager.Instance.PlayMyAnimation(player, 44, true);
            }
        }

        //转为变身模式
        public void normalToSpecialModel(PlayerEntity player)
        {
            AnimationManager.Instance.PlayMyAnimation(player, 36, true);
            this.specialMode = true;
            // Sets the shared deadline from the current ClientTime and clears the count, so both
            // exit conditions start fresh.
            changeSpecialTime = player.ClientTime + SPUER_MODEL_TIME;
            this.bombNum = 0;
        }

        public void specialToNormalModel(PlayerEntity player)
        {
            AnimationManager.Instance.PlayMyAnimation(player, 37, true);
            this.specialMode = false;
            changeSpecialTime = 0;
        }

        public override void startReload(PlayerEntity player)
        {
            if (specialMode) return;
            base.startReload(player);
        }
    }
}
