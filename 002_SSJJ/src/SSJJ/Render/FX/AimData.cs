/*
 * Defines crosshair sizes, aim states and crosshair shapes, each numbered implicitly from 0.
 */
using UnityEngine;
using SSJJ.Render;
using DG.Tweening;

namespace SSJJ.Render.FX {
    public enum AimSize {
        Big,
        Medium,
        Small
    }
    public enum AimState {
        None,
        Normal,
        Target,
        Awp,
        Add,
        AN94,
        Awp_Hero,
    }

    /// <summary>
    /// AimType.None is 6, not 0, so a default AimType value is Cross.
    /// </summary>
    public enum AimType {
        Cross,
        SmallCross, // Rocket
        Circle, // shotgun
        Point,  // gun
        AddBlood, // when press fire to add blood
        Awp,
        None,
        Awp_Hero
    }
}
