/*
 * Numbers render entity kinds: player body and weapon, scene weapons and buffs, wall hits, bullet
 * rails and damage display.
 */
namespace SSJJ.Render {
    public enum RenderEntityType {
        PlayerBody = 0,
        PlayerWeapon = 1,
        SceneWeapon = 2,
        SceneBuff = 3,
        BulletHitWall = 4,
        BulletRail = 5,
        ShowDemage = 6
    }
}
