/*
 * Applies mastery bonuses to weapons, to knife reach and to sniper movement speed. The bonus
 * values are read fresh from BattleGameManager's mastery bean on every access. StrengthenWeapon
 * branches on the weapon Type, on the rifle subtype looked up by weapon name, and on the current
 * rule, tested with Rule.isNoRobotPVP and Rule.isPve. A bonus applies only when its value is
 * positive. Magazine bonuses raise MaxClip and pass it to AddClip, carry bonuses raise
 * MaxCarryClip, and fractional buffs scale accuracy or fire interval by (1 - buff). The changes
 * add to the weapon's current values, so calling StrengthenWeapon twice on one weapon applies them
 * twice.
 */
using System;
using System.Collections.Generic;
using SSJJ.Manager;
using SSJJ.Model;
using SSJJ.Model.Entity;
using SSJJ.Model.Weapon;

namespace SSJJ.Battle
{
    public class MasteryComponent
    {
        /// <summary>
        /// Created when the type is first used. The public constructor still permits other
        /// instances, which would read the same manager state.
        /// </summary>
        private static MasteryComponent instate = new MasteryComponent();

        public static MasteryComponent Instance
        {
            get
            {
                return MasteryComponent.instate;
            }
        }

        public MasteryComponent()
        {
        }

        private MasteryBean _mastery = new MasteryBean();

        /// <summary>
        /// Read on every access, so the bonuses reflect whatever bean the manager holds at call
        /// time.
        /// </summary>
        private MasteryBean mastery
        {
            get
            {
                return BattleGameManager.Instance.masteryBean;
            }
        }

        /// <summary>
        /// The rule id comes from RaceType and is passed to the Rule tests below.
        /// </summary>
        private int currentRule
        {
            get
            {
                return BattleGameManager.Instance.RaceType;
            }
        }

        /// <summary>
        /// Cache mapping weapon code names to subtypes, built on the first GetWeaponSubType call
        /// and kept for the life of this instance.
        /// </summary>
        private Dictionary<string, int> weaponSubType;

        public void StrengthenWeapon(BaseWeapon weapon)
        {
            // Pistol bonuses apply under every rule, unlike the other weapon branches.
            if (weapon.Type == WeaponType.WEAPONTYPE_PISTOL)
            {
                if (mastery.pistolClipNum > 0)
                {
                    weapon.MaxCarryClip += mastery.pistolClipNum;
                }
                if (mastery.pistolMagazineClipNum > 0)
                {
                    weapon.MaxClip += mastery.pistolMagazineClipNum;
                    // The enlarged capacity is handed to AddClip. For example, MaxClip 30 with a
                    // bonus of 5 becomes 35, then AddClip(35) is called.
                    weapon.AddClip(weapon.MaxClip);
                }
               
            }

            // Subtype 1 rifles. Names missing from the shop table map to 0, so such rifles match
            // no subtype branch.
            if (weapon.Type == WeaponType.WEAPONTYPE_RIFLE && GetWeaponSubType(weapon.WeaponName) == 1)
            {
                if (Rule.isNoRobotPVP(currentRule))
                {
                    if (mastery.RifleFirstMagazineClipAdd > 0)
                    {
                        weapon.MaxClip += mastery.RifleFirstMagazineClipAdd;
                        weapon.AddClip(weapon.MaxClip);
                    }
                }
                 
                if (Rule.isPve(currentRule))
                {
                    if (mastery.pveRifleAccuracyBuff > 0)
                    {
                        // The cast truncates. For example, divisor 99 with buff 0.2 gives 79.2,
                        // which becomes 79; the offset keeps its fraction.
                        weapon.accuracyDivisor = (int)(weapon.accuracyDivisor * (1 - mastery.pveRifleAccuracyBuff));
                        weapon.accuracyOffset = weapon.accuracyOffset * (1 - mastery.pveRifleAccuracyBuff);
                    }
                }
               
            }
            if (weapon.Type == WeaponType.WEAPONTYPE_SNIPER_RIFLE)
            {
                if (Rule.isNoRobotPVP(currentRule))
                {
                    if (mastery.SniperFirstMagazineClipAdd > 0)
                    {
                        weapon.MaxClip += mastery.SniperFirstMagazineClipAdd;
                        weapon.AddClip(weapon.MaxClip);
                    }
                    if (mastery.SniperFireSpeedBuff > 0)
                    {
                        // A shorter interval means faster fire. For example, 1500 with buff 0.1
                        // becomes 1350, truncated to an int.
                        int interval = (int)(weapon.AttackInterval * (1 - mastery.SniperFireSpeedBuff));
                        weapon.AttackInterval = interval;
                    }
                }
                if (Rule.isPve(currentRule))
                {
                    if (mastery.pveSniperFirstMagazineClipAdd > 0)
                    {
                        weapon.MaxClip += mastery.pveSniperFirstMagazineClipAdd;
                        weapon.AddClip(weapon.MaxClip);
                    }

                    if (mastery.pveSniperAccuracyBuff > 0)
                    {
                        weapon.accuracyDivisor = (int)(weapon.accuracyDivisor * (1 - mastery.pveSniperAccuracyBuff));
                        weapon.accuracyOffset = weapon.accuracyOffset * (1 - mastery.pveSniperAccuracyBuff);
                    }
                }
              
            }
            // Subtype 3 rifles share pveCFXDAccuracyBuff with shotguns.
            if (weapon.Type == WeaponType.WEAPONTYPE_RIFLE && GetWeaponSubType(weapon.WeaponName) == 3)
            {
                if (Rule.isNoRobotPVP(currentRule))
                {
                    if (mastery.CFQFirstMagazineClipAdd > 0)
                    {
                        weapon.MaxClip += mastery.CFQFirstMagazineClipAdd;
                        weapon.AddClip(weapon.MaxClip);
                    }
                }

                if (Rule.isPve(currentRule))
                {
                    if (mastery.pveCFClipNumBuff > 0)
                    {
                        weapon.MaxCarryClip += mastery.pveCFClipNumBuff;
                    }

                    if (mastery.pveCFXDAccuracyBuff > 0)
                    {
                        weapon.accuracyDivisor = (int)(weapon.accuracyDivisor * (1 - mastery.pveCFXDAccuracyBuff));
                        weapon.accuracyOffset = weapon.accuracyOffset * (1 - mastery.pveCFXDAccuracyBuff);
                    }
                }
                
            }
            //机枪
            if (weapon.Type == WeaponType.WEAPONTYPE_RIFLE && GetWeaponSubType(weapon.WeaponName) == 4)
            {
                // Subtype 4 rifles; in non-robot PvP only accuracy is changed.
                if (Rule.isNoRobotPVP(currentRule))
                {
                    if (mastery.machineGunAccuracyBuff > 0)
                    {
                        weapon.accuracyDivisor = (int)(weapon.accuracyDivisor * (1 - mastery.machineGunAccuracyBuff));
                        weapon.accuracyOffset = weapon.accuracyOffset * (1 - mastery.machineGunAccuracyBuff);
                    }
                }

                if (Rule.isPve(currentRule))
                {
                    if (mastery.pveMachineGunClipAdd > 0)
                    {
                        weapon.MaxClip += mastery.pveMachineGunClipAdd;
                        weapon.AddClip(weapon.MaxClip);
                    }
                }
            }
            //霰弹枪
            if (weapon.Type == WeaponType.WEAPONTYPE_SHOTGUN)
            {
                if (Rule.isNoRobotPVP(currentRule))
                {
                    if (mastery.XDQFirstMagazineClipAdd > 0)
                    {
                        weapon.MaxClip += mastery.XDQFirstMagazineClipAdd;
                        weapon.AddClip(weapon.MaxClip);
                    }
                }

                if (Rule.isPve(currentRule))
                {
                    if (mastery.pveXDClipNumBuff > 0)
                    {
                        weapon.MaxCarryClip += mastery.pveXDClipNumBuff;
                    }

                    if (mastery.pveCFXDAccuracyBuff > 0)
                    {
                        weapon.accuracyDivisor = (int)(weapon.accuracyDivisor * (1 - mastery.pveCFXDAccuracyBuff));
                        weapon.accuracyOffset = weapon.accuracyOffset * (1 - mastery.pveCFXDAccuracyBuff);
                    }
                }
                 
            }
            //pve 远程武器
            if (Rule.isPve(currentRule))
            {
                // Stacks on the type-specific carry bonuses above. For example, a PvE subtype-3
                // rifle with pveCFClipNumBuff 1 and pveMWeaponClipNumAdd 2 gains 3 carried clips.
                if (weapon.Type == WeaponType.WEAPONTYPE_RIFLE || weapon.Type == WeaponType.WEAPONTYPE_SNIPER_RIFLE || weapon.Type == WeaponType.WEAPONTYPE_SHOTGUN)
                {
                    if (mastery.pveMWeaponClipNumAdd > 0)
                    {
                        weapon.MaxCarryClip += mastery.pveMWeaponClipNumAdd;
                    }
                }
            }
        }

