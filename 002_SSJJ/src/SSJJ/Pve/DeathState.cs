/*
 * Plays the death animation. Once death2hideTime seconds of wall-clock time have passed, it moves
 * to NullState and hands the entity to PveManager.KillPveEntity. Exit stops the animation and
 * deactivates the object.
 */
using SSJJ.Manager;
using System;
using UnityEngine;



namespace SSJJ.Pve
{
    public class DeathState : BaseState<PveBaseEntity>
    {
        private DateTime startTime;

        public override void Enter(PveBaseEntity entity)
        {
            entity.PlayDieAnimation();
            startTime = DateTime.Now;
        }

        public override void Execute(PveBaseEntity entity)
        {
            if ((DateTime.Now - startTime).TotalSeconds > entity.death2hideTime)
            {
                // MaxValue makes the elapsed time negative, so the removal can't fire a second
                // time.
                startTime = DateTime.MaxValue;
                entity.stateMachine.ChangeState(new NullState());
                PveManager.KillPveEntity(entity);
            }
        }

        public override void Exit(PveBaseEntity entity)
        {
            entity.StopDieAnimation();
            entity.gameObject.SetActive(false);
        }
    }
}
