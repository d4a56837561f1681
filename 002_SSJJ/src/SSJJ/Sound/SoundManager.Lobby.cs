namespace SSJJ.Sound
{
    /// <summary>
    /// The lobby's shooting range: the weapon shown there (its index in the Shop_MainWeapon table)
    /// chooses which fire, bullet, explosion and reload sounds the range's sound pool plays.
    /// </summary>
    public partial class SoundManager
    {
        /// <summary>Weapon index whose sounds the pool holds; -1 before a weapon is shown.</summary>
        public static int PoolWeaponIndex = -1;
        public static int BulletSoundsIndex = -1;
        public static int ExplosionSoundsIndex = -1;
        public static int ReloadSoundsIndex = -1;

        public static void initSoundPool(int weaponIndex)
        {
            PoolWeaponIndex = weaponIndex;
        }

        public static void initBulletSounds(int weaponIndex)
        {
            BulletSoundsIndex = weaponIndex;
        }

        public static void initExplosionSounds(int weaponIndex)
        {
            ExplosionSoundsIndex = weaponIndex;
        }

        public static void initReloadSounds(int weaponIndex)
        {
            ReloadSoundsIndex = weaponIndex;
        }
    }
}
