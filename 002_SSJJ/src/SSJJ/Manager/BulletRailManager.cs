/*
 * Turns bullet rail events into short-lived tracer effects. ProcessEntity ignores rails shorter
 * than 300 units and repeats of the last entity ID. AddBulletRail then chooses an effect asset
 * from the resource ID and sends hero IDs to HeroBulletRail and all others to NormalBulletRail.
 * Both paths create the effect under a shared "BulletRail" object, start it 280 units along the
 * shot and cut the end at the first map hit. They then tween it to the end at the given speed and
 * schedule its destruction through BattleGameManager.StartSSJJCoroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SSJJ.Render;
using DG.Tweening;
using SSJJ.Battle;
using SSJJ.Utility;
using Loader;

namespace SSJJ.Manager
{
    public class BulletRailManager {
        GameObject bulletRailContainer;

        public GameObject BulletRailContainer {
            get {
                // Unity's null check also catches a destroyed container, so a new one is made when
                // needed.
                if (bulletRailContainer == null) {
                    bulletRailContainer = new GameObject ("BulletRail");
                }

                return bulletRailContainer;
            }
        }


        private static BulletRailManager instance = new BulletRailManager ();

        public static BulletRailManager Instance {
            get {
                return instance;
            }
        }

        /// <summary>
        /// Only the latest ID is kept, so a rail that stays in successive snapshots spawns a tracer
        /// once.
        /// </summary>
        private int lastEntityID = 0;
        Type t = null;

        public Type GetBulletRailType ()
        {

            // The ProjectileTrail type is resolved from the SSJJ assembly on the first call and
            // cached afterwards.
            if (t == null)
                t = AssemblyManager.GetAssemblyType ("SSJJ", "SSJJ.Render.ProjectileTrail");

            return t;
        }


        public void ProcessEntity (SSJJ.Model.Entity.BulletRailEventEntity entity)
        {
            Vector3 start = entity.UnityStartPos;
            Vector3 end = entity.UnityEndPos;
            //因为保持相同时，直线的长度会为零，从而导致每帧都重新生成子弹
            if (Vector3.Distance (end, start) < 300) {
            } else if (this.lastEntityID != entity.ID) {
                this.lastEntityID = entity.ID;

                AddBulletRail (start, end, entity.ResTypeID);
            }
        }

        public void AddBulletRail (Vector3 start, Vector3 end, int resId, float startWidth = 15f, float endWidth = 40f, float speed = 15000f)
        {
            // Devices at level 1 or below show no tracers.
            if (NewDeviceManager.DeviceLevel <= 1)
                return;

            string resourceName = "";
            // IDs 4, 3, 9 and 10 use the hero path and return at once. The other listed IDs only
            // name their asset, and every unlisted ID uses "NormalBulletTrail".
            switch (resId) {
                case 4:
                    resourceName = "HeroAwmBulletTrail";
                    HeroBulletRail (start, end, resId, startWidth, endWidth, speed, resourceName);
                    return;
                case 3:
                    resourceName = "HeroRpkBulletTrail";
                    HeroBulletRail (start, end, resId, startWidth, endWidth, speed, resourceName);
                    return;
                case 9:
                    resourceName = "HeroAk47BulletTrail";
                    HeroBulletRail (start, end, resId, startWidth, endWidth, speed, resourceName);
                    return;
                case 10:
                    resourceName = "HeroM4a1BulletTrail";
                    HeroBulletRail (start, end, resId, startWidth, endWidth, speed, resourceName);
                    return;
                case 100:
                    resourceName = "ProjectileSMGWithTrace";
                    break;
                case 2:
                    resourceName = "GoldBulletTrail";
                    break;
                case 7:
                    resourceName = "Bow1BulletTrail";
                    break;
                case 8:
                    resourceName = "Bow2BulletTrail";
                    break;
                default:
                    resourceName = "NormalBulletTrail";
                    break;
            }

            NormalBulletRail (start, end, resId, startWidth, endWidth, speed, resourceName);


        }

        private void HeroBulletRail (Vector3 start, Vector3 end, int resId, float startWidth = 15f, float endWidth = 40f, float speed = 15000f, string resourceName = "")
        {

            Vector3 dirEffect = (end - start).normalized;
            //判断是否是短刀
            bool isKnife = (resId == 100);            
            GameObject go = InstantiateHelper.Instance.Instantiate(BattleUtility.LoadAsset("FX/fx_asset", resourceName), "FX/fx_asset", resourceName);
            float distance = Vector3.Distance(start, end);

            go.transform.SetParent (BulletRailContainer.transform);

            // The effect starts 280 units from start toward end. For example, start (0,0,0) and
            // end (0,0,1000) place it at (0,0,280).
            go.transform.position = start + (end - start).normalized * 280;
            go.transform.LookAt(end);
            go.transform.localScale = new Vector3(150.0f, 150.0f, 150.0f);

            RaycastHit hitInfo;
            //add动作检测枪口保持这一段墙		
            if (Physics.Raycast(new Ray(go.transform.position, (end - start).normalized), out hitInfo, (end - start).magnitude, 1 << LayerMask.NameToLayer("Map")) || SSJJ.Utility.CollisionUtility.HasHitTheWallInIos(go.transform.position, (end - start).normalized, ref hitInfo, 10000 * 1.0f)) {
                end = hitInfo.point;
                distance = Vector3.Distance(start, end);
            }
            // Travel time is distance over speed. For example, 3000 units at the default 15000
            // give 0.2 seconds.
            float time = distance / speed;

            //设置发射开始结束时间
            go.transform.DOMove(end, time);


            // Destroyed after the same time as the move, so it goes away when it arrives.
            BattleGameManager.StartSSJJCoroutine (Destroy (go, time));

        }

        private void NormalBulletRail (Vector3 start, Vector3 end, int resId, float startWidth = 15f, float endWidth = 40f, float speed = 15000f, string resourceName = "ProjectileSMGWithTrace")
        {

            Vector3 dirEffect = (end - start).normalized;
            //判断是否是短刀
            bool isKnife = (resId == 100);
            GameObject go = InstantiateHelper.Instance.Instantiate(BattleUtility.LoadAsset("FX/fx_asset", resourceName), "FX/fx_asset", resourceName);
            float distance = Vector3.Distance (start, end);

            go.transform.SetParent (BulletRailContainer.transform);

            go.transform.position = start + (end-start).normalized*280 ; 
            go.transform.LookAt (end);
            go.transform.localScale = new Vector3 (150.0f, 150.0f, 150.0f);

            RaycastHit hitInfo;
            //add动作检测枪口保持这一段墙		
            if (Physics.Raycast (new Ray (go.transform.position, (end - start).normalized), out hitInfo, (end - start).magnitude, 1 << LayerMask.NameToLayer ("Map")) || SSJJ.Utility.CollisionUtility.HasHitTheWallInIos(go.transform.position, (end - start).normalized, ref hitInfo, 10000*1.0f)) {
				end = hitInfo.point;
                distance = Vector3.Distance (start, end);
            }
            float time = distance / speed;

            //设置发射开始结束时间
            go.transform.DOMove (end, time);


            // Resource ID 100 flattens the effect and sets up the ProjectileTrail on its first
            // child. The tint alpha fades to zero over one second after a 0.5-second delay. The
            // object is destroyed after twice the 1.5-second fade, 3 seconds, instead of the
            // travel time.
            if (isKnife) {
                go.transform.localScale = new Vector3 (150.0f, 150.0f, 40.0f);
                ProjectileTrail trail = go.transform.GetChild (0).GetComponent (GetBulletRailType ()) as ProjectileTrail;
                trail.SetWidth (startWidth, endWidth);
                Material goldTrailMaterial = go.GetComponent<Renderer> ().material;
                // The current tint is read so the fade keeps its RGB and changes only the alpha.
                Color color = goldTrailMaterial.GetColor ("_TintColor");

                trail.m_BeamNoFadeDuration = 0.0f;
                trail.m_BeamFadeDuration = 1.5f;
                trail.InitTrail (start);


                //设置发射子弹颜色
                goldTrailMaterial.DOColor (new Color (color.r, color.g, color.b, 0), "_TintColor", 1f).SetDelay (0.5f);

                BattleGameManager.StartSSJJCoroutine (Destroy (go, trail.m_BeamFadeDuration * 2)); //时间调用
            } else {
                BattleGameManager.StartSSJJCoroutine (Destroy (go, time));
            }
        }

        IEnumerator Destroy (GameObject go, float time)
        {
            // WaitForSeconds counts scaled game time, and the removal goes through
            // InstantiateHelper.
            yield return new WaitForSeconds(time);
            InstantiateHelper.Instance.Destroy(go);
        }

        private void AddTrailRenderEffect (GameObject go, Material mat, float time, float startWidth, float endWidth)
        {
            // Puts the given material, lifetime and widths on the object's TrailRenderer. With
            // autodestruct set, Unity destroys the object once the trail has no points left.
            TrailRenderer trail = go.GetComponent<TrailRenderer> ();
            trail.material = mat;

            trail.time = time;
            trail.startWidth = startWidth;
            trail.endWidth = endWidth;
            trail.autodestruct = true;
        }
    }
}
