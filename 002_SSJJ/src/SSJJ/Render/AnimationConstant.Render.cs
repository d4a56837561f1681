namespace SSJJ.Model
{
    public partial class AnimationConstant
    {
        /// <summary>
        /// The view animation of a weapon's second fire: an observer watching a player in it hears
        /// the "fire2" sound.
        /// </summary>
        public const int TransportAttackViewAnim = SSJJ.Model.Weapon.BaseWeapon.VIEW_FIRE2;
    }
}
