/*
 * Numbers the effects that can be shown on players, with None at 0 and explicit values running
 * without gaps up to 42. Several come as variants, such as Stealth_First and Stealth_Third,
 * Speed_Up and Speed_Up_PVE, or MechShield and MechShield_First. Every value is written out, so
 * reordering lines does not renumber anything.
 */
using SSJJ.Battle;
using UnityEngine;

namespace SSJJ.Render {
    public enum EffectType {
        None = 0,
        Stealth_First = 1,//隐身
        Stealth_Third = 2,//隐身
        Dying = 3,
        AddBlood_BigHead = 4,//回血
        AddBlood_PVE = 5,
        Disarm = 6,//缴械
        Speed_Up = 7,//加速
        Speed_Up_PVE = 8,
        EnergyShield = 9,//能量护盾
        EnergyShield_PVE = 10,
        ObtainSupplies_First = 11,//强取物资
        BeWarrant_First = 12,//被通缉
        BeDisarm_First = 13,//被缴械
        SuperJump_First = 14,//超级跳
        SuperShoot_First = 15,//超级射击
        RpkHero_First = 16,//24上身
        AwpHero_First = 17,//AWP
        AKHero_First = 18,
        Accelerate_First = 19,
        EnergyShield_Speed_First = 20,
        EnergyShield_First = 21,
        AmmunitionPackage_First = 22,
        MedicalPackage_First = 23,
        FioBio_Shield = 24,
        Roar = 25,
        LockPlayer = 26,
        GripOfDeath = 27,
        UseDarts_White = 28,
        UseDarts_Black = 29,
        PveDie = 30,
        HasLightningBound = 31,
        GhostDeath = 32,
        BeRescue = 33,
        MechFly = 34,
        MechSprint = 35,
        MechShield = 36,
        MechShield_First = 37,
        GoldWeaponTrail = 38,
        GoldWeaponFollowEffect = 39,
        PLAYER_ICEBOUND = 40,
        PLAYER_SLOW_DOWN = 41,
        /// <summary>
        /// PLAYER_DARK_ASH is the highest value, 42, so a new effect needs a number that is not
        /// already taken.
        /// </summary>
        PLAYER_DARK_ASH = 42
    }
}
