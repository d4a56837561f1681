/*
 * Lets the user edit an existing lobby room's mode, map, rule and team-limit settings, then sends
 * the result to the server. Edits go into a staging RoomInfo (newRoom) that is copied from
 * LobbyManager.Instance.RoomInfo in Start, and they reach the shared room only when the user
 * confirms. Awake looks up the UI objects by name and builds the base-mode list. Start then calls
 * initModelstate, which chains selectBaseItem → refreshChildModelRender and selectChildItem →
 * updateMapCombox, updateRuleCombox and refeshMapRender, and finally selectMapItem. The selected
 * base and child mode ids are shared by all these steps and drive the lookups in gameModelProxy
 * and mapSortProxy.
 */
using Loader;
using SSJJ.Model;
using SSJJ.Manager;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;
using System;

namespace SSJJ.Lobby {

    /// <summary>
    /// Attached to the room-settings panel. Any cancel or rejected confirm returns the lobby to the
    /// InRoom state, and newRoom is written back only by OnUpdateRoomClick.
    /// </summary>
    public class CountryRoomSettingUI : MonoBehaviour
    {
        /// <summary>
        /// Used for button sounds, alerts and leaving this screen through setGotoScene.
        /// </summary>
        public LobbyScene Scene;
        Color alpah0 = new Color(255, 255, 255, 0);
        /// <summary>
        /// Assigned to each child-mode icon in LoadSprites once its sprite has been loaded.
        /// </summary>
        Color alpah100 = new Color(255, 255, 255, 255);
        /// <summary>
        /// Staging copy edited by every selection handler. It is copied into the shared RoomInfo
        /// only in OnUpdateRoomClick, so cancelling discards it.
        /// </summary>
        RoomInfo newRoom = new RoomInfo();
        bool bChangeMap = false;
        GameObject roomMaster;
        Button CancelBtn;
        Button SureBtn;
        Image RaceCombox;
        Image MapCombox;
        GameObject limitCombox;
        GameObject ruleCombox;
        /// <summary>
        /// Clones of baseRoleItem. The template itself stays hidden and is never added to this
        /// list.
        /// </summary>
        private List<GameObject> baseItems = new List<GameObject>();
        GameObject baseList;
        GameObject baseRoleItem;
        GameObject baseGrid;
        private List<GameObject> childItems = new List<GameObject>();
        GameObject childList;
        GameObject childRoleItem;
        GameObject childGrid;
        private List<GameObject> mapItems = new List<GameObject>();

        GameObject mapList;//地图选择区域GameObject
        GameObject mapRoleItem;//地图选择Item GameObject
        GameObject mapGrid;//放置地图Item的Grid GameObject
        /// <summary>
        /// Written by initModelstate, updateMapCombox and the map item click handlers.
        /// updateMapByMaster copies it into newRoom.sceneId.
        /// </summary>
        private int selectMapId = 0;//选择的地图Id
        private int mapChangeId = 0;
        GameObject ruleComboItem;
        Button ruleBtn;
        GameObject rulegrid;

        GameObject limitComboItem;
        Button limitBtn;
        int seleceRoomId = 0;
        /// <summary>
        /// Name colour for a map item that is not selected. selectMapItem restores it when an item
        /// loses its highlight.
        /// </summary>
        Color mapNameColor = new Color(201 / 255.0f, 201 / 255.0f, 201 / 255.0f, 255 / 255.0f);
        /// <summary>
        /// Together with seleceChildModeId, these are ids into gameModelProxy. A child id of 0
        /// means no child is selected, and several lookups then fall back to the base id.
        /// </summary>
        int seleceBaseModeId = 0;
        int seleceChildModeId = 0;
        /// <summary>
        /// Entries of the rule dropdown. They are destroyed and rebuilt each time the dropdown
        /// opens.
        /// </summary>
        List<GameObject> ruleValueComboItems = new List<GameObject>();
        GameObject limitgrid;
        
        private int touchItemID = 0;
        /// <summary>
        /// These hold indices into baseItems, childItems and mapItems for the highlighted entry.
        /// The child and map indices return to 0 whenever their lists are cleared.
        /// </summary>
        private int baseTouchItemID = 0;
        private int childTouchItemID = 0;
        private int mapTouchItemID = 0;
        /// <summary>
        /// Index 0 holds a localized string and indices 1 and 2 hold the two COUNTRY_LOGIN entries.
        /// clickLimitItem treats index 0 as "no opposing country".
        /// </summary>
        string[] LimitListStr = new string[3];//限制队伍数组
        /// <summary>
        /// Keyed by index into LimitListStr. The user's own country is skipped, so the keys may not
        /// be contiguous.
        /// </summary>
        Hashtable limitCombItems = new Hashtable();

