// Stand-in for the A* Pathfinding Project's core component AstarPath and its graph data (AstarData):
// a plug-in that no registry serves. Only what the game calls: the active instance, loading a serialized
// navmesh (kept as bytes: no graph is built), and the safe-update callbacks run by
// Pathfinding.GraphUpdateUtilities. Written from the callers.
using System;
using System.Collections.Generic;
using UnityEngine;
using Pathfinding;

public class AstarPath : MonoBehaviour
{
    static AstarPath _active;

    // A scene holds one AstarPath; with no scene, the first look-up makes it.
    public static AstarPath active
    {
        get
        {
            if (_active == null) _active = new GameObject("AstarPath").AddComponent<AstarPath>();
            return _active;
        }
    }

    public AstarData astarData = new AstarData();

    static readonly Queue<Action> safeUpdates = new Queue<Action>();

    void Awake()
    {
        _active = this;
    }

    public static void RegisterSafeUpdate(Action callback)
    {
        if (callback != null) safeUpdates.Enqueue(callback);
    }

    public void FlushThreadSafeCallbacks()
    {
        while (safeUpdates.Count > 0) safeUpdates.Dequeue()();
    }

    // No graph is built from the data, so a graph update changes no node.
    public void UpdateGraphs(GraphUpdateObject guo) { }

    public void FlushGraphUpdates() { }

    public void FloodFill() { }
}

namespace Pathfinding
{
    public class AstarData
    {
        public byte[] data;

        public void DeserializeGraphs(byte[] bytes)
        {
            data = bytes;
        }
    }
}