        /// <summary>
        /// 计算武器
        /// </summary>
        public int StrengthenWeaponDistance(BaseWeapon weapon, int distance)
        {
            // Only knives are affected. For example, closeRangeBuff 0.25 with distance 100 gives
            // (int)125.0 = 125; other weapons keep the distance unchanged.
            if (weapon.Type == WeaponType.WEAPONTYPE_KNIFE)
            {

                if (mastery.closeRangeBuff > 0)
                {
                    return (int)(distance * (mastery.closeRangeBuff + 1));
                }

            }
            return distance;
        }

        public float MoveSpeedUp(PlayerEntity entity, BaseWeapon weapon, float speed)
        {
            if (Rule.isNoRobotPVP(currentRule))
            {
                //狙击
                if (weapon.Type == WeaponType.WEAPONTYPE_SNIPER_RIFLE)
                {
                    if (mastery.SniperMoveSpeedBuff > 0)
                    {
                        // The factor is 0.99 plus the buff. For example, a buff of 0.06 gives
                        // 1.05, so speed 5 becomes 5.25.
                        return speed * (0.99f + mastery.SniperMoveSpeedBuff);
                    }

                }
            }
            return speed;
        }

        /// <summary>
        /// Returns the shop template subtype for a code name, or 0 when the name is unknown.
        /// </summary>
        private int GetWeaponSubType(string name)
        {
            if (weaponSubType == null)
            {
                Dictionary<int, TplShopWeaponItem> shopWeaponMap = TplManager.Instance.getShopWeapon();
                weaponSubType = new Dictionary<string, int>();
                foreach (KeyValuePair<int, TplShopWeaponItem> kvp in shopWeaponMap)
                {
                    // When code names repeat, the first one met while enumerating the template map
                    // is kept.
                    if (!weaponSubType.ContainsKey(kvp.Value.codeName))
                        weaponSubType.Add(kvp.Value.codeName, kvp.Value.subType);
                }
            }
            if (weaponSubType.ContainsKey(name))
            {
                return weaponSubType[name];
            }
            return 0;
        }
    }
}
