// Stand-in for the A* Pathfinding Project's RichAI movement component. With no navmesh it walks
// straight at its target at maxSpeed, turns towards it, and reports as the game expects:
// targetMoveAction(moved) every frame it may move, targetReachedAction once within
// endReachedDistance. Written from the callers (SSJJ/Pve).
using System;
using UnityEngine;

namespace Pathfinding
{
    public class RichAI : MonoBehaviour
    {
        public Transform target;
        public bool canMove = true;
        public bool canSearch = true;
        public float maxSpeed = 1;
        public float rotationSpeed = 360;
        public float endReachedDistance = 0.01f;
        public float repathRate = 0.5f;
        public int groundMask = -1;

        public Action targetReachedAction;
        public Action<bool> targetMoveAction;

        // A straight line always leads to the target once there is one.
        public bool canFindTheWayToTarget
        {
            get { return target != null; }
        }

        void Update()
        {
            if (!canMove || target == null) return;
            Vector3 toTarget = target.position - transform.position;
            toTarget.y = 0;
            float distance = toTarget.magnitude;
            if (distance <= endReachedDistance)
            {
                if (targetMoveAction != null) targetMoveAction(false);
                if (targetReachedAction != null) targetReachedAction();
                return;
            }
            float step = Math.Min(maxSpeed * Time.deltaTime, distance - endReachedDistance);
            transform.position = transform.position + toTarget * (step / distance);
            transform.LookAt(new Vector3(target.position.x, transform.position.y, target.position.z));
            if (targetMoveAction != null) targetMoveAction(step > 0);
        }
    }
}
