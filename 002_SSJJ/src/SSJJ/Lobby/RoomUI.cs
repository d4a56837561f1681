/*
 * Drives the lobby room screen, which switches between two views: a mode picker that lists
 * top-level modes, their child modes and maps and drives auto-matching, and a room list filled
 * from the lobby server. Button handlers send requests through LobbyManager.callRemote, and the
 * replies come back through the EventManager event that eventHandler handles, which replaces
 * roomInfoList and redraws. The room list is virtualized: only SHIFT pooled rows exist, and
 * drawItems places them at fixed heights as the scroll offset changes. Selection state lives
 * partly here and partly in Scene fields, which the join, create and match calls read. bHallState
 * records which view is shown and decides what the exit button does.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using SSJJ.Manager;

using SSJJ.Util;
using Loader;
using SSJJ.Model;
using Loader.Model;

namespace SSJJ.Lobby {

    public class RoomUI : MonoBehaviour {

        private UI.View.RoomUIView v = new UI.View.RoomUIView();

        /// <summary>
        /// Row pitch of the room list in grid units. It is negative so that itemHeight * index
        /// gives the downward anchored y of a row, while -itemHeight (73) is the positive step used
        /// for grid sizes and scroll math.
        /// </summary>
        private const int itemHeight = -73;
        /// <summary>
        /// Number of pooled room rows. List index i is always drawn in pool slot i % SHIFT, so no
        /// more than seven row objects exist however many rooms are listed.
        /// </summary>
        private const int SHIFT = 7;
        /// <summary>
        /// Records whether the mode explanation panel is open, so OnModelExplanBtn knows which
        /// animator trigger to fire next.
        /// </summary>
        private bool bUI5show = false;
        /// <summary>
        /// Latest room list from the server, holding ClientRoom objects. The sort handlers reorder
        /// it in place, and status polls send its room ids.
        /// </summary>
        private ArrayList roomInfoList = new ArrayList();
        public LobbyScene Scene;
        private Button exitButton;
        private Button CreateBtn;
        private Toggle privateToggle;
        private Button JoinBtn;
        private Button GlobalSearchBtn;
        private Button AutoJoinBtn;
        private Button refreshRoomBtn;
        /// <summary>
        /// Original x of the refresh button. The room list view pushes the button 10000 units left,
        /// and onBackRoomClick puts it back at this x.
        /// </summary>
        private float refreshRoomBtnX;
        private Button backRoomBtn;

        private DateTime BeginShowTime;
        private float Atime;
        private float Btime;
        private float Ctime;

        private GameObject fastGrid;
        private Button ComboBtn;
        private GameObject ComboCanvas;
        private Text ComboText;
        private GameObject ComboItem;
        private List<GameObject> ComboItems;
        private GameObject selectModel;
        private GameObject selectChildMode;
        private Button ModelExplanBtn;
        private Button ModelExplanBtn2;
        private GameObject UIMove5;
        private Transform UIMove3;
        private Text EXmodelName;
        private Text EXmodeltext;
        private Image ExModelIcon;
        private Text ExText;
        private int gmovid;
        private Color btnHalfColor = new Color(88f / 255, 88f / 255, 88f / 255);

        private GameObject[] FastGameItem = new GameObject[3];
        bool fastSelect = false;
        /// <summary>
        /// Sort direction flags, where true means ascending. Each sort handler flips its own flag
        /// before sorting, and resetFreeSelectRoom sets all four back to true.
        /// </summary>
        bool defalutMapsortUp = true;
        bool defalutIdsortUp = true;
        bool defalutMembersortUp = true;
        bool defalutStatesortUp = true;

        private List<GameObject> rolesItems;
        private List<GameObject> mapModleItems = new List<GameObject>();
        ArrayList roomRandomList = new ArrayList();
        /// <summary>
        /// True while the room list view is shown and false in the mode picker. refreshRollRect
        /// draws nothing when it is false, and changeTitleImg binds the exit button from it.
        /// </summary>
        bool bHallState = false;
        Util.CoroutineTaskManager.CoroutineTask waitPasswordResponsTask = null;

        private GameObject rolesList;
        private GameObject roleItem;
        private GameObject panelgrid;

        private GameObject selectFree;
        private Button SearchRoomByIdBtn;
        private Text SearchId;
        private Button MapSortBtn;
        private Button IdSortBtn;
        private Button MemberSortBtn;
        private Button StateSortBtn;
        private GameObject MapSortRect;
        private GameObject MapModleItem;
        private GameObject MapSortGrid;
        private Image FreeupArrow;
        private Image FreedownArrow;
        private GameObject ModelSelect;
        private Button ModleComboxBtn;

        /// <summary>
        /// A null value means all modes: searches then send zeros, and GetSelectModelList keeps
        /// every room.
        /// </summary>
        private allRaceType currSelectType;//当前选中的模式
        private GameObject modelarrowObj;
        private Color arrowColorLow = new Color(1f, 1f, 1f, 0.6f);
        private Color btnTextColor = new Color(126f / 255, 165f / 255, 196f / 255, 255f / 255);
        private Color mapNameColor = new Color(201f / 255, 201f / 255, 201f / 255, 255f / 255);

        private List<GameObject> baseItems;

        private GameObject baseList;
        private GameObject baseRoleItem;
        private GameObject baseGrid;

        private Image BaseupArrow1;
        private Image BasedownArrow1;

        List<GameObject> childItems;
        private GameObject childList;
        private GameObject childRoleItem;
        private GameObject childGrid;

        private Image ChildupArrow1;
        private Image ChilddownArrow1;

        private List<GameObject> mapItems;
        private GameObject mapList;
        private GameObject mapRoleItem;
        private GameObject mapGrid;

        private Image MapupArrow1;
        private Image MapdownArrow1;
        /// <summary>
        /// Room id of the highlighted room row, matched against row names because rows are named
        /// after their roomId. 0 means no room is highlighted.
        /// </summary>
        private long touchItemID = 0;
        /// <summary>
        /// Indexes into baseItems, childItems and mapItems of the highlighted entry. The clear
        /// methods reset them to 0, so the next selection unhighlights an item that exists in the
        /// new list.
        /// </summary>
        private int baseTouchItemID = 0;
        private int childTouchItemID = 0;
        private int mapTouchItemID = 0;
        private string ComboTouchItemText;
        /// <summary>
        /// Rooms currently displayed, in display order. drawItems indexes it by list position, and
        /// DynamicItem uses its count to clamp the visible range.
        /// </summary>
        List<ClientRoom> showList = new List<ClientRoom>();
        int lastStart = -1;
        int lastCount = 0;
        float updateDelayTime = 0;

        /// <summary>
        /// bRefreshRoomFlag keeps the five-second status poll rescheduling itself. refreshRoomLock
        /// makes the next poll skip its request when a full search has just been sent.
        /// </summary>
        private bool bRefreshRoomFlag = false;
        private bool refreshRoomLock = false;

        GameObject RoomWeaponCheck;

        /// <summary>
        /// Home positions of the create button and the private toggle in the mode picker, plus the
        /// shifted positions used while the room list is shown. All four are captured in Awake.
        /// </summary>
        Vector3 CreateRoomBtnPostion;
        Vector3 CreateRoomBtnPostionFree;

        private bool bPrivateCreateRoomOn = false;

        Vector3 privateToggleBtnPostion;
        Vector3 privateToggleBtnPostionFree;


        string getStr(int id) {
            return LanguageManager.GetString(id);
        }

        /// <summary>
        /// Caches the widgets and wires their handlers before Start runs. Names resolved through
        /// GetObjectComponent must exist under selectFree, or the dictionary lookup throws
        /// KeyNotFoundException.
        /// </summary>
        public void Awake() {
            v.Init(this);
            exitButton = ObjectUtility.FindComponent<Button>("exitBtn");
            GameObject topTitle = ObjectUtility.FindObject("TopTitle");
            privateToggle = ObjectUtility.FindComponent<Toggle>("privateToggle");
            privateToggle.onValueChanged.AddListener(privateCreateRoomOnHandler);
            privateToggle.isOn = bPrivateCreateRoomOn;
            // Both stored positions force z to 1. The free variant is shifted 1900.5 units right,
            // and the create button's free position is also shifted 4300.5 units down.
            privateToggleBtnPostion = new Vector3(privateToggle.transform.localPosition.x, privateToggle.transform.localPosition.y, 1);
            privateToggleBtnPostionFree = new Vector3(privateToggle.transform.localPosition.x + 1900.5f, privateToggle.transform.localPosition.y, 1);

            CreateBtn = ObjectUtility.FindComponent<Button>("CreateRoomBtn");
            CreateRoomBtnPostion = new Vector3(CreateBtn.transform.localPosition.x, CreateBtn.transform.localPosition.y, 1);
            CreateRoomBtnPostionFree = new Vector3(CreateBtn.transform.localPosition.x + 1900.5f, CreateBtn.transform.localPosition.y - 4300.5f, 1);

            JoinBtn = ObjectUtility.FindComponent<Button>("JoinRoomBtn");
            GlobalSearchBtn = ObjectUtility.FindComponent<Button>("GlobalSearchBtn");
            CreateBtn.onClick.AddListener(() => { onCreateButtonClick(); });
            JoinBtn.onClick.AddListener(() => {
                // Scene.onJoinRoom receives the list and the chosen room id and calls back with a
                // password, which is then forwarded to onJoinButtonClick.
                Scene.onJoinRoom(roomInfoList, Scene.seleceRoomId, (string password) => {
                    Scene.onJoinButtonClick(password);
                });
            });
            // A global search uses the mode chosen in the dropdown as a filter, if one is set.
            GlobalSearchBtn.onClick.AddListener(() => { searchRoomListAllChannel(true); });

            AutoJoinBtn = ObjectUtility.FindComponent<Button>("AutoJoinBtn");
            AutoJoinBtn.onClick.AddListener(() => {
                onAutoJoinClick(false);
            });

            refreshRoomBtn = ObjectUtility.FindComponent<Button>("refreshRoomBtn");
            refreshRoomBtn.onClick.AddListener(onRefreshRoomClick);
            refreshRoomBtnX = refreshRoomBtn.transform.localPosition.x;


            Transform MainBg = transform.Find("MainBg");
            selectFree = MainBg.Find("selectFree").gameObject;

            // Must be built before any GetObjectComponent call below, because those calls resolve
            // names inside the selectFree subtree.
            AllTransforms = new Dictionary<string, Transform>();
            getAllGameObject(selectFree.transform);

            selectModel = ObjectUtility.FindObject("selectModel");
            selectChildMode = ObjectUtility.FindObject("SelectChildMode");

            SearchId = GetObjectComponent<Text>("searchIdText");

            MapSortBtn = GetObjectComponent<Button>("MapSortBtn");
            MapSortBtn.onClick.AddListener(MapSortHandler);
            IdSortBtn = GetObjectComponent<Button>("IdSortBtn");
            IdSortBtn.onClick.AddListener(IdSortHandler);
            StateSortBtn = GetObjectComponent<Button>("StateSortBtn");
            StateSortBtn.onClick.AddListener(StateSortHandler);
            MemberSortBtn = GetObjectComponent<Button>("MemberSortBtn");
            MemberSortBtn.onClick.AddListener(MemeberSortHandler);
            SearchRoomByIdBtn = GetObjectComponent<Button>("SearchRoomByIdBtn");
            SearchRoomByIdBtn.onClick.AddListener(SearchRoomById);

            ModleComboxBtn = GetObjectComponent<Button>("ModleComboxBtn");
            // Opens or closes the mode filter dropdown. The arrow icon is flipped upside down (y
            // scale -1) while the dropdown is open.
            ModleComboxBtn.onClick.AddListener(() => {
                Scene.playBtnSound(Sound.BtnSounds.MainClick);

                ModelSelect.SetActive(!ModelSelect.activeSelf);

                modelarrowObj.transform.localScale = new Vector3(1, ModelSelect.activeSelf ? -1 : 1, 1);
            });

            // selectFree is turned on briefly while the sort buttons get their press handlers and
            // turned off again, so the room list stays hidden until onRefreshRoomClick shows it.
            selectFree.gameObject.SetActive(true);
            setBtnTextColorEvent(IdSortBtn);
            setBtnTextColorEvent(MapSortBtn);
            setBtnTextColorEvent(MemberSortBtn);
            setBtnTextColorEvent(StateSortBtn);
            setBtnTextColorEvent(ModleComboxBtn);
            selectFree.gameObject.SetActive(false);


            rolesItems = new List<GameObject>();
            rolesList = selectFree.transform.Find("roomRect").gameObject;
            // Each scroll change calls DynamicItem, which redraws the rows for the new offset.
            rolesList.GetComponent<ScrollRect>().onValueChanged.AddListener(DynamicItem);
            panelgrid = rolesList.transform.Find("roomgrid").gameObject;

            // The layout group is turned off because drawItems positions each pooled row itself at
            // itemHeight * index, and an active layout would restack the rows.
            panelgrid.GetComponent<VerticalLayoutGroup>().enabled = false;
            panelgridRectTransform = panelgrid.GetComponent<RectTransform>();

            roleItem = rolesList.transform.Find("roomgrid/roomitem").gameObject;
            MapSortRect = selectFree.transform.Find("ModelSelect/MapSortRect").gameObject;
            MapSortGrid = MapSortRect.transform.Find("MapSortGrid").gameObject;
            modelarrowObj = selectFree.transform.Find("arrowObj").gameObject;

            MapModleItem = MapSortRect.transform.Find("MapSortGrid/MapModleItem").gameObject;
            FreeupArrow = GetObjectComponent<Image>("FreeupArrow");
            FreedownArrow = GetObjectComponent<Image>("FreedownArrow");
            ModelSelect = selectFree.transform.Find("ModelSelect").gameObject;

            // The template row stays inactive. drawItems activates it only around each
            // Instantiate, so the clones start out active.
            roleItem.SetActive(false);
            // Builds the mode filter dropdown spread over several frames.
            StartCoroutine(createFreeModleSelectRender());

            Transform UIMove2 = selectModel.transform.Find("UIMove2/ModelSelect");
            baseItems = new List<GameObject>();
            baseList = UIMove2.Find("BaseModel").gameObject;
            baseGrid = baseList.transform.Find("BaseModelGrid").gameObject;
            baseRoleItem = baseList.transform.Find("BaseModelGrid/BaseModelItem").gameObject;
            baseRoleItem.gameObject.SetActive(false);

            BaseupArrow1 = ObjectUtility.FindComponent<Image>("BaseupArrow1");
            BasedownArrow1 = ObjectUtility.FindComponent<Image>("BasedownArrow1");

            childItems = new List<GameObject>();
            childList = UIMove2.Find("SelectChildMode").gameObject;
            childGrid = childList.transform.Find("childModelGrid").gameObject;
            childRoleItem = childList.transform.Find("childModelGrid/ChildModelItem").gameObject;
            childRoleItem.gameObject.SetActive(false);

            ChildupArrow1 = ObjectUtility.FindComponent<Image>("ChildupArrow1");
            ChilddownArrow1 = ObjectUtility.FindComponent<Image>("ChilddownArrow1");

            mapItems = new List<GameObject>();
            mapList = ObjectUtility.FindObject("selectMap");
            mapGrid = mapList.transform.Find("mapGrid").gameObject;
            mapRoleItem = mapList.transform.Find("mapGrid/mapItem").gameObject;
            mapRoleItem.gameObject.SetActive(false);

            MapupArrow1 = ObjectUtility.FindComponent<Image>("MapupArrow1");
            MapdownArrow1 = ObjectUtility.FindComponent<Image>("MapdownArrow1");

            // Subscribed here and removed in OnDestroy.
            EventManager.Instance.Event += new EventDelegate(eventHandler);


            AssetBundle bundle = AssetManager.GetBundle("Scenes/scene_lobby_asset");
            ModelExplanBtn = selectModel.transform.Find("ModelExplanBtn").GetComponent<Button>();
            ModelExplanBtn2 = selectModel.transform.Find("ModelExplanBtn2").GetComponent<Button>();
            UIMove5 = selectModel.transform.Find("UIMove5").gameObject;
            UIMove3 = selectModel.transform.Find("UIMove3");
            ModelExplanBtn.onClick.AddListener(OnModelExplanBtn);
            ModelExplanBtn2.onClick.AddListener(OnModelExplanBtn);
            EXmodelName = UIMove5.transform.FindChild("ExplanRect/ExplanGrid/EXmodelName").GetComponent<Text>();
            EXmodeltext = UIMove5.transform.FindChild("ExplanRect/ExplanGrid/EXmodeltext").GetComponent<Text>();
            ExModelIcon = UIMove5.transform.FindChild("ExplanRect/ExplanGrid/ExModelIcon").GetComponent<Image>();
            ExText = UIMove5.transform.FindChild("ExplanRect/ExplanGrid/ExText").GetComponent<Text>();
            gameObject.GetComponent<Canvas>().enabled = true;
            
        }
        
        /// <summary>
        /// Toggles the explanation panel through animator triggers and flips bUI5show, so the next
        /// click fires the opposite trigger.
        /// </summary>
        void OnModelExplanBtn()
        {
            if (bUI5show) GetComponent<Animator>().SetTrigger("closeExplan");
            else GetComponent<Animator>().SetTrigger("openExplan");
            bUI5show = !bUI5show;
        }

        void privateCreateRoomOnHandler(bool arg0) {
            bPrivateCreateRoomOn = arg0;
        }

        /// <summary>
        /// Turns the button label white while pressed and back to btnTextColor on release. Existing
        /// press handlers are removed first so repeated calls don't stack.
        /// </summary>
        void setBtnTextColorEvent(Button sortBtn) {
            UI.PressDownEffect pde = sortBtn.gameObject.GetComponent<UI.PressDownEffect>();
            pde.onPress.RemoveAllListeners();
            pde.onUp.RemoveAllListeners();

            pde.onPress.AddListener(() => {
                sortBtn.transform.Find("BtnText").GetComponent<Text>().color = Color.white;
            });

            pde.onUp.AddListener(() => {
                sortBtn.transform.Find("BtnText").GetComponent<Text>().color = btnTextColor;
            });

        }

        Dictionary<string, Transform> AllTransforms;
        /// <summary>
        /// Walks the subtree depth-first and records each transform by name. When names repeat, the
        /// first transform met in this order is kept.
        /// </summary>
        void getAllGameObject(Transform t) {
            if (!AllTransforms.ContainsKey(t.name)) AllTransforms[t.name] = t;
            for (int i = 0; i < t.childCount; i++) {
                getAllGameObject(t.GetChild(i));
            }
        }

        /// <summary>
        /// Looks up the cached transform by name. A missing name throws KeyNotFoundException from
        /// the dictionary indexer.
        /// </summary>
        T GetObjectComponent<T>(string name) {
            return AllTransforms[name].GetComponent<T>();
        }

        GameObject GetObject(string name) {
            return AllTransforms[name].gameObject;
        }

        /// <summary>
        /// Rebinds the exit button to match bHallState: in the room list it returns to the mode
        /// picker, otherwise it leaves through onExitButtonClick. Old listeners are removed first
        /// so only one action fires, and the title text is switched along with it.
        /// </summary>
        void changeTitleImg() {
            exitButton.onClick.RemoveAllListeners();
            if (bHallState)
                exitButton.onClick.AddListener(onBackRoomClick);
            else
                exitButton.onClick.AddListener(onExitButtonClick);
            if (bHallState)
                Scene.setTopTitle(getStr(379), "");
            else
                Scene.setTopTitle(getStr(381), "");

        }

        public void OnDestroy() {
            // Removal works with a new delegate because delegates with the same target and method
            // compare equal.
            EventManager.Instance.Event -= new EventDelegate(eventHandler);
            CommonManager.Instance.closeLoading();
        }

        /// <summary>
        /// Clears the selected room, returns all four sort directions to ascending and repaints
        /// each sort button's arrows to match.
        /// </summary>
        void resetFreeSelectRoom() {
            Scene.seleceRoomId = 0;
            defalutIdsortUp = true;
            defalutMapsortUp = true;
            defalutMembersortUp = true;
            defalutStatesortUp = true;
            changeSortArrowHighColor(IdSortBtn, defalutIdsortUp);
            changeSortArrowHighColor(MapSortBtn, defalutMapsortUp);
            changeSortArrowHighColor(StateSortBtn, defalutStatesortUp);
            changeSortArrowHighColor(MemberSortBtn, defalutMembersortUp);

        }

        /// <summary>
        /// Handles server replies raised through EventManager. Event names not listed here are
        /// ignored.
        /// </summary>
        private void eventHandler(string name, object args) {
            if (name == "onSearchRoomListAllChannel") {
                touchItemID = 0;
                ArrayList ret = args as ArrayList;
                // A full search replaces the list, clears the selected room and the sort state,
                // and redraws. refreshRollRect does nothing while the mode picker is shown.
                roomInfoList = ret;
                resetFreeSelectRoom();
                refreshRollRect(roomInfoList);
                Debug.Log("onSearchRoomListAllChannel " + roomInfoList.Count);
            }

            // A status refresh replaces both lists but redraws at once only when exactly one room
            // is listed. Otherwise the 1.5-second timer in UpdateRoomList calls DynamicItem, which
            // picks up the new data.
            if(name == "onRefreshRoomStatus") {
                ArrayList ret = args as ArrayList;
                roomInfoList = ret;
                showList.Clear();
                for (int i = 0; i < roomInfoList.Count; i++) {
                    ClientRoom room = roomInfoList[i] as ClientRoom;
                    showList.Add(room);
                }

                if (roomInfoList.Count == 1) {
                    drawItems(0, 0, showList);
                    panelgrid.GetComponent<RectTransform>().sizeDelta = new Vector2(1200, 1 * 300);
                    panelgrid.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
                }
            }

            if (name == "callBackEnterRoomPasswordFalse") {
                CommonManager.Instance.popWordY(LanguageManager.GetString(3536), -100);
                CommonManager.Instance.closeLoading();
            }
        }

        void onCreateButtonClick(bool checkCallback = false) {
            Scene.onCreateButtonClick(bPrivateCreateRoomOn, false);
        }

        /// <summary>
        /// Returns true when Scene.checkMainWeapon reports a problem, after wiring the alert's
        /// Cancel button to hide the alert and call actionTarget(true). Listeners are cleared
        /// first, so a second check replaces the earlier callback instead of adding to it.
        /// </summary>
        bool checkMainWeapon(Action<bool> actionTarget) {
            if (Scene.checkMainWeapon()) {
                Scene.weaponCheckUI.transform.Find("AlertBg/Cancel").GetComponent<Button>().onClick.RemoveAllListeners();
                Scene.weaponCheckUI.transform.Find("AlertBg/Cancel").GetComponent<Button>().onClick.AddListener(() => {
                    Scene.weaponCheckUI.SetActive(false);
                    actionTarget(true);
                });
                return true;
            }
            else return false;
        }

        /// <summary>
        /// Button clicks arrive with checkCallback false and may be stopped by checkMainWeapon. The
        /// Cancel callback re-enters with true, which skips the check and goes on to match.
        /// </summary>
        void onAutoJoinClick(bool checkCallback = false) {
            if (!checkCallback && checkMainWeapon(onAutoJoinClick))
                return;
            Scene.playBtnSound(Sound.BtnSounds.MainClick);
            Scene.bMatchRoom = true;
            RoomInfo room = Scene.createRoomInfo();
            // A null room means no mode was chosen, so a prompt event is raised instead of
            // matching.
            if (room == null)
            {
                EventManager.Instance.RaiseEvent("choseBattleModelPlease", null, null, true);
                return;
            }

            // The map id is sent only when a map is picked in mapTouchItemList, and 0 otherwise.
            // survivalNum carries ruleValue only for raceType 1001, and 0 for every other
            // raceType.
            int mapID = Scene.mapTouchItemList.Count > 0 ? room.sceneId : 0;
            int survivalNum = room.raceType == 1001 ? room.ruleValue : 0;
            // A room whose name contains this literal is matched as the autofire sub-mode.
            if (room.roomName.Contains("自动开火"))
                room.subRaceType = (int)allRaceType.race_type_autofire;

            Scene.matchGlobalRoom(room.raceType, room.subRaceType, mapID, survivalNum);
        }

        /// <summary>
        /// Polls the server for the status of the listed rooms and reschedules itself every 5
        /// seconds while bRefreshRoomFlag is set. The request holds room ids joined by '|', so
        /// rooms 101, 205 and 330 give "101|205|330". When refreshRoomLock is set, that round sends
        /// nothing and the lock is cleared, so the poll right after a full search is skipped.
        /// </summary>
        void invokeRefreshRoom() {
            if (!refreshRoomLock) {
                if (roomInfoList.Count > 0) {
                    string detail = "";
                    foreach (ClientRoom room in roomInfoList) {
                        if (detail.Length > 0) detail += "|";
                        detail += room.roomId;
                    }
                    ArrayList arg = new ArrayList();
                    arg.Add(detail);
                    LobbyManager.Instance.callRemote("refreshRoomStatus", arg);
                }
            }
            refreshRoomLock = false;
            if (bRefreshRoomFlag) Invoke("invokeRefreshRoom", 5);
        }

        /// <summary>
        /// Switches to the room list view. It starts polling, moves the create controls to their
        /// shifted positions, hides the mode picker and auto-join, and shows join and global
        /// search. Join stays disabled until a row is clicked, and the mode filter is cleared
        /// before the unfiltered search.
        /// </summary>
        void onRefreshRoomClick() {
            Scene.playBtnSound(Sound.BtnSounds.MainClick);
            selectFree.gameObject.SetActive(true);

            bRefreshRoomFlag = true;
            invokeRefreshRoom();

            CreateBtn.transform.localPosition = CreateRoomBtnPostionFree;
            privateToggle.transform.localPosition = privateToggleBtnPostionFree;
            AutoJoinBtn.gameObject.SetActive(false);
            selectModel.gameObject.SetActive(false);
            SearchId.text = "";
            bHallState = true;
            ModelSelect.gameObject.SetActive(false);
            JoinBtn.gameObject.SetActive(true);
            GlobalSearchBtn.gameObject.SetActive(true);
            // The refresh button is moved 10000 units left while the list is shown, and
            // onBackRoomClick restores its x.
            refreshRoomBtn.transform.localPosition = new Vector3(refreshRoomBtnX - 10000, refreshRoomBtn.transform.localPosition.y, refreshRoomBtn.transform.localPosition.z);
            JoinBtn.interactable = false;
            currSelectType = null;

            changeTitleImg();
            searchRoomListAllChannel();
            CommonManager.Instance.openLoading(5);
        }

        /// <summary>
        /// Sends three arguments: raceType, subRaceType and 0 when filtering by currSelectType, or
        /// three zeros when no filter is asked for or no type is chosen. It also sets
        /// refreshRoomLock, so the next scheduled status poll sends nothing.
        /// </summary>
        public void searchRoomListAllChannel(bool useCurrSelectType = false) {
            ArrayList arg = new ArrayList();
            if (!useCurrSelectType || currSelectType == null) {
                arg.Add(0);
                arg.Add(0);
                arg.Add(0);
            } else {
                arg.Add(currSelectType.raceType);
                arg.Add(currSelectType.subRaceType);
                arg.Add(0);
            }
            Debug.Log("searchRoomListAllChannel " + arg[0] + " " + arg[1] + " " + arg[2]);
            refreshRoomLock = true;
            LobbyManager.Instance.callRemote("searchRoomListAllChannel", arg);

        }



        /// <summary>
        /// Returns to the mode picker. It stops the status poll, because the next invokeRefreshRoom
        /// will not reschedule itself, restores button positions and visibility, and rebuilds the
        /// mode list from scratch.
        /// </summary>
        void onBackRoomClick() {
            Scene.playBtnSound(Sound.BtnSounds.Back);

            selectModel.gameObject.SetActive(true);
            selectFree.gameObject.SetActive(false);

            bRefreshRoomFlag = false;
            CreateBtn.transform.localPosition = CreateRoomBtnPostion;
            privateToggle.transform.localPosition = privateToggleBtnPostion;
            AutoJoinBtn.gameObject.SetActive(true);
            JoinBtn.gameObject.SetActive(false);
            GlobalSearchBtn.gameObject.SetActive(false);

            bHallState = false;

            refreshRoomBtn.transform.localPosition = new Vector3(refreshRoomBtnX, refreshRoomBtn.transform.localPosition.y, refreshRoomBtn.transform.localPosition.z);
            JoinBtn.interactable = true;
            JoinBtn.GetComponent<Image>().material = null;
            changeTitleImg();
            createBaseModelRender();
        }        
        
        /// <summary>
        /// Disconnects from the room server, opens the loading overlay with 10 and moves the lobby
        /// to Idle after 0.1 seconds.
        /// </summary>
        void onExitButtonClick() {
            Scene.playBtnSound(Sound.BtnSounds.Back);
            LobbyManager.Instance.RoomServer.Disconnect();
            CommonManager.Instance.openLoading(10);

            Scene.GotoUISync(LobbyState.Idle, 0.1f, false);
        }

		/// <summary>
		/// Builds the rich-text status for a row. The room's prepare status is checked first, then
		/// gameStatus none, start and ending, each with its own color tag around a localized word.
		/// Any other state returns the plain literal with no color tag.
		/// </summary>
		string getStauteText(ClientRoom chInfo){
			StringBuilder statusShow = new StringBuilder();
			statusShow.Append ("<color=#");
			if (chInfo.status == ERoomStatus.StatusPrepare) {
				statusShow.Append ("06DC3BFF>");
				statusShow.Append (getStr (1595));
			} else if (chInfo.gameStatus == FightManager.GAME_NONE) {
				statusShow.Append ("06DC3BFF>");
				statusShow.Append (getStr (1596));
			} else if (chInfo.gameStatus == FightManager.GAME_START) {
				statusShow.Append ("C00000FF>");
				statusShow.Append (getStr (1597));
			} else if (chInfo.gameStatus == FightManager.GAME_ENDING) {
				statusShow.Append ("F39900FF>");
				statusShow.Append (getStr (1598));
			} else {
				return "异常状态";
			}
			statusShow.Append ("</color>");
			return statusShow.ToString ();
		}

		/// <summary>
		/// Rebuilds the room list from para. Rooms are filtered by currSelectType only when
		/// searchWithType is true and searchById is false; otherwise para is shown as is. Clearing
		/// the rows also clears the highlighted room id, and nothing happens outside the room list
		/// view.
		/// </summary>
		public void refreshRollRect(ArrayList para, bool searchWithType = false,  bool searchById = false){
            if (!bHallState) return;

            clearRolesItems();
			ArrayList roomList;
			if (!searchById) {
				if (searchWithType) roomList = GetSelectModelList (para);
				else roomList = para;
			} else
				roomList = para;
			
            showList.Clear();

            for (int i = 0; i < roomList.Count; i++) {
				ClientRoom room = roomList[i] as ClientRoom;
                showList.Add(room);
            }
            showWeaponList(showList);
			CommonManager.Instance.closeLoading ();
        }
        private RectTransform panelgridRectTransform;

        /// <summary>
        /// Finds the first visible row from the grid's anchored y and redraws up to SHIFT rows from
        /// there. For example, y 219 gives start 219 / 73 = 3 and end 9, clamped to count - 1 when
        /// fewer rooms exist. The position comes from the grid itself, not from pos.
        /// </summary>
        public void DynamicItem(Vector2 pos) {

			int count = showList.Count;
			float offset = 442;
			float height = itemHeight * count;
            int start = (int)panelgridRectTransform.anchoredPosition3D.y / -itemHeight;
            if (start < 0) start = 0;
            int end = start + SHIFT - 1;
            if (end >= count) end = count - 1;

            drawItems(start, end, showList);
        }

        /// <summary>
        /// Destroys the row pool and resizes the grid to count * 73 units tall, scrolled to the
        /// top. Every slot in dynamicItemID is set to -1 so the next draw repositions each row.
        /// Then the first min(count, 7) rows are drawn: 3 rooms draw indices 0 to 2, and none calls
        /// drawItems(0, -1), which only builds and hides the pool.
        /// </summary>
        void showWeaponList(List<ClientRoom> _roomList) {
            foreach (GameObject go in rolesItems) {
                Destroy(go);
            }
            rolesItems.Clear();

            panelgrid.GetComponent<RectTransform>().sizeDelta = new Vector2(1200, _roomList.Count * -itemHeight);
            panelgrid.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;

            int count = _roomList.Count;

            dynamicItemID = new int[SHIFT];
            for (int j = 0; j < SHIFT; j++) dynamicItemID[j] = -1;
            drawItems(0, count - 1 < SHIFT - 1 ? count - 1 : SHIFT - 1, _roomList);
        }

        int[] dynamicItemID;

        /// <summary>
        /// Ignores ranges wider than SHIFT. The pool is first topped up to SHIFT clones, and when
        /// fewer than SHIFT rooms are shown the unused slots are hidden. Each index i uses slot i %
        /// SHIFT: if that slot already holds i, only its content is refreshed; otherwise the row is
        /// moved to y = -73 * i and filled.
        /// </summary>
        void drawItems(int start, int end, List<ClientRoom> _roomList) {
            if (end - start > SHIFT) return;
            GameObject go;
            while (rolesItems.Count < SHIFT) {
                roleItem.SetActive(true);
                go = Instantiate(roleItem);
                rolesItems.Add(go);
                go.transform.SetParent(panelgrid.transform);
                go.transform.localScale = Vector3.one;
                roleItem.SetActive(false);
            }

            // Which rows are visible follows showList's count, not the count of _roomList.
            if (showList.Count < SHIFT) {
                for (int i = 0; i < showList.Count; i++)
                    if (!rolesItems[i].activeSelf) rolesItems[i].SetActive(true);
                for (int i = showList.Count; i < SHIFT; i++)
                    if (rolesItems[i].activeSelf) rolesItems[i].SetActive(false);
            }

            for (int i = start; i <= end; ++i) {
                int j = i % SHIFT;
                // The slot already holds this index, so the text, the click handler and the
                // highlight are refreshed in place and status changes appear without moving the
                // row.
                if (dynamicItemID[j] == i) {
                    ClientRoom chInfo = _roomList[i];
                    go = rolesItems[j];

                    go.transform.Find("idText").GetComponent<Text>().text = chInfo.RoomIdwithChannel();
                    go.transform.Find("nameText").GetComponent<Text>().text = getRoomName(chInfo.roomName);
                    go.transform.Find("TypeText").GetComponent<Text>().text = LobbyManager.Instance.refreshSubGameMode(chInfo.raceType, chInfo.subRaceType);
                    go.transform.Find("SceneText").GetComponent<Text>().text = LobbyManager.Instance.getMapName(chInfo.sceneId);
                    go.transform.Find("statusText").GetComponent<Text>().text = getStauteText(chInfo);

                    Text accessNumberText = go.transform.Find("NumberText").GetComponent<Text>();

                    accessNumberText.text = chInfo.battleNumber.ToString() + "/" + chInfo.gameLimitNumber.ToString();
                    go.transform.FindChild("isObserver").gameObject.SetActive(chInfo.observerFlag);
                    go.transform.FindChild("hasPassword").gameObject.SetActive(chInfo.isEncrypt);
                    go.name = chInfo.roomId.ToString();
                    long tempid = chInfo.roomId;

                    // Handlers are replaced on every draw because a pooled row shows different
                    // rooms over time. tempid and chInfo are captured for the room this row now
                    // shows.
                    go.transform.GetComponent<Button>().onClick.RemoveAllListeners();
                    go.transform.GetComponent<Button>().onClick.AddListener(() => {
                        JoinBtn.interactable = true;
                        JoinBtn.GetComponent<Image>().material = null;
                        selectRoleItem(tempid);
                        Scene.seleceRoomId = chInfo.roomId;
                    });


                    // Rows are named after their roomId, so the highlight follows the selected
                    // room as slots are reused.
                    if (go.name == touchItemID.ToString()) go.transform.Find("selectRoombg").gameObject.SetActive(true);
                    else go.transform.Find("selectRoombg").gameObject.SetActive(false);

                } else {
                    ClientRoom chInfo = _roomList[i];

                    // The slot is being given to index i: the index is recorded and the row is
                    // placed at x 600, y itemHeight * i, so index 4 goes to y -292. Then the row
                    // is filled and its highlight is cleared.
                    dynamicItemID[j] = i;
                    roleItem.SetActive(true);

                    go = rolesItems[j];
                    if (!go.activeSelf) go.SetActive(true);
                    go.transform.SetParent(panelgrid.transform);

                    go.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(600, itemHeight * i, 0);
                    go.transform.localScale = Vector3.one;
                    go.transform.Find("idText").GetComponent<Text>().text = chInfo.RoomIdwithChannel();
                    go.transform.Find("nameText").GetComponent<Text>().text = getRoomName(chInfo.roomName);
                    go.transform.Find("TypeText").GetComponent<Text>().text = LobbyManager.Instance.refreshSubGameMode(chInfo.raceType, chInfo.subRaceType);
                    go.transform.Find("SceneText").GetComponent<Text>().text = LobbyManager.Instance.getMapName(chInfo.sceneId);
                    go.transform.Find("statusText").GetComponent<Text>().text = getStauteText(chInfo);

                    Text accessNumberText = go.transform.Find("NumberText").GetComponent<Text>();
                    accessNumberText.text = chInfo.battleNumber.ToString() + "/"
                        + chInfo.gameLimitNumber.ToString();
                    go.transform.FindChild("isObserver").gameObject.SetActive(chInfo.observerFlag);
                    go.transform.FindChild("hasPassword").gameObject.SetActive(chInfo.isEncrypt);
                    go.name = chInfo.roomId.ToString();
                    long tempid = chInfo.roomId;

                    go.transform.GetComponent<Button>().onClick.RemoveAllListeners();
                    go.transform.GetComponent<Button>().onClick.AddListener(() => {
                        JoinBtn.interactable = true;
                        JoinBtn.GetComponent<Image>().material = null;

                        selectRoleItem(tempid);
                        Scene.seleceRoomId = chInfo.roomId;
                    });
                    go.transform.Find("selectRoombg").gameObject.SetActive(false);
                    roleItem.SetActive(false);

                }
            }
        }

        /// <summary>
        /// Swaps the two default room-name literals for localized strings. Any other name is shown
        /// as entered.
        /// </summary>
        string getRoomName(string roomName){
			string subTitle = "";
			switch (roomName) {
			case "普通房间":
				subTitle = getStr (2670);
				break;
			case "自动开火房间":
			    subTitle = getStr(719);
				break;
			default:
				subTitle = roomName;
				break;
			}
			return subTitle;
		}

        /// <summary>
        /// Fills the top-level mode column from the list for mode 1, skipping modes that aren't
        /// open. Unless a task mode is pending, the first open mode is selected, which cascades
        /// into child modes, the explanation and maps. The autofire badge is hidden on every other
        /// mode. A pending TaskGotoModelType is applied after the list is built and then reset to
        /// 0, so it applies only once.
        /// </summary>
        void createBaseModelRender() {
            clearBaseItems();

            ArrayList GameModeList = LobbyManager.Instance.getSubModeDpByGameMode(1);
            int counter = 0;
            Dictionary<Image, string> ImageAndSprites = new Dictionary<Image, string>();
            Dictionary<Image, string> ImageAndSprites2 = new Dictionary<Image, string>();
            foreach (GameModeRuleVO gm in GameModeList) {

                if (!gm.IsOpen) {
                    continue;
                }

                GameObject go = Instantiate(baseRoleItem);
                baseItems.Add(go);
                go.transform.SetParent(baseGrid.transform);
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                go.name = "baseItem" + counter;
                int tempid = counter;
                int modeId = gm.id;
                // Child 1 is the selected look. It starts hidden, and selectBaseItem swaps it with
                // child 0.
                go.transform.GetChild(1).gameObject.SetActive(false);

                go.transform.FindChild("noSelectBaseItem/BaseName").GetComponent<Text>().text = gm.nameCode;
                go.transform.FindChild("selectBaseItem/BaseName").GetComponent<Text>().text = gm.nameCode;
                StartCoroutine(LoadSprites("Scenes/scene_lobby_hall", ImageAndSprites));

                if (gm.IsOpen) {
                    if (counter == 0 && LobbyManager.Instance.TaskGotoModelType == 0) {
                        Scene.seleceBaseModeId = modeId;
                        selectBaseItem(tempid);
                    }
                }

                if (modeId != allRaceType.race_type_autofire) {
                    go.transform.FindChild("selectBaseItem/autoFire").gameObject.SetActive(false);
                    go.transform.FindChild("noSelectBaseItem/autoFire").gameObject.SetActive(false);
                }

                go.SetActive(true);

                counter++;
            }
            addlisteners(GameModeList);

            // The grid height is 98 units per entry in the returned list, so 5 modes give 490. Its
            // position is then reset so the list starts at the top.
            baseGrid.GetComponent<RectTransform>().sizeDelta = new Vector2(303, GameModeList.Count * 98);
            Debug.Log("baseGrid. len : " + GameModeList.Count);
            baseRoleItem.SetActive(false);

            baseGrid.transform.localPosition = new Vector3(0, 1.0f, 0);

            if (LobbyManager.Instance.TaskGotoModelType > 0) {
                taskGotoRoom(LobbyManager.Instance.TaskGotoModelType);
                LobbyManager.Instance.TaskGotoModelType = 0;
            }
        }

        /// <summary>
        /// Binds each base item's click to store the mode id found at the same index in the list
        /// and then select that item.
        /// </summary>
        void addlisteners(ArrayList baseModelListArray) {
            for (int index = 0; index < baseItems.Count; index++) {
                GameObject go = baseItems[index];
                int tempid = index;
                int modeId = (baseModelListArray[index] as GameModeRuleVO).id;
                go.transform.GetComponent<Button>().onClick.AddListener(() => {
                    Scene.seleceBaseModeId = modeId;
                    selectBaseItem(tempid);
                });
            }
            
        }

        /// <summary>
        /// Shows the explanation for the selected child mode. Under the bomb parent, and under
        /// survival except for the single and multi survival modes, the parent mode's text and icon
        /// are shown instead. gmovid records which mode's icon to show, and the autofire base mode
        /// adds an extra localized string in front of the description.
        /// </summary>
        void refreshExplanRender() {
            GameModeRuleVO gmv = LobbyManager.Instance.gameModelProxy[Scene.seleceChildModeId] as GameModeRuleVO;
            if (gmv.parentId == allRaceType.race_type_bomb || gmv.parentId == allRaceType.race_type_survival) {
                if (gmv.parentId == allRaceType.race_type_survival) {
                    if (gmv.id != allRaceType.race_type_single_survival && gmv.id != allRaceType.race_type_multi_survival) gmv = LobbyManager.Instance.gameModelProxy[gmv.parentId] as GameModeRuleVO;
                }
                else gmv = LobbyManager.Instance.gameModelProxy[gmv.parentId] as GameModeRuleVO;
            }
            EXmodelName.text = gmv.nameCode;
            ExText.text = gmv.modelExplanCode;
            gmovid = gmv.id;
            refreshExplanSprite();

            if (Scene.seleceBaseModeId == allRaceType.race_type_autofire)
                EXmodeltext.text = getStr(3522) + gmv.descriptionCode;
            else
                EXmodeltext.text = gmv.descriptionCode;
        }

        /// <summary>
        /// Sets the explanation icon to explanIcon_&lt;gmovid&gt; from the room icon bundle. It
        /// returns early when no mode is set yet or the bundle isn't loaded. LoadSprites calls it
        /// again after loading a bundle, so the icon appears once the bundle is ready.
        /// </summary>
        void refreshExplanSprite() {
            if (gmovid == 0) return;
            AssetBundle ab = AssetManager.GetBundle("Scenes/scene_lobby_room_icon");
            if (ab == null) {
                Debug.Log("资源没找到");
                return;
            } else
                ExModelIcon.sprite = AssetManager.GetSprite("Scenes/scene_lobby_room_icon", "explanIcon_" + gmovid);
        }

        /// <summary>
        /// Rebuilds the child mode grid for the selected base mode, first resetting the selected
        /// child and clearing the maps. If the base has no children, maps are listed for the base
        /// mode itself. Otherwise the first open child is selected unless a task mode is pending,
        /// which in turn refreshes the explanation and maps.
        /// </summary>
        void refreshChildModelRender() {
            Scene.seleceChildModeId = 0;
            clearChildItems();
            clearMapItems();
            ArrayList childArr = LobbyManager.Instance.getSubModeDpByGameMode(Scene.seleceBaseModeId);

            if (childArr.Count == 0) {
                refeshMapRender();
                return;
            }
            int counter = 0;
            childRoleItem.SetActive(true);
            Dictionary<Image, string> ImageAndSprites = new Dictionary<Image, string>();
            foreach (GameModeRuleVO gm in childArr) {
                if (!gm.IsOpen) {
                    continue;
                }

                GameObject go = Instantiate(childRoleItem);
                childItems.Add(go);
                go.transform.SetParent(childGrid.transform);
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
                go.name = "childItem" + counter;
                int tempid = counter;
                int modeId = gm.id;
                int childModeId = modeId;
                // Under base mode 4 the icon name uses a shifted id: 41 to 44 gain 11, so 42 uses
                // modelIcon_53d, and other ids gain 12, so 45 uses modelIcon_57d. The mode id
                // stored on click is unchanged.
                if (Scene.seleceBaseModeId == 4) {
                    if(childModeId >= 41 && childModeId <= 44) {
                        childModeId += 11;
                    } else {
                        childModeId += 12;
                    }
                }

                ImageAndSprites.Add(go.transform.FindChild("childNoselect/childIcon").GetComponent<Image>(), "modelIcon_" + childModeId.ToString() + "d");
                go.transform.FindChild("childNoselect/ChildName").GetComponent<Text>().text = gm.nameCode;

                ImageAndSprites.Add(go.transform.FindChild("childSelect/childIcon").GetComponent<Image>(), "modelIcon_" + childModeId.ToString() + "d");
                go.transform.FindChild("childSelect/ChildName").GetComponent<Text>().text = gm.nameCode;
                // Child 3 is the selection highlight, which selectChildItem toggles.
                go.transform.GetChild(3).gameObject.SetActive(false);

                if (gm.IsOpen) {
                    go.transform.GetComponent<Button>().onClick.AddListener(() => {
                        Scene.seleceChildModeId = modeId;
                        selectChildItem(tempid);
                    });

                    if (counter == 0 && LobbyManager.Instance.TaskGotoModelType == 0) {
                        Scene.seleceChildModeId = modeId;
                        selectChildItem(tempid);
                    }
                }

                counter++;
            }

            // Items sit two per row, and the height is 6 plus 120 per row, so 5 children give 6 +
            // 3 * 120 = 366.
            childGrid.GetComponent<RectTransform>().sizeDelta = new Vector2(409, 6 + (int) Math.Ceiling(childItems.Count / 2.0) * 120);
            childGrid.transform.localPosition = new Vector3(0, 00, 0);
            childRoleItem.SetActive(false);

            StartCoroutine(LoadSprites("Scenes/scene_lobby_room_icon", ImageAndSprites));
        }

        /// <summary>
        /// Lists the maps for the selected child mode, or for the base mode when no child is
        /// selected. mapList is keyed by position strings "1", "2" and so on, with map id strings
        /// as values, where "0" or a missing entry marks an empty slot. The first map found becomes
        /// Scene.defultMapId.
        /// </summary>
        void refeshMapRender() {

            clearMapItems();
            int modeid = Scene.seleceChildModeId>0? Scene.seleceChildModeId : Scene.seleceBaseModeId;
            Hashtable mapSort = LobbyManager.Instance.mapSortProxy[modeid] as Hashtable;
            Hashtable mapList = mapSort["mapList"] as Hashtable;
            if (mapList.Count == 0) {
                return;
            }
            int counter0 = 0;

            int maxlength = (int)Math.Ceiling(mapList.Count / 2.0);
            Dictionary<Image, string> ImageAndSprites = new Dictionary<Image, string>();

            mapRoleItem.SetActive(true);

            Scene.defultMapId = 0;
            int counter1 = 0;
            int mapCount = 0;
            // Counts the non-empty slots so the loop below creates one item for each real map.
            foreach (object mapValue in mapList.Values) {
                string mapValueStr = mapValue as string;
                if (mapValueStr != null && mapValueStr != "0") mapCount++;
            }
            for (int i = 0; i < mapCount; ++i) {
                GameObject go = Instantiate(mapRoleItem);
                go.transform.SetParent(mapGrid.transform);
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
                go.name = "mapItems" + i;
                mapItems.Add(go);
                string mapAddname = "0";
                // counter1 adds up the empty slots skipped so far, so each item reads the next
                // non-empty key. For {"1":"5","2":"0","3":"12"} two items are made: item 0 reads
                // key 1, and item 1 finds key 2 empty and reads key 3.
                mapAddname = mapList[(i + 1 + counter1).ToString()] as string;
                while (mapAddname == "0" || mapAddname == null) {
                    counter1++;
					mapAddname = mapList[(i + 1 + counter1).ToString()] as string;
                }
                int MId = Convert.ToInt16(mapAddname);
                int tempid = counter0;

                if (Scene.defultMapId == 0) Scene.defultMapId = MId;

                // These ids are shown with another id's name and icon. MId, which is used on click
                // and for the default map, keeps the listed id.
                if (mapAddname == "50") {
                    mapAddname = "9";
                }
                if (mapAddname == "43") {
                    mapAddname = "42";
                }
                if (mapAddname == "48") {
                    mapAddname = "17";
                }
                if (mapAddname == "44") {
                    mapAddname = "7";
                }

                go.transform.Find("mapName").GetComponent<Text>().text = LobbyManager.Instance.getMapName(Convert.ToInt16(mapAddname));
                go.transform.Find("Image 1").GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_roommap", "mapIcon_" + mapAddname + "d");
                go.transform.Find("Image 1").GetComponent<Image>().SetNativeSize();
                go.transform.Find("Image 2").gameObject.SetActive(false);

                go.transform.GetComponent<Button>().onClick.AddListener(() => {
                    Scene.selectMapId = MId;
                    selectMapItem(tempid);
                });

                counter0++;
            }
            // Maps sit two per row at 127 units each plus 6, so 5 maps give 6 + 3 * 127 = 387.
            mapGrid.GetComponent<RectTransform>().sizeDelta = new Vector2(385, 6 + (int)Math.Ceiling(mapItems.Count / 2.0) * 127);

            mapRoleItem.SetActive(false);
        }

		/// <summary>
		/// Loads the named bundle first if it isn't loaded and waits for it. It then gives each
		/// image its sprite by asset name and sizes it natively. Finally it refreshes the
		/// explanation icon, whose bundle may only now be loaded.
		/// </summary>
		IEnumerator LoadSprites(string bundleName, Dictionary<Image, string> ImageAndSprites){

            AssetBundle bundle = AssetManager.GetBundle (bundleName);
            if( bundle == null) {
                Debug.Log("StartCoroutine(LoadSprites**, ModelNames)); " + bundleName );
                yield return StartCoroutine(AssetManager.LoadBundle(bundleName, ThreadPriority.High, null));
                bundle = AssetManager.GetBundle (bundleName);
            }
			foreach (KeyValuePair<Image, string> item in ImageAndSprites) {

				item.Key.sprite = bundle.LoadAsset<Sprite>(item.Value);
				item.Key.SetNativeSize ();
            }

            refreshExplanSprite();

        }

        /// <summary>
        /// Toggles a single map selection. Clicking the selected map removes it, leaving
        /// mapTouchItemList empty so auto-join sends map 0. Clicking another map unhighlights the
        /// previous item, makes the list hold only this map, and highlights the new item through
        /// child 2 with its name turned white.
        /// </summary>
        public void selectMapItem(int id) {
            Scene.playBtnSound(Sound.BtnSounds.Map);
            if (Scene.mapTouchItemList.Contains(Scene.selectMapId)) {
                Scene.mapTouchItemList.Remove(Scene.selectMapId);
                mapTouchItemID = id;
                if (mapItems[mapTouchItemID].transform.GetChild(2).gameObject.activeSelf) {
                    mapItems[mapTouchItemID].transform.GetChild(2).gameObject.SetActive(false);
                    mapItems[mapTouchItemID].transform.Find("mapName").GetComponent<Text>().color = mapNameColor;
                }
            } else {
                if (mapItems[mapTouchItemID].transform.GetChild(2).gameObject.activeSelf) {
                    mapItems[mapTouchItemID].transform.GetChild(2).gameObject.SetActive(false);
                    mapItems[mapTouchItemID].transform.Find("mapName").GetComponent<Text>().color = mapNameColor;
                }
                Scene.mapTouchItemList.Clear();
                Scene.mapTouchItemList.Add(Scene.selectMapId);
                mapTouchItemID = id;
                if (!mapItems[mapTouchItemID].transform.GetChild(2).gameObject.activeSelf) {
                    mapItems[mapTouchItemID].transform.GetChild(2).gameObject.SetActive(true);
                    mapItems[mapTouchItemID].transform.Find("mapName").GetComponent<Text>().color = Color.white;
                }
                // 偷偷强制刷新...gui.scrollrect会自动关闭。
                mapItems[mapTouchItemID].transform.GetChild(2).gameObject.SetActive(false);
                mapItems[mapTouchItemID].transform.GetChild(2).gameObject.SetActive(true);

                // Image 2 is shown on the newly selected map.
                mapItems[mapTouchItemID].transform.Find("Image 2").gameObject.SetActive(true);
            }

            if (fastSelect) {
                fastSelect = false;
            }
        }

        /// <summary>
        /// Moves the highlight (child 3) from the previous child item to this one, then refreshes
        /// the explanation and the map list for Scene.seleceChildModeId, which callers set before
        /// calling this.
        /// </summary>
        public void selectChildItem(int id) {
            Scene.playBtnSound(Sound.BtnSounds.MainClick);
            childItems[childTouchItemID].transform.GetChild(3).gameObject.SetActive(false);
            childTouchItemID = id;
            childItems[childTouchItemID].transform.GetChild(3).gameObject.SetActive(true);
            refreshExplanRender();
            refeshMapRender();
        }

        /// <summary>
        /// Switches the previous base item back to its plain look (child 0) and gives this one the
        /// selected look (child 1). It then rebuilds the child modes for Scene.seleceBaseModeId.
        /// </summary>
        public void selectBaseItem(int id) {
            Scene.playBtnSound(Sound.BtnSounds.MainClick);
            baseItems[baseTouchItemID].transform.GetChild(0).gameObject.SetActive(true);
            baseItems[baseTouchItemID].transform.GetChild(1).gameObject.SetActive(false);
            baseTouchItemID = id;
            baseItems[baseTouchItemID].transform.GetChild(1).gameObject.SetActive(true);
            baseItems[baseTouchItemID].transform.GetChild(0).gameObject.SetActive(false);
            refreshChildModelRender();
        }
        /// <summary>
        /// Moves the row highlight from the previously selected room to room id. Rows are found by
        /// name, so a room outside the seven pooled rows is only recorded in touchItemID, and
        /// drawItems highlights it when it scrolls into view.
        /// </summary>
        public void selectRoleItem(long id) {
            Scene.playBtnSound(Sound.BtnSounds.MainClick);
            foreach (GameObject go in rolesItems) {
                if (go.name == touchItemID.ToString()) {
                    go.transform.Find("selectRoombg").gameObject.SetActive(false);
                    break;
                }
            }
            touchItemID = id;
            foreach (GameObject go in rolesItems) {
                if (go.name == touchItemID.ToString()) {
                    go.transform.Find("selectRoombg").gameObject.SetActive(true);
                    break;
                }
            }


        }

        /// <summary>
        /// Also empties the selected map list, so a new map list starts with no map chosen.
        /// </summary>
        void clearMapItems() {
            foreach (GameObject go in mapItems) {
                Destroy(go);
            }
            mapItems.Clear();
            Scene.mapTouchItemList.Clear();
            mapTouchItemID = 0;
        }

        void clearChildItems() {
            foreach (GameObject go in childItems) {
                Destroy(go);
            }
            childItems.Clear();
            childTouchItemID = 0;
        }

        /// <summary>
        /// Destroys the pooled room rows and clears the selected room. drawItems builds a new pool
        /// on the next draw.
        /// </summary>
        public void clearRolesItems() {
            foreach (GameObject go in rolesItems) {
                Destroy(go);
            }
            rolesItems.Clear();

            touchItemID = 0;
        }

        public void clearBaseItems() {
            foreach (GameObject go in baseItems) {
                Destroy(go);
            }
            baseItems.Clear();
            baseTouchItemID = 0;
        }

        /// <summary>
        /// Destroys the cloned dropdown items. The template MapModleItem itself is kept.
        /// </summary>
        public void clearFreeModelItems() {
            foreach (GameObject go in mapModleItems) {
                Destroy(go);
            }
            mapModleItems.Clear();
        }

        /// <summary>
        /// Runs as a coroutine. It requests channels if none are known and shows the mode picker,
        /// which builds the mode lists. One frame later it enables the scroll rects, the character
        /// camera and the top bar animation.
        /// </summary>
        public IEnumerator Start() {
            if (LobbyManager.Instance.LobbyChannelList.Count == 0) {
                Scene.getChannelList();
            }
            CommonManager.Instance.closeLoading();
            onBackRoomClick();
            yield return null;

            enabledScrollRect();

            Scene.OpenCharCamare();

            Scene.PlayTopUIOpenAni();
        }

        void enabledScrollRect() {
            baseList.GetComponent<ScrollRect>().enabled = true;
            selectChildMode.GetComponent<ScrollRect>().enabled = true;
            rolesList.GetComponent<ScrollRect>().enabled = true;
        }

        /// <summary>
        /// Preselects the mode for TaskModelType. Either way, the base becomes its parent and the
        /// child becomes the task mode itself. The base is found by its position in the mode-1 list
        /// and selected, which rebuilds the children and resets seleceChildModeId to 0, so the
        /// child id is set again before the child list is searched.
        /// </summary>
        public void taskGotoRoom(int TaskModelType) {

            GameModeRuleVO gmChild = LobbyManager.Instance.gameModelProxy[TaskModelType] as GameModeRuleVO;
            GameModeRuleVO gm = LobbyManager.Instance.gameModelProxy[gmChild.parentId] as GameModeRuleVO;

            int BaseModel = 0;
            int ChildModel = 0;
            int EndModeId = 0;
            if (gm.Virtual) {
                BaseModel = TaskModelType;
                ChildModel = 0;
                Scene.seleceChildModeId = BaseModel;
                EndModeId = BaseModel;
                Scene.seleceBaseModeId = gmChild.parentId;
            } else {
                BaseModel = gmChild.parentId;
                ChildModel = TaskModelType;
                Scene.seleceBaseModeId = BaseModel;
                Scene.seleceChildModeId = ChildModel;
                EndModeId = ChildModel;
            }

            ArrayList BMList = LobbyManager.Instance.getSubModeDpByGameMode(1);

            int iiii = 0;
            foreach (GameModeRuleVO gmx in BMList) {
                if (gmx.id == Scene.seleceBaseModeId) {
                    selectBaseItem(iiii);
                    break;
                }
                iiii++;
            }

            iiii = 0;
            // Child auto-selection in refreshChildModelRender is skipped meanwhile, because
            // TaskGotoModelType is still non-zero while createBaseModelRender calls this method.
            Scene.seleceChildModeId = EndModeId;
            ArrayList CMList = LobbyManager.Instance.getSubModeDpByGameMode(Scene.seleceBaseModeId);
            foreach (GameModeRuleVO gmx in CMList) {
                if (gmx.id == Scene.seleceChildModeId) {
                    selectChildItem(iiii);
                    break;
                }
                iiii++;
            }
        }

        /// <summary>
        /// Each frame updates the scroll arrows of all four lists and the timed room list redraw.
        /// </summary>
        public void Update() {
            drawArrowBtnBase();
            drawArrowBtnChild();
            drawArrowBtnMap();
            drawArrowFree();
            UpdateRoomList();
        }

        /// <summary>
        /// While the room list is visible, redraws the visible rows every 1.5 seconds so data from
        /// status refreshes shows up.
        /// </summary>
        void UpdateRoomList() {
            if (selectFree.activeSelf) {
                if (showList == null)
                    return;
                updateDelayTime += Time.deltaTime;
                if (updateDelayTime > 1.5f) {
                    Debug.LogWarning(" DDDDDDDDDDDDDDD new");
                    updateDelayTime = 0;
                    DynamicItem(Vector2.zero);
                }
            }
        }

        public void FixedUpdate() {
            int counter = 0;
            counter++;
            if (counter > 100) {
                counter = 0;
            }
        }

        /// <summary>
        /// Shows the up arrow once the grid is scrolled more than 50 units, and hides the down
        /// arrow when the grid is within 50 units of the bottom. For example, a grid 490 tall in a
        /// 300-unit view hides the down arrow once y passes 140.
        /// </summary>
        void drawArrowBtnBase() {
            if (!selectModel.active) return;
            float h0 = baseGrid.GetComponent<RectTransform>().sizeDelta.y;
            float h1 = baseList.GetComponent<RectTransform>().sizeDelta.y;
            float py = baseGrid.transform.localPosition.y;
            if (py > 50f)
                BaseupArrow1.gameObject.SetActive(true);
            else
                BaseupArrow1.gameObject.SetActive(false);

            if (py > h0 - h1 - 50f)
                BasedownArrow1.gameObject.SetActive(false);
            else {
                BasedownArrow1.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Works like the base arrows, with thresholds of 1 unit at the top and 20 units at the
        /// bottom.
        /// </summary>
        void drawArrowBtnChild() {
            if (!selectModel.active) return;
            float h0 = childGrid.GetComponent<RectTransform>().sizeDelta.y;
            float h1 = childList.GetComponent<RectTransform>().sizeDelta.y;
            float py = childGrid.transform.localPosition.y;
            if (py > 1f)
                ChildupArrow1.gameObject.SetActive(true);
            else
                ChildupArrow1.gameObject.SetActive(false);

            if (py > h0 - h1 - 20f)
                ChilddownArrow1.gameObject.SetActive(false);
            else {
                ChilddownArrow1.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Works like the other arrow methods for the room list, with 68-unit thresholds, and only
        /// while that view is visible.
        /// </summary>
        void drawArrowFree() {
            if (!selectFree.activeSelf) return;
            float h0 = panelgrid.GetComponent<RectTransform>().sizeDelta.y;
            float h1 = rolesList.GetComponent<RectTransform>().sizeDelta.y;
            float py = panelgrid.transform.localPosition.y;
            if (py > 68f)
                FreeupArrow.gameObject.SetActive(true);
            else
                FreeupArrow.gameObject.SetActive(false);

            if (py > h0 - h1 - 68f)
                FreedownArrow.gameObject.SetActive(false);
            else {
                FreedownArrow.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Works like the base arrows for the map list, with 50-unit thresholds.
        /// </summary>
        void drawArrowBtnMap() {
            if (!selectModel.active) return;
            float h0 = mapGrid.GetComponent<RectTransform>().sizeDelta.y;
            float h1 = mapList.GetComponent<RectTransform>().sizeDelta.y;
            float py = mapGrid.transform.localPosition.y;
            if (py > 50f)
                MapupArrow1.gameObject.SetActive(true);
            else
                MapupArrow1.gameObject.SetActive(false);

            if (py > h0 - h1 - 50f)
                MapdownArrow1.gameObject.SetActive(false);
            else {
                MapdownArrow1.gameObject.SetActive(true);
            }
        }

        void drawUIFade() {
            if ((LobbyTimeManager.Instance.getServerTime() - BeginShowTime).TotalSeconds > 0.2) {
                if (Atime < 0.97f) {
                    Atime = iTween.FloatUpdate(Atime, 2, 0.5f);
                    fastGrid.GetComponent<CanvasGroup>().alpha = Atime;
                }
                if (Btime < 0.97f) {
                    Btime = iTween.FloatUpdate(Btime, 2, 0.5f);
                    baseGrid.GetComponent<CanvasGroup>().alpha = Btime;
                }
            }
        }

        private void goToWeaponUI() {
            RoomWeaponCheck.SetActive(false);
            Scene.closePopUpUI(true);
            LobbyManager.Instance.RoomServer.Disconnect();
            LobbyManager.Instance.State = LobbyState.Equip;
            Scene.setGotoScene(false);
        }
        public bool checkBagWeapon(int BaseModel, int SubModel) {
            return true;
        }

        /// <summary>
        /// Returns true if any bag's master weapon has the given shop subType (when subtype &gt;
        /// 0), or, for WeaponType 2 or 3, if any bag has a secondary or close weapon. It returns
        /// false when no bag qualifies or there are no bags.
        /// </summary>
        public bool FindWeaponType(int WeaponType, int subtype) {
            UserInfo userInfo = LobbyManager.Instance.userInfo;
            Dictionary<int, TplShopWeaponItem> shopWeapon = TplManager.Instance.getShopWeapon();
            foreach (BagBean bag in userInfo.bagBeanVec) {

                if (subtype > 0) {
                    long weaponid = bag.masterWeapon;
                    if (weaponid > 0) {
                        StorageBean stor = userInfo.storageMap[weaponid.ToString()] as StorageBean;
                        if (shopWeapon[stor.tid].subType == subtype) {
                            return true;
                        }
                    }
                }

                if (WeaponType == 2) {
                    if (bag.secondaryWeapon > 0)
                        return true;
                }

                if (WeaponType == 3) {
                    if (bag.closedWeapon > 0)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The search text is a three-digit channel followed by the display id, so "0125678" sends
        /// channel 12 and id 5678. Text shorter than four characters does nothing.
        /// </summary>
        private void SearchRoomById() {
            Scene.playBtnSound(Sound.BtnSounds.MainClick);
            if (SearchId.text.Length < 4) return;
            Debug.Log("SearchRoomById  " + SearchId.text);
            int channel = System.Convert.ToInt32(SearchId.text.Substring(0, 3));
            int displayid = System.Convert.ToInt32(SearchId.text.Substring(3));
            ArrayList arg = new ArrayList();
            arg.Add(channel);
            arg.Add(displayid);
            LobbyManager.Instance.callRemote("SearchRoomByDisplayId", arg);
        }

        /// <summary>
        /// Each sort handler flips its direction, sorts roomInfoList in place, redraws it without a
        /// mode filter and recolors the arrows.
        /// </summary>
        private void MapSortHandler() {
            Scene.playBtnSound(Sound.BtnSounds.MainClick);
            defalutMapsortUp = !defalutMapsortUp;
            SortRoomByMapId SortRoomByMapIdCtrl = new SortRoomByMapId(defalutMapsortUp);
            roomInfoList.Sort(SortRoomByMapIdCtrl);
            CommonManager.Instance.openLoading(5);
            refreshRollRect(roomInfoList);
            changeSortArrowHighColor(MapSortBtn, defalutMapsortUp);
        }

        /// <summary>
        /// Child 0 is the up arrow and child 1 the down arrow. The active direction is white and
        /// the other is dimmed.
        /// </summary>
        void changeSortArrowHighColor(Button arrow, bool bUp) {
            if (arrow != null) {
                arrow.transform.GetChild(0).GetComponent<Image>().color = bUp ? Color.white : btnHalfColor;
                arrow.transform.GetChild(1).GetComponent<Image>().color = bUp ? btnHalfColor : Color.white;
            }
        }

        /// <summary>
        /// Orders rooms by the difference of their sceneId, ascending when bSortUP is true.
        /// </summary>
        class SortRoomByMapId : IComparer {
            bool bSortUP = true;

            public SortRoomByMapId(bool sortUp) {
                bSortUP = sortUp;
            }

            int IComparer.Compare(object a, object b) {
                if (!bSortUP)
                    return ((ClientRoom) b).sceneId - ((ClientRoom)a).sceneId;
                return ((ClientRoom)a).sceneId - ((ClientRoom)b).sceneId;
            }

        }

        private void MemeberSortHandler() {
            Scene.playBtnSound(Sound.BtnSounds.MainClick);
            defalutMembersortUp = !defalutMembersortUp;
            SortRoomByMemberId SortRoomByMemberIdCtrl = new SortRoomByMemberId(defalutMembersortUp);
            roomInfoList.Sort(SortRoomByMemberIdCtrl);
            CommonManager.Instance.openLoading(5);
            refreshRollRect(roomInfoList);
            changeSortArrowHighColor(MemberSortBtn, defalutMembersortUp);
        }

        /// <summary>
        /// Orders rooms by the difference of their accessNumber, ascending when bSortUP is true.
        /// </summary>
        class SortRoomByMemberId : IComparer {
            bool bSortUP = true;

            public SortRoomByMemberId(bool sortUp) {
                bSortUP = sortUp;
            }

            int IComparer.Compare(object a, object b) {
                if (!bSortUP)
                    return ((ClientRoom)b).accessNumber - ((ClientRoom)a).accessNumber;
                return ((ClientRoom)a).accessNumber - ((ClientRoom)b).accessNumber;
            }
        }

        private void StateSortHandler() {
            Scene.playBtnSound(Sound.BtnSounds.MainClick);
            defalutStatesortUp = !defalutStatesortUp;
            SortRoomByState SortRoomByStateCtrl = new SortRoomByState(defalutStatesortUp);
            roomInfoList.Sort(SortRoomByStateCtrl);
            CommonManager.Instance.openLoading(5);
            refreshRollRect(roomInfoList);
            changeSortArrowHighColor(StateSortBtn, defalutStatesortUp);
        }

        /// <summary>
        /// Ranks rooms by getState. With bSortUP true, higher ranks come first, so prepare rooms
        /// lead, then game-none rooms, then ending rooms, and started rooms come last.
        /// </summary>
        class SortRoomByState : IComparer {
            bool bSortUP = true;

            public SortRoomByState(bool sortUp) {
                bSortUP = sortUp;
            }

            int IComparer.Compare(object a, object b) {
                if (!bSortUP)
                    return getState((ClientRoom)a) - getState((ClientRoom)b);
                return getState((ClientRoom)b) - getState((ClientRoom)a);
            }

            /// <summary>
            /// Prepare status outranks every game state. Started games and unknown states both rank
            /// 0.
            /// </summary>
            int getState(ClientRoom roomInfo) {
                if (roomInfo.status == ERoomStatus.StatusPrepare) {
                    return 10000;
                }
                if (roomInfo.gameStatus == FightManager.GAME_NONE) {
                    return 2000;
                }
                if (roomInfo.gameStatus == FightManager.GAME_START) {
                    return 0;
                }
                if (roomInfo.gameStatus == FightManager.GAME_ENDING) {
                    return 1000;
                }
                return 0;
            }
        }

        private void IdSortHandler() {
            Scene.playBtnSound(Sound.BtnSounds.MainClick);
            defalutIdsortUp = !defalutIdsortUp;
            SortRoomById SortRoomByIdCtrl = new SortRoomById(defalutIdsortUp);
            roomInfoList.Sort(SortRoomByIdCtrl);
            CommonManager.Instance.openLoading(5);
            refreshRollRect(roomInfoList);
            changeSortArrowHighColor(IdSortBtn, defalutIdsortUp);
        }

        /// <summary>
        /// Orders rooms by getRoomId, with the difference cast to int.
        /// </summary>
        class SortRoomById : IComparer {
            bool bSortUP = true;

            public SortRoomById(bool sortUp) {
                bSortUP = sortUp;
            }

            int IComparer.Compare(object a, object b) {
                if (!bSortUP)
					return (int)(((ClientRoom)b).getRoomId() - ((ClientRoom)a).getRoomId());
				return (int)(((ClientRoom)a).getRoomId() - ((ClientRoom)b).getRoomId());
            }
        }

        /// <summary>
        /// Builds the mode filter dropdown with one entry for each open child of each open
        /// top-level mode except autofire. Under a Virtual parent, or for multi survival, the child
        /// id alone is the raceType; otherwise raceType is the parent and subRaceType is the child.
        /// The template item becomes the all-modes entry, and one clone is made per entry, a frame
        /// apart.
        /// </summary>
        IEnumerator createFreeModleSelectRender() {
            clearFreeModelItems();
            ArrayList gameModeList = new ArrayList();
            ArrayList gameModeListArr = LobbyManager.Instance.getSubModeDpByGameMode(1);

            foreach (GameModeRuleVO gm in gameModeListArr) {
                if (!gm.IsOpen || gm.id == allRaceType.race_type_autofire) continue;
                ArrayList gameModeListArr2 = LobbyManager.Instance.getSubModeDpByGameMode(gm.id);
                foreach (GameModeRuleVO gm2 in gameModeListArr2) {
                    if (!gm2.IsOpen) continue;
                    GameModeRuleVO gmc = LobbyManager.Instance.gameModelProxy[gm.id] as GameModeRuleVO;
                    allRaceType baseInfo = new allRaceType(0, 0);

                    if (gmc.Virtual || gm2.id == allRaceType.race_type_multi_survival) {
                        baseInfo.raceType = gm2.id;
                        baseInfo.subRaceType = 0;
                    } else {
                        baseInfo.raceType = gm.id;
                        baseInfo.subRaceType = gm2.id;
                    }

                    gameModeList.Add(baseInfo);
                }
            }

            MapModleItem.transform.GetComponent<Button>().onClick.AddListener(allModelComboHandler);
            MapModleItem.transform.FindChild("ModelName").GetComponent<Text>().text = "全部模式";

            // Waits one frame before cloning, and each clone then yields another frame, so the
            // work is spread out.
            yield return null;
            List<Button> modleBtns = new List<Button>();
            int counter0 = 0;

            foreach (allRaceType tmpModeRaceType in gameModeList) {

                GameObject go = Instantiate(MapModleItem);
                mapModleItems.Add(go);
                go.transform.SetParent(MapSortGrid.transform);
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                go.name = "mapsortitem" + counter0;

                allRaceType tmpModeId = tmpModeRaceType;
                go.transform.FindChild("ModelName").GetComponent<Text>().text = LobbyManager.Instance.refreshSubGameMode(tmpModeRaceType.raceType, tmpModeRaceType.subRaceType);

                modleBtns.Add(go.transform.GetComponent<Button>());
                counter0++;
                yield return null;
            }
            AddListenerTemp(modleBtns, gameModeList);
        }

        /// <summary>
        /// Pairs buttons with modes by position. Clicking stores that mode as the filter, closes
        /// the dropdown and searches with it.
        /// </summary>
        void AddListenerTemp(List<Button> btnList, ArrayList modelList) {
            int i = 0;
            foreach (allRaceType tmpAllRaceType in modelList) {
                btnList[i].onClick.AddListener(() => {
                    Scene.playBtnSound(Sound.BtnSounds.MainClick);
                    currSelectType = tmpAllRaceType;
                    ModelSelect.SetActive(false);
                    searchRoomListAllChannel(true);
                });

                i++;
            }
        }

        /// <summary>
        /// Returns the list unchanged when no filter is set; otherwise returns a new list holding
        /// only the rooms that match both raceType and subRaceType.
        /// </summary>
        ArrayList GetSelectModelList(ArrayList _roomList) {
            if (currSelectType == null) return _roomList;
            else {
                ArrayList tmpArrayList = new ArrayList();
                foreach (ClientRoom room in _roomList) {
                    if (room.raceType == currSelectType.raceType
                        && room.subRaceType == currSelectType.subRaceType) {
                        tmpArrayList.Add(room);
                    }
                }
                return tmpArrayList;
            }
        }

        bool bIsCurrRoomType(ClientRoom room) {
			if (SearchId != null && SearchId.text != "") {
                return false;
            }
            if (currSelectType == null) return true;
			else if (room.raceType == currSelectType.raceType
				  && room.subRaceType == currSelectType.subRaceType) {
				return true;
			} else return false;
        }

        /// <summary>
        /// Clears the filter, closes the dropdown and runs an unfiltered search.
        /// </summary>
        void allModelComboHandler() {
            Scene.playBtnSound(Sound.BtnSounds.MainClick);
            currSelectType = null;
            ModelSelect.SetActive(false);
            CommonManager.Instance.openLoading(2);
            searchRoomListAllChannel();
        }
    }
}
