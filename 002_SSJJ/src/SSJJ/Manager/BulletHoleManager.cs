/*
 * Tracks bullet hole objects in one list and puts them under a shared "BulletHoles" scene object.
 * Hit-wall entities from snapshots come in through ProcessEntity, are skipped when their ID is
 * already listed, and become holes only when their object loads. AddClientBulletHole adds holes
 * made locally on devices above level 1. checkRemove drops listed holes that IsOutOfTime reports
 * as past the three-unit lifetime.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SSJJ.Render;
using SSJJ.Model.Entity;

namespace SSJJ.Manager
{
    public class BulletHoleManager{
        public GameObject BulletHoleAnchor
        {
            get
            {
                // Searches the scene by name on every access, and creates a new anchor when none
                // is found.
                GameObject anchor = GameObject.Find("BulletHoles");
                if (anchor != null)
                    return anchor;
                return new GameObject("BulletHoles");
            }
        }

        private static BulletHoleManager instance = new BulletHoleManager();

        /// <summary>
        /// The limit checkRemove passes to IsOutOfTime.
        /// </summary>
        public const float BulletHoleLifeTime = 3f;

        public static BulletHoleManager Instance
        {
            get
            {
                return instance;
            }
        }

        private IList<BulletHole> bulletHoles = new List<BulletHole>();

        private void addBulletHole(BulletHitWallEventEntity entity)
        {
            if (MyPlayerManager.Instance.MyEntity == null)
                return;

            // Shots by the local player, and shots with owner 0, get no hole from snapshots.
            if (entity.OwnerID == MyPlayerManager.Instance.MyEntity.ID || entity.OwnerID == 0)
                return;


            BulletHole hole = new BulletHole(entity);
            //第一次可能load不出来
            if (hole.Object != null) {
                bulletHoles.Add(hole);
                hole.Object.transform.SetParent(BulletHoleAnchor.transform);
            }
        }

        public void removeBulletHole(BulletHole hole)
        {
            bulletHoles.Remove(hole);
        }


        private void checkRemove()
        {
            // Expired holes are collected first and removed afterwards, because removing from
            // bulletHoles while enumerating it would throw.
            IList<BulletHole> toremove = new List<BulletHole>();
            foreach (var hole in bulletHoles)
            {
                if(hole.IsOutOfTime(BulletHoleLifeTime))
                    toremove.Add(hole);
            }
            foreach (var hole in toremove)
            {
                removeBulletHole(hole);
            }
        }

        private bool contains(BulletHitWallEventEntity entity)
        {
            foreach (var hole in bulletHoles)
            {
                // A linear scan by entity ID, so the cost grows with the number of listed holes.
                if (hole.ID == entity.ID)
                    return true;
            }
            return false;
        }

        public void ProcessEntity(BulletHitWallEventEntity entity)
        {
            if (!contains(entity))
                addBulletHole(entity);
        }

        //客户端添加本地弹孔
        public void AddClientBulletHole(Vector3 position, Vector3 normal, int resId)
        {
            // Devices at level 1 or below get no locally added holes.
            if (NewDeviceManager.DeviceLevel <= 1)
                return;

            BulletHole hole = new BulletHole(position, normal, resId);
            if (hole.Object != null) {
                bulletHoles.Add(hole);
                hole.Object.transform.SetParent(BulletHoleAnchor.transform);
            }
        }

        public void Update()
        {
        }
    }
}
