/*
 * Drives the in-room lobby screen: it shows the two team columns with each member's name, ready or
 * master mark and rotating weapon picture, the room's settings, and buttons to start, kick, change
 * team, invite and open room settings. Awake wires the view's widgets and subscribes eventHandler
 * to EventManager. Start and OnEnable rebuild the member lists; server callbacks arriving through
 * eventHandler edit Tlist, CTlist, TObList, CTObList and TeamList, then call refreshRoomMember and
 * setRoomInfoText to redraw. Actions such as kicking, changing team and starting go out as
 * callRemoteRoom requests, and their outcomes come back as named events. The start countdown is
 * shared state in ReadytoGameTimer and StartGameTimerInt, ticked once a second by updateReadyTime
 * through Invoke.
 */
using common;
using common.net;
using APC = common.net.APC;
using Loader;
using SSJJ;
using SSJJ.Battle;
using SSJJ.Data;
using SSJJ.Manager;
using SSJJ.Model;
using SSJJ.Sound;
using SSJJ.UI;
using SSJJ.UI.View;
using SSJJ.Util;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

using LitJson;

namespace SSJJ.Lobby
{
    public class InRoomUI : MonoBehaviour
    {
        /// <summary>
        /// Slot arrays are sized from this, but only indexes 1 to memberSum - 1 (1 to 9) are filled
        /// and used; index 0 stays null. Combined selection indexes also use memberSum - 1 as the
        /// offset between the T and CT columns.
        /// </summary>
        private static readonly int memberSum = 10;
        private UnityEngine.GameObject talkUIObj;
        public LobbyScene Scene;
        private InRoomUIView v = new InRoomUIView();
        /// <summary>
        /// Seconds left on the visible start countdown. updateReadyTime shows and lowers it, and
        /// other handlers treat a value above zero as a running countdown.
        /// </summary>
        private int ReadytoGameTimer = 0;
        /// <summary>
        /// Slot objects of the T column, found in Awake by the names TroomMember1 to TroomMember9;
        /// CTroomMember mirrors it for the CT column.
        /// </summary>
        private GameObject[] TroomMember = new GameObject[memberSum];
        private GameObject[] CTroomMember = new GameObject[memberSum];
        private Button exitButton;
        private Text roomName;
        private Text roomStatus;
        private Text roomRaceType;
        private Image MapIcon;//地图
        private Text MapName;
        private Text roomScene;
        private Text roomLimit;
        private Text roomRule;
        private Text roomPassword;
        private Text roomObserver;
        private Text roomAuto;
        private Text Password;
        private Text memberText1;
        private Text memberText2;
        private Text BotlvText;
        private Text BotWeaponText;
        private Image StatGameMeshImg;
        private Button kickoutBtn;
        private Button inviteJoinRoomBtn;
        private Button StartGameRoomBtn;
        private Button ChangeTeamBtn;
        private GameObject roomDes;
        private GameObject obA;
        private GameObject obB;
        public Button TtopBtn;
        public Button CTtopBtn;
        public GameObject BotDesText;
        /// <summary>
        /// Starts true, so the first UpdateMaster call cannot count as a change into master and
        /// does not raise BecomeMaster.
        /// </summary>
        private bool bIsMaster = true;
        private Button RoomSettingBtn;
        /// <summary>
        /// Character id picked by clicking a filled slot in clickTeamButton. Zero means nothing is
        /// picked, which onkickButtonClick reports instead of sending a kick. A redraw clears the
        /// slot highlight but does not reset this value.
        /// </summary>
        private long kickCharId;
        private Image upArrow1;
        private Image upArrow2;
        private Image downArrow1;
        private Image downArrow2;
        private Button BagBtn;
        private Image title;
        //队伍排列的列表，知道哪些人在T方，哪些人在CT方
        private List<ClientRoomUser> Tlist = new List<ClientRoomUser>();
        private List<ClientRoomUser> CTlist = new List<ClientRoomUser>();
        /// <summary>
        /// Observers of each side are kept apart from players; in observer rooms their slots start
        /// after the first gameLimitNumber / 2 player slots.
        /// </summary>
        private List<ClientRoomUser> TObList = new List<ClientRoomUser>();
        private List<ClientRoomUser> CTObList = new List<ClientRoomUser>();
        private Transform Tgird;
        private Transform CTgird;
        private RectTransform TgirdParent;
        /// <summary>
        /// Fully transparent white, used to hide the flag icon without deactivating its object.
        /// </summary>
        private Color A0 = new Color(1, 1, 1, 0);
        /// <summary>
        /// Side taken by bots in raceType 2003 rooms (1 = T, 2 = CT), set by refreshRoomMember and
        /// reset to 0 for other rooms; drawArrow and BotTopClick read it.
        /// </summary>
        public int botTeam = 0;
        /// <summary>
        /// Character id to team number for everyone in the lists. callBackUserLeave and BotTopClick
        /// read a side from it by indexer, which throws for an id that was never added.
        /// </summary>
        private Dictionary<long, int> TeamList = new Dictionary<long, int>();
        /// <summary>
        /// Combined index of the highlighted slot: 0 for none, 1 to 9 for T slots, 10 to 18 for CT
        /// slots (the CT Id plus memberSum - 1).
        /// </summary>
        private int selectRoomMemberIndex = 0;

        private Canvas inroomCanvas;

        private Coroutine Cor;
        private Button closeBtn;
        private Button InviteBtn;
        /// <summary>
        /// Indexed 1 and 2 like the teams; element 0 is never set.
        /// </summary>
        private GameObject[] MemberGrid = new GameObject[3];
        private GameObject[] BotImageBg = new GameObject[3];
        /// <summary>
        /// Last scroll offsets seen by drawArrow. It only recomputes the arrows when an offset
        /// differs, and refreshRoomMember sets both to -5000 to force a recompute.
        /// </summary>
        private float TgridY = -10f;
        private float CTgridY = -10f;
        private GameObject friednGird;
        private GameObject inviteItem;
        /// <summary>
        /// Step counter for rotating weapon pictures, advanced by updateHeroWeapon and wrapped at
        /// 24.
        /// </summary>
        private int HeroWeaponShowIndex = 0;
        /// <summary>
        /// -1 when no start is pending. It counts down alongside ReadytoGameTimer, and
        /// updateReadyTime sends startGame only when it is exactly 0 as the visible countdown ends.
        /// </summary>
        private int StartGameTimerInt = -1;
        /// <summary>
        /// Set when the settings button starts the exit animation; RoomSettingAnimaOver opens
        /// settings only while it is still set.
        /// </summary>
        private bool bExitAnima = false;
        /// <summary>
        /// Localized text by numeric id from LanguageManager.
        /// </summary>
        private string getStr(int id)
        {
            return LanguageManager.GetString(id);
        }
        /// <summary>
        /// Instantiates the TalkUI prefab from the lobby scene bundle and attaches the TalkUI
        /// component, whose type is looked up by name through AssemblyManager. It initialises the
        /// component with type and cid, closes the blur and shows the first child as a popup.
        /// talkUIObj keeps the instance so OnDestroy can destroy it.
        /// </summary>
        public void openTalkUI(int type, int cid = 0)
        {
            AssetBundle bundle = AssetManager.GetBundle("Scenes/scene_lobby_asset");
            talkUIObj = GameObject.Instantiate(bundle.LoadAsset("TalkUI")) as GameObject;
            Type talkUIType = AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Lobby.TalkUI");
            TalkUI scr = talkUIObj.AddComponent(talkUIType) as TalkUI;
            scr.setPos(1);
            scr.Scene = Scene;
            scr.init(type, cid);
            CommonManager.Instance.closeBlur();
            CommonManager.Instance.popWindow(talkUIObj.transform.GetChild(0), null);
        }
        //global funcs
        int GridNum { get { return LobbyManager.Instance.PlayerNumLimit; } }

        /// <summary>
        /// True when LobbyManager's roomUser is found in TObList or CTObList, so it is only as
        /// current as the last list rebuild.
        /// </summary>
        public Boolean isObserverNow
        {
            get
            {
                return (TObList.Contains(LobbyManager.Instance.roomUser) || CTObList.Contains(LobbyManager.Instance.roomUser));
            }
        }

