// Stand-in for the A* Pathfinding Project's Pathfinding.Util helpers that the Pathfinding folder of 002
// calls: ListPool (pooled lists) and Guid (the id of UnityReferenceHelper).
using System.Collections.Generic;

namespace Pathfinding.Util
{
    public static class ListPool<T>
    {
        static readonly Stack<List<T>> pool = new Stack<List<T>>();

        public static List<T> Claim()
        {
            lock (pool) return pool.Count > 0 ? pool.Pop() : new List<T>();
        }

        public static void Release(List<T> list)
        {
            list.Clear();
            lock (pool) pool.Push(list);
        }
    }

    public struct Guid
    {
        readonly System.Guid value;

        Guid(System.Guid value) { this.value = value; }

        public static Guid NewGuid() { return new Guid(System.Guid.NewGuid()); }

        public override string ToString() { return value.ToString("N"); }
    }
}
