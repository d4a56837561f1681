/*
 * Enter starts the run animation and Exit stops it. Each frame, Execute checks for death, then
 * random movement, then being close enough to attack, and switches to a new state object for the
 * first that holds. If none holds, the state stays as it is and this code does nothing more that
 * frame.
 */
using SSJJ.Manager;
using UnityEngine;



namespace SSJJ.Pve
{
    public class ChasingState : BaseState<PveBaseEntity>
    {
        private BaseConditions<PveBaseEntity> chasing2attack = new Chasing2Attack();
        private BaseConditions<PveBaseEntity> any2death = new Any2Death();
        private BaseConditions<PveBaseEntity> any2randommove = new Any2RandomMove();

        public override void Enter(PveBaseEntity entity)
        {
            entity.PlayRunAnimation();
        }

        public override void Execute(PveBaseEntity entity)
        {
            if (any2death.Check(entity))
            {
                entity.stateMachine.ChangeState(new DeathState());
            }
            else
                if (any2randommove.Check(entity))
            {
                entity.stateMachine.ChangeState(new RandomMoveState());
            }
            else
            if (chasing2attack.Check(entity))
            {
                entity.stateMachine.ChangeState(new AttackState());
            }
        }

        public override void Exit(PveBaseEntity entity)
        {
            entity.StopRunAnimation();
        }
    }
}
