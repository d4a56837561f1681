using SSJJ.Model.Constants;

namespace SSJJ.Render
{
    /// <summary>
    /// The firing events of a player entity (PlayerEntity.Events) that pick a fire sound: the
    /// primary and secondary fire events, and the mech's gun and missile, which the server sends as
    /// the left-hand and third fire events.
    /// </summary>
    public enum PlayerEventBits
    {
        EV_FIRE_WEAPONPRI = EntityEventType.EV_FIRE_WEAPON,
        EV_FIRE_WEAPONPRI2 = EntityEventType.EV_SECONDARY_FIRE_WEAPON,
        EV_FIRE_ROBOT_GUN = EntityEventType.EV_LEFT_FIRE_WEAPON,
        EV_FIRE_ROBOT_MISSILE = EntityEventType.EV_THIRD_FIRE_WEAPON
    }
}
