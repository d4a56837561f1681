/*
 * Keeps one client connection to a lobby server. It opens a TCP socket, turns incoming bytes into
 * named packets, and queues them for handlers chosen by function name. Outgoing calls are encoded
 * as AMF3 APC objects holding a function name and a parameter list. The constructor wires the
 * socket callbacks, fills the name-to-handler table and rebuilds the shared AMF3 class-name
 * indexes. Socket callbacks only decode and enqueue; the owner must call Update or UpdatePlus
 * repeatedly, and queued packets are dispatched only while the state is Connected. Connect can
 * carry one request that Update sends once the connection succeeds, and stop() tears down the
 * socket, queue and decoder together.
 */
using System;
using System.Collections.Generic;
using common.net;
using SSJJ.Manager;
using SSJJ.Model;
using SSJJ.Network;
using SSJJ.Packet;
using SSJJ.Packet.AmfData;
using SSJJ.Packet.Handler;
using UnityEngine;
using SSJJ.Util;
using System.Collections;
using System.Threading;
using System.Timers;

namespace SSJJ.Server
{
    /// <summary>
    /// One instance can be connected, dropped and reconnected: its socket, queue and handler table
    /// are built once and outlive each connection.
    /// </summary>
    public class LobbyServer
    {
        /// <summary>
        /// Identifies this instance. tcpSocketDisconnect compares it with
        /// LobbyManager.Instance.Server.ServerName so that only the manager's current server raises
        /// the global "disconnectLobby" event.
        /// </summary>
        public string ServerName;
        /// <summary>
        /// Created once per instance and reused by every Connect call. Its three events are
        /// subscribed in the constructor, so they stay hooked even after stop() disconnects it.
        /// </summary>
        public TcpSocket tcpSocket = new TcpSocket(null);
        /// <summary>
        /// Raised with Successed after the socket connects and receiving has started. Raised with
        /// Failed when Connect gets bad parameters or the socket reports a non-zero connect code.
        /// </summary>
        public LobbyServerConnectDelegate ConnectEvent;
        /// <summary>
        /// Raised from every socket disconnect callback, whatever the current state, with a text
        /// built from phase, code and message.
        /// </summary>
        public LobbyServerDisconnectDelegate DisconnectEvent;
        /// <summary>
        /// Guards only the call into tcpPacketFactory.ReceiveAmfData, so receive callbacks arriving
        /// on different threads decode one at a time.
        /// </summary>
        private object tcpLockObject = new object();
        private int connectionID = 0;
        private bool TimerOn = false;
        private System.Timers.Timer HeartTimer;
        /// <summary>
        /// Moves from Disconnect to Connecting in Connect, to Connected in tcpSocketConnect on code
        /// 0, and back to Disconnect only in stop(). Packet dispatch, the pending send and
        /// heartbeats all require Connected.
        /// </summary>
        private LobbyServerState state = LobbyServerState.Disconnect;
        /// <summary>
        /// Turns raw received byte chunks into TcpPacket objects. stop() resets it so decoding for
        /// a new connection starts fresh.
        /// </summary>
        private TcpPacketFactory tcpPacketFactory = new TcpPacketFactory();        
        /// <summary>
        /// Holds decoded packets until Update or UpdatePlus dispatches them to the handlers
        /// registered by function name in the constructor.
        /// </summary>
        public PacketQueue tcpPacketQueue = new PacketQueue();
        public LobbyServerState State { get { return state; } }
        /// <summary>
        /// Pending request from Connect. A non-empty name means Update sends it with _sendArrayList
        /// once the state is Connected, then sets the name to "" so it goes out only once.
        /// </summary>
        private string _sendFunName;
        private System.Collections.ArrayList _sendArrayList;
        /// <summary>
        /// Counts sends refused because the socket was not connected; once it passes 2, the lobby
        /// is reported lost. It is public, and nothing in this class sets it back to zero.
        /// </summary>
        public int DisConnectCount = 0;
        /// <summary>
        /// Handlers and class indexes are set up here, before any Connect, so every packet that
        /// later arrives finds its name already registered.
        /// </summary>
        public LobbyServer(string ServerName)
        {
            this.ServerName = ServerName;
            // Subscribing before Connect can be called means the connect result callback cannot be
            // missed.
            tcpSocket.ConnectEvent += tcpSocketConnect;
            tcpSocket.DisconnectEvent += tcpSocketDisconnect;
            tcpSocket.ReceiveEvent += tcpSocketReceive;
            // Each registration binds a server function name, as carried in an incoming packet's
            // FunctionName, to the handler object the queue uses for it.
            tcpPacketQueue.RegisterHandler("callBackSyncServerTime", new SyncServerTimeHandler());
            tcpPacketQueue.RegisterHandler("callBackLoginSuccess", new LoginSuccessHandler());
            tcpPacketQueue.RegisterHandler("onRandomPlayerName", new onRandomPlayerNameHandler());
            tcpPacketQueue.RegisterHandler("callBackCheckPlayerName", new callBackCheckPlayerNameHandler());
            tcpPacketQueue.RegisterHandler("callBackCreateCharacter", new callBackCreateCharacterHandler());
            tcpPacketQueue.RegisterHandler("callBackLoginFail", new LoginFailHandler());
            tcpPacketQueue.RegisterHandler("onLoginFailBlock", new LoginFailBlockHandler());            
            tcpPacketQueue.RegisterHandler("callBackAvatarChanged", new AvatarChangedHandler());
            tcpPacketQueue.RegisterHandler("onEquipDecoration", new EquipDecorationHandler());
            // "setSourceID" is registered with no handler object; how the queue treats that name
            // is up to RegisterHandler.
            tcpPacketQueue.RegisterHandler("setSourceID", null);
            tcpPacketQueue.RegisterHandler("onUnequipDecoration", new UniequipDecorationHandler());
            tcpPacketQueue.RegisterHandler("onSelectItem", new onSelectItemHandler());
            tcpPacketQueue.RegisterHandler("onUnSelectItem", new onUnSelectItemHandler());            
            tcpPacketQueue.RegisterHandler("onUnequip", new onUnequipHandler());
            tcpPacketQueue.RegisterHandler("onEquip", new onEquipHandler());
            tcpPacketQueue.RegisterHandler("callBackGetShopList", new GetShopListHandler());
            tcpPacketQueue.RegisterHandler("onGetWelfareShopGoodsRecordInfo", new GetWelfareShopGoodsRecordInfoHandler());            
            tcpPacketQueue.RegisterHandler("callBackGetWelfareShopList", new GetWelfareShopListHandler());                                    
            tcpPacketQueue.RegisterHandler("onChangeGp", new onChangeGPHandler());
            tcpPacketQueue.RegisterHandler("onChangeGold", new onChangeGoldHandler());
            tcpPacketQueue.RegisterHandler("onChangeMoney", new onChangeMoneyHandler());
            tcpPacketQueue.RegisterHandler("onGetTeamInfo", new GetTeamInfoHandler());
            tcpPacketQueue.RegisterHandler("onGetTeamInfoByTeamId", new GetTeamInfoByTeamIdHandler());
            tcpPacketQueue.RegisterHandler("onGetTeamList", new GetTeamListHandler());
            tcpPacketQueue.RegisterHandler("onCreateTeam", new CreateTeam());
            tcpPacketQueue.RegisterHandler("onGetUserExistTeamInfo", new GetUserExistTeamInfo());
            tcpPacketQueue.RegisterHandler("onGetTeamUserInfo", new GetTeamUserInfo());
            tcpPacketQueue.RegisterHandler("onGetTeamMember", new GetTeamMember());
            tcpPacketQueue.RegisterHandler("onChangeTeamNotice", new ChangeTeamNotice());
            tcpPacketQueue.RegisterHandler("onChangeTeamName", new ChangeTeamName());
            tcpPacketQueue.RegisterHandler("onChangeTeamDeclaration", new ChangeTeamDeclaration());
            tcpPacketQueue.RegisterHandler("onGetCharNotinTeam", new GetCharNotinTeam());
            tcpPacketQueue.RegisterHandler("onGetApplyList", new GetApplyList());
            tcpPacketQueue.RegisterHandler("onExtendTeam", new ExtendTeam());
            tcpPacketQueue.RegisterHandler("onReceiveInviteJoinTeam", new ReceiveInviteJoinTeam());
            tcpPacketQueue.RegisterHandler("onAllowJoinTeam", new AllowJoinTeam());
            tcpPacketQueue.RegisterHandler("onChangePosition", new ChangePosition());
            tcpPacketQueue.RegisterHandler("onKickOutTeam", new KickOutTeam());
            tcpPacketQueue.RegisterHandler("onDisbandTeam", new DisbandTeam());
            tcpPacketQueue.RegisterHandler("onQuitTeam", new QuitTeam());
            tcpPacketQueue.RegisterHandler("onApplyJoinTeam", new ApplyJoinTeam());
            tcpPacketQueue.RegisterHandler("onChangeTeamleader", new ChangeTeamleader());
            tcpPacketQueue.RegisterHandler("onReceiveChangeTeamleader", new ReceiveChangeTeamleader());
            tcpPacketQueue.RegisterHandler("onAddStorage", new onAddStorageHandler());
            tcpPacketQueue.RegisterHandler("onDeleteStorage", new onDeleteStorageHandler());
            tcpPacketQueue.RegisterHandler("callBackBuy", new callBackBuyHandler());
            tcpPacketQueue.RegisterHandler("callBackBuyWelfareShopGoods", new callBackBuyWelfareShopGoods());
            tcpPacketQueue.RegisterHandler("onUseStoragePack", new onUseStoragePackHandler());            
            tcpPacketQueue.RegisterHandler("callChannelList", new ChannelsProxyHandler());
            tcpPacketQueue.RegisterHandler("callEnterChannelSuccess", new EnterChannelSuccessHandler());
            tcpPacketQueue.RegisterHandler("callBackShowRoomList", new ShowRoomListHandler());
            tcpPacketQueue.RegisterHandler("callBackEnterRoomPasswordFalse", new EnterRoomPasswordFalse());

            tcpPacketQueue.RegisterHandler("onSearchRoomListAllChannel", new onSearchRoomListAllChannelHandler());

            tcpPacketQueue.RegisterHandler("callBackJoinRoom", new JoinRoomHandler());
            tcpPacketQueue.RegisterHandler("callBackDeleteRoom", new DeleteRoomHandler());
            tcpPacketQueue.RegisterHandler("callBackChangeRoomData", new ChangeRoomDataHandler());
            tcpPacketQueue.RegisterHandler("onMatchGlobalRoom", new onMatchGlobalRoomHandler());
            tcpPacketQueue.RegisterHandler("onRefreshRoomStatus", new onRefreshRoomStatusHandler());

            tcpPacketQueue.RegisterHandler("callBackChangeTeamCountry", new callBackChangeTeamCountryHandler());
            tcpPacketQueue.RegisterHandler("callBackLeaveRoom", new LeaveRoomHandler());
            tcpPacketQueue.RegisterHandler("callBackUserLeave", new UserLeaveHandler());
            tcpPacketQueue.RegisterHandler("callBackRefreshUserHeroWeapon", new UserHeroWeaponHandler());
            tcpPacketQueue.RegisterHandler("callBackUserJoin", new UserJoinHandler());
            tcpPacketQueue.RegisterHandler("callBackAddRoom", new AddRoomHandler());
            tcpPacketQueue.RegisterHandler("callBackRoomBlackUser", new RoomBlackUserHandler());
            tcpPacketQueue.RegisterHandler("callBackRoomFull", new callBackRoomFullHandler());
            tcpPacketQueue.RegisterHandler("callBackRefreshCurrentRoom", new RefreshCurrentRoomHandler());
            tcpPacketQueue.RegisterHandler("callBackChangeTeam", new changeTeamHandler());
            tcpPacketQueue.RegisterHandler("callBackRefreshReadyUsersStatusStartGame", new RefreshReadyUserHandler());
            tcpPacketQueue.RegisterHandler("callBackRefreshRoomStatus", new RefreshRoomStatusHandler());
            tcpPacketQueue.RegisterHandler("callBackRefreshUserStatus", new RefreshUserStatusHandler());
            tcpPacketQueue.RegisterHandler("callBackRefreshUserEndGame", new RefreshUserEndGameHandler());
            tcpPacketQueue.RegisterHandler("callbackCreateRaceRoom", new callbackCreateRaceRoomHandler());
            tcpPacketQueue.RegisterHandler("raceCallbackEnterRace", new raceCallbackEnterRaceHandler());
            tcpPacketQueue.RegisterHandler("callbackLeaveRaceRoom", new callbackleaveRaceRoomHandler());
            tcpPacketQueue.RegisterHandler("callBackStartGame", new OnStartGameHandler());
            tcpPacketQueue.RegisterHandler("callBackStartGameFail", new callBackStartGameFailHandler());
            tcpPacketQueue.RegisterHandler("callbackEnterRace", new enterRaceGameHandler());
            tcpPacketQueue.RegisterHandler("onChangeRankScoreAfterRaceBattle", new onChangeRankScoreAfterRaceBattleHandler());
            tcpPacketQueue.RegisterHandler("callbackShowRaceUserOverviewInfo", new callbackShowRaceUserOverviewInfoHandler());
            tcpPacketQueue.RegisterHandler("callbackJoinRaceRoom", new callbackJoinRaceRoomHandler());
            tcpPacketQueue.RegisterHandler("onInviteJoinRaceRoom", new onInviteJoinRaceRoomHandler());
            tcpPacketQueue.RegisterHandler("onInviteJoinRoom", new onInviteJoinRoomHandler());
            tcpPacketQueue.RegisterHandler("callbackRefreshRaceUserStatus", new callbackRefreshRaceUserStatusHandler());
            tcpPacketQueue.RegisterHandler("onGetHistoryReport", new onGetHistoryHandler());
            tcpPacketQueue.RegisterHandler("callBackFastJoinRoomIsFail", new FastJoinRoomIsFailHander());
            tcpPacketQueue.RegisterHandler("callBackShowSingleBattleReport", new callBackShowSingleBattleReport());
            tcpPacketQueue.RegisterHandler("callBackWasKickedRoom", new WasKickedRoomHandler());
            tcpPacketQueue.RegisterHandler("onGetRankList", new onGetRankList());
            tcpPacketQueue.RegisterHandler("onGetClientSignInBean", new onGetClientSignInBean());
            tcpPacketQueue.RegisterHandler("onSignInByDay", new onSignInByDay());
            tcpPacketQueue.RegisterHandler("onResignInPerDay", new onResignInPerDay());
            tcpPacketQueue.RegisterHandler("onChangeExp", new onChangeExp());
            tcpPacketQueue.RegisterHandler("onUpdateDamaged", new onUpdateDamagedHandler());
            tcpPacketQueue.RegisterHandler("onChangeSignInOnlineTime", new onChangeSignInOnlineTimeHandler());
            tcpPacketQueue.RegisterHandler("onChangeOnlineTime", new onChangeOnlineTimeHandler());
            tcpPacketQueue.RegisterHandler("onShowGiftForEverySignIn", new onShowGiftForEverySignIn());
            tcpPacketQueue.RegisterHandler("onUpdateSignInAddUpGiftStatus", new onUpdateSignInAddUpGiftStatus());
            tcpPacketQueue.RegisterHandler("callBackBattleEnd", new onCallBackBattleEnd());
            tcpPacketQueue.RegisterHandler("updateMatchNum", new updateMatchNumHandler());
            tcpPacketQueue.RegisterHandler("onChangeRank", new onChangeRankHandler());
            tcpPacketQueue.RegisterHandler("callBackStartMatchFail", new callBackStartMatchFailHandler());
            tcpPacketQueue.RegisterHandler("onChangeSignInOnlineTime", new onChangeSignInOnlineTime());
            tcpPacketQueue.RegisterHandler("startRaceGame", new startRaceGameHandler());
            tcpPacketQueue.RegisterHandler("onBatchInviteJoinRaceRoom", new onBatchInviteJoinRaceRoomHandler());
            tcpPacketQueue.RegisterHandler("callbackRaceUserJoin", new callbackRaceUserJoinHandler());
            tcpPacketQueue.RegisterHandler("callbackRaceUserLeave", new callbackRaceUserLeaveHandler());
            tcpPacketQueue.RegisterHandler("callbackRaceError", new callbackRaceErrorHandler());
            tcpPacketQueue.RegisterHandler("callbackRefreshRaceRoomMatchStatus", new callbackRefreshRaceRoomMatchStatusHandler());
            tcpPacketQueue.RegisterHandler("callBackShowWeaponUnlock", new callBackShowWeaponUnlock());
            tcpPacketQueue.RegisterHandler("callBackWeaponUnLock", new callBackWeaponUnLock());
            tcpPacketQueue.RegisterHandler("onOpenFifthBackPack", new onOpenFifthBackPack());
            tcpPacketQueue.RegisterHandler("callBackShowCharacterBattleReport", new callBackShowCharacterBattleReport());
            tcpPacketQueue.RegisterHandler("callBackShowCountryBattleReport", new callBackShowCountryBattleReport());
            tcpPacketQueue.RegisterHandler("callbackCountryRankDes", new callbackCountryRankDes());

            tcpPacketQueue.RegisterHandler("OnGetCountryTime", new OnGetCountryTimeHandler());
            tcpPacketQueue.RegisterHandler("callBackUpdateRoomFail", new callBackUpdateRoomFailHandler());
            tcpPacketQueue.RegisterHandler("onGetDailyTaskInfo", new onGetDailyTaskInfoHandler());
            tcpPacketQueue.RegisterHandler("onGetDailyTaskGiftById", new onGetDailyTaskGiftHandler());
            tcpPacketQueue.RegisterHandler("onGetDailyTreasureGiftById", new onGetDailyTreasureGiftHandler());
            tcpPacketQueue.RegisterHandler("onUpdateDailyTaskInfo", new onUpdateDailyTaskInfoHandler());
            tcpPacketQueue.RegisterHandler("callbackRankRaceIntegral", new callbackRankRaceIntegralHandler());
            tcpPacketQueue.RegisterHandler("callbackGetMyRank", new callbackGetMyRankHandler());
            tcpPacketQueue.RegisterHandler("callbackRankFreeExp", new callbackRankFreeExpHandler());
            tcpPacketQueue.RegisterHandler("callbackRankFreeHeadkill", new callbackRankFreeHeadkillHandler());
            tcpPacketQueue.RegisterHandler("callbackRankFreeGp", new callbackRankFreeGpHandler());
            tcpPacketQueue.RegisterHandler("callbackRankFreeKillnum", new callbackRankFreeKillnumHandler());
            tcpPacketQueue.RegisterHandler("callbackRankFreeCountryScore", new callbackRankFreeCountryScoreHandler());
            tcpPacketQueue.RegisterHandler("callbackRankFreeWinnum", new callbackRankFreeWinnumHandler());
            tcpPacketQueue.RegisterHandler("callbackRankFreeKD", new callbackRankFreeKDHandler());
            tcpPacketQueue.RegisterHandler("callbackRankFreeCountryWinPer", new callbackRankFreeCountryWinPerHandler());
            tcpPacketQueue.RegisterHandler("callBackGetAnnounceList", new callBackGetAnnounceList());
            tcpPacketQueue.RegisterHandler("callBackPushAnnounceList", new callBackPushAnnounceList());
            tcpPacketQueue.RegisterHandler("onShowFriend", new onShowFriendHandler());
            tcpPacketQueue.RegisterHandler("onShowOfflineFriend", new onShowOfflineFriendHandler());
            tcpPacketQueue.RegisterHandler("onSearchCharacterByName", new onSearchCharacterByNameHandler());
            tcpPacketQueue.RegisterHandler("callBackGetWeaponStorageInfo", new onGetWeaponStorageHandler());
            tcpPacketQueue.RegisterHandler("onGetOnlineFriend", new onGetOnlineFriendHandler());
            tcpPacketQueue.RegisterHandler("onFriendMessage", new onFriendMessageHandler());
            tcpPacketQueue.RegisterHandler("callbackGetMailList", new callbackGetMailList());
            tcpPacketQueue.RegisterHandler("callbackGetFriendMailList", new callbackGetFriendMailList());
            tcpPacketQueue.RegisterHandler("onUpdateMail", new onUpdateMailHandler());
            tcpPacketQueue.RegisterHandler("onAddMail", new onAddMailHandler());
            tcpPacketQueue.RegisterHandler("onAddFriendMail", new onAddFriendMailHandler());
            tcpPacketQueue.RegisterHandler("onDeleteFriendMail", new onDeleteFriendMailHandler());
            tcpPacketQueue.RegisterHandler("onChangeReadFlag", new onChangeReadFlag());
            tcpPacketQueue.RegisterHandler("callbackGetMailPackById", new callbackGetMailPackById());
            tcpPacketQueue.RegisterHandler("onDeleteMail", new onDeleteMail());
            tcpPacketQueue.RegisterHandler("onGetAllMailPacks", new onGetAllMailPacks());
            tcpPacketQueue.RegisterHandler("onAddFriend", new onAddFriendHandler());
            tcpPacketQueue.RegisterHandler("onDeleteFriend", new onDeleteFriendHandler());
            tcpPacketQueue.RegisterHandler("onGetMessageByFriendCid", new onGetMessageByFriendCid());
            tcpPacketQueue.RegisterHandler("callBackAddMessage", new callBackAddMessageHandler());
            tcpPacketQueue.RegisterHandler("onPushMessageByBugleType", new onPushMessageByBugleTypeHandler());
            tcpPacketQueue.RegisterHandler("onSendMessgaeByBugleType", new onSendMessgaeByBugleTypeHandler());
            tcpPacketQueue.RegisterHandler("onShowRecommandFriend", new onShowRecommandFriendListHandler());
            tcpPacketQueue.RegisterHandler("onRefreshRecommandFriend", new onRefreshRecommandFriendListHandler());
            tcpPacketQueue.RegisterHandler("onShowLogRecentBattleBean", new onShowLogRecentBattleBean());
            tcpPacketQueue.RegisterHandler("onAgreeCreateFriend", new onAgreeCreateFriend());
            tcpPacketQueue.RegisterHandler("onFollowUser", new onFollowUserHandler());
            tcpPacketQueue.RegisterHandler("onChannelAvaliable", new onChannelAvaliable());
            tcpPacketQueue.RegisterHandler("callBackGetCommonCharInfo", new callBackGetCommonCharInfo());
            tcpPacketQueue.RegisterHandler("onGetPveArtifactLuckyRankInfo", new onGetPveArtifactLuckyRankInfo());
            tcpPacketQueue.RegisterHandler("callBackGetExistForeverWeapon", new callBackGetExistForeverWeapon());
            tcpPacketQueue.RegisterHandler("callBackLuckyDrawSingle", new OnCallBackLuckyDrawSingle());
            tcpPacketQueue.RegisterHandler("callBackLuckyDrawBulk", new OnCallBackLuckyDrawBulk());
            tcpPacketQueue.RegisterHandler("callBackLuckyDrawStartup", new OncallBackLuckyDrawStartup());
            tcpPacketQueue.RegisterHandler("callBackChangeSilverStorageEnergy", new OnCallBackChangeSilverStorageEnergy());
            tcpPacketQueue.RegisterHandler("callBackChangeEliteStorageEnergy", new OnCallBackChangeEliteStorageEnergy());
            tcpPacketQueue.RegisterHandler("callBackChangeGoldStorageEnergy", new OnCallBackChangeGoldStorageEnergy());
            tcpPacketQueue.RegisterHandler("callBackLuckyDrawStartupSuper", new callBackLuckyDrawStartupSuper());
            tcpPacketQueue.RegisterHandler("callbackFcm", new callbackFcmHandler());
            tcpPacketQueue.RegisterHandler("callBackFangChenMiNotice", new onFangChenMiNotice());
            tcpPacketQueue.RegisterHandler("onGetOldUserGift", new onGetOldUserGiftHandler());
            tcpPacketQueue.RegisterHandler("onGetAvilableActivityList", new onGetAvilableActivityList());
            tcpPacketQueue.RegisterHandler("onChangeActivityStatus", new onChangeActivityStatus());
            tcpPacketQueue.RegisterHandler("onGetEverydayRechargeActInfo", new onGetEverydayRechargeActInfo());
            tcpPacketQueue.RegisterHandler("onGetBuyTimesActInfo", new onGetBuyTimesActInfo());
            tcpPacketQueue.RegisterHandler("onGetOnlineTimeActInfo", new onGetOnlineTimeActInfo());
            tcpPacketQueue.RegisterHandler("onGetActReward", new onGetActReward());
            tcpPacketQueue.RegisterHandler("onGetLoginVerify", new onGetLoginVerifyHandler());
            tcpPacketQueue.RegisterHandler("onGetEverydayMissionActInfo", new onGetEverydayMissionActInfo());
            tcpPacketQueue.RegisterHandler("onGetActTreasureReward", new onGetActTreasureReward());
            tcpPacketQueue.RegisterHandler("onGetFirstLoginTimerActInfo", new onGetFirstLoginTimerActInfo());
            tcpPacketQueue.RegisterHandler("onGetGatherFriendBeanByActivityIdArr", new onGetGatherFriendBeanByActivityIdArr());
            tcpPacketQueue.RegisterHandler("ongetClientLogPackAwardBeanByActivityId", new ongetClientLogPackAwardBeanByActivityId());
            tcpPacketQueue.RegisterHandler("onGetWeaponTreasureLuckyInfo", new onGetWeaponTreasureLuckyInfo());
            tcpPacketQueue.RegisterHandler("callbackExchangePack", new callbackExchangePack());
            tcpPacketQueue.RegisterHandler("onStudyMastery", new onStudyMastery());
            tcpPacketQueue.RegisterHandler("onGetMastery", new onGetMastery());
            tcpPacketQueue.RegisterHandler("onResetAllMastery", new onResetAllMastery());
            tcpPacketQueue.RegisterHandler("onGetAccountFlags", new onGetAccountFlagsHandler());
            tcpPacketQueue.RegisterHandler("onChangeUserPayCountAndLastPayTime", new onChangeUserPayCountAndLastPayTime());
            tcpPacketQueue.RegisterHandler("onGetDaySurpriseWeaopnListInfo", new onGetDaySurpriseWeaopnListInfo());
            tcpPacketQueue.RegisterHandler("onReceiveDaySurpriseWeaopn", new onReceiveDaySurpriseWeaopn());
            tcpPacketQueue.RegisterHandler("onGetDayWelfareInfo", new onGetDayWelfareInfo());
            tcpPacketQueue.RegisterHandler("onGetOclockChestsInfo", new onGetOclockChestsInfo());
            tcpPacketQueue.RegisterHandler("onGetOclockChest", new onGetOclockChest());
            tcpPacketQueue.RegisterHandler("callBackRenewals", new callBackRenewalsHandler());
            tcpPacketQueue.RegisterHandler("onStorageExpiredWarn", new onStorageExpiredWarnHandler());
            tcpPacketQueue.RegisterHandler("callBackEnterWaitQueue", new callBackEnterWaitQueue());
            tcpPacketQueue.RegisterHandler("onCurrentCallNumber", new onCurrentCallNumber());
            tcpPacketQueue.RegisterHandler("onGetArtifactGoodsInfo", new GetArtifactGoodsInfo());
            tcpPacketQueue.RegisterHandler("onCastingArtifact", new callBackCastingArtifact());
            tcpPacketQueue.RegisterHandler("onChangePlayerName", new onChangePlayerName());
            // "callBackRoomNotExist" goes through RegisterCommonHandler, which takes only the name
            // and no handler object.
            tcpPacketQueue.RegisterCommonHandler("callBackRoomNotExist");
            tcpPacketQueue.RegisterHandler("callBackGetWebGift", new callBackGetWebGift());

            #region AmfClassName
            // dic is the helper's own classNameIndex dictionary, not a copy, so the Clear and Add
            // calls below change that index directly. It maps class name strings found in AMF3
            // data to local types. The Clear keeps Dictionary.Add from throwing on duplicate keys
            // when a second LobbyServer is constructed.
            Dictionary<string, Type> dic = CAmf3Helper.classNameIndex;
            dic.Clear();
            dic.Add("common.net.APC", typeof(common.net.APC));
            dic.Add("bean.UserInfo", typeof(UserInfo));
            dic.Add("bean.BagBean", typeof(BagBean));
            dic.Add("bean.FastSettingBean", typeof(FastSettingBean));
            dic.Add("bean.StorageBean", typeof(StorageBean));
            dic.Add("bean.RankUserBean", typeof(RankUserBean));
            dic.Add("common.template.bean.ShopInfo", typeof(ShopInfo));
            dic.Add("bean.ChannelInfo", typeof(ChannelInfo));
            dic.Add("bean.ClientRoom", typeof(ClientRoom));
            dic.Add("bean.ClientRoomUser", typeof(ClientRoomUser));
            // Two incoming names, "bean.RoomInfoEx" and "bean.RoomInfo", both map to RoomInfo. The
            // keys differ, so Add accepts both.
            dic.Add("bean.RoomInfoEx", typeof(RoomInfo));
            dic.Add("bean.RoomInfo", typeof(RoomInfo));
            dic.Add("bean.RoomUserWeaponInfo", typeof(RoomUserWeaponInfo));
            dic.Add("bean.LogRaceBattleReportInfo", typeof(LogRaceBattleReportInfo));
            dic.Add("bean.Rank", typeof(Rank));
            dic.Add("bean.ClientSignInBean", typeof(ClientSignInBean));
            dic.Add("bean.SignGiftStatusBean", typeof(SignGiftStatusBean));
            dic.Add("bean.ClientRaceBattleBean", typeof(ClientRaceBattleBean));
            dic.Add("bean.ClientBattleReport", typeof(ClientBattleReport));
            dic.Add("bean.HeavenGoodsBean", typeof(HeavenGoodsBean));
            dic.Add("bean.ClientUserReport", typeof(ClientUserReport));
            dic.Add("bean.MultiCampaignData", typeof(MultiCampaignData));
            dic.Add("bean.TeamData", typeof(TeamData));
            dic.Add("netdata.RoomData", typeof(RoomData));
            dic.Add("bean.WeaponUnlockBean", typeof(WeaponUnlockBean));
            dic.Add("bean.LogBattleReportInfo", typeof(LogBattleReportInfo));
            dic.Add("bean.ClientDailyTaskBean", typeof(ClientDailyTaskBean));
            dic.Add("bean.DailyTaskData", typeof(DailyTaskData));
            dic.Add("bean.DailyTaskAwardBean", typeof(DailyTaskAwardBean));
            dic.Add("bean.ClientRankBean", typeof(ClientRankBean));
            dic.Add("bean.CountryRankBean", typeof(CountryRankBean));
            dic.Add("bean.AnnounceInfo", typeof(AnnounceInfo));
            dic.Add("bean.CommonCharInfo", typeof(CommonCharInfo));
            dic.Add("bean.ClientWeaponStorageBean", typeof(WeaponStorageBean));
            dic.Add("bean.MailBean", typeof(MailBean));
            dic.Add("bean.ClientRaceRoom", typeof(ClientRaceRoom));
            dic.Add("bean.LoginRaceUser", typeof(LoginRaceUser));
            dic.Add("bean.ClientRaceUserOverviewInfo", typeof(ClientRaceUserOverviewInfo));
            dic.Add("bean.ClientChatMessageBean", typeof(ClientChatMessageBean));
            dic.Add("bean.OnlineCharBaseInfo", typeof(OnlineCharBaseInfo));
            dic.Add("bean.ClientLogRecentBattleBean", typeof(ClientLogRecentBattleBean));
            dic.Add("com.net.thrift.Thrift_LuckyRankInfoBean", typeof(Thrift_LuckyRankInfoBean));
            dic.Add("bean.ClientEveryDayMissionBean", typeof(ClientEveryDayMissionBean));
            dic.Add("bean.ClientGlobalMatchResp", typeof(ClientGlobalMatchResp));
            dic.Add("bean.LogWeaponTreasureLuckyBean", typeof(LogWeaponTreasureLuckyBean));
            dic.Add("bean.ClientTeamUserBean", typeof(ClientTeamUserBean));
            dic.Add("bean.ClientTeamBean", typeof(ClientTeamBean));
            dic.Add("bean.ClientTeamRankBean", typeof(ClientTeamRankBean));
            dic.Add("bean.TeamSearchUserBean", typeof(TeamSearchUserBean));
            dic.Add("bean.TeamApplyBean", typeof(TeamApplyBean));

            // The outgoing index runs the other way, from Type to name. Because RoomInfo has two
            // incoming names, its outgoing name has to be chosen explicitly, and here RoomInfo is
            // written out as "bean.RoomInfo".
            CAmf3Helper.sendClassNameIndex.Clear();
            CAmf3Helper.sendClassNameIndex.Add(typeof(RoomInfo), "bean.RoomInfo");
            #endregion
        }
        /// <summary>
        /// The owner must call this repeatedly. The receive callback only enqueues, so queued
        /// packets reach their handlers inside this call; nothing is dispatched while the state is
        /// anything but Connected.
        /// </summary>
        public void Update()
        {
            if (State == LobbyServerState.Connected)
            {
                // The queue's currentMessageType is set before both handling calls, so both passes
                // run with LobbyTcp.
                tcpPacketQueue.currentMessageType = PacketQueue.MessageType.LobbyTcp;
                tcpPacketQueue.HandlePackets();
                // Both queues are drained in one Update. The Plus queue holds only the three
                // announcement and bugle message names routed to it in tcpSocketReceive.
                tcpPacketQueue.HandlePacketsPlus();
            }

            // Checked after packet handling. Example: Connect("host", 9000, "someCall", args)
            // leaves _sendFunName as "someCall". The first Update after tcpSocketConnect sets
            // Connected sends it, and later Updates see "" and skip it.
            if (State == LobbyServerState.Connected && !String.IsNullOrEmpty(_sendFunName))
            {
                SendTcpData(_sendFunName, _sendArrayList);
                _sendFunName = "";
            }
        }

