/*
 * A charge-and-release weapon. fire starts the draw once per press by playing view animation 25,
 * setting the Ready animator flags and playing the sound. Frame waits for button bit 64 to be
 * released, then spends a round, reloads an empty clip and plays animation 15. Reloading happens
 * only through checkReloadLogic, because startReload does nothing.
 */
using System;
using SSJJ.Model.Entity;
using SSJJ.Manager;
using SSJJ.Sound;

namespace SSJJ.Model.Weapon
{
	public class Weapon_SLINGSHOT : BaseWeapon
	{
		public Weapon_SLINGSHOT()
			: base()
		{
			WeaponName = "slingshot";
			//远程攻击的时间
			AttackInterval = 500;
			damage = 135;
			Clip = 5;
			CarryClip = 10;
			MaxClip = 5;
			MaxCarryClip = 10;
			penetration = 2;
			rangeModifier = 0.81f;
			spreadScaleY = 1f;
			maxChargeTime = 200f;
			DefaultAccuracy = 0.9f;
			Accuracy = DefaultAccuracy;
			Type = 0;
            AutoFireHideFireButton = false;
		}

		public override void setFireAnim(PlayerEntity player)
		{
		}

		public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
		{
			// ShotsFired works as a drawn flag: further calls while the button is held do nothing
			// until Frame resets it on release.
			if (ShotsFired >= 1) return;
			ShotsFired++;

			float time = 0f;
            time = AnimationManager.Instance.GetViewAnimDuration(player, 25);
			// NextAttackTimer marks the end of the draw animation, and IsChargeDone measures
			// charge from this point.
			NextAttackTimer = player.ClientTime + time;
			AnimationManager.Instance.PlayMyAnimation(player, 25, true);

			RenderManager.Instance.FirstPerson.CurrentHand.handAnimator.SetBool("Ready", true);
			RenderManager.Instance.FirstPerson.CurrentHand.gunAnimator.SetBool("Ready", true);
			SoundManager.PlayGunSound(WeaponName, 20, 1f, true);
		}


		public override void Frame(PlayerEntity player, UserCmd cmd)
		{
            // base.Frame is not called. While animation 25 plays, a release is ignored and is
            // acted on once the animation ends.
            if (player.ViewAnim == 25) return;
			//释放射击
			if ((cmd.Buttons & 64) == 0)
			{
				//已经开火过了
				if (ShotsFired >= 1)
				{
					ShotsFired = 0;
					// Ammo is spent on release, not in fire.
					descreseClip(player);
					checkReloadLogic(player);

					RenderManager.Instance.FirstPerson.CurrentHand.handAnimator.SetBool("Ready", false);
					RenderManager.Instance.FirstPerson.CurrentHand.gunAnimator.SetBool("Ready", false);
					AnimationManager.Instance.PlayMyAnimation(player, 15, true);
					float time = AnimationManager.Instance.GetViewAnimDuration(player, 15);
					NextAttackTimer = player.ClientTime + time;
					return;
				}

			}
		}
		/// <summary>
		/// 重载和手雷不一样
		/// </summary>
		/// <param name="player">当前玩家</param>
		public override void startReload(PlayerEntity player)
		{

		}

		/// <summary>
		/// 重载和逻辑特殊
		/// </summary>
		/// <param name="player">当前玩家</param>
		public override void checkReloadLogic(PlayerEntity player)
		{
			// Refills only when the clip is empty and reserve ammo remains.
			if (Clip == 0 && CarryClip > 0)
			{
				reloadClip(player);
			}
		}

		/// <summary>
		/// 武器的巨大的抖动。
		/// 在这里虚拟了之前的Void、Float。
		/// </summary>
		/// <param name="player">当前玩家</param>
		public override void kickBack(PlayerEntity player, int seed, bool isWeightlessness)
		{
			player.PunchPitch += 0;
		}

		public override bool canFire(int clientTime)
		{
			//点一次就完成了
			if (ShotsFired >= 1) return false;
			return base.canFire(clientTime);
		}

		public override BaseWeapon Clone()
		{
			BaseWeapon weapon = new Weapon_SLINGSHOT();
			weapon.Copy(this);
			return weapon;
		}

		public override float GetMaxSpeed(PlayerEntity player)
		{
			return 250f * 2f * 1.23f;
		}

		/// <summary>
		/// 是否充能完成。
		/// 只有没发射的情况下才会渲染
		/// </summary>
		public override bool IsChargeDone(PlayerEntity player)
		{
			if (ShotsFired >= 1)
			{
				// Fire at 1000 with a 300-long animation 25 sets NextAttackTimer to 1300, so with
				// maxChargeTime 200 the charge is done from ClientTime 1500.
				float sub = player.ClientTime - NextAttackTimer;
				return maxChargeTime <= sub ? true : false;
			}
			else
			{
				return false;
			}

		}
	}
}
