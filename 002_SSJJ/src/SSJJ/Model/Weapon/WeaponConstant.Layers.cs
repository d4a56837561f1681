namespace SSJJ.Model.Weapon
{
    public partial class WeaponConstant
    {
        // The third-person animation layer a weapon uses (getThirdWeaponLayerIndex).
        public const int LAYER_COMMON = 1;
        public const int LAYER_ROCKET = 2;
        public const int LAYER_KNIFE = 3;
        public const int LAYER_GRENADE = 4;
        public const int LAYER_C4 = 5;
    }
}
