// Stand-in for the A* Pathfinding Project's local avoidance components (RVOController,
// RVOSquareObstacle): the settings the game writes; no avoidance is simulated. Written from the callers.
using UnityEngine;

namespace Pathfinding.RVO
{
    public class RVOController : MonoBehaviour
    {
        public float radius = 5;
        public float height = 1;
        public float maxSpeed = 10;
        public float neighbourDist = 10;
        public float rotationSpeed = 30;
        public int mask = -1;
        public Vector3 center;
    }

    public class RVOSquareObstacle : MonoBehaviour
    {
        public float height = 1;
        public Vector2 size = new Vector2(1, 1);
        public Vector2 center;
    }
}
