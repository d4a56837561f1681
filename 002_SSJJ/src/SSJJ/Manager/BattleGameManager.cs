/*
 * Runs the client side of one battle as a single shared instance. It holds the room data, the C4
 * timer, the player info list and a set of session flags. Each frame, Update pumps the battle
 * server and repeats the P2P handshake while waiting. Once the state is WaitingSnapshot or Gaming
 * and the first snapshot is usable, it advances time, builds and sends a user command, and picks
 * the snapshot to show. It then limits render time and hands every entity of the current snapshot
 * to the manager for its type. Setting State to Idle resets the shared managers, and StartGame
 * switches to Gaming after setting the server time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using SSJJ.Trace;
using SSJJ.Control;
using SSJJ.Data;
using SSJJ.Server;
using SSJJ.Render;
using SSJJ.Utility;
using SSJJ.Battle;
using SSJJ.Model.Entity;
using SSJJ.Model;
using SSJJ.Model.Entity.Client;
using Loader;

namespace SSJJ.Manager
{
    public class BattleGameManager
    {
        /// <summary>
        /// Created when the class is first used. The private constructor keeps this the only
        /// instance, and the State setter writes its flags through this field.
        /// </summary>
        private static BattleGameManager instance = new BattleGameManager ();
        public static BattleGameManager Instance {
            get {
                return instance;
            }
        }

        /// <summary>
        /// RaceType and SubRaceType fall back to defaults when this is null. Update, however, reads
        /// RoomData.RaceType without a check once snapshots are parsed, so it has to be set by
        /// then.
        /// </summary>
        public SSJJ.Data.RoomData RoomData;

        public World World;
        public int UpdateTime = 0;	//帧率计数
        public int BattleTime = 0;	//战斗过程的时间
        public int MyUpdateTime = 0;	//当前玩家帧率计数
        public int RenderTime = 0;	//渲染的时间，用来和创建帧时间做比较
        public int GCTime = 0;	//每隔大概10000帧就调用GC
        public int RenderUI = 0;
        public int RenderFirst = 0;
        public int RenderThird = 0;
        public int RenderBullet = 0;
        public int RenderWeapon = 0;
        public int RenderBuff = 0;
        public int RenderEntity = 0;
        public int RT1 = 0;
        public int RT2 = 0;
        public int RT3 = 0;
        public int RT31 = 0;
        public int RT32 = 0;
        public int rt32_1 = 0;
        public int rt32_2 = 0;
        public int rt32_3 = 0;
        public int rt32_4 = 0;
        public int rt32_5 = 0;
        public int rt32_6 = 0;
        public int rt32_7 = 0;
        public int RT32_1 = 0;
        public int RT32_2 = 0;
        public int RT32_3 = 0;
        public int RT32_4 = 0;
        public int RT32_5 = 0;
        public int RT32_6 = 0;
        public int RT32_7 = 0;
        public int RT4 = 0;
        public int RT5 = 0;
        public int RT6 = 0;
        public int BM1 = 0;
        public int BM2 = 0;
        public int BM3 = 0;
        public int BM4 = 0;
        public int BM5 = 0;
        public int BM6 = 0;
        public int BM7 = 0;

        /// <summary>
        /// Update does its per-frame work only while this is WaitingSnapshot or Gaming. In
        /// WaitingP2P and WaitingSnapshot, SendUdpP2P repeats the handshake.
        /// </summary>
        private BattleGameState state = BattleGameState.Idle;	//状态
        public BattleGameState State {
            get {
                return state;
            }
            set {
                state = value;

                // Every assignment of Idle runs this reset, even when the state is already Idle.
                // It clears the end-of-game and knife flags, turns name display back on and resets
                // seven shared managers. Assigning any other state only stores the value.
                if (state == BattleGameState.Idle) {
                    instance.IsGameEnd = false;
                    instance.ChangeKnife = false;
                    SSJJ.Battle.BattleConfig.ShowName = true;
                    //userCmd的重置要在/之前做
                    UserCmdManager.Instance.Reset ();
                    SnapshotManager.Instance.Reset ();
                    TimeManager.Instance.Reset ();
                    MyPlayerManager.Instance.Reset ();
                    ControlManager.Instance.Reset ();
                    AutoAimManager.Ins.Reset ();
                    EffectManager.Ins.Reset ();
                }

                
            }
        }
        
        
        /// <summary>
        /// Filled frame by frame through its frame call in Update, and by updatePlayerInfo from the
        /// kill-info records.
        /// </summary>
        private PlayerInfoListModel playerInfoList = new PlayerInfoListModel ();
        public PlayerInfoListModel PlayerInfoList {
            get {
                return playerInfoList;
            }
            set {
                playerInfoList = value;
            }
        }

        /// <summary>
        /// For each kill-info record, the cid is found from the record's Id, and every honour flag
        /// of the record is written to that cid in the player info list.
        /// </summary>
        public void updatePlayerInfo ()
        {
            foreach (OneKillInfoData data in MyPlayerManager.Instance.AllKillInfo) {

                long cid = PlayerInfoList.getCidFromId (data.Id);
                PlayerInfoList.updateAce1 (cid, data.Ace);
                // The gun-king player first gets its own Ace value and then a second call with
                // true. For example, with GunkingId 5, record 5 with Ace false gets
                // updateAce1(cid, false) and then updateAce1(cid, true).
                if (data.Id == Instance.GunkingId) {
                    PlayerInfoList.updateAce1 (cid, true);
                }
                PlayerInfoList.updateAce2 (cid, data.Ace2);
                PlayerInfoList.updateAce3 (cid, data.Ace3);
                PlayerInfoList.updateWet (cid, data.Nurse);
                PlayerInfoList.updateMvp (cid, data.Mvp);
                PlayerInfoList.updateCareer (cid, data.Career);
                PlayerInfoList.updateLeader (cid, data.Leader);
                PlayerInfoList.updateHasC4 (cid, data.HasC4);
                PlayerInfoList.updateKD (cid, data.KdKing);
                PlayerInfoList.updateBlaster (cid, data.MaxHidePack);
                PlayerInfoList.updateSpecialists (cid, data.MaxOpenPack);
                PlayerInfoList.updateBigheadKing (cid, data.Overload);
                // Both the kill-big-head-king entry and the terminator entry take data.Terminator.
                PlayerInfoList.updateKillBigHeadKing (cid, data.Terminator);
                playerInfoList.updateTerminator (cid, data.Terminator);
                playerInfoList.updateGoldHunter (cid, data.GoldHunter);
            }
        }

        /// <summary>
        /// The helper component's type is resolved at run time from the SSJJ assembly. The
        /// coroutine runs on a scene object named "InstantiateHelper", so that object must exist,
        /// and the coroutine runs only while it does. BulletRailManager schedules its delayed
        /// destroys this way.
        /// </summary>
        public static void StartSSJJCoroutine (IEnumerator s)
        {
            Type gameObjectType = AssemblyManager.GetAssemblyType ("SSJJ", "SSJJ.Utility.InstantiateHelper");

            MonoBehaviour monoObj = GameObject.Find ("InstantiateHelper").GetComponent (gameObjectType) as MonoBehaviour;

            monoObj.StartCoroutine (s);
        }


        /// <summary>
        /// Returns -1 when there is no room data, which the Rule checks below receive as an
        /// ordinary race type.
        /// </summary>
        public int RaceType {
            get {
                if (RoomData != null)
                    return RoomData.RaceType;
                return -1;
            }
        }

        /// <summary>
        /// Returns 0 both when there is no room and when the room leaves the sub race type
        /// unspecified.
        /// </summary>
        public int SubRaceType {
            get {
                if (RoomData != null && RoomData.SubRaceTypeSpecified)
                    return RoomData.SubRaceType;
                return 0;
            }
        }

        /// <summary>
        /// Built when the class initializes. Update pumps it every frame, whatever the state.
        /// </summary>
        public BattleServer Server = new BattleServer (true);

        /// <summary>
        /// c4Time grows by each frame interval in Update while c4Active is set in explosion modes.
        /// Nothing in this class resets it.
        /// </summary>
        public bool c4Active = false;
        public Vector3D c4Pos = new Vector3D ();
        public int c4Time = 0;

        private bool _weaponChange = false;
        public bool weaponChange {
            get { return _weaponChange; }
            set { _weaponChange = value; }
        }

        public DateTime showWeaponListTime = DateTime.MinValue;
        public int showWeaponListSize = 0;
        public bool hasFinishedGameInit = false;
        /// <summary>
        /// updatePlayerInfo compares kill-info Ids against this value to force the Ace1 honour on.
        /// </summary>
        public int GunkingId = 0;
        public bool isGEStart = false;
        /// <summary>
        /// Cleared, together with ChangeKnife, whenever State is set to Idle.
        /// </summary>
        public bool IsGameEnd = false;
        public bool ChangeKnife = false;

        public bool IsAutoFireMode {
            get {
                // A race match with a positive status never uses auto fire. Otherwise the room
                // must be named with the auto-fire marker or the race must be PvE. Without
                // RoomInfo the result is false.
                if (LobbyManager.Instance.RaceMatchProxy.status > 0)
                    return false;

                if (LobbyManager.Instance.RoomInfo != null) {
                    return LobbyManager.Instance.RoomInfo.roomName.Contains ("自动开火") || SSJJ.Battle.Rule.isPve (instance.RaceType);
                }

                return false;
            }
        }

        public bool getLockWeapon ()
        {
            // True for gun-king and PvE race types, and false when there is no room data.
            if (RoomData != null
                && (SSJJ.Battle.Rule.isGunKingMode (RoomData.RaceType) || SSJJ.Battle.Rule.isPve (RoomData.RaceType))) {
                return true;
            }
            return false;
        }

        public bool isHideThirdWeapon = true;

        #region TimeSync
        //Game初始化
        public int GroupGunkingCurrentLv;
        public int GunkingCurrentLv;
        public float reliveTime;
        public Vector3 bornPoint;
        /// <summary>
        /// 开始游戏玩法逻辑,此方法会触发进入详情主角色初始化热身阶段
        /// </summary>
        public void StartGame(int serverTime)
        {
            // The begin time and server time go to the time manager before the state changes, so
            // the next Update already sees them. Setting Gaming does not run the Idle reset.
            Debug.Log("start game");
            TimeManager.Instance.GameBeginTime = DateTime.Now;
            TimeManager.Instance.SetServerTime(serverTime);
            this.State = BattleGameState.Gaming;
            EventManager.Instance.RaiseEvent("DisMissLoadingMask", null, null, true);
        }
        #endregion

        /// <summary>
        /// MinValue makes the first 500 ms check in SendUdpP2P pass at once.
        /// </summary>
        DateTime lastSendP2pTime = DateTime.MinValue;

        #region Init
        /// <summary>
        /// Private, so Instance is the only way to reach the manager.
        /// </summary>
        private BattleGameManager() { }
        #endregion

        #region Main Loop
        /// <summary>
        /// 游戏逻辑更新
        /// </summary>
        public void Update()
        {
            // These two calls come before the state check, so the server is pumped and the P2P
            // handshake is retried even while loading or idle.
            this.Server.Update();
            this.SendUdpP2P();

            //玩家登出，或者网络断开一定时长，UDP发起请求计数
            LobbyManager.Instance.Server.UpdatePlus();

            //游戏状态不正确
            if (this.State != BattleGameState.WaitingSnapshot && this.State != BattleGameState.Gaming)
                return;

            //判定第一个快照有没有可用
            if (!SnapshotManager.Instance.HandleFirstSnapshot())
                return;

            //时间更新
            // 重队首到队尾遍历一遍快照，df之后的快照可滤去
            TimeManager.Instance.UpdateTime();
            // The command takes the render time just computed by UpdateTime. FixedUpdate also
            // creates and sends commands, so both loops produce them.
            this.createAndSendUserCmd();
            SnapshotManager.Instance.SelectSnapshot();

            // Render time may not pass the server time of the next snapshot. For example, a render
            // time of 1050 with the next snapshot at 1000 becomes 1000 before the interpolation
            // step.
            if (SnapshotManager.Instance.NextSnapshot != null && TimeManager.Instance.RenderTime > SnapshotManager.Instance.NextSnapshot.ServerTime)
                TimeManager.Instance.RenderTime = (int)(SnapshotManager.Instance.NextSnapshot.ServerTime);

            // Runs after the clamp above, so the interpolation uses the limited render time.
            TimeManager.Instance.UpdateFrameInterpolation();

            //Entity解析
            if (Rule.isExploade(this.RoomData.RaceType) && c4Active)
                c4Time += TimeManager.Instance.FrameInterval;
            //更新玩家击杀信息
            Instance.PlayerInfoList.frame(TimeManager.Instance.FrameInterval);
            // Entities are handed out after the timers and the player info list have advanced for
            // this frame.
            this.parseSnapshot();

            // The sorted player list is rebuilt only for observers.
            if (ClientEntityManager.Instance.isObserver)
            {
                SortAllPlayerEntityID();
            }
        }

        //取消快照和用户指令的帧率差异
        public void FixedUpdate()
        {
            // This method has no state check, so it creates and sends a command in any state.
            TimeManager.Instance.UpdateTime();
            this.createAndSendUserCmd();
        }
        /// <summary>
        /// P2P发送数据
        /// </summary>
        public void SendUdpP2P()
        {
            // Only while waiting for P2P or for the first snapshot, and at most once every 500 ms.
            // For example, with the last send at time t, a call at t+400 sends nothing and a call
            // at t+501 sends.
            if (this.State == BattleGameState.WaitingP2P || this.State == BattleGameState.WaitingSnapshot) {
                if ((DateTime.Now - lastSendP2pTime).TotalMilliseconds > 500) {


                    // The second flag of SendUdpP2PData is always false here.
                    bool is422protocal = false;

                    this.Server.SendUdpP2PData(true, is422protocal);
                    lastSendP2pTime = DateTime.Now;
                }
            }
        }

        /// <summary>
        /// 发送TCP加载完成通知
        /// </summary>
        public void SendLoadingSuccess ()
        {
            Debug.Log ("SendLoadingSuccess, new udp protocal : " + BattleGameManager.Instance.Server.NewUdpProtocal
                                                                + ", data compress : " + BattleGameManager.Instance.Server.UdpSnapshotCompressed + ", slice : " + BattleGameManager.Instance.Server.UdpSnapshotSpliced
                                                                + ", slice size : " + BattleGameManager.Instance.Server.UdpSize );

            // The init flag is cleared before the server is told loading is done. The packet
            // carries only this client's UDP connection ID.
            this.hasFinishedGameInit = false;
            UdpConnectionIDData data = new UdpConnectionIDData ();
            data.Id = Instance.Server.ConnectionID;
            this.Server.SendTcpData ((int)PacketType.LoadingSuccess, ProtoBufUtility.Serialize (data));
        }

        public void SendDisConnect ()
        {
            // Same payload as the loading notice, sent under the DisConnect packet type.
            UdpConnectionIDData data = new UdpConnectionIDData ();
            data.Id = Instance.Server.ConnectionID;
            this.Server.SendTcpData ((int)PacketType.DisConnect, ProtoBufUtility.Serialize (data));
        }

        public void SendDebugData (object data_)
        {
            // Any object is serialized as it is and sent as debug info over TCP.
            this.Server.SendTcpData ((int)PacketType.DebugInfo, ProtoBufUtility.Serialize (data_));
        }
        //Util
        public static IEnumerator UnloadUnusedRes ()
        {
            // Waits one frame at a time until Unity has unloaded unused assets, then forces a
            // garbage collection. As an IEnumerator it has to run as a coroutine, for example
            // through StartSSJJCoroutine.
            AsyncOperation async = Resources.UnloadUnusedAssets ();
            while (!async.isDone) {
                yield return null;
            }
            GC.Collect ();
        }

        public void SendStudioSkillName (string skillName)
        {
            StudioSkillNameData skillNameData = new StudioSkillNameData ();
            skillNameData.SkillName = skillName;
            this.Server.SendTcpData ((int)PacketType.StudioSkillName, ProtoBufUtility.Serialize (skillNameData));
        }

        /// <summary>
        /// 给玩家id从小到大排序
        /// </summary>
        private void SortAllPlayerEntityID()
        {
            int count = 0;
            Entity entity = null;
            PlayerEntity playerEntity = null;
            // Without a latest snapshot the method returns early and leaves the list from the
            // previous call.
            if (SnapshotManager.Instance.LatestSnapshot == null)
                return;

            // The list is rebuilt from scratch on each call, so players who left the snapshot drop
            // out.
            sortPlayerEntityList.Clear();

            foreach (int i in SnapshotManager.Instance.LatestSnapshot.Entities.Keys)
            {
                // The same key selects the snapshot entity and the client entity. The client
                // entity's current state, not the snapshot copy, goes into the list. The last line
                // sorts with inclusive bounds, so an empty list passes 0 and -1.
                entity = SnapshotManager.Instance.LatestSnapshot.Entities[i] as Entity;
                if (entity.EType == SSJJ.Model.Entity.EEntityType.EntityType_Player)
                {
                    if (ClientEntityManager.Instance._clientEntityList[i] != null)
                    {
                        ClientEntity player = ClientEntityManager.Instance._clientEntityList[i] as ClientEntity;
                        playerEntity = player.currentState as PlayerEntity;                     

                        sortPlayerEntityList.Add(playerEntity);

                    }
                }
            }

            //给玩家id从小到大排序
            Math3D.sortPlayerEntityByID(0, sortPlayerEntityList.Count - 1, sortPlayerEntityList);
        }

        /// <summary>
        /// Public result of SortAllPlayerEntityID, refreshed only in observer mode.
        /// </summary>
        public List<PlayerEntity> sortPlayerEntityList = new List<PlayerEntity>();
        #endregion
        /// <summary>
        /// 创建并发送UserCmd消息包
        /// </summary>
        /// <returns>UserCmd</returns>
        #region UserCmd
        private UserCmd createAndSendUserCmd ()
        {
            //生成新消息
            UserCmd userCmd = UserCmdManager.Instance.NewCmd ();
            // Stamps the command with render time, client real time and frame interval. If a
            // controller exists it adds the local input, and the command is then stored and sent.
            userCmd.RenderTime = TimeManager.Instance.RenderTime;
            userCmd.ClientTime = TimeManager.Instance.ClientRealTime;
            userCmd.FrameInterval = TimeManager.Instance.FrameInterval;
            //处理本地玩家的操作
            if (SSJJ.Manager.ControlManager.Instance.Controller != null)
                SSJJ.Manager.ControlManager.Instance.Controller.CreateUserCmd (userCmd);
            //保存操作
            UserCmdManager.Instance.SaveUserCmd (userCmd);

            // SendUserCmdPacket takes no argument, so it sends what UserCmdManager has saved
            // rather than this one command.
            if (Server != null)
                this.Server.SendUserCmdPacket ();


            return userCmd;
        }

        /// <summary>
        /// 创建一帧本地UserCmd消息（非最终服务器下达操作）
        /// </summary>
        /// <returns>UserCmd</returns>
        public UserCmd createLocalUserCmd ()
        {
            //生成新消息
            UserCmd userCmd = UserCmdManager.Instance.NewCmd ();
            // Unlike createAndSendUserCmd, no render time is set and nothing is sent. The command
            // is only filled and saved.
            userCmd.ClientTime = TimeManager.Instance.ClientRealTime;
            userCmd.FrameInterval = TimeManager.Instance.FrameInterval;
            //处理本地玩家的操作
            if (SSJJ.Manager.ControlManager.Instance.Controller != null)
                SSJJ.Manager.ControlManager.Instance.Controller.CreateUserCmd (userCmd);
            //保存操作
            UserCmdManager.Instance.SaveUserCmd (userCmd);
            
            return userCmd;
        }


        /// <summary>
        /// 画面震动(外部循环调用)
        /// </summary>
        private void shakeFrame ()
        {

        }
        #endregion

        #region Snapshot
        /// <summary>
        /// 处理当前快照
        /// </summary>
        private void parseSnapshot ()
        {
            // Does nothing until the snapshot manager has chosen a current snapshot.
            if (SnapshotManager.Instance.NowSnapshot != null) {
                Snapshot snap = SnapshotManager.Instance.NowSnapshot;

                // Incremented for each player entity, but the value is not read afterwards.
                int count = 0;
                //处理所有Entity
                foreach (System.Collections.DictionaryEntry item in snap.Entities) {
                    //解析Entity
                    PlayerEntity pEntity = item.Value as PlayerEntity;
                    // Each entry is tested against every type with "as". An entry that matches
                    // several types, through inheritance, goes to each matching manager in the
                    // order below.
                    ShowDamageEventEntity damageEntity = item.Value as ShowDamageEventEntity;
                    BulletHitWallEventEntity bulletEntity = item.Value as BulletHitWallEventEntity;
                    BulletRailEventEntity bulletRail = item.Value as BulletRailEventEntity;
                    SceneWeaponEntity weaponEntity = item.Value as SceneWeaponEntity;
                    SceneBuffEntity buffEntity = item.Value as SceneBuffEntity;
                    GrenadeExplosionEventEntity gee = item.Value as GrenadeExplosionEventEntity;
                    PlayerPartEntity partEntity = item.Value as PlayerPartEntity;
                    MoveEntity moveEntity = item.Value as MoveEntity;
                    PveTowerEntity towerEntity = item.Value as PveTowerEntity;
                    TowerEventEntity towerEventEntity = item.Value as TowerEventEntity;
                    FlashEventEntity flashEventEntity = item.Value as FlashEventEntity;
                    


                    //处理
                    if (pEntity != null) {
                        ThirdPlayerManager.Instance.ProcessEntity (pEntity);
                        count++;
                    }

                    if (partEntity != null) {
                        // Part entities of this client's own player are skipped, so only other
                        // players' parts are processed.
                        if (partEntity.ID != snap.Self)
                            ThirdPlayerManager.Instance.ProcessPartEntity (partEntity);
                    }
                    if (damageEntity != null) {
                        {
                            DemageManager.Instance.ProcessEntity (damageEntity);
                        }
                    }
                    if (bulletEntity != null)
                        BulletHoleManager.Instance.ProcessEntity (bulletEntity);
                    if (bulletRail != null)
                        BulletRailManager.Instance.ProcessEntity (bulletRail);
                    if (weaponEntity != null)
                        SceneWeaponManager.Instance.ProcessEntity (weaponEntity);
                    if (buffEntity != null)
                        SceneBuffManager.Instance.ProcessEntity (buffEntity);
                    if (gee != null)
                        GrenadeExplosionManager.Instance.ProcessEntity (gee);
                    if (moveEntity != null) MoveEntityManager.Instance.ProcessEntity (moveEntity);
                    if (towerEntity != null) PveTowerEntityManager.Instance.ProcessEntity (towerEntity);
                    if (flashEventEntity != null)
                        FlashEventEntityManager.Instance.ProcessEntity (flashEventEntity);
                    if (towerEventEntity != null)
                        TowerEventEntityManager.Instance.ProcessEntity (towerEventEntity);
                }
            }
        }

        #endregion


        #region Send Notify

        public void SendGoldExplodeMessage (int weaponType, int weaponIndex)
        {
            // The weapon type is sent as PackageId and the index as ItemIndex under the
            // UseControlItem packet.
            BuyIndexData buyIndexData = new BuyIndexData ();
            buyIndexData.PackageId = weaponType;
            buyIndexData.ItemIndex = weaponIndex;
            this.Server.SendTcpData ((int)PacketType.UseControlItem, ProtoBufUtility.Serialize (buyIndexData));
        }

        public void SendTacticsSound (int index)
        {
            // The bare index is serialized as the whole payload.
            this.Server.SendTcpData ((int)PacketType.TacticsSound, ProtoBufUtility.Serialize (index));
        }

        public void SelectPlayerID (int id)
        {
            // Sends the chosen player ID as the whole payload.
            this.Server.SendTcpData ((int)PacketType.SceneMasteryPlayerSelected, ProtoBufUtility.Serialize (id));
        }
        #endregion

        /// <summary>
        /// Created with the manager and never replaced in this class.
        /// </summary>
        public MasteryBean masteryBean = new MasteryBean ();
    }
}
