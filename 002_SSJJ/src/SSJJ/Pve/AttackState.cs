/*
 * Enter stops path movement and starts ContinueAttack as a coroutine on the entity. Each frame,
 * Execute checks for a way out of the state and otherwise turns the entity toward the player. Exit
 * restores movement, clears continueAttack and stops the attack animation. The flag is the only
 * state shared between Exit and the running coroutine. Each attack cycle deals ATK to the player
 * only when the player is within atkRange and roughly in front of the entity.
 */
using Pathfinding;
using SSJJ.Manager;
using SSJJ.Model.Entity;
using System.Collections;
using UnityEngine;



namespace SSJJ.Pve
{
    public class AttackState : BaseState<PveBaseEntity>
    {
        public float attackRotateSpeed = 15f;

       private BaseConditions<PveBaseEntity> any2randommove = new Any2RandomMove();
        private BaseConditions<PveBaseEntity> attack2chasing = new Attack2Chasing();
        private BaseConditions<PveBaseEntity> any2death = new Any2Death();
        /// <summary>
        /// Each transition builds a new AttackState, so every attack has its own flag; clearing it
        /// ends that attack's coroutine loop.
        /// </summary>
        private bool continueAttack = false;

        

        public override void Enter(PveBaseEntity entity)
        {
            // The entity holds still while attacking.
            entity.aiPath.canMove = false;
            continueAttack = true;
            entity.StartCoroutine(ContinueAttack(entity));
        }

        public override void Execute(PveBaseEntity entity)
        {
            // Priority order is death, then random movement, then chasing; the entity turns only
            // when none of these applies.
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
            if (attack2chasing.Check(entity))
            {
                entity.stateMachine.ChangeState(new ChasingState());
            }
            else
            {
                // 转向目标
                Vector3 targetPos = PveCharacterController.instance.transform.position;
                Vector3 currentPos = entity.transform.position;
                RaycastHit hit;
                // A ray cast downward from the player for up to 500 units, hitting only the Map
                // layer, replaces the aim point with the ground below the player. If the ray
                // misses, the player's own position is kept.
                if (Physics.Raycast(targetPos, -PveCharacterController.instance.transform.up, out hit, 500f, 1 << LayerMask.NameToLayer("Map")))
                {
                    targetPos = hit.point;
                }
                // The look direction keeps any height difference. Each frame Slerp covers
                // Time.deltaTime * attackRotateSpeed of the remaining turn, e.g. 0.016 * 15 =
                // 0.24, about a quarter per frame at 60 fps.
                Quaternion targetRot = Quaternion.LookRotation((targetPos - currentPos));
                entity.transform.rotation = Quaternion.Slerp(entity.transform.rotation, targetRot, Time.deltaTime * attackRotateSpeed);
            }
        }

        public override void Exit(PveBaseEntity entity)
        {
            entity.aiPath.canMove = true;
            continueAttack = false;
            entity.StopAttackAnimation();
        }

        /// <summary>
        /// Each pass plays the attack animation and then waits attackInterval seconds. The hit
        /// check runs before the wait for humans and after it for other entities.
        /// </summary>
        public IEnumerator ContinueAttack(PveBaseEntity entity)
        {
            // Because the flag is checked only once per loop, one last interval can still finish
            // after Exit, but a non-human deals no hit once Exit has run.
            while (continueAttack)
            {
                entity.PlayAttackAnimation();
                if (entity.isHuman)
                {
                    Vector3 targetPos = PveCharacterController.instance.transform.position;
                Vector3 currentPos = entity.transform.position;
                RaycastHit hit;
                if (Physics.Raycast(targetPos, -PveCharacterController.instance.transform.up, out hit, 500f, 1 << LayerMask.NameToLayer("Map")))
                {
                    targetPos = hit.point;
                }
                    // The dot product of two unit vectors is the cosine of the angle between them,
                    // so 0.8 allows about 37 degrees either side of forward.
                    float facing = Vector3.Dot((targetPos - currentPos).normalized, entity.transform.forward);
                    bool isFacing = facing > 0.8f;
                    // Distance is measured to the ground point the ray found, not to the player's
                    // own position.
                    if (Vector3.Distance(currentPos, targetPos) < entity.atkRange && isFacing)
                    {
                        PveCharacterController.instance.BeingHit(entity.ATK, entity.transform.position);
                    }
            }

                yield return new WaitForSeconds(entity.attackInterval);
                if (!entity.isHuman && continueAttack)
                {
                    Vector3 targetPos = PveCharacterController.instance.transform.position;
                Vector3 currentPos = entity.transform.position;
                RaycastHit hit;
                if (Physics.Raycast(targetPos, -PveCharacterController.instance.transform.up, out hit, 500f, 1 << LayerMask.NameToLayer("Map")))
                {
                    targetPos = hit.point;
                }
                    float facing = Vector3.Dot((targetPos - currentPos).normalized, entity.transform.forward);
                    bool isFacing = facing > 0.8f;
                    if (Vector3.Distance(currentPos, targetPos) < entity.atkRange && isFacing)
                    {
                        PveCharacterController.instance.BeingHit(entity.ATK, entity.transform.position);
                    }
            }
            }
        }

       



    }
}
