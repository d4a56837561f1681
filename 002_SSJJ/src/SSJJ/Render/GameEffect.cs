using UnityEngine;
using SSJJ.Manager;
using SSJJ.Model.Entity;
using SSJJ.Utility;

namespace SSJJ.Render
{
    /// <summary>
    /// A running effect on one player, built from an EffectData. Enter spawns the effect's object
    /// (when the table names one) at the player's position plus the offset, under EffectManager's
    /// "PlayerEffect" parent, and runs OnEnter; Update moves a following object with the player and
    /// runs OnUpdate; Exit runs OnExit and destroys the object after exitTime seconds. Set replaces
    /// the args the actions receive.
    /// </summary>
    public class GameEffect
    {
        public EffectData data;
        public PlayerEntity entity;
        public object args;
        public GameObject effectObj;

        public GameEffect(EffectData data, PlayerEntity entity, object args)
        {
            this.data = data;
            this.entity = entity;
            this.args = args;
        }

        public void Set(object args)
        {
            this.args = args;
        }

        public void Enter(GameEffect effect, Object obj)
        {
            if (obj != null)
            {
                effectObj = Object.Instantiate(obj) as GameObject;
                if (effectObj != null)
                {
                    effectObj.transform.SetParent(EffectManager.Ins.playerEffect);
                    effectObj.transform.localScale = Vector3.one * data.scaleFactor;
                    FollowEntity();
                }
            }
            if (data.OnEnter != null)
                data.OnEnter(effect.args);
        }

        public void Update()
        {
            if (data.isFollow)
                FollowEntity();
            if (data.OnUpdate != null)
                data.OnUpdate(args);
        }

        public void Exit()
        {
            if (data.OnExit != null)
                data.OnExit(args);
            if (effectObj != null)
            {
                Object.Destroy(effectObj, data.exitTime);
                effectObj = null;
            }
        }

        private void FollowEntity()
        {
            if (effectObj != null && entity != null)
                effectObj.transform.position = SnapshotManager.Instance.GetEntityPositionUnity(entity.ID) + data.offset;
        }
    }
}
