/*
 * Two reuse pools, for PlayerEntity and Snapshot, each hand out the oldest returned object, or a
 * new one when empty. A parallel id list mirrors the pool list entry for entry, so removing index
 * 0 from both keeps them aligned. Return uses that list to ignore an object whose id is already
 * pooled. Only the PlayerEntity pool takes a lock, in New and Return.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SSJJ.Model.Entity;
using SSJJ.Model;

namespace SSJJ.Utility
{
    public class PlayerEntityObjectPool
    {

        IList<PlayerEntity> pool = new List<PlayerEntity>();
        List<int> poolIndex = new List<int>();

        private object lockObject = new object();
        public int Count { get { return pool.Count; } }

        public PlayerEntity New()
        {
            lock (lockObject)
            {
                if (pool.Count > 0)
                {
                    // First in, first out: the object returned earliest goes out first.
                    var o = pool[0];
                    pool.RemoveAt(0);
                    poolIndex.RemoveAt(0);
                    return o;
                }
                else
                {
                    return new PlayerEntity();
                }
            }
        }

        public void Return(PlayerEntity t)
        {
            lock (lockObject)
            {
                // Keyed by ID: if two objects with ID 5 are returned, only the first is kept; the
                // pool does not reset an object's state.
                if (!poolIndex.Contains(t.ID))
                {
                    pool.Add(t);
                    poolIndex.Add(t.ID);
                }
            }

        }

        public void CleanPool()
        {
            pool.Clear();
            poolIndex.Clear();
        }
    }

    public class SnapshotObjectPool
    {
        IList<Snapshot> pool = new List<Snapshot>();
        List<int> poolIndex = new List<int>();

        public int Count { get { return pool.Count; } }

        public Snapshot New()
        {
            if (pool.Count > 0)
            {
                var o = pool[0];
                pool.RemoveAt(0);
                poolIndex.RemoveAt(0);
                return o;
            }
            else
            {
                return new Snapshot();
            }
        }

        public void Return(Snapshot t)
        {
            // Same duplicate rule, keyed by SeqId.
            if (!poolIndex.Contains(t.SeqId))
            {
                poolIndex.Add(t.SeqId);
                pool.Add(t);
            }
        }

        public void CleanPool()
        {
            pool.Clear();
            poolIndex.Clear();
        }
    }
}
