/*
 * Keeps a cache of client wrappers keyed by entity id and updates it from each server snapshot,
 * triggering footstep and C4 sounds relative to the followed player. ProcessEntityList drops ids
 * missing from the snapshot, creates wrappers for new ones, and assigns each wrapper a state and
 * an eType. Update then refreshes interpolated positions and rebuilds the reusable clip-move list
 * from the cache. The local player's wrapper lives in _selfClientEntity and is kept out of the
 * cache while observing another player, so lookups for the local id go through that field.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SSJJ.Model.Entity;
using SSJJ.Model.Weapon;
using SSJJ.Model;
using SSJJ.Model.Entity.Client;
using BSPLib.Trace;
using SSJJ.WizzardEngineLibraryCommon;
using BSPLib.Math;
using SSJJ.Utility;
using SSJJ.Control;
using SSJJ.Sound;
using Loader;
using UnityEngine;

namespace SSJJ.Manager
{
    public class ClientEntityManager
    {
        private static ClientEntityManager instance = new ClientEntityManager();

        public static ClientEntityManager Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// isObserver and observerMode together select the observer view: IsFirstObserverMode
        /// reports mode 1, IsThirdObserverMode reports mode 2, and changeObserverMode flips between
        /// them.
        /// </summary>
        public bool isObserver = false;
        public int observerMode = 1; //模式
        /// <summary>
        /// Keys are entity ids stored as int and values are ClientEntity wrappers; reading a
        /// missing key gives null, which the code uses to detect absent entries.
        /// </summary>
        public Hashtable _clientEntityList = new Hashtable();
        /// <summary>
        /// Rebuilt in place on each Update by UpdateClipMoveEntityList, which reuses existing
        /// entries before borrowing new ones from the pool.
        /// </summary>
        public IList<ClipMoveEntity> _clipMoveEntityList = new List<ClipMoveEntity>();
        public IList<ClipMoveEntity> _notEnemyEntityList = new List<ClipMoveEntity>();
        /// <summary>
        /// Distance limit for footstep sounds, compared against the length of the offset between
        /// the followed player and the sounding entity.
        /// </summary>
        private const int footstepsDis = 3000;
        private bool startChangeObserverMode;

        /// <summary>
        /// 清除状态
        /// </summary>
        public void Reset()
        {
            // Returns to a non-observer state with no cached wrappers and no local wrapper;
            // observerMode keeps its current value.
            _clientEntityList.Clear();
            _clipMoveEntityList.Clear();
            isObserver = false;
            _selfClientEntity = null;
        }

        #region 处理快照实体数据
        /// <summary>
        /// Runs in three passes: it removes wrappers for ids no longer in the snapshot, picks the
        /// entity whose position drives footstep and C4 audio, then creates or refreshes a wrapper
        /// for each player, player part or scene weapon entity in the snapshot.
        /// </summary>
        public void ProcessEntityList(Snapshot snapshot)
        {
            // Removed ids are gathered first and deleted afterwards, because removing keys from a
            // Hashtable while enumerating it throws.
            IList<int> deleteList = new List<int>();
            //遍历快照之前的所有实体列表，找出刚刚被删除的实体ID
            foreach (int gid in _clientEntityList.Keys)
            {
                if (snapshot.Entities[gid] == null)
                {
                    deleteList.Add(gid);
                    ClientEntity clientEntity = _clientEntityList[gid] as ClientEntity;
                    // The engine is told to clear the entity's scene object using the wrapper's
                    // moveEntity before the wrapper is dropped from the cache.
                    EngineProxy.engine.updateDynamicEntity((int)EngineConstants.SceneEntityTypeConstants.CLEAR, gid, clientEntity.moveEntity);
                }
            }
            //从缓存列表中删除刚刚被删除的实体
            foreach (int gid in deleteList)
            {
                _clientEntityList.Remove(gid);
            }

            ClientEntity clientEntityWrapper = null;
            SSJJ.Model.Entity.Entity entity = null;
            SSJJ.Model.Entity.Entity followEntity = null;
            // When the snapshot names an observer target, sounds are placed relative to that
            // entity; otherwise they are placed relative to the local player.
            if (snapshot.Observer != 0)
            {
                followEntity = snapshot.Entities[snapshot.Observer] as SSJJ.Model.Entity.Entity;
            }
            else
            {
                followEntity = snapshot.Entities[snapshot.Self] as SSJJ.Model.Entity.Entity;
            }
            foreach (int gid in snapshot.Entities.Keys)
            {
                entity = snapshot.Entities[gid] as SSJJ.Model.Entity.Entity;
                if (entity.EType == EntityType.PLAYER_ENTITY)
                {
                    transitionFootsteps(followEntity, entity);
                    if (_clientEntityList[gid] == null)
                    {
                        // The local wrapper is always created into _selfClientEntity; while
                        // observing it is not cached, so this branch runs again on every snapshot
                        // and builds a fresh wrapper each time.
                        if (snapshot.Self == gid)
                        {
                            _selfClientEntity = ClientEntityFactory.createClientEntity(entity.EType) as ClientPlayerEntity;
                            //如果切换到观察者模式，先不把自身实体信息加入缓存队列，自己就不会被加载到场景中
                            if (isObserver && snapshot.Observer != 0)
                            {
                                //不做任何事，等切换到正常模式，再把自身实体信息加入到缓存队列中
                            }
                            else
                            {
                                _clientEntityList[gid] = _selfClientEntity;
                            }
                        }
                        else
                        {
                            _clientEntityList[gid] = ClientEntityFactory.createClientEntity(entity.EType);
                        }
                    }
                    else
                    {
                        // If the local wrapper was already cached when observing started, it is
                        // removed here so it is no longer part of the cache.
                        if (snapshot.Self == gid)
                        {
                            if (isObserver && snapshot.Observer != 0)
                            {
                                if (_clientEntityList[gid] != null)
                                {
                                    _clientEntityList.Remove(gid);
                                }
                            }
                        }
                    }
                    //如果实体号等于自己的实体编号，那么自身实体信息在玩家实体集合里面取
                    //比方说：切换成观察者模式，但我们自身的实体信息并没有加入到缓存队列中，若果还按照常规去实体集合中取出自身实体的数据，程序肯定会报错
                    //所以我们需要特殊处理自身的实体
                    if (snapshot.Self == gid)
                    {
                        clientEntityWrapper = _selfClientEntity;
                    }
                    else
                    {
                        clientEntityWrapper = _clientEntityList[gid] as ClientEntity;
                    }
                    // Each player's wrapper takes the snapshot entity as its current state, and
                    // that state is stamped with the snapshot's server time.
                    clientEntityWrapper.currentState = entity;
                    (entity as PlayerEntity).CurrentServerTime = snapshot.ServerTime;
                    // eType rules: while there is an observer target, only the observed entity
                    // gets 1, or 0 when the local observer is in mode 2; without a target, the
                    // local player gets 1 while alive and 0 when dead, and every other player gets
                    // 0.
                    if (snapshot.Observer != 0)
                    {
                        int eType = 0;
                        if (clientEntityWrapper.currentState.ID == snapshot.Observer)
                        {
                            if (isObserver && observerMode == 2)
                            {
                                eType = 0;
                            }
                            else
                            {
                                eType = 1;
                            }
                        }
                        clientEntityWrapper.eType = eType;
                    }
                    else
                    {
                        if (clientEntityWrapper.currentState.ID == snapshot.Self)
                        {
                            PlayerEntity player = clientEntityWrapper.currentState as PlayerEntity;
                            if (player.IsDead)
                            {
                                clientEntityWrapper.eType = 0;
                            }
                            else
                            {
                                clientEntityWrapper.eType = 1;
                            }
                        }
                        else
                        {
                            clientEntityWrapper.eType = 0;
                        }
                    }
                }
                else if (entity.EType == EntityType.PLAYERPART_ENTITY)
                {
                    PlayerPartEntity part = entity as PlayerPartEntity;
                    transitionFootsteps(followEntity, entity);
                    if (_clientEntityList[gid] == null)
                    {
                        _clientEntityList[gid] = ClientEntityFactory.createClientEntity(entity.EType);
                    }
                    clientEntityWrapper = _clientEntityList[gid] as ClientEntity;
                    clientEntityWrapper.currentState = entity;
                    // Player parts always get eType 2, and scene weapons below always get eType 3.
                    clientEntityWrapper.eType = 2;
                }
                else if (entity.EType == EntityType.SCENEWEAPON_ENTITY)
                {
                    // Only scene weapons named "c4" feed the C4 sound offset; other scene weapons
                    // are only cached.
                    if ((entity as SceneWeaponEntity).weaponName == "c4")
                    {
                        transitionC4Sound(followEntity, entity);
                    }
                    if (_clientEntityList[gid] == null)
                    {
                        _clientEntityList[gid] = ClientEntityFactory.createClientEntity(entity.EType);
                    }

                    clientEntityWrapper = _clientEntityList[gid] as ClientEntity;
                    clientEntityWrapper.currentState = entity;
                    clientEntityWrapper.eType = 3;
                }

                // Clears nextState on the wrapper handled in this iteration, so each refreshed
                // wrapper holds just the current state.
                if (clientEntityWrapper != null)
                {
                    clientEntityWrapper.nextState = null;
                }
            }
        }

        /// <summary>
        /// One shared offset vector reused by every C4 and footstep calculation; each call
        /// overwrites it before use.
        /// </summary>
        Model.Vector3D vDis = new Model.Vector3D();
        /// <summary>
        /// 计算c4爆炸音效
        /// </summary>
        /// <param name="currentEntity"></param>
        /// <param name="entity"></param>
        private void transitionC4Sound(SSJJ.Model.Entity.Entity currentEntity, SSJJ.Model.Entity.Entity entity)
        {
            // Returns without an event when either entity is missing or the battle manager reports
            // C4 as inactive; otherwise it raises C4Sound with the offset from the listener to the
            // C4.
            if (entity == null || currentEntity == null) return;
            if (!BattleGameManager.Instance.c4Active) return;

            //计算距离
            vDis.x = entity.X - currentEntity.X;
            vDis.y = entity.Y - currentEntity.Y;
            vDis.z = entity.Z - currentEntity.Z;
            EventManager.Instance.RaiseEvent("C4Sound", vDis, null, true);
        }

        #region 计算脚步声
        /// <summary>
        /// 计算脚步声
        /// </summary>
        /// <param name="currentEntity"></param>
        /// <param name="entity"></param>
        private void transitionFootsteps(SSJJ.Model.Entity.Entity currentEntity, SSJJ.Model.Entity.Entity entity)
        {
            // currentEntity must be a PlayerEntity, since it is cast directly; a listener flagged
            // as a PVE bot produces no footsteps at all.
            if (entity == null || currentEntity == null || ((PlayerEntity)currentEntity).isPveBot) return;
            //计算距离
            vDis.x = entity.X - currentEntity.X;
            vDis.y = entity.Y - currentEntity.Y;
            vDis.z = entity.Z - currentEntity.Z;
            bool inArea = false;
            // Only entities closer than 3000 units to the listener can sound; for example, an
            // offset of (2000, 2000, 0) has length about 2828 and passes, while (3000, 0, 0) does
            // not.
            if (vDis.Length < footstepsDis)
            {
                PlayerEntity currentPlayer = currentEntity as PlayerEntity;
                if (entity.EType == EntityType.PLAYERPART_ENTITY)
                {
                    //若是队员的part
                    if (((PlayerPartEntity)entity).IsDead) return;
                    //是否需要播放
                    if (!((PlayerPartEntity)entity).IsFootstep) return;
                    //是否在梯子
                    inArea = ((PlayerPartEntity)entity).OnLadder;
                    // Part entities use a fixed volume of 100, pass true where players pass false,
                    // and use the ladder flag as inArea.
                    SoundManager.attachFootstepsSound(inArea, vDis, true, 100f, (float)currentPlayer.ViewYaw, entity.ID);
                }
                else if (entity.EType == EntityType.PLAYER_ENTITY)
                {
                    PlayerEntity otherPlayer = entity as PlayerEntity;
                    //如果死亡，则不会再发出脚步声
                    if (otherPlayer.IsDead) return;
                    // A reference comparison detects when the listener is the sounding player; in
                    // that case Length2D is used as the speed instead of Velocity2D.
                    float currSpeed;
                    //自己粗发看不见自己的脚步声，所以用2D的速度作为参考量
                    if ((object)currentEntity == (object)entity)
                    {
                        currSpeed = otherPlayer.Length2D;
                    }
                    else
                    {
                        currSpeed = otherPlayer.Velocity2D;
                    }
                    // inArea comes from a player state flag tested through getPlayerStateType.
                    inArea = otherPlayer.getPlayerStateType(16777216u);
                    float volume = 0;
                    if (inArea)
                    {
                        // Volume depends on the listener's max speed, not the sounding player's: a
                        // max speed of 400 gives 120 - 400 × 0.15 = 60.
                        volume = 120 - MyPlayerManager.Instance.GetMaxSpeed(currentPlayer) * 0.15f;
                        // With the state flag set, sound needs a full velocity length above 350
                        // and the Moving flag; otherwise the chosen 2D speed must exceed 350 while
                        // the player is on the ground.
                        if (otherPlayer.Velocity.Length > 350f && otherPlayer.Moving)
                        {
                            SoundManager.attachFootstepsSound(inArea, vDis, false, volume, (float)currentPlayer.ViewYaw, entity.ID);
                        }
                    }
                    else
                    {
                        volume = 120 - MyPlayerManager.Instance.GetMaxSpeed(currentPlayer) * 0.15f;
                        if (currSpeed > 350f && otherPlayer.OnGround)
                        {
                            SoundManager.attachFootstepsSound(inArea, vDis, false, volume, (float)currentPlayer.ViewYaw, entity.ID);
                        }
                    }
                }
            }
        }
        #endregion

        #endregion

        /// <summary>
        /// Refreshes positions first, then rebuilds the clip-move list from the same cache.
        /// </summary>
        public void Update()
        {
            UpdatePosition();

            UpdateClipMoveEntityList();
        }

        /// <summary>
        /// Copies each cached wrapper's position from SnapshotManager into lerpOrigin; the local
        /// wrapper is included only while it is in the cache.
        /// </summary>
        public void UpdatePosition()
        {
            UnityEngine.Vector3 vector;
            foreach (ClientEntity ce in _clientEntityList.Values)
            {
                vector = SnapshotManager.Instance.GetEntityPosition(ce.currentState.ID);
                ce.lerpOrigin.X = vector.x;
                ce.lerpOrigin.Y = vector.y;
                ce.lerpOrigin.z = vector.z;
            }
        }

        /// <summary>
        /// Reuses the first i existing entries in order, with j counting how many slots have been
        /// filled in this pass; any leftover entries from j onward are reset and removed at the
        /// end.
        /// </summary>
        public void UpdateClipMoveEntityList()
        {
            int i = _clipMoveEntityList.Count;
            int j = 0;
            ClipMoveEntity moveEntity = null;
            int gid;
            ClientEntity currClientEntity;
            foreach (object key in _clientEntityList.Keys)
            {
                gid = (int)key;
                currClientEntity = _clientEntityList[gid] as ClientEntity;
                // Wrappers whose couldClipMoveToEntities returns true are left out, as is the
                // local player, identified either by the player manager's entity id or by the
                // snapshot's Self id.
                if (currClientEntity.couldClipMoveToEntities())
                {
                    continue;
                }
                if (MyPlayerManager.Instance.MyEntity != null && MyPlayerManager.Instance.MyEntity.ID == gid) { continue;  }
                if (SnapshotManager.Instance.NowSnapshot!=null&&gid == SnapshotManager.Instance.NowSnapshot.Self) { continue; }
                if (j < i)
                    moveEntity = _clipMoveEntityList[j];
                else
                {
                    // Past the old count, a ClipMoveEntity is borrowed from the pool, or created
                    // if the pool returns none.
                    moveEntity = ObjectPool<Type>.getPool(typeof(ClipMoveEntity)).borrowObject() as ClipMoveEntity;
                    if (moveEntity == null)
                        moveEntity = new ClipMoveEntity();
                }
                // A slot counts only when update returns true; otherwise j stays the same and the
                // next accepted wrapper overwrites that slot.
                if (moveEntity.update(currClientEntity))
                {
                    if (j >= i)
                        _clipMoveEntityList.Add(moveEntity);
                    j++;
                }
            }
            if (j < i)
            {
                // Trimming walks backwards so RemoveAt never shifts an index still to be visited;
                // for example, with 5 old entries and j = 3, entries 4 and 3 are reset and
                // removed.
                for (int k = i - 1; k >= j; k--)
                {
                    _clipMoveEntityList[k].Reset();
                    _clipMoveEntityList.RemoveAt(k);
                }
            }

        }

        /// <summary>
        /// While observing, the local id is not cached, so every id, including the local one, is
        /// read from the cache, and the local id yields null; otherwise the local id maps to
        /// _selfClientEntity.
        /// </summary>
        public ClientEntity getClientEntityFormId(int id, Snapshot snapshot)
        {
            if (isObserver && snapshot.Observer != 0)
            {
                return _clientEntityList[id] as ClientEntity;
            }
            else
            {
                if (id == snapshot.Self)
                {
                    return _selfClientEntity;
                }
                else
                {
                    return _clientEntityList[id] as ClientEntity;
                }
            }
        }

        /// <summary>
        /// Set by ProcessEntityList when the local player appears in a snapshot and cleared by
        /// Reset.
        /// </summary>
        public ClientEntity _selfClientEntity;
        /// <summary>
        /// Returns the observed player's wrapper when the snapshot has a positive observer id,
        /// otherwise the local wrapper; the result is null if the wrapper is not a
        /// ClientPlayerEntity.
        /// </summary>
        public ClientPlayerEntity getCurrentSelfClientEntity(Snapshot snapshot)
        {
            ClientEntity ce = null;
            if (snapshot.Observer > 0)
            {
                ce = getClientEntityFormId(snapshot.Observer, snapshot);
            }
            else
            {
                ce = _selfClientEntity;
            }
            return ce as ClientPlayerEntity;
        }

        /// <summary>
        /// Makes the same choice as getCurrentSelfClientEntity but returns the entity state; the
        /// local branch returns null when no local wrapper exists yet.
        /// </summary>
        public PlayerEntity getCurrentSelfPlayerEntity(Snapshot snapshot)
        {
            PlayerEntity pe = null;
            if (snapshot.Observer > 0)
            {
                ClientEntity ce = getClientEntityFormId(snapshot.Observer, snapshot);
                pe = ce.currentState as PlayerEntity;
            }
            else
            {
                if (_selfClientEntity != null)
                    pe = _selfClientEntity.currentState as PlayerEntity;
            }
            return pe;
        }

        /// <summary>
        /// 观察者切换模式  空格键
        /// </summary>
        public void changeObserverMode(UserCmd cmd)
        {
            if (cmd == null) return;
            // Acts only while observing. The toggle input is the TOOGLE bit of the cmd on Android
            // and iOS, and a Space key-down on other platforms, which Input.GetKeyDown reports
            // only in the frame the key goes down.
            if (isObserver || MyPlayerManager.Instance.isObserver)
            {
                bool isFanShu = false;
                if (PlatformManager.IsAndroid || PlatformManager.IsIOS)
                    isFanShu = (cmd.Buttons & (int)ControlConstants.BindingButton.TOOGLE) > 0;
                else
                    isFanShu = Input.GetKeyDown(KeyCode.Space);

                if (isFanShu)
                {
                    // Flips between modes 1 and 2; any other value is left unchanged.
                    switch (observerMode)
                    {
                        case 1:
                            observerMode = 2;
                            break;
                        case 2:
                            observerMode = 1;
                            break;
                    }
                }
            }

        }

        public bool IsThirdObserverMode()
        {
            return isObserver && observerMode == 2;
        }

        public bool IsFirstObserverMode()
        {
            return isObserver && observerMode == 1;
        }
    }
}