        /// <summary>
        /// Drains only the Plus queue, so announcement and bugle messages can be handled without
        /// dispatching anything in the main queue.
        /// </summary>
        public void UpdatePlus()
        {
            if (State == LobbyServerState.Connected)
            {
                tcpPacketQueue.HandlePacketsPlus();
            }
        }

        /// <summary>
        /// Returns right after starting the socket connect; the result arrives later through
        /// tcpSocketConnect and ConnectEvent. funname and _arrayList describe one request to send
        /// after connecting, and timerOn is only stored in TimerOn.
        /// </summary>
        public void Connect(string remoteAddress, int remoteTcpPort, string funname = "", System.Collections.ArrayList _arrayList = null, bool timerOn = false)
        {
            // An empty or null address, or a port of 0 or below, fails at once through
            // ConnectEvent. It touches neither the state nor the socket, so the state stays as it
            // was.
            if (String.IsNullOrEmpty(remoteAddress) || remoteTcpPort <= 0)
            {
                if (ConnectEvent != null)
                    ConnectEvent(LobbyServerConnectStatus.Failed, "启动参数错误");
                return;
            }
            // The pending request is stored before the socket connect starts, so it is in place
            // before any connect callback can run.
            _sendFunName = funname;
            _sendArrayList = _arrayList;
            // State becomes Connecting here; Update and heartBeat do nothing until
            // tcpSocketConnect moves it to Connected.
            state = LobbyServerState.Connecting;
            TimerOn = timerOn;

            tcpSocket.Connect(remoteAddress, remoteTcpPort);
        }

