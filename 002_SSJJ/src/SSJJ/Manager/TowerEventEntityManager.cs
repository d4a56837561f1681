/*
 * Turns tower event entities into timed visual effects. ProcessEntity ignores an entity whose ID
 * is still in EntityList, otherwise records the ID and starts a coroutine. The coroutine removes
 * the ID again when it finishes, so the same ID can trigger again later. Event 41 shows a scaled
 * ring, then an explosion after the entity's delay. Event 39 shows a thump effect for 4 seconds,
 * and other event IDs are ignored.
 */
using System;
using System.Collections.Generic;
using SSJJ.Battle;
using SSJJ.Model.Entity;
using SSJJ.Utility;
using UnityEngine;

namespace SSJJ.Manager
{
    class TowerEventEntityManager
    {
        /// <summary>
        /// IDs whose effect coroutine has not finished; while an ID is here, repeated events with
        /// that ID return early.
        /// </summary>
        List<int> EntityList = new List<int>();

        private static TowerEventEntityManager instance = new TowerEventEntityManager();

        public static TowerEventEntityManager Instance
        {
            get { return instance; }
        }

        private TowerEventEntityManager() { }

        private int lastEntityId;
        private Vector3 pos;
        private GameObject obj;

        public void ProcessEntity(TowerEventEntity entity)
        {
            switch (entity.EventID)
            {
                case 41:
                    if (EntityList.Contains(entity.ID))
                        return;
                    EntityList.Add(entity.ID);

                    // entity.Z is used as the vertical axis and entity.Y as depth; the ring is
                    // lifted 10 units above the entity.
                    pos = new Vector3(entity.X, entity.Z + 10, entity.Y);
                    obj = InstantiateHelper.Instance.Instantiate(BattleUtility.LoadAsset("FX/fx_asset_pve", "variantionbomb_circle"), pos, Quaternion.identity, "FX/fx_asset_pve", "variantionbomb_circle");
                    obj.transform.localScale = new Vector3(entity.range, 1, entity.range);
                    // entity.time is in milliseconds, e.g. 2500 gives 2.5 s; the same delay goes
                    // to the coroutine, so the ring disappears as the explosion spawns.
                    InstantiateHelper.Instance.Destroy(obj, entity.time * 1.0f / 1000);
                    BattleGameManager.StartSSJJCoroutine(GenerateVariationBomb(pos, entity.time * 1.0f / 1000, entity.ID));
                    break;
                case 39:
                    if (EntityList.Contains(entity.ID))
                        return;
                    EntityList.Add(entity.ID);

                    pos = new Vector3(entity.X, entity.Z, entity.Y);
                    BattleGameManager.StartSSJJCoroutine(GenerateVariationThump(pos, entity.ID));
                    break;
            }
        }

        private System.Collections.IEnumerator GenerateVariationBomb(Vector3 pos, float delay, int id)
        {
            yield return new WaitForSeconds(delay);
            EntityList.Remove(id);
            // pos already includes the +10 lift, so the explosion sits 20 units above entity.Z.
            GameObject obj2 = InstantiateHelper.Instance.Instantiate(BattleUtility.LoadAsset("FX/fx_asset_pve", "variantionbomb_bomb"), pos + new Vector3(0, 10, 0), Quaternion.identity, "FX/fx_asset_pve", "variantionbomb_bomb");
            InstantiateHelper.Instance.Destroy(obj2, 4.0f);
        }

        private System.Collections.IEnumerator GenerateVariationThump(Vector3 pos, int id)
        {
            GameObject obj2 = InstantiateHelper.Instance.Instantiate(BattleUtility.LoadAsset("FX/fx_asset_pve", "variantionthump"), pos, Quaternion.identity, "FX/fx_asset_pve", "variantionthump");
            yield return new WaitForSeconds(4.0f);
            EntityList.Remove(id);
            InstantiateHelper.Instance.Destroy(obj2);
        }

        public void Clean()
        {
            EntityList.Clear();
        }
    }
}
