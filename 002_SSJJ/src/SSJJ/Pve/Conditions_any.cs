/*
 * Conditions checked from any state: one passes once the entity is flagged dead, the other
 * switches it to random movement when the player is dead or its path component reports no way to
 * the target.
 */
using UnityEngine;

namespace SSJJ.Pve
{
    public class Any2Death:BaseConditions<PveBaseEntity>
    {
        public override bool Check(PveBaseEntity entity)
        {
            return entity.isDead;
        }
    }

    public class Any2RandomMove : BaseConditions<PveBaseEntity>
    {
        public override bool Check(PveBaseEntity entity)
        {
            if (PveCharacterController.instance.isDead)
                return true;
            
            if (!entity.aiPath.canFindTheWayToTarget)
                return true;
            
            return false;
        }
    }
}
