/*
 * Drives an enemy that follows an iTween patrol: each frame it looks up the object named
 * "MyPlayer" and the Animator on its first child until both exist. When the player comes within
 * AttackTriggerDistance and is in front of it, it pauses the patrol, turns toward the player and
 * starts the StartAttack coroutine. When the player leaves that zone, it resumes the patrol, sets
 * walking back on and stops the coroutine. hasStopPatrol makes each of these transitions run once
 * per entry or exit, not on every frame.
 */
using UnityEngine;
using System.Collections;
using SSJJ.Utility;

namespace SSJJ.AI
{
    public class PatrolAttackBehaviour : MonoBehaviour
    {
        public float AttackTriggerDistance = 200;
        public Transform player;
        private float distance;
        public Animator animator;

        void Start()
        {
            // The lookup is by object name, so a player that spawns later is picked up by the
            // retry in Update.
            if (GameObject.Find("MyPlayer") != null)
                player = GameObject.Find("MyPlayer").transform;
            animator = transform.GetChild(0).GetComponent<Animator>();
        }

        /// <summary>
        /// True while the patrol is paused for an attack; it keeps the pause and the resume from
        /// repeating on every frame.
        /// </summary>
        private bool hasStopPatrol = false;

        void Update()
        {
            if (player == null)
            {
                if (GameObject.Find("MyPlayer") != null)
                    player = GameObject.Find("MyPlayer").transform;
            }

            if (animator == null && transform.childCount >= 1)
                animator = transform.GetChild(0).GetComponent<Animator>();

            if (player != null && animator != null)
            {
                distance = Vector3.Distance(player.position, transform.position);
                // A positive dot product means the player is in the half-space in front of this
                // object, at an angle under 90 degrees from forward. A player behind it never
                // triggers an attack, however close.
                bool face2Front = Vector3.Dot(transform.forward, (player.position - transform.position)) > 0;
                if (distance < AttackTriggerDistance && face2Front)
                {
                    if (!hasStopPatrol)
                    {
                        hasStopPatrol = true;
                        // Pausing iTween on this object freezes the patrol movement, so the LookTo
                        // below is the only tween that moves it.
                        iTween.Pause(gameObject);
                        // Aims 85 units above the player's position.
                        iTween.LookTo(gameObject, player.position + new Vector3(0, 85, 0), 0.5f);
                        // The 0.5 s delay matches the LookTo duration above, so the attack starts
                        // once the turn is done.
                        StartCoroutine(StartAttack(this.animator, 0.5f, 0.8f));
                    }
                }
                else
                {
                    if (hasStopPatrol)
                    {
                        hasStopPatrol = false;
                        iTween.Resume(gameObject);
                        animator.SetBool("IS_LEGS_WALK", true);
                        // This also ends the attack loop, which otherwise keeps running while the
                        // object is active.
                        StopAllCoroutines();
                    }
                }
            }
        }

        private IEnumerator StartAttack(Animator animator, float delay, float interval)
        {
            yield return new WaitForSeconds(delay);
            if (animator != null)
            {
                // The parent is this object when the animator came from GetChild(0), so this turns
                // the whole enemy again, toward the player's current position.
                iTween.LookTo(animator.transform.parent.gameObject, player.position, 0.3f);
                animator.SetBool("IS_LEGS_WALK", false);
                animator.SetBool("IS_TORSO_GRENADE", true);
                animator.SetTrigger("TRIGGER_TORSO_STAND_ATTACK");
            }
            // Retriggers the stand attack every interval seconds until the enemy is deactivated or
            // the coroutine is stopped by Update.
            while (animator != null && animator.transform.parent.gameObject.activeSelf)
            {
                yield return new WaitForSeconds(interval);
                if (animator != null)
                    animator.SetTrigger("TRIGGER_TORSO_STAND_ATTACK");
            }
        }
    }
}
