// Stand-in for the A* Pathfinding Project's graph types that the Pathfinding folder of 002 names
// (GraphNode, GraphUpdateObject, GraphHitInfo, GraphUpdateThreading, GraphNodeDelegateCancelable,
// Int3, Path, PathUtilities). No graph is ever built; these carry what the callers read and write.
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
    public delegate bool GraphNodeDelegateCancelable(GraphNode node);

    public enum GraphUpdateThreading
    {
        UnityThread,
        SeparateThread,
        SeparateAndUnityInit
    }

    public class GraphNode
    {
        public bool Walkable = true;
    }

    public class GraphUpdateObject
    {
        public bool trackChangedNodes;

        // No graph is built, so an update changes no node and there is nothing to put back.
        public void RevertFromBackup() { }
    }

    public struct GraphHitInfo
    {
    }

    public struct Int3
    {
    }

    public class Path
    {
        public Path next;
    }

    public static class PathUtilities
    {
        // With no graph areas, a path is possible when every node on it can be walked on.
        public static bool IsPathPossible(List<GraphNode> nodes)
        {
            for (int i = 0; i < nodes.Count; i++) if (!nodes[i].Walkable) return false;
            return true;
        }
    }
}
