/*
 * Runs a lobby room-browser screen. Awake finds the buttons, sort headers, room grid and rule
 * panels, wires their click handlers and subscribes to EventManager. Room lists from the server
 * arrive in eventHandler as ArrayLists of ClientRoom and are kept in roomInfoList. refreshRollRect
 * turns that list into cloned grid rows named "roleItem" plus the room id, and later add, change
 * and delete events patch those rows in place by that name. Sort headers reorder roomInfoList with
 * the nested IComparer classes and rebuild the grid, filtered by the mode picked in a list that a
 * coroutine builds. Create, join and auto-join first pass a main-weapon check, then send a request
 * through LobbyManager.callRemoteRoom and open the loading overlay.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using SSJJ.Manager;
using SSJJ.UI;
using SSJJ.Model;
using LitJson;
using SSJJ.Sound;
using System.Text;
using UnityEngine.EventSystems;
using Loader.Model;
using Pathfinding;
using UnityEngine.Events;
using Loader;

namespace SSJJ.Lobby
{
public class CountryRoomUI : MonoBehaviour
{
    string getStr(int id)
    {
        return LanguageManager.GetString(id);
    }

    /// <summary>
    /// Assigned from outside; Awake's click lambdas, Start and most handlers call into it, so it
    /// must be set before the object starts receiving clicks or events.
    /// </summary>
    public LobbyScene Scene;
    private Button exitButton;
    private Button CreateBtn;
    private Button JoinBtn;
    private Button AutoJoinBtn;
    private Button backRoomBtn;
    private DateTime BeginShowTime;
    private float Atime = 0;
    private float Btime = 0;
    private float Ctime = 0;
    private GameObject fastGrid;
    private Button ComboBtn;
    private GameObject ComboCanvas;
    private Text ComboText;
    private GameObject ComboItem;
    private List<GameObject> ComboItems;
    /// <summary>
    /// Row objects currently shown in the grid, in display order; deleteRoomFromRect relies on a
    /// row's index here to remove it.
    /// </summary>
    private List<GameObject> rolesItems;
    private GameObject rolesList;
    private GameObject roleItem;
    private GameObject panelgrid;
    /// <summary>
    /// Grey tint for whichever sort arrow is not the active direction.
    /// </summary>
    private Color btnHalfColor = new Color(88.0f / 255.0f, 88.0f / 255.0f, 88.0f / 255.0f);
    /// <summary>
    /// Latest room list from the server, replaced on every callBackShowRoomList. The sort handlers
    /// reorder it in place and the change, add and delete events patch it. It stays null until the
    /// first list arrives, and those three events return early while it is null.
    /// </summary>
    private ArrayList roomInfoList;
    private GameObject selectFree;
    private Button SearchRoomByIdBtn;
    private Text SearchId;
    private InputField SearchRoomId;
    private Button MapSortBtn;
    private Button IdSortBtn;
    private Button MemberSortBtn;
    private Button StateSortBtn;
    /// <summary>
    /// Sort direction flags; each handler flips its flag before sorting, so starting from true the
    /// first click sorts with the flag false.
    /// </summary>
    private bool defalutMapsortUp = true;
    private bool defalutIdsortUp = true;
    private bool defalutMembersortUp = true;
    private bool defalutStatesortUp = true;
    private GameObject MapSortRect;
    private GameObject MapModleItem;
    private GameObject MapSortGrid;
    /// <summary>
    /// Clones made by createFreeModleSelectRender; clearFreeModelItems destroys them.
    /// </summary>
    private List<GameObject> mapModleItems = new List<GameObject>();
    private Image FreeupArrow;
    private Image FreedownArrow;
    private Color arrowColorLow = new Color(255 / 255.0f, 255 / 255.0f, 255 / 255.0f, 0.6f);
    private Color btnTextColor = new Color(125 / 255.0f, 165 / 255.0f, 196 / 255.0f, 1);
    private Color mapNameColor = new Color(201 / 255.0f, 201 / 255.0f, 201 / 255.0f, 1.0f);
    private GameObject ModelSelect;
    /// <summary>
    /// Mode filter for the grid; null means every mode, otherwise a room must match both raceType
    /// and subRaceType.
    /// </summary>
    private allRaceType currSelectType;

    // 玩法
    private int seleceBaseModeId = 1002;
    /// <summary>
    /// Nothing in this class reassigns these three, so create and match always use the values set
    /// here.
    /// </summary>
    private int seleceChildModeId = 3;
    private int selectMapId = 12;
    // 匹配模式
    private bool bMatchRoom = false;
    /// <summary>
    /// Map ids that MatchRoom accepts; when empty, rooms on any map qualify.
    /// </summary>
    private ArrayList mapTouchItemList = new ArrayList();
    private int defultMapId = 0;
    /// <summary>
    /// Room chosen by clicking a row or by MatchRoom; 0 means nothing is chosen, and
    /// onJoinButtonClick then sends nothing.
    /// </summary>
    private long seleceRoomId = 0;

    /// <summary>
    /// Room id of the highlighted row; 0 means no row is highlighted, since row names never end in
    /// an id of 0 for a real room match here.
    /// </summary>
    private long touchItemID = 0;
    private int baseTouchItemID = 0;

    private int childTouchItemID = 0;

    private int mapTouchItemID = 0;
    private string ComboTouchItemText;

    private GameObject RoomWeaponCheck;
    UnityEvent goOn = new UnityEvent();
    /// <summary>
    /// Once false, refreshRollRect ignores every later list, so the grid stops updating.
    /// </summary>
    private bool bHallState = true;

    // 规则
    private int ruleTouchItemID = 0;
    private int seleceRuleModeId;
    /// <summary>
    /// Six rule buttons and their six panels, filled in Awake and indexed 0 to 5 by selectRuleItem.
    /// </summary>
    private GameObject[] ruleModel = new GameObject[6];
    private GameObject[] rulePanel = new GameObject[6];
    private Vector3 rulePanelPostion;
    /// <summary>
    /// Panels are hidden by moving them 5000 units right of the visible spot rather than by
    /// deactivating them.
    /// </summary>
    private Vector3 rulePanelPostionUnvisible;
    /// <summary>
    /// Latch that lets updateCountryTime start the scene change only once.
    /// </summary>
    private bool bcallLeaveRoom = false;
    private Vector3 CreateRoomBtnPostion;
    private Vector3 CreateRoomBtnPostionFree;
    /// <summary>
    /// Name to Transform map of everything under selectFree, filled once in Awake; lookups of a
    /// missing name throw KeyNotFoundException.
    /// </summary>
    Dictionary<string, Transform> AllTransforms;

    public void Awake()
    {
        // ===== 共同部分 =====
        exitButton = ObjectUtility.FindComponent<Button>("exitBtn");
        exitButton.onClick.AddListener(onExitButtonClick);

        CreateBtn = ObjectUtility.FindComponent<Button>("CreateRoomBtn");
        // Saves the create button's starting spot with z forced to 1; onBackRoomClick puts the
        // button back here.
        CreateRoomBtnPostion = new Vector3(CreateBtn.transform.localPosition.x, CreateBtn.transform.localPosition.y, 1);
        CreateRoomBtnPostionFree = new Vector3(CreateBtn.transform.localPosition.x + 19.5f, CreateBtn.transform.localPosition.y - 43.5f, 1);
        JoinBtn = ObjectUtility.FindComponent<Button>("JoinRoomBtn");
        CreateBtn.onClick.AddListener(() => { onCreateButtonClick(); });
        JoinBtn.onClick.AddListener(() => { onJoinButtonClick(); });

        AutoJoinBtn = ObjectUtility.FindComponent<Button>("AutoJoinBtn");
        this.AutoJoinBtn.gameObject.SetActive(false);

        Transform SceneBase = transform.Find("MainBg");
        selectFree = SceneBase.Find("selectFree").gameObject;

        // The map has to be filled before any GetObjectComponent call below, because those calls
        // read it.
        AllTransforms = new Dictionary<string, Transform>();
        getAllGameObject(selectFree.transform);


        SearchRoomId = GetObjectComponent<InputField>("SearchRoomId");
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
        this.selectFree.gameObject.SetActive(true);

        // Each sort header turns its label white while pressed and back to btnTextColor on
        // release.
        setBtnTextColorEvent(IdSortBtn);
        setBtnTextColorEvent(MapSortBtn);
        setBtnTextColorEvent(MemberSortBtn);
        setBtnTextColorEvent(StateSortBtn);

        rolesItems = new List<GameObject>();
        rolesList = selectFree.transform.Find("roomRect").gameObject;
        panelgrid = rolesList.transform.Find("roomgrid").gameObject;
        roleItem = rolesList.transform.Find("roomgrid/roomitem").gameObject;

        MapSortRect = selectFree.transform.Find("ModelSelect/MapSortRect").gameObject;
        MapSortGrid = MapSortRect.transform.Find("MapSortGrid").gameObject;
        MapModleItem = MapSortRect.transform.Find("MapSortGrid/MapModleItem").gameObject;
        // The template item in the mode list acts as the all-modes entry; clicking it drops the
        // filter and rebuilds the grid from the full list.
        MapModleItem.transform.GetComponent<Button>().onClick.AddListener(() =>
        {
            this.Scene.playBtnSound(BtnSounds.MainClick);
            currSelectType = null;
            CommonManager.Instance.openLoading(5.0f);
            refreshRollRect(roomInfoList, false);
        });

        FreeupArrow = GetObjectComponent<Image>("FreeupArrow");
        FreedownArrow = GetObjectComponent<Image>("FreedownArrow");

        ModelSelect = selectFree.transform.Find("ModelSelect").gameObject;
        // Builds the mode list over several frames, so the list fills in after Awake returns.
        StartCoroutine(createFreeModleSelectRender());

        // OnDestroy removes this handler; without that, events would reach a destroyed object.
        EventManager.Instance.Event += eventHandler;

        // 规则相关变量初始化
        GameObject RightBg = ObjectUtility.FindObjectInChild(transform, "RightBg");
        // ModelBtn1 to ModelBtn6 are searched anywhere under this object, and RightBg must have at
        // least six children.
        for (int i = 0; i < 6; ++i)
        {
            ruleModel[i] = ObjectUtility.FindObjectInChild(transform, "ModelBtn" + (i + 1));
            rulePanel[i] = RightBg.transform.GetChild(i).gameObject;
        }
        rulePanelPostion = new Vector3(rulePanel[0].transform.localPosition.x, rulePanel[0].transform.localPosition.y, 1);
        rulePanelPostionUnvisible = new Vector3(rulePanel[0].transform.localPosition.x + 5000, rulePanel[0].transform.localPosition.y, 1);
        // All six panels start hidden, even index 0, although ruleTouchItemID starts at 0; a call
        // to selectRuleItem makes one visible.
        for (int i = 0; i < 6; ++i)
            rulePanel[i].transform.localPosition = rulePanelPostionUnvisible;

        bcallLeaveRoom = false; // 切场景，清状态
    }

    /// <summary>
    /// Needs a PressDownEffect component and a child named "BtnText" on the button. Old listeners
    /// are removed first, so calling this twice on the same button does not stack listeners.
    /// </summary>
    void setBtnTextColorEvent(Button sortBtn)
    {
        PressDownEffect sortbtnEffect = sortBtn.gameObject.GetComponent<PressDownEffect>();
        sortbtnEffect.onPress.RemoveAllListeners();
        sortbtnEffect.onUp.RemoveAllListeners();
        sortbtnEffect.onPress.AddListener(() =>
        {
            sortBtn.transform.Find("BtnText").GetComponent<Text>().color = Color.white;
        });
        sortbtnEffect.onUp.AddListener(() =>
        {
            sortBtn.transform.Find("BtnText").GetComponent<Text>().color = btnTextColor;
        });
    }

    /// <summary>
    /// Depth-first walk, parent before children, starting with selectFree itself; when two objects
    /// share a name the first one visited wins.
    /// </summary>
    void getAllGameObject(Transform t)
    {
        if (AllTransforms.ContainsKey(t.name) == false)
            AllTransforms[t.name] = t;
        for (int i = 0; i < t.childCount; ++i)
        {
            getAllGameObject(t.GetChild(i));
        }
    }

    /// <summary>
    /// Throws when the name is not in AllTransforms.
    /// </summary>
    private T GetObjectComponent<T>(string name)
    {
        return AllTransforms[name].GetComponent<T>();
    }

    private GameObject GetObject(string name)
    {
        return AllTransforms[name].gameObject;
    }

    /// <summary>
    /// Also closes the loading overlay in case a handler opened it and no reply arrived to close
    /// it.
    /// </summary>
    public void OnDestroy()
    {
        EventManager.Instance.Event -= eventHandler;
        CommonManager.Instance.closeLoading();
    }

    /// <summary>
    /// A fresh list clears the mode filter and the selection and resets every sort flag to true,
    /// which paints each header with child 0 white and child 1 grey.
    /// </summary>
    private void resetFreeSelectRoom()
    {
        this.currSelectType = null;
        this.seleceRoomId = 0;
        this.defalutIdsortUp = true;
        this.defalutMapsortUp = true;
        this.defalutMembersortUp = true;
        this.defalutStatesortUp = true;
        changeSortArrowHighColor(IdSortBtn, defalutIdsortUp);
        changeSortArrowHighColor(MapSortBtn, defalutMapsortUp);
        changeSortArrowHighColor(StateSortBtn, defalutStatesortUp);
        changeSortArrowHighColor(MemberSortBtn, defalutMembersortUp);
    }

    /// <summary>
    /// Dispatches on the event name; the names are all different, so at most one branch runs per
    /// call.
    /// </summary>
    private void eventHandler(string name, object args)
    {
        if (name == "callBackShowRoomList")
        {
            this.touchItemID = 0;
            ArrayList paraList = args as ArrayList;
            roomInfoList = paraList;
            resetFreeSelectRoom();
            // Search mode: when the search text is set, only the first room whose
            // RoomIdwithChannel string equals that text exactly is kept. If none matches, a red
            // popup shows and the grid is emptied.
            if (!SearchId.text.Equals(""))
            {
                ArrayList tempTargetList = new ArrayList();
                foreach (object obj in roomInfoList)
                {
                    ClientRoom room = obj as ClientRoom;
                    if (room.RoomIdwithChannel().ToString() == SearchId.text)
                    {
                        tempTargetList.Add(room);
                        break;
                    }
                }
                if (tempTargetList.Count == 0)
                {
                    CommonManager.Instance.setPopWordYW(-50, 600);
                    CommonManager.Instance.popWord(getStr(2487), "red", 2.0f);
                }
                // searchById skips the mode filter, so the result shows even if it belongs to a
                // mode that is not selected.
                refreshRollRect(tempTargetList, false, true);

                // Clears the input field after the search has run, so the next list is not
                // filtered.
                this.SearchRoomId.text = "";
            }
            else
            {
                // Walks backward so RemoveAt does not shift rooms that are still to be checked. A
                // room with a limit above 10, such as 16, is removed when the device level is 1 or
                // lower, and because roomInfoList itself shrinks, later sorting and matching do
                // not see it either.
                for (int idx = roomInfoList.Count - 1; idx >= 0; idx--)
                {
                    ClientRoom room = roomInfoList[idx] as ClientRoom;
                    int level = DeviceManager.Device.DeviceLevel;
                    if (room.gameLimitNumber > 10 && (level <= 1))
                        roomInfoList.RemoveAt(idx);
                }
                this.refreshRollRect(roomInfoList);
            }
           
        }
        if (name == "callBackJoinRoom")
        {
            LobbyManager.Instance.State = LobbyState.InRoom;
            this.Scene.setGotoScene(false);
            CommonManager.Instance.closeLoading();
        }
        // 房间发生变化时
        if (name == "callBackChangeRoom")
        {
            // Layout of args is [channelId, ClientRoom, gameModeId]; the mode id is read but not
            // used.
            ArrayList list = args as ArrayList;
            int channelId = Convert.ToInt16(list[0]);
            ClientRoom room = list[1] as ClientRoom;
            int gameModeId = Convert.ToInt16(list[2]);
            if (channelId == LobbyManager.Instance.channelId)
            {
                if (roomInfoList == null)
                    return;
                // Replaces the cached entry at its index. If the room is not found, the list stays
                // as it was and changeRoomInfo finds no row to update.
                int i = 0;
                foreach (object obj in roomInfoList)
                {
                    ClientRoom mRoom = obj as ClientRoom;
                    if (mRoom.roomId == room.roomId)
                    {
                        this.roomInfoList[i] = room;
                        break;
                    }
                    i++;
                }
                changeRoomInfo(room);
            }
        }
        if (name == "callAddRoom")
        {
            ArrayList list = args as ArrayList;
            int channelId = Convert.ToInt16(list[0]);
            ClientRoom room = list[1] as ClientRoom;
            int gameModeId = Convert.ToInt16(list[2]);
            if (channelId == LobbyManager.Instance.channelId)
            {
                if (roomInfoList == null)
                    return;
                // The room is cached even when the current filter hides it, so a later sort or
                // filter change can still show it.
                roomInfoList.Add(room);
                changeRoomAdd(room);
            }
        }
        if (name == "callBackDeleteRoom")
        {
            ArrayList list = args as ArrayList;
            // Direct unboxing, so the boxed values must be exactly int and long, unlike the
            // Convert calls in the branches above.
            int channelId = (int)list[0];
            long roomId = (long)list[1];

            if (LobbyManager.Instance.channelId == channelId)
            {
                if (roomInfoList == null)
                    return;
                foreach (object obj in roomInfoList)
                {
                    ClientRoom room = obj as ClientRoom;
                    if (room.roomId == roomId)
                    {
                        // The break right after Remove is needed, because continuing the foreach
                        // over a modified ArrayList would throw InvalidOperationException.
                        roomInfoList.Remove(room);
                        deleteRoomFromRect(room);
                        break;
                    }
                }
            }

        }
        // When a fast join fails, a quick room is created with the same mode, sub-mode and map.
        if (name == "FastJoinRoomIsFail")
        {
            ArrayList list = args as ArrayList;
            int gameModeId = (int)list[0];
            int subModeId = (int)list[1];
            int mapId = (int)list[2];

            QuickCreateGameRoom(gameModeId, subModeId, mapId);
        }

    }

    /// <summary>
    /// Builds and sends a create request for a quick-start room; a mode id of 0 sends nothing.
    /// </summary>
    private void QuickCreateGameRoom(int gameModeId, int subModeId, int mapId)
    {
        if (gameModeId == 0)
        {
            return;
        }

        RoomInfo roomInfo = new RoomInfo();
        roomInfo.roomName = "快速房间";
        roomInfo.raceType = gameModeId;
        roomInfo.subRaceType = subModeId;
        roomInfo.createCharacterId = LobbyManager.Instance.userInfo.characterId;
        roomInfo.createCharName = LobbyManager.Instance.userInfo.playerName;
        roomInfo.mateBoomHurtInvalid = true;
        roomInfo.reLiveTime = 3;
        roomInfo.observerFlag = false;
        roomInfo.quickStartFlag = true;

        Hashtable dp;
        // A map id of 0 means take the default map. For modes 4 and 5 a nonzero sub-mode picks the
        // table: mode 4 with sub-mode 7 looks up 7, and mode 4 with sub-mode 0 looks up 4. The map
        // id is then read from the "1" entry.
        if (mapId == 0)
        {
            // 取默认
            // 模式默认玩法
            if (gameModeId == 4 || gameModeId == 5)
            {
                dp = LobbyManager.Instance.getMapDpByGameMode((subModeId != 0) ? subModeId : gameModeId);
            }
            else
                dp = LobbyManager.Instance.getMapDpByGameMode(gameModeId);
            // 以上模式默认地图
            mapId = Convert.ToInt16(dp["1"]);
        }
        roomInfo.sceneId = mapId;
        roomInfo.gameLimitNumber = LobbyManager.Instance.getMapById(mapId).defaultPlayerNum;

        // The subModeId passed in survives only when the mode has no sub-modes.
        ArrayList childModeList = LobbyManager.Instance.getSubModeDpByGameMode(gameModeId);
        // 设置所有的最低保障分路模式(此时不影响webapi请求的模式)
        if (childModeList.Count > 0)
        {
            roomInfo.subRaceType = (childModeList[0] as GameModeRuleVO).id;
        }

        // 玩法规则
        Hashtable rules = LobbyManager.Instance.getRulesList(gameModeId);
        // Only the first entry the Hashtable enumerates is used, and Hashtable order does not
        // follow key order. An empty table leaves ruleType and ruleValue at their defaults.
        foreach (DictionaryEntry varDic in rules)
        {
            roomInfo.ruleType = Convert.ToInt16(varDic.Key);
            roomInfo.ruleValue = Convert.ToInt16(varDic.Value);
            break;
        }

        ArrayList paraList = new ArrayList();
        paraList.Add(roomInfo);

        LobbyManager.Instance.callRemoteRoom("createRoom", paraList);
        CommonManager.Instance.openLoading(2.0f);
    }

    /// <summary>
    /// 检查装备状态
    /// </summary>
    private bool checkMainWeapon(Action<bool> actionTarget)
    {
        if (Scene.checkMainWeapon())
        {
            Scene.weaponCheckUI.transform.Find("AlertBg/Cancel").GetComponent<Button>().onClick.RemoveAllListeners();
            Scene.weaponCheckUI.transform.Find("AlertBg/Cancel").GetComponent<Button>().onClick.AddListener(
                () =>
                {
                    Scene.weaponCheckUI.SetActive(false);
                    actionTarget(true);
                });
            return true;
        }
        return false;
    }

    /// <summary>
    /// Builds a create request from the selected base mode, sub-mode and map, and gets its player
    /// limit from the map's default.
    /// </summary>
    private void onCreateButtonClick(bool checkCallback = false)
    {
        if (checkCallback == false && checkMainWeapon(onCreateButtonClick))
            return;
        Scene.playBtnSound(BtnSounds.MainClick);
        RoomInfo roomInfo = new RoomInfo();
        roomInfo.roomName = getStr(3386);
        if (seleceBaseModeId == 0)
        {
            return;
        }
        var bgameMode = LobbyManager.Instance.gameModelProxy[seleceBaseModeId] as GameModeRuleVO;
        // 大分类游戏特殊判断
        if (bgameMode.Virtual)  // 功能同下
        {
            roomInfo.raceType = seleceChildModeId;
            roomInfo.subRaceType = 0;
        }
        else
        {
            roomInfo.raceType = seleceBaseModeId;
            roomInfo.subRaceType = seleceChildModeId;
        }
        roomInfo.sceneId = selectMapId;
        roomInfo.gameLimitNumber = LobbyManager.Instance.getMapById(selectMapId).defaultPlayerNum;
        roomInfo.limitNumber = roomInfo.gameLimitNumber;
        roomInfo.reLiveTime = 3;
        roomInfo.observerFlag = false;
        roomInfo.quickStartFlag = true;
        // Rules come from the sub-mode when one is set and from the base mode otherwise.
        int setRuleGameMode = seleceChildModeId > 0 ? seleceChildModeId : seleceBaseModeId;
        Hashtable rules = LobbyManager.Instance.getRulesList(setRuleGameMode);
        foreach (DictionaryEntry varDic in rules)
        {
            roomInfo.ruleType = Convert.ToInt16(varDic.Key);
            roomInfo.ruleValue = Convert.ToInt16(varDic.Value);
            break;
        }

        // raceType can only be 0 here when the base mode is virtual and no sub-mode is set; the
        // user is asked to pick a mode instead of being sent a request.
        if (roomInfo.raceType == 0)
        {
            EventManager.Instance.RaiseEvent("choseBattleModelPlease", null, null, true);
        }
        else
        {
            ArrayList paraList = new ArrayList();
            paraList.Add(roomInfo);

            LobbyManager.Instance.callRemoteRoom("createRoom", paraList);
            CommonManager.Instance.openLoading(2.0f);
        }

    }

    /// <summary>
    /// Picks a joinable room that matches the selected mode and map, joins it, or creates a room
    /// when none fits.
    /// </summary>
    void MatchRoom()
    {
        bMatchRoom = false;
        if (seleceChildModeId == 0)
        {
            // 请选择大玩法
            EventManager.Instance.RaiseEvent("choseBattleModelPlease", null, null, true);
            return;
        }
        ArrayList matchRoom = new ArrayList();
        foreach (ClientRoom room in roomInfoList)
        {
            // Accepts the same two mode shapes that onCreateButtonClick produces: base plus
            // sub-mode, or a virtual base's sub-mode with subRaceType 0.
            if ((room.raceType == this.seleceBaseModeId && room.subRaceType == this.seleceChildModeId) ||
                (room.raceType == this.seleceChildModeId && room.subRaceType==0))
            {
                if (this.seleceBaseModeId == 1004 && (!room.roomName.Contains("自动开火") && !room.roomName.Contains("人机")))
                {//电脑练习模式不匹配非电脑习惯的NULL房
                    continue;
                }
                if (this.seleceBaseModeId != 1004 && room.roomName.Contains("自动开火"))
                {//非电脑练习模式不匹配非电脑练习模式的AI房
                    continue;
                }
                // A room counts only when it is below both its game limit and its own limit.
                if (room.accessNumber < room.gameLimitNumber && room.accessNumber < room.limitNumber)
                {
                    if (mapTouchItemList.Count == 0)
                    {
                        matchRoom.Add(room);
                    }
                    else
                    {
                        for (int l = 0; l < mapTouchItemList.Count; l++)
                        {
                            if (room.sceneId == (int)mapTouchItemList[l])
                            {
                                matchRoom.Add(room);
                                break;
                            }
                        }
                    }

                }
            }
        }

        // Starts from a blank ClientRoom. A higher status wins. On equal status, a lower
        // gameStatus wins unless that gameStatus is SettleAccount. On equal gameStatus, the room
        // with more players wins.
        ClientRoom instantRoom = new ClientRoom();
        foreach (ClientRoom room in matchRoom)
        {
            if (room.status > instantRoom.status)
                instantRoom = room;
            else if (room.status == instantRoom.status)
            {
                if (room.gameStatus < instantRoom.gameStatus && room.gameStatus != (int)RoomState.SettleAccount)
                    instantRoom = room;
                else if (room.gameStatus == instantRoom.gameStatus)
                {
                    if (room.accessNumber > instantRoom.accessNumber)
                    {
                        instantRoom = room;
                    }
                }
            }
        }
        // A room id above zero means a real room replaced the blank one; otherwise a new room is
        // created with the same mode settings.
        if (instantRoom.getRoomId() > 0)
        {
            this.seleceRoomId = instantRoom.roomId;
            // Passing false runs the weapon check again, so if it fires here, dismissing the
            // dialog reruns the join or create rather than the whole match.
            onJoinButtonClick(false);
        }
        else
            onCreateButtonClick(false);
    }
    private void onAutoJoinClick(bool checkCallback = false)
    {
        if (checkCallback == false && checkMainWeapon(onAutoJoinClick))
            return;
        Scene.playBtnSound(BtnSounds.MainClick);
        bMatchRoom = true;
        // 房间匹配列表
        MatchRoom();
    }

    /// <summary>
    /// Joins seleceRoomId after the weapon check; the request list holds the room id followed by an
    /// empty string.
    /// </summary>
    private void onJoinButtonClick(bool checkCallback = false)
    {
        if (checkCallback == false && checkMainWeapon(onJoinButtonClick))
            return;
        Scene.playBtnSound(BtnSounds.MainClick);
        if (this.seleceRoomId == 0)
            return;
        ArrayList paraList = new ArrayList();
        paraList.Add(this.seleceRoomId);
        paraList.Add("");

        LobbyManager.Instance.callRemoteRoom("joinRoom", paraList);
        CommonManager.Instance.openLoading(2.0f);
    }

    /// <summary>
    /// Leaves the room browser: hides the panel, restores the create button's spot, hides join and
    /// clears bHallState, so refreshRollRect stops rebuilding.
    /// </summary>
    private void onBackRoomClick()
    {
        Scene.playBtnSound(BtnSounds.Back);
        selectFree.gameObject.SetActive(false);

        this.CreateBtn.transform.localPosition = CreateRoomBtnPostion;
        this.JoinBtn.gameObject.SetActive(false);
        bHallState = false;
        this.JoinBtn.interactable = true; //设置为可交互，下次进入才不会显示状态错误
    }

    /// <summary>
    /// 离开大厅
    /// </summary>
    void onExitButtonClick()
    {
        Scene.playBtnSound(BtnSounds.Back);
        CommonManager.Instance.openLoading(10.0f);
        Scene.GotoUISync(LobbyState.CountryLobby, 0.1f,false);
    }

    /// <summary>
    /// Returns the room status as rich text, for example a NoReady room gives
    /// "&lt;color=#06DC3BFF&gt;" then the localized text then "&lt;/color&gt;". A locked room gets
    /// the lock text whatever its gameStatus is, and an unknown gameStatus returns a plain literal
    /// with no color tag.
    /// </summary>
    private string getStauteText(ClientRoom chInfo)
    {
        StringBuilder str = new StringBuilder();
        str.Append("<color=#");
        if (chInfo.status == (int)RoomStatusEnum.Lock)
        {
            str.Append("06DC3BFF>");
            str.Append(getStr(1595));
        }
        else
        {
            if (chInfo.gameStatus == (int)RoomState.NoReady)
            {
                str.Append("06DC3BFF>");
                str.Append(getStr(1596));
            }
            else if (chInfo.gameStatus == (int)RoomState.Base_Game)
            {
                str.Append("C00000FF>");
                str.Append(getStr(1597));
            }
            else if (chInfo.gameStatus == (int)RoomState.SettleAccount)
            {
                str.Append("F39900FF>");
                str.Append(getStr(1598));
            }
            else
                return "异常状态";
        }
        str.Append("</color>");
        return str.ToString();
    }

    /// <summary>
    /// Finds the row by its name. Removing it inside the foreach is safe only because the method
    /// returns right after. The grid height shrinks by 75 per row. If the deleted room was
    /// selected, join is disabled, but seleceRoomId keeps its value.
    /// </summary>
    public void deleteRoomFromRect(ClientRoom room)
    {
        int i = 0;
        foreach (GameObject obj in rolesItems)
        {
            if (obj.name == "roleItem" + room.roomId)
            {
                this.rolesItems.RemoveAt(i);
                Destroy(obj);
                panelgrid.GetComponent<RectTransform>().sizeDelta = new Vector2(1280, 20 + rolesItems.Count * 75);
                if (this.seleceRoomId == room.roomId)
                    this.JoinBtn.interactable = false;
                return;
            }
            i++;
        }

    }

    /// <summary>
    /// The new row goes at the bottom whatever sort is active, and it is added only when it passes
    /// the current filter.
    /// </summary>
    public void changeRoomAdd(ClientRoom room)
    {
        if (bIsCurrRoomType(room))
        {
            addRoomItem(rolesItems.Count, room);
            panelgrid.GetComponent<RectTransform>().sizeDelta = new Vector2(1280, 20 + rolesItems.Count * 75);
        }
    }

    /// <summary>
    /// Rewrites an existing row's texts. Unlike addRoomItem, a room without teams shows its own
    /// roomName here.
    /// </summary>
    public void changeRoomInfo(ClientRoom room)
    {
        foreach (GameObject obj in rolesItems)
        {

            if (obj.name == "roleItem" + room.roomId)
            {
                if (room.battleTeamName.Length > 0)
                {
                    // battleTeamName is split on '.'; part 0 picks the first icon and part 2 the
                    // second. "A.x.B" gives countryIcon_A and countryIcon_B, while "A" alone
                    // leaves the second icon with the bare prefix.
                    var teamNames = room.battleTeamName.Split('.');
                    obj.transform.Find("nameText").GetComponent<Text>().text = " VS ";
                    obj.transform.Find("team1Icon").GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_country", "countryIcon_" + teamNames[0]);
                    if (teamNames.Length > 2)
                    {
                        obj.transform.Find("team2Icon").GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_country", "countryIcon_" + teamNames[2]);
                    }
                    else
                        obj.transform.Find("team2Icon").GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_country", "countryIcon_");
                }
                else
                    obj.transform.Find("nameText").GetComponent<Text>().text = room.roomName;
                obj.transform.Find("TypeText").GetComponent<Text>().text = LobbyManager.Instance.refreshSubGameMode(room.raceType, room.subRaceType);
                obj.transform.Find("SceneText").GetComponent<Text>().text = LobbyManager.Instance.getMapName(room.sceneId);
                obj.transform.Find("statusText").GetComponent<Text>().text = getStauteText(room);
                obj.transform.Find("NumberText").GetComponent<Text>().text = room.accessNumber.ToString() + "/" + room.gameLimitNumber.ToString();
                break;
            }
        }
    }

    public void resetRoomGrid()
    {
        panelgrid.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Rebuilds every row from para. The mode filter applies only when searchWithType is set and
    /// searchById is not.
    /// </summary>
    public void refreshRollRect(ArrayList para, bool searchWithType = false, bool searchById = false)
    {
        if (!bHallState)
            return;
        clearRolesItems();
        int i = 0;

        ArrayList pl;

        if (!searchById)
        {
            if (searchWithType)
                pl = GetSelectModelList(para); // 根据玩法和地图过滤
            else
                pl = para;
        }
        else
            pl = para;
        // Grid height is 20 plus 75 per row, so 6 rooms give 470, and the grid scrolls back to the
        // top.
        panelgrid.GetComponent<RectTransform>().sizeDelta = new Vector2(1280, 20 + pl.Count * 75);
        panelgrid.transform.localPosition = Vector3.zero;

        for (int j = 0; j < pl.Count; j++)
        {
            var obj = pl[j] as ClientRoom;
            addRoomItem(i, obj);
            ++i;
        }

        // Closes the loading overlay that sort and filter callers open before calling this.
        CommonManager.Instance.closeLoading();
    }

    /// <summary>
    /// Clones the hidden roomitem template into the grid. The clone's name carries the room id, and
    /// every later lookup finds rows by that name.
    /// </summary>
    private void addRoomItem(int i, ClientRoom chInfo)
    {
        GameObject obj = (GameObject)Instantiate(roleItem);
        obj.transform.SetParent(panelgrid.transform);
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        obj.transform.Find("idText").GetComponent<Text>().text = chInfo.RoomIdwithChannel();
        if (chInfo.battleTeamName.Length > 0)
        {
            var teamNames = chInfo.battleTeamName.Split('.');
            obj.transform.Find("nameText").GetComponent<Text>().text = " VS ";
            obj.transform.Find("team1Icon").GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_country", "countryIcon_" + teamNames[0]);
            if (teamNames.Length > 2)
            {
                obj.transform.Find("team2Icon").GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_country", "countryIcon_" + teamNames[2]);
            }
            else
                obj.transform.Find("team2Icon").GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_country", "countryIcon_");
        }
        else
            obj.transform.Find("nameText").GetComponent<Text>().text = getStr(3386);
        obj.transform.Find("TypeText").GetComponent<Text>().text = LobbyManager.Instance.refreshSubGameMode(chInfo.raceType, chInfo.subRaceType);
        obj.transform.Find("SceneText").GetComponent<Text>().text = LobbyManager.Instance.getMapName(chInfo.sceneId);
        obj.transform.Find("statusText").GetComponent<Text>().text = getStauteText(chInfo);
        obj.transform.Find("NumberText").GetComponent<Text>().text = chInfo.accessNumber.ToString() + "/" + chInfo.gameLimitNumber.ToString();
        obj.gameObject.SetActive(true);
        this.rolesItems.Add(obj);
        obj.name = "roleItem" + chInfo.roomId;
        long tempid = chInfo.roomId;
        // The click enables join, moves the highlight and records the room as the one to join.
        obj.transform.GetComponent<Button>().onClick.AddListener(() =>
        {
            this.JoinBtn.interactable = true;
            this.selectRoleItem(tempid);
            this.seleceRoomId = chInfo.roomId;
        });
        obj.transform.Find("selectRoombg").gameObject.SetActive(false);
    }

    /// <summary>
    /// Loads the bundle first if AssetManager does not have it yet, then assigns each image its
    /// sprite and resizes it to the sprite's native size.
    /// </summary>
    IEnumerator LoadSprites(string bundleName, Dictionary<Image, string> ImageAndSprites)
    {

        AssetBundle assetBundle = AssetManager.GetBundle(bundleName);
        bool checkres = (assetBundle == null);
        if (checkres)
        {
            Debug.Log("StartCoroutine(LoadSprites**, ModelNames)); " + bundleName);
            yield return StartCoroutine(AssetManager.LoadBundle(bundleName, ThreadPriority.High, null));
            assetBundle = AssetManager.GetBundle(bundleName);
        }

        foreach (KeyValuePair<Image, string> obj in ImageAndSprites)
        {
            (obj.Key).sprite = assetBundle.LoadAsset<Sprite>(obj.Value); // 加载Sprite资源
            (obj.Key).SetNativeSize();
        }

        yield break;
    }
    
    #region 规则
    // 选定规则
    public void selectRuleItem(int id)
    {
        Scene.playBtnSound(BtnSounds.MainClick);
        this.ruleModel[ruleTouchItemID].transform.GetChild(0).gameObject.SetActive(true);
        this.ruleModel[ruleTouchItemID].transform.GetChild(1).gameObject.SetActive(false);
        rulePanel[ruleTouchItemID].transform.localPosition = rulePanelPostionUnvisible;
        this.ruleTouchItemID = id;
        this.ruleModel[ruleTouchItemID].transform.GetChild(1).gameObject.SetActive(true);
        this.ruleModel[ruleTouchItemID].transform.GetChild(0).gameObject.SetActive(false);
        rulePanel[ruleTouchItemID].transform.localPosition = rulePanelPostion;
    }
    #endregion

    /// <summary>
    /// Removes the highlight from the previously touched row and sets it on the row for id; when
    /// touchItemID is 0, no row matches in the first loop.
    /// </summary>
    public void selectRoleItem(long id)
    {
        Scene.playBtnSound(BtnSounds.MainClick);
        GameObject obj;
        foreach (GameObject cObj in this.rolesItems)
        {
            obj = cObj;
            if (obj.name == "roleItem" + this.touchItemID)
            {
                obj.transform.Find("selectRoombg").gameObject.SetActive(false);
                break;
            }
        }
        this.touchItemID = id;
        foreach (GameObject cObj in this.rolesItems)
        {
            obj = cObj;
            if (obj.name == "roleItem" + this.touchItemID)
            {
                obj.transform.Find("selectRoombg").gameObject.SetActive(true);
                break;
            }
        }
    }

    /// <summary>
    /// 清除roomgrid列表
    /// </summary>
    public void clearRolesItems()
    {
        foreach (GameObject obj in this.rolesItems)
        {
            Destroy(obj);
        }
        this.rolesItems.Clear();
        touchItemID = 0;
    }

    public void clearFreeModelItems()
    {
        foreach(GameObject t in mapModleItems)
            Destroy(t);
        mapModleItems.Clear();
    }

    /// <summary>
    /// Requests the room list, waits one frame, then enables scrolling and opens the camera and the
    /// top bar animation; the list itself arrives later through callBackShowRoomList.
    /// </summary>
    public IEnumerator Start()
    {
        Scene.setTopTitle(getStr(2456), "");
        LobbyManager.Instance.callRemoteRoom("roomList", null);
        yield return null; // 等待一帧返回

        enabledScrollRect();

        Scene.OpenCharCamare();
        Scene.PlayTopUIOpenAni();
    }

    void enabledScrollRect()
    {
        rolesList.GetComponent<ScrollRect>().enabled = true;
    }

    public void Update()
    {
        drawArrowFree();
        updateCountryTime();
    }

    /// <summary>
    /// Once Scene raises countryTimeSwitch, the screen returns to CountryLobby a single time,
    /// guarded by bcallLeaveRoom.
    /// </summary>
    void updateCountryTime()
    {
        if (Scene.countryTimeSwitch && !bcallLeaveRoom)
        {
            CommonManager.Instance.openLoading(10.0f);
            Scene.GotoUISync(LobbyState.CountryLobby, 0.1f, false);
            bcallLeaveRoom = true;
        }
    }

    public void FixedUpdate()
    {
        int i = 0;
        i++;
        if (i > 100)
        {
            i = 0;
        }
    }



    /// <summary>
    /// Shows the up arrow once the grid has scrolled more than 68 units, and hides the down arrow
    /// within 68 of the bottom. With allH 470, selectH 300 and downH 120, the up arrow shows (120
    /// &gt; 68) and the down arrow hides (120 &gt; 102).
    /// </summary>
    void drawArrowFree()
    {
        if(!selectFree.activeSelf)
            return;
        float allH = panelgrid.GetComponent<RectTransform>().sizeDelta.y;
        float selectH = rolesList.GetComponent<RectTransform>().sizeDelta.y;
        float downH = panelgrid.transform.localPosition.y;
        if (downH > 68)
        {
            this.FreeupArrow.gameObject.SetActive (true);
        }
        else
            this.FreeupArrow.gameObject.SetActive(false);

        if (downH > (allH - selectH - 68))
        {
            this.FreedownArrow.gameObject.SetActive(false);
        }
        else
        {
            this.FreedownArrow.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Runs the goOn listeners, then hides the weapon dialog and closes the popup layer.
    /// </summary>
    void CancelWeapnCheck()
    {
        goOn.Invoke();
        RoomWeaponCheck.SetActive(false);
        this.Scene.closePopUpUI(true);
    }

    /// <summary>
    /// Does not filter here; it requests a fresh list, and the callBackShowRoomList branch filters
    /// by SearchId.text when that list arrives.
    /// </summary>
    void SearchRoomById()
    {
        this.Scene.playBtnSound(BtnSounds.MainClick);
        Debug.Log("SearchRoomById  " + SearchId.text);
        LobbyManager.Instance.callRemoteRoom("roomList", null);
    }

    /// <summary>
    /// True paints child 0 white and child 1 grey, and false does the opposite; a null button is
    /// ignored.
    /// </summary>
    void changeSortArrowHighColor(Button arrow, bool bUp)
    {
        if (arrow != null)
        {
            arrow.transform.GetChild(0).GetComponent<Image>().color = (bUp == true ? Color.white : btnHalfColor);
            arrow.transform.GetChild(1).GetComponent<Image>().color = (bUp == false ? Color.white : btnHalfColor);
        }
    }

    /// <summary>
    /// Drops the mode filter, closes the mode list and shows every cached room.
    /// </summary>
    void onAllModeClick()
    {
        Scene.playBtnSound(BtnSounds.MainClick);
        currSelectType = null;
        ModelSelect.SetActive(false);
        CommonManager.Instance.openLoading(5.0f);
        refreshRollRect(this.roomInfoList, false);
    }

    /// <summary>
    /// Sorts roomInfoList in place and rebuilds with the mode filter applied. ArrayList.Sort is not
    /// stable, so rooms that compare equal may change order between clicks.
    /// </summary>
    void MapSortHandler()
    {
        Scene.playBtnSound(BtnSounds.MainClick);
        defalutMapsortUp = !defalutMapsortUp;
        SortRoomByMapId sortRoom = new SortRoomByMapId(defalutMapsortUp);
        roomInfoList.Sort(sortRoom);
        CommonManager.Instance.openLoading(5.0f);
        refreshRollRect(roomInfoList, true);
        changeSortArrowHighColor(MapSortBtn, defalutMapsortUp);
    }

    /// <summary>
    /// Compares by scene id; a false flag gives descending order, which is what the first click
    /// produces.
    /// </summary>
    class SortRoomByMapId : IComparer
    {
        private bool bSortUP = true;
        public SortRoomByMapId(bool sortUp)
        {
            bSortUP = sortUp;
        }

        int IComparer.Compare(object a, object b)
        {
            if (bSortUP == false)
                return (b as ClientRoom).sceneId - (a as ClientRoom).sceneId;
            else
                return (a as ClientRoom).sceneId - (b as ClientRoom).sceneId;
        }
    }

    /// <summary>
    /// Compares by current player count; a false flag gives descending order.
    /// </summary>
    class SortRoomByMemberId : IComparer
    {
        private bool bSortUP = true;
        public SortRoomByMemberId(bool sortUp)
        {
            bSortUP = sortUp;
        }

        int IComparer.Compare(object a, object b)
        {
            if (bSortUP == false)
                return (b as ClientRoom).accessNumber - (a as ClientRoom).accessNumber;
            else
                return (a as ClientRoom).accessNumber - (b as ClientRoom).accessNumber;
        }
    }

    /// <summary>
    /// Compares by status weight, and its direction is the reverse of the other comparers. A false
    /// flag gives ascending weight, so the first click lists in-game rooms first and locked rooms
    /// last.
    /// </summary>
    class SortRoomByState : IComparer
    {
        private bool bSortUP = true;
        public SortRoomByState(bool sortUp)
        {
            bSortUP = sortUp;
        }

        int IComparer.Compare(object a, object b)
        {
            if (bSortUP == false)
                return getState(a as ClientRoom) - getState(b as ClientRoom);
            else
                return getState(b as ClientRoom) - getState(a as ClientRoom);
        }

        /// <summary>
        /// Weights: locked 10000, not ready 2000, settling 1000, in game 0, and any other
        /// gameStatus also 0.
        /// </summary>
        int getState(ClientRoom roomInfo)
        {
            if (roomInfo.status == (int)RoomStatusEnum.Lock)
            {
                return 1000 * 10;
            }
            else
            {
                if (roomInfo.gameStatus == (int)RoomState.NoReady)
                {
                    return 1000 * 2;
                }
                else if (roomInfo.gameStatus == (int)RoomState.Base_Game)
                {
                    return 0;
                }
                else if (roomInfo.gameStatus == (int)RoomState.SettleAccount)
                {
                    return 1000;
                }
            }
            return 0;
        }
    }


    /// <summary>
    /// Compares by getRoomId, with the long difference cast to int; a false flag gives descending
    /// order.
    /// </summary>
    class SortRoomById : IComparer
    {
        private bool bSortUP = true;
        public SortRoomById(bool sortUp)
        {
            bSortUP = sortUp;
        }

        int IComparer.Compare(object a, object b)
        {
            if (bSortUP == false)
                return (int)((b as ClientRoom).getRoomId() - (a as ClientRoom).getRoomId());
            else
                return (int)((a as ClientRoom).getRoomId() - (b as ClientRoom).getRoomId());
        }
    }

    /// <summary>
    /// Flips the player-count direction, sorts the cached list, rebuilds with the mode filter and
    /// repaints the header arrows.
    /// </summary>
    void MemeberSortHandler()
    {
        Scene.playBtnSound(BtnSounds.MainClick);
        defalutMembersortUp = !defalutMembersortUp;
        SortRoomByMemberId sortRoom = new SortRoomByMemberId(defalutMembersortUp);
        roomInfoList.Sort(sortRoom);
        CommonManager.Instance.openLoading(5.0f);
        refreshRollRect(roomInfoList, true);
        changeSortArrowHighColor(MemberSortBtn, defalutMembersortUp);
    }

    /// <summary>
    /// Same flow as the other sort handlers, using the status weights.
    /// </summary>
    void StateSortHandler()
    {
        Scene.playBtnSound(BtnSounds.MainClick);
        defalutStatesortUp = !defalutStatesortUp;
        SortRoomByState sortRoom = new SortRoomByState(defalutStatesortUp);
        roomInfoList.Sort(sortRoom);
        CommonManager.Instance.openLoading(5.0f);
        refreshRollRect(roomInfoList, true);
        changeSortArrowHighColor(StateSortBtn, defalutStatesortUp);
    }

    /// <summary>
    /// Same flow as the other sort handlers, using room ids.
    /// </summary>
    void IdSortHandler()
    {
        Scene.playBtnSound(BtnSounds.MainClick);
        defalutIdsortUp = !defalutIdsortUp;
        SortRoomById sortRoom = new SortRoomById(defalutIdsortUp);
        roomInfoList.Sort(sortRoom);
        CommonManager.Instance.openLoading(5.0f);
        refreshRollRect(roomInfoList,true);
        changeSortArrowHighColor(IdSortBtn, defalutIdsortUp);
    }

    /// <summary>
    /// Walks the mode tree below mode 1, skipping closed modes and mode 1004, and collects each
    /// open sub-mode as a raceType and subRaceType pair. It uses the same virtual-mode mapping as
    /// onCreateButtonClick. It then labels the template as the all-modes entry and clones one item
    /// per pair, one per frame.
    /// </summary>
    IEnumerator createFreeModleSelectRender()
    {
        clearFreeModelItems();
        ArrayList AllList = new ArrayList();
        ArrayList part2list = LobbyManager.Instance.getSubModeDpByGameMode(1);
        int i = 0;
        foreach (GameModeRuleVO part2GameMode in part2list)
        {
            if (!part2GameMode.IsOpen || part2GameMode.id == 1004)
                continue;
            ArrayList part3list = LobbyManager.Instance.getSubModeDpByGameMode(part2GameMode.id);

            foreach (GameModeRuleVO part3GameMode in part3list)
            {
                if (!part3GameMode.IsOpen)
                    continue;
                var tGameMode = LobbyManager.Instance.gameModelProxy[part2GameMode.id] as GameModeRuleVO;
                var temp = new allRaceType(0, 0);
                // A virtual parent makes the child the race type, so the pair matches how rooms of
                // that mode are stored.
                if (tGameMode.Virtual)
                {
                    temp.raceType = part3GameMode.id;
                    temp.subRaceType = 0;
                }
                else
                {
                    temp.raceType = part2GameMode.id;
                    temp.subRaceType = part3GameMode.id;
                }
                AllList.Add(temp);
            }
        }
        MapModleItem.transform.GetComponent<Button>().onClick.AddListener(()=> { onAllModeClick(); });
        MapModleItem.transform.FindChild("ModelName").GetComponent<Text>().text = "全部模式";
        // The first yield lets a frame pass before cloning starts, and the yield inside the loop
        // spreads the cloning over one frame per item.
        yield return null;
        foreach (allRaceType tmpAllRaceType in AllList)
        {
            GameObject obj = (GameObject)Instantiate(MapModleItem);
            mapModleItems.Add(obj);
            obj.transform.SetParent(MapSortGrid.transform);
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            obj.name = "mapsortitem" + i;
            
            obj.transform.FindChild("ModelName").GetComponent<Text>().text = LobbyManager.Instance.refreshSubGameMode(tmpAllRaceType.raceType, tmpAllRaceType.subRaceType);
            obj.transform.GetComponent<Button>().onClick.AddListener(() =>
            {
                Scene.playBtnSound(BtnSounds.MainClick);
                currSelectType = tmpAllRaceType;
                ModelSelect.SetActive(false);
                refreshRollRect(roomInfoList, true);
            });
            ++i;
            yield return null;
        }
    }

   

    /// <summary>
    /// Returns the same list when no filter is set, and otherwise a new list with only rooms whose
    /// raceType and subRaceType both match.
    /// </summary>
    ArrayList GetSelectModelList(ArrayList _roomList)
    {
        if (currSelectType == null)
            return _roomList; // 全部
        ArrayList MapList = new ArrayList();
        foreach (ClientRoom room in _roomList)
        {
            if (room.raceType == currSelectType.raceType &
                room.subRaceType == currSelectType.subRaceType)
            {
                MapList.Add(room);
            }
        }
        return MapList;
    }

    /// <summary>
    /// While a search text is set it returns false, so rooms added live do not appear among search
    /// results.
    /// </summary>
    bool bIsCurrRoomType(ClientRoom room)
    {
        if(SearchId != null && SearchId.text != "")
            return false;
        if (currSelectType == null)
            return true; // 全部
        if (room.raceType == currSelectType.raceType &
            room.subRaceType == currSelectType.subRaceType)
        {
            return true;
        }
        return false;
    }
}
}
