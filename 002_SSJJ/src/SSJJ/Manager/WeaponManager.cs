/*
 * Runs the local player's weapon logic for one user command. Predict does nothing if there is no
 * current weapon. Otherwise it sends melee weapons to knifeLogic and other types, except type 4,
 * to gunLogic. It skips this when a bomb is being thrown while weapon slot 1 or 2 is current. The
 * weapon's Frame and PostFrame then run, and dropping and switching are handled. Dropping and
 * switching can rewrite cmd.Weapon: to the next filled slot after a drop, to WS_MELEE for the two
 * alternate melee codes, or back to the current slot when a switch is refused. The command
 * therefore ends up holding the slot actually chosen.
 */
using System;
using SSJJ.Battle;
using SSJJ.Model;
using SSJJ.Model.Entity;
using SSJJ.Model.Weapon;
using SSJJ.Utility;
using UnityEngine;

namespace SSJJ.Manager
{
    public class WeaponManager
    {
        private static WeaponManager instance = new WeaponManager();

        public static WeaponManager Instance
        {
            get { return instance; }
        }
        /// <summary>
        /// Slot code of the weapon left behind by the last switch; it uses the same codes a command
        /// can request, including WS_GUNPRIMARYS and WS_GUNSECONDARYS for melee bag indexes 1 and
        /// 2.
        /// </summary>
        int lastWeapon = 0;

        private WeaponManager()
        {
        }

        public void Predict(UserCmd cmd)
        {
            PlayerEntity playerEntity = MyPlayerManager.Instance.MyEntity;
            BaseWeapon currentWeapon_ = MyPlayerManager.Instance.CurrentWeapon;

            // Returns before playerEntity is used, so nothing runs, not even Frame, without a
            // current weapon.
            if (currentWeapon_ == null)
                return;
            if (playerEntity.getPlayerStateType(PlayerEntity.CHAR_STATE_THROW_BOMB) && (playerEntity.CurrentWeapon == 1 || playerEntity.CurrentWeapon == 2))
            {
                // 扔雷状态不能动作
            }
            else
            {
                if (currentWeapon_.Type == 4)
                {

                }
                else if (currentWeapon_.Type == WeaponId.WT_MELEE)
                    knifeLogic(cmd, playerEntity, currentWeapon_);
                else
                    gunLogic(cmd, playerEntity, currentWeapon_);
            }

            // Frame and PostFrame run even when the attack logic above was skipped.
            currentWeapon_.Frame(MyPlayerManager.Instance.MyEntity, cmd);
            currentWeapon_.PostFrame(MyPlayerManager.Instance.MyEntity, cmd.Seq, cmd.Buttons);
            //投掷武器
            if ((cmd.Buttons & UserCmd.IN_DROPWEAPON) > 0 && (cmd.Buttons & UserCmd.IN_USE) == 0)
            {
                if ((cmd.Buttons & UserCmd.IN_USE) == 0 || currentWeapon_.Type == 5)//不包裹射击
                    throwWeapon(playerEntity, cmd);
            }

            // This runs after throwWeapon, so a slot that throwWeapon wrote into cmd.Weapon is
            // switched to within the same call.
            if (cmd.Weapon != 0)
            {
                changeWeapon(cmd, playerEntity, currentWeapon_);
            }
        }

        private void gunLogic(UserCmd cmd, PlayerEntity player, BaseWeapon weapon)
        {
            if ((cmd.Buttons & UserCmd.IN_ATTACK) > 0 || (cmd.Buttons & UserCmd.IN_USE) > 0)
            {
                gunAttack(cmd, player, weapon);
            }

            // A reload request is ignored while IN_USE is held.
            if ((cmd.Buttons & UserCmd.IN_RELOAD) > 0 && (cmd.Buttons & UserCmd.IN_USE) == 0)
            {
                reload(player, weapon);
            }
        }

        private bool gunAttack(UserCmd cmd, PlayerEntity player, BaseWeapon weapon)
        {
            int seq = cmd.Seq;
            if (weapon == null)
            {
                return false;
            }

            // When both buttons are held, IN_ATTACK wins, and only the primary cooldown is checked
            // against player.ClientTime.
            if ((cmd.Buttons & UserCmd.IN_ATTACK) > 0)
            {
                if (!weapon.canFire(player.ClientTime))
                {
                    return false;
                }
            }
            else
            {
                if (!weapon.canSecondaryFire(player.ClientTime))
                {
                    return false;
                }
            }

            if ((cmd.Buttons & UserCmd.IN_ATTACK) > 0)
            {
                // Primary fire runs fire, then the fire animation, then kickback; secondary fire
                // does not call the last two.
                weapon.fire(player, seq, cmd.Buttons, SceneMoveConst.getIsWeightlessness());
                weapon.setFireAnim(player);
                weapon.kickBack(player, seq, SceneMoveConst.getIsWeightlessness());
            }
            else
            {
                weapon.secondaryFire(player, seq, cmd.Buttons);
            }

            return true;
        }

