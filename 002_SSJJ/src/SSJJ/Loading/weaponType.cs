namespace SSJJ.Loading
{
    /// <summary>
    /// Weapon classes compared with WeaponConstant.GetWeaponType, which gives the shop type of a
    /// weapon (TplShopWeaponItem.type: 1 primary, 2 secondary (pistols), 3 melee, 4 thrown). The
    /// shop types have no class of their own for crossbows, snipers, situational launchers or
    /// overheating weapons; those take values the shop types never give.
    /// </summary>
    public enum weaponType
    {
        Pistols = 2,
        crossbow = 101,
        Snipers = 102,
        SituaLP = 103,
        OverheatWeapons = 104
    }
}
