/*
 * A pooled snapshot of the world at one server sequence. It keeps entities in a Hashtable and in a
 * Dictionary, both keyed by entity id, plus deleted ids and the bag list. Self and Observer are
 * entity ids: SelfEntity and ObserverEntity read the Hashtable, while GetEntity reads the
 * Dictionary, so code filling a snapshot must populate both. ReturnToPool clears the snapshot and
 * hands it back to the shared static Pool for reuse.
 */
using System.Collections.Generic;
using SSJJ.Manager;
using SSJJ.Model;
using SSJJ.Model.Entity;
using UnityEngine;
using System.Collections;
using SSJJ.Utility;
using SSJJ;

namespace SSJJ.Model
{
    public class Snapshot
    {
        public int SeqId = 0;
        public int ServerTime = 0;
        public Hashtable Entities = new Hashtable();
        /// <summary>
        /// Lookup twin of Entities used by GetEntity; it must hold the same entities.
        /// </summary>
        public Dictionary<int, Entity.Entity> EntitiesDic = new Dictionary<int, Entity.Entity>();
        public static SnapshotObjectPool Pool =  new SnapshotObjectPool();
        /// <summary>
        /// When false, ReturnToPool does nothing, so snapshots are left to the garbage collector.
        /// </summary>
        public static bool usePoolObject = true;

        public int Self = 0;
        public int Observer = 0;
        public int LastCmd = 0;

        public List<int> DeletedEntityIds = new List<int>();
        public PlayerBagList BagList;

        public bool IsObserver
        {
            // An Observer value of 0 means the snapshot is the player's own view rather than a
            // spectator's.
            get { return Observer != 0; }
        }

        public PlayerEntity SelfEntity
        {
            get
            {
                // Returns null if Self is missing or the entity is not a PlayerEntity.
                return Entities[Self] as PlayerEntity;
            }
        }

        public PlayerEntity ObserverEntity
        {
            get { return Observer != 0 ? (Entities[Observer] as PlayerEntity) : null; }
        }

        public PlayerEntity RenderEntity
        {
            // The entity the camera should follow: the watched player when spectating, otherwise
            // the local player.
            get { return Observer == 0 ? SelfEntity : ObserverEntity; }
        }

        public Entity.Entity GetEntity(int entityID)
        {
            if (EntitiesDic.TryGetValue(entityID, out Entity.Entity rtn))
                return EntitiesDic[entityID];
            return null;
        }

        public void ReturnToPool()
        {
            if (usePoolObject)
            {
                // Player entities are reset before the tables are cleared, so the next user of the
                // pooled snapshot does not see their old state.
                foreach (var item in Entities.Values)
                {
                    if (item is PlayerEntity)
                    {
                        PlayerEntity playerEntity = item as PlayerEntity;
                        if (playerEntity != null)
                        {
                            playerEntity.Reset();
                        }
                    }
                }

                if (BagList != null)
                    BagList.Rest();
                BagList = null;
                Entities.Clear();
                EntitiesDic.Clear();
                DeletedEntityIds.Clear();
                ServerTime = 0;
                Self = 0;
                Observer = 0;
                LastCmd = 0;
                // Handing back comes last, so the pool only ever receives a cleared snapshot.
                Pool.Return(this);
            }
        }
    }
}
