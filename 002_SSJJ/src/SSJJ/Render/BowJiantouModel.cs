/*
 * Groups the frozen-arrow and piercing-arrow objects with their matching effect objects.
 */
using SSJJ.Battle;
using SSJJ.Util;
using UnityEngine;

namespace SSJJ.Render {
    public struct BowJiantouModel {
        public GameObject BingFengJian;// 冰封箭
        public GameObject ChuantouJian;// 穿透箭
        public GameObject BingFengEffect;
        public GameObject ChuantouEffect;
    }
}
