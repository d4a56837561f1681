namespace SSJJ.Model.Weapon
{
    /// <summary>
    /// Weapon classes the first-person hand compares with BaseWeapon.Type. Knives are type 2
    /// (WeaponType.WEAPONTYPE_KNIFE). The gatling, whose fire animators the hand leaves alone, has no
    /// type of its own in the weapon classes (they give it the rifle type 1), so GATLING takes a
    /// value no weapon class sets (8 is WEAPON_MECH_WARCRAFT's).
    /// </summary>
    public partial class Weapon
    {
        public enum WeaponType
        {
            KNIVES = SSJJ.Model.Weapon.WeaponType.WEAPONTYPE_KNIFE,
            GATLING = 9
        }
    }
}
