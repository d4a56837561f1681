/*
 * Defines BaseBomb, a throwable weapon whose fire only latches ShotsFired; the throw itself
 * happens in Frame when the attack button is released during FAKE_ATTACK. The throw spends one
 * Clip round outside the exempt race types, plays HIGH_GRENADE_THROW, and holds NextAttackTimer
 * for the throw plus the redraw. When the throw animation ends, Frame sets BattleGameManager's
 * weaponChange unless Rule.isGunKingMode holds or RaceType is 10. Weapon_HIGHGRENADE_G adds only a
 * name, an interval and a Type.
 */
using System;
using SSJJ.Model.Entity;
using SSJJ.Common;
using SSJJ.Manager;
using SSJJ.Battle;

namespace SSJJ.Model.Weapon
{
	public class BaseBomb : BaseWeapon
	{
        /// <summary>
        /// Set while the previous Frame saw HIGH_GRENADE_THROW, so the frame after it ends can be
        /// detected.
        /// </summary>
        private bool lastAttack = false;
        public BaseBomb()
        {
        }
        public override void Frame(PlayerEntity player, UserCmd cmd)
        {
            if (player.ViewAnim == GameConst.FAKE_ATTACK)
            {
               
                if ((cmd.Buttons & PlayerEntity.BUTTON_ATTACK1) == 0)
                {
                    // A release counts only after fire has latched ShotsFired. Resetting it here
                    // re-enables canFire once NextAttackTimer passes.
                    if (ShotsFired >= 1)
                    {
                        ShotsFired = 0;

                        if( Rule.isGunKingMode(BattleGameManager.Instance.RaceType) ||
                             BattleGameManager.Instance.RaceType == 10 ||
                             BattleGameManager.Instance.SubRaceType == 55 ||
                             BattleGameManager.Instance.SubRaceType == 44)
                        {//神枪王无限子弹
                        }
                        else
                        {
                            Clip--;
                        }

                        AnimationManager.Instance.PlayMyAnimation(player, GameConst.HIGH_GRENADE_THROW, true);

                       float tl1 = AnimationManager.Instance.GetViewAnimDuration(player, GameConst.HIGH_GRENADE_THROW);
                       float tl2 = AnimationManager.Instance.GetViewAnimDuration(player, GameConst.HIGH_GRENADE_DRAW);
                        //回到重新装备的这个时间
                        tl1 += tl2;
                        // For example, a throw of 600 and a draw of 400 at ClientTime 5000 give
                        // NextAttackTimer 6000.
                        NextAttackTimer = player.ClientTime + tl1;
                    }
                }
            }

            if (player.ViewAnim == GameConst.HIGH_GRENADE_THROW)
            {
                lastAttack = true;
            }
            
            else
            {
                // Reached on the first frame after the throw animation stops playing.
                if (lastAttack)
                {
                    if (!Rule.isGunKingMode(BattleGameManager.Instance.RaceType) && BattleGameManager.Instance.RaceType != 10)
                    {
                        BattleGameManager.Instance.weaponChange = true;
                    }
                }
                lastAttack = false;
            }
        }

        public override bool canFire(int time)
        {
            if (ShotsFired >= 1)
                return false;
            return base.canFire(time);
        }

        public override void fire(PlayerEntity player, int seed, int buttons, bool isWeightlessness)
        {
            if (ShotsFired >= 1)
                return;

            ShotsFired++;
        }

        public override void setFireAnim(PlayerEntity player)
        {
            AnimationManager.Instance.PlayMyAnimation(player, 21, true);
        }

        /// <summary>
        /// Only the latch is reset; base.init is not called.
        /// </summary>
        public override void init()
        {
            ShotsFired = 0;
        }
        /// <summary>
        /// The weapon is selectable while any grenade remains in Clip or CarryClip.
        /// </summary>
        public override bool canBeChange()
        {
            if (Clip > 0 || CarryClip > 0)
                return true;
            return false;
        }
	}


	public class Weapon_HIGHGRENADE_G : BaseBomb
	{
		public Weapon_HIGHGRENADE_G()
		{
			WeaponName = "highgrenade_g";
			AttackInterval = 2000;
			Type = 3;
		}

        public override BaseWeapon Clone()
        {
            BaseBomb bw = new Weapon_HIGHGRENADE_G();
            bw.Copy(this);

            return bw;
        }
	}
}
