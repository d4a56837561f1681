/*
 * Chooses which hand drives movement: LeftHandMove is 0 and RightHandMove is 1.
 */
using UnityEngine;

using Pathfinding;

using BSPLib.Math;
using SSJJ.Battle;
using SSJJ.Event;
using SSJJ.Model;
using SSJJ.Util;
using SSJJ.Manager;

namespace SSJJ.Control {
    public enum MoveHandEnum {
        LeftHandMove = 0,  // 左手
        RightHandMove = 1  // 右手
    }
}
