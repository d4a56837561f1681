/*
 * Decide when an entity switches between chasing and attacking the player, each class mirroring
 * the other. Human entities need line of sight: a ray from 85 units above the feet, limited to
 * atkRange, must meet the "Friend" layer before the "Map" layer. Other entities use plain distance
 * to the player, and entering attack also needs the player in front. Patrol entities never enter
 * attack; their check instead swaps patrol targets when near one.
 */
using UnityEngine;

namespace SSJJ.Pve
{
    public class Attack2Chasing:BaseConditions<PveBaseEntity>
    {
        public override bool Check(PveBaseEntity entity)
        {
            // A Friend hit means the player is in sight, so attacking continues; a Map hit first,
            // or no hit at all within atkRange, returns the entity to chasing.
            if (entity is PveHumanEntity)
            {
                Vector3 targetPosition = PveCharacterController.instance.transform.position;
                Vector3 entityPosition = entity.transform.position;
                Vector3 entityUpOffset = new Vector3(0, 85, 0);
                //判定玩家是否在前方
                bool isInFrontOfEntity = Vector3.Dot((targetPosition - entityPosition).normalized, entity.transform.forward) > 0;
                //视线检测
                Ray ray = new Ray(entityPosition + entityUpOffset, (targetPosition - entityPosition).normalized);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, entity.atkRange, ((1 << LayerMask.NameToLayer("Map"))|(1 << LayerMask.NameToLayer("Friend")))))
                {
                    if (hit.collider.gameObject.layer == LayerMask.NameToLayer("Map"))
                    {
                        return true;
                    }
                    return false;
                }
                return true;
            }
            else
            {
                Vector3 targetPosition = PveCharacterController.instance.transform.position;
                Vector3 entityPosition = entity.transform.position;
                // Non-human entities keep attacking while within atkRange whichever way they face;
                // e.g. atkRange 200 with the player 150 away behind them still returns false.
                if(Vector3.Distance(entityPosition,targetPosition) < entity.atkRange)
                {
                    return false;
                }
                return true;
            }
        }
    }

    public class Chasing2Attack : BaseConditions<PveBaseEntity>
    {
        public override bool Check(PveBaseEntity entity)
        {
            // Checked before the human branch, so a patrol entity always returns false here;
            // coming within 250 units of its current target flips it to the opposite patrol point.
            if (entity is PvePatrolEntity)
            {
                PvePatrolEntity tempEntity = entity as PvePatrolEntity;
                if (tempEntity.target != null)
                {
                    if (Vector3.Distance(tempEntity.target.position, entity.transform.position) < 250) //选定了新目标
                    {
                        tempEntity.reSelectTarget();
                    }
                        
                }
                return false;
            }
            if (entity is PveHumanEntity)
            {

                Vector3 targetPosition = PveCharacterController.instance.transform.position;
                Vector3 entityPosition = entity.transform.position;
                Vector3 entityUpOffset = new Vector3(0, 85, 0);
                //判定玩家是否在前方
                bool isInFrontOfEntity = Vector3.Dot((targetPosition - entityPosition).normalized, entity.transform.forward) > 0;
                //视线检测
                Ray ray = new Ray(entityPosition + entityUpOffset, (targetPosition - entityPosition).normalized);
                RaycastHit hit;
                // Entering attack is the exact inverse of leaving it: only a Friend hit before any
                // Map hit within atkRange returns true.
                if (Physics.Raycast(ray, out hit, entity.atkRange, ((1 << LayerMask.NameToLayer("Map")) | (1 << LayerMask.NameToLayer("Friend")))))
                {
                    if (hit.collider.gameObject.layer == LayerMask.NameToLayer("Map"))
                    {
                        return false;
                    }
                    return true;
                }
                else
                    return false;
            }
            else
            {
                Vector3 targetPosition = PveCharacterController.instance.transform.position;
                Vector3 entityPosition = entity.transform.position;

                //判定玩家是否在前方
                bool isInFrontOfEntity = Vector3.Dot((targetPosition - entityPosition).normalized, entity.transform.forward) > 0;

                // A dot above zero means the player lies less than 90 degrees from forward; a
                // player directly behind gives -1 and blocks attacking even within range.
                if (Vector3.Distance(entityPosition,targetPosition) < entity.atkRange && isInFrontOfEntity)
                {
                    return true;
                }
                return false;
            }
        }
    }
}
