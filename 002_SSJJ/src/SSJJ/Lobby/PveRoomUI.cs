/*
 * Runs the lobby's PVE room screen: picking a difficulty, browsing and sorting the room list,
 * creating, joining or auto-matching a room, the in-room member slots with ready, start and kick
 * controls, inviting friends and team members, and a reward view with a scrolling broadcast line.
 * Awake caches the scene objects and wires buttons. Start chooses between the room view and the
 * difficulty page and begins loading the boss model. Server replies arrive as named events in
 * eventHandler, which refreshes the shared lists (roomInfoList/showList for the hall,
 * Tlist/TeamList for the room) and redraws. The flags bHallState, bInRoomState and bInRewardView
 * decide which page is shown and which handler the exit button calls, and Update polls scroll
 * arrows, the broadcast scroll and a timed list redraw.
 */
using common.net;
using Loader;
using SSJJ.Manager;
using SSJJ.Model;
using SSJJ.Server;
using SSJJ.Sound;
using SSJJ.UI;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace SSJJ.Lobby {
    /// <summary>
    /// One component holds every page of the PVE screen, so the pages share its fields; the
    /// show/hide methods must keep the three state flags in step with which panels are active.
    /// </summary>
    public class PveRoomUI : MonoBehaviour {
        /// <summary>
        /// Member slots are used at indexes 1 to 6 only, since every loop starts at 1; slot i shows
        /// Tlist[i - 1].
        /// </summary>
        private GameObject[] TroomMember = new GameObject[7];
        /// <summary>
        /// Room members in slot order as ClientRoomUser objects; refreshRoomMember refills it from
        /// LobbyManager.RoomUserList whenever it is empty, so clearing it forces a full rebuild.
        /// </summary>
        private ArrayList Tlist = new ArrayList();
        /// <summary>
        /// Recomputed on each refreshRoomMember pass; it counts only non-creator members whose
        /// readyGame is above 0, and setRoomInfoText starts the auto-start countdown when it
        /// reaches 5.
        /// </summary>
        private int readyCount = 0;

        /// <summary>
        /// Maps characterId to team and is kept in step with Tlist; entries go in with
        /// Hashtable.Add, so a characterId must not already be present, which is why it is cleared
        /// together with Tlist.
        /// </summary>
        private Hashtable TeamList = new Hashtable();
        /// <summary>
        /// One-based slot whose selection image is shown; 0 means no slot is selected, and
        /// setRoomMemberSelectImg ignores index 0.
        /// </summary>
        private int selectRoomMemberIndex = 0;

		public LobbyScene Scene;


		// left
		private Button exitButton;
        private Button CreateBtn;
        private Button JoinBtn;
        private Button GlobalSearchBtn;
        private Button AutoJoinBtn;

		private Button refreshRoomBtn;
		private float refreshRoomBtnX = 0;

		private Button kickoutBtn;
        private Button InviteFriendBtn;
        private Button RoomSettingBtn;
        private Button ReadyRoomBtn;
        private Button CancelReadyBtn;
        private Button RoomStartGameBtn;
        private Button rewardViewBtn;

        /// <summary>
        /// Character chosen by clicking a member slot; 0 means no kick target has been chosen yet.
        /// </summary>
        long kickCharId = 0;


        private GameObject Tgird;
        private GameObject title;
        private Button backRoomBtn;

        /// <summary>
        /// Page flags: bHallState is the room list, bInRoomState is inside a room, bInRewardView is
        /// the reward page; changeTitleImg checks them in the order reward, room, hall.
        /// </summary>
        private bool bHallState = false;
        private bool bInRoomState = false;
        private bool bInRewardView = false;
        private GameObject Pveobj;
        private GameObject selectFreeUI;
        private GameObject roomUI;
        private GameObject InRoomUI;
        private GameObject ModelSelect;

		/// <summary>
		/// Original ModelSelect position captured in Awake so outOfReawardView can put it back
		/// exactly after showRewardView shifts it.
		/// </summary>
		private float modelselectY = 0;
		private float modelselectX = 0;

		private GameObject BossLine;
		/// <summary>
		/// Original BossLine position, restored by outOfReawardView in the same way.
		/// </summary>
		private float BossLineY = 0;
		private float BossLineX = 0;
		private float BossLefY = 0;

		private GameObject PvePanel;
		private GameObject RewardUI;

		/// <summary>
		/// Row pitch of the room list: row i is placed at y = -73 * i, and DynamicItem divides the
		/// scroll offset by 73 to find the first visible row.
		/// </summary>
		private const int itemHeight = -73;

		/// <summary>
		/// roomId of the highlighted row; rows are named by roomId so selectRoleItem can find them,
		/// and 0 means nothing is highlighted.
		/// </summary>
		long touchItemID = 0;

		private Button hard1Btn;
		private Button hard2Btn;
		private Button hard3Btn;

		/// <summary>
		/// Difficulty arrays are indexed by level 1 to 3; index 0 is left empty except
		/// hardColor[0].
		/// </summary>
		private GameObject[] hard = new GameObject[4];
		private GameObject[] hardeffect = new GameObject[4];
		private GameObject[] hardArrow = new GameObject[4];
		private Text[] hardText = new Text[4];
		private Color[] hardColor = new Color[4];

		private Image upArrow1;
		private Image downArrow1;
		private Text hardLvText;
		private Text roomStateText;

		/// <summary>
		/// Seconds left in the master's auto-start countdown; 0 means no countdown is running.
		/// </summary>
		int ReadytoGameTimer = 0;
		/// <summary>
		/// Starts true and is set for real by UpdateMaster when the room view opens or a user
		/// leaves.
		/// </summary>
		private bool bIsMaster = true;
		/// <summary>
		/// Local record of this player's ready toggle; it only decides whether the Ready or Cancel
		/// button is shown.
		/// </summary>
		private bool bReadyself = false;

		private List<GameObject> rolesItems;
		private GameObject rolesList;
		private GameObject roleItem;
		private GameObject panelgrid;
		/// <summary>
		/// Latest room list from the server; the sort handlers reorder it in place and
		/// invokeRefreshRoom sends its room ids for status polling.
		/// </summary>
		private ArrayList roomInfoList = new ArrayList();



		private Button SearchRoomByIdBtn;
		private Text SearchId;

		private Button IdSortBtn;
		private Button MemberSortBtn;
		private Button StateSortBtn;
		private Button ModleComboxBtn;

        private Image FreeupArrow;
        private Image FreedownArrow;

        private GameObject broadgrid;
        private GameObject broadItem;
		
		/// <summary>
		/// Rotating counter for updateHeroWeapon; taking it modulo each member's weapon count picks
		/// which weapon icon to show on this tick.
		/// </summary>
		private int HeroWeaponShowIndex = 0;
        /// <summary>
        /// Start offset of the broadcast strip, computed in showBroad and used by
        /// broadLuckyInfoText to decide when the strip has scrolled fully off screen.
        /// </summary>
        private float girdWidthNum = 0;

        /// <summary>
        /// Size of the pooled row set for the room list: only 7 row objects exist, and row i always
        /// uses pool slot i % 7.
        /// </summary>
        private const int SHIFT = 7;

		/// <summary>
		/// Last value drawArrow computed; when the new value is equal, the arrow update is skipped
		/// for that frame.
		/// </summary>
		private float TgridY = -10;

		/// <summary>
		/// btnHalfColor dims the inactive sort arrow; btnTextColor is the sort label colour
		/// restored when a press ends.
		/// </summary>
		private Color btnHalfColor = new Color((float)88 / 255, (float)88 / 255, (float)88 / 255);
		private Color btnTextColor = new Color((float)125 / 255, (float)165 / 255, (float)196 / 255, 1);
        /// <summary>
        /// Sort directions; each handler flips its flag before sorting, so the first click after
        /// resetFreeSelectRoom sorts with the flag false.
        /// </summary>
        private bool defalutIdsortUp = true;
        private bool defalutMembersortUp = true;
        private bool defalutStatesortUp = true;
        private bool defalutHardSortUp = true;

        private Text TitleText;
        private GameObject avatarBoss = null;
        private Transform pveBossImg = null;

        private List<GameObject> mapModleItems = new List<GameObject>();
		/// <summary>
		/// Race type 1001 with sub type 0; the search and auto-match requests take their race type
		/// from here.
		/// </summary>
		private allRaceType currSelectType = new allRaceType(1001,0);

		private Button closeBtn;
        private Button InviteBtn;
        private GameObject friednGird;
        private GameObject inviteItem;
        

        Color arrowColorLow = new Color(1, 1, 1, 0.6f);

        List<GameObject> mapItems = new List<GameObject>();
        private bool bInBroadLucky = false;
        /// <summary>
        /// Broadcast entries keyed by bean id, so an entry in both server lists is shown once, with
        /// the second list's copy winning.
        /// </summary>
        Hashtable Boardshowlist = new Hashtable();


        /// <summary>
        /// Character ids ticked in the invite dialog; clicking a row toggles its id in and out, and
        /// clearBaseItems empties it.
        /// </summary>
        private ArrayList inviteMembers = new ArrayList();
        /// <summary>
        /// Time of the last friend or team reply; TeamInvite reuses cached data when less than 5
        /// seconds have passed.
        /// </summary>
        private float LastCallOnlineFriendTime = 0f;
        /// <summary>
        /// Counts invite data sources that are ready; createInviteRect draws only once it reaches
        /// 2, one for friends and one for team members.
        /// </summary>
        private int inviteDataCount = 0;

        int lastStart = -1;
        int lastCount = 0;

        /// <summary>
        /// Typed copy of the room list that drawItems reads; the periodic redraw and scrolling
        /// index into it.
        /// </summary>
        List<ClientRoom> showList = new List<ClientRoom>();
        /// <summary>
        /// Seconds since the last periodic redraw of the visible rows; reset after each redraw.
        /// </summary>
        private float updateDelayTime = 0;

        /// <summary>
        /// Name of the boss bundle loaded by LoadBossSync; OnDestroy unloads it.
        /// </summary>
        private string CharBundleName;
        /// <summary>
        /// While true, invokeRefreshRoom reschedules itself every 5 seconds; onBackRoomClick clears
        /// it to stop polling.
        /// </summary>
        private bool bRefreshRoomFlag = false;

        /// <summary>
        /// Looks up the text for a numeric id through LanguageManager; every label on this screen
        /// goes through it.
        /// </summary>
        string getStr(int id) {
            return LanguageManager.GetString(id);
        }

        /// <summary>
        /// Every lookup here goes by object name, so each named object must exist in the loaded
        /// scene or the next access fails with a null reference.
        /// </summary>
        public void Awake() {
			exitButton = ObjectUtility.FindComponent< Button>("exitBtn");

            GameObject _topTitle = ObjectUtility.FindObject("TopTitle");
            title = _topTitle.transform.GetChild(1).gameObject;
            // exitButton is assigned just above and all state flags are still false, so this binds
            // the exit button to onExitButtonClick.
            changeTitleImg();

            // Fills the difficulty arrays for levels 1 to 3; only level 1 keeps its effect visible
            // at first, and selectHard moves it afterwards.
            for (int i = 1; i < 4; i++) {
				hard[i] = ObjectUtility.FindObject("hard" + i);
                hardArrow[i] = ObjectUtility.FindObject("hardArrow" + i);
                hardText[i] = ObjectUtility.FindComponent<Text>("HardText" + i);
                hardeffect[i] = ObjectUtility.FindObject("hardEffect" + i);
                if (i > 1) {
                    hardeffect[i].SetActive(false);
                }
            }

            hardText[1].text = getStr(32);
            hardText[2].text = getStr(411);
            hardText[3].text = getStr(412);

            // Arrow tint per difficulty level, read by selectHard when a level is highlighted.
            hardColor[0] = new Color(1, 1, 1, 1);
            hardColor[1] = new Color32(29, 227, 14, 255);
            hardColor[2] = new Color32(255, 174, 0, 255);
            hardColor[3] = new Color32(255, 0, 0, 255);

            hard1Btn = ObjectUtility.FindComponent<Button>("hard1Btn");
            hard2Btn = ObjectUtility.FindComponent<Button>("hard2Btn");
            hard3Btn = ObjectUtility.FindComponent<Button>("hard3Btn");
			hard1Btn.onClick.AddListener(() => {
				selectHard(1);
			});
			hard2Btn.onClick.AddListener(() => {
				selectHard(2);
			});
			hard3Btn.onClick.AddListener(() => {
				selectHard(3);
			});



            // These paths are resolved relative to this component's own transform, not from the
            // scene root.
            Transform rightTransform = transform.Find("PVERoom");
            selectFreeUI = rightTransform.Find("selectFree").gameObject;
			selectFreeUI.gameObject.SetActive(true);
			InRoomUI = rightTransform.Find("PveObj/PvePanel/PVEInRoomUI").gameObject;
            RewardUI = rightTransform.Find("RewardUI").gameObject;
            
			CreateBtn = ObjectUtility.FindComponent<Button>("CreateRoomBtn");

			refreshRoomBtn = ObjectUtility.FindComponent<Button>("refreshRoomBtn");
			AutoJoinBtn = ObjectUtility.FindComponent<Button>("AutoJoinBtn");
			CreateBtn.onClick.AddListener(() => {
				onCreateButtonClick();
			});
			refreshRoomBtn.onClick.AddListener(onRefreshRoomClick);
			AutoJoinBtn.onClick.AddListener(() => {
				onAutoJoinClick();
			});

			// The Join button is looked up under selectFreeUI; it stays disabled until a room row
			// is clicked.
			JoinBtn = selectFreeUI.transform.Find("JoinBtn").GetComponent<Button>();
			JoinBtn.onClick.AddListener(() => {
				onJoinButtonClick();
			});

			GlobalSearchBtn = ObjectUtility.FindComponent<Button>("GlobalSearchBtn");
			GlobalSearchBtn.onClick.AddListener(searchRoomListAllChannel);


			TitleText = InRoomUI.transform.Find("TitleText").GetComponent<Text>();
			roomStateText = ObjectUtility.FindComponent<Text>("roomStateText");
			hardLvText = InRoomUI.transform.Find("RoomDes/roomDes/hardLvText").GetComponent<Text>();
			kickoutBtn = InRoomUI.transform.Find("KickBtn").GetComponent<Button>();
			kickoutBtn.onClick.AddListener(onkickButtonClick);

			InviteFriendBtn = InRoomUI.transform.Find("InviteBtn").GetComponent<Button>();
			InviteFriendBtn.onClick.AddListener(onInviteButtonClick);

			ReadyRoomBtn = InRoomUI.transform.Find("ReadyRoomBtn").GetComponent<Button>();
			ReadyRoomBtn.onClick.AddListener(() => {
				onReadyRoom();
			});
			CancelReadyBtn = InRoomUI.transform.Find("CancelReadyBtn").GetComponent<Button>();
			CancelReadyBtn.onClick.AddListener(() => {
				onReadyRoom(true);
			});
			RoomStartGameBtn = InRoomUI.transform.Find("RoomStartGameBtn").GetComponent<Button>();
			RoomStartGameBtn.onClick.AddListener(() => {
				onStartGameButtonClick();
			});

			rewardViewBtn = ObjectUtility.FindComponent<Button>("rewardViewBtn");
			rewardViewBtn.onClick.AddListener(showRewardView);

			broadgrid = RewardUI.transform.Find("BroadRect/broadgrid").gameObject;
			broadItem = broadgrid.transform.Find("broadItem").gameObject;

			broadItem.SetActive(false);

			rolesItems = new List<GameObject>();
			rolesList = ObjectUtility.FindObject("roomRect");
			// Every scroll change redraws only the rows now in view, which is how the 7 pooled
			// rows cover a list of any length.
			rolesList.GetComponent< ScrollRect>().onValueChanged.AddListener(DynamicItem);

			panelgrid = ObjectUtility.FindObject("roomgrid");
			// The layout group is disabled so it does not override the anchoredPosition3D values
			// that drawItems sets for each row by hand.
			panelgrid.GetComponent<VerticalLayoutGroup>().enabled = false;
			panelgridRectTransform = panelgrid.GetComponent<RectTransform>();



			roleItem = ObjectUtility.FindObject("roomitem");


			FreeupArrow = ObjectUtility.FindComponent<Image>("FreeupArrow");
			FreedownArrow = ObjectUtility.FindComponent<Image>("FreedownArrow");

			SearchId = ObjectUtility.FindComponent<Text>("searchIdText");


			IdSortBtn = ObjectUtility.FindComponent<Button>("IdSortBtn");
			IdSortBtn.onClick.AddListener(IdSortHandler);

			StateSortBtn = ObjectUtility.FindComponent<Button>("StateSortBtn");
			StateSortBtn.onClick.AddListener(StateSortHandler);


			ModleComboxBtn = ObjectUtility.FindComponent<Button>("ModleComboxBtn");
			ModleComboxBtn.onClick.AddListener(HardSortHandler);

			MemberSortBtn = ObjectUtility.FindComponent<Button>("MemberSortBtn");
			MemberSortBtn.onClick.AddListener(MemeberSortHandler);

			SearchRoomByIdBtn = ObjectUtility.FindComponent<Button>("SearchRoomByIdBtn");
			SearchRoomByIdBtn.onClick.AddListener(SearchRoomById);
			

			setBtnTextColorEvent(IdSortBtn);
			setBtnTextColorEvent(MemberSortBtn);
			setBtnTextColorEvent(StateSortBtn);
			setBtnTextColorEvent(ModleComboxBtn);
			


			// The room list page is hidden once its children are found; onRefreshRoomClick shows
			// it again.
			selectFreeUI.gameObject.SetActive(false);
            roomUI = ObjectUtility.FindObject("PRoomUI");
			ModelSelect = ObjectUtility.FindObject("PVEModelSelect");
			// Positions taken here are the baseline that outOfReawardView restores.
			modelselectY = ModelSelect.transform.localPosition.y;
			modelselectX = ModelSelect.transform.localPosition.x;
			
			BossLine = ObjectUtility.FindObject("BossLine");
			BossLineY = BossLine.transform.localPosition.y;
			BossLineX = BossLine.transform.localPosition.x;
			
			PvePanel = ObjectUtility.FindObject("PvePanel");

            Pveobj = ObjectUtility.FindObject("PveObj");
			upArrow1 = InRoomUI.transform.Find("InRoomRight/MemberRect1/upArrow1").GetComponent< Image>();
			downArrow1 =InRoomUI.transform.Find("InRoomRight/MemberRect1/downArrow1").GetComponent< Image>();
			Tgird = InRoomUI.transform.Find("InRoomRight/MemberRect1/MemberGrid1").gameObject;
            for (int i = 1; i < 7; i++) {
				TroomMember[i] = Tgird.transform.Find("TroomMember" + i).gameObject;

                // A copy is taken because a C# for-loop variable is shared across iterations;
                // capturing i directly would make every slot button pass 7.
                int j = i;
                TroomMember[i].GetComponent<Button>().onClick.AddListener(()=> {
                    clickTeamButton(j);
                });
            }

			// Routes all server events to eventHandler; OnDestroy removes the same handler.
			EventManager.Instance.Event += new EventDelegate(eventHandler);
        }

        /// <summary>
        /// Blocks invites when the room is full, judged by accessNumber, which refreshRoomMember
        /// sets to the local member count.
        /// </summary>
        void onInviteButtonClick() {
            Scene.playBtnSound(BtnSounds.MainClick);
            if (LobbyManager.Instance.RoomInfo.accessNumber < LobbyManager.Instance.RoomInfo.limitNumber) {
                TeamInvite();
            } else {
                CommonManager.Instance.setPopWordYW(-50, 600);
                CommonManager.Instance.popWord(getStr(2082), "red", 1f);
            }
            
        }

        /// <summary>
        /// Applies an online-friend reply: every friend is first marked offline, then only the
        /// listed ones are marked online, so absent friends read as offline.
        /// </summary>
        void changeFriendState(ArrayList para) {
            Dictionary<int, CommonCharInfo> tmpList = LobbyManager.Instance.friendProxy.friendsList;
            foreach (KeyValuePair<int, CommonCharInfo> kvp in tmpList) {
                kvp.Value.isOnline = false;
            }
            // The list is flat pairs of (character id, server); the extra i++ steps over the
            // second item. For example [101, 2, 205, 1] marks 101 online and in a game server, and
            // 205 online only.
            for (int i = 0; i < para.Count; i++) {
                int cId = (int)para[i];
                i++;
                int gameServer = (int)para[i];
                if (gameServer == 2)
                    tmpList[cId].inGameServer = true;
                else
                    tmpList[cId].inGameServer = false;
                tmpList[cId].isOnline = true;
            }

            createInviteRect();
        }
        /// <summary>
        /// Opens the invite dialog, fetching friend and team data unless a reply arrived in the
        /// last 5 seconds.
        /// </summary>
        public void TeamInvite() {
            Scene.playBtnSound(BtnSounds.MainClick);
            // With no friends and no team there is nobody to invite, so only a notice is shown.
            if (LobbyManager.Instance.friendProxy.friendsList.Count == 0 && LobbyManager.Instance.userInfo.teamId == 0) {
                CommonManager.Instance.openNotify(getStr(1843));
            } else {
                // Reuses the previous data; inviteDataCount is left as it was, so the list redraws
                // only if the earlier fetch had finished.
                if (Time.time - LastCallOnlineFriendTime < 5f) {
                    createInviteRect();
                } else {
                    // Each source that will send no reply is counted as ready in advance. With
                    // friends but no team the count starts at 1 and the friend reply brings it to
                    // 2; with both it starts at 0 and needs both replies.
                    inviteDataCount = 0;
                    if (LobbyManager.Instance.friendProxy.friendsList.Count == 0)
                        inviteDataCount++;

                    if (LobbyManager.Instance.userInfo.teamId == 0) {
                        inviteDataCount++;
                    } else {
                        LobbyManager.Instance.teamProxy.GetTeamMember();
                    }
                    LobbyManager.Instance.callRemote("getOnlineFriend", new ArrayList());
                    CommonManager.Instance.openLoading(1f);
                }
            }


        }

        /// <summary>
        /// Builds the invite list. Friends must be online, not in a game server and not already in
        /// the room; team members must have status 1, not be in the room and not already be listed
        /// as friends.
        /// </summary>
        public void createInviteRect() {
            // Both data sources must have arrived. A reply that comes after the threshold also
            // passes, so the list is rebuilt; clearBaseItems removes the old rows first.
            if (inviteDataCount < 2)
                return;
            Dictionary<int, CommonCharInfo> friendList = LobbyManager.Instance.friendProxy.friendsList;
          
            ArrayList friendCList = new ArrayList();
            ArrayList friendIDlist = new ArrayList();
            foreach (KeyValuePair<int, CommonCharInfo> kvp in friendList) {
                if (kvp.Value.isOnline && !kvp.Value.inGameServer && !LobbyManager.Instance.bFindInRoomUserlist(kvp.Value.characterId)) {
                    friendCList.Add(kvp.Value);
                    friendIDlist.Add(kvp.Value.characterId);
                }
            }
            // Passing false makes the comparer sort by level, highest first.
            SortMemberDisplay localSortMemDis = new SortMemberDisplay(false);
            friendCList.Sort(localSortMemDis);

            ArrayList teamList = new ArrayList();
            List<ClientTeamUserBean> TList = LobbyManager.Instance.teamProxy.teamMemberList;
            foreach (ClientTeamUserBean tu in TList) {
                if (tu.status == 1 && !LobbyManager.Instance.bFindInRoomUserlist(tu.charId) && !(friendIDlist.Contains(tu.charId))) {
                    teamList.Add(tu);
                }
            }
            teamList.Sort(localSortMemDis);

            if (friendCList.Count == 0 && teamList.Count == 0) {
                Scene.ShowAlert(getStr(1845));
                return;
            }
            clearBaseItems();
            Scene.InviteUI.SetActive(true);

            int index = 0;
            // The grid height is at least six rows of 60: 4 entries give 6 * 60 = 360, and 9
            // entries give 540.
            int totalCount = friendCList.Count + teamList.Count > 6 ? friendCList.Count + teamList.Count : 6;

            friednGird.GetComponent<RectTransform>().sizeDelta = new Vector2(330, totalCount * 60);
            // The template is switched on only while cloning so the clones start active, then
            // switched off again at the end.
            inviteItem.SetActive(true);
            foreach (CommonCharInfo item in friendCList) {
                var temp = GameObject.Instantiate(inviteItem);
                temp.transform.SetParent(friednGird.transform);
                temp.transform.localPosition = Vector3.zero;
                temp.transform.localScale = Vector3.one;
                temp.name = "friendItem" + index;
                Scene.invitImtes.Add(temp);
                // Rows at even indexes hide their first child, which gives the list alternating
                // row backgrounds.
                if (index % 2 == 0) {
                    temp.transform.GetChild(0).gameObject.SetActive(false);
                }
                temp.transform.Find("selectImg").gameObject.SetActive(false);
                temp.transform.Find("LvText").GetComponent<Text>().text = "LV : " + item.lv;
                temp.transform.Find("NameText").GetComponent<Text>().text = item.characterName;
                var tempid = item.characterId;
                // A click toggles the id in inviteMembers and flips the row's selection image, so
                // the image and the list stay in step.
                temp.transform.GetComponent<Button>().onClick.AddListener(()=> {
                    selectFriendItem(tempid);
                    temp.transform.Find("selectImg").gameObject.SetActive(! temp.transform.Find("selectImg").gameObject.active);
                });

                index++;
            }
            foreach (ClientTeamUserBean item in teamList) {
                var temp = GameObject.Instantiate(inviteItem);
                temp.transform.SetParent(friednGird.transform);
                temp.transform.localPosition = Vector3.zero;
                temp.transform.localScale = Vector3.one;
                temp.name = "friendItem" + index;
                Scene.invitImtes.Add(temp);
                if (index % 2 == 0) {
                    temp.transform.GetChild(0).gameObject.SetActive(false);
                }
                temp.transform.Find("selectImg").gameObject.SetActive(false);
                temp.transform.Find("LvText").GetComponent<Text>().text = "LV : " + item.lv;
                temp.transform.Find("NameText").GetComponent<Text>().text = item.playerName + " (战队)";
                var tempid = item.charId;
                temp.transform.GetComponent<Button>().onClick.AddListener(() => {
                    selectFriendItem(tempid);
                    temp.transform.Find("selectImg").gameObject.SetActive(!temp.transform.Find("selectImg").gameObject.active);
                });

                index++;
            }
            // The clones stay active; only the template is hidden again.
            inviteItem.SetActive(false);
        }

        /// <summary>
        /// Destroys the invite rows and clears the selection, so ticks never carry over to a
        /// rebuilt list.
        /// </summary>
        public void clearBaseItems() {
            foreach (GameObject item in Scene.invitImtes) {
                Destroy(item);
            }
            inviteMembers.Clear();
            Scene.invitImtes.Clear();
        }
        /// <summary>
        /// Adds the id if missing and removes it if present; a second click on the same row undoes
        /// the first.
        /// </summary>
        public void selectFriendItem(int tId) {
            Scene.playBtnSound(BtnSounds.MainClick);
            if (inviteMembers.Contains(tId)) {
                inviteMembers.Remove(tId);
            } else {
                inviteMembers.Add(tId);
            }
        }

        /// <summary>
        /// Sends one inviteJoinRoom request per ticked character, each holding only that id.
        /// </summary>
        public void InviteHandler() {
            Debug.Log("RoomInvite!! " + inviteMembers.Count);
            ArrayList arrayList = new ArrayList();
            foreach (int clID in inviteMembers) {
                arrayList.Clear();
                arrayList.Add(clID);
                LobbyManager.Instance.callRemoteRoom("inviteJoinRoom", arrayList);
            }
        }

        /// <summary>
        /// Existing listeners are removed first so calling this again on the same button does not
        /// stack colour handlers.
        /// </summary>
        void setBtnTextColorEvent(Button sortBtn) {

            PressDownEffect pE = sortBtn.gameObject.GetComponent<PressDownEffect>();
            pE.onPress.RemoveAllListeners();
            pE.onUp.RemoveAllListeners();

            pE.onPress.AddListener(() => {
                sortBtn.transform.Find("BtnText").GetComponent<Text>().color = Color.white;
            });
            pE.onUp.AddListener(() => {
                sortBtn.transform.Find("BtnText").GetComponent<Text>().color = btnTextColor;
            });
        }
        /// <summary>
        /// The four sort handlers follow one pattern: flip the direction, sort roomInfoList in
        /// place, redraw, then set the arrow highlight; refreshRollRect closes the loading overlay
        /// when it draws.
        /// </summary>
        void IdSortHandler() {
            Scene.playBtnSound(BtnSounds.MainClick);
            defalutIdsortUp = !defalutIdsortUp;
            SortRoomById preData = new SortRoomById(defalutIdsortUp);
            roomInfoList.Sort(preData);

            CommonManager.Instance.openLoading(5);
            refreshRollRect(roomInfoList);
            changeSortArrowHighColor(IdSortBtn, defalutIdsortUp);
        }
        void MemeberSortHandler() {
            Scene.playBtnSound(BtnSounds.MainClick);
            defalutMembersortUp = !defalutMembersortUp;
            SortRoomByMemberId preData = new SortRoomByMemberId(defalutMembersortUp);
            roomInfoList.Sort(preData);

            CommonManager.Instance.openLoading(5);
            refreshRollRect(roomInfoList);
            changeSortArrowHighColor(MemberSortBtn, defalutMembersortUp);
        }
        void StateSortHandler() {
            Scene.playBtnSound(BtnSounds.MainClick);
            defalutStatesortUp = !defalutStatesortUp;
            SortRoomByState preData = new SortRoomByState(defalutStatesortUp);
            roomInfoList.Sort(preData);

            CommonManager.Instance.openLoading(5);
            refreshRollRect(roomInfoList);
            changeSortArrowHighColor(StateSortBtn, defalutStatesortUp);

        }
        void HardSortHandler() {
            Scene.playBtnSound(BtnSounds.MainClick);
            defalutHardSortUp = !defalutHardSortUp;
            SortRoomByHard preData = new SortRoomByHard(defalutHardSortUp);
            roomInfoList.Sort(preData);

            CommonManager.Instance.openLoading(5);
            refreshRollRect(roomInfoList);
            changeSortArrowHighColor(ModleComboxBtn, defalutHardSortUp);
        }

        /// <summary>
        /// Child 0 is highlighted for the true direction and child 1 for the false direction; the
        /// other arrow is dimmed.
        /// </summary>
        private void changeSortArrowHighColor(Button arrow, bool bUp) {
            if (arrow != null) {
                arrow.transform.GetChild(0).
                    GetComponent<Image>().color = bUp ? Color.white : btnHalfColor;
                arrow.transform.GetChild(1).
                    GetComponent<Image>().color = bUp ? btnHalfColor : Color.white;
            }
            
        }

        /// <summary>
        /// Builds a PVE room request; nothing is sent while no difficulty is selected
        /// (PveSelectHardLv 0).
        /// </summary>
        void createRoomHandler() {

            RoomInfo roomInfo = new RoomInfo();
            roomInfo.roomName = getStr(420);
            if (Scene.PveSelectHardLv == 0) {
                return;
            }
            roomInfo.sceneId = 47;
            roomInfo.mateBoomHurtInvalid = true;
            roomInfo.reLiveTime = 3;
            roomInfo.observerFlag = false;
            roomInfo.quickStartFlag = true;
            roomInfo.raceType = 1001;
            roomInfo.ruleType = 4;
            // The difficulty travels as ruleValue; drawItems and setRoomInfoText read it back to
            // label rooms 1, 2 or 3.
            roomInfo.ruleValue = Scene.PveSelectHardLv;
            roomInfo.limitNumber = 6;
            roomInfo.gameLimitNumber = 6;
            ArrayList list = new ArrayList();
            list.Add(roomInfo);
            LobbyManager.Instance.callRemoteRoom("createRoom", list);
            CommonManager.Instance.openLoading(2f);
        }

        

        /// <summary>
        /// When called back from the weapon-check dialog, checkCallback is true and the check is
        /// skipped, so the dialog is not shown again.
        /// </summary>
        void onCreateButtonClick(bool checkCallback = false) {
            Scene.playBtnSound(BtnSounds.MainClick);

            // checkMainWeapon returns true when it has shown the dialog and stored this method as
            // its resume action; the click then stops here.
            if (!checkCallback && checkMainWeapon(onCreateButtonClick)) return;

            if (LobbyManager.Instance.RoomServer.State == LobbyServerState.Connected) {
                createRoomHandler();
            } else {
                // Without a room-server connection the request is parked: the flag is set and a
                // channel is joined, and the onEnterChannel event later runs createRoomHandler.
                Scene.bWaiteCreateRoom = true;
                Scene.quickJoinChannel(LobbyManager.Instance.LobbyChannelList, LobbyManager.Instance.ChannelType, 0);
            }
        }

        /// <summary>
        /// Asks Scene to match a room of race type 1001 at the selected difficulty.
        /// </summary>
        void onAutoJoinClick(bool checkCallback = false) {
            if (!checkCallback && checkMainWeapon(onAutoJoinClick)) return;

            Scene.playBtnSound(BtnSounds.MainClick);

            Scene.bMatchRoom = true;
            Scene.matchGlobalRoom(currSelectType.raceType, currSelectType.subRaceType, 0, Scene.PveSelectHardLv);
        }

		/// <summary>
		/// The room to join is Scene.seleceRoomId, set when a row is clicked; an empty password
		/// string is passed.
		/// </summary>
		void onJoinButtonClick(bool checkCallback = false) {
            Scene.onJoinButtonClick("");
		}
		/// <summary>
		/// Clears the row selection, disables Join, and returns every sort direction and arrow to
		/// its default.
		/// </summary>
		private void resetFreeSelectRoom() {
			Scene.seleceRoomId = 0;
			if (JoinBtn != null)
				JoinBtn.interactable = false;
			defalutIdsortUp = true;
			defalutMembersortUp = true;
			defalutStatesortUp = true;
			defalutHardSortUp = true;

			changeSortArrowHighColor(IdSortBtn, defalutIdsortUp);
			changeSortArrowHighColor(ModleComboxBtn, defalutHardSortUp);
			changeSortArrowHighColor(StateSortBtn, defalutStatesortUp);
			changeSortArrowHighColor(MemberSortBtn, defalutMembersortUp);
		}


        /// <summary>
        /// Also resets touchItemID, since the rows it pointed at are gone.
        /// </summary>
        public void clearRolesItems() {
			foreach (GameObject item in rolesItems) {
				UnityEngine.Object.Destroy(item);
			}
			rolesItems.Clear();
			touchItemID = 0;

		}

		/// <summary>
		/// Does nothing unless the room list page is open. The given list is copied into showList
		/// and drawn from the top.
		/// </summary>
		public void refreshRollRect(ArrayList para, bool searchWithType = false,bool searchById = false) {
			if (!bHallState)
				return;
            clearRolesItems();
			int tid = 0;

			ArrayList paras = para;

            showList.Clear();
            for (int i = 0; i < paras.Count; i++) {
                ClientRoom showRoom = paras[i] as ClientRoom;
                showList.Add(showRoom);
            }

            showWeaponList(showList);

            CommonManager.Instance.closeLoading();
		}

        /// <summary>
        /// The scroll position argument is not needed; the visible window is derived from the grid
        /// offset. For example an offset of 300 gives start 300 / 73 = 4 and end 10, capped at 7
        /// when only 8 rooms exist.
        /// </summary>
        public void DynamicItem(Vector2 pos) {
            int rollRectheight = 442;

            int itemCount = showList.Count;
            float gridHeight = itemHeight * itemCount;

            int start = (int)panelgridRectTransform.anchoredPosition3D.y / 73;
            if (start < 0)
                start = 0;
            // A window is at most SHIFT rows; with an empty list end becomes -1 and drawItems
            // draws nothing.
            int end = start + SHIFT - 1;
            if (end >= itemCount) {
                end = itemCount - 1;
            }

            drawItems(start, end, showList);
            
        }

        /// <summary>
        /// Starts a fresh list: old rows are destroyed, the grid is sized to count * 73 and
        /// scrolled to the top, and the first up to 7 rows are drawn.
        /// </summary>
        void showWeaponList(List<ClientRoom> _roomList) {

			foreach (GameObject item in rolesItems) {
				UnityEngine.Object.Destroy(item);
			}
			rolesItems.Clear();

			panelgrid.GetComponent<RectTransform>().sizeDelta = new Vector2(1200, _roomList.Count * 73);
            panelgrid.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            int itemCount =  _roomList.Count;
            

             // Every slot marked -1 is bound to no row, so drawItems fully rebinds each slot on
             // the next draw.
             dynamicItemID = new int[SHIFT];
            for(int k=0;k<SHIFT;k++)
                dynamicItemID[k]=-1;

            drawItems(0, itemCount - 1 < 6 ? itemCount - 1 : 6, _roomList);
        }

        int[] dynamicItemID;
        RectTransform panelgridRectTransform;

        /// <summary>
        /// Draws rows start to end using pool slot i % 7. A slot already bound to row i only gets
        /// its text refreshed, while any other slot is moved and rebound; scrolling to rows 7 to 13
        /// rebinds slot 0 from row 0 to row 7.
        /// </summary>
        void drawItems(int start,int end, List<ClientRoom> _roomList) {

            Debug.LogWarning(" " + start + " " + end);
            // A window wider than the pool would make two rows share one slot, so such a request
            // is ignored.
            if (end - start > SHIFT) return;


            // Tops the pool up to 7 rows; the template is enabled only while cloning so the clones
            // come out active.
            while (rolesItems.Count < SHIFT) {
                roleItem.SetActive(true);
                GameObject temp = GameObject.Instantiate(roleItem);
                rolesItems.Add(temp);
                temp.transform.SetParent(panelgrid.transform);
                
                temp.transform.localScale = Vector3.one;
                
                roleItem.SetActive(false);
            }
            // With fewer rooms than pool slots, the extra slots are hidden so no stale rows remain
            // visible.
            if (showList.Count < SHIFT) {
                for (int v = 0; v < showList.Count; v++) {
                    if (!rolesItems[v].activeSelf) rolesItems[v].SetActive(true);
                }

                for (int v = showList.Count; v < SHIFT; v++) {
                    if (rolesItems[v].activeSelf) rolesItems[v].SetActive(false);
                }
            }


            for (int i = start; i <= end; i++) {
                int index = i % SHIFT;

                // Same row still in this slot: only the text is updated, which picks up status and
                // player-count changes from the periodic redraw.
                if (dynamicItemID[index] == i) {
                    ClientRoom chInfo = _roomList[i];

                    GameObject temp = rolesItems[index];
                    // Difficulty label: ruleValue 2 and 3 have their own strings, and any other
                    // value gets the level 1 label.
                    string rulevaluestring = getStr(32);
                    if (chInfo.ruleValue == 2)
                        rulevaluestring = getStr(411);
                    else if (chInfo.ruleValue == 3)
                        rulevaluestring = getStr(412);
                    temp.transform.Find("idText").GetComponent<Text>().text = chInfo.RoomIdwithChannel();
                    temp.transform.Find("nameText").GetComponent<Text>().text = chInfo.roomName;
                    temp.transform.Find("TypeText").GetComponent<Text>().text = rulevaluestring;
                    temp.transform.Find("SceneText").GetComponent<Text>().text = LobbyManager.Instance.getMapName(chInfo.sceneId);
                    temp.transform.Find("statusText").GetComponent<Text>().text = getStauteText(chInfo);
                    temp.transform.Find("NumberText").GetComponent<Text>().text = chInfo.accessNumber.ToString() + "/" + chInfo.gameLimitNumber.ToString();


                } else {
                    ClientRoom chInfo = _roomList[i];
                    // Records which row now owns this slot so later redraws take the cheaper
                    // text-only branch.
                    dynamicItemID[index] = i;
                    roleItem.SetActive(true);
                    GameObject temp = rolesItems[index];
                    if (!temp.activeSelf) temp.SetActive(true);
                    temp.transform.SetParent(panelgrid.transform);
                    // x = 600 centres the row in the 1200-wide grid; y places it at its row
                    // position.
                    temp.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(600, itemHeight * i, 0);
                    temp.transform.localScale = Vector3.one;
                    string rulevaluestring = getStr(32);
                    if (chInfo.ruleValue == 2)
                        rulevaluestring = getStr(411);
                    else if (chInfo.ruleValue == 3)
                        rulevaluestring = getStr(412);
                    temp.transform.Find("idText").GetComponent<Text>().text = chInfo.RoomIdwithChannel();
                    temp.transform.Find("nameText").GetComponent<Text>().text = chInfo.roomName;
                    temp.transform.Find("TypeText").GetComponent<Text>().text = rulevaluestring;
                    temp.transform.Find("SceneText").GetComponent<Text>().text = LobbyManager.Instance.getMapName(chInfo.sceneId);
                    temp.transform.Find("statusText").GetComponent<Text>().text = getStauteText(chInfo);
                    temp.transform.Find("NumberText").GetComponent<Text>().text = chInfo.accessNumber.ToString() + "/" + chInfo.gameLimitNumber.ToString();
                    // The row is named by roomId, which is how selectRoleItem finds the
                    // highlighted row.
                    temp.name = chInfo.roomId.ToString();

					long tempid = chInfo.roomId;
                    temp.transform.GetComponent<Button>().onClick.RemoveAllListeners();
                    // Listeners are replaced so a recycled row selects only its current room; the
                    // click enables Join and records the room for joining.
                    temp.transform.GetComponent<Button>().onClick.AddListener(()=> {
                        JoinBtn.interactable = true;
                        selectRoleItem(tempid);
						Scene.seleceRoomId = chInfo.roomId;
					});
                    temp.transform.Find("selectRoombg").gameObject.SetActive(false);
                    roleItem.SetActive(false);
                }
            }
        }


		/// <summary>
		/// Hides the highlight on the row named after the old touchItemID, then shows it on the row
		/// named after the new id; only pooled rows are searched.
		/// </summary>
		public void selectRoleItem(long id) {
            Scene.playBtnSound(BtnSounds.MainClick);
			foreach (GameObject item in rolesItems) {
				var temp = item;
				if (temp.name == touchItemID.ToString()) {
					temp.transform.Find("selectRoombg").gameObject.SetActive(false);
					break;
				}
			}
			touchItemID = id;
			foreach (GameObject item in rolesItems) {
				var temp = item;
				if (temp.name == touchItemID.ToString()) {
					temp.transform.Find("selectRoombg").gameObject.SetActive(true);
					break;
				}
			}
		}

		/// <summary>
		/// A status of 0 wins over any gameStatus; otherwise gameStatus 0, 1 and 2 have their own
		/// texts and any other value shares one. SortRoomByState ranks the same cases.
		/// </summary>
		private string getStauteText(ClientRoom chInfo) {
			if (chInfo.status == 0) {
				return getStr(1782);
			} else if (chInfo.gameStatus == 0) {
				return getStr(1783);
			} else if (chInfo.gameStatus == 1) {
				return getStr(1784);
			} else if (chInfo.gameStatus == 2) {
				return getStr(1785);
			} else
				return getStr(1786);
		}

		/// <summary>
		/// Takes a level from 1 to 3, because the arrays are indexed by level. The previous level
		/// is restored to its plain look before the new one is highlighted.
		/// </summary>
		private void selectHard(int lv) {
			Scene.playBtnSound(BtnSounds.Tab);
			Material sp = AssetManager.GetMaterial("Scenes/scene_common_asset", "greyUI");
			// PveSelectHardLv 0 means no level was highlighted yet, so there is nothing to
			// restore.
			if (Scene.PveSelectHardLv > 0) {
				hardArrow[Scene.PveSelectHardLv].transform.GetChild(0).GetComponent<Image>().color = Color.white;
				hard[Scene.PveSelectHardLv].transform.GetChild(0).gameObject.SetActive(true);
				hardText[Scene.PveSelectHardLv].transform.localScale = new Vector3(0.9f, 0.9f, 1f);
				hardeffect[Scene.PveSelectHardLv].SetActive(false);
			}
            // From Start this is called with the level already set to 1, so the restore step runs
            // on level 1 itself and the highlight then puts it back.
            Scene.PveSelectHardLv = lv;
			hardArrow[Scene.PveSelectHardLv].transform.GetChild(0).GetComponent<Image>().color = hardColor[Scene.PveSelectHardLv];
			hardText[Scene.PveSelectHardLv].transform.localScale = new Vector3(1, 1, 1);
			hard[Scene.PveSelectHardLv].transform.GetChild(0).gameObject.SetActive(false);
			hardeffect[Scene.PveSelectHardLv].SetActive(true);
			

		}

        /// <summary>
        /// Sets the top title and rebinds the exit button according to the current page.
        /// </summary>
        private void changeTitleImg() {
            LobbyManager.Instance.Scene.setTopTitle(getStr(391), "");
            // Listeners are cleared first so the exit button always has exactly one page handler.
            exitButton.onClick.RemoveAllListeners();
            if (title != null && !title.gameObject.activeSelf)
                title.gameObject.SetActive(true);
            // The reward view wins over the room view, which wins over the room list; only the
            // room view hides the title object.
            if (bInRewardView) {
                exitButton.onClick.AddListener(outOfReawardView);
            } else if (bInRoomState) {
                exitButton.onClick.AddListener(onExitRoomClick);
                if (title != null)
                    title.gameObject.SetActive(false);
            } else if (bHallState) {
                exitButton.onClick.AddListener(onBackRoomClick);
               
            } else {
                exitButton.onClick.AddListener(onExitButtonClick);

			}
		}
        /// <summary>
        /// Returns from the room list to the difficulty page; clearing bRefreshRoomFlag stops the
        /// 5-second status polling.
        /// </summary>
        void onBackRoomClick() {
            Scene.playBtnSound(BtnSounds.Back);
            selectFreeUI.SetActive(false);
            bRefreshRoomFlag = false;

			if (avatarBoss != null) {
				avatarBoss.SetActive(true);
				pveBossImg.gameObject.SetActive(true);
			}
			Pveobj.SetActive(true);
			roomUI.SetActive(true);
			ModelSelect.SetActive(true);
			InRoomUI.SetActive(false);
			BossLine.SetActive(true);
			bHallState = false;
			changeTitleImg();
		}

		/// <summary>
		/// Undoes Start: removes the event handler, gives the background canvas back its main
		/// camera, shows the title again, and unloads both bundles.
		/// </summary>
		public void OnDestroy() {
			EventManager.Instance.Event -= new EventDelegate(eventHandler);
			if (Scene != null && Scene.LobbyBG != null && Scene.LobbyBG.GetComponent<Canvas>().worldCamera != null)
				Scene.LobbyBG.GetComponent<Canvas>().worldCamera = Scene.MainCamera;
            if (title != null && !title.gameObject.activeSelf)
                title.gameObject.SetActive(true);
            Destroy(avatarBoss);
			if (pveBossImg != null)
				pveBossImg.gameObject.SetActive(false);
			// CharBundleName is set only by LoadBossSync.
			AssetManager.UnloadBundle(CharBundleName);
			AssetManager.UnloadBundle("Scenes/scene_lobby_pveroom");
			CommonManager.Instance.closeLoading();
		}

		/// <summary>
		/// Each event name is tested on its own, and only the branch matching the name does
		/// anything.
		/// </summary>
		private void eventHandler(string name, object args) {
            // Both invite data replies record the time for TeamInvite's 5-second cache and add one
            // to the readiness count that createInviteRect waits for.
            if (name == "onGetOnlineFriend") {
                LastCallOnlineFriendTime = Time.time;
                CommonManager.Instance.closeLoading();
                inviteDataCount++;
                changeFriendState(args as ArrayList);
            } else if (name == "team_showTeamMemberInfo") {
                LastCallOnlineFriendTime = Time.time;
                CommonManager.Instance.closeLoading();
                inviteDataCount++;
                createInviteRect();

            }

            // The arguments are (mode, player count, restriction); when quick-join fails for mode
            // 1001, a new room is created at the selected difficulty.
            if (name == "FastJoinRoomIsFail") {
                ArrayList paraList = args as ArrayList;

                int gameModeState = (int)paraList[0];
                int playerNum = (int)paraList[1];
                int restrict = (int)paraList[2];
                if (gameModeState == 1001) {
                    createRoomHandler();
                }
            }



            // Replaces the room list with the polled statuses. Only a single-room result is drawn
            // here; longer lists are picked up by the 1.5-second redraw in UpdateRoomList.
            if (name == "onRefreshRoomStatus") {
                ArrayList curList = args as ArrayList;
                roomInfoList = curList;

                showList.Clear();
                for (int i = 0; i < roomInfoList.Count; i++) {
                    ClientRoom showRoom = roomInfoList[i] as ClientRoom;
                    showList.Add(showRoom);
                }

                if (roomInfoList.Count == 1) {
                    drawItems(0, 0, showList);
                    panelgrid.GetComponent<RectTransform>().sizeDelta = new Vector2(1200, 300);
                    panelgrid.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
                }
            }

			// Channel type 2 resumes whatever was parked before connecting: a create, a join or a
			// PVE match. Only the match flag is cleared here.
			if (name == "onEnterChannel") {
				if (LobbyManager.Instance.ChannelType == 2) {
					if (Scene.bWaiteCreateRoom) {
						createRoomHandler();
					}
					if (Scene.bWaiteJoinRoom) {
						Scene.JoinRoomHandler(Scene.bWaiteJoinRoomPassword);
					}
					if (Scene.bPveMatchRoom) {
						Scene.fastJoinHandler(1001, 0, 0, Scene.PveSelectHardLv);
						Scene.bPveMatchRoom = false;
					}
				}
			}

			
			// A new search resets the selection and sort arrows before drawing the fresh list.
			if (name == "onSearchRoomListAllChannel") {
				touchItemID = 0;
				ArrayList curList = args as ArrayList;
				roomInfoList = curList;
				resetFreeSelectRoom();
				refreshRollRect(roomInfoList);
				Debug.Log("onSearchRoomListAllChannel " + roomInfoList.Count);
			} else if (name == "callBackJoinRoom") {
                changeIntoRoom();
				CommonManager.Instance.closeLoading();
			}

            if (name == "callBackLeaveRoom") {
                changeOutRoom();
            } else if (name == "callBackStartGameFail") {
                int gameState = System.Convert.ToInt32(args);
                Debug.Log("callBackStartGameFail  : " + gameState);

                Scene.ShowAlert(getStr(1787));
                CommonManager.Instance.closeLoading();
            }


            // Removes the leaving character from both member collections, then redraws.
            // UpdateMaster runs because the room creator may have changed.
            if (name == "callBackUserLeave") {
                long charId = System.Convert.ToInt64(args);
                for (int i = 0; i < Tlist.Count; i++) {
                    if ((Tlist[i] as ClientRoomUser).characterId == charId) {
                        Tlist.RemoveAt(i);
                        if(TeamList[charId]!=null)
                            TeamList.Remove(charId);
                        break;
                    }
                }

                refreshRoomMember();
                UpdateMaster();
                setRoomInfoText();
            }

			// The payload is an APC whose first two parameters are the two rank lists.
			if (name == "onGetPveArtifactLuckyRankInfo") {
                Debug.Log("onGetPveArtifactLuckyRankInfo!!^^^^^^&&&&&&&&*********%$%$%$%$%$%$%$%$%$%$%$");
                APC apc = args as APC;
                ArrayList list1 = apc.parameters[0] as ArrayList;
                ArrayList list2 = apc.parameters[1] as ArrayList;
            }

            // Appends the joining user; because TeamList.Add is used, the character must not
            // already be present.
            if (name == "callBackUserJoin") {
                ClientRoomUser chclient = args as ClientRoomUser;
                Tlist.Add(chclient);
                TeamList.Add(chclient.characterId, chclient.team);
                refreshRoomMember();
                setRoomInfoText();
            }

            if (name == "callBackRefreshCurrentRoom") {
                setRoomInfoText();
                refreshRoomMember();
            }
            if (name == "callBackRefreshUserHeroWeapon") {
                refreshRoomMember();
            }



            // These two events clear the member lists so refreshRoomMember rebuilds them from
            // LobbyManager.RoomUserList with fresh ready states.
            if (name == "ReadyUsersStatus") {
                clearList();
                refreshRoomMember();
                setRoomInfoText();
            }
            if (name == "RefreshUserEndGame") {
                clearList();
                refreshRoomMember();
                setRoomInfoText();
            }
            if (name == "RefreshRoomStatus") {
                setRoomInfoText();
                int k = System.Convert.ToInt32(args);
            }
            if (name == "RefreshUserStatus") {
                refreshRoomMember();
                setRoomInfoText();
            }

            if (name == "callBackWasKickedRoom") {
                changeOutRoom();
            }
		}

        /// <summary>
        /// Loads the boss bundle and instantiates its prefab. avatarBoss stays null until this
        /// finishes, which is why several handlers check it before use.
        /// </summary>
        IEnumerator LoadBossSync() {
            CharBundleName = "Scenes/scene_lobby_avatar_pveboss";
            yield return StartCoroutine(AssetManager.LoadBundle(CharBundleName, ThreadPriority.High));
            AssetBundle bundle0 = AssetManager.GetBundle(CharBundleName);
            AssetBundleRequest bundleAB = bundle0.LoadAssetAsync<GameObject>("PvebossAv1");
            yield return bundleAB;
            avatarBoss = GameObject.Instantiate(bundleAB.asset, Vector3.zero, Quaternion.identity) as GameObject;
            // The model is placed under Scene.body only when that object exists; 4:3 screens get a
            // separate position.
            if (Scene.body) {
                Scene.body.SetActive(true);
                avatarBoss.transform.SetParent(Scene.body.transform);
                Vector3 pos = new Vector3(1.87f, -0.51f, 10.08f);
                if (Scene.bScreen4_3()) { pos = new Vector3(2.11f, -0.59f, 10.21f); }
                avatarBoss.transform.localPosition = pos;
                Quaternion quater = Quaternion.Euler(0.0533f, 219.4f, 0.562f);
                avatarBoss.transform.localRotation = quater;
                Scene.OpenCharCamare();
                if (pveBossImg != null) {
                    pveBossImg.gameObject.SetActive(true);
                    pveBossImg.localPosition = new Vector3(-376f, -135, 0);
                }
            }




		}

		/// <summary>
		/// Entry point after Awake: fetches the channel list if it is empty, wires the shared
		/// invite dialog, and opens either the current room or the difficulty page.
		/// </summary>
		public void Start() {
			if (LobbyManager.Instance.LobbyChannelList.Count == 0) {
				Scene.getChannelList();
			}

            closeBtn = ObjectUtility.FindObjectInChild(Scene.InviteUI.transform, "closeBtn").GetComponent<Button>();
            closeBtn.onClick.AddListener(() => {
                Scene.playBtnSound(BtnSounds.Back);
                Scene.InviteUI.SetActive(false);
            });
            InviteBtn = ObjectUtility.FindObjectInChild(Scene.InviteUI.transform, "InviteBtn").GetComponent<Button>();
            InviteBtn.onClick.AddListener(() => {
                Scene.playBtnSound(BtnSounds.MainClick);
                Scene.InviteUI.SetActive(false);
                InviteHandler();
            });

            friednGird = ObjectUtility.FindObjectInChild(Scene.InviteUI.transform, "friednGird");
            inviteItem = ObjectUtility.FindObjectInChild(Scene.InviteUI.transform, "inviteItem");
            Scene.InviteUI.SetActive(false);

            Scene.openAvatarDjd(false);

			
			pveBossImg = Scene.LobbyBG.transform.FindChild("pveBossImg");
			if (pveBossImg != null)
				pveBossImg.gameObject.SetActive(true);

			// A room id above 0 means the player is still in a room, so the room view opens
			// directly.
			if (LobbyManager.Instance.RoomInfo != null && LobbyManager.Instance.RoomInfo.roomId > 0) // 从组队副本退回
				changeIntoRoom();
			else {
				onBackRoomClick();
				Scene.PveSelectHardLv = 1;
				selectHard(1);
			}


			// The background canvas renders with the character camera while this screen is open;
			// OnDestroy switches it back.
			Scene.LobbyBG.GetComponent<Canvas>().worldCamera = Scene.CharCamera;
			StartCoroutine(LoadBossSync());

            Scene.openBG(false);

			Scene.PlayTopUIOpenAni();
		}


        /// <summary>
        /// The request sends [race type, 0, 0]; the reply comes back as onSearchRoomListAllChannel.
        /// </summary>
        public void searchRoomListAllChannel() {
			ArrayList typeList = new ArrayList();
            typeList.Add(currSelectType.raceType);
            typeList.Add(0); //subRaceType
            typeList.Add(0);
            Debug.Log("searchRoomListAllChannel " + typeList[0] + " " + typeList[1] + " " + typeList[2]);
            LobbyManager.Instance.callRemote("searchRoomListAllChannel", typeList);
        }

        /// <summary>
        /// Opens the room list page and starts the periodic status polling, then asks all channels
        /// for rooms.
        /// </summary>
        void onRefreshRoomClick() {
            Scene.playBtnSound(BtnSounds.MainClick);
            // The flag is set before the first call so invokeRefreshRoom reschedules itself.
            bRefreshRoomFlag = true;
            invokeRefreshRoom();

            Pveobj.SetActive(false);
            selectFreeUI.SetActive(true);

			// avatarBoss is assigned only after LoadBossSync finishes, so it is hidden only once
			// that load has completed.
			if (avatarBoss != null)
				avatarBoss.SetActive(false);
			pveBossImg.gameObject.SetActive(false);
			BossLine.SetActive(false);

			SearchId.text = "";
            bHallState = true;
            JoinBtn.interactable = false;
            changeTitleImg();
            CommonManager.Instance.openLoading(5);
            
            searchRoomListAllChannel();


        }

		/// <summary>
		/// Leaves the PVE screen: disconnects the room server and sends the scene to the Idle lobby
		/// state.
		/// </summary>
		void onExitButtonClick() {
            Scene.playBtnSound(BtnSounds.Back);

			LobbyManager.Instance.RoomServer.Disconnect();
			CommonManager.Instance.openLoading(10f);

			pveBossImg.gameObject.SetActive(false);

			Scene.GotoUISync(LobbyState.Idle,0);
		}

		/// <summary>
		/// Sends leaveRoom and restores the difficulty page at once; the later callBackLeaveRoom
		/// event runs changeOutRoom as well.
		/// </summary>
		void onExitRoomClick() {
            Scene.playBtnSound(BtnSounds.Back);
            Debug.Log("onExitButtonClick");
            LobbyManager.Instance.callRemoteRoom("leaveRoom", null);

            bInRoomState = false;
            Pveobj.SetActive(true);
            InRoomUI.SetActive(false);
            roomUI.SetActive(true);
            ModelSelect.SetActive(true);
            selectFreeUI.SetActive(false);
			avatarBoss.SetActive(true);
			pveBossImg.gameObject.SetActive(true);
        }


		/// <summary>
		/// Shows the member list's up and down arrows from the grid offset. For example, with a
		/// parent 300 high, a grid y of 250 gives 100, which shows neither arrow, and 280 gives
		/// 130, which shows only the up arrow.
		/// </summary>
		void drawArrow() {
			float newTY = Tgird.transform.localPosition.y - Tgird.transform.parent.GetComponent<RectTransform>().sizeDelta.y / 2;
			if (TgridY == newTY) {
				return;
			}
			TgridY = newTY;
    
			upArrow1.gameObject.SetActive(newTY > 107);

			downArrow1.gameObject.SetActive(newTY < 74);
		}

		/// <summary>
		/// Opens the room view. The flag is set before changeTitleImg so the exit button leaves the
		/// room.
		/// </summary>
		void changeIntoRoom() {
            bInRoomState = true;
            Pveobj.SetActive(true);
            InRoomUI.SetActive(true);
            roomUI.SetActive(false);
            ModelSelect.SetActive(false);
            selectFreeUI.SetActive(false);
			if (avatarBoss != null) {
				avatarBoss.SetActive(true);
				pveBossImg.gameObject.SetActive(true);
			}

			bReadyself = false;
            changeTitleImg();
            // The member lists are cleared so refreshRoomMember rebuilds them from the lobby's
            // user list; this player's weapons are stored first so their own slot has data.
            clearList();
            updateHeroWeaponSelf();
            refreshRoomMember();
            UpdateMaster();
            setRoomInfoText();

            RoomInfo roomInfo = LobbyManager.Instance.RoomInfo;
            // Every 3 seconds, starting after 1, the member slots cycle through each player's hero
            // weapon icons.
            InvokeRepeating("updateHeroWeapon", 1f, 3f);
        }
		/// <summary>
		/// Returns to the difficulty page after leaving or being kicked; it ends in
		/// onBackRoomClick, which also clears the hall flag and stops polling.
		/// </summary>
		void changeOutRoom() {
            bInRoomState = false;
			Pveobj.SetActive(true);
			InRoomUI.SetActive(false);
			roomUI.SetActive(true);
            ModelSelect.SetActive(true);
            selectFreeUI.SetActive(false);
			avatarBoss.SetActive(true);
			pveBossImg.gameObject.SetActive(true);
            BossLine.SetActive(true);
			changeTitleImg();
			onBackRoomClick();
		}


        /// <summary>
        /// A kick is sent only when the room is not playing (status 0), a target has been chosen
        /// and the target is not this player; otherwise an explanatory event is raised.
        /// </summary>
        void onkickButtonClick() {
            Scene.playBtnSound(BtnSounds.MainClick);
            RoomInfo roomInfo = LobbyManager.Instance.RoomInfo;
            if (roomInfo.status != 0) {
                EventManager.Instance.RaiseEvent("cannotKickInGaming", null, null, true);
                return;
            }
            if (kickCharId > 0) {
                if (kickCharId == LobbyManager.Instance.globalCharId()) {
                    EventManager.Instance.RaiseEvent("cannotKickSelf", null, null, true);
                    return;
                }

                ArrayList list = new ArrayList();
                list.Add(kickCharId.ToString());
                LobbyManager.Instance.callRemoteRoom("kickUser", list);
                return;
            }

            EventManager.Instance.RaiseEvent("choseKickTargetFirst", null, null, true);
            return;
        }

        /// <summary>
        /// Id is the slot number from 1 to 6; clicks on empty slots (Id above Tlist.Count) are
        /// ignored.
        /// </summary>
        void clickTeamButton(int Id) {
            Scene.playBtnSound(BtnSounds.MainClick);
			if (Id > Tlist.Count)
				return;
			setRoomMemberSelectImg(selectRoomMemberIndex, false);
			selectRoomMemberIndex = Id;

			setRoomMemberSelectImg(selectRoomMemberIndex, true);

			// Slot Id shows Tlist[Id - 1], so that member becomes the kick target.
			kickCharId = (Tlist[Id-1] as ClientRoomUser).characterId;
            Debug.Log("kickCharId" + kickCharId);
		}
		void setRoomMemberSelectImg(int AllIndex, bool bShow) {
            if (AllIndex == 0) {

            } else
				TroomMember[AllIndex].transform.GetChild(0).gameObject.SetActive(bShow);
		}

		/// <summary>
		/// Redraws the six member slots and recounts ready players.
		/// </summary>
		void refreshRoomMember() {

            // An empty Tlist is refilled from the lobby's room user list, which is how clearList
            // forces a rebuild.
            if (Tlist.Count == 0) {
                foreach (object item in LobbyManager.Instance.RoomUserList) {
                    ClientRoomUser chinfo = (ClientRoomUser)item;
                    Tlist.Add(chinfo);
                    TeamList.Add(chinfo.characterId, chinfo.team);
                }
            }


            

            readyCount = 0;
			RoomInfo roomInfo = LobbyManager.Instance.RoomInfo;
			// The room's member count is overwritten with the local count, which
			// onInviteButtonClick uses for its full-room check.
			roomInfo.accessNumber = Tlist.Count;
			string rulevaluestring = "";
			
			// Slots above gameLimitNumber are hidden. With a limit of 6 and 3 members, slots 1 to
			// 3 are filled and 4 to 6 show empty frames.
			for (int i = 1; i < 7; i++) {
				if (i > roomInfo.gameLimitNumber) {
					TroomMember[i].gameObject.SetActive(false);
				} else {
					TroomMember[i].gameObject.SetActive(true);

					if (i <= Tlist.Count) {
						
						ClientRoomUser item = Tlist[i - 1] as ClientRoomUser;
						TroomMember[i].transform.Find("nameText").GetComponent<Text>().text = item.playerName;
						TroomMember[i].transform.Find("TeamText").GetComponent<Text>().text = item.teamName;
						TroomMember[i].transform.Find("flagText").GetComponent<Text>().text = "Lv" + item.lv;
						// The slot shows the first listed hero weapon; a missing or empty entry
						// falls back to the plain frame.
						if ((LobbyManager.Instance.heroWeapData[item.characterId]!=null) && ((LobbyManager.Instance.heroWeapData[item.characterId] as ArrayList).Count > 0)) {
							string heroname = (LobbyManager.Instance.heroWeapData[item.characterId] as ArrayList)[0] as string;
							setHeroWeaponImg(TroomMember[i].transform.GetComponent<Image>(), heroname, 1);
						} else 
							setHeroWeaponImg(TroomMember[i].transform.GetComponent<Image>(), "", 1);

						// 图标位置
						if (item.characterId == roomInfo.createCharacterId) {
							// The creator always gets the master icon and is never counted as
							// ready.
							TroomMember[i].transform.Find("stateImg").GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_hall", "MasterIcon", null);
							TroomMember[i].transform.Find("stateImg").GetComponent<Image>().SetNativeSize();
							TroomMember[i].transform.Find("stateImg").gameObject.SetActive(true);
						} else {
								if (item.readyGame > 0) {
								TroomMember[i].transform.Find("stateImg").GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_hall", "readyIcon", null);
								TroomMember[i].transform.Find("stateImg").GetComponent<Image>().SetNativeSize();
								TroomMember[i].transform.Find("stateImg").gameObject.SetActive(true);
								readyCount++;
							} else {
								TroomMember[i].transform.Find("stateImg").gameObject.SetActive(false);
							}
						}
                        TroomMember[i].transform.GetChild(0).gameObject.SetActive(false);
						TroomMember[i].transform.GetChild(1).gameObject.SetActive(true);
						TroomMember[i].transform.GetChild(2).gameObject.SetActive(true);
                        TroomMember[i].transform.Find("TeamText").gameObject.SetActive(true);
                    } else {
						// Empty slots show the plain frame and hide their name, level and status
						// children.
						TroomMember[i].transform.GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_hall", "teammember1", null);
						TroomMember[i].transform.GetChild(0).gameObject.SetActive(false);
						TroomMember[i].transform.GetChild(1).gameObject.SetActive(false);
						TroomMember[i].transform.GetChild(2).gameObject.SetActive(false);
                        TroomMember[i].transform.GetChild(3).gameObject.SetActive(false);
                        TroomMember[i].transform.Find("TeamText").gameObject.SetActive(false);
                    }
				}
				
			}
		}

		/// <summary>
		/// Five weapon names map to icons 1 to 5, red for team 1 and blue otherwise, and an empty
		/// name gives the plain frame. Any other name leaves the sprite unchanged; every caller
		/// passes team 1.
		/// </summary>
		private void setHeroWeaponImg(Image img, string weaponName, int team) {
			if (weaponName == "rpk_hero") {
				string iconname = team == 1 ? "HeroR1" : "HeroB1";
				img.sprite = AssetManager.GetSprite("Scenes/scene_lobby_hall", iconname, null);
            }
			if (weaponName == "awm_hero") {
				string iconname = team == 1 ? "HeroR2" : "HeroB2";
				img.sprite = AssetManager.GetSprite("Scenes/scene_lobby_hall", iconname, null);
            }
			if (weaponName == "sandan_hero") {
				string iconname = team == 1 ? "HeroR3" : "HeroB3";
                
				img.sprite = AssetManager.GetSprite("Scenes/scene_lobby_hall", iconname, null);

			}
			if (weaponName == "ak47_hero") {
				string iconname = team == 1 ? "HeroR4" : "HeroB4";
				img.sprite = AssetManager.GetSprite("Scenes/scene_lobby_hall", iconname, null);

			}
			if (weaponName == "m4a1_hero") {
				string iconname = team == 1 ? "HeroR5" : "HeroB5";
				img.sprite = AssetManager.GetSprite("Scenes/scene_lobby_hall", iconname, null);
			}
			if (weaponName == "") {
				string iconname = team == 1 ? "teammember1" : "teammember2";
				img.sprite = AssetManager.GetSprite("Scenes/scene_lobby_hall", iconname, null);
			}
		}

		/// <summary>
		/// Only acts inside a room. Sets the title and difficulty text, then shows the controls for
		/// either the master or a regular member.
		/// </summary>
		void setRoomInfoText() {
            if (!bInRoomState) return;
			RoomInfo roomInfo = LobbyManager.Instance.RoomInfo;


			// ruleValue outside 1 to 3 keeps the previous text, which the title below then
			// repeats.
			switch (roomInfo.ruleValue) {
				case 1:
					hardLvText.text = getStr(32);
					break;
				case 2:
					hardLvText.text = getStr(411);
					break;
				case 3:
					hardLvText.text = getStr(412);
					break;
			}
			TitleText.text = roomInfo.RoomIdwithChannel() + getStr(1788) + hardLvText.text + "）";

			

			// Non-masters see Ready or Cancel according to their own toggle; the Ready label
			// changes when the room status is not 0.
			if (!bIsMaster) {
                kickoutBtn.gameObject.SetActive(false);
                ReadyRoomBtn.gameObject.SetActive(!bReadyself);
                CancelReadyBtn.gameObject.SetActive(bReadyself);
                RoomStartGameBtn.gameObject.SetActive(false);
                if (roomInfo.status == 0)
                    ReadyRoomBtn.transform.GetChild(0).GetComponent<Text>().text = getStr(282);
                else
                    ReadyRoomBtn.transform.GetChild(0).GetComponent<Text>().text = getStr(2408); //匹配中自动开始游戏
            } else {
				// The master can kick only while the room status is 0.
				kickoutBtn.gameObject.SetActive(roomInfo.status == 0);
				RoomStartGameBtn.gameObject.SetActive(true);
                ReadyRoomBtn.gameObject.SetActive(false);
                CancelReadyBtn.gameObject.SetActive(false);

				// Five ready members plus the creator fill a six-player room, so a 5-second
				// auto-start begins; otherwise any countdown is stopped. CancelInvoke first keeps
				// repeated calls from stacking ticks.
				if (readyCount >= 5&&roomInfo.status==0) {
					CancelInvoke("updateReadyTime");
					ReadytoGameTimer = 5;
					updateReadyTime();
				} else {
					CancelInvoke("updateReadyTime");
					ReadytoGameTimer = 0;
					RoomStartGameBtn.transform.GetChild(0).GetComponent<Text>().text = getStr(1544);
				}
			}
		}
       
        /// <summary>
        /// Each tick shows the seconds left and schedules the next one; from 5 the labels read 5,
        /// 4, 3, 2, 1, and when the timer reaches 0 the game is started.
        /// </summary>
        void updateReadyTime() {
            if (ReadytoGameTimer > 0) {
                RoomStartGameBtn.transform.GetChild(0).GetComponent<Text>().text = getStr(1544) + "(" + ReadytoGameTimer + ")";
                Invoke("updateReadyTime", 1f);
                ReadytoGameTimer--;
            } else {
                RoomStartGameBtn.transform.GetChild(0).GetComponent<Text>().text = getStr(1544);
                onStartGameButtonClick();
            }
        }

		/// <summary>
		/// This player is master exactly when their id matches the room creator's id.
		/// </summary>
		void UpdateMaster() {
			RoomInfo roomInfo = LobbyManager.Instance.RoomInfo;

			var b = bIsMaster;
			bIsMaster = LobbyManager.Instance.globalCharId() == roomInfo.createCharacterId;
            if (b == false && bIsMaster == true) {
            }
        }

        /// <summary>
        /// If Scene reports that the weapon check applies, the dialog's Cancel button is rewired to
        /// close the dialog and rerun the action with true, and true is returned so the caller
        /// stops.
        /// </summary>
        bool checkMainWeapon(System.Action< bool> actionTarget) {
            if (Scene.checkMainWeapon()) {
                Scene.weaponCheckUI.transform.Find("AlertBg/Cancel").GetComponent<Button>().onClick.RemoveAllListeners();
                Scene.weaponCheckUI.transform.Find("AlertBg/Cancel").GetComponent<Button>().onClick.AddListener(() => {
                    Scene.weaponCheckUI.SetActive(false);
                    actionTarget(true);
                });
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only the master can start; a running countdown is stopped first so it cannot start a
        /// second time.
        /// </summary>
        void onStartGameButtonClick(bool checkCallback = false) {
            Scene.playBtnSound(BtnSounds.MainClick);

            if (!bIsMaster)
                return;

            RoomInfo roomInfo = LobbyManager.Instance.RoomInfo;
			// Cancelling the pending tick and resetting the timer stops a running countdown.
			CancelInvoke("updateReadyTime");
			ReadytoGameTimer = 0;
            LobbyManager.Instance.callRemoteRoom("startGame", null);
			CommonManager.Instance.openLoading(20f);

		}
		/// <summary>
		/// The Cancel button passes true, which skips the weapon check. The local ready flag is
		/// toggled and startGame is sent.
		/// </summary>
		void onReadyRoom(bool checkCallback = false) {
            if (!checkCallback && checkMainWeapon(onReadyRoom)) return;

            Scene.playBtnSound(BtnSounds.MainClick);

            bReadyself = !bReadyself;
            LobbyManager.Instance.callRemoteRoom("startGame", null);
            CommonManager.Instance.openLoading(0.5f);
        }

        /// <summary>
        /// Clears both member collections together, so they never fall out of step.
        /// </summary>
        public void clearList() {
			Tlist.Clear();
			TeamList.Clear();
        }

        /// <summary>
        /// Cycles each occupied slot's weapon icon. For example, with a counter of 5 and two
        /// weapons, 5 % 2 picks weapon 1.
        /// </summary>
        void updateHeroWeapon() {
            for (int i = 1; i < 7; i++) {
                if (i <= Tlist.Count) {
                    ClientRoomUser item = Tlist[i - 1] as ClientRoomUser;

                    if ((LobbyManager.Instance.heroWeapData[item.characterId] != null)) {
                        ArrayList heroList = LobbyManager.Instance.heroWeapData[item.characterId] as ArrayList;
                        if (heroList.Count > 0) {
                            int showIndex = HeroWeaponShowIndex % heroList.Count;
                            string heroname = heroList[showIndex] as string;
                            if (heroname != null)
                                setHeroWeaponImg(TroomMember[i].transform.GetComponent<Image>(), heroname, 1);
                        } else
                            setHeroWeaponImg(TroomMember[i].transform.GetComponent<Image>(), "", 1);
                    } else
                        setHeroWeaponImg(TroomMember[i].transform.GetComponent<Image>(), "", 1);
                }
            }
            // Wrapping at 24 keeps the counter small, and because 24 divides evenly by 1, 2, 3, 4,
            // 6 and 8, lists of those lengths cycle without skipping at the wrap.
            HeroWeaponShowIndex = (HeroWeaponShowIndex + 1) % 24;
        }

        /// <summary>
        /// Writes this player's own weapon list into the shared table so their slot can show it
        /// before any server update.
        /// </summary>
        void updateHeroWeaponSelf() {
            LobbyManager.Instance.heroWeapData[LobbyManager.Instance.globalCharId()] = LobbyManager.Instance.masterWeaponData();
        }

        /// <summary>
        /// The search text must have at least 4 characters: the first 3 digits are one id and the
        /// rest the room number, so "0021234" sends 2 and 1234. The text is expected to be digits
        /// only.
        /// </summary>
        void SearchRoomById() {
			Scene.playBtnSound(BtnSounds.MainClick);
			if (SearchId.text.Length < 4)
                return;

            Debug.Log("SearchRoomById  " + SearchId.text);
            int lastId = System.Convert.ToInt32(SearchId.text.Substring(0, 3));
            int rId = System.Convert.ToInt32(SearchId.text.Substring(3));

            ArrayList para = new ArrayList();
            para.Add(lastId);
            para.Add(rId);
            
            LobbyManager.Instance.callRemote("SearchRoomByDisplayId", para);
           
        }

        /// <summary>
        /// Opens the reward page and shifts ModelSelect, BossLine, the boss model and the boss
        /// image by fixed offsets; outOfReawardView undoes them, so the two must be called in
        /// pairs.
        /// </summary>
        void showRewardView() {
            Scene.playBtnSound(BtnSounds.MainClick);
            PvePanel.SetActive(false);
            ModelSelect.SetActive(true);
            RewardUI.SetActive(true);

            ModelSelect.transform.localPosition = new Vector3(ModelSelect.transform.localPosition.x - 4, ModelSelect.transform.localPosition.y - 139, ModelSelect.transform.localPosition.z);
            ModelSelect.GetComponent<RectTransform>().sizeDelta = new Vector2(752, 185);



            bInRewardView = true;

            // BossLine moves by (-37.84, -100) here; outOfReawardView puts back its saved absolute
            // position.
            BossLine.transform.localPosition = new Vector3(BossLine.transform.localPosition.x - 37.84f, BossLine.transform.localPosition.y - 100, BossLine.transform.localPosition.z);
            avatarBoss.transform.localPosition = new Vector3(avatarBoss.transform.localPosition.x-0.2f, avatarBoss.transform.localPosition.y-0.77f, avatarBoss.transform.localPosition.z);
			pveBossImg.localPosition = new Vector3(pveBossImg.localPosition.x - 13, pveBossImg.localPosition.y - 68, 0);
            changeTitleImg();
            ArrayList para = new ArrayList();
            
			// The reply arrives as onGetPveArtifactLuckyRankInfo.
			LobbyManager.Instance.callRemote("getPveArtifactLuckyRankInfo", null);
		}
        /// <summary>
        /// The boss model and image get the opposite offsets, while ModelSelect and BossLine return
        /// to their saved positions; ModelSelect stays hidden inside a room.
        /// </summary>
        void outOfReawardView() {
            Scene.playBtnSound(BtnSounds.Back);
            RewardUI.SetActive(false);
            PvePanel.SetActive(true);

            ModelSelect.transform.localPosition= new Vector3(modelselectX, modelselectY, ModelSelect.transform.localPosition.z);
            ModelSelect.GetComponent<RectTransform>().sizeDelta = new Vector2(614, 185);
            ModelSelect.SetActive(!bInRoomState);

            BossLine.transform.localPosition = new Vector3(BossLineX, BossLineY, BossLine.transform.localPosition.z);

			avatarBoss.transform.localPosition = new Vector3(avatarBoss.transform.localPosition.x + 0.2f, avatarBoss.transform.localPosition.y + 0.77f, avatarBoss.transform.localPosition.z);
			pveBossImg.localPosition = new Vector3(pveBossImg.localPosition.x + 13, pveBossImg.localPosition.y + 68, 0);

			bInRewardView = false;
            bInBroadLucky = false;
            changeTitleImg();
        }
        /// <summary>
        /// Merges both lists by bean id and builds one broadcast line per entry; a null first list
        /// leaves everything unchanged.
        /// </summary>
        private void showBroad(ArrayList list1, ArrayList list2) {
            if (list1 == null)
                return;

            clearItems();
            int lucIndex = 0;
            for (; lucIndex < list1.Count; lucIndex++) {
                Thrift_LuckyRankInfoBean bean = list1[lucIndex] as Thrift_LuckyRankInfoBean;
                Boardshowlist[bean.id] = bean;
            }
			lucIndex = 0;
			for (; lucIndex < list2.Count; lucIndex++) {
				Thrift_LuckyRankInfoBean bean = list2[lucIndex] as Thrift_LuckyRankInfoBean;
				Boardshowlist[bean.id] = bean;
			}
			int index = 1;
            
            // With 3 entries the strip is 3 * 650 - 50 = 1900 wide, and its start offset is 3 *
            // 325 - 25 + 680 = 1630.
            broadgrid.GetComponent<RectTransform>().sizeDelta = new Vector2(Boardshowlist.Count * 650 - 50, 100);
            girdWidthNum = Boardshowlist.Count * 325 - 25 + 680;

            broadItem.SetActive(true);

            foreach (DictionaryEntry item in Boardshowlist) {
                Thrift_LuckyRankInfoBean chInfo = item.Value as Thrift_LuckyRankInfoBean;
                GameObject temp = GameObject.Instantiate(broadItem);
                temp.transform.SetParent(broadgrid.transform);
                temp.transform.localScale = Vector3.one;
                temp.transform.localPosition = Vector3.zero;
                temp.name = "broadItem" + index;
                mapItems.Add(temp);
                TplHongBao hongbao = TplManager.Instance.getHongBaoByID(chInfo.tid);
                // Subtype 1 uses a different middle string from other subtypes; the item comment
                // is wrapped in a rich-text colour tag.
                if (chInfo.subtype == 1)
                    temp.GetComponent<Text>().text = chInfo.charName + getStr(1791) + " <color=#EDBA18FF>[" + chInfo.source + getStr(1789) + hongbao.commnet + "</color>";
                else
                    temp.GetComponent<Text>().text = chInfo.charName + getStr(1791) + " <color=#EDBA18FF>[" + chInfo.source + getStr(1790) + hongbao.commnet + "</color>";
                index++;
            }
            broadItem.SetActive(false);
            // The strip starts at the start offset and then scrolls left.
            broadgrid.transform.localPosition = new Vector3(girdWidthNum, 0, 0);
            bInBroadLucky = true;
        }
        /// <summary>
        /// Destroys the broadcast rows and empties the merge table before a rebuild.
        /// </summary>
        private void clearItems() {
            foreach (GameObject item in mapItems) {
                Destroy(item);
            }
            mapItems.Clear();
            Boardshowlist.Clear();
        }

        /// <summary>
        /// Moves the strip left by 60 units a second; once x plus the start offset drops below
        /// -2000, it jumps back to x = 2000. With an offset of 1630, the jump happens when x falls
        /// below -3630.
        /// </summary>
        void broadLuckyInfoText() {
            float newX = broadgrid.transform.localPosition.x;
            if (newX + girdWidthNum < -2000) {
                broadgrid.transform.localPosition = new Vector3(2000, 0, 0);
            } else
                broadgrid.transform.localPosition = new Vector3(newX - 60 * Time.deltaTime, 0, 0);
        }

        /// <summary>
        /// Runs every frame: both arrow checks, the broadcast scroll while it is active, and the
        /// timed room list redraw.
        /// </summary>
        public void Update() {
            drawArrow();
            drawArrowFree();
            if (bInBroadLucky)   broadLuckyInfoText();

            UpdateRoomList();
        }

        /// <summary>
        /// Only while the room list is shown: the up arrow appears once the grid has scrolled more
        /// than 68, and the down arrow hides within 68 of the bottom.
        /// </summary>
        void drawArrowFree() {
            if (!selectFreeUI.activeSelf) return;

            float panelH = panelgrid.GetComponent<RectTransform>().sizeDelta.y;
            float rollH = rolesList.GetComponent<RectTransform>().sizeDelta.y;

            float posY = panelgrid.transform.localPosition.y;

            if (posY > 1 * 4 * 17) {
                FreeupArrow.gameObject.SetActive(true);
            } else FreeupArrow.gameObject.SetActive(false);

            // For example, 20 rows give a height of 1460; with a 442-high view, the down arrow
            // hides once y is above 950.
            if (posY > panelH - rollH - 1 * 4 * 17) {
                FreedownArrow.gameObject.SetActive(false);
            } else {
                FreedownArrow.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Every 1.5 seconds the visible rows are redrawn, so status changes stored by
        /// onRefreshRoomStatus appear without scrolling.
        /// </summary>
        void UpdateRoomList() {
            if (this.selectFreeUI.activeSelf) {

                if (showList == null) return;

                updateDelayTime += Time.deltaTime;
                if (updateDelayTime > 1.5) {
                    updateDelayTime = 0;
                    DynamicItem(Vector2.zero);
                }
            }
        }

        /// <summary>
        /// Sends the listed room ids joined by '|', so rooms 12 and 40 give "12|40"; nothing is
        /// sent for an empty list.
        /// </summary>
        void invokeRefreshRoom() {
            if (roomInfoList.Count > 0) {
                string roomIds = "";
                foreach (ClientRoom room in roomInfoList) {
                    if (roomIds.Length > 0)
                        roomIds += "|";
                    roomIds = roomIds + room.roomId;
                }
                ArrayList para = new ArrayList();
                para.Add(roomIds);
                LobbyManager.Instance.callRemote("refreshRoomStatus", para);
            }
            // Reschedules itself every 5 seconds until onBackRoomClick clears the flag.
            if (bRefreshRoomFlag)
                Invoke("invokeRefreshRoom", 5f);
        }

        /// <summary>
        /// Orders invite entries by level; each list it sorts holds a single type, chosen from the
        /// runtime type of b.
        /// </summary>
        private class SortMemberDisplay : IComparer {
            private bool bSortUP = true;

            public SortMemberDisplay(bool sortUp) {
                bSortUP = sortUp;
            }

            public int Compare(object a, object b) {
                int result = 0;
                if (b.GetType() == typeof(ClientTeamUserBean)) {
                    result = ((ClientTeamUserBean)a).lv - ((ClientTeamUserBean)b).lv;
                } else if (b.GetType() == typeof(CommonCharInfo)) {
                    result = ((CommonCharInfo)a).lv - ((CommonCharInfo)b).lv;
                }
                // A false direction reverses the result, so the invite lists come out highest
                // level first.
                result *= bSortUP ? 1 : -1;
                return result;
            }
        }

        /// <summary>
        /// Orders rooms by a status weight: status 0 gives 10000, gameStatus 0 gives 2000,
        /// gameStatus 2 gives 1000, and gameStatus 1 or anything else gives 0.
        /// </summary>
        private class SortRoomByState : IComparer {
            private bool bSortUP = true;

            public SortRoomByState(bool sortUp) {
                bSortUP = sortUp;
            }

            /// <summary>
            /// A true direction sorts by descending weight, putting waiting rooms first; false puts
            /// them last.
            /// </summary>
            public int Compare(object a, object b) {
                if (!bSortUP)
                    return getState((ClientRoom)a) - getState((ClientRoom)b);
                else
                    return getState((ClientRoom)b) - getState((ClientRoom)a);
            }

            private int getState(ClientRoom roomInfo) {
                if (roomInfo.status == 0) {
                    return 10000;
                } else if (roomInfo.gameStatus == 0) {
                    return 2000;
                } else if (roomInfo.gameStatus == 1) {
                    return 0;
                } else if (roomInfo.gameStatus == 2) {
                    return 1000;
                } else
                    return 0;
            }
        }

        /// <summary>
        /// Compares getRoomId values cast to int; true sorts ascending and false descending.
        /// </summary>
        private class SortRoomById : IComparer {
            private bool bSortUP = true;

            public SortRoomById(bool sortUp) {
                bSortUP = sortUp;
            }

            public int Compare(object a, object b) {
                if (!bSortUP)
                    return (int)(((ClientRoom)b).getRoomId() - ((ClientRoom)a).getRoomId());
                else
                    return (int)(((ClientRoom)a).getRoomId() - ((ClientRoom)b).getRoomId());
            }
        }

        /// <summary>
        /// Compares ruleValue, the difficulty level; true gives easiest first.
        /// </summary>
        private class SortRoomByHard : IComparer {
            private bool bSortUP = true;

            public SortRoomByHard(bool sortUp) {
                bSortUP = sortUp;
            }

            public int Compare(object a, object b) {
                if (!bSortUP)
                    return ((ClientRoom)b).ruleValue - ((ClientRoom)a).ruleValue;
                else
                    return ((ClientRoom)a).ruleValue - ((ClientRoom)b).ruleValue;
            }
        }

        /// <summary>
        /// Compares accessNumber, the current player count; true gives emptiest rooms first.
        /// </summary>
        private class SortRoomByMemberId : IComparer {
            private bool bSortUP = true;

            public SortRoomByMemberId(bool sortUp) {
                bSortUP = sortUp;
            }

            public int Compare(object a, object b) {
                if (!bSortUP)
                    return ((ClientRoom)b).accessNumber - ((ClientRoom)a).accessNumber;
                else
                    return ((ClientRoom)a).accessNumber - ((ClientRoom)b).accessNumber;
            }
        }

    }
}
