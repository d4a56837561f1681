/*
 * Casts the entity to PveFlyEntity. Each frame it checks in order: a dead player makes the entity
 * flee, and a dead entity is removed and moved to NullState. An entity near the player
 * self-destructs, and any other entity runs its own flight update. Exit deactivates the object.
 */
using SSJJ.Manager;
using UnityEngine;



namespace SSJJ.Pve
{
    public class FlyAttackState : BaseState<PveBaseEntity>
    {
        public override void Enter(PveBaseEntity entity)
        {
            PveFlyEntity flyEntity = entity as PveFlyEntity;
            flyEntity.flyAttackStart();

        }

        public override void Execute(PveBaseEntity entity)
        {
            PveFlyEntity flyEntity = entity as PveFlyEntity;
            if (PveCharacterController.instance.isDead)
            {
                flyEntity.fleeAway();
                return;
            }
            if(flyEntity.isDead)
            {
                PveManager.KillPveEntity(entity);
                entity.stateMachine.ChangeState(new NullState());
                return;
            }
            // The check measures to a point 150 units above the player. For a player at (0,0,0),
            // an entity at (0,250,0) is 100 away and explodes.
            if (Vector3.Distance(entity.transform.position, PveCharacterController.instance.transform.position + new Vector3(0, 150f, 0)) < 150f)
            {
                flyEntity.selfExplosion();
            }
            else
            {
                flyEntity.flyAttackUpdate();
            }
        }

        public override void Exit(PveBaseEntity entity)
        {
            entity.gameObject.SetActive(false);
        }
    }
}