        Button ObserverBtn1;
        Button ObserverBtn2;
        GameObject ObserverObj;
        Button AutoAimBtn1;
        Button AutoAimBtn2;
        GameObject AutoAimObj;
        private RawImage RawImageBG;
        private string getStr(int id)
        {
            return LanguageManager.GetString(id);
        }
        /// <summary>
        /// Must finish before Start, because Start and initModelstate use roomMaster, the dropdown
        /// objects and baseItems resolved here.
        /// </summary>
        public void Awake()
        {
            // Fills the limit choices before any limit text is built, because getNewRoomLimitStr
            // falls back to LimitListStr[0].
            LimitListStr[0] = getStr(787);
            LimitListStr[1] = Constant.COUNTRY_LOGIN[0];
            LimitListStr[2] = Constant.COUNTRY_LOGIN[1];
            CancelBtn = ObjectUtility.FindComponent<Button>("CancelBtn");
            CancelBtn.onClick.AddListener(onExitButtonClick);
            SureBtn = ObjectUtility.FindComponent<Button>("SureBtn");
            SureBtn.onClick.AddListener(onSureBtnClick);
            roomMaster = ObjectUtility.FindObject("roomMaster");
            ruleBtn = roomMaster.transform.Find("ruleBtn").GetComponent<Button>();
            limitBtn = roomMaster.transform.Find("limiBttn").GetComponent<Button>();
            limitBtn.onClick.AddListener(() => limitMasterBtn());
            ruleBtn.onClick.AddListener(() => ruleMasterBtn());
            rulegrid = ObjectUtility.FindObject("rulegrid");
            limitgrid = ObjectUtility.FindObject("limitgrid");
            RaceCombox = ObjectUtility.FindComponent<Image>("RaceCombox");
            MapCombox = ObjectUtility.FindComponent<Image>("MapCombox");
            limitCombox = ObjectUtility.FindObject("limitCombox");
            ruleCombox = ObjectUtility.FindObject("ruleCombox");
            limitComboItem = ObjectUtility.FindObject("limitItem");
            ruleComboItem = ObjectUtility.FindObject("ruleItem");
            // The dropdown panels use the same toggles as their header buttons, so clicking an
            // open panel's background closes it.
            ruleCombox.GetComponent<Button>().onClick.AddListener(() => ruleMasterBtn());
            limitCombox.GetComponent<Button>().onClick.AddListener(() => limitMasterBtn());
            // Both dropdowns start closed. The toggle handlers decide their next state from
            // activeSelf.
            limitCombox.SetActive(false);
            ruleCombox.SetActive(false);
            baseItems = new List<GameObject>();
            baseList = ObjectUtility.FindObject("BaseModel");
            baseGrid = baseList.transform.Find("BaseModelGrid").gameObject;
            baseRoleItem = baseList.transform.Find("BaseModelGrid/BaseModelItem").gameObject;
            childItems = new List<GameObject>();
            childList = ObjectUtility.FindObject("SelectChildMode");
            childGrid = childList.transform.Find("childModelGrid").gameObject;
            childRoleItem = childList.transform.Find("childModelGrid/ChildModelItem").gameObject;
            // The template is hidden so it never shows as a real entry. refreshChildModelRender
            // briefly shows it while cloning, so the clones start active.
            childRoleItem.gameObject.SetActive(false);
            mapItems = new List<GameObject>();
            mapList = ObjectUtility.FindObject("selectMap");
            mapGrid = mapList.transform.Find("mapGrid").gameObject;
            mapRoleItem = mapList.transform.Find("mapGrid/mapItem").gameObject;
            mapRoleItem.gameObject.SetActive(false);
            // Paired with the removal in OnDestroy, so the event source does not keep calling this
            // component after it has been destroyed.
            EventManager.Instance.Event += eventHandler;
            RawImageBG = ObjectUtility.FindComponent<RawImage>("RawImageBG");
            // Built here rather than in Start so that initModelstate's selectBaseItem(0) finds
            // baseItems already filled.
            createBaseModelRender();
        }
        void RuleSelect(bool OnObserver)
        {
        }
        /// <summary>
        /// Shows the current room's settings on the header buttons, copies the editable fields into
        /// newRoom, then restores the selection state through initModelstate.
        /// </summary>
        public void Start()
        {
            LobbyManager.Instance.Scene.setTopTitle(getStr(448), "");

            var roomInfo = LobbyManager.Instance.RoomInfo;
            // A non-zero subRaceType takes precedence. For example, raceType 1002 with subRaceType
            // 3 formats the rule text for mode 3.
            var raceType = (roomInfo.subRaceType == 0) ? roomInfo.raceType : roomInfo.subRaceType;
            Text RuleText = roomMaster.transform.Find("ruleBtn/RuleText").GetComponent<Text>();
            // getRuleText returns a format string, and ruleValue fills its placeholder.
            roomMaster.transform.Find("ruleBtn/RuleText").GetComponent<Text>().text = string.Format(LobbyManager.Instance.getRuleText(raceType, roomInfo.ruleType), roomInfo.ruleValue);
            roomMaster.transform.Find("limiBttn/LimitText").GetComponent<Text>().text = getNewRoomLimitStr(roomInfo);
            roomMaster.transform.Find("BotObj/BotLvBtn/BotLvText").GetComponent<Text>().text = roomInfo.getBotLevelName(0);
            roomMaster.transform.Find("BotObj/BotWeaponBtn/BotWeaponText").GetComponent<Text>().text = roomInfo.getBotWeaponName(0);

            // battleTeamName is not copied here. initModelstate sets it after the selection calls
            // have run.
            newRoom.roomName = roomInfo.roomName;
            newRoom.ruleType = roomInfo.ruleType;
            newRoom.ruleValue = roomInfo.ruleValue;
            newRoom.sceneId = roomInfo.sceneId;
            newRoom.subRaceType = roomInfo.subRaceType;
            newRoom.raceType = roomInfo.raceType;
            newRoom.gameLimitNumber = roomInfo.gameLimitNumber;
            newRoom.botLevel = roomInfo.botLevel;
            newRoom.botWeapon = roomInfo.botWeapon;
            initModelstate();
        }
        /// <summary>
        /// Works out which base and child mode the room uses, re-selects the first entries of the
        /// rebuilt lists, then puts back the room's own race and rule values that those selections
        /// overwrote.
        /// </summary>
        public void initModelstate()
        {
            RoomInfo roomInfo = LobbyManager.Instance.RoomInfo;
            int i = 0;
            int childModelId = 0;
            int selectRaceType = 0;
            GameModeRuleVO childModelVO;
            GameModeRuleVO baseModelVO;

            // With no sub race, raceType is itself the child mode and its parentId gives the base
            // mode. Otherwise subRaceType is the child and its parent is the base.
            if (roomInfo.subRaceType == 0)
            {
                childModelVO = (GameModeRuleVO)LobbyManager.Instance.gameModelProxy[roomInfo.raceType];
                baseModelVO = (GameModeRuleVO)LobbyManager.Instance.gameModelProxy[childModelVO.parentId];
                
                seleceChildModeId = roomInfo.raceType;
                selectRaceType = roomInfo.raceType;
                seleceBaseModeId = baseModelVO.id;
            }
            else
            {
                childModelVO = (GameModeRuleVO)LobbyManager.Instance.gameModelProxy[roomInfo.subRaceType];
                baseModelVO = (GameModeRuleVO)LobbyManager.Instance.gameModelProxy[childModelVO.parentId];
               
                seleceBaseModeId = childModelVO.parentId;
                seleceChildModeId = roomInfo.subRaceType;
                selectRaceType = roomInfo.subRaceType;
            }
            ArrayList baseDp = LobbyManager.Instance.getSubModeDpByGameMode(1);
            int itemId = 0;
            // This literal matches the name OnUpdateRoomClick gives a room saved with base mode
            // 1004, so that base id is restored here. Both branches then select the first base
            // item.
            if (roomInfo.roomName == "自动开火房间")
            {
                seleceBaseModeId = 1004;
                itemId = 0;
                selectBaseItem(0);
            }
            else
            {
                itemId = 0;
                selectBaseItem(0);
            }
           
            itemId = 0;
            // selectBaseItem rebuilds the child list and resets seleceChildModeId to 0, so the
            // room's child id is restored before the child is selected.
            seleceChildModeId = selectRaceType;
            ArrayList childDp = LobbyManager.Instance.getSubModeDpByGameMode(seleceBaseModeId);
            // This overwrites newRoom's race fields, scene, player limit and rule with defaults
            // for the mode, and it rebuilds the map list.
            selectChildItem(0);
            
            
            itemId = 0;
            //地图选择初始化
            int curModeId = (seleceChildModeId > 0) ? seleceChildModeId : seleceBaseModeId;
            Hashtable mapSortTable = (Hashtable)(LobbyManager.Instance.mapSortProxy[curModeId]);
            Hashtable mapTable = (Hashtable)mapSortTable["mapList"];
            // A mode with no maps stops here, so the restores of newRoom below do not run.
            if (mapTable.Count == 0)
            {
                return;
            }
            // refeshMapRender only creates items for the room's current scene, so item 0 is the
            // current map.
            selectMapId = roomInfo.sceneId;
            selectMapItem(0);
            // These undo the defaults picked by selectChildItem and updateRuleCombox(true).
            // Passing false below then only refreshes the rule text.
            newRoom.subRaceType = roomInfo.subRaceType;
            newRoom.ruleType = roomInfo.ruleType;
            newRoom.ruleValue = roomInfo.ruleValue;
            newRoom.raceType = roomInfo.raceType;
            newRoom.battleTeamName = roomInfo.battleTeamName;
            updateRuleCombox(false);
        }
        public void Update()
        {

        }

