/*
 * Casts a ray from the screen centre to briefly swap the crosshair on a hit, and spawns
 * bullet-hole effects that expire on their own. Shoot is a coroutine, so it runs only when started
 * with StartCoroutine. All holes share one static parent object.
 */
using System.Collections;
using UnityEngine;
using SSJJ.Manager;

public class ShootRayCast
{
    public enum BulletHoleType
    {
        Client,         //客户端射击的子弹
        Server,         //服务器端的子弹
    }

    const float Offset = 1f;    //子弹抬升值
    const float Life = 3f;      //子弹显示时间

    const int MaxRaycastLen = 10000;    //射击长度
    const int StructureLayer = 9;       //可射击的层（9:墙等建筑物）

    /// <summary>
    /// Created once, when the class's static fields are first initialised.
    /// </summary>
    private static GameObject holesFather = new GameObject("BulletHoles");
    static RaycastHit hit = new RaycastHit();
    static float CrossHairSwitchTime = 0.2f;

    public static IEnumerator Shoot()
    {
        
        Camera camera = RenderManager.Instance.FirstPerson.MainCamera;
        // The mask 1 << 11 tests layer 11 alone.
        int hitLayer = 11;
        // The ray runs through the screen centre and is cut off at 10000 units.
        if (Physics.Raycast(camera.ScreenPointToRay(new Vector3(Screen.width / 2, Screen.height / 2)), out hit, MaxRaycastLen, 1 << hitLayer))
        {
            // The crosshair changes only when Fov is exactly 90.
            if (MyPlayerManager.Instance.MyEntity.Fov == 90)
            {
                RenderManager.Instance.FirstPerson.SetCrossHair("HitAim");
                yield return new WaitForSeconds(CrossHairSwitchTime);
                RenderManager.Instance.FirstPerson.SetCrossHair("CommonAim");
            }

        }
        yield break;
    }

    //生成指定位置弹孔
    public static void CreateBulletHole(Vector3 collisionPoint, Vector3 collisionNormal, BulletHoleType bulletHoleType = BulletHoleType.Client)
    {
        GameObject bulletHole = null;
        // Each hole sits one unit out along the normal, and its up axis is turned to match that
        // normal.
        if (bulletHoleType == BulletHoleType.Client)
            bulletHole = Object.Instantiate(Resources.Load("FX/Prefab/BulletEffects"), collisionPoint + Offset * collisionNormal,
                Quaternion.FromToRotation(Vector3.up, collisionNormal)) as GameObject;
        else if (bulletHoleType == BulletHoleType.Server)
            bulletHole = Object.Instantiate(Resources.Load("FX/Prefab/ServerBulletEffects"), collisionPoint + Offset * collisionNormal,
                Quaternion.FromToRotation(Vector3.up, collisionNormal)) as GameObject;

        bulletHole.transform.SetParent(holesFather.transform);
        // Each hole is removed three seconds after it is spawned.
        Object.Destroy(bulletHole, Life);
    }
}
