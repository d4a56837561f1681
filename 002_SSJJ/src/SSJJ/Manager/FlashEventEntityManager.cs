/*
 * Plays a pair of teleport effects for each flash event entity: one at the target point and one at
 * the starting point. Entities are deduplicated by ID in EntityIdList. A coroutine destroys both
 * effects after 1.5 s and frees the ID, and Clean empties the list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SSJJ.Model;
using SSJJ.Model.Entity;
using Loader;
using SSJJ.Battle;
using SSJJ.Utility;

namespace SSJJ.Manager
{
    class FlashEventEntityManager
    {
        private FlashEventEntityManager()
        {

        }
        private static FlashEventEntityManager instance = new FlashEventEntityManager();

        public static FlashEventEntityManager Instance
        {
            get { return FlashEventEntityManager.instance; }
        }

        List<int> EntityIdList = new List<int>();
        public void ProcessEntity(FlashEventEntity entity)
        {
            if(EntityIdList.Contains(entity.ID))
            {
            }
            else
            {
                string effectName;
                string effectNameBack;
                // resId 1 selects the second effect pair; every other value, including 0, falls
                // back to the first pair.
                if (entity.resId == 1)
                {
                    effectName = "TeleportationEffect2";
                    effectNameBack = "TeleportationEffect2_Back";
                }
                else
                {
                    effectName = "TeleportationEffect1";
                    effectNameBack = "TeleportationEffect1_Back";
                }
                EntityIdList.Add(entity.ID);
                // Entity coordinates have Y and Z swapped relative to Unity, so the entity's Z
                // becomes the Unity height axis.
                Vector3 win = new Vector3(entity.X, entity.Z, entity.Y);
                Vector3 wout = new Vector3(entity.targetX, entity.targetZ, entity.targetY);
                // The front effect plays at the destination and the back effect at the origin.
                GameObject fe = InstantiateHelper.Instance.Instantiate(
                    BattleUtility.LoadAsset("FX/fx_asset_pve", effectName),
                    wout, Quaternion.identity, "FX/fx_asset_pve", effectName);

                GameObject feb = InstantiateHelper.Instance.Instantiate(
                    BattleUtility.LoadAsset("FX/fx_asset_pve", effectNameBack),
                    win, Quaternion.identity, "FX/fx_asset_pve", effectName);

                BattleGameManager.StartSSJJCoroutine(this.DestroyFlashEffect(fe, feb, 1.5f, entity.ID));
            }
        }

        private IEnumerator DestroyFlashEffect(GameObject flashEffect, GameObject flashBackEffect, float delay, int id)
        {
            yield return new WaitForSeconds(delay);
            EntityIdList.Remove(id);
            InstantiateHelper.Instance.Destroy(flashEffect);
            InstantiateHelper.Instance.Destroy(flashBackEffect);
        }

        public void Clean()
        {
            // Coroutines still pending after this call remove their IDs anyway, which does no harm
            // because List.Remove on a missing value changes nothing.
            EntityIdList.Clear();
        }
    }
}