        private void eventHandler(string name, object args)
        {
        }
        /// <summary>
        /// Removes the handler added in Awake.
        /// </summary>
        public void OnDestroy()
        {
            EventManager.Instance.Event -= eventHandler;
        }
        /// <summary>
        /// Copies newRoom into the shared RoomInfo and sends it as the only element of the argument
        /// list in the "updateRoom" remote call. Changing into race type 2003 from any other race
        /// is rejected with an alert before anything is written.
        /// </summary>
        private void OnUpdateRoomClick()
        {
            RoomInfo roomInfo = LobbyManager.Instance.RoomInfo;
            if (roomInfo.raceType != newRoom.raceType && newRoom.raceType == 2003)
            {
                Scene.ShowAlert("不能从其他模式切换到人机模式！");
                return;
            }
            ArrayList para = new ArrayList();
            roomInfo.raceType = newRoom.raceType;
            roomInfo.subRaceType = newRoom.subRaceType;
            roomInfo.sceneId = newRoom.sceneId;
            roomInfo.gameLimitNumber = newRoom.gameLimitNumber;
            roomInfo.battleTeamName = newRoom.battleTeamName;
            // Race types 9 and 10 carry no rule, and updateRuleCombox disables the rule button for
            // them.
            if (newRoom.raceType == 9 || newRoom.raceType == 10)
            {
                roomInfo.ruleType = 0;
                roomInfo.ruleValue = 0;
            }
            else
            {
                roomInfo.ruleType = newRoom.ruleType;
                roomInfo.ruleValue = newRoom.ruleValue;
            }
            // The room name depends on the mode. Base 1004 gets the literal that initModelstate
            // checks for. Race 2003 gets localized string 390 plus the bot level name, and its
            // player limit is halved by integer division, so 10 becomes 5 and 9 becomes 4. Every
            // other mode gets a fixed name.
            if (seleceBaseModeId == 1004)
                roomInfo.roomName = "自动开火房间";
            else if (roomInfo.raceType == 2003)
            {
                roomInfo.roomName = LanguageManager.GetString(390) + "-" + newRoom.getBotLevelName(0);
                roomInfo.gameLimitNumber = roomInfo.gameLimitNumber / 2;
            }
            else
                roomInfo.roomName = "普通房间";
            roomInfo.botLevel = newRoom.botLevel;
            roomInfo.botWeapon = newRoom.botWeapon;
            para.Add(roomInfo);
            LobbyManager.Instance.callRemoteRoom("updateRoom", para);

        }
        /// <summary>
        /// The caller sets seleceChildModeId first. If the base mode is Virtual, the child id
        /// becomes raceType and subRaceType is 0. Otherwise the base id is raceType and the child
        /// id is subRaceType, so base 1002 with child 3 gives raceType 1002 and subRaceType 3. Map
        /// limits, the default rule and the map list are then recomputed, in that order.
        /// </summary>
        public void selectChildItem(int id)
        {
            Scene.playBtnSound(Sound.BtnSounds.MainClick);
            // Child 3 of each item is its selection marker. It is moved from the previously
            // touched item to the new one.
            childItems[childTouchItemID].transform.GetChild(3).gameObject.SetActive(false);
            childTouchItemID = id;
            childItems[childTouchItemID].transform.GetChild(3).gameObject.SetActive(true);
            GameModeRuleVO baseModelVO = (GameModeRuleVO)LobbyManager.Instance.gameModelProxy[seleceBaseModeId];
            if (baseModelVO.Virtual)
            {
                newRoom.raceType = seleceChildModeId;
                newRoom.subRaceType = 0;
            }
            else
            {
                newRoom.raceType = seleceBaseModeId;
                newRoom.subRaceType = seleceChildModeId;
            }


            updateMapCombox();
            updateRuleCombox(true);
            refeshMapRender();
        }