        /// <summary>
        /// Wraps the call as an APC whose functionName is methodName and whose parameters are the
        /// items of sendData in order. It encodes that with apctoAMF3 and writes the bytes to the
        /// socket. A null sendData sends a call with no parameters.
        /// </summary>
        public void SendTcpData(string methodName, System.Collections.ArrayList sendData)
        {
            // Checks the socket itself rather than state, so a send is refused whenever the socket
            // reports it is not connected, even if state still says Connected.
            if (!tcpSocket.IsConnected)
            {
                Debug.LogError("SendTcpData return with tcpSocket.IsConnected ==false!! ");
                DisConnectCount++;
                // Example: starting from 0, the first two refused sends only log, leaving the
                // count at 1 and then 2. The third makes it 3, raises "disconnectLobbyTcpSocket"
                // and calls stop(). Every later refused send does the same, since the count stays
                // above 2.
                if (DisConnectCount > 2)
                {
                    EventManager.Instance.RaiseEvent("disconnectLobbyTcpSocket", null, null, true);
                    stop();
                }
                return;
            }

            APC ret = new APC();
            ret.functionName = methodName;
            // A null list, as heartBeat passes, skips the loop instead of throwing in foreach.
            if (sendData != null)
                foreach (object obj in sendData)
                {
                    ret.parameters.Add(obj);
                }

            byte[] buf = CAmf3Helper.apctoAMF3(ret);

            tcpSocket.Send(buf);
        }

