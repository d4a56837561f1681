/*
 * Holds the effect objects for the left and right claw blades and for their double-blade attack.
 */
using SSJJ.Battle;
using SSJJ.Util;
using UnityEngine;

namespace SSJJ.Render {
    public struct CatClawEffectModel {
        public GameObject LeftCatClawEffect;// 左手爪刀
        public GameObject RightCatClawEffect;// 右手蹼刀
        public GameObject DoubleAttatckEffect;// 双刀攻击
    }
}
