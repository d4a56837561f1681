/*
 * Lets an idle entity start chasing once it has a RichAI component with canMove set, which
 * initPath does.
 */
using UnityEngine;

namespace SSJJ.Pve
{
    // 如果状态机上存在此条件下的转换关系，则进入   
    public class Idle2Chasing : BaseConditions<PveBaseEntity>
    {
        public override bool Check(PveBaseEntity entity)
        {
            if(entity.aiPath == null)
                return false;
            return entity.aiPath.canMove;
        }
    }
}