        /// <summary>
        /// The caller sets seleceBaseModeId first. Children 0 and 1 are the unselected and selected
        /// visuals, and they are swapped on the old and new items. newRoom is left unchanged until
        /// a child mode is picked.
        /// </summary>
        public void selectBaseItem(int id)
        {
            Scene.playBtnSound(Sound.BtnSounds.MainClick);
            baseItems[baseTouchItemID].transform.GetChild(0).gameObject.SetActive(true);
            baseItems[baseTouchItemID].transform.GetChild(1).gameObject.SetActive(false);
            baseTouchItemID = id;
            baseItems[baseTouchItemID].transform.GetChild(1).gameObject.SetActive(true);
            baseItems[baseTouchItemID].transform.GetChild(0).gameObject.SetActive(false);

            // Clears the child and map lists, so a child must be selected again before a map list
            // exists.
            refreshChildModelRender();

        }
        /// <summary>
        /// Unity's Destroy takes effect later in the frame, but the list is cleared at once so that
        /// new indices restart at 0.
        /// </summary>
        void clearMapItems()
        {
            for (int i = 0; i < mapItems.Count; i++)
            {
                Destroy(mapItems[i]);
            }
            mapItems.Clear();
            mapTouchItemID = 0;
        }
        void clearChildItems()
        {
            for (int i = 0; i < childItems.Count; i++)
            {
                Destroy(childItems[i]);
            }
            childItems.Clear();
            childTouchItemID = 0;
        }
        /// <summary>
        /// Clearing is needed before rebuilding, because Hashtable.Add throws on a key that is
        /// already present.
        /// </summary>
        public void clearLimitItmes()
        {
            foreach (DictionaryEntry item in limitCombItems)
            {
                Destroy(item.Value as GameObject);
            }
            limitCombItems.Clear();
        }
        public void clearBaseItems()
        {
            for (int i = 0; i < baseItems.Count; i++)
            {
                Destroy(baseItems[i]);
            }
            baseItems.Clear();
        }

        /// <summary>
        /// Looks up the current mode's "mapList" table of scene ids. If the room's current sceneId
        /// is among them it becomes selectMapId; otherwise the previous selectMapId stays. With an
        /// empty table, newRoom is left untouched.
        /// </summary>
        void updateMapCombox()
        {
            int curModeId = (seleceChildModeId > 0) ? seleceChildModeId : seleceBaseModeId;
            Hashtable mapSortTable = (Hashtable)(LobbyManager.Instance.mapSortProxy[curModeId]);
            Hashtable mapTable = (Hashtable)mapSortTable["mapList"];
            if (mapTable.Count == 0)
            {
                return;
            }
            RoomInfo roomInfo = LobbyManager.Instance.RoomInfo;
            foreach (string key in mapTable.Keys)
            {
                if (Convert.ToInt16(mapTable[key]) == roomInfo.sceneId)
                {
                    selectMapId = Convert.ToInt16(mapTable[key]);
                    break;
                }
            }
            updateMapByMaster();
         }
        /// <summary>
        /// Selecting a map resets the player limit to that map's default, and checklimit later
        /// tests the teams against this value.
        /// </summary>
        void updateMapByMaster()
        {
            newRoom.sceneId = selectMapId;
            newRoom.gameLimitNumber = LobbyManager.Instance.getMapById(selectMapId).defaultPlayerNum;
        }

