// Stand-in for the A* Pathfinding Project's Seeker component with its StartEndModifier, and the
// FunnelModifier component: only the settings the game writes. Written from the callers.
using UnityEngine;

namespace Pathfinding
{
    public class Seeker : MonoBehaviour
    {
        public enum PathType
        {
            ABPath,
            RandomPath
        }

        public PathType pathType = PathType.ABPath;

        public StartEndModifier startEndModifier = new StartEndModifier();
    }

    public class StartEndModifier
    {
        public enum Exactness
        {
            Original,
            ClosestOnNode
        }

        public Exactness exactStartPoint = Exactness.ClosestOnNode;
        public Exactness exactEndPoint = Exactness.ClosestOnNode;
        public int mask = -1;
    }

    public class FunnelModifier : MonoBehaviour
    {
    }
}