        /// <summary>
        /// On an instance already in Disconnect this returns without calling tcpSocket.Disconnect
        /// or clearing the queue again. From Connecting or Connected it goes through stop().
        /// </summary>
        public void Disconnect()
        {
            if (state == LobbyServerState.Disconnect) return;
            stop();
        }

        /// <summary>
        /// Sends only while Connected, so a heartbeat during Connecting never reaches SendTcpData
        /// and cannot add to DisConnectCount.
        /// </summary>
        public void heartBeat()
        {
            if (state == LobbyServerState.Connected)
            {
                SendTcpData("heartBeat", null);
            }
        }

        public int LocalTcpPort { get { return tcpSocket.LocalPort; } }

        /// <summary>
        /// Only stored and returned here; nothing else in this class reads it.
        /// </summary>
        public int ConnectionID { get { return connectionID; } set { connectionID = value; } }
        #region tcpSocket event deal method

        /// <summary>
        /// code is the socket's connect result, where 0 means success; socketMessage is passed on
        /// to listeners only on failure.
        /// </summary>
        private void tcpSocketConnect(int code, int socketCode, string socketMessage)
        {
            Debug.Log("tcpSocketConnect  : 0");
            if (code == 0)
            {
                // BeginReceive and the Connected state are both set before ConnectEvent runs. A
                // listener can therefore send or heartbeat right away, and replies are already
                // being received.
                tcpSocket.BeginReceive();
                state = LobbyServerState.Connected;
                if (ConnectEvent != null)
                        ConnectEvent(LobbyServerConnectStatus.Successed, "");
            }
            else
            {
                Debug.Log("tcpSocketConnect  : 1  !!!!" + code);
                // On failure the state is still Connecting, so Disconnect passes its guard, and
                // stop() resets the socket, queue and decoder before listeners hear of the failure
                // with the socket's message.
                Disconnect();
                if (ConnectEvent != null)
                    ConnectEvent(LobbyServerConnectStatus.Failed, socketMessage);                
            }
        }