        ///////////////////////
        // progress of room ui
        // created/clicked go->
        //          awake->
        public void Awake()
        {
            // View fields have to be bound first, because most widgets below are read from v.
            v.Init(this);  //InRoomUIView初始化
            exitButton = ObjectUtility.FindComponent<Button>("exitBtn");
            exitButton.onClick.RemoveAllListeners();
            exitButton.onClick.AddListener(onExitButtonClick);
            // The canvas is on during setup and switched off again at the end of Awake.
            inroomCanvas = this.transform.GetComponent<Canvas>();
            inroomCanvas.enabled = true;

            if (Tgird == null)
            {
                Tgird = v.goMemberGrid1.transform;
                CTgird = v.goMemberGrid2.transform;
                // drawArrow uses this parent's height for both columns.
                TgirdParent = Tgird.parent.GetComponent<RectTransform>();
            }

            BotDesText = v.goBotDesText;
            TtopBtn = v.btnTtop1;
            CTtopBtn = v.btnCTtop2;
            // Top buttons over the bot backgrounds: 1 for T, 2 for CT, both handled by
            // BotTopClick.
            TtopBtn.onClick.AddListener(() => { BotTopClick(1); });
            CTtopBtn.onClick.AddListener(() => { BotTopClick(2); });

            kickoutBtn = v.btnkickoutBtn;
            kickoutBtn.onClick.AddListener(onkickButtonClick);
            StartGameRoomBtn = v.btnStartGameRoomBtn;
            // The button path passes false, so the main weapon check runs. Only the weapon
            // window's Cancel callback re-enters with true.
            StartGameRoomBtn.onClick.AddListener(() => { onStartGameButtonClick(false); });

            Text TitleText = v.txtTitleText;
            TitleText.enabled = false;

            roomName = v.txtroomName;
            roomStatus = v.txtroomStatus;
            roomRaceType = v.txtroomRaceType;
            MapIcon = v.imgMapIcon;//地图
            MapName = v.txtroomMapName;
            roomScene = v.txtroomScene;
            roomLimit = v.txtroomLimit;
            roomRule = v.txtroomRule;
            roomPassword = v.txtroomPassword;
            Password = v.txtPassword;
            memberText1 = v.txtMeberText1;
            memberText2 = v.txtMeberText2;
            BotlvText = v.txtBotlvText;
            BotWeaponText = v.txtBotWeaponText;
            // These two texts are found by name in the scene rather than through the view.
            roomObserver = ObjectUtility.FindComponent<Text>("roomObserver");
            roomAuto = ObjectUtility.FindComponent<Text>("roomAuto");
            RoomSettingBtn = v.btnRoomSettingBtn;
            RoomSettingBtn.onClick.AddListener(RoomSettingCick);//编辑房间

            // Starts at 1 to match the slot names TroomMember1 onward and the 1-based Id that
            // clickTeamButton receives. j copies i so each listener keeps its own slot number; a
            // lambda capturing the for variable would see its final value.
            for (int i = 1; i < memberSum; i++)
            {
                TroomMember[i] = Tgird.transform.FindChild("TroomMember" + i).gameObject;
                CTroomMember[i] = CTgird.transform.FindChild("CTroomMember" + i).gameObject;
                int j = i;
                TroomMember[i].GetComponent<Button>().onClick.AddListener(() => { clickTeamButton(1, j); });
                // Flag icons start invisible; refreshRoomMember makes them white only for filled
                // slots in country rooms.
                TroomMember[i].transform.FindChild("CMIcon").GetComponent<Image>().color = A0;
                CTroomMember[i].GetComponent<Button>().onClick.AddListener(() => { clickTeamButton(2, j); });
                CTroomMember[i].transform.FindChild("CMIcon").GetComponent<Image>().color = A0;
            }
            for (int i = 1; i < 3; i++)
            {
                // Member grids and bot backgrounds are found by name with suffixes 1 and 2.
                MemberGrid[i] = ObjectUtility.FindObject("g-MemberGrid" + i.ToString());
                BotImageBg[i] = ObjectUtility.FindObject("g-BotBg" + i.ToString());
            }
            // Subscribed here and removed in OnDestroy; the server callbacks handled below arrive
            // through eventHandler.
            EventManager.Instance.Event += eventHandler; //eventHandler 事件处理
            roomDes = v.goroomDes;
            upArrow1 = v.imgupArrow1;
            upArrow2 = v.imgupArrow2;
            downArrow1 = v.imgdownArrow1;
            downArrow2 = v.imgdownArrow2;
            StatGameMeshImg = v.imgStatGameMeshImg;
            StatGameMeshImg.transform.GetComponent<Button>().onClick.AddListener(OnCancelStartGame);
            // The start overlay stays hidden until a countdown begins; clicking it cancels through
            // OnCancelStartGame.
            StatGameMeshImg.gameObject.SetActive(false);
            BagBtn = v.btngotoBagBtn;
            BagBtn.onClick.AddListener(goToBag);
            inroomCanvas.enabled = false;
            Transform guide = this.transform.Find("GuideUI");
            guide.gameObject.SetActive(false);
            // Clears the latch that keeps updateCountryTime from sending leaveRoom more than once.
            bcallLeaveRoom = false;
            inviteJoinRoomBtn = v.btninviteJoinRoomBtn;
            inviteJoinRoomBtn.onClick.AddListener(onInviteButtonClick);
            // Toggles whether the password text is visible. setRoomInfoText shows the switch
            // itself only when the room has a password.
            v.btnPW_SWITH.onClick.AddListener(() =>
            {
              Debug.Log("pw is active? "+(Password.gameObject.activeSelf?1:0 ));
              Password.gameObject.SetActive (!Password.gameObject.activeSelf);
            });
        }

        ///////////////////////////////////////////////
        //
        // Team Member Invite
        //
        private ArrayList inviteMembers = new ArrayList();
        /// <summary>
        /// Time of the last invite-data reply; TeamInvite reuses the cached data when asked again
        /// within 5 seconds.
        /// </summary>
        private float LastCallOnlineFriendTime = 0;
        private int inviteDataCount = 0;               //控制是否创建面板的开关数字 0 or 1 or 2

        /// <summary>
        /// Opens the invite list. With no friends and no team there is nobody to invite, so only a
        /// notice shows. Within 5 seconds of the last reply it rebuilds from cached data. Otherwise
        /// it resets inviteDataCount and pre-counts each source that needs no request. It asks for
        /// team members when in a team, asks the server for online friends, and shows loading until
        /// the replies arrive through eventHandler.
        /// </summary>
        public void TeamInvite()
        {
            Scene.playBtnSound(BtnSounds.MainClick);
            if (LobbyManager.Instance.friendProxy.friendsList.Count == 0 && LobbyManager.Instance.userInfo.teamId == 0)
            {
                CommonManager.Instance.openNotify(getStr(1843));
                return;
            }
            if (Time.time - LastCallOnlineFriendTime < 5.0f)
            {
                createInviteRect();
            }
            else
            {
                // Example: friends but no team gives 1 here, so the online-friend reply alone
                // brings the count to 2; friends and a team give 0, and both the friend reply and
                // the team reply are needed.
                inviteDataCount = 0;
                if (LobbyManager.Instance.friendProxy.friendsList.Count == 0) inviteDataCount++;
                if (LobbyManager.Instance.userInfo.teamId == 0) inviteDataCount++;
                else LobbyManager.Instance.teamProxy.GetTeamMember();
                LobbyManager.Instance.callRemote("getOnlineFriend", new ArrayList());
                CommonManager.Instance.openLoading(1.0f);
            }
        }
        //创建邀请列表
        public void createInviteRect()
        {
            if (inviteDataCount < 2) return;
            Dictionary<int, CommonCharInfo> fL = LobbyManager.Instance.friendProxy.friendsList;
            ArrayList friendsList = new ArrayList();
            ArrayList flIds = new ArrayList();
            foreach (KeyValuePair<int, CommonCharInfo> kv in fL)
            {
                if (kv.Value.isOnline && !kv.Value.inGameServer && !LobbyManager.Instance.bFindInRoomUserlist(kv.Value.characterId))
                {
                    friendsList.Add(kv.Value);
                    flIds.Add(kv.Value.characterId);
                }
            }
            // false makes the comparer sort in descending order.
            SortMemberDisplay ssmd = new SortMemberDisplay(false);
            friendsList.Sort(ssmd);
            ArrayList teamlist = new ArrayList();
            List<ClientTeamUserBean> ttml = LobbyManager.Instance.teamProxy.teamMemberList;
            foreach (ClientTeamUserBean data in ttml)
            {
                // Team members who are also friends were already added above, so flIds keeps them
                // from appearing twice.
                if (data.status == 1 && !LobbyManager.Instance.bFindInRoomUserlist(data.charId) && !flIds.Contains(data.charId))
                {
                    teamlist.Add(data);
                }
            }
            teamlist.Sort(ssmd);
            // An empty result shows an alert and returns before any clearing, so the panel stays
            // closed and its previous rows stay in place.
            if (friendsList.Count == 0 && teamlist.Count == 0)
            {
                Scene.ShowAlert(getStr(1845));
                return;
            }
            clearBaseItems();
            Scene.InviteUI.SetActive(true);
            int gridNo = 0;
            // Grid height is 60 per row with a minimum of 6 rows: 4 entries give 330 by 360, and 9
            // entries give 330 by 540.
            int griNo = friendsList.Count + teamlist.Count > 6 ? friendsList.Count + teamlist.Count : 6;
            friednGird.GetComponent<RectTransform>().sizeDelta = new Vector2(330, griNo * 60);
            // The template is active only while cloning, so the clones start active; it is hidden
            // again after both loops.
            inviteItem.SetActive(true);
            foreach (CommonCharInfo cci in friendsList)
            {
                GameObject temp = GameObject.Instantiate(inviteItem);
                temp.transform.SetParent(friednGird.transform);
                temp.transform.localPosition = Vector3.zero;
                temp.transform.localScale = Vector3.one;
                temp.name = "friendItem" + gridNo;
                Scene.invitImtes.Add(temp);
                // Child 0 is hidden on even rows and left as in the template on odd rows, which
                // alternates the rows. gridNo keeps counting across both loops, so the pattern
                // continues into the team entries.
                if (gridNo % 2 == 0)
                {
                    temp.transform.GetChild(0).gameObject.SetActive(false);
                }
                temp.transform.Find("selectImg").gameObject.SetActive(false);
                temp.transform.Find("LvText").GetComponent<Text>().text = "LV : " + cci.lv;
                temp.transform.Find("NameText").GetComponent<Text>().text = cci.characterName;
                int tempid = cci.characterId;
                // A click toggles both the id in inviteMembers and the row's selectImg, so the two
                // stay in step. tempid and temp are per-row copies captured by the closure.
                temp.transform.GetComponent<Button>().onClick.AddListener(() =>
                {
                    selectFriendItem(tempid);
                    temp.transform.Find("selectImg").gameObject.SetActive(!temp.transform.Find("selectImg").gameObject.active);
                });
                gridNo++;
            }
            foreach (ClientTeamUserBean ctub in teamlist)
            {
                GameObject temp = GameObject.Instantiate(inviteItem);
                temp.transform.SetParent(friednGird.transform);
                temp.transform.localPosition = Vector3.zero;
                temp.transform.localScale = Vector3.one;
                temp.name = "friendItem" + gridNo;
                Scene.invitImtes.Add(temp);
                if (gridNo % 2 == 0)
                {
                    temp.transform.GetChild(0).gameObject.SetActive(false);
                }
                temp.transform.Find("selectImg").gameObject.SetActive(false);
                temp.transform.Find("LvText").GetComponent<Text>().text = "LV : " + ctub.lv;
                temp.transform.Find("NameText").GetComponent<Text>().text = ctub.playerName + " (战队)";
                int tempid = ctub.charId;
                temp.transform.GetComponent<Button>().onClick.AddListener(() =>
                {
                    selectFriendItem(tempid);
                    temp.transform.Find("selectImg").gameObject.SetActive(!temp.transform.Find("selectImg").gameObject.active);
                });
                gridNo++;
            }
            inviteItem.SetActive(false);
        }
        //选中邀请列表或者取消选中
        public void selectFriendItem(int tId)
        {
            Scene.playBtnSound(BtnSounds.MainClick);
            if (inviteMembers.Contains(tId)) inviteMembers.Remove(tId);
            else inviteMembers.Add(tId);
        }
        //清空邀请列表
        public void clearBaseItems()
        {
            foreach (GameObject go in Scene.invitImtes)
            {
                GameObject.Destroy(go);
            }
            inviteMembers.Clear();
            Scene.invitImtes.Clear();
        }
        //邀请好友或者组队玩家
        public void InviteHandler()
        {
            Debug.Log("RoomInvite!! " + inviteMembers.Count);
            ArrayList paras = new ArrayList();
            foreach (int cid in inviteMembers)
            {
                paras.Clear();
                paras.Add(cid);
                LobbyManager.Instance.callRemoteRoom("inviteJoinRoom", paras);
            }
        }
        //加载地图图标
        private IEnumerator LoadSprites(string bundleName)
        {
            AssetBundle bundle = AssetManager.GetBundle(bundleName);
            if (bundle == null)
            {
                yield return StartCoroutine(AssetManager.LoadBundle(bundleName, ThreadPriority.High));
                bundle = AssetManager.GetBundle(bundleName);
            }
            RoomInfo ri = LobbyManager.Instance.RoomInfo;
            this.MapIcon.sprite = AssetManager.GetSprite("Scenes/scene_lobby_roommap", "mapIcon_" + mapIconCheck(ri.sceneId) + "d");
            yield return null;
        }