        private void reload(PlayerEntity player, BaseWeapon weapon)
        {
            if (weapon != null)
            {
                weapon.startReload(player);
            }
        }

        private void knifeLogic(UserCmd cmd, PlayerEntity player, BaseWeapon weapon)
        {
            if (weapon == null)
                return;

            if ((cmd.Buttons & UserCmd.IN_ATTACK) > 0 || (cmd.Buttons & UserCmd.IN_USE) > 0)
            {
                // A press only starts the swing; whether a hit happens on this command is decided
                // by DelayAttack below, which may report true on a later command.
                weapon.beforeAttack(player, cmd.Buttons);
            }

            weapon.CheckMeleeStartAttack(player);

            bool ret = weapon.DelayAttack(player);

            if (ret)
            {
                knifeAttack(player, weapon, cmd);
            }
        }

        private bool knifeAttack(PlayerEntity playerEntity, BaseWeapon weapon, UserCmd cmd)
        {
            int seq = cmd.Seq;
            // The attack kind comes from the current view animation, not from the buttons:
            // ANIM_CLOSE_ATTACK_2 means a secondary attack, anything else a primary.
            int attackType = playerEntity.ViewAnim == WeaponId.ANIM_CLOSE_ATTACK_2 ? UserCmd.IN_USE : UserCmd.IN_ATTACK;

            if ((attackType & UserCmd.IN_ATTACK) > 0)
            {
                weapon.fire(playerEntity, seq, cmd.Buttons, SceneMoveConst.getIsWeightlessness());
            }

            if ((attackType & UserCmd.IN_USE) > 0)
            {
                weapon.secondaryFire(playerEntity, seq, cmd.Buttons);
            }

            // Kickback runs for both attack kinds, between the attack and its post step.
            weapon.kickBack(playerEntity, seq, SceneMoveConst.getIsWeightlessness());

            if ((attackType & UserCmd.IN_ATTACK) > 0)
            {
                weapon.postFire();
            }

            if ((attackType & UserCmd.IN_USE) > 0)
            {
                weapon.postSecondaryAttack();
            }

            return true;
        }

        private void throwWeapon(PlayerEntity player, UserCmd cmd)
        {
            if (BattleGameManager.Instance.getLockWeapon())
                return;

            // Only primary and secondary slots can be dropped. The slot is emptied first and then
            // slots from WS_PRIMARY through WS_BOMB are scanned for the first one still filled. If
            // none is found, cmd.Weapon keeps its value.
            if (player.CurrentWeapon == WeaponId.WS_PRIMARY || player.CurrentWeapon == WeaponId.WS_SECONDARY)
            {
                PlayerBagList pbl = MyPlayerManager.Instance.MyBagList;

                // 切换到下一个武器
                pbl.setWeapon(player.CurrentWeapon, null);
                for (int i = WeaponId.WS_PRIMARY; i <= WeaponId.WS_BOMB; ++i)
                {
                    if (pbl.getWeapon(i, 0, false) != null)
                    {
                        cmd.Weapon = i;
                        break;
                    }
                }
            }
        }

        private bool checkShowWeaponList(int weaponIndex)
        {
            // DateTime.MinValue means the weapon list is not shown.
            if (BattleGameManager.Instance.showWeaponListTime == DateTime.MinValue)
                return false;

            DateTime now = DateTime.Now;
            // While the list was shown less than 5000 ms ago, the key press is consumed by the
            // list (true, so no switch), and an index within the list size also closes it. After 5
            // s the list is closed and the switch goes ahead.
            if (((now - BattleGameManager.Instance.showWeaponListTime).TotalMilliseconds < 5000))
            {
                if (weaponIndex <= BattleGameManager.Instance.showWeaponListSize)
                {
                    BattleGameManager.Instance.showWeaponListTime = DateTime.MinValue;
                }
                return true;
            }

            BattleGameManager.Instance.showWeaponListTime = DateTime.MinValue;
            return false;
        }

