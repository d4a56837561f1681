/*
 * Holds the M4 hero weapon effects: laser sword, laser, and one object for each level from one to
 * three.
 */
using SSJJ.Battle;
using SSJJ.Util;
using UnityEngine;

namespace SSJJ.Render {
    public struct M4HeroEffectModel {
        public GameObject M4LaserSwordEffect;
        public GameObject M4LaserEffect;
        public GameObject M4Level1Effect;
        public GameObject M4Level2Effect;
        public GameObject M4Level3Effect;
    }
}