        //跳转到背包
        private void goToBag()
        {
            if (Scene.getTopState() == LobbyState.InRoom) return;
            Scene.playBtnSound(BtnSounds.MainClick);
            Scene.pushState(LobbyState.InRoom);
            LobbyManager.Instance.warehouseProxy.TypeIndex = 1;
            LobbyManager.Instance.warehouseProxy.SubTypeIndex = 0;
            LobbyManager.Instance.warehouseProxy.BagIndex = 1;
            Scene.GotoUISync(LobbyState.WareHouse, 0.4f, false);

            playExitAnimation();
        }
        /// <summary>
        /// Unsubscribes eventHandler so EventManager stops calling into a destroyed component. It
        /// also destroys any open talk window and closes a loading overlay that may still be
        /// showing.
        /// </summary>
        public void OnDestroy()
        {
            EventManager.Instance.Event -= eventHandler;
            if (talkUIObj != null) GameObject.Destroy(talkUIObj);
            CommonManager.Instance.closeLoading();
        }
        /// <summary>
        /// Dispatches EventManager events by name. The first four names form an if / else-if chain;
        /// the rest are tested one after another. Handlers that reshape membership call clearList
        /// before refreshRoomMember, because refreshRoomMember reloads from LobbyManager's
        /// RoomUserList only when all four lists are empty. Every event except the non-quick-start
        /// RefreshUserStatus path, which returns early, ends by recomputing whether the start
        /// button can be pressed.
        /// </summary>
        private void eventHandler(string name, object args)
        {
            if (name == "callBackLeaveRoom")
            {
                // The room's data is cleared now: its members' weapons stop rotating before the room list replaces this screen.
                CancelInvoke("updateHeroWeapon");
            }
            else if (name == "onGetOnlineFriend")
            {
                // Reply to getOnlineFriend: it counts toward the two replies createInviteRect
                // waits for, then updates the friends' online flags and tries to build the list.
                LastCallOnlineFriendTime = Time.time;
                CommonManager.Instance.closeLoading();
                inviteDataCount++;
                changeFriendState(args as ArrayList);
            }
            else if (name == "team_showTeamMemberInfo")
            {
                // Reply to the team member request; it counts as one of the awaited replies before
                // the build attempt.
                LastCallOnlineFriendTime = Time.time;
                CommonManager.Instance.closeLoading();
                inviteDataCount++;
                createInviteRect();
            }
            else if (name == "callBackUpdateRoomFail")
            {
                CommonManager.Instance.setPopWordYW(-50, 600);
                CommonManager.Instance.popWord(getStr(2454), "red", 2f);
            }
            if (name == "callBackUserLeave")
            {
                // Unlike the other handlers, this edits the lists in place instead of rebuilding
                // them, using the side stored in TeamList. Side 1 searches Tlist and TObList;
                // anything else searches the CT lists. The leaver's id has to be in TeamList, or
                // the lookup throws.
                long leaveId = Convert.ToInt64(args);
                if (Convert.ToInt16(TeamList[leaveId]) == 1)//队员离开
                {
                    for (int i = 0; i < Tlist.Count; i++)
                    {
                        if (Tlist[i].characterId == leaveId)
                        {
                            Tlist.RemoveAt(i);
                            if (TeamList.ContainsKey(leaveId))
                                TeamList.Remove(leaveId);
                            break;
                        }
                    }
                    for (int i = 0; i < TObList.Count; i++)
                    {
                        if (TObList[i].characterId == leaveId)
                        {
                            TObList.RemoveAt(i);
                            if (TeamList.ContainsKey(leaveId))
                                TeamList.Remove(leaveId);
                            break;
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < CTlist.Count; i++)
                    {
                        if (CTlist[i].characterId == leaveId)
                        {
                            CTlist.RemoveAt(i);
                            if (TeamList.ContainsKey(leaveId))
                                TeamList.Remove(leaveId);
                            break;
                        }
                    }
                    for (int i = 0; i < CTObList.Count; i++)
                    {
                        if (CTObList[i].characterId == leaveId)
                        {
                            CTObList.RemoveAt(i);
                            if (TeamList.ContainsKey(leaveId))
                                TeamList.Remove(leaveId);
                            break;
                        }
                    }
                }
                // Redraws after the removal. UpdateMaster runs next because the leaver may have
                // been the master, which changes bIsMaster and the master-only buttons.
                // setRoomInfoText runs last so it shows the accessNumber that refreshRoomMember
                // just set.
                refreshRoomMember();
                UpdateMaster();
                setRoomInfoText();
            }
            if (name == "callBackUserJoin")
            {
                // A joining user is placed by team into the player lists only; observerFlag is not
                // checked here. TeamList.Add throws if the id is already present.
                ClientRoomUser cru = args as ClientRoomUser;
                if (cru.team == 1)
                {
                    Tlist.Add(cru);
                }
                else
                {
                    CTlist.Add(cru);
                }
                TeamList.Add(cru.characterId, cru.team);
                refreshRoomMember();
                setRoomInfoText();
            }



            // If a countdown is running when the room changes, it is cancelled through
            // OnCancelStartGame, and roomChangeNotic is raised for the notice.
            if (name == "callBackRefreshCurrentRoom")
            {
                setRoomInfoText();
                refreshRoomMember();
                if (ReadytoGameTimer > 0)
                {
                    OnCancelStartGame();
                    //房主更改了房间的信息会导致房间取消开始 显示提示信息
                    EventManager.Instance.RaiseEvent("roomChangeNotic");
                }
            }
            // clearList makes refreshRoomMember reload everyone from RoomUserList with their new
            // sides.
            if (name == "callBackChangeTeam")//房员调队
            {
                clearList();
                refreshRoomMember();
            }
            if (name == "callBackRefreshUserHeroWeapon")
            {
                refreshRoomMember();
            }
            if (name == "ReadyUsersStatus")
            {
                clearList();
                refreshRoomMember();
            }
            if (name == "RefreshUserEndGame")
            {
                clearList();
                refreshRoomMember();
            }
            if (name == "RefreshRoomStatus")
            {
                //房间状态变化时 刷新
                setRoomInfoText();
                // Once the room leaves status 0 during a running countdown,
                // clearTimerAndGoStartGame zeroes both counters, so the next updateReadyTime tick
                // sends startGame at once.
                int newstatus = Convert.ToInt32(args);
                if (newstatus != 0 && ReadytoGameTimer > 0 && StartGameTimerInt > 0)
                {
                    clearTimerAndGoStartGame();
                }
            }
            // Kicked: returns to the country room list or to the ordinary room list, depending on
            // the room type.
            if (name == "callBackWasKickedRoom")//被房主踢走
            {
                if (LobbyManager.Instance.bCountryType)
                {
                    CommonManager.Instance.openLoading(0.3f);
                    Scene.GotoUISync(LobbyState.CountryRooM);
                }
                else
                {
                    CommonManager.Instance.openLoading(0.3f);
                    Scene.GotoUISync(LobbyState.RoomSelecting);
                }
            }
            if (name == "RefreshUserStatus")//用户进入准备状态
            {
                // Parameters read: [0] character id, [1] that user's ready status, [3] countdown
                // seconds, stored minus one. For example, 10 gives ReadytoGameTimer 9.
                APC remoteCmd = args as APC;
                long charId = Convert.ToInt64(remoteCmd.parameters[0]);
                int status = Convert.ToInt32(remoteCmd.parameters[1]);
                ReadytoGameTimer = Convert.ToInt32(remoteCmd.parameters[3]) - 1;
                // Outside quick start no countdown is shown. The slots are redrawn and status 2
                // sends startGame. The local player's own ready change updates the start button
                // label, which differs for the master and for others. This path returns before the
                // interactable update at the end.
                if (!LobbyManager.Instance.RoomInfo.quickStartFlag)
                {
                    refreshRoomMember();
                    if (LobbyManager.Instance.RoomInfo.status == 2)
                    {
                        LobbyManager.Instance.callRemoteRoom("startGame");
                        CommonManager.Instance.openLoading(2.0f);
                    }
                    else if (status == 1 && charId == LobbyManager.Instance.globalCharId())//全部准备但是游戏没有开始状态
                    {
                        // Shown only when the local player's own status changes to ready.
                        CommonManager.Instance.popWordY(LanguageManager.GetString(3974), -100);
                        if (!bIsMaster)
                            StartGameRoomBtn.transform.GetChild(0).GetComponent<Text>().text = getStr(533);
                        else
                            StartGameRoomBtn.transform.GetChild(0).GetComponent<Text>().text = getStr(1544);
                    }
                    else if (status == 0 && charId == LobbyManager.Instance.globalCharId())
                    {
                        StatGameMeshImg.gameObject.SetActive(false);
                        if (!bIsMaster)
                            StartGameRoomBtn.transform.GetChild(0).GetComponent<Text>().text = getStr(282);
                        else
                            StartGameRoomBtn.transform.GetChild(0).GetComponent<Text>().text = getStr(1544);
                    }
                    return;
                }
                else
                {
                    // Quick start: a positive timer begins the once-a-second updateReadyTime
                    // ticks. A non-positive timer ends a pending start at once by setting
                    // StartGameTimerInt to 0, so updateReadyTime sends startGame.
                    if (ReadytoGameTimer > 0)//10秒倒数开始
                        updateReadyTime();
                    else
                    {
                        if (StartGameTimerInt > 0)
                        {
                            StartGameTimerInt = 0;
                            updateReadyTime();
                        }
                    }
                }
             
            }
            // The master can always press it; others can while they are not observing, or when the
            // room status is 2.
            StartGameRoomBtn.interactable = bIsMaster || (!isObserverNow || LobbyManager.Instance.RoomInfo.status == 2);
        }

        /// <summary>
        /// Marks every friend offline, then reads para as flat pairs of id and status and marks
        /// each listed friend online, with inGameServer set for status 2. Example: [101, 2, 205, 1]
        /// makes 101 online but on a game server, so createInviteRect skips it, and makes 205
        /// online and invitable.
        /// </summary>
        private void changeFriendState(ArrayList para)
        {
            Dictionary<int, CommonCharInfo> fL = LobbyManager.Instance.friendProxy.friendsList;
            foreach (KeyValuePair<int, CommonCharInfo> kv in fL)
            {
                kv.Value.isOnline = false;
            }
            for (int i = 0; i < para.Count; i++)
            {
                int cid = (int)para[i];
                // The extra increment moves i from the id onto that pair's status.
                i++;
                int status = (int)para[i];
                if (status == 2) fL[cid].inGameServer = true;
                else fL[cid].inGameServer = false;
                fL[cid].isOnline = true;
            }
            createInviteRect();
        }
        //游戏开始倒计时
        private void updateReadyTime()
        {
            if (ReadytoGameTimer > 0)
            {
                StatGameMeshImg.transform.GetChild(0).GetComponent<Text>().text = getStr(3368) + ReadytoGameTimer + getStr(551);
                Invoke("updateReadyTime", 1.0f);
                ReadytoGameTimer--;
                StartGameTimerInt--;
            }
            else
            {
                StatGameMeshImg.gameObject.SetActive(false);
                if (StartGameTimerInt == 0)
                {
                    LobbyManager.Instance.callRemoteRoom("startGame");
                    CommonManager.Instance.openLoading(2.0f);
                }
            }
        }
        /// <summary>
        /// Recomputes bIsMaster from the room's creator id and shows the settings button only to
        /// the master. On a change into master it raises BecomeMaster. If a countdown is running in
        /// a status 0 room, it also ends the countdown, so the next tick sends startGame.
        /// </summary>
        private void UpdateMaster()
        {//房主变化
            RoomInfo roomInfo = LobbyManager.Instance.RoomInfo;
            bool bWasMaster = bIsMaster;
            bIsMaster = (LobbyManager.Instance.globalCharId() == roomInfo.createCharacterId);
            RoomSettingBtn.gameObject.SetActive(bIsMaster);
            if (!bWasMaster && bIsMaster)
            {
                EventManager.Instance.RaiseEvent("BecomeMaster");
                if (roomInfo.status == 0 && ReadytoGameTimer > 0 && StartGameTimerInt > 0)
                {
                    clearTimerAndGoStartGame();
                }
            }
        }
        //机器人选边
        private void BotTopClick(int teamId)
        {
            if (botTeam == teamId)
            {
                onChangeTeamButtonClick(true);
            }
            else
            {
                if (LobbyManager.Instance.bCountryType && bIsMaster)
                {
                    if (teamId != Convert.ToInt16(TeamList[LobbyManager.Instance.globalCharId()]))//防止 带兵归队
                    {
                        ArrayList paraList = new ArrayList();
                        paraList.Add(teamId);
                        paraList.Add(false);
                        LobbyManager.Instance.callRemoteRoom("changeTeam", paraList);
                    }
                }
            }
        }
        //踢人
        private void onkickButtonClick()
        {
            Scene.playBtnSound(BtnSounds.MainClick);
            RoomInfo roomInfo = LobbyManager.Instance.RoomInfo;
            if (roomInfo.status != 0)
            {
                EventManager.Instance.RaiseEvent("cannotKickInGaming");
            }
            else if (kickCharId > 0)
            {
                if (kickCharId == LobbyManager.Instance.globalCharId())
                {
                    EventManager.Instance.RaiseEvent("cannotKickSelf");
                }
                else
                {
                    ArrayList paras = new ArrayList();
                    paras.Add(kickCharId.ToString());
                    LobbyManager.Instance.callRemoteRoom("kickUser", paras);
                }
            }
            else
            {
                EventManager.Instance.RaiseEvent("choseKickTargetFirst");
            }
        }

        /// <summary>
        /// Refuses once accessNumber has reached limitNumber and shows a red pop word; otherwise it
        /// continues to TeamInvite.
        /// </summary>
        private void onInviteButtonClick()
        {
            Scene.playBtnSound(BtnSounds.MainClick);
            RoomInfo roomInfo = LobbyManager.Instance.RoomInfo;
            if (roomInfo.accessNumber >= roomInfo.limitNumber)
            {
                CommonManager.Instance.setPopWordYW(-50, 600);
                CommonManager.Instance.popWord(getStr(2082), "red", 1f);
                return;
            }
            TeamInvite();
        }

        /// <summary>
        /// LobbyManager.checkChangeTeam picks the target side, and a result of 0 or less sends
        /// nothing. Otherwise changeTeam carries the side and whether to join as an observer.
        /// </summary>
        private void onChangeTeamButtonClick(bool changeTeam = true, bool isObserver = false)
        {
            ArrayList paraList = new ArrayList();
            int Team = LobbyManager.Instance.checkChangeTeam(changeTeam);
            if (Team > 0)
            {
                paraList.Add(Team);
                paraList.Add(isObserver);
                LobbyManager.Instance.callRemoteRoom("changeTeam", paraList);
            }
        }
        /// <summary>
        /// 检查是否需要弹出主武器订制窗口
        /// </summary>
        /// <param name="actionTarget"></param>
        /// <returns></returns>
        private bool checkMainWeapon(Action<bool> actionTarget)
        {
            if (Scene.checkMainWeapon())//检查武器总开关
            {
                Scene.weaponCheckUI.transform.Find("AlertBg/Cancel").GetComponent<Button>().onClick.RemoveAllListeners();
                Scene.weaponCheckUI.transform.Find("AlertBg/Cancel").GetComponent<Button>().onClick
                    .AddListener(delegate()
                    {
                        Scene.weaponCheckUI.SetActive(false);
                        actionTarget(true);
                    });
                return true;
            }
            return false;
        }
        /// <summary>
        /// 开始游戏
        /// </summary>
        private void onStartGameButtonClick(bool checkCallback = false)
        {
            RoomInfo roomInfo = LobbyManager.Instance.RoomInfo;
            if (roomInfo.status != 2 && !bIsMaster)
            {//准备时观察者不能进行操作
                foreach (ClientRoomUser cru in TObList)
                {
                    if (cru.characterId == LobbyManager.Instance.globalCharId())
                    {
                        CommonManager.Instance.popWordY(LanguageManager.GetString(3529), -100);
                        return;
                    }
                }
                foreach (ClientRoomUser cru in CTObList)
                {
                    if (cru.characterId == LobbyManager.Instance.globalCharId())
                    {
                        CommonManager.Instance.popWordY(LanguageManager.GetString(3529), -100);
                        return;
                    }
                }
            }
            Scene.playBtnSound(BtnSounds.MainClick);
            saveFastSB();//保存配置
            if (!checkCallback && checkMainWeapon(onStartGameButtonClick))//检查主武器订制
                return;
            if (LobbyManager.Instance.bCountryType && (Tlist.Count < 2 || CTlist.Count < 2))// 国战禁止换人在战斗开始
            {
                CommonManager.Instance.popWord(getStr(2484), "red", 1f);
                return;
            }
            if (roomInfo.status == 0 && !bIsMaster)//预处理 准备时闪烁动画
            {
                StartGameTimerInt = 14;
                ReadytoGameTimer = 14;
                StatGameMeshImg.gameObject.SetActive(true);
            }
            LobbyManager.Instance.callRemoteRoom("startGame");
            CommonManager.Instance.openLoading(2.0f);
        }
        //保存
        private void saveFastSB()
        {
            RoomInfo roomInfo = LobbyManager.Instance.RoomInfo;
            List<FastSettingBean> _fastSBList = LobbyManager.Instance._fastSBList;
            int k = 0;
            for (int i = 0; i < 2; i++)
            {
                if (_fastSBList.Count >= (i + 1))
                    if (_fastSBList[i].raceType != roomInfo.raceType)
                    {
                        UserDataManager.SetUserData("fastRaceType_" + (k + 1), _fastSBList[i].raceType.ToString());//保存A启动模式CADI
                        UserDataManager.SetUserData("fastSceneId_" + (k + 1), _fastSBList[i].sceneId.ToString());//保存A地图
                        UserDataManager.SetUserData("fastsubRaceType_" + (k + 1), _fastSBList[i].subRaceType.ToString());//保存A子模式ADI
                        k++;
                    }
                       
            }

            UserDataManager.SetUserData("fastRaceType", roomInfo.raceType.ToString());
            UserDataManager.SetUserData("fastSceneId", roomInfo.sceneId.ToString());
            UserDataManager.SetUserData("fastsubRaceType", roomInfo.subRaceType.ToString());
            UserDataManager.Save();
        }
        //退出房间
        private void onExitButtonClick()
        {
            Scene.playBtnSound(BtnSounds.Back);
            LobbyManager.Instance.callRemoteRoom("leaveRoom");
        }

        /// <summary>
        /// Skipped on reconnect or when there is no room data; in those cases the invite panel
        /// buttons below are not wired either. Otherwise it registers the local player's weapons
        /// and rebuilds the lists with isCreateRoom true, so the grids are laid out even in
        /// observer rooms. It sets master state before the room text that reads it, and starts
        /// weapon rotation 1 second later, repeating every 3 seconds.
        /// </summary>
        public void Start()
        {
            if (Scene.bReconectFlag)
            {
                return;
            }

            if (LobbyManager.Instance.RoomInfo == null)
                return;
            inroomCanvas.worldCamera = Scene.MainCamera;
            GetComponent<Animator>().SetTrigger("start");
            updateHeroWeaponSelf();
            clearList();
            refreshRoomMember(true);
            UpdateMaster();
            setRoomInfoText();
            InvokeRepeating("updateHeroWeapon", 1.0f, 3.0f);
            Scene.openBG(false);
            Scene.PlayTopUIOpenAni();

            // Low-end devices get a warning for rooms that allow 12 or more players.
            if (NewDeviceManager.DeviceLevel <= 1 && LobbyManager.Instance.RoomInfo.gameLimitNumber >= 12)
            {
                Scene.ShowAlert("您的机器配置过低，房间人数太多可能会影响游戏体验");
            }
            // The invite panel's buttons live in the scene's InviteUI: Close hides the panel, and
            // Invite hides it and sends the selections.
            closeBtn = ObjectUtility.FindObjectInChild(Scene.InviteUI.transform,
                "closeBtn").GetComponent<Button>();
            InviteBtn = ObjectUtility.FindObjectInChild(Scene.InviteUI.transform,
                "InviteBtn").GetComponent<Button>();
            closeBtn.onClick.AddListener(() =>
                {
                    Scene.playBtnSound(BtnSounds.Back);
                    Scene.InviteUI.SetActive(false);
                });
            InviteBtn.onClick.AddListener(() =>
            {
                Scene.playBtnSound(BtnSounds.MainClick);
                Scene.InviteUI.SetActive(false);
                InviteHandler();
            });
            friednGird = ObjectUtility.FindObjectInChild(Scene.InviteUI.transform,
                "friednGird");
            inviteItem = ObjectUtility.FindObjectInChild(Scene.InviteUI.transform,
                "inviteItem");
            Scene.InviteUI.SetActive(false);
        }
        //群主可能离开时进行的信息刷新
        public void OnEnable()
        {
            // Reloads the lists from RoomUserList each time the object is enabled, so a screen
            // shown again picks up member changes made while it was hidden.
            clearList();
            refreshRoomMember();
        }

        /// <summary>
        /// 每帧刷新滚动箭头及国战离开检查
        /// </summary>
        public void Update()
        {
            drawArrow();
            updateCountryTime();
          
        }
        /// <summary>
        /// In a country room, once the scene's countryTimeSwitch is set, sends leaveRoom a single
        /// time. bcallLeaveRoom latches this, and Awake clears the latch.
        /// </summary>
        private void updateCountryTime()
        {
            if (LobbyManager.Instance.bCountryType && Scene.countryTimeSwitch && !bcallLeaveRoom)
            {
                LobbyManager.Instance.callRemoteRoom("leaveRoom");
                bcallLeaveRoom = true;
            }
        }
        /// <summary>
        /// The offset is the grid's local y minus half the parent's height. The column count is
        /// half of gameLimitNumber, or all of it in bot rooms. The up arrow shows above 107 and the
        /// down arrow below 10 + count * 97 - 435. Example: a count of 5 gives 60, so the down
        /// arrow shows while the offset is under 60. Arrows are recomputed only when an offset has
        /// changed.
        /// </summary>
        private void drawArrow()
        {
            if (Tgird == null || CTgird == null)
            {
                return;
            }
            float checkTgirdy1 = Tgird.localPosition.y - TgirdParent.sizeDelta.y / 2;
            float checkTgirdy2 = CTgird.localPosition.y - TgirdParent.sizeDelta.y / 2;
            if (LobbyManager.Instance.RoomInfo == null) return;
            int ccount = LobbyManager.Instance.RoomInfo.gameLimitNumber / 2;
            if (botTeam > 0)
            {
                ccount = LobbyManager.Instance.RoomInfo.gameLimitNumber;
            }
            if (TgridY != checkTgirdy1)
            {
                TgridY = checkTgirdy1;
                upArrow1.enabled = checkTgirdy1 > 107 ? true : false;
                downArrow1.enabled = checkTgirdy1 < 10 + ccount * 97 - 435 ? true : false;


            }
            if (CTgridY != checkTgirdy2)
            {
                CTgridY = checkTgirdy2;
                upArrow2.enabled = checkTgirdy2 > 107 ? true : false;
                downArrow2.enabled = checkTgirdy2 < 10 + ccount * 97 - 435 ? true : false;

            }
        }

        //退出界面之后动画
        private void playExitAnimation()
        {
            Scene.PlayTopUICloseAni();
            this.GetComponent<Animator>().SetTrigger("exit");
        }


        private bool bcallLeaveRoom = false;


        //更新武器
        private void updateHeroWeaponSelf()
        {
            LobbyManager.Instance.heroWeapData[LobbyManager.Instance.globalCharId()] = LobbyManager.Instance.masterWeaponData();
        }

        //列表删除成员
        public void clearList()
        {
            Tlist.Clear();
            TObList.Clear();
            CTlist.Clear();
            CTObList.Clear();
            TeamList.Clear();
        }
        /// <summary>
        /// Team 1 gets the R sprite variants and any other team the B ones. An empty name shows the
        /// plain member picture and ob the observer picture; any other name leaves the sprite
        /// unchanged.
        /// </summary>
        private void setHeroWeaponImg(Image img, string weaponName, int team)
        {
            string name;
            if (weaponName == "rpk_hero")
            {
                name = team == 1 ? "HeroR1" : "HeroB1";
                img.sprite = AssetManager.GetSprite("Scenes/scene_lobby_hall", name);
            }
            if (weaponName == "awm_hero")
            {
                name = team == 1 ? "HeroR2" : "HeroB2";
                img.sprite = AssetManager.GetSprite("Scenes/scene_lobby_hall", name);
            }
            if (weaponName == "sandan_hero")
            {
                name = team == 1 ? "HeroR3" : "HeroB3";
                img.sprite = AssetManager.GetSprite("Scenes/scene_lobby_hall", name);
            }
            if (weaponName == "ak47_hero")
            {
                name = team == 1 ? "HeroR4" : "HeroB4";
                img.sprite = AssetManager.GetSprite("Scenes/scene_lobby_hall", name);
            }
            if (weaponName == "m4a1_hero")
            {
                name = team == 1 ? "HeroR5" : "HeroB5";
                img.sprite = AssetManager.GetSprite("Scenes/scene_lobby_hall", name);
            }
            if (weaponName == "")
            {
                name = team == 1 ? "teammember1" : "teammember2";
                img.sprite = AssetManager.GetSprite("Scenes/scene_lobby_hall", name);
            }
            if (weaponName == "ob")
            {
                img.sprite = AssetManager.GetSprite("Scenes/scene_lobby_hall", "observermember");
            }

        }

        //将选中的成员涂上颜色表示被选择的状态
        private void setRoomMemberSelectImg(int AllIndex, bool bShow)
        {
            if (AllIndex == 0)
            {
                return;
            }
            else
            {
                if (AllIndex > memberSum - 1)
                {
                    CTroomMember[AllIndex - (memberSum - 1)].transform.GetChild(0).gameObject.SetActive(bShow);
                }
                else
                {
                    TroomMember[AllIndex].transform.GetChild(0).gameObject.SetActive(bShow);
                }
            }
        }
        //选队员操作 踢人 换队
        //点击操作事件
        private void clickTeamButton(int Team, int Id)
        {
            Scene.playBtnSound(BtnSounds.MainClick);
            int listnum = LobbyManager.Instance.RoomInfo.gameLimitNumber / 2;

            if (Team == 1)
            {
                if (Id <= Tlist.Count || (Id - listnum <= TObList.Count && Id - listnum > 0))
                {
                    setRoomMemberSelectImg(selectRoomMemberIndex, false);
                    selectRoomMemberIndex = Id;
                    setRoomMemberSelectImg(selectRoomMemberIndex, true);

                    if (Id <= Tlist.Count)
                        kickCharId = Tlist[Id - 1].characterId;//位置对应的成员的个人ID
                    else
                        kickCharId = TObList[Id - listnum - 1].characterId;
                }

                else if (Id > Tlist.Count && Id <= listnum)//自己队的空位置
                {
                    // On the player's own side checkChangeTeam receives false; on the other side
                    // it receives true.
                    onChangeTeamButtonClick(Team != LobbyManager.Instance.roomUser.team);
                }
                else //自己队的观察者空位置
                {
                    onChangeTeamButtonClick(Team != LobbyManager.Instance.roomUser.team, true);
                }
            }
            else
            {
                if (Id <= CTlist.Count || (Id - listnum <= CTObList.Count && Id - listnum > 0))
                {
                    setRoomMemberSelectImg(selectRoomMemberIndex, false);
                    selectRoomMemberIndex = (memberSum - 1) + Id;
                    setRoomMemberSelectImg(selectRoomMemberIndex, true);

                    if (Id <= CTlist.Count)//得到选中人员编号 ID
                        kickCharId = CTlist[Id - 1].characterId;
                    else
                        kickCharId = CTObList[Id - listnum - 1].characterId;
                }
                else if (Id >= CTlist.Count && Id <= listnum)// 自己队的空位置
                {
                    Debug.LogError("CT");
                    onChangeTeamButtonClick(Team != LobbyManager.Instance.roomUser.team);
                }
                else//	自己队的观察者空位置
                {
                    Debug.LogError("CTObserver");
                    onChangeTeamButtonClick(Team != LobbyManager.Instance.roomUser.team, true);
                }
            }
        }


        //变换武器
        private void updateHeroWeapon()
        {
            int i;
            for (i = 1; i < memberSum; i++)
            {
                if (i <= Tlist.Count)
                {
                    ClientRoomUser tmpU = Tlist[i - 1];
                    // A member without weapon data shows the plain picture; a list entry that is
                    // not a string leaves the previous picture in place.
                    if (LobbyManager.Instance.heroWeapData[tmpU.characterId] != null)
                    {
                        ArrayList arrW = LobbyManager.Instance.heroWeapData[tmpU.characterId] as ArrayList;
                        if (arrW.Count > 0)
                        {
                            int curInx = HeroWeaponShowIndex % arrW.Count;
                            string curW = arrW[curInx] as string;
                            if (curW != null)
                                setHeroWeaponImg(TroomMember[i].transform.GetComponent<Image>(), curW, 1);
                        }
                        else setHeroWeaponImg(TroomMember[i].transform.GetComponent<Image>(), "", 1);
                    }
                    else setHeroWeaponImg(TroomMember[i].transform.GetComponent<Image>(), "", 1);
                }
                else
                {
                    setHeroWeaponImg(TroomMember[i].transform.GetComponent<Image>(), "", 1);
                }
                if (i <= CTlist.Count)
                {
                    ClientRoomUser tmpU = CTlist[i - 1];
                    if (LobbyManager.Instance.heroWeapData[tmpU.characterId] != null)
                    {
                        ArrayList arrW = LobbyManager.Instance.heroWeapData[tmpU.characterId] as ArrayList;
                        if (arrW.Count > 0)
                        {
                            int curInx = HeroWeaponShowIndex % arrW.Count;
                            string curW = arrW[curInx] as string;
                            if (curW != null)
                                setHeroWeaponImg(CTroomMember[i].transform.GetComponent<Image>(), curW, 2);
                        }
                        else setHeroWeaponImg(CTroomMember[i].transform.GetComponent<Image>(), "", 2);
                    }
                    else setHeroWeaponImg(CTroomMember[i].transform.GetComponent<Image>(), "", 2);
                }
                else
                {
                    setHeroWeaponImg(CTroomMember[i].transform.GetComponent<Image>(), "", 2);
                }

                // Runs after the weapon pictures, so slots past half the limit end up with the
                // observer picture even when filled, except in raceType 2003 rooms.
                if (i > LobbyManager.Instance.RoomInfo.gameLimitNumber / 2 && LobbyManager.Instance.RoomInfo.raceType != 2003)
                {
                    setHeroWeaponImg(TroomMember[i].transform.GetComponent<Image>(), "ob", 1);
                    setHeroWeaponImg(CTroomMember[i].transform.GetComponent<Image>(), "ob", 2);
                }
            }
            // Wrapping at 24 keeps steady cycling for list lengths that divide 24; a list of 5
            // jumps from index 3 back to 0 at the wrap.
            HeroWeaponShowIndex = (HeroWeaponShowIndex + 1) % 24;
        }

        /// <summary>
        /// 绘制房间成员在队伍中的显示
        /// 1.ob显示
        /// 2.机器人准备时间
        /// 3.等级与名字
        /// </summary>
        public void refreshRoomMember(bool isCreateRoom = false)
        {

            // The lists reload from RoomUserList only when all four are empty; otherwise the
            // in-place edits made by eventHandler are kept. Each user goes into their side's
            // player or observer list according to observerFlag.
            if (Tlist.Count == 0 && CTlist.Count == 0 && CTObList.Count == 0 && TObList.Count == 0)
            {
                foreach (ClientRoomUser u in LobbyManager.Instance.RoomUserList)
                {
                    if (u.team == 1)
                    {
                        if (u.observerFlag) TObList.Add(u);
                        else Tlist.Add(u);
                    }
                    else
                    {
                        if (u.observerFlag) CTObList.Add(u);
                        else CTlist.Add(u);
                    }
                    TeamList.Add(u.characterId, u.team);
                }
            }
            RoomInfo roomInfo = LobbyManager.Instance.RoomInfo;
            // accessNumber counts players only, not observers, and setRoomInfoText displays it
            // afterwards.
            roomInfo.accessNumber = Tlist.Count + CTlist.Count;
            memberText1.text = Tlist.Count + " / " + (roomInfo.gameLimitNumber / 2);
            memberText2.text = CTlist.Count + " / " + (roomInfo.gameLimitNumber / 2);
            botTeam = 0;
            BotImageBg[1].SetActive(false);
            BotImageBg[2].SetActive(false);
            v.goMemberRect1.SetActive(true);
            v.goMemberRect2.SetActive(true);
            BotDesText.SetActive(false);
            int ccount = roomInfo.gameLimitNumber / 2;			//已红方为标准计算人数单方总人数	
            int gridnum = 0;
            // raceType 2003 is the bot layout: bots take T when CT has players, and CT otherwise.
            // The bot side's column and member count are hidden. The human side counts against the
            // whole gameLimitNumber, and up to that many of its slots are shown. Example: a limit
            // of 5 with players on CT gives botTeam 1, with CT slots 1 to 5 shown and T slots
            // hidden.
            if (roomInfo.raceType == 2003)
            {
                botTeam = CTlist.Count > 0 ? 1 : 2;
                BotImageBg[1].SetActive(botTeam == 1);
                BotImageBg[2].SetActive(botTeam == 2);
                v.goMemberRect1.SetActive(botTeam == 2);
                v.goMemberRect2.SetActive(botTeam == 1);
                memberText1.text = botTeam == 1 ? "" : Tlist.Count + " / " + roomInfo.gameLimitNumber;
                memberText2.text = botTeam == 2 ? "" : CTlist.Count + " / " + roomInfo.gameLimitNumber;
                BotDesText.SetActive(true);
                BotlvText.text = roomInfo.getBotLevelName(0);
                BotWeaponText.text = roomInfo.getBotWeaponName(0);
                ccount = roomInfo.gameLimitNumber;
                gridnum = roomInfo.gameLimitNumber;
                for (int i = 1; i < memberSum; i++)
                {
                    if (i <= gridnum)
                    {
                        bool bShowTroomMember = (botTeam == 2 && i <= roomInfo.gameLimitNumber) || (botTeam == 1 && i > roomInfo.gameLimitNumber);
                        TroomMember[i].SetActive(bShowTroomMember);
                        CTroomMember[i].SetActive(!bShowTroomMember);
                    }
                    else
                    {
                        TroomMember[i].SetActive(false);
                        CTroomMember[i].SetActive(false);
                    }
                }
            }
            else  //观察者模式组队模式人数可不同于正常对战模式
            {
                // Observer rooms show PlayerNumLimit slots per column, leaving room for observers
                // after the players; other rooms show half the limit.
                for (int i = 1; i < memberSum; i++)
                {
                    if (roomInfo.observerFlag)
                    {
                        gridnum = GridNum;
                        CTroomMember[i].SetActive(true);
                        TroomMember[i].SetActive(true);
                        CTroomMember[i].SetActive(i <= GridNum);
                        TroomMember[i].SetActive(i <= GridNum);
                    }
                    else
                    {
                        gridnum = ccount;
                        CTroomMember[i].SetActive(i <= ccount);
                        TroomMember[i].SetActive(i <= ccount);
                    }
                }
            }
            //列表刷新
            for (int i = 1; i <= GridNum; i++)
            {
                // In observer rooms, players fill a row from slot 1 and observers from slot ccount
                // + 1. Example: a limit of 8 gives ccount 4; with 3 T players and 2 T observers,
                // slots 1 to 3 are players, slot 4 is empty and slots 5 to 6 are observers.
                ClientRoomUser target = null;
                bool bShowMember = false;
                bool btt = false;
                if (roomInfo.observerFlag)
                {
                    btt = (TObList.Count >= (i - ccount) && (i - ccount) > 0);
                    if (Tlist.Count >= i || btt)
                    {
                        bShowMember = true;
                        target = i <= Tlist.Count ? Tlist[i - 1] : TObList[i - ccount - 1];
                    }
                }
                else
                {
                    if (Tlist.Count >= i)
                    {
                        bShowMember = true;
                        target = Tlist[i - 1];
                    }
                }
                if (bShowMember && target != null)
                {
                    TroomMember[i].transform.Find("nameText").GetComponent<Text>().text = target.playerName;
                    TroomMember[i].transform.Find("TeamText").GetComponent<Text>().text = target.teamName;
                    TroomMember[i].transform.Find("flagText").GetComponent<Text>().text = "";
                    //增加国战状态下的国旗图片
                    if (LobbyManager.Instance.bCountryType)//IF COUNTRY ROOM
                    {
                        // Country rooms show each member's flag chosen from their dId; other rooms
                        // keep the icon transparent.
                        TroomMember[i].transform.FindChild("CMIcon").GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_country", "countryIcon_" + Constant.getCountryName(target.dId));
                        TroomMember[i].transform.FindChild("CMIcon").GetComponent<Image>().color = Color.white;
                    }
                    else
                    {
                        TroomMember[i].transform.FindChild("CMIcon").GetComponent<Image>().color = A0;
                    }
                    //设置武器
                    if (LobbyManager.Instance.heroWeapData[target.characterId] != null && (LobbyManager.Instance.heroWeapData[target.characterId] as ArrayList).Count > 0)
                    {
                        // A redraw shows the first weapon; updateHeroWeapon rotates through the
                        // rest later.
                        string curW = (LobbyManager.Instance.heroWeapData[target.characterId] as ArrayList)[0] as string;
                        setHeroWeaponImg(TroomMember[i].transform.GetComponent<Image>(), curW, 1);
                    }
                    else setHeroWeaponImg(TroomMember[i].transform.GetComponent<Image>(), "", 1);
                    // The master mark takes priority over the ready mark.
                    if (target.characterId == roomInfo.createCharacterId)
                    {
                        TroomMember[i].transform.Find("stateImg").GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_hall", "MasterIcon");
                        TroomMember[i].transform.Find("stateImg").GetComponent<Image>().SetNativeSize();
                        TroomMember[i].transform.Find("stateImg").gameObject.SetActive(true);
                    }
                    else
                    {
                        if (target.readyGame > 0)
                        {
                            TroomMember[i].transform.Find("stateImg").GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_hall", "readyIcon");
                            TroomMember[i].transform.Find("stateImg").GetComponent<Image>().SetNativeSize();
                            TroomMember[i].transform.Find("stateImg").gameObject.SetActive(true);
                        }
                        else
                        {
                            TroomMember[i].transform.Find("stateImg").gameObject.SetActive(false);
                        }
                    }
                    //选中颜色
                    TroomMember[i].transform.GetChild(0).gameObject.SetActive(false);
                    //显示主武器面板
                    TroomMember[i].transform.GetChild(1).gameObject.SetActive(true);
                    // The slot highlight is cleared just above, but selectRoomMemberIndex and
                    // kickCharId keep their values.
                    TroomMember[i].transform.GetChild(2).gameObject.SetActive(true);
                    //显示国战队伍状态
                    TroomMember[i].transform.Find("TeamText").gameObject.SetActive(true);
                }
                else
                {
                    //隐藏主武器面板
                    TroomMember[i].transform.GetChild(0).gameObject.SetActive(false);
                    // For an empty slot, the highlight, weapon panels, state mark and team text
                    // are hidden and the flag is made transparent.
                    TroomMember[i].transform.GetChild(1).gameObject.SetActive(false);
                    TroomMember[i].transform.GetChild(2).gameObject.SetActive(false);
                    TroomMember[i].transform.Find("stateImg").gameObject.SetActive(false);
                    //隐藏国战队伍状态
                    TroomMember[i].transform.Find("TeamText").gameObject.SetActive(false);
                    //隐藏国战国旗图片
                    TroomMember[i].transform.FindChild("CMIcon").GetComponent<Image>().color = A0;
                }
                //CT方
                bShowMember = false;
                // target is not reset here, but it is only read again after bShowMember is set
                // below.
                btt = false;
                if (roomInfo.observerFlag)
                {
                    btt = (CTObList.Count >= (i - ccount) && (i - ccount) > 0);
                    if (CTlist.Count >= i || btt)
                    {
                        bShowMember = true;
                        target = i <= CTlist.Count ? CTlist[i - 1] : CTObList[i - ccount - 1];
                    }
                }
                else
                {
                    if (CTlist.Count >= i)
                    {
                        bShowMember = true;
                        target = CTlist[i - 1];
                    }
                }
                if (bShowMember && target != null)
                {
                    CTroomMember[i].transform.Find("nameText").GetComponent<Text>().text = target.playerName;
                    CTroomMember[i].transform.Find("TeamText").GetComponent<Text>().text = target.teamName;
                    CTroomMember[i].transform.Find("flagText").GetComponent<Text>().text = "";

                    //增加国战状态下的国旗图片
                    if (LobbyManager.Instance.bCountryType)//IF COUNTRY ROOM
                    {
                        CTroomMember[i].transform.FindChild("CMIcon").GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_country", "countryIcon_" + Constant.getCountryName(target.dId));
                        CTroomMember[i].transform.FindChild("CMIcon").GetComponent<Image>().color = Color.white;
                    }
                    else
                    {
                        CTroomMember[i].transform.FindChild("CMIcon").GetComponent<Image>().color = A0;
                    }


                    //设置武器
                    if (LobbyManager.Instance.heroWeapData[target.characterId] != null && (LobbyManager.Instance.heroWeapData[target.characterId] as ArrayList).Count > 0)
                    {
                        string curW = (LobbyManager.Instance.heroWeapData[target.characterId] as ArrayList)[0] as string;
                        setHeroWeaponImg(CTroomMember[i].transform.GetComponent<Image>(), curW, 2);
                    }
                    else setHeroWeaponImg(CTroomMember[i].transform.GetComponent<Image>(), "", 2);
                    if (target.characterId == roomInfo.createCharacterId)
                    {
                        CTroomMember[i].transform.Find("stateImg").GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_hall", "MasterIcon");
                        CTroomMember[i].transform.Find("stateImg").GetComponent<Image>().SetNativeSize();
                        CTroomMember[i].transform.Find("stateImg").gameObject.SetActive(true);
                    }
                    else
                    {
                        if (target.readyGame > 0)
                        {
                            CTroomMember[i].transform.Find("stateImg").GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_hall", "readyIcon");
                            CTroomMember[i].transform.Find("stateImg").GetComponent<Image>().SetNativeSize();
                            CTroomMember[i].transform.Find("stateImg").gameObject.SetActive(true);
                        }
                        else
                        {
                            CTroomMember[i].transform.Find("stateImg").gameObject.SetActive(false);
                        }
                    }
                    //选中颜色
                    CTroomMember[i].transform.GetChild(0).gameObject.SetActive(false);
                    //显示主武器面板
                    CTroomMember[i].transform.GetChild(1).gameObject.SetActive(true);
                    CTroomMember[i].transform.GetChild(2).gameObject.SetActive(true);
                    //显示国战队伍状态
                    CTroomMember[i].transform.Find("TeamText").gameObject.SetActive(true);
                }
                else
                {
                    //隐藏主武器面板
                    CTroomMember[i].transform.GetChild(0).gameObject.SetActive(false);
                    CTroomMember[i].transform.GetChild(1).gameObject.SetActive(false);
                    CTroomMember[i].transform.GetChild(2).gameObject.SetActive(false);
                    CTroomMember[i].transform.Find("stateImg").gameObject.SetActive(false);
                    //隐藏国战队伍状态
                    CTroomMember[i].transform.Find("TeamText").gameObject.SetActive(false);
                    //隐藏国战国旗图片
                    CTroomMember[i].transform.FindChild("CMIcon").GetComponent<Image>().color = A0;
                }
            }
            // Layout is reset except for observer rooms redrawn outside creation. Each grid's
            // height is 20 + (gridnum - 1) * 97 + 93, so 5 slots give 501. Its position returns to
            // y 217, and the -5000 values force drawArrow to recompute the arrows.
            if (!roomInfo.observerFlag || isCreateRoom)
            {
                for (int i = 1; i < 3; i++)
                {
                    float sizeY = 20 + (gridnum - 1) * 97 + 93;
                    MemberGrid[i].GetComponent<RectTransform>().localPosition = new Vector3(0, 217, 1);
                    MemberGrid[i].GetComponent<RectTransform>().sizeDelta = new Vector2(375, sizeY);
                    TgridY = -5000;
                    CTgridY = -5000;
                    drawArrow();
                }
            }
        }

        /// <summary>
        /// 修正部分地图的图标编号
        /// </summary>
        private string mapIconCheck(int sceneId)
        {
            string sname = sceneId.ToString();
            if (sname == "50") { sname = "9"; }
            if (sname == "43") { sname = "42"; }
            if (sname == "48") { sname = "17"; }
            if (sname == "44") { sname = "7"; }
            return sname;
        }
        //显示房间信息
        public void setRoomInfoText()
        {
            RoomInfo quickRoom = LobbyManager.Instance.RoomInfo;

            LobbyManager.Instance.Scene.setTopTitle(string.Format(getStr(1756), quickRoom.RoomIdwithChannel()), "");
            roomName.text = quickRoom.roomName;
            // A room stored under this exact name shows localized text 719 instead; country rooms
            // override the name with 3386.
            if (quickRoom.roomName.Equals("自动开火房间"))
            {
                roomName.text = getStr(719);
            }
            if (quickRoom.IsCountryRoom()) roomName.text = getStr(3386);

            roomRaceType.text = LobbyManager.Instance.refreshSubGameMode(quickRoom.raceType, quickRoom.subRaceType);
            if (Cor != null) StopCoroutine(Cor);
            Cor = StartCoroutine(LoadSprites("Scenes/scene_lobby_roommap"));
            MapName.text = LobbyManager.Instance.getMapName(System.Convert.ToInt16(quickRoom.sceneId));//地图名

            // A subRaceType of 0 falls back to raceType when the rule text is picked, and the text
            // is then formatted with ruleValue.
            int ruleSubMode = (quickRoom.subRaceType == 0 ? quickRoom.raceType : quickRoom.subRaceType);
            roomRule.text = string.Format(LobbyManager.Instance.getRuleText(ruleSubMode,quickRoom.ruleType), quickRoom.ruleValue);
            roomLimit.text = quickRoom.accessNumber.ToString() + "/" + quickRoom.gameLimitNumber.ToString();
            Password.text = quickRoom.password;
          // The switch appears only for rooms with a password; an empty password hides it.
          v.btnPW_SWITH.setActive(quickRoom.password.Length > 0);
            // Kick and settings are for the master only, and only while the room status is 0.
            if (!bIsMaster)
            {
                kickoutBtn.gameObject.SetActive(false);
                RoomSettingBtn.gameObject.SetActive(false);
            }
            else
            {
                kickoutBtn.gameObject.SetActive(quickRoom.status == 0);
                RoomSettingBtn.gameObject.SetActive(quickRoom.status == 0);
            }
            // Non-masters in rooms whose name contains this literal get label 282; everyone else
            // gets 1544.
            if (!bIsMaster && quickRoom.roomName.Contains("私人"))
            {
                StartGameRoomBtn.transform.GetChild(0).GetComponent<Text>().text = getStr(282);
                return;
            }
            else
                StartGameRoomBtn.transform.GetChild(0).GetComponent<Text>().text = getStr(1544);
        }

        /// <summary>
        /// Zeroes the countdown and sets StartGameTimerInt to -1, so the pending updateReadyTime
        /// tick only hides the overlay. It then sends startGame again with a one-second loading
        /// overlay.
        /// </summary>
        private void OnCancelStartGame()
        {
            Scene.playBtnSound(BtnSounds.MainClick);

            if (ReadytoGameTimer > 0)
            {
                ReadytoGameTimer = 0;
                StartGameTimerInt = -1;
            }
            LobbyManager.Instance.callRemoteRoom("startGame");
            CommonManager.Instance.openLoading(1);
        }
        /// <summary>
        /// When a countdown is running, its next updateReadyTime call finds both counters at 0 and
        /// sends startGame.
        /// </summary>
        void clearTimerAndGoStartGame()
        {
            ReadytoGameTimer = 0;
            StartGameTimerInt = 0;
        }
        //房间设置点击动画
        private void RoomSettingCick()
        {
            Scene.playBtnSound(BtnSounds.MainClick);
            bExitAnima = true;
            GetComponent<Animator>().SetTrigger("exit");
            CoroutineTaskManager.Instance.WaitSecondTodo(() =>
            {
                RoomSettingAnimaOver();
            }, 0.5f);
        }
        private void RoomSettingAnimaOver()
        {
            if (bExitAnima)
            {
                GotoRoomSetting();
                bExitAnima = false;
            }
        }
        //进入房间管理
        public void GotoRoomSetting()
        {
            RoomSettingUI.isCreateRoom = false;
            if (LobbyManager.Instance.bCountryType)
                LobbyManager.Instance.State = LobbyState.CountryRoomSetting;
            else
                LobbyManager.Instance.State = LobbyState.RoomSetting;
            Scene.setGotoScene(false);
        }
        private void showUImove()
        {
        }

        //按等级排序邀请列表
        private class SortMemberDisplay : IComparer
        {
            private bool bSortUP = true;
            public SortMemberDisplay(bool sortUp)
            {
                bSortUP = sortUp;
            }
            /// <summary>
            /// Example in descending order: lv 30 against 20 gives 10, negated to -10, so the level
            /// 30 entry sorts first.
            /// </summary>
            int IComparer.Compare(object x, object y)
            {
                int result = 0;
                if (y.GetType() == typeof(ClientTeamUserBean))
                {
                    result = ((ClientTeamUserBean)x).lv - ((ClientTeamUserBean)y).lv;
                }
                else if (y.GetType() == typeof(CommonCharInfo))
                {
                    result = ((CommonCharInfo)x).lv - ((CommonCharInfo)y).lv;
                }
                result *= bSortUP ? 1 : -1;
                return result;
            }
        }

    }
}