        /// <summary>
        /// Some scene ids reuse another scene's icon. The result is inserted into the
        /// "mapIcon_&lt;id&gt;d" sprite name, so 43 gives "42" while any unlisted id, such as 12,
        /// gives "12". None of the replacement ids matches a later check, so at most one
        /// replacement applies.
        /// </summary>
        private string mapIconCheck(int sceneId)
        {
            string MId = sceneId.ToString();
            if (MId == "50")
            {
                MId = "9";
            }
            if (MId == "43")
            {
                MId = "42";
            }
            if (MId == "48")
            {
                MId = "17";
            }
            if (MId == "44")
            {
                MId = "7";
            }
            return MId;
        }
        void createBotLvItem()
        {
        }
        void createBotWeaponItem()
        {
        }
        /// <summary>
        /// Rebuilds the limit dropdown from LimitListStr, skipping the entry equal to the user's
        /// country, and highlights the entry whose text matches the current limit. The height is 5
        /// + 67 per entry, so two entries give 139 and the background gets 158.
        /// </summary>
        void createLimitItem()
        {
            clearLimitItmes();
            limitComboItem.SetActive(true);
        
            for (int i = 0; i < LimitListStr.Length; i++)
            {      
                if (LimitListStr[i] == LobbyManager.Instance.userInfo.countryName())
                    continue;
                var limitItem = GameObject.Instantiate(limitComboItem);
                limitItem.transform.SetParent(limitComboItem.transform.parent);
                limitItem.transform.localScale = Vector3.one;
                limitItem.name = "limitItem" + i;
                limitCombItems.Add(i, limitItem);
                limitItem.transform.Find("Text").GetComponent<Text>().text = Constant.getCountryStr(LimitListStr[i]);
                // A per-iteration copy is needed because the for loop's i is shared across
                // iterations. A listener capturing i directly would see its final value, 3.
                int ComboId = i;
                 limitItem.GetComponent<Button>().onClick.AddListener(() => clickLimitItem(ComboId));
                if (getNewRoomLimitStr(newRoom)== Constant.getCountryStr( LimitListStr[i]))
                {
                    limitItem.transform.Find("gradientImg1").gameObject.SetActive(true);
                    limitItem.GetComponent<Image>().sprite = Loader.AssetManager.GetSprite("Scenes/scene_lobby_hall", "settingrulebg", null);
                }
                else {
                    limitItem.transform.Find("gradientImg1").gameObject.SetActive(false);
                }
            }
            // The template is hidden again after cloning, so only the clones stay visible.
            limitComboItem.SetActive(false);
            var imgH = 5 + limitCombItems.Count * 67;
            limitgrid.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(236, imgH);
            limitgrid.transform.parent.Find("bg").transform.GetComponent<RectTransform>().sizeDelta = new Vector2(236, imgH + 19);


        }
        /// <summary>
        /// Reads a battleTeamName in the "&lt;own&gt;.VS.&lt;other&gt;" form built by
        /// clickLimitItem and returns the display text of the side that is not the user's country.
        /// For user "A", the name "A.VS.B" splits into ["A","VS","B"], str[0] equals "A", so the
        /// result is getCountryStr("B"). A name without "VS" returns LimitListStr[0] unchanged.
        /// </summary>
        private string getNewRoomLimitStr(RoomInfo newroom)
        {
            var limitTeamStr = LimitListStr[0];
            if (newroom.battleTeamName.Contains("VS"))
            {
                var str = newroom.battleTeamName.Split('.');
                if (str[0] != null && str[0] != LobbyManager.Instance.userInfo.countryName())
                {
                    limitTeamStr = Constant.getCountryStr(str[0]);
                    
                }else if (str[2] != null && str[2] != LobbyManager.Instance.userInfo.countryName())
                {
                    limitTeamStr = Constant.getCountryStr(str[2]);
                }
            }
            return limitTeamStr;
        }
        /// <summary>
        /// Index 0, or the user's own country, leaves only the user's country in battleTeamName.
        /// Any other index builds "&lt;own&gt;.VS.&lt;chosen&gt;". The header text is then
        /// refreshed and the dropdown closed.
        /// </summary>
        void clickLimitItem(int indexId)
        {
            Scene.playBtnSound(Sound.BtnSounds.MainClick);
            if(indexId != 0 && LimitListStr[indexId] != LobbyManager.Instance.userInfo.countryName())
            {
                newRoom.battleTeamName = LobbyManager.Instance.userInfo.countryName() + ".VS." + LimitListStr[indexId];
            }else
            {
                newRoom.battleTeamName = LobbyManager.Instance.userInfo.countryName();
            }
          
            roomMaster.transform.Find("limiBttn/LimitText").GetComponent<Text>().text = getNewRoomLimitStr(newRoom);

            changeBtnArrow(limitBtn, false);
            limitCombox.gameObject.SetActive(false);
        }
        /// <summary>
        /// Closes the rule dropdown (argument 2 spares this one), rebuilds the entries on every
        /// click, then flips the arrow and visibility to the state the panel is about to take.
        /// </summary>
        void limitMasterBtn()
        {
            Scene.playBtnSound(Sound.BtnSounds.MainClick);
            closeCombox(2);
            createLimitItem();
            changeBtnArrow(limitBtn, !limitCombox.gameObject.activeSelf);
            limitCombox.gameObject.SetActive(!limitCombox.gameObject.activeSelf);
        }
        /// <summary>
        /// Disables the rule button for race types 9, 10 and 34. When the mode has changed, the
        /// first entry the Hashtable enumerates becomes the default rule; Hashtable enumeration
        /// order does not follow insertion order. The text is then rebuilt with the sub race if one
        /// is set.
        /// </summary>
        private void updateRuleCombox(bool bChangeModel)
        {
            if (newRoom.raceType == 9 || newRoom.raceType == 10 || newRoom.raceType == 34)
            {
                roomMaster.transform.Find("ruleBtn").GetComponent<Button>().enabled = false;
            }else
            {
                roomMaster.transform.Find("ruleBtn").GetComponent<Button>().enabled = true;
            }
            
            if (bChangeModel)
            {
                Hashtable baseRuleList = LobbyManager.Instance.getRulesList((seleceChildModeId > 0) ? seleceChildModeId : seleceBaseModeId);
                foreach (DictionaryEntry item in baseRuleList)
                {
                    newRoom.ruleType = Convert.ToInt16(item.Key);
                    newRoom.ruleValue = Convert.ToInt16(item.Value);
                    break;
                }
            }
            int raceType = (newRoom.subRaceType != 0) ? newRoom.subRaceType : newRoom.raceType;
            roomMaster.transform.Find("ruleBtn/RuleText").GetComponent<Text>().text = string.Format(LobbyManager.Instance.getRuleText(raceType, newRoom.ruleType), newRoom.ruleValue);
        }
        /// <summary>
        /// Argument 1 keeps the rule dropdown and 2 keeps the limit dropdown. Any other value
        /// closes both, and each closed dropdown's arrow is reset.
        /// </summary>
        private void closeCombox(int comboxId)
        {
            if (comboxId != 1)
            {
                if (ruleCombox.gameObject.activeSelf)
                {
                    changeBtnArrow(ruleBtn, false);
                    ruleCombox.gameObject.SetActive(false);
                }
            }
            if (comboxId != 2)
            {
                if (limitCombox.gameObject.activeSelf)
                {
                    changeBtnArrow(limitBtn, false);
                    limitCombox.gameObject.SetActive(false);
                }
            }
        }
        void BotLvMasterBtn()
        {
        }

        void BotWeaponMasterBtn()
        {
        }

