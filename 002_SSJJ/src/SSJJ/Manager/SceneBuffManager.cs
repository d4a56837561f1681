/*
 * Mirrors a queue of scene buff entities into SceneBuff render objects keyed by entity ID.
 * ProcessEntity queues entities. Update then destroys the object of any tracked ID not queued
 * since the last Update, creates or refreshes one SceneBuff per queued entity, and empties the
 * queue, so an entity has to be queued before every Update to stay alive. New objects are parented
 * under a "Buff" GameObject.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SSJJ.Utility;
using SSJJ.Render;
using SSJJ.Model.Entity;

namespace SSJJ.Manager
{
    public class SceneBuffManager
    {

        /// <summary>
        /// Looks the object up by name on every access and creates it when absent, so it never
        /// returns null.
        /// </summary>
        public GameObject PlayersAnchor
        {
            get
            {
                GameObject go = GameObject.Find("Buff");
                return go != null ? go : (new GameObject("Buff"));
            }
        }

        public static SceneBuffManager Instance
        {
            get
            {
                return instance;
            }
        }

        public IList<SceneBuffEntity> Entities = new List<SceneBuffEntity>();



        public Hashtable Players = new Hashtable();
        private static SceneBuffManager instance = new SceneBuffManager();


        public void ProcessEntity(SceneBuffEntity entity)
        {
            Entities.Add(entity);
        }

        public void Update()
        {

            // Removals are collected first because the Players Hashtable cannot change while its
            // Values are enumerated.
            Hashtable removeList = new Hashtable();
            //发现消失的物体
            foreach (SceneBuff t in Players.Values)
            {
                // contains scans Entities linearly, so this pass costs tracked buffs times queued
                // entities.
                if (!contains(t.ID))
                {
                    InstantiateHelper.Instance.Destroy(t.Object);
                    removeList.Add(t.entity.ID, t.entity.ID);
                }
            }


            if (removeList.Count > 0)
            {
                foreach (int s in removeList.Values)
                {
                    Players.Remove(s);
                }
            }

            //获取RenderEntity
            //更新ObjectEntity
            SceneBuff player = null;
            foreach (SceneBuffEntity e in Entities)
            {
                player = getRenderEntity(e);
                if (player != null)
                {
                    // A hidden buff is shown again as soon as its entity is queued.
                    if (player.IsHide)
                        player.Show();
                    if (player.Object != null)
                    {
                        player.Update(e);
                    }
                }


            }
            Entities.Clear();
        }

        private SceneBuff getRenderEntity(SceneBuffEntity entity)
        {
            // The Hashtable indexer yields null for a missing ID, so the cast is null and a new
            // SceneBuff is built.
            SceneBuff player = Players[entity.ID] as SceneBuff;
            if (player != null)
                return player;

            //创建
            player = new SceneBuff(entity);
            Players[entity.ID] = player;
            if (player.Object != null)
                player.Object.transform.parent = PlayersAnchor.transform;
            return player;
        }


        /// <summary>
        /// Drops all tracked buffs and queued entities from the collections.
        /// </summary>
        public void Reset()
        {
            Players.Clear();
            Entities.Clear();
        }

        //该物体是否存在
        private bool contains(int id)
        {
            foreach (SceneBuffEntity entity in Entities)
                if (entity.ID == id)
                    return true;
            return false;
        }

    }
}
