/*
 * Wandering state built on ChasingState: it keeps the run animation, switches to random paths on
 * entry and back to ABPath on exit. Execute replaces the chase checks. Death leads to DeathState,
 * and once the player is alive and the path can reach them, the entity goes to IdleState.
 */
using Pathfinding;
using SSJJ.Manager;
using UnityEngine;



namespace SSJJ.Pve
{
    public class RandomMoveState : ChasingState
    {
        private BaseConditions<PveBaseEntity> any2death = new Any2Death();

        public override void Enter(PveBaseEntity entity)
        {
            base.Enter(entity);
            entity.SetPathType(Seeker.PathType.RandomPath);
        }

        public override void Execute(PveBaseEntity entity)
        {
            if (any2death.Check(entity))
            {
                entity.stateMachine.ChangeState(new DeathState());
            }
            else
                if (!PveCharacterController.instance.isDead && entity.aiPath.canFindTheWayToTarget)
                {
                    entity.stateMachine.ChangeState(new IdleState());
                }
        }

        public override void Exit(PveBaseEntity entity)
        {
            base.Exit(entity);
            entity.SetPathType(Seeker.PathType.ABPath);
        }
    }
}