        private void changeWeapon(UserCmd cmd, PlayerEntity playerEntity, BaseWeapon currentWeapon)
        {
            if (cmd.Weapon <= 0)
                return;

            if (checkShowWeaponList(cmd.Weapon))
            {
                return;
            }

            // Requesting the current slot only does anything for melee, which cycles to the next
            // weapon in the current bag.
            if (cmd.Weapon != playerEntity.CurrentWeapon || (cmd.Weapon == playerEntity.CurrentWeapon && cmd.Weapon == WeaponId.WS_MELEE))
            {
                PlayerBagList pbl = MyPlayerManager.Instance.MyBagList;

                BaseWeapon weapon;

                int bagId = 0;
                // 如果你换当前武器就先换到当前包的另一个武器
                if (cmd.Weapon == playerEntity.CurrentWeapon)
                {
                    weapon = pbl.getCurrentBagNextIndexWeapon(cmd.Weapon, playerEntity.CurrentWeaponIndex);
                    bagId = pbl.lastGetWeaponIndex;
                }
                else
                {
                    int bagIdx = 0;
                    // These two codes select melee bag index 1 or 2 and are rewritten to WS_MELEE,
                    // so CurrentWeapon only ever receives the melee slot for them.
                    if (cmd.Weapon == WeaponId.WS_GUNPRIMARYS)
                    {
                        cmd.Weapon = WeaponId.WS_MELEE;
                        bagIdx = 1;
                    }
                    else if (cmd.Weapon == WeaponId.WS_GUNSECONDARYS)
                    {
                        cmd.Weapon = WeaponId.WS_MELEE;
                        bagIdx = 2;
                    }
                    weapon = pbl.getWeapon(cmd.Weapon, bagIdx, true);
                    bagId = pbl.lastGetWeaponIndex;
                }
                // A missing weapon ends the switch with no state change on either path; cmd.Weapon
                // keeps the requested, possibly remapped, value.
                if (weapon == null)
                {
                    // 如果原来是拿的刀,不算错.直接忽略(奶刀二段加速)
                    if (cmd.Weapon == playerEntity.CurrentWeapon && cmd.Weapon == WeaponId.WS_MELEE)
                    {
                        return;
                    }
                    return;
                }

                bool canSwitch = true;
                // 如果抛雷的时候幻影移形es
                if ((currentWeapon is BaseBomb) && playerEntity.ViewAnim == WeaponId.ANIM_BOMB_THROW)
                {
                    canSwitch = false;
                }
                // 切到可以扔的东西的时候
                if (weapon is BaseBomb)
                {// 如果抛雷的时候急速准备动作es
                    canSwitch = ((BaseBomb)weapon).canBeChange();
                }

                if (canSwitch)
                {
                    // The outgoing weapon is reset before the player's weapon fields change.
                    currentWeapon.init();

                    // 记录上一把武器
                    if (cmd.Weapon != playerEntity.CurrentWeapon)
                    {
                        // 如果是近战,那就是需要记录CurrentWeaponIndex的值
                        if (playerEntity.CurrentWeapon == WeaponId.WS_MELEE)
                        {
                            // 1到0的话就是近战
                            if (playerEntity.CurrentWeaponIndex == 0)
                            {
                                lastWeapon = WeaponId.WS_MELEE;
                            }// 2到1的话就是奶刀2
                            else if (playerEntity.CurrentWeaponIndex == 1)
                            {
                                lastWeapon = WeaponId.WS_GUNPRIMARYS;
                            }// 3到2的话就是奶刀3
                            else
                            {
                                lastWeapon = WeaponId.WS_GUNSECONDARYS;
                            }
                        }// 否则的话,武器类型等于skill池里的武器类型
                        else
                        {
                            lastWeapon = playerEntity.CurrentWeapon;
                        }
                    }

                    playerEntity.ResetFov();
                    playerEntity.CurrentWeapon = cmd.Weapon;
                    playerEntity.CurrentWeaponName = weapon.WeaponName;
                    playerEntity.CurrentWeaponIndex = bagId;

                    weapon.setRaiseAim(playerEntity);

                    int raiseAnim = weapon.getTorsoRaiseAnim();
                    float raiseDuration = AnimationManager.Instance.GetViewAnimDuration(playerEntity, raiseAnim);
                    //换枪动作播放完毕时间
                    float nextAttackTime = playerEntity.ClientTime + raiseDuration;
                    weapon.setChangeWeaponNextAttackTime(nextAttackTime);

                    //播放换枪动作
                    AnimationManager.Instance.PlayMyAnimation(playerEntity, raiseAnim, true);
                }
                else
                {
                    // A refused switch writes the current slot back, so the command reports that
                    // no switch happened.
                    cmd.Weapon = playerEntity.CurrentWeapon;
                }
            }
        }
    }
}