        /// <summary>
        /// Flips the arrow vertically through its Y scale: true gives 1 and false gives -1.
        /// </summary>
        void changeBtnArrow(Button btnObj, bool State)
        {
            btnObj.transform.Find("BtnArrow").transform.GetComponent<RectTransform>().localScale = new Vector3(1, (State == true) ? 1 : -1, 1);
        }
        /// <summary>
        /// Toggles the rule dropdown. Opening it rebuilds the entries for every rule type of the
        /// current mode. Each type can add several value entries, so the height uses the entry
        /// count: 4 entries give 5 + 4·67 = 273, and the background gets 292.
        /// </summary>
        void ruleMasterBtn()
        {
            Scene.playBtnSound(Sound.BtnSounds.MainClick);
            closeCombox(1);
            if (ruleCombox.gameObject.active)
            {
                changeBtnArrow(ruleBtn, false);
                ruleCombox.SetActive(false);
            }
            else
            {
                changeBtnArrow(ruleBtn, true);
                ruleCombox.SetActive(true);
                clearRuleValueItems();
                Hashtable ruleList = LobbyManager.Instance.getRulesList((newRoom.subRaceType > 0) ? newRoom.subRaceType : newRoom.raceType);
                int j = 0;
                foreach (DictionaryEntry item in ruleList)
                {
                    int ruleType = Convert.ToInt16(item.Key);
                    addRuleTypeItem(ruleType, ruleList.Count);
                    j++;
                }
                int imgH = 5 + ruleValueComboItems.Count * 67;
                rulegrid.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(236, imgH);
                rulegrid.transform.parent.Find("bg").transform.GetComponent<RectTransform>().sizeDelta = new Vector2(236, imgH + 19);
            }
        }
        /// <summary>
        /// Adds one entry per allowed value of the rule type, looking the values up by
        /// newRoom.raceType. ruleValue and ruleType1 are declared per iteration, so each listener
        /// writes its own pair into newRoom before closing the dropdown. The entry matching the
        /// current rule is highlighted.
        /// </summary>
        void addRuleTypeItem(int ruleType, int TypeCount)
        {
            int ruleType1 = ruleType;
            ruleComboItem.SetActive(true);
            ArrayList ruleValuesActList = LobbyManager.Instance.getRuleValueDp(newRoom.raceType, ruleType1);
            if (ruleValuesActList.Count > 0)
            {
                for (int i = 0; i < ruleValuesActList.Count; i++)
                {
                    // When the mode has two or more rule types, type 2 drops its values at
                    // positions 2 and 3. With five values, only positions 0, 1 and 4 get entries.
                    if ((TypeCount >= 2) && (ruleType1 == 2 && ((i == 2) || (i == 3)))) continue;
                    GameObject ruleItem = GameObject.Instantiate(ruleComboItem);
                    ruleItem.transform.SetParent(ruleComboItem.transform.parent);
                    ruleItem.name = "ruleItem" + i;
                    ruleItem.transform.localScale = Vector3.one;
                    ruleValueComboItems.Add(ruleItem);
                    int ruleValue = Convert.ToInt16(ruleValuesActList[i]);
                    int raceType = (newRoom.subRaceType != 0) ? newRoom.subRaceType : newRoom.raceType;
                    ruleItem.transform.Find("Text").GetComponent<Text>().text = string.Format(LobbyManager.Instance.getRuleText(raceType, ruleType1), ruleValue);
                    ruleItem.GetComponent<Button>().onClick.AddListener(delegate () { newRoom.ruleValue = ruleValue; newRoom.ruleType = ruleType1; clickRuleValueItem(); });
                    if (ruleType1 == newRoom.ruleType && ruleValue == newRoom.ruleValue)
                    {
                        ruleItem.transform.Find("gradientImg1").gameObject.SetActive(true);
                        ruleItem.GetComponent<Image>().sprite = null;
                    }
                    else
                    {
                        ruleItem.transform.Find("gradientImg1").gameObject.SetActive(false);
                    }
                }
            }
            ruleComboItem.SetActive(false);

        }
        /// <summary>
        /// Creates one item for each base mode that is open and has id 1002. The click handler sets
        /// seleceBaseModeId before calling selectBaseItem, so the child list is rebuilt for that
        /// mode. The auto-fire markers stay visible only for id 1004.
        /// </summary>
        void createBaseModelRender()
        {

            clearBaseItems();
            RoomInfo roomInfo = LobbyManager.Instance.RoomInfo;
            ArrayList baseDp = LobbyManager.Instance.getSubModeDpByGameMode(1);
            int itemId = 0;
            baseRoleItem.SetActive(true);
            foreach (GameModeRuleVO item in baseDp)
            {
                if (!item.IsOpen) continue;
                if (item.id != 1002) continue;

                GameObject modeBaseItem = GameObject.Instantiate(baseRoleItem);
                baseItems.Add(modeBaseItem);
                modeBaseItem.transform.SetParent(baseGrid.transform);
                modeBaseItem.transform.localScale = Vector3.one;
                modeBaseItem.name = "baseItem" + itemId;
                int tempid = itemId;

                int modeId = item.id;
                modeBaseItem.transform.FindChild("noSelectBaseItem/BaseName").GetComponent<Text>().text = item.nameCode;
                modeBaseItem.transform.FindChild("selectBaseItem/BaseName").GetComponent<Text>().text = item.nameCode;

                // A new item starts unselected, with its selected visual (child 1) hidden.
                modeBaseItem.transform.GetChild(1).gameObject.SetActive(false);
                modeBaseItem.GetComponent<Button>().onClick.AddListener(delegate () { seleceBaseModeId = modeId; selectBaseItem(tempid); });
                if (item.id != 1004)
                {
                    modeBaseItem.transform.FindChild("selectBaseItem/autoFire").gameObject.SetActive(false);
                    modeBaseItem.transform.FindChild("noSelectBaseItem/autoFire").gameObject.SetActive(false);
                }
                itemId++;
            }
            // The height is 98 per entry of baseDp, and entries skipped by the filters above still
            // count.
            baseGrid.GetComponent<RectTransform>().sizeDelta = new Vector2(303, baseDp.Count * 98);

            baseRoleItem.SetActive(false);
        }

