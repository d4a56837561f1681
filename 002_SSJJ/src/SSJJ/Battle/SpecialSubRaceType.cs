/*
 * Integer sub-race ids 41 to 45, one per weapon class. Rule.SubRaceTypeIsBombMode accepts
 * WEAPONTYPE_BOMB from this class.
 */
namespace SSJJ.Battle
{
    public class SpecialSubRaceType
    {
        public const int WEAPONTYPE_KNIFE = 41;
        public const int WEAPONTYPE_SNIPER_RIFLE = 42;
        public const int WEAPONTYPE_PISTOL = 43;
        public const int WEAPONTYPE_BOMB = 44;
        public const int WEAPONTYPE_SHOTGUN = 45;
    }
}
