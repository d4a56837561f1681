/*
 * Represents one bullet-hole effect, created either from a wall-hit event entity or from a
 * client-side position. Each constructor records its start time and picks an effect asset by
 * resource ID. It then instantiates the effect offset along the surface normal and turned to face
 * it. Where an effect is spawned, it is scheduled for destruction after 3 s, and a callback then
 * removes this hole from BulletHoleManager. IsOutOfTime lets a caller expire holes by age.
 */
using UnityEngine;
using SSJJ.Manager;
using SSJJ.Model;
using SSJJ.Model.Entity;
using SSJJ.Model.Constants;
using SSJJ.Utility;
using System;
using SSJJ.Battle;

namespace SSJJ.Render
{
    public class BulletHole
    {
        /// <summary>
        /// Distance along the normal in world units, e.g. a hit at (0, 0, 0) with an upward normal
        /// spawns at (0, 5, 0).
        /// </summary>
        public const float Offset = 5.0f;

        /// <summary>
        /// Client-side holes have no entity, so their ID is 0.
        /// </summary>
        public int ID
        {
            get { return (Entity != null ? Entity.ID : 0); }
        }

        public bool IsClientSideBullet = false;

        public BulletHitWallEventEntity Entity;
        public GameObject Object;
        private DateTime beginTime;

        public BulletHole(BulletHitWallEventEntity entity)
        {
            Entity = entity;
            beginTime = DateTime.Now;
            IsClientSideBullet = false;

            string abName2 = EffectResIDConstant.getHoleABName(entity.ResTypeID);

            // With no asset name, an empty GameObject stands in and no destroy timer or manager
            // removal is scheduled.
            if (abName2 == "")
            {
                Object = new GameObject();
                return;
            }

            // A zero collision point skips spawning, which leaves Object null, and then no timer
            // is set below.
            if (entity.UnityCollisionPoint != Vector3.zero)
                Object = InstantiateHelper.Instance.Instantiate(BattleUtility.LoadAsset("FX/fx_asset", abName2),
                                                 entity.UnityCollisionPoint + Offset * entity.UnityCollisionNormal,
                                                 Quaternion.FromToRotation(Vector3.up, entity.UnityCollisionNormal),
                                                 "FX/fx_asset", abName2);
             

            if (Object != null)
            {
                // Random yaw about the object's own up axis, which lines up with the normal. The
                // int overload of Random.Range excludes its maximum, so the value is -30 to 29.
                Object.transform.Rotate(new Vector3(0, UnityEngine.Random.Range(-30, 30), 0), Space.Self);

                InstantiateHelper.Instance.Destroy(Object, 3f, () =>
                {
                    BulletHoleManager.Instance.removeBulletHole(this);
                });
            }
        }

        public BulletHole(Vector3 position, Vector3 normal, int resId)
        {
            Entity = null;
            beginTime = DateTime.Now;
            IsClientSideBullet = true;
            string abName = "";

            abName = EffectResIDConstant.getHoleABName(resId);

            if (abName == "")
            {
                Object = new GameObject();
                return;
            }

            // Resource 0 also spawns a separate hit-wall flash, which lasts 1.5 s.
            if (resId == 0)
            {
                GameObject flash = InstantiateHelper.Instance.Instantiate(position + Offset * normal,
                                                 Quaternion.FromToRotation(Vector3.up, normal),
                                                 "FX/fx_asset", "hitwallEffect");
                InstantiateHelper.Instance.Destroy(flash, 1.5f);
            }

            // Resource 104 spawns at the position itself, without the offset. FromToRotation of a
            // vector onto itself is the identity, so the facing comes only from LookAt, which
            // treats normal as a point.
            if (resId == 104)
            {
                Object = InstantiateHelper.Instance.Instantiate(position,
                    Quaternion.FromToRotation(normal - position, normal - position), "FX/fx_asset", abName);
                if (Object != null) Object.transform.LookAt(normal);
            }
            else
            {

                Object = InstantiateHelper.Instance.Instantiate(position + Offset * normal,
                                                 Quaternion.FromToRotation(Vector3.up, normal),
                                                 "FX/fx_asset", abName);
                if (Object != null) Object.transform.Rotate(new Vector3(0, UnityEngine.Random.Range(-30, 30), 0), Space.Self);
            }

            InstantiateHelper.Instance.Destroy(Object, 3f, () =>
            {
                BulletHoleManager.Instance.removeBulletHole(this);
            });
        }

        /// <summary>
        /// Compares wall-clock age in seconds against lifeTime, e.g. a hole created 4 s ago is out
        /// of time for a lifeTime of 3.
        /// </summary>
        public bool IsOutOfTime(float lifeTime)
        {
            return (DateTime.Now - beginTime).TotalSeconds >= lifeTime;
        }
    }
}
