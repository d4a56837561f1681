/*
 * Buffers server snapshots on the client and picks the two the render clock falls between, so
 * entity values can be interpolated. AddShapshot puts incoming snapshots in a capped queue sorted
 * by SeqId and records the newest one and when it arrived; HandleFirstSnapshot uses that newest
 * snapshot to start the battle. Each frame SelectSnapshot pops from the queue to move NowSnapshot
 * and NextSnapshot forward against TimeManager's render time and passes them to
 * ClientEntityManager. The getters in the last region blend the two using TimeManager's frame
 * interpolation factor. A separate list keeps up to 200 base snapshots for lookup by sequence
 * number.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SSJJ.Model;
using SSJJ.Data;
using SSJJ.Model.Entity;
using SSJJ.Model.Entity.Client;
using SSJJ.Utility;

namespace SSJJ.Manager
{
    public class SnapshotManager
    {
        /// <summary>
        /// The single instance is built eagerly, but the snapshot lists and the player table are
        /// static, so they are shared through it and emptied only by Reset.
        /// </summary>
        private static SnapshotManager instance = new SnapshotManager();
        private static IList<Snapshot> baseSnapshots = new List<Snapshot>();//服务器端的跳跃数据
        /// <summary>
        /// Queue of snapshots not yet consumed, kept in ascending SeqId order by AddShapshot and
        /// drained from the front by PopSnapshot.
        /// </summary>
        private static IList<Snapshot> snapshots = new List<Snapshot>();
        /// <summary>
        /// Starts at 0, Reset sets it to -1, and after that it holds the SeqId of LatestSnapshot
        /// once AddShapshot records one.
        /// </summary>
        public int LatestSnapshotSeqID = 0;
        public Snapshot LatestSnapshot;
        public Snapshot NowSnapshot;
        public Snapshot NextSnapshot;
        /// <summary>
        /// Raised by AddShapshot when a newer snapshot arrives and lowered by HandleFirstSnapshot
        /// once it has started the game from that snapshot.
        /// </summary>
        public bool NewSnapshot;
        public const int MAX_SNAPSHOT_SIZE = 32;
        public const int MAX_BASE_SNAPSHOT_SIZE = 200;
        /// <summary>
        /// Local arrival time of LatestSnapshot; DateTime.MinValue after Reset means nothing has
        /// been received yet.
        /// </summary>
        DateTime receiveSnapshotTime;
        public static Dictionary<int, PlayerEntity> firstSnapPlayerList = new Dictionary<int, PlayerEntity>();//第一个快照里面的玩家列表 

        public string[] InitPlayerList = new string[] { };
        public string[] InitWeaponList = new string[] { };
        public string[] InitAccessoryList = new string[] { };

        public string[] AddNewPlayerList = new string[] { };
        public string[] AddNewWeaponList = new string[] { };

        public List<string> TotalNewPlayerList = new List<string>(); //所有队友的武器和配件   用来添加监听
        public List<string> TotalNewWeaponList = new List<string>();
        public List<string> TotalNewAccessoryList = new List<string>();

        public static SnapshotManager Instance
        {
            get
            {
                return instance;
            }
        }
        public int BaseSnapshotCount
        {
            get
            {
                return baseSnapshots.Count;
            }
        }

        public int SnapshotCount
        {
            get
            {
                return snapshots.Count;
            }
        }

        /// <summary>
        /// Milliseconds since the newest snapshot arrived, or 0 if none has arrived since Reset.
        /// </summary>
        public int ReceiveSnapshotLatency
        {
            get
            {
                if (receiveSnapshotTime == DateTime.MinValue)
                    return 0;
                else
                    return (int)(DateTime.Now - receiveSnapshotTime).TotalMilliseconds;
            }
        }

        /// <summary>
        /// Estimates the current server clock by adding the local time elapsed since arrival to the
        /// newest snapshot's ServerTime, e.g. 10000 received 150 ms ago gives 10150; returns 0
        /// before any snapshot.
        /// </summary>
        public int ServerTime
        {
            get
            {
                if(LatestSnapshot == null)
                    return 0;

                var ts = DateTime.Now - receiveSnapshotTime;

                return LatestSnapshot.ServerTime + (int)ts.TotalMilliseconds;
            }
        }

        private SnapshotManager()
        {
        }
        /// <summary>
        /// 场景切换时重置
        /// </summary>
        public void Reset()
        {
            baseSnapshots.Clear();
            snapshots.Clear();
            firstSnapPlayerList.Clear();
            LatestSnapshot = null;
            LatestSnapshotSeqID = -1;
            receiveSnapshotTime = DateTime.MinValue;
            NowSnapshot = null;
            NextSnapshot = null;
            NewSnapshot = false;
            TotalNewAccessoryList.Clear();
            TotalNewPlayerList.Clear();
            TotalNewWeaponList.Clear();

        }

        /// <summary>
        /// While the game is waiting for a snapshot, returns false until one has arrived. It then
        /// starts the game at that snapshot's server time, copies its render entity into the local
        /// player entity (creating the entity if needed), clones its bag list and returns true. In
        /// any other state it returns true at once.
        /// </summary>
        public bool HandleFirstSnapshot()
        {
            if (BattleGameManager.Instance.State == BattleGameState.WaitingSnapshot)
            {
                if (NewSnapshot)
                {
                    BattleGameManager.Instance.StartGame(LatestSnapshot.ServerTime);
                    if (MyPlayerManager.Instance.MyEntity == null)
                        MyPlayerManager.Instance.MyEntity = new PlayerEntity();
                    if (LatestSnapshot.RenderEntity != null)
                        MyPlayerManager.Instance.MyEntity.Copy(LatestSnapshot.RenderEntity);
                    if (LatestSnapshot.BagList != null)
                        MyPlayerManager.Instance.MyBagList = LatestSnapshot.BagList.CreateClone();
                    // Clearing the flag means that if the state is still waiting on a later call,
                    // that call waits for yet another snapshot.
                    NewSnapshot = false;
                    return true;
                }
                else
                    return false;
            }
            return true;
        }

        // 查找当前应该执行的快照
        public void SelectSnapshot()
        {
            // 初始化当前快照和下一个快照
            if (NowSnapshot == null)
            {
                // On first use after Reset, takes the oldest queued snapshot as current, aligns
                // TimeManager's server time to it and applies its entity list; with an empty queue
                // nothing happens until a later call.
                NowSnapshot = Instance.PopSnapshot();
                if (NowSnapshot == null)
                    return;
                else
                {
                    TimeManager.Instance.SetServerTime(NowSnapshot.ServerTime);
                    ClientEntityManager.Instance.ProcessEntityList(NowSnapshot);
                }
            }


            // Each pass either fills NextSnapshot or moves forward one step, so several late
            // snapshots can be consumed in one call until render time falls below
            // NextSnapshot.ServerTime.
            while (true)
            {
                if (NextSnapshot == null)
                {
                    NextSnapshot = Instance.PopSnapshot();
                    // When the next snapshot names an observed entity, the pair is chosen again
                    // around that player's RenderTime instead of the queue head. Queued snapshots
                    // are then popped up to and including the new NextSnapshot, compared by
                    // reference, so the queue resumes after it.
                    if (NextSnapshot != null && NextSnapshot.Observer != 0)
                    {
                        var playerState = ClientEntityManager.Instance.getClientEntityFormId(NextSnapshot.Observer, NextSnapshot);
                        if (playerState !=null  )
                        {
                            var PES = playerState.currentState as PlayerEntity;
                            var rendertimesnap = getRendertimeSnapshot(PES.RenderTime);
                            if (rendertimesnap != null)
                            {
                                NowSnapshot = rendertimesnap[0];
                                NextSnapshot = rendertimesnap[1];
                                while (snapshots.Count > 0 && PopSnapshot() != NextSnapshot) { }
                            }
                        }

                    }
                    if (NextSnapshot == null)
                        return; // 没有更新的快照
                    // Next states are pushed to the client entities once, at the moment
                    // NextSnapshot is chosen.
                    SetNextSnap();

                }

                // 当前快照已经无效，取下一个，如果有效，则断出
                if (TimeManager.Instance.RenderTime >= NowSnapshot.ServerTime &&
                    TimeManager.Instance.RenderTime < NextSnapshot.ServerTime)
                    break;
                // Example: with Now at 100, Next at 150 and render time 160, the range check above
                // fails, so Next becomes Now here and the loop pops a new Next; with render time
                // 120 the range check breaks instead.
                if (TimeManager.Instance.RenderTime >= NextSnapshot.ServerTime)
                {
                    NowSnapshot = NextSnapshot;
                    NextSnapshot = null;
                    ClientEntityManager.Instance.ProcessEntityList(NowSnapshot);
                }
                else
                    break;
            }
        }
        /// <summary>
        /// Points each client entity's nextState at its state in NextSnapshot; IDs whose slot in
        /// the client entity list is null are skipped.
        /// </summary>
        void SetNextSnap()
        {
            foreach (int entityID in NextSnapshot.Entities.Keys)
            {
                if (ClientEntityManager.Instance._clientEntityList[entityID] == null)
                {
                    continue;
                }
                var clientEntity = ClientEntityManager.Instance._clientEntityList[entityID] as ClientEntity;
                clientEntity.nextState = NextSnapshot.Entities[entityID] as Entity;
            }
        }

        /// <summary>
        /// Scans adjacent queued pairs in SeqId order and returns the first whose ServerTime range
        /// [first, second) holds renderTime, e.g. times 100, 150, 200 with 160 give the 150 and 200
        /// snapshots; returns null with fewer than two snapshots or no match.
        /// </summary>
        Snapshot[] getRendertimeSnapshot(int renderTime)
        {
            Snapshot snapshot1, snapshot2;
            for (int i = 0; i < SnapshotCount - 1; i++)
            {
                snapshot1 = snapshots[i];
                snapshot2 = snapshots[i + 1];

                if (snapshot2 != null)
                {
                    if (renderTime >= snapshot1.ServerTime && renderTime < snapshot2.ServerTime)
                    {
                        return new Snapshot[2] { snapshot1, snapshot2 };
                    }
                }
            }
            return null;
        }


        // 从未处理的快照队列中拿出第一个
        public Snapshot PopSnapshot()
        {
            // Returns null on an empty queue, which SelectSnapshot treats as no snapshot
            // available.
            Snapshot snapshot = null;
            if (snapshots.Count > 0)
            {
                snapshot = snapshots[0];
                snapshots.RemoveAt(0);
            }

            return snapshot;
        }


        /// <summary>
        /// 获取指定序号的快照
        /// </summary>
        /// <param name="seqID"></param>
        /// <returns></returns>
        public Snapshot GetSnapshot(int seqID)
        {
            // Searches only the pending queue, so a snapshot that has already been popped is not
            // found.
            foreach (var s in snapshots)
            {
                if (s.SeqId == seqID)
                    return s;
            }
            return null;
        }

        /// <summary>
        /// 获取指定跳跃快照
        /// </summary>
        /// <param name="seqID"></param>
        /// <returns></returns>
        public Snapshot GetBaseSnapshot(int seqID)
        {
            for (int i = 0; i < baseSnapshots.Count; i++)
            {
                var s = baseSnapshots[i];
                if (s.SeqId == seqID)
                    return s;
            }
            return null;
        }

        /// <summary>
        /// 将快照列表添加到走跳表中 
        /// </summary>
        /// <param name="snapshot"></param>
        public void AddBaseSnapshot(Snapshot snapshot)
        {
            // Once the list exceeds 200 entries, the oldest by insertion order is returned to its
            // pool and dropped.
            baseSnapshots.Add(snapshot);
            if (baseSnapshots.Count > MAX_BASE_SNAPSHOT_SIZE)
            {
                baseSnapshots[0].ReturnToPool();
                baseSnapshots.RemoveAt(0);
            }
        }


        // 把一条快照信息添加到快照队列
        public void AddShapshot(Snapshot snapshot)
        {
            // Finds the first queued snapshot with a larger SeqId so the queue stays sorted when
            // packets arrive out of order; a snapshot with an equal SeqId goes after the existing
            // ones.
            int insertIndex = -1;
            for (int i = 0; i < snapshots.Count; i++)
            {
                var s = snapshots[i];
                if (s.SeqId > snapshot.SeqId)
                {
                    insertIndex = i;
                    break;
                }
            }
            if (insertIndex == -1)
                snapshots.Add(snapshot);
            else snapshots.Insert(insertIndex, snapshot);

            // Above 32 entries the lowest SeqId is dropped, which is the snapshot just inserted if
            // it is older than all the others.
            if (snapshots.Count > MAX_SNAPSHOT_SIZE)
            {
                snapshots.RemoveAt(0);
            }

            // Only a strictly newer SeqId updates the latest snapshot, the arrival time and
            // NewSnapshot; late or repeated snapshots are still queued.
            if (LatestSnapshot == null || LatestSnapshot.SeqId < snapshot.SeqId)
            {
                LatestSnapshotSeqID = snapshot.SeqId;
                LatestSnapshot = snapshot;
                receiveSnapshotTime = DateTime.Now;
                NewSnapshot = true;
            }
        }



        #region 以下提供插值处理后的一些实体属性值{


        /// <summary>
        /// Blends an entity's position between NowSnapshot and NextSnapshot by TimeManager's
        /// FrameInterpolation. Returns the zero vector if the current snapshot lacks the entity,
        /// and the current value unblended if the next one lacks it.
        /// </summary>
        public Vector3 GetEntityPosition(int entityID)
        {
            var now = NowSnapshot != null ? NowSnapshot.GetEntity(entityID) : null;
            var next = NextSnapshot != null ? NextSnapshot.GetEntity(entityID) : null;

            if (now == null)
                return Vector3.zero;
            else if (next == null)
                return new Vector3(now.X, now.Y, now.Z);

            float x = InterpolateUtility.LinearInterpolate(now.X, next.X, TimeManager.Instance.FrameInterpolation);
            float y = InterpolateUtility.LinearInterpolate(now.Y, next.Y, TimeManager.Instance.FrameInterpolation);
            float z = InterpolateUtility.LinearInterpolate(now.Z, next.Z, TimeManager.Instance.FrameInterpolation);
            return new Vector3(x, y, z);
        }

        /// <summary>
        /// Same blend as GetEntityPosition but converted through TransformUtility; entities with
        /// EType 2 always use the current snapshot's position unblended.
        /// </summary>
        public Vector3 GetEntityPositionUnity(int entityID)
        {
            var now = NowSnapshot != null ? NowSnapshot.GetEntity(entityID) : null;
            var next = NextSnapshot != null ? NextSnapshot.GetEntity(entityID) : null;

            if (now == null)
                return Vector3.zero;
            else if (next == null || now.EType == 2)
                return TransformUtility.SSJJVector3ToUnityVector3(now.X, now.Y, now.Z);


            float x = InterpolateUtility.LinearInterpolate(now.X, next.X, TimeManager.Instance.FrameInterpolation);
            float y = InterpolateUtility.LinearInterpolate(now.Y, next.Y, TimeManager.Instance.FrameInterpolation);
            float z = InterpolateUtility.LinearInterpolate(now.Z, next.Z, TimeManager.Instance.FrameInterpolation);

            return TransformUtility.SSJJVector3ToUnityVector3(x, y, z);
        }

        /// <summary>
        /// The angle getters below share the same fallbacks: 0 when the entity is missing from the
        /// current snapshot or has another type, the current value when it is absent from the next,
        /// otherwise the angle interpolation helper with the frame factor.
        /// </summary>
        public double GetPlayerEntityYaw(int entityID)
        {
            var now = NowSnapshot != null ? NowSnapshot.GetEntity(entityID) as PlayerEntity : null;
            var next = NextSnapshot != null ? NextSnapshot.GetEntity(entityID) as PlayerEntity : null;

            if (now == null)
                return 0;
            else if (next == null)
                return now.ViewYaw;
            else
                return InterpolateUtility.LinearInterpolateAngel(now.ViewYaw, next.ViewYaw, TimeManager.Instance.FrameInterpolation);
        }

        /// <summary>
        /// Works only for SceneWeaponEntity entries; any other entity type gives 0.
        /// </summary>
        public float GetWeaponEntityYaw(int entityID)
        {

            var now = NowSnapshot != null ? NowSnapshot.GetEntity(entityID) as SceneWeaponEntity : null;
            var next = NextSnapshot != null ? NextSnapshot.GetEntity(entityID) as SceneWeaponEntity : null;


            if (now == null)
                return 0;
            else if (next == null)
                return now.yaw;
            else
                return InterpolateUtility.LinearInterpolateAngel(now.yaw, next.yaw, TimeManager.Instance.FrameInterpolation);
        }

        /// <summary>
        /// Pitch is cast to float before blending, so this getter returns float while the punch
        /// getters return double.
        /// </summary>
        public float GetPlayerEntityPitch(int entityID)
        {
            var now = NowSnapshot != null ? NowSnapshot.GetEntity(entityID) as PlayerEntity : null;
            var next = NextSnapshot != null ? NextSnapshot.GetEntity(entityID) as PlayerEntity : null;

            if (now == null)
                return 0;
            else if (next == null)
                return (float)now.ViewPitch;
            else
                return InterpolateUtility.LinearInterpolateAngel((float)now.ViewPitch, (float)next.ViewPitch, TimeManager.Instance.FrameInterpolation);
        }

        public double GetPlayerEntityPunchYaw(int entityID)
        {
            var now = NowSnapshot != null ? NowSnapshot.GetEntity(entityID) as PlayerEntity : null;
            var next = NextSnapshot != null ? NextSnapshot.GetEntity(entityID) as PlayerEntity : null;

            if (now == null)
                return 0;
            else if (next == null)
                return now.PunchYaw;
            else
                return InterpolateUtility.LinearInterpolateAngel(now.PunchYaw, next.PunchYaw, TimeManager.Instance.FrameInterpolation);
        }

        public double GetPlayerEntityPunchPitch(int entityID)
        {
            var now = NowSnapshot != null ? NowSnapshot.GetEntity(entityID) as PlayerEntity : null;
            var next = NextSnapshot != null ? NextSnapshot.GetEntity(entityID) as PlayerEntity : null;

            if (now == null)
                return 0;
            else if (next == null)
                return now.PunchPitch;
            else
                return InterpolateUtility.LinearInterpolateAngel(now.PunchPitch, next.PunchPitch, TimeManager.Instance.FrameInterpolation);
        }
        #endregion
    }
}
