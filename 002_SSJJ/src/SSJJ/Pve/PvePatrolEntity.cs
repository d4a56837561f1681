/*
 * Enemy that walks between scene patrol points instead of hunting the player: setPathInfo reads
 * the points for the current scene and aims a helper target object at the mirror of the spawn
 * point, and the chase condition calls reSelectTarget near that target to swap ends. Die also
 * destroys the helper target and the trail effect.
 */
using System.Collections.Generic;
using UnityEngine;
using SSJJ.Util;
using SSJJ.Model.Weapon;
using SSJJ.Model;
using SSJJ.Battle;
using SSJJ.Manager;
using SSJJ.Data.GameDatas.Xml;
using SSJJ.Utility;
using Pathfinding;

namespace SSJJ.Pve
{
    public class PvePatrolEntity : PveBaseEntity
    {
        public Transform target;
        private List<Vector3> targetList = new List<Vector3>();
        private int currentPathIndex = 0;
        private Vector3 currentPosition;

        private GameObject effect = null;

        public override void SetSpecificProperity()
        {
            setPathInfo();
            // Type-specific extras: a trail effect for "blast", and a short hide delay with a
            // raised model for the other listed type.
            if (entityType == "blast")
            {
                effect = Utility.InstantiateHelper.Instance.Instantiate("FX/fx_asset_pve", "AccelerateTrail_Pve");
                effect.transform.SetParent(transform);
                effect.transform.localPosition = new Vector3(0, 20, 0);
            }
            if (entityType == "zibaofeichongmuti")
            {
                death2hideTime = 0.1f;
                transform.GetChild(0).localPosition = new Vector3(0,400,0);
                transform.GetChild(0).name = entityType;
            }
        }

        public override void Die()
        {
            base.Die();
            Destroy(target.gameObject);
            InstantiateHelper.Instance.Destroy(effect);
            target = null;
        }

        #region 巡逻
        public void reSelectTarget()
        {
            aiPath.canMove = false;
            // Mirrors the index, then targets the mirror of the new index, which is the old index:
            // with 3 points, index 0 becomes 2 and the target is point 0; next time index 2
            // becomes 0 and the target is point 2.
            currentPathIndex = targetList.Count - 1 - currentPathIndex;

            if (target == null)
                target = new GameObject(name + " 's target ").transform;
            target.position = targetList[targetList.Count - 1 - currentPathIndex];
            aiPath.canMove = true;
        }

        private void setPathInfo()
        {
            // RVO avoidance is switched off for patrolling entities.
            rvoController.enabled = false;
            currentPosition = transform.position;

            string[] pointInfo = tpl_pve_map.datamapWithmapid[Login.LoginManager.SceneID].pvePoint.Split('|');

            foreach (string s in pointInfo)
            {
                targetList.Add(s.GetValue<Vector3>());
            }

            for (int i = 0; i < targetList.Count; i++)
            {
                // Exact float match against the spawn position; with no match the index stays 0
                // and the target becomes the last point.
                if (targetList[i].x == currentPosition.x && targetList[i].y == currentPosition.y && targetList[i].z == currentPosition.z) 
                {
                    currentPathIndex = i;
                    break ;
                }
            }
            if (target == null)
                target = new GameObject(name + " 's target ").transform;
            target.position = targetList[targetList.Count - 1 - currentPathIndex];
            aiPath.target = target;
        }
        #endregion
    }
}
