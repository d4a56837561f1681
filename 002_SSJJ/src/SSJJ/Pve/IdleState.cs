/*
 * Checks the Idle2Chasing condition every frame and, once it passes, hands the entity to a fresh
 * ChasingState; Enter and Exit do nothing.
 */
using SSJJ.Manager;
using UnityEngine;



namespace SSJJ.Pve
{
    /// <summary>
    /// Waiting state; its only way out is to chasing.
    /// </summary>
    public class IdleState : BaseState<PveBaseEntity>
    {
        private BaseConditions<PveBaseEntity> idle2chasing = new Idle2Chasing();

        public override void Enter(PveBaseEntity entity)
        {

        }

        public override void Execute(PveBaseEntity entity)
        {
            if (idle2chasing.Check(entity))
            {
                // Each switch builds a new ChasingState, so the chase starts with fresh condition
                // objects.
                entity.stateMachine.ChangeState(new ChasingState());
            }
        }

        public override void Exit(PveBaseEntity entity)
        {

        }
    }
}
