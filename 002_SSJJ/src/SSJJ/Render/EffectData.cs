using System;
using UnityEngine;

namespace SSJJ.Render
{
    /// <summary>
    /// One entry of EffectManager's effect table: the prefab (name in bundleName, both empty for an
    /// effect with no object), its priority, whether the object follows the player, how long it
    /// lingers after exit, its offset from the player and its scale, and the actions run on enter,
    /// every frame and on exit. The actions receive the effect's args.
    /// </summary>
    public class EffectData
    {
        public EffectType type;
        public string name = "";
        public string bundleName = "";
        public int priority;
        public bool isFollow;
        public float exitTime;
        public Vector3 offset;
        public float scaleFactor = 1f;
        public Action<object> OnEnter;
        public Action<object> OnUpdate;
        public Action<object> OnExit;

        public EffectData()
        {
        }

        public EffectData(EffectType type, string name, string bundleName, int priority, bool isFollow, float exitTime, Vector3 offset, float scaleFactor)
        {
            this.type = type;
            this.name = name;
            this.bundleName = bundleName;
            this.priority = priority;
            this.isFollow = isFollow;
            this.exitTime = exitTime;
            this.offset = offset;
            this.scaleFactor = scaleFactor;
        }
    }
}