        /// <summary>
        /// Resets the child selection and clears the child and map lists, then creates items for
        /// open child modes of the selected base that have id 3. For base mode 4 the icon id is
        /// shifted: ids 41 to 44 add 11 (42 becomes modelIcon_53d) and other ids add 12 (30 becomes
        /// modelIcon_42d). The sprites are assigned later by the LoadSprites coroutine.
        /// </summary>
        void refreshChildModelRender()
        {
            RoomInfo roomInfo = LobbyManager.Instance.RoomInfo;
            seleceChildModeId = 0;
            clearChildItems();
            clearMapItems();

            ArrayList childModeList = LobbyManager.Instance.getSubModeDpByGameMode(seleceBaseModeId);
            // An empty mode list returns before the template is shown, leaving both lists empty.
            if (childModeList.Count == 0) return;
            int itemId = 0;
            childRoleItem.SetActive(true);

            Dictionary<Image, string> createDic = new Dictionary<Image, string>();
            foreach (GameModeRuleVO item in childModeList)
            {
                if (!item.IsOpen) continue;
                if (item.id != 3) continue;
                GameObject childItem = GameObject.Instantiate(childRoleItem);
                childItems.Add(childItem);
                childItem.transform.SetParent(childGrid.transform);
                childItem.transform.localScale = Vector3.one;
                childItem.name = "childItem" + itemId;
                int tempid = itemId;
                int modeId = item.id;
                int modeid2 = modeId;
                if (seleceBaseModeId == 4)
                {
                    if (modeid2 >= 41 && modeid2 <= 44)
                    {
                        modeid2 = modeid2 + 11;
                    }
                    else
                    {
                        modeid2 = modeid2 + 12;
                    }
                }
                createDic.Add(childItem.transform.FindChild("childNoselect/childIcon").GetComponent<Image>(), "modelIcon_" + (modeid2).ToString() + "d");
                childItem.transform.FindChild("childNoselect/ChildName").GetComponent<Text>().text = item.nameCode;
                createDic.Add(childItem.transform.FindChild("childSelect/childIcon").GetComponent<Image>(), "modelIcon_" + (modeid2).ToString() + "d");
                childItem.transform.FindChild("childSelect/ChildName").GetComponent<Text>().text = item.nameCode;
                childItem.transform.GetChild(3).gameObject.SetActive(false);
                childItem.GetComponent<Button>().onClick.AddListener(delegate () { seleceChildModeId = modeId; selectChildItem(tempid); });
                itemId++;
            }
            // Two columns: 3 items give 6 + ceil(1.5)·120 = 246.
            childGrid.GetComponent<RectTransform>().sizeDelta = new Vector2(406, 6 + (int)Math.Ceiling(childItems.Count / 2.0) * 120);

            childRoleItem.SetActive(false);

            StartCoroutine(LoadSprites("Scenes/scene_lobby_room_icon", createDic));
        }
        /// <summary>
        /// If the bundle is not yet loaded, this waits for AssetManager.LoadBundle and fetches the
        /// bundle again. It then assigns each image its sprite, makes it fully opaque and resizes
        /// it to the sprite's native size.
        /// </summary>
        IEnumerator LoadSprites(string bundleName, Dictionary<Image, string> ImageAndSprites)
        {
            AssetBundle ab = AssetManager.GetBundle(bundleName);
            if (ab == null)
            {
                Debug.Log("StartCoroutine(LoadSprites **Setting,));" + bundleName);
                yield return StartCoroutine(AssetManager.LoadBundle(bundleName, ThreadPriority.High, null));
                ab = AssetManager.GetBundle(bundleName);
            }
            foreach (KeyValuePair<Image, string> item in ImageAndSprites)
            {
                item.Key.sprite = ab.LoadAsset<Sprite>(item.Value);
                item.Key.color = alpah100;
                item.Key.SetNativeSize();
            }
            yield return null;

        }

