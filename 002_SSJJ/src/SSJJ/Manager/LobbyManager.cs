/*
 * Holds the lobby client's shared state in one eagerly created instance: the player's user info,
 * inventory and bags, the current room and its users, battle reports and proxies for shop, mail,
 * friends and other features. Calls go out through two LobbyServer connections, one for login or
 * lobby traffic and one for the room server. When a call is made while a connection is down, it
 * triggers a reconnect or raises a disconnect event. After login, callRemoteArray(true) starts a
 * staged sequence of initial data requests, and response handlers in this class move it forward
 * one stage at a time. The rest of the class works on the data held here: it resolves game-mode
 * rules and maps from XML-loaded tables, tracks room membership and teams, sorts end-of-match
 * reports, assigns titles as bit flags, and applies experience and level changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SSJJ.Lobby;
using SSJJ.Server;
using SSJJ.Util;
using SSJJ;
using SSJJ.Login;
using SSJJ.Channel;
using SSJJ.Model;
using SSJJ.Event;
using SSJJ.Battle;
using UnityEngine;
using Loader;

namespace SSJJ.Manager
{
    public partial class LobbyManager
    {
        public static long sysTime = 20150728;
        public static string md5key = "YOUR_MD5_KEY";
        /// <summary>
        /// The lobby starts in the Login state until State is assigned.
        /// </summary>
        private LobbyState state = LobbyState.Login;
        /// <summary>
        /// Created when the class is first used and never replaced, so every caller of Instance
        /// shares the same fields for the whole session.
        /// </summary>
        private static LobbyManager instance = new LobbyManager();
        /// <summary>
        /// Static counter that clearData sets back to 0.
        /// </summary>
        public static int lobbySceneCount = 0;
        public LobbyScene Scene;
        public RaceBattleData raceBattleData = null;
        public string username;
        public UserInfo userInfo;
        public string token;
        public List<ShopInfo> shopinfos;
        public ClientRoomUser roomUser;
        public RoomInfo RoomInfo;
        public ClientBattleReport curBattleReport = null;    //current report
        /// <summary>
        /// Filled by InitXml. An empty table is the signal that the XML data has not been loaded
        /// yet.
        /// </summary>
        public Hashtable tpDataList = new Hashtable();
        /// <summary>
        /// Keyed by game-mode id, with GameModeRuleVO values. Rule lookups read it by key, and
        /// sub-mode lookups scan all of it for matching parentId.
        /// </summary>
        public Hashtable gameModelProxy = new Hashtable();
        /// <summary>
        /// Keyed by scene id with MapVO values, as read by getMapById and getMapName.
        /// </summary>
        public Hashtable mapProxy = new Hashtable();
        /// <summary>
        /// Keyed by mode id. Each value is a Hashtable whose "mapList" entry getMapDpByGameMode
        /// returns.
        /// </summary>
        public Hashtable mapSortProxy = new Hashtable();
        /// <summary>
        /// Holds ClientRoomUser entries. SetRoomUserList replaces the whole list object rather than
        /// copying into it.
        /// </summary>
        public ArrayList RoomUserList = new ArrayList();
        public Hashtable heroWeapData = new Hashtable();
        /// <summary>
        /// Null until setWeaponUnlock builds it, and set back to null by clearData.
        /// </summary>
        public Dictionary<int, int> weaponUnlocks;
        public int ChannelType;
        public int countryTimeBegin;
        public int countryTimeEnd;
        public int channelId;
        public ChannelInfo currChannel;
        public static TextAttribute[] honorList;
        /// <summary>
        /// Keyed by raceType, and rebuilt from scratch by setBattleReportInfos on each call.
        /// </summary>
        public Dictionary<int, LogBattleReportInfo> BattleReportInfos;
        public Dictionary<int, LogBattleReportInfo> CountryBattleReportInfos;
        public Dictionary<int, LogRaceBattleReportInfo> RaceBattleReportInfos;
        /// <summary>
        /// Its users list holds LoginRaceUser entries, which bFindInRaceUserList searches.
        /// </summary>
        public MatchProxy RaceMatchProxy = new MatchProxy();
        public long _InviteRoomId = 0;

        public ArrayList raceCallBackStateList = new ArrayList();
        public int TaskGotoModelType = 0;
        public SignInProxy signInProxy = new SignInProxy();
        public ShopProxy shopProxy = new ShopProxy();
        public TeamProxy teamProxy = new TeamProxy();
        public WarehouseProxy warehouseProxy = new WarehouseProxy();

        /// <summary>
        /// Private, so the static instance is the only LobbyManager.
        /// </summary>
        private LobbyManager()
        {
            shopinfos = new List<ShopInfo>();
        }

        /// <summary>
        /// Orders GameModeRuleVO entries by ascending sortIndex, taking the difference of the two
        /// indexes as the sign.
        /// </summary>
        private class SortGameModel : IComparer
        {
            int IComparer.Compare(object a, object b)
            {
                // Both arguments must be GameModeRuleVO, or the casts throw.
                return ((GameModeRuleVO)a).sortIndex - ((GameModeRuleVO)b).sortIndex;
            }
        }

        /// <summary>
        /// Plain wrapper over state. Assigning Idle runs an empty branch, so every value is simply
        /// stored.
        /// </summary>
        public LobbyState State
        {
            set
            {
                state = value;
                if (state == LobbyState.Idle)
                {
                }
            }
            get
            {
                return state;
            }
        }
        /// <summary>
        /// Global access point to the single manager.
        /// </summary>
        public static LobbyManager Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Loads the template, game-mode and map tables only once: the load runs while tpDataList
        /// is still empty, and after that the guard skips it.
        /// </summary>
        public void InitXml()
        {
            if (tpDataList.Count == 0)
            {
                XmlReader.Instance.initXml(tpDataList);
                GameModeProxy.Instance.parseXML(gameModelProxy);
                MapProxy.Instance.parseXML(mapProxy, mapSortProxy);
            }
        }

        /// <summary>
        /// Fire-and-forget call on the login connection. When it is not connected, nothing is sent
        /// and a "disconnectLobby" event is raised instead.
        /// </summary>
        public void callRemote(string funName, ArrayList _params = null)
        {
            if (Server.State == LobbyServerState.Connected)
            {
                Server.SendTcpData(funName, _params);
                Debug.Log( "callRemote " + funName);
            }
            else
                EventManager.Instance.RaiseEvent("disconnectLobby", null, null, true);
        }

        /// <summary>
        /// Sends a request and calls callBack once with the first response event named
        /// responseName, or calls onTimeOut after timeout seconds. The response handler is
        /// registered before the send, so an early reply is not missed.
        /// </summary>
        public void callRemoteAndWaitForResponse(string funName, ArrayList args, string responseName, Action<ArrayList> callBack, int timeout = 5, Action onTimeOut = null)
        {
            Server.tcpPacketQueue.RegisterCommonHandler(responseName);
            callRemote(funName, args);
            CoroutineTaskManager.CoroutineTask timeOutTask = null;
            Action<ArrayList> cb = null;
            // Removes itself after running and stops the timer, so a late timeout cannot also
            // fire. timeOutTask may still be null if the response arrives before the timer is
            // created, which is why it is checked.
            cb = (resp) =>
            {
                callBack(resp);
                EventDispatcher.RemoveEventListener<ArrayList>(responseName, cb);
                if (timeOutTask != null) timeOutTask.Stop();
            };
            EventDispatcher.AddEventListener<ArrayList>(responseName, cb);
            // On expiry the listener is removed, so a reply that arrives later is ignored. If
            // callRemote found the connection down, nothing was sent and this timeout path is the
            // only one that runs.
            timeOutTask = MonoSingleton<CoroutineTaskManager>.Instance.WaitSecondTodo(() =>
            {
                EventDispatcher.RemoveEventListener<ArrayList>(responseName, cb);
                if(onTimeOut!=null)
                    onTimeOut();
            }
            , timeout);
        }

        /// <summary>
        /// Packs the variadic arguments into an ArrayList. Unlike callRemote, a disconnected state
        /// passes the call name and arguments to ConnectLoginServer with the timer flag set,
        /// instead of raising an event.
        /// </summary>
        public void callRemoteParams(string funName, params object[] para)
        {
            ArrayList _params = new ArrayList();
            for(int i=0;i<para.Length;i++)
                _params.Add(para[i]);
            if (Server.State == LobbyServerState.Connected)
            {
                Server.SendTcpData(funName, _params);
                Debug.Log( "callRemote " + funName);
            }
            else
            {
                Debug.Log( "reconnectLogin1111 "+funName);
                ConnectLoginServer(funName, _params, true);
            }             
        }

        /// <summary>
        /// Room-server counterpart of callRemoteParams. When disconnected, it reconnects to the
        /// room server and hands over the pending call.
        /// </summary>
        public void callRemoteRoom(string funName, ArrayList _params = null)
        {
            Debug.Log("callRemoteRoomServer " + funName);
            if (RoomServer.State == LobbyServerState.Connected)
            {
                RoomServer.SendTcpData(funName, _params);
            }
            else
            {
                Debug.Log( "reconnectRoom1111");
                ConnectRoomServer(funName,_params , true);
            }
        }

        /// <summary>
        /// Only disconnects an already connected login server. Any other state is left alone.
        /// </summary>
        public void DisConnectLoginServer()
        {
            if (Server.State == LobbyServerState.Connected)
            {
                Server.Disconnect();
            }
        }

        /// <summary>
        /// Reads the address from LoginManager's static fields at call time, so changes made there
        /// before this call take effect.
        /// </summary>
        public void ConnectLoginServer(string funname=null, ArrayList _arrayList = null, bool timerOn = false)
        {
            string ip = LoginManager.serverIp;
            int port = LoginManager.serverPort;
            Server.Connect(ip, port, funname, _arrayList, timerOn);
            Debug.Log("Connect   " + ip + " " + port);
        }

        /// <summary>
        /// Same as ConnectLoginServer but for the room server address, and every argument is
        /// required.
        /// </summary>
        public void ConnectRoomServer(string funname, ArrayList _arrayList, bool timerOn)
        {
            string ip = LoginManager.roomServerIp;
            int port = LoginManager.roomServerPort;
            RoomServer.Connect(ip, port, funname, _arrayList, timerOn);
            Debug.Log("RoomServer Connect   " + ip + " " + port);
        }

        public void Start()
        {

        }

        /// <summary>
        /// Pumps both connections and then runs any cached requests, in that order, so requests
        /// queued during a disconnect run after the connections have processed their state.
        /// </summary>
        public void Update()
        {
            Server.Update();
            RoomServer.Update();
            CheckRequestCache();
        }

        /// <summary>
        /// A heartbeat that leaves the login connection in Disconnect raises
        /// "disconnectLobbyHeart". The room connection's heartbeat runs either way.
        /// </summary>
        public void heartBeat()
        {
            Server.heartBeat();
            if (Server.State == LobbyServerState.Disconnect)
            {
                EventManager.Instance.RaiseEvent("disconnectLobbyHeart", null, null,true);
            }
            RoomServer.heartBeat();
        }
        
        public void unEquipDecoration(long id)
        {
            setEquipSelectFlag(id, 0);                
        }

        public void EquipDecoration(long id)
        {
            setEquipSelectFlag(id, 1);
        }

        /// <summary>
        /// Finds the avatar by the bean's own id field rather than the dictionary key, and sets
        /// only the first match. An unknown id changes nothing.
        /// </summary>
        private void setEquipSelectFlag(long id, int flag)
        {
            Dictionary<long, StorageBean> dict = Instance.userInfo.avatars;
            StorageBean sb;
            foreach (KeyValuePair<long, StorageBean> item in dict)
            {
                sb = item.Value;
                if (sb.id == id)
                {
                    sb.selectFlag = flag;
                    break;
                }
            }
        }
        /// <summary>
        /// Same search as setEquipSelectFlag, but over userInfo.stuffs.
        /// </summary>
        public void onSelectItem(long id, int flag)
        {
            Dictionary<long, StorageBean> dict = Instance.userInfo.stuffs;
            StorageBean sb;
            foreach (KeyValuePair<long, StorageBean> item in dict)
            {
                sb = item.Value;
                if (sb.id == id)
                {
                    sb.selectFlag = flag;
                    return;
                }
            }
        }

        /// <summary>
        /// Looks up the item by its id as a string key, then finds its bag through equipedBag as an
        /// index into bagBeanVec. The item must currently be equipped, or the index lookup fails.
        /// </summary>
        public void onUnequip(long id)
        {
            StorageBean sb = (StorageBean)userInfo.storageMap[id.ToString()];
            int t = sb.equipedBag;
            BagBean bb = (BagBean)userInfo.bagBeanVec[t];
            // Slots are checked in the order master, secondary, melee. Any id not found in those
            // three is taken to be in boom1, which is then cleared.
            if (bb.masterWeapon == id)
                bb.masterWeapon = 0;
            else if (bb.secondaryWeapon == id)
                bb.secondaryWeapon = 0;
            else if (bb.closedWeapon == id)
                bb.closedWeapon = 0;
            else
                bb.boom1 = 0;
            sb.equipedBag = -1;
        }

        /// <summary>
        /// Records the bag on the storage item first, then puts the id into the bag slot chosen by
        /// the weapon template's type. The id is narrowed from long to int for the slot.
        /// </summary>
        public void onEquip(int bagID, long wpID)
        {
            StorageBean sb = (StorageBean)userInfo.storageMap[wpID.ToString()];
            sb.equipedBag = bagID;

            BagBean bb = (BagBean)userInfo.bagBeanVec[bagID];
            TplShopWeaponItem w = TplManager.Instance.getShopWeapon()[sb.tid];
            // Types 1 to 4 map to master, secondary, melee and grenade slots. Any other type
            // leaves the bag unchanged while equipedBag still points at it.
            switch (w.type)
            {
                case 1:
                    bb.masterWeapon = (int)wpID;
                    break;
                case 2:
                    bb.secondaryWeapon = (int)wpID;
                    break;
                case 3:
                    bb.closedWeapon = (int)wpID;
                    break;
                case 4:
                    bb.boom1 = (int)wpID;
                    break;
            }
        }

        /// <summary>
        /// 获取当前装备的武器
        /// </summary>
        /// <param name="id">当前武器ID</param>
        /// <returns>武器物品</returns>
        private TplShopWeaponItem GetWeaponTemp(long id)
        {
            // An id of 0 means an empty slot and gives null. Any other id must exist in storageMap
            // and have a template.
            if (id == 0)
                return null;
            StorageBean sb = (StorageBean)userInfo.storageMap[id.ToString()];
            int tid = sb.tid;
            TplShopWeaponItem w = TplManager.Instance.getShopWeapon()[tid];
            return w;    
        }

        /// <summary>
        /// 从服务器获取商城商品列表
        /// </summary>
        public void initShopInfo()
        {
            // Requests both the normal and the welfare shop lists. The replies arrive
            // asynchronously through the shop proxy.
            shopProxy.callServerShopInfo();
            shopProxy.callServerWelfareShopInfo();
        }
        /// <summary>
        /// 获取服务器返回的商城列表
        /// </summary>
        /// <param name="arl"></param>
        public void setShopinfos(ArrayList arl)
        {
            // Also advances the staged init sequence by one stage. Entries are appended to
            // shopinfos, which is never cleared here, so repeated replies add up. A null list only
            // advances the sequence.
            callRemoteArray();
            if (arl != null)
            {
                foreach (ShopInfo item in arl)
                {
                    shopinfos.Add(item);
                }
            }
        }

        /// <summary>
        /// 添加商品
        /// </summary>
        /// <param name="para"></param>
        public void addstorage(ArrayList para)
        {
            // The first element must be a StorageBean. Its creation and expiry times are logged
            // before it is added to userInfo.
            StorageBean sb = para[0] as StorageBean;
            Debug.Log( LobbyTimeManager.Instance.long2DateTime(sb.time));
            Debug.Log( LobbyTimeManager.Instance.long2DateTime(sb.expiredTime));
            userInfo.addStorage(sb);
        }

        /// <summary>
        /// 删除改物品
        /// </summary>
        /// <param name="id"></param>
        public void DeleteStorage(double id)
        {
            // The id arrives as a double and is truncated to long before it is used as a string
            // key. Unknown ids are ignored.
            long lid = (long)id;
            if (userInfo.storageMap.ContainsKey(lid.ToString()))
                userInfo.deleteStorageItem(lid);
        }

        /// <summary>
        /// 购买失败
        /// </summary>
        /// <param name="ret">购买返回码</param>
        public void executeBuyFailed(int ret)
        {
            // The return code is not used. The same message is shown for every failure.
            CommonManager.Instance.popWordY("购买失败", -100);
        }
        
        /// <summary>
        /// Returns null both when the id is absent and when the entry is not a MapVO.
        /// </summary>
        public MapVO getMapById(int sceneId)
        {
            MapVO mapVO = mapProxy[sceneId] as MapVO;
            if (mapVO != null)
            {
                return mapVO;
            }
            return null;
        }

        string getStr(int id)
        {
            return LanguageManager.GetString( id);
        }

        /// <summary>
        /// Falls back to the localized default map name when no MapVO is found for the scene.
        /// </summary>
        public String getMapName(int sceneId)
        {
            MapVO mapVO = mapProxy[sceneId] as MapVO;
            if (mapVO != null)
                return mapVO.name;
            return getStr((int)Languages.MapDefName);
        }

        /// <summary>
        /// Thin alias for getRuleByGameModeId.
        /// </summary>
        public Hashtable getRuleDpByGameMode(int type)
        {
            Hashtable ruleTb = getRuleByGameModeId(type);
            return ruleTb;
        }
        /// <summary>
        /// 根据模式取模式的规则
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public Hashtable getRuleByGameModeId(int type)
        {
            // Modes whose parentId is not 1 inherit their parent's rules. The merge is written
            // back into modeVO.rules, so it persists in the shared table for later calls.
            GameModeRuleVO modeVO = gameModelProxy[type] as GameModeRuleVO;
            if (modeVO.parentId != 1)
            {
                GameModeRuleVO pModeVO = gameModelProxy[modeVO.parentId] as GameModeRuleVO;

                // The merge is skipped once the child has as many rules as the parent, and always
                // for mode 34. Example: a child with one rule under a parent with three gets the
                // parent's entries added.
                if (modeVO.rules.Count != pModeVO.rules.Count && modeVO.id != 34)//小鸡快跑没有胜利局数
                {
                    modeVO.rules = concatParentRulesToChildRules(pModeVO.rules, modeVO.rules);
                }
            }
            return modeVO.rules;
        }
        /// <summary>
        /// 合并父类和子类的规则数据
        /// </summary>
        /// <param name="tb1">父类规则</param>
        /// <param name="tb2">合并后的子类规则</param>
        /// <returns></returns>
        public Hashtable concatParentRulesToChildRules(Hashtable tb1, Hashtable tb2)
        {
            // Every key of tb1 ends up in tb2 holding tb1's value, and keys only tb2 has are kept.
            // tb2 is changed in place and returned.
            foreach (DictionaryEntry item in tb1)
            {
                if (tb2[item.Key] == null || tb2[item.Key] != item.Value)
                {
                    tb2[item.Key] = item.Value;
                }
            }
            return tb2;
        }
        /// <summary>
        /// 取模式规则
        /// </summary>
        /// <param name="gametype"></param>
        /// <returns></returns>
        public Hashtable getRulesList(int gametype)
        {
            Hashtable ruleDp = getRuleDpByGameMode(gametype);
            return ruleDp;
        }
        /// <summary>
        /// 取规则的各个选项值
        /// </summary>
        /// <param name="gameModeId"></param>
        /// <param name="ruleType"></param>
        /// <returns></returns>
        public ArrayList getRuleValueDp(int gameModeId, int ruleType)
        {
            // Modes 5 and 50 to 59 (integer division by 10 gives 5) choose by ruleType: 1 gives
            // the personal kill options and 2 gives the time options. Any other ruleType falls
            // through to null.
            if (gameModeId == 5 || gameModeId / 10 == 5)
            {
                if (ruleType == 1)
                {
                    return GameModeProxy.Instance.personFightKillNumDp;
                }
                else if (ruleType == 2)
                {
                    return GameModeProxy.Instance.timeDp;
                }
            }
            else if (gameModeId == 2 ||
                gameModeId == 6 ||
                gameModeId == 7 ||
                gameModeId == 8 ||
                gameModeId == 12 ||
                gameModeId == 13 ||
                gameModeId == 14 ||
                gameModeId == 15 ||
                gameModeId == 16 ||
                gameModeId == 17 ||
                gameModeId == 20 ||
                gameModeId == 23 ||
                gameModeId == 26 ||
                gameModeId == 27 ||
                gameModeId == 29 ||
                gameModeId == 34)
            {
                // Round-based modes return the round options whatever ruleType is.
                return GameModeProxy.Instance.roundNumDp;
            }
            else if (gameModeId == 19 || gameModeId == 35 || gameModeId == 36)
            {
                return GameModeProxy.Instance.bigHeadRoundNumDp;
            }
            else if (gameModeId == 9 || gameModeId == 10)
            {
                // Modes 9 and 10 have no selectable rule values, so an empty list is returned
                // rather than null.
                return new ArrayList();
            }
            else
            {
                if (ruleType == 1)
                {
                    return GameModeProxy.Instance.killNumDp;
                }
                else if (ruleType == 2)
                {
                    return GameModeProxy.Instance.timeDp;
                }
            }
            // Reached only when a branch that tests ruleType is given a ruleType other than 1 or
            // 2.
            return null;
        }

        public string getRuleText(int gametype, int rule)
        {
            // Modes 10 and 9 have fixed localized texts. Other modes look up the text by rule id
            // in roomIdMap.
            if (gametype == 10)
            {
                return getStr((int)Languages.FirePowerGameRuleText);
            }
            else if (gametype == 9)
            {
                return getStr((int)Languages.ProGameRuleText);
            }
            else if (GameModeProxy.Instance.roomIdMap[rule] != null)
            {
                return GameModeProxy.Instance.roomIdMap[rule] as string;
            }
            // Returned as is, with the placeholder unformatted, when no mapping exists.
            return "默认规则{0}";
        }

        /// <summary>
        /// Builds a display name. A mode with a parent (parentId above 1) shows only its own name,
        /// a PvE mode uses the PvE name, and a top-level mode becomes "parent-child" when a child
        /// is resolved.
        /// </summary>
        public string refreshSubGameMode(int raceType, int subRaceType)
        {
            //取所有模式
            GameModeRuleVO temp = gameModelProxy[raceType] as GameModeRuleVO;
            //判断是否有父类
            if (temp.parentId > 1)
            {
                GameModeRuleVO parent = gameModelProxy[temp.parentId] as GameModeRuleVO;
                return temp.name;
            }
            else if (GameModeProxy.Instance.isPve(temp.id))
            {
                return GameModeProxy.Instance.getPveName(temp.id);
            }
            else
            { 
                ArrayList modeArray = getSubModeDpByGameMode(temp.id);
                // A negative subRaceType selects the first open sub-mode, which has the lowest
                // sortIndex because getSubModeDpByGameMode returns the list sorted.
                if (subRaceType < 0 && modeArray.Count > 0)
                {
                    subRaceType = (modeArray[0] as GameModeRuleVO).id;
                }
                GameModeRuleVO child = gameModelProxy[subRaceType] as GameModeRuleVO;
                if (child != null)
                    return temp.name + "-" + child.name;
                else
                    return temp.name;
            }
        }
        /// <summary>
        /// 根据模式取子模式List
        /// </summary>
        /// <param name="modeId"></param>
        /// <returns></returns>
        public ArrayList getSubModeDpByGameMode(int modeId) //regroup2013/8/30
        {
            // Collects the open modes whose parentId equals modeId, and returns them sorted by
            // ascending sortIndex. An id with no open children gives an empty list.
            ArrayList array = new ArrayList();
            foreach (DictionaryEntry item in gameModelProxy)
            {
                if ((item.Value as GameModeRuleVO).parentId == modeId && (item.Value as GameModeRuleVO).IsOpen)
                {
                    array.Add(item.Value);
                }
            }
            // Only for mode 1004, and only when the table yields no open children, a built-in list
            // of ten sub-modes is used instead. These objects are created fresh on each call and
            // are not added to gameModelProxy.
            if (array.Count == 0 && modeId == 1004)
            {//如果没有取到,需要临时加入数据
                GameModeRuleVO sub1 = new GameModeRuleVO();
                sub1.id = 19;
                sub1.name = "大头英雄";
                sub1.nameCode = "44";
                sub1.parentId = 1004;
                sub1.sortIndex = 1;
                sub1.rules.Add(3, 3);
                sub1.roomName = "大头英雄,战斗也要萌萌哒";
                sub1.newMode = 1;
                sub1.IsOpen = true;
                array.Add(sub1);
                GameModeRuleVO sub2 = new GameModeRuleVO();
                sub2.id = 3;
                sub2.name = "经典团战";
                sub2.nameCode = "126";
                sub2.parentId = 1004;
                sub2.sortIndex = 2;
                sub2.rules.Add(2, 8);
                sub2.rules.Add(1, 40);
                sub2.roomName = "为团队荣耀而战！";
                sub2.newMode = 1;
                sub2.IsOpen = true;
                array.Add(sub2);
                GameModeRuleVO sub3 = new GameModeRuleVO();
                sub3.id = 2;
                sub3.name = "爆破战";
                sub3.nameCode = "86";
                sub3.parentId = 1004;
                sub3.sortIndex = 3;
                sub3.rules.Add(3, 3);
                sub3.roomName = "爆破，对战术的极致挑战！";
                sub3.newMode = 1;
                sub3.IsOpen = true;
                array.Add(sub3);

                GameModeRuleVO sub4 = new GameModeRuleVO();
                sub4.id = 34;
                sub4.name = "小鸡快跑";
                sub4.nameCode = "3547";
                sub4.parentId = 1004;
                sub4.sortIndex = 4;
                sub4.rules.Add(3, 3);
                sub4.roomName = "爆破，对战术的极致挑战！";
                sub4.newMode = 1;
                sub4.IsOpen = true;
                array.Add(sub4);

                GameModeRuleVO sub5 = new GameModeRuleVO();
                sub5.id = 6;
                sub5.name = "变异战";
                sub5.nameCode = "89";
                sub5.parentId = 1004;
                sub5.sortIndex = 5;
                sub5.rules.Add(3, 3);
                sub5.roomName = "变异狂潮，生化战场惊魂！";
                sub5.newMode = 0;
                sub5.IsOpen = true;
                array.Add(sub5);

                GameModeRuleVO sub6 = new GameModeRuleVO();
                sub6.id = 2003;
                sub6.name = "人机对战";
                sub6.nameCode = "131";
                sub6.parentId = 1004;
                sub6.sortIndex = 6;
                sub6.rules.Add(1, 40);
                sub6.roomName = "为团队荣耀而战！";
                sub6.newMode = 1;
                sub6.IsOpen = true;
                array.Add(sub6);
                GameModeRuleVO sub7 = new GameModeRuleVO();
                sub7.id = 29;
                sub7.name = "机甲对决";
                sub7.nameCode = "2676";
                sub7.parentId = 1004;
                sub7.sortIndex = 7;
                sub7.rules.Add(3, 3);
                sub7.roomName = "兄弟们，跟我上！";
                sub7.newMode = 1;
                sub7.IsOpen = true;
                array.Add(sub7);
                GameModeRuleVO sub8 = new GameModeRuleVO();
                sub8.id = 14;
                sub8.name = "终极变异";
                sub8.nameCode = "127";
                sub8.parentId = 1004;
                sub8.sortIndex = 8;
                sub8.rules.Add(3, 3);
                sub8.roomName = "终极变异，活到世界尽头！！";
                sub8.newMode = 0;
                sub8.IsOpen = true;
                array.Add(sub8);
                GameModeRuleVO sub9 = new GameModeRuleVO();
                sub9.id = 10;
                sub9.name = "团队枪王";
                sub9.nameCode = "130";
                sub9.parentId = 1004;
                sub9.sortIndex = 9;
                sub9.roomName = "前进，王者之队！";
                sub9.newMode = 0;
                sub9.IsOpen = true;
                array.Add(sub9);

                GameModeRuleVO sub10 = new GameModeRuleVO();
                sub10.id = 27;
                sub10.name = "赏金爆破";
                sub10.nameCode = "2294";
                sub10.parentId = 1004;
                sub10.sortIndex = 10;
                sub10.rules.Add(3, 5);
                sub10.roomName = "爆破，对战术的极致挑战！";
                sub10.newMode = 0;
                sub10.IsOpen = true;
                array.Add(sub10);
            }
            // Sorting after the fallback means the built-in list also comes out in sortIndex
            // order.
            SortGameModel sg = new SortGameModel();
            array.Sort(sg);
            return array;

        }
        /// <summary>
        /// Finds the local player's entry by global character id. If the player is not in the new
        /// list, roomUser keeps its previous value.
        /// </summary>
        public void SetRoomUserList(ArrayList temp)
        {
            RoomUserList = temp;
            long id = globalCharId();
            foreach (ClientRoomUser item in RoomUserList)
            {
                if (id == item.characterId)
                {
                    roomUser = item;
                    break;
                }
            }
        }

        /// <summary>
        /// cid is turned into a global id using the local player's loginId, so this only matches
        /// users with the same login id prefix.
        /// </summary>
        public bool bFindInRoomUserlist(int cid)
        {
            for (int i = 0; i < RoomUserList.Count; i++)
            {
                if ((RoomUserList[i] as ClientRoomUser).characterId == globalCharID(userInfo.loginId, cid))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 检测该玩家是否在排位赛的匹配队列中
        /// </summary>
        public bool bFindInRaceUserList(int cid)
        {
            // Compares the raw cid with no global-id conversion, unlike the room list check.
            for (int i = 0; i < RaceMatchProxy.users.Count; i++)
            {
                if ((RaceMatchProxy.users[i] as LoginRaceUser).cId == cid)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Clears the list in place and drops the room, the local room user and the hero weapon
        /// data together.
        /// </summary>
        public void clearRoomInfo()
        {
            RoomUserList.Clear();
            RoomInfo = null;
            roomUser = null;
            heroWeapData.Clear();
        }
        /// <summary>
        /// 将玩家加入room
        /// </summary>
        /// <param name="user"></param>
        public bool userJoinRoom(ClientRoomUser user)
        {
            // Rejects a duplicate characterId and returns false. Otherwise it appends the user and
            // returns true.
            foreach (ClientRoomUser item in RoomUserList)
            {
                if (item.characterId == user.characterId)
                {
                    return false;
                }
            }
            RoomUserList.Add(user);
            return true;
        }

        /// <summary>
        /// get客户端限制的房间人数
        /// </summary>
        public int PlayerNumLimit
        {
            // Requires RoomInfo to be set. Rooms with observers allow 16, or 18 when the limit is
            // 16. Other rooms use gameLimitNumber. Except in mode 2003 the result is halved per
            // team. Example: an observer room with limit 16 gives 18 / 2 = 9, and a plain room
            // with limit 10 gives 5.
            get
            {
                RoomInfo f = LobbyManager.Instance.RoomInfo;
                int playerLimit = 16;
                if (f.observerFlag)
                {
                    playerLimit = 16;
                    if (f.gameLimitNumber == 16)
                    {
                        playerLimit = f.gameLimitNumber + 2;
                    }
                }
                else
                {
                    playerLimit = f.gameLimitNumber;
                }
                //人机对战以外的模式人数为总人数的一半
                if (f.raceType != 2003)
                    playerLimit = playerLimit / 2;
                return playerLimit;
            }
        }

        /// <summary>
        /// 改变队伍，
        /// 如果改变队伍的那边已满，则返回 0
        /// </summary>
        /// <returns></returns>
        public int checkChangeTeam(bool changeTeam = true)
        {
            // Counts team 1 (T) and team 2 (CT) and finds the local player's team in one pass over
            // RoomUserList.
            int personT = 0; //T队人数
            int personCT = 0; //CT队人数
            int team = 0;  //自己队伍

            foreach (ClientRoomUser item in RoomUserList)
            {
                if (item.team == 1)
                {
                    personT++;
                }
                else if (item.team == 2)
                {
                    personCT++;
                }
                if (globalCharId() == item.characterId)
                {
                    team = item.team;
                }
            }
            // Returns the opposite team when it still has room under PlayerNumLimit, otherwise 0.
            // A player who is not found, or not on team 1 or 2, also gets 0. With changeTeam false
            // it returns the current team.
            if (changeTeam)
            {
                if (team == 1 && personCT < PlayerNumLimit)
                {
                    return 2;
                }
                else if (team == 2 && personT < PlayerNumLimit)
                {
                    return 1;
                }
                return 0;
            }
            else
            {
                return team;
            }
        }

        /// <summary>
        /// When the player appears more than once, the last entry wins. 0 means not found.
        /// </summary>
        public int checkMyselfTeam()
        {
            int team = 0;  //自己队伍
            foreach (ClientRoomUser item in RoomUserList)
            {
                if (globalCharId() == item.characterId)
                {
                    team = item.team;
                }
            }
            return team;
        }

        /// <summary>
        /// Updates and returns the first user with that id, or returns null if no user matches.
        /// </summary>
        public ClientRoomUser userChangeTeam(long charid, int teamid, bool observer)
        {
            foreach (ClientRoomUser item in RoomUserList)
            {
                if (item.characterId == charid)
                {
                    item.team = teamid;
                    item.observerFlag = observer;
                    return item;
                }
            }
            return null;
        }
        /// <summary>
        /// Removes the leaving user. If roomOwnerId differs from the recorded creator and that user
        /// is in the list, the room's creator id and name are updated to that user.
        /// </summary>
        public void userLeavRoom(long characterId, long roomOwnerId)// use changgeopt
        {
            int i = 0;

            for (int j = 0; j < RoomUserList.Count; j++)
            {
                if ((RoomUserList[j] as ClientRoomUser).characterId == characterId)
                {
                    i = j;
                }

                // This check runs for every entry, including the one that is leaving, before the
                // removal.
                if ((RoomUserList[j] as ClientRoomUser).characterId == roomOwnerId) //房主掉线重新选择一个
                {
                    if (roomOwnerId != RoomInfo.createCharacterId)
                    {
                        ClientRoomUser user = (RoomUserList[j] as ClientRoomUser);
                        RoomInfo.createCharacterId = user.characterId;
                        RoomInfo.createCharName = user.playerName;
                    }
                }

            }
            RoomUserList.RemoveAt(i);
        }

        /// <summary>
        /// typeId becomes readyGame for each id. Entries are converted with Convert.ToInt64, so
        /// boxed ints and doubles both work. The timer is reset to 0.
        /// </summary>
        public void updateUsersStatusArray(ArrayList userlist, int typeId, bool bState)
        {
            for (int i = 0; i < userlist.Count; i++)
            {
                updateUsersStatus(Convert.ToInt64(userlist[i]), typeId, bState);
            }
        }
        /// <summary>
        /// Updates every matching entry, since the loop does not stop at the first match.
        /// </summary>
        public void updateUsersStatus(long charId, int readyGame, bool inGameState, int time = 0)
        {
            for (int i = 0; i < RoomUserList.Count; i++)
            {
                ClientRoomUser user = (RoomUserList[i] as ClientRoomUser);
                if (charId == user.characterId)
                {
                    user.readyGame = readyGame;
                    user.inGameServer = inGameState;
                    user.timer = time;
                }
            }
        }
        /// <summary>
        /// 获取全局唯一characterid
        /// </summary>
        /// <returns></returns>
        public long globalCharId()
        {
            // Combines login id and character id into one number. Example: loginId 3 and
            // characterId 42 give 300000042. The scheme assumes characterId stays below 100000000.
            return 100000000L * userInfo.loginId + userInfo.characterId;
        }

        /// <summary>
        /// 唯一id
        /// </summary>
        /// <param name="did"></param>
        /// <param name="cid"></param>
        /// <returns></returns>
        public long globalCharID(int did, int cid)
        {
            // Same formula as globalCharId for arbitrary ids.
            return 100000000L * did + cid;
        }

        string _weaponName = "";
        /// <summary>
        /// 设置当前镜头下的武器名字
        /// </summary>
        /// <param name="name"></param>
        public void SetShowWeaponName(string name)
        {
            _weaponName = name;
        }
        /// <summary>
        /// 获取当前装备的主武器
        /// </summary>
        /// <returns></returns>
        public string getCurrMainWeaponName()
        {
            // BagIndex is 1-based, hence the minus one. The first non-empty slot is chosen,
            // checking master, secondary, melee and then grenade.
            BagBean t = Instance.userInfo.bagBeanVec[instance.warehouseProxy.BagIndex - 1] as BagBean;
            long weaponId = 0;
            int tid = 0;
            if (t.masterWeapon != 0)
                weaponId = t.masterWeapon;
            else if (t.secondaryWeapon != 0)
                weaponId = t.secondaryWeapon;
            else if (t.closedWeapon != 0)
                weaponId = t.closedWeapon;
            else if (t.boom1 != 0)
                weaponId = t.boom1;
            if (weaponId != 0)
            {
                StorageBean sb = Instance.userInfo.getStorageBeanByID(weaponId);
                tid = sb.tid;
            }
            else
            {
                // With every slot empty, template 9 is used.
                tid = 9;//默认为USP
            }
            TplShopWeaponItem w = TplManager.Instance.getShopWeapon()[tid];
            return w.codeName;
        }

        /// <summary>
        /// 检测是否拥有主武器 
        /// </summary>
        /// <returns></returns>
        public bool checkMainWeapon()
        {
            // True as soon as any bag has a positive master weapon id.
            for (int i = 0; i < userInfo.bagBeanVec.Count; i++)
            {
                BagBean item = userInfo.bagBeanVec[i] as BagBean;
                if (item.masterWeapon > 0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// 获得有主武器的主武器名数据
        /// </summary>
        /// <returns></returns>
        public ArrayList masterWeaponData()
        {
            // Returns distinct code names of hero weapons (heroWeapon == 1) in master slots, in
            // bag order. Each master id must be present in storageMap.
            ArrayList mList = new ArrayList();
            for (int i = 0; i < userInfo.bagBeanVec.Count; i++)
            {
                if ((userInfo.bagBeanVec[i] as BagBean).masterWeapon > 0)
                {
                    BagBean item = userInfo.bagBeanVec[i] as BagBean;
                    StorageBean itemStorage = userInfo.storageMap[item.masterWeapon.ToString()] as StorageBean;
                    int tid = itemStorage.tid;
                    TplShopWeaponItem w = TplManager.Instance.getShopWeapon()[itemStorage.tid];
                    if (w.heroWeapon == 1)
                    {
                        if (!mList.Contains(w.codeName))
                        {
                            mList.Add(w.codeName);
                        }
                    }
                }
            }
            return mList;
        }

        /// <summary>
        /// Expects the mode to be present in mapSortProxy, since the "mapList" entry is read
        /// without a null check.
        /// </summary>
        public Hashtable getMapDpByGameMode(int modeId)
        {
            Hashtable tb = Instance.mapSortProxy[modeId] as Hashtable;
            Hashtable dp = tb["mapList"] as Hashtable;
            return dp;
        }

        /// <summary>
        /// The totals are reset before the null check, so a null payload leaves zeroed totals
        /// rather than the previous ones.
        /// </summary>
        public void setRaceBattleData(System.Object para)
        {
            raceBattleData = new RaceBattleData();
            if (para == null)
                return;
            ArrayList arraylist = para as ArrayList;
            for (int i = 0; i < arraylist.Count; i++)
            {
                Instance.AddRaceBattleData(arraylist[i] as LogRaceBattleReportInfo);
            }
        }
        /// <summary>
        /// 累计排位战数据
        /// </summary>
        /// <param name="val"></param>
        public void AddRaceBattleData(LogRaceBattleReportInfo val)
        {
            // Adds one season record into the running totals. Calling it twice with the same
            // record counts it twice.
            raceBattleData.winNum += val.winNum;
            // Games left early are taken as the gap between started and finished games. Example:
            // 10 started and 7 finished add 3.
            raceBattleData.runNum += Math.Abs(val.startGameNum - val.battleEndNum);
            raceBattleData.killNum += val.killNum;
            raceBattleData.deadNum += val.deadNum;
            raceBattleData.headKillNum += val.headKill;
            raceBattleData.battleNum += val.startGameNum;
            raceBattleData.battleEndNum += val.battleEndNum;
            raceBattleData.seasonStartGameNum += val.seasonStartGameNum;
        }

        /// <summary>
        /// 服务器请求登入日历信息
        /// </summary>
        public void getSignInBean()
        {            
            // Fire-and-forget request. The reply is handled elsewhere.
            Instance.callRemote("getClientSignInBean");
        }

        /// <summary>
        /// 服务器请求任务详细信息
        /// </summary>
        public void getDailyTaskInfo()
        {
            Instance.callRemote("getDailyTaskInfo");
        }
        
        public void getWeaponUnlockFromServer()
        {
            Instance.callRemote("showWeaponUnlock");
        }

        /// <summary>
        /// 根据全局id获取匹配场服务器的单一id
        /// </summary>
        /// <param name="id"></param>
        /// <param name="dId"></param>
        /// <returns></returns>
        public long getMatchCharId(long id, int dId)
        {
            // Reverses the global id scheme for one login id. Example: 300000042 with dId 3 gives
            // 42. A dId of 0 makes the modulus zero and throws.
            return id % (100000000L * dId);
        }
        /// <summary>
        /// 将单局战报内ai战报数据进行降序排列
        /// </summary>
        /// <param name="gameRule"></param>
        public void SortBotReport(int gameRule, int gameType)
        {
            // Copies the bot reports to an array, bubble-sorts it with CompareReportByRule, then
            // refills the same list in place. Swapping only on a strict comparison keeps equal
            // entries in their original order.
            int num = 0;
            ClientUserReport[] _tempReportList = new ClientUserReport[curBattleReport.botReportList.Count];
            foreach (ClientUserReport item in curBattleReport.botReportList)
            {
                _tempReportList[num] = item;
                num++;
            }
            // Each pass moves the entry that CompareReportByRule places last to the end of the
            // unsorted part, so the result runs from best to worst.
            for (int i = 0; i < num; i++)
            {
                for (int x = 0; x < num - i - 1; x++)
                {
                    if (CompareReportByRule(_tempReportList[x], _tempReportList[x + 1], gameRule, gameType))
                    {
                        swap(ref _tempReportList[x], ref _tempReportList[x + 1]);
                    }
                }
            }
            curBattleReport.botReportList.Clear();
            for (int i = 0; i < num; i++)
            {
                curBattleReport.botReportList.Add(_tempReportList[i]);
            }
        }

        /// <summary>
        /// 将游戏战中的玩家排序
        /// </summary>
        /// <param name="tmpReportList"></param>
        /// <param name="gameRule"></param>
        /// <param name="gameType"></param>
        public void SortUserReport(ref IList<ClientUserReport> tmpReportList, int gameRule, int gameType)
        {
            // Same bubble sort as SortBotReport on a caller-supplied list. The list object is
            // cleared and refilled, so other references to it see the new order.
            int num = 0;
            ClientUserReport[] _tempReportList = new ClientUserReport[tmpReportList.Count];
            foreach (ClientUserReport item in tmpReportList)
            {
                _tempReportList[num] = item;
                num++;
            }
            for (int i = 0; i < num; i++)
            {
                for (int x = 0; x < num - i - 1; x++)
                {
                    if (CompareReportByRule(_tempReportList[x], _tempReportList[x + 1], gameRule, gameType))
                    {
                        swap(ref _tempReportList[x], ref _tempReportList[x + 1]);
                    }
                }
            }

            // The array copy is needed because the list is cleared before it is refilled.
            tmpReportList.Clear();
            for (int i = 0; i < num; i++)
            {
                tmpReportList.Add(_tempReportList[i]);
            }
        }

        /// <summary>
        /// 将单局战报内玩家数据进行降序排列
        /// </summary>
        /// <param name="gameRule"></param>
        public void SortUserReport(int gameRule, int gameType)
        {
            // Sorts the current report's user list in place, like SortBotReport.
            int num = 0;
            ClientUserReport[] _tempReportList = new ClientUserReport[curBattleReport.userReportList.Count];
            foreach (ClientUserReport item in curBattleReport.userReportList)
            {
                _tempReportList[num] = item;
                num++;
            }
            for (int i = 0; i < num; i++)
            {
                for (int x = 0; x < num - i - 1; x++)
                {
                    if (CompareReportByRule(_tempReportList[x], _tempReportList[x + 1], gameRule, gameType))
                    {
                        swap(ref _tempReportList[x], ref _tempReportList[x + 1]);
                    }
                }
            }
            curBattleReport.userReportList.Clear();
            for (int i = 0; i < num; i++)
            {
                curBattleReport.userReportList.Add(_tempReportList[i]);
            }
        }
        /// <summary>
        /// 按照根据游戏规则，比较两战报中的阵营和击杀数
        /// </summary>
        /// <param name="date1"></param>
        /// <param name="date2"></param>
        /// <param name="rule"></param>
        /// <returns></returns>
        public bool CompareReportByRule(ClientUserReport date1, ClientUserReport date2, int rule, int gameType)
        {
            // Returns true when date1 should come after date2. Personal games (gameType 1) sort by
            // personalPerf descending, and rules 6 and 14 by score descending.
            bool res = false;
            if (gameType == 1)
            {
                res = date1.personalPerf < date2.personalPerf;
            }
            else
            {
                switch (rule)
                {
                    case 6:
                        res = date1.score < date2.score;
                        break;
                    case 14:
                        res = date1.score < date2.score;
                        break;
                    case 5:
                        res = date1.killNum < date2.killNum;
                        break;
                    // Default ordering: the higher team number comes first, so team 2 is placed
                    // ahead of team 1, and within a team kills are descending. Example: a team 1
                    // entry before a team 2 entry gives true and is swapped.
                    default:
                        {
                            if (date1.team == date2.team)
                            {
                                res = date1.killNum < date2.killNum;
                            }
                            else if (date1.team < date2.team)
                            {
                                res = true;
                            }
                            else
                                res = false;
                        }
                        break;
                }
            }
            return res;
        }

        /// <summary>
        /// 交换
        /// </summary>
        /// <param name="value1"></param>
        /// <param name="value2"></param>
        public void swap(ref ClientUserReport value1, ref ClientUserReport value2)
        {
            // Exchanges the two array slots through the ref parameters.
            ClientUserReport temp = value1;
            value1 = value2;
            value2 = temp;
        }
        /// <summary>
        /// 此处是客户端自加称号，后期可迁移到服务器
        /// </summary>
        public void createUserTitle()
        {
            // Each award in the report holds a global character id, converted per user with
            // getMatchCharId and that user's dId before comparing. Titles are OR-ed in as bit
            // flags, so one player can hold several and running this again adds nothing new.
            int raceType = curBattleReport.roomData.raceType;
            foreach (ClientUserReport item in curBattleReport.userReportList)
            {
                //1、作为单局of MVP
                if (item.characterId == getMatchCharId(curBattleReport.aceCharacterId, item.dId))
                {
                    // Modes 9 and 10 give no single-match MVP title. Mode 34 gives its own variant
                    // instead of the usual one.
                    if (raceType != 10 && raceType != 9)
                    {
                        if (raceType == 34)
                        {
                            item.title |= (int)(TitleType.TITLE_24);
                        }
                        else
                            item.title |= (int)(TitleType.TITLE_0);
                    }
                }
                //小鸡快跑 本方第二个胜利的玩家 第三个胜利的玩家
                if (raceType == 34)
                {
                    if (item.characterId == getMatchCharId(curBattleReport.ace2CharacterId, item.dId))
                        item.title |= (int)(TitleType.TITLE_25);
                    if (item.characterId == getMatchCharId(curBattleReport.ace3CharacterId, item.dId))
                        item.title |= (int)(TitleType.TITLE_26);
                }

                //2、枪王称号制作
                if (item.characterId == getMatchCharId(curBattleReport.kingCharacterId, item.dId))
                {
                    if (raceType == 10 ||
                        raceType == 9)
                        item.title |= (int)(TitleType.TITLE_9);
                }

                //3、MVP称号制作
                if ((item.characterId == getMatchCharId(curBattleReport.ctMvpCharacterId, item.dId)) ||
                    (item.characterId == getMatchCharId(curBattleReport.tMvpCharacterId, item.dId)))
                {
                    if (raceType != 9)
                        item.title |= (int)(TitleType.TITLE_1);
                }
                //4 第一刀称号制作
                if (item.characterId == getMatchCharId(curBattleReport.firstKillCharacterId, item.dId))
                {
                    if (raceType != 9)
                        item.title |= (int)(TitleType.TITLE_2);
                }

                //5、刀神称号制作
                if (item.characterId == getMatchCharId(curBattleReport.lastKillCharacterId, item.dId))
                {
                    if (raceType != 9)
                        item.title |= (int)(TitleType.TITLE_3);
                }

                //6、盲僧称号制作
                if (item.characterId == getMatchCharId(curBattleReport.maxHidePackCharacterId, item.dId))
                {
                    if (raceType != 9)
                        item.title |= (int)(TitleType.TITLE_4);
                }

                //7、冲锋陷阵称号制作
                if (item.characterId == getMatchCharId(curBattleReport.maxOpenPackCharacterId, item.dId))
                {
                    if (raceType != 9)
                        item.title |= (int)(TitleType.TITLE_5);
                }

                //8、病毒击杀称号制作
                if (item.characterId == getMatchCharId(curBattleReport.bioAceCharacterId, item.dId))
                {
                    item.title |= (int)(TitleType.TITLE_6);
                }

                //9、战斗天使称号制作
                if (item.characterId == getMatchCharId(curBattleReport.maxLiveCharacterId, item.dId))
                {
                    item.title |= (int)(TitleType.TITLE_7);
                }

                //10、疫苗皇者称号制作
                if (item.characterId == getMatchCharId(curBattleReport.maxInfectionCharacterId, item.dId))
                {
                    item.title |= (int)(TitleType.TITLE_8);
                }

                //11、无限爆破赏金猎手称号制作
                if (item.characterId == getMatchCharId(curBattleReport.overloadCharacterId, item.dId))
                {
                    item.title |= (int)(TitleType.TITLE_14);
                }
                //12、赏金模式赏金猎人称号制作
                if (item.characterId == getMatchCharId(curBattleReport.goldHunterCT, item.dId) ||
                    item.characterId == getMatchCharId(curBattleReport.goldHunterT, item.dId))
                {
                    item.title |= (int)(TitleType.TITLE_20);
                }

                //机甲爆破  杀神的机甲
                if (item.characterId == getMatchCharId(curBattleReport.mechKiller_team1, item.dId) ||
                    item.characterId == getMatchCharId(curBattleReport.mechKiller_team2, item.dId))
                {
                    item.title |= (int)(TitleType.TITLE_23);
                }

                //机甲爆破  机甲之王
                if (item.characterId == getMatchCharId(curBattleReport.mechKinger_team1, item.dId) ||
                    item.characterId == getMatchCharId(curBattleReport.mechKinger_team2, item.dId))
                {
                    item.title |= (int)(TitleType.TITLE_21);
                }
                //机甲爆破  机甲辅助
                if (item.characterId == getMatchCharId(curBattleReport.auxiliary_team1, item.dId) ||
                    item.characterId == getMatchCharId(curBattleReport.auxiliary_team2, item.dId))
                {
                    item.title |= (int)(TitleType.TITLE_22);
                }

                //13终结者称号制作
                if (item.characterId == getMatchCharId(curBattleReport.terminatorCharacterId, item.dId))
                {
                    if (raceType == 23)
                    {
                        item.title |= (int)(TitleType.TITLE_17);
                    }
                    else
                        item.title |= (int)(TitleType.TITLE_12);
                }

                //14、抢救技师
                if (item.isNurse)//抢救技师
                {
                    if (raceType == 19)
                    {
                        item.title |= (int)(TitleType.TITLE_13);
                    }
                    else
                    {
                        item.title |= (int)(TitleType.TITLE_10);
                    }
                }

                //15、爆破之王
                if (item.characterId == getMatchCharId(curBattleReport.ctKdKingCharacterId, item.dId) ||
                    item.characterId == getMatchCharId(curBattleReport.tKdKingCharacterId, item.dId) ||
                    item.characterId == getMatchCharId(curBattleReport.kdKingCharacterId, item.dId))
                {
                    if (raceType != 19)
                    {
                        item.title |= (int)(TitleType.TITLE_11);
                    }
                }
            }
        }

        public string GetPlayerHornorIcon(int title)
        {
            // honorList is static and replaced on every call, so it always reflects the last title
            // decoded.
            honorList = new TextAttribute[3];
            string strArray = "";
            int counter = 0;
            // Checks bits 0 to 27 of the title. Each set bit with a non-empty image adds that
            // image and a trailing comma. Example: title 5 sets bits 0 and 2.
            for (int i = 0; i <= 27; i++)
            {
                int titleBit = 1 << i;
                if ((title & titleBit) == titleBit)
                {
                    if (userTitle.imgRes[i] != "")
                    {
                        strArray += userTitle.imgRes[i] + ',';
                        // Only the first three matching honors are kept for display, while the
                        // string keeps them all.
                        if (counter < 3)
                            honorList[counter++] = userTitle.honorList[i];
                    }
                }
            }
            return strArray;
        }

        /// <summary>
        /// 从服务器获取到武器解锁信息
        /// </summary>
        /// <param name="para"></param>
        public void setWeaponUnlock(ArrayList para)
        {
            // Advances the staged init sequence, then rebuilds the unlock table. A repeated weapon
            // id in the payload makes Add throw.
            callRemoteArray();
            weaponUnlocks = new Dictionary<int, int>();
            for (int i = 0; i < para.Count; i++)
            {
                weaponUnlocks.Add((para[i] as WeaponUnlockBean).id, (para[i] as WeaponUnlockBean).status);
            }
        }
        /// <summary>
        /// 根据服务器发送的单则数据值更新武器解锁信息
        /// </summary>
        public void updateWeaponUnlock(WeaponUnlockBean para)
        {
            // The indexer inserts or overwrites, so an id not seen before is added.
            weaponUnlocks[para.id] = para.status;
        }
        /// <summary>
        /// 增加经验
        /// </summary>
        /// <param name="value"></param>
        public void addexp(int value)
        {
            // Adds value to the experience total and moves the level to match the level table.
            // Nothing about the level changes when the table has no entry for the next level,
            // whether value is a gain or a loss.
            int lv = userInfo.lv;
            userInfo.exp += value;
            bool lvup = false;
            int expMax = 0;
            if (TplManager.Instance.getExpMap().ContainsKey(userInfo.lv + 1))
            {
                expMax = TplManager.Instance.getExpMap()[userInfo.lv + 1].exp;
                if (value > 0)
                {
                    // Gains can cross several levels in one call. Example: with thresholds of 100
                    // for level 6 and 250 for level 7, level 5 at 90 gaining 200 ends at level 7.
                    // The loop stops at the last level in the table.
                    while (userInfo.exp >= expMax)
                    {
                        userInfo.lv++;
                        lvup = true;
                        if (!TplManager.Instance.getExpMap().ContainsKey(userInfo.lv + 1))
                        {
                            break;
                        }
                        expMax = TplManager.Instance.getExpMap()[userInfo.lv + 1].exp;
                    }
                    // The "lvChanged" event carries the level from before the gain.
                    if (lvup)
                    {
                        ChannelManager.CurrentChannel.OnLoginSucc(false);
                        instance.activityProxy.lvupFlag = true;
                        EventManager.Instance.RaiseEvent("lvChanged", lv, null, true);
                    }
                }
                else
                {
                    // On a loss, expMax is first the current level's threshold, so a player still at
                    // or above it is not demoted. Each step down then compares against the
                    // threshold of the new current level, and a level with no entry in the table
                    // throws.
                    expMax = TplManager.Instance.getExpMap()[userInfo.lv].exp;
                    while (userInfo.exp < expMax)
                    {
                        userInfo.lv--;
                        expMax = TplManager.Instance.getExpMap()[userInfo.lv].exp;
                    }
                }
            }
        }

        /// <summary>
        /// 服务器发送比赛类型与战绩数据
        /// </summary>
        /// <param name="para"></param>
        public void setBattleReportInfos(ArrayList para)
        {
            // A later entry with the same raceType overwrites an earlier one.
            BattleReportInfos = new Dictionary<int, LogBattleReportInfo>();
            LogBattleReportInfo _infos = null;
            for (int i = 0; i < para.Count; i++)
            {
                _infos = para[i] as LogBattleReportInfo;
                BattleReportInfos[_infos.raceType] = _infos;
            }
        }

        public void setCountryBattleReportInfos(ArrayList para)
        {
            // Same as setBattleReportInfos, for the country battle reports.
            CountryBattleReportInfos = new Dictionary<int, LogBattleReportInfo>();
            LogBattleReportInfo _infos = null;
            for (int i = 0; i < para.Count; i++)
            {
                _infos = para[i] as LogBattleReportInfo;
                CountryBattleReportInfos[_infos.raceType] = _infos;
            }
        }

        /// <summary>
        /// 服务器发送排位模式具体战绩数据
        /// </summary>
        /// <param name="para"></param>
        public void setRaceBattleReportInfos(System.Object para)
        {
            // A null payload leaves an empty dictionary. Unlike the other report setters, a
            // repeated raceType makes Add throw.
            RaceBattleReportInfos = new Dictionary<int, LogRaceBattleReportInfo>();
            if (para == null)
                return;
            ArrayList arraylist = para as ArrayList;
            LogRaceBattleReportInfo _raceInfos = null;
            for (int i = 0; i < arraylist.Count; i++)
            {
                _raceInfos = arraylist[i] as LogRaceBattleReportInfo;
                RaceBattleReportInfos.Add(_raceInfos.raceType, _raceInfos);
            }
        }
        /// <summary>
        /// 获取签到信息
        /// </summary>
        public void CheckSignIn()
        {
            // Advances the staged init sequence. It then compares the server's day of month with
            // the recorded sign-in days, and a match sets signFlag to 0.
            callRemoteArray();
            int day = LobbyTimeManager.Instance.getServerTime().Day;
            int count = signInProxy.signinInfo.signInList.Count;
            ArrayList tmplist = signInProxy.signinInfo.signInList;
            for (int i = 0; i < count; i++)
            {
                if (day == (int)tmplist[i])
                {
                    signFlag = 0;
                    return;
                }
            }
            // Only a 0 becomes 1 here. Any other non-zero value set elsewhere is kept.
            if (signFlag == 0) signFlag = 1;
        }

        /// <summary>
        /// 清空大厅数据
        /// </summary>
        public void clearData()
        {
            // Resetting initDataState to 0 lets a later callRemoteArray(true) run the init
            // sequence again. The connections, room data, shopinfos and teamProxy are not touched
            // here.
            initDataState = 0;
            Debug.Log("<color=red>=========== Lobby Data Clear All =================</color>");
            userInfo = null;
            raceBattleData = null;
            curBattleReport = null;
            weaponUnlocks = null;
            lobbySceneCount = 0;
            bIsFirstLogin = false;
            CommonManager.Instance.isShowPopWindow = false;
            talkProxy = new TalkProxy();
            friendProxy = null;
            oldUserState = -1;
            fcmState = 0;
            activityProxy = new ActivityProxy();
            signFlag = 0;
            masteryPoxy = new MasteryPoxy();
            mailProxy = new MailProxy();
            signInProxy = new SignInProxy();
            shopProxy = new ShopProxy();
            warehouseProxy = new WarehouseProxy();
            bCountryType = false;
            M4A1Zhanyi = 0;
        }

        /// <summary>
        /// 重置本地保存的活动完成标记
        /// </summary>
        public void clearActData()
        {
            // Existing keys are set to 0 rather than deleted. Keys that are not there are not
            // created.
            string[] keys = { "hasFinish29", "hasFinish27", "hasFinish25", "hasFinish28A", "hasFinish28B" };
            foreach (string key in keys)
            {
                if (PlayerPrefs.HasKey(key))
                {
                    PlayerPrefs.SetInt(key, 0);
                }
            }
        }

        /// <summary>
        /// 阵营角色形象变更
        /// </summary>
        /// <param name="para"></param>
        public void avatarChange(ArrayList para)
        {
            // Both elements must be boxed ints or the unboxing casts throw. Teams other than 1 and
            // 2 change no avatar, but the scene flag is still set.
            int team = (int)para[0];
            int avatarId = (int)para[1];
            if (team == 1)
            {
                Instance.userInfo.avatarT = avatarId;
            }
            else if (team == 2)
            {
                Instance.userInfo.avatarCT = avatarId;
            }
            Scene.bChangeBagAvatar = true;
            Debug.Log("avatarChange :" + avatarId);
        }

        public void getFriends()
        {
            // The request is sent before the local list is cleared. The reply is applied later by
            // setFriends.
            callRemote("showFriend");
            if (friendProxy != null)
                friendProxy.friendsList.Clear();
        }

        public void setFriends(ArrayList para)
        {
            // Advances the staged init sequence and creates the friend proxy on first use, since
            // clearData sets it to null.
            callRemoteArray();
            if (friendProxy == null)
                friendProxy = new FriendProxy();
            friendProxy.setFriends(para);
        }

        private void getUserInfoFromServer()
        {
            // Requests the overall and per-match battle reports.
            Instance.callRemote("showCharacterBattleReport");
            Instance.callRemote("showSingleBattleReport");
        }

        private void getDaySurpriseInfo()
        {
            Instance.callRemote("getDaySurpriseWeaopnListInfo");
        }

        /// <summary>
        /// 按步骤依次向服务器请求大厅初始数据
        /// </summary>
        /// <param name="start">是否从头开始</param>
        public void callRemoteArray(bool start = false)
        {
            // Runs the post-login requests in five stages. Each later call without an argument
            // moves one stage forward, and the response handlers in this class (setShopinfos,
            // CheckSignIn, setWeaponUnlock, setFriends) make those calls.
            if (start)
            {
                // A start while a sequence is running or finished is ignored until clearData
                // resets initDataState.
                if (initDataState != 0)
                    return;
                initDataState = 1;
                activityProxy.ProcessData(userInfo.activityIds);
                callRemoteArrayCount = 0;
                artifactProxy.Init();
            }
            else if (callRemoteArrayCount >= 0)
            {
                callRemoteArrayCount++;
            }
            // A negative count means the sequence has ended, so further handler calls do nothing.
            if (callRemoteArrayCount < 0)
                return;
            switch (callRemoteArrayCount)
            {
                case 0:
                    verifyFcm();
                    activityProxy.getActiveActivityList();
                    initShopInfo();
                    break;
                case 1:
                    getSignInBean();
                    getDailyTaskInfo();
                    break;
                case 2:
                    getWeaponUnlockFromServer();
                    break;
                case 3:
                    getFriends();
                    break;
                case 4:
                    initMailProxy();
                    getUserInfoFromServer();
                    getDaySurpriseInfo();
                    masteryPoxy.GetMastery();
                    // initDataState 2 marks the initial data requests as all sent.
                    initDataState = 2;
                    teamProxy.GetTeamInfo();
                    TrainFieldUI.InitData(null);
                    break;
                default:
                    // One call past the last stage stops the sequence for good by making the count
                    // negative.
                    callRemoteArrayCount = -1;
                    break;
            }
        }

        /// <summary>
        /// 0 means signed in today. CheckSignIn turns 0 into 1 when today is not yet recorded.
        /// </summary>
        public int signFlag = 0;

        public List<ClientBattleReport> BattleReportList = new List<ClientBattleReport>();
        public ClientDailyTaskBean CDTaskBean = new ClientDailyTaskBean();

        public bool OclockChestsFlag = false;
        public bool daySurpriseFlag = false;

        public bool artifactLoginGetSuipianFlag = true;

        public bool artifactOnlineGetSuipianFlag = false;
        public bool artifactCastingFlag = false;

        /// <summary>
        /// 平台列表更新
        /// </summary>
        public ArrayList LobbyChannelList = new ArrayList();

        /// <summary>
        /// Current stage of callRemoteArray. It is -1 once the sequence has finished.
        /// </summary>
        private int callRemoteArrayCount = 0;
        /// <summary>
        /// 0 means not started, 1 in progress, 2 all stages sent.
        /// </summary>
        public int initDataState = 0;
        /// <summary>
        /// 启用背景音乐
        /// </summary>
        public bool BGM = true;
        public bool bCountryType = false;
        public List<FastSettingBean> _fastSBList = new List<FastSettingBean>();
        public bool bIsFirstLogin = false;
        public WeaponStorageBean _WeaponStorageBean = new WeaponStorageBean();
        public TalkProxy talkProxy = new TalkProxy();
        public MailProxy mailProxy = new MailProxy();

        /// <summary>
        /// Set by needFcmConfirm and consumed at stage 0 of the init sequence.
        /// </summary>
        private bool needFcm = false;
        private string FcmName;
        private string FcmID;

        public int fcmState = 0;

        public int oldUserState = -1;

        public ActivityProxy activityProxy = new ActivityProxy();

        public ArtifactProxy artifactProxy = new ArtifactProxy();
        /// <summary>
        /// 精通进度管理类
        /// </summary>
        public MasteryPoxy masteryPoxy = new MasteryPoxy();

        /// <summary>
        /// 好友管理类
        /// </summary>
        public FriendProxy friendProxy;

        public bool hasnewWeaponFromWeaponStorage = false;
        /// <summary>
        /// 一级碎片的使用方式
        /// </summary>
        public bool buseMoneyToSuipian = false;

        /// <summary>
        /// The two connections share this manager for its whole lifetime, and clearData does not
        /// replace them.
        /// </summary>
        public LobbyServer Server = new LobbyServer("Login");
        public LobbyServer RoomServer = new LobbyServer("Room");

        public void initMailProxy()
        {
            // Requests the mail list with a single argument of 0.
            ArrayList arlist = new ArrayList();
            arlist.Add(0);
            callRemote("getMailList", arlist);
        }

        public void needFcmConfirm(string name, string ID)
        {
            // Stores the name and ID until the next init sequence sends them.
            needFcm = true;
            FcmName = name;
            FcmID = ID;
        }

        private void verifyFcm()
        {
            // Sends the stored data once and clears the flag, so a later sequence does not resend
            // it.
            if (needFcm)
            {
                callRemoteParams("fcm", FcmName, FcmID);
                needFcm = false;
            }
        }
        /// <summary>
        /// 充值
        /// </summary>
        /// <param name="para"></param>
        public void onChangeUserPayCountAndLastPayTime(ArrayList para)
        {
            // para[0] must be a boxed int and para[1] a boxed double. The time is unboxed as a
            // double and then truncated to long.
            int para1 = (int)para[0];
            instance.userInfo.lastPayTime = (long)(double)para[1];
            instance.userInfo.tmpPayCount = para1;
            Debug.Log( "Recharge RMB = " + para1);
        }

        /// <summary>
        /// 退出按钮
        /// </summary>
        void onExitButtonClick()
        {
            // Opens the loading view and closes it again right away, then switches the scene to
            // Idle.
            Scene.AutoPopLvUp = true;
            CommonManager.Instance.openLoading(10);
            CommonManager.Instance.closeLoading();
            Scene.GotoUISync(Manager.LobbyState.Idle);
        }

        public bool isLoading = false;
        public bool needgotologin = false;

        /// <summary>
        /// 检查异步加载的情况，包括返回登陆场景重连大厅
        /// </summary>
        public void CheckLoadingSceneState()
        {
            // Only sets the flag while a load is in progress, and leaves it unchanged otherwise.
            if (isLoading)
            {
                needgotologin = true;
            }
        }

        /// <summary>
        /// Cached answer for hasM4A1Zhanyi: 0 not checked yet, 1 not owned, 2 owned. clearData
        /// resets it to 0.
        /// </summary>
        private int M4A1Zhanyi = 0;
        /// <summary>
        /// 检查M4A1战艺是否有限时
        /// </summary>
        /// <returns></returns>
        public bool hasM4A1Zhanyi()
        {
            // Cached results return at once. Otherwise it scans the weapons for template 218 or
            // 1001 with an expiredTime of 0, and caches the outcome.
            if (M4A1Zhanyi == 1)
                return false;
            else if (M4A1Zhanyi == 2)
                return true;
            else
            {
                //情况不明，首先检查玩家是否拥有此武器
                foreach (KeyValuePair<long, StorageBean> item in Instance.userInfo.weapons)
                {
                    if ((item.Value.tid == 218 || item.Value.tid == 1001) && item.Value.expiredTime == 0)//伊吹M4A1战艺
                    {
                        M4A1Zhanyi = 2;
                        return true;
                    }
                }
                M4A1Zhanyi = 1;
                return false;
            }
        }

        /// <summary>
        /// 在断线期间需要缓存的request
        /// </summary>
        public List<Action> requestCache = new List<Action>();
        /// <summary>
        /// 将断线期间需要缓存的request添加到requestCache
        /// </summary>
        /// <param name="request"></param>
        public void AddToRequestCache(Action request)
        {
            // Queued actions run on the next Update, after both connections have been pumped.
            requestCache.Add(request);
        }
        /// <summary>
        /// 如果requestCache不是空，则执行推到它的request
        /// </summary>
        private void CheckRequestCache()
        {
            // The count is read on every iteration, so actions queued by other actions during this
            // loop also run.
            if (requestCache.Count > 0)
            {
                for (int i = 0; i < requestCache.Count; i++)
                {
                    requestCache[i]();
                }
            }
            // Every action, including any added while the loop ran, is dropped here after running.
            // If an action throws, the clear is skipped and the remaining actions run again on the
            // next Update.
            requestCache.Clear();
        }
    }
}