        /// <summary>
        /// Called when the socket closes. Example: phase P, code 10054 and message "reset" produce
        /// "phase(P), code(10054), message(reset)", which is passed to DisconnectEvent.
        /// </summary>
        private void tcpSocketDisconnect(CloseType type, SocketPhase phase, int socketCode, string socketMessage)
        {
            string error = "";
            error += "phase(" + phase.ToString() + "), ";
            error += "code(" + socketCode + "), ";
            error += "message(" + socketMessage + ")";

            // Only a drop from Connected tears down and may raise "disconnectLobby". If the state
            // is already Disconnect, as after stop(), this part is skipped and only
            // DisconnectEvent fires, so a shutdown that was already handled does not raise the
            // global event again.
            if (state == LobbyServerState.Connected)
            {
                stop();
                // Compares names, so an extra LobbyServer that is not the manager's current Server
                // disconnects without the global event.
                if (this.ServerName == LobbyManager.Instance.Server.ServerName)
                    EventManager.Instance.RaiseEvent("disconnectLobby", null, null, true);
            }


            if (DisconnectEvent != null)
                DisconnectEvent(type, error);
        }

        /// <summary>
        /// Runs from the socket's receive callback. It decodes and enqueues but handles nothing,
        /// leaving dispatch to Update and UpdatePlus.
        /// </summary>
        private void tcpSocketReceive(int len, byte[] data)
        {
            System.Collections.ArrayList packets;
            lock (tcpLockObject)
            {
                // The factory takes the byte count and buffer and returns an ArrayList of
                // TcpPacket objects; the loop below handles any count, including none.
                packets = tcpPacketFactory.ReceiveAmfData(len, data);

            }
            foreach (TcpPacket tcpPacket in packets)
            {
                // A null function name only skips the log line; the packet is still queued.
                if (tcpPacket.FunctionName != null)
                {                    
                    Debug.Log("reciveTcpPack funName " + tcpPacket.FunctionName);
                }

                // These three names go to the Plus queue, which UpdatePlus can drain on its own.
                // Every other packet, including one with a null name, goes to the main queue.
                if (tcpPacket.FunctionName == "callBackGetAnnounceList" || tcpPacket.FunctionName == "callBackPushAnnounceList" || tcpPacket.FunctionName == "onPushMessageByBugleType")
                {
                    tcpPacketQueue.AddPacketPlus(tcpPacket);
                }
                else
                    tcpPacketQueue.AddPacket(tcpPacket);
            }
        }
        #endregion

        /// <summary>
        /// Sets the state first, so Update, heartBeat, Disconnect and tcpSocketDisconnect see
        /// Disconnect from then on. Clearing the queue drops packets of the old connection so they
        /// are not dispatched after a reconnect, and resetting the factory keeps leftover decoding
        /// state out of the next stream. It leaves _sendFunName, DisConnectCount and event
        /// subscribers as they are.
        /// </summary>
        private void stop()
        {

            state = LobbyServerState.Disconnect;
            tcpSocket.Disconnect();
            tcpPacketQueue.Clear();
            tcpPacketFactory.Reset();
        }
    }
}
