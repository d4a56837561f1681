using SSJJ.Data;
using UnityEngine;

namespace SSJJ.Pve {
    /// <summary>
    /// Values start at 1, so 0 is not a valid goal type.
    /// </summary>
    public enum GoalType {
        KillCount = 1,      //PVE击杀
        HitHeadRate = 2,    //头部击杀率
        HitTarget = 3,  //PVE击杀目标
        HitInstantly = 4,   //速击
        HitHeadTime = 5, //头部击杀率毫秒
    }
}