        /// <summary>
        /// The mode id falls back in order: selected child, selected base, newRoom's sub or race
        /// type, then the shared room's. mapTable maps keys "1", "2", … to scene id strings, where
        /// "0" or a missing key marks an empty slot. Only scenes equal to the room's current
        /// sceneId get an item.
        /// </summary>
        void refeshMapRender()
        {
            RoomInfo roomInfo = LobbyManager.Instance.RoomInfo;
            clearMapItems();
            int curModeId = (seleceChildModeId > 0) ? seleceChildModeId : seleceBaseModeId;
            if (curModeId == 0)
            {
                curModeId = (newRoom.subRaceType > 0) ? newRoom.subRaceType : newRoom.raceType;
            }
            if (curModeId == 0)
            {
                curModeId = (roomInfo.subRaceType > 0) ? roomInfo.subRaceType : roomInfo.raceType;
            }
            Hashtable mapSortTable = (Hashtable)(LobbyManager.Instance.mapSortProxy[curModeId]);
            Hashtable mapTable = (Hashtable)mapSortTable["mapList"];
            if (mapTable.Count == 0)
            {
                return;
            }
            int itemId = 0;           
            int halfLen2 = (int)Math.Ceiling(mapTable.Count / 2.0);
            mapRoleItem.SetActive(true);
            GameObject modeMapItem;
            int tempid2 = 0;
            itemId = 0;
            int mapCount = 0;
            // Counts the real maps so that the loop below stops after exactly that many have been
            // read.
            foreach (DictionaryEntry entry in mapTable)
            {
                string entryValue = entry.Value as string;
                if (entryValue != null && entryValue != "0") mapCount++;
            }
            // tempid2 accumulates skipped empty slots. With "1"→"5", "2"→"0", "3"→"8", mapCount is
            // 2: j=0 reads key 1, and j=1 hits "0" at key 2, so tempid2 becomes 1 and key 3 is
            // read.
            for (int j = 0; j < mapCount; j++)
            {
                string str = "0";
                str = mapTable[(j + 1 + tempid2).ToString()] as string;
                while (str == "0" || str == null)
                {
                    tempid2 += 1;
                    str = mapTable[(j + 1 + tempid2).ToString()] as string;
               }
                int MId = Convert.ToInt16(str);
                //展示对应模式的地图
                if (MId != roomInfo.sceneId) continue;
                modeMapItem = GameObject.Instantiate(mapRoleItem);
                modeMapItem.transform.SetParent(mapGrid.transform);
                modeMapItem.transform.localScale = Vector3.one;
                modeMapItem.name = "mapItems" + j;
                mapItems.Add(modeMapItem);
                
                modeMapItem.transform.Find("mapName").GetComponent<Text>().text = LobbyManager.Instance.getMapName(Convert.ToInt16(str));
                modeMapItem.transform.Find("Image 1").GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_roommap", "mapIcon_" + mapIconCheck(MId) + "d", null);
                modeMapItem.transform.Find("Image 1").GetComponent<Image>().SetNativeSize();
                modeMapItem.transform.GetChild(2).gameObject.SetActive(false);
                int tempid = j;
                modeMapItem.GetComponent<Button>().onClick.AddListener(delegate () { selectMapId = MId; selectMapItem(tempid); selectMapItem(tempid); });
            }
            // Sized with two columns of 134: 5 items give ceil(4/2)·134 = 268.
            mapGrid.GetComponent<RectTransform>().sizeDelta = new Vector2(385, (int)Math.Ceiling((mapItems.Count-1) / 2.0) * 134);
            mapRoleItem.SetActive(false);
        }
        /// <summary>
        /// Ignores ids beyond the list. Otherwise it removes the highlight from the previous item
        /// (hiding child 2 and greying the name), highlights the new one in white, then copies
        /// selectMapId, which the caller has already set, into newRoom.
        /// </summary>
        public void selectMapItem(int id)
        {
            Scene.playBtnSound(Sound.BtnSounds.MainClick);
            if (id >= mapItems.Count) return;
            if (mapItems[mapTouchItemID].transform.GetChild(2).gameObject.active)
            {
                mapItems[mapTouchItemID].transform.Find("mapName").GetComponent<Text>().color = mapNameColor;
                mapItems[mapTouchItemID].transform.GetChild(2).gameObject.SetActive(false);
            }
            mapTouchItemID = id;
            if (!mapItems[mapTouchItemID].transform.GetChild(2).gameObject.active)
            {
                mapItems[mapTouchItemID].transform.GetChild(2).gameObject.SetActive(true);
                mapItems[mapTouchItemID].transform.Find("mapName").GetComponent<Text>().color = Color.white;
            }
            updateMapByMaster();
        }
        /// <summary>
        /// The item's listener has already written ruleType and ruleValue into newRoom. Passing
        /// false refreshes the text without picking a default rule.
        /// </summary>
        private void clickRuleValueItem()
        {
            Scene.playBtnSound(Sound.BtnSounds.MainClick);
            changeBtnArrow(ruleBtn, false);
            ruleCombox.SetActive(false);
            updateRuleCombox(false);
            
        }
        void clearRuleValueItems()
        {
            for (int i = 0; i < ruleValueComboItems.Count; i++)
            {
                Destroy(ruleValueComboItems[i]);
            }
            ruleValueComboItems.Clear();
        }
        /// <summary>
        /// A failed limit check keeps the screen open, and checklimit raises its own event. A room
        /// whose status is not 0 leaves the screen as Cancel does, without sending anything.
        /// Otherwise the update is sent and the lobby returns to the room.
        /// </summary>
        void onSureBtnClick()
        {
            Scene.playBtnSound(Sound.BtnSounds.MainClick);
            
            if (checklimit() == false) return;
            if (checkOpen() == false)
            {
                onExitButtonClick();
                return;
            }
            OnUpdateRoomClick();
            LobbyManager.Instance.State = LobbyState.InRoom;
            this.Scene.setGotoScene(false);
        }
        /// <summary>
        /// Leaves without touching the shared RoomInfo, so every change held in newRoom is dropped.
        /// </summary>
        void onExitButtonClick()
        {
            this.Scene.playBtnSound(Sound.BtnSounds.Back);
            LobbyManager.Instance.State = LobbyState.InRoom;
            this.Scene.setGotoScene(false);
        }
        /// <summary>
        /// Counts team 1 against all other teams, and each side must fit in half of
        /// newRoom.gameLimitNumber. With a limit of 8, a team of 4 passes (8 is not more than 8)
        /// and a team of 5 fails (10 &gt; 8). The room's accessNumber must not exceed the limit
        /// either.
        /// </summary>
        private bool checklimit()
        {
            RoomInfo roomInfo = LobbyManager.Instance.RoomInfo;
            int usercount1 = 0;
            int usercount2 = 0;
            foreach (ClientRoomUser user in LobbyManager.Instance.RoomUserList)
            {
                if (user.team == 1)
                {
                    usercount1++;
                }
                else
                {
                    usercount2++;
                }
            }
            if ((usercount1 * 2) > newRoom.gameLimitNumber || (usercount2 * 2) > newRoom.gameLimitNumber)
            {
                EventManager.Instance.RaiseEvent("cannotChangelimit", null, null, true);
                return false;
            }
            else if (roomInfo.accessNumber > newRoom.gameLimitNumber)
            {
                EventManager.Instance.RaiseEvent("cannotChangelimit", null, null, true);
                return false;
            }
            return true;
        }

        /// <summary>
        /// This local newRoom is the shared RoomInfo, not the staging field. Only status 0 allows
        /// the change.
        /// </summary>
        private bool checkOpen()
        {
            RoomInfo newRoom = LobbyManager.Instance.RoomInfo;
            if (newRoom.status == 0)
            {
                return true;
            }
            else
            {
                EventManager.Instance.RaiseEvent("cannotChangeGameSetting", null, null, true);
                return false;
            }
        }

    }
}
