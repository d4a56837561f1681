/*
 * Every callback is empty, so an entity stays inert until another state is set.
 */
using SSJJ.Manager;
using UnityEngine;



namespace SSJJ.Pve
{
    public class NullState : BaseState<PveBaseEntity>
    {
        public override void Enter(PveBaseEntity entity)
        {

        }

        public override void Execute(PveBaseEntity entity)
        {

            
        }

        public override void Exit(PveBaseEntity entity)
        {

        }
    }
}
