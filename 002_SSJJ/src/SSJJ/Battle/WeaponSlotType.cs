namespace SSJJ.Battle
{
    /// <summary>
    /// Slot numbers of PlayerBag.GetWeapon: 1 is the main (first) weapon.
    /// </summary>
    public enum WeaponSlotType
    {
        Main = 1
    }
}
