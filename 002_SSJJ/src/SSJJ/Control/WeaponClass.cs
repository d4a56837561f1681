namespace SSJJ.Control
{
    /// <summary>
    /// Bag slot numbers sent in UserCmd.Weapon (PlayerBag.GetWeapon: 1 primary, 2 secondary, 3 melee
    /// "stand" weapon that needs no ammo, 4 throwing weapon, 5 the C4 bomb). WPN_Foot is compared
    /// with a weapon's Type for the scope checks, where 5 is WeaponType.WEAPONTYPE_SNIPER_RIFLE.
    /// </summary>
    public enum WeaponClass
    {
        WPN_Primary = 1,
        WPN_Secondary = 2,
        WPN_Stand = 3,
        WPN_Throw = 4,
        WPN_Bomb = 5,
        WPN_Foot = 5
    }
}
