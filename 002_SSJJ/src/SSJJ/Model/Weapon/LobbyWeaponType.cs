/*
 * Lists the weapon categories shown in the lobby, numbered implicitly from M4 as 0.
 */
using SSJJ.Data;
namespace SSJJ.Model.Weapon {
    public enum LobbyWeaponType{
        M4,
        DoubleUzi,
        AK,
        Gatling,
        ViceWeapons,
        CloseWeapons,
        Slingshot,
        DoubleClose,
        Grenades,
        Archer,
    }
}
