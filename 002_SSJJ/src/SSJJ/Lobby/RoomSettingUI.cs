/*
 * Drives the room settings panel, used both to create a room and to edit the current one,
 * depending on the static isCreateRoom flag. Awake binds controls from RoomSettingUIView and
 * builds the fixed lists: base modes, bot levels and bot weapons. Start copies the lobby's
 * RoomInfo into the working newRoom, then replays the base, child and map selections so the lists
 * match the room. From then on every dropdown and list click writes only into newRoom. The confirm
 * button either sends newRoom's values through an "updateRoom" remote call or passes newRoom to
 * the scene's room-creation handler.
 */
using System.Collections;
using System.Collections.Generic;
using Loader;
using SSJJ.Manager;
using SSJJ.Model;
using SSJJ.Sound;
using SSJJ.UI.View;
using SSJJ.Util;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace SSJJ.Lobby
{
	/// <summary>
	/// Each list is built by cloning a hidden prototype under its parent, wiring a click closure
	/// and then resizing the grid. The selection state lives in the touch-index fields and in
	/// newRoom.
	/// </summary>
	public class RoomSettingUI : MonoBehaviour
	{
		/// <summary>
		/// Static switch between creating a room (true) and editing the joined room (false). It is
		/// read by the limit, observer, confirm and exit handlers, and the value is shared by every
		/// instance.
		/// </summary>
		public static bool isCreateRoom = false;
		public LobbyScene Scene;
		private Button CancelBtn;
		/// <summary>
		/// Both colours use 0-255 component values; alpah100 is the colour applied to child-mode
		/// icons once their sprites load.
		/// </summary>
		private Color alpah0 = new Color(255, 255, 255, 0);
		private Color alpah100 = new Color(255, 255, 255, 255);
		private UnityEngine.GameObject baseGrid;
		private UnityEngine.GameObject baseList;
		private System.Collections.Generic.List<UnityEngine.GameObject> baseItems;
		private UnityEngine.GameObject baseRoleItem;
		private UnityEngine.GameObject childGrid;
		private UnityEngine.GameObject childList;
		private System.Collections.Generic.List<UnityEngine.GameObject> childItems;
		private UnityEngine.GameObject childRoleItem;
		private bool bChangeMap;
		private UnityEngine.GameObject limitCombox;
		private UnityEngine.GameObject ruleCombox;
		/// <summary>
		/// Grey (201/255 per channel) for names of maps that are not selected; the selected map's
		/// name is drawn white instead.
		/// </summary>
		private Color mapNameColor = new Color(201f / 255f, 201f / 255f, 201f / 255f, 255f / 255f);
		private UnityEngine.GameObject mapGrid;
		private UnityEngine.GameObject mapList;
		private System.Collections.Generic.List<UnityEngine.GameObject> mapItems;
		private UnityEngine.GameObject mapRoleItem;
		/// <summary>
		/// Map id chosen by the player or picked by updateMapCombox; updateMapByMaster copies it
		/// into newRoom.sceneId.
		/// </summary>
		private int selectMapId;
		private int mapChangeId;
		private Button SureBtn;
		private Image RaceCombox;
		private Image MapCombox;
		private UnityEngine.GameObject roomMaster;
		private UnityEngine.GameObject ruleComboItem;
		private Button ruleBtn;
		/// <summary>
		/// Rule dropdown entries created by addRuleTypeItem; cleared and rebuilt every time the
		/// rule dropdown opens.
		/// </summary>
		private System.Collections.Generic.List<UnityEngine.GameObject> ruleValueComboItems = new System.Collections.Generic.List<UnityEngine.GameObject>();

		private UnityEngine.GameObject rulegrid;
		private UnityEngine.GameObject limitComboItem;
		private Button limitBtn;
		/// <summary>
		/// seleceBaseModeId and seleceChildModeId hold the mode ids picked in the left and right
		/// lists. selectChildItem turns them into newRoom.raceType and subRaceType.
		/// </summary>
		private int seleceRoomId;
		private int seleceBaseModeId;
		private int seleceChildModeId;
		/// <summary>
		/// Working copy of all edits; the lobby's RoomInfo changes only when OnUpdateRoomClick
		/// copies these fields across.
		/// </summary>
		private Model.RoomInfo newRoom = new Model.RoomInfo();
		private UnityEngine.GameObject limitgrid;
		/// <summary>
		/// Maps a player-count value to its dropdown item GameObject, so the current
		/// gameLimitNumber can be looked up directly.
		/// </summary>
		private System.Collections.Hashtable limitCombItems = new System.Collections.Hashtable();
		private int touchItemID;
		/// <summary>
		/// baseTouchItemID, childTouchItemID and mapTouchItemID are the list indexes whose
		/// "selected" visuals are currently on. The clear methods reset the child and map indexes
		/// to 0.
		/// </summary>
		private int baseTouchItemID;
		private int childTouchItemID;
		private int mapTouchItemID;
		private Button BotLvBtn;           //  BotLv按钮
		private Button BotWeaponBtn;       //  武器选择按钮
		private UnityEngine.GameObject BotLvComboItem; // 机器人等级选择按钮
		private UnityEngine.GameObject BotWeaponComboItem; // 机器人武器选择按钮
		private UnityEngine.GameObject BotLvCombox;        //  BotLv下拉框
		private UnityEngine.GameObject BotWeaponCombox;    //  武器选择下拉框
		private UnityEngine.GameObject BotObj;        //  机器人UI
		private UnityEngine.GameObject botLvgrid;          //  滚动条
		private UnityEngine.GameObject botWeapongrid;      //  滚动条
		/// <summary>
		/// Keyed by bot level id and by bot weapon id, so the current newRoom.botLevel or botWeapon
		/// can find its item.
		/// </summary>
		private System.Collections.Hashtable BotLvCombItems = new System.Collections.Hashtable();
		private System.Collections.Hashtable BotWeaponCombItems = new System.Collections.Hashtable();

		private Button AutoAimBtn1;
		private Button AutoAimBtn2;
		private UnityEngine.GameObject AutoAimObj;
		private RawImage RawImageBG;
		private InputField passwordInputField;

		private Image BasedownArrow1Set;
		private Image BaseupArrow1Set;

		private Image ChilddownArrow1Set;
		private Image ChildupArrow1Set;

		private Image MapupArrow1Set;
		private Image MapdownArrow1Set;
		private RoomSettingUIView v = new RoomSettingUIView();

		/// <summary>
		/// Shorthand for a localized string lookup by numeric id.
		/// </summary>
		private string getStr(int id)
		{
			return LanguageManager.GetString(id);
		}

		/// <summary>
		/// Order matters: v.Init must run first because every control below is read from the view
		/// it fills. The three create calls at the end rely on those bindings. Bot lists are built
		/// once here because Hashtable.Add would throw on a second build with the same keys.
		/// </summary>
		public void Awake()
		{
			v.Init(this);
			// The canvas is switched on here, so the panel is visible as soon as this component
			// wakes.
			gameObject.GetComponent<Canvas>().enabled = true;

			/*房间全局设置start*/

			/*取消*/
			CancelBtn = v.btnCancelBtn;
			// Cancel and confirm route to onExitButtonClick and onSureBtnClick, whose behaviour
			// splits on isCreateRoom.
			CancelBtn.onClick.AddListener(onExitButtonClick);

			/*确定*/
			SureBtn = v.btnSureBtn;
			SureBtn.onClick.AddListener(onSureBtnClick);

			/*房间选项menu*/
			roomMaster = v.goroomMaster;

			/*下拉按钮*/
			ruleBtn = v.btnruleBtn;
			limitBtn = v.btnlimiBttn;

			/*点击事件*/
			limitBtn.onClick.AddListener(limitMasterBtn);
			// Both the header buttons and the dropdown boxes themselves (wired further down) call
			// the same toggle, so clicking an open list also closes it.
			ruleBtn.onClick.AddListener(ruleMasterBtn);

			/*房间规则下拉框*/
			rulegrid = v.gorulegrid;

			/*房间限制人数下拉框*/
			limitgrid = v.golimitgrid;

			/*机器人等级按钮*/
			BotLvBtn = v.btnBotLvBtn;

			/*点击事件*/
			BotLvBtn.onClick.AddListener(BotLvMasterBtn);

			/*机器人武器按钮*/
			BotWeaponBtn = v.btnBotWeaponBtn;

			/*点击事件*/
			BotWeaponBtn.onClick.AddListener(BotWeaponMasterBtn);

			/*机器人等级下拉框*/
			BotLvCombox = v.goBotLvCombox;

			/*机器人武器下拉框*/
			BotWeaponCombox = v.goBotWeaponCombox;

			/*机器人*/
			BotObj = v.goBotObj;

			/*滚动条*/
			botLvgrid = v.gobotLvgrid;

			/*滚动条*/
			botWeapongrid = v.gobotWeapongrid;

			/*地图容量下拉框*/
			limitCombox = v.golimitCombox;

			/*规则下拉框*/
			ruleCombox = v.goruleCombox;

			/*地图容量下拉框下拉框原型*/
			limitComboItem = v.golimitItem;

			/*规则下拉框下拉框原型*/
			ruleComboItem = v.goruleItem;

			/*机器人等级下拉框下拉框原型*/
			BotLvComboItem = v.goBotLvComboItem;

			/*机器人武器下拉框下拉框原型*/
			BotWeaponComboItem = v.goBotWeaponComboItem;

			// Each dropdown's own Button is wired to the same master toggle as its header, so a
			// click anywhere on an open box closes it.
			ruleCombox.transform.GetComponent<Button>().onClick.AddListener(ruleMasterBtn);
			limitCombox.transform.GetComponent<Button>().onClick.AddListener(limitMasterBtn);
			BotLvCombox.transform.GetComponent<Button>().onClick.AddListener(BotLvMasterBtn);
			BotWeaponCombox.transform.GetComponent<Button>().onClick.AddListener(BotWeaponMasterBtn);
			v.btnPassWordCombox.onClick.AddListener(OnPassWordBtn);
			v.btnOberverCombox.onClick.AddListener(OnOberverBtn);

			/*下拉框菜单*/
			limitCombox.SetActive(false);
			// Every dropdown starts closed; the master toggles open them and closeCombox keeps at
			// most one open.
			ruleCombox.SetActive(false);
			BotLvCombox.SetActive(false);
			BotWeaponCombox.SetActive(false);
			v.goOberverCombox.SetActive(false);
			v.goPassWordCombox.SetActive(false);
			/*房间全局设置end*/

			//  房间规则start
			baseItems = new System.Collections.Generic.List<UnityEngine.GameObject>();

			/** 左侧模式列表框 */
			baseList = v.goBaseModel;

			/** 左侧滚动条表面 */
			baseGrid = v.goBaseModelGrid;

			/** 左侧基础模式列表原型 */
			baseRoleItem = v.goBaseModelItem;

			// childItems holds the clones made by refreshChildModelRender. The prototype is hidden
			// so that only the clones show.
			childItems = new System.Collections.Generic.List<UnityEngine.GameObject>();

			/** 右侧选择模式列表框 */
			childList = v.goSelectChildMode;

			/** 右侧列表 */
			childGrid = v.gochildModelGrid;

			/** 列表原型 */
			childRoleItem = v.goChildModelItem;
			childRoleItem.gameObject.SetActive(false);
			//  房间规则end

			//  地图设置start
			mapItems = new System.Collections.Generic.List<UnityEngine.GameObject>();

			/** 右侧选择地图相关界面 */
			mapList = v.goselectMap;

			/** 地图滚动条 */
			mapGrid = v.gomapGrid;

			/** 地图原件 */
			mapRoleItem = v.gomapItem;
			// The map prototype is hidden for the same reason; refeshMapRender activates it
			// briefly while cloning.
			mapRoleItem.gameObject.SetActive(false);

			//  地图设置end
			EventManager.Instance.Event += eventHandler;

			BasedownArrow1Set = v.imgBasedownArrow1Set;
			BaseupArrow1Set = v.imgBaseupArrow1Set;
			ChilddownArrow1Set = v.imgChilddownArrow1Set;
			ChildupArrow1Set = v.imgChildupArrow1Set;
			MapupArrow1Set = v.imgMapupArrow1Set;
			MapdownArrow1Set = v.imgMapdownArrow1Set;
			RawImageBG = v.goRawImageBG.GetComponent<RawImage>();
			passwordInputField = v.goPasswordInputField.GetComponent<InputField>();
			// Lower-cases whatever is typed, writes the lower-case text back only when it differs,
			// and mirrors it into the label and newRoom.password. For example, typing "AbC1"
			// leaves "abc1" in the field and in newRoom.
			passwordInputField.onValueChanged.AddListener((string txt) => {
				string tempText = txt.ToLower();
				if (tempText != txt)
				{
					passwordInputField.text = tempText;
				}
				v.txtPassWordText.text = tempText;
				newRoom.password = tempText;
			});

			// The base list is built here, before Start, because initModelstate in Start calls
			// selectBaseItem by index into baseItems.
			createBaseModelRender();

			createBotLvItem();

			createBotWeaponItem();
		}

		/// <summary>
		/// Runs after Awake, once the lists exist. It seeds newRoom from the lobby's current room,
		/// then selects the matching base, child and map items.
		/// </summary>
		public void Start()
		{
			LobbyManager.Instance.Scene.setTopTitle(getStr(448), "");

			// newRoom starts as a field-by-field copy, so cancelling leaves the lobby's RoomInfo
			// untouched.
			Model.RoomInfo roomInfo = LobbyManager.Instance.RoomInfo;
			newRoom.roomName = roomInfo.roomName;
			newRoom.ruleType = roomInfo.ruleType;
			newRoom.ruleValue = roomInfo.ruleValue;
			newRoom.sceneId = roomInfo.sceneId;
			newRoom.subRaceType = roomInfo.subRaceType;
			newRoom.raceType = roomInfo.raceType;
			newRoom.gameLimitNumber = roomInfo.gameLimitNumber;
			newRoom.accessNumber = roomInfo.accessNumber;
			newRoom.limitNumber = roomInfo.limitNumber;
			newRoom.botLevel = roomInfo.botLevel;
			newRoom.botWeapon = roomInfo.botWeapon;
			newRoom.password = roomInfo.password;
			newRoom.observerFlag = roomInfo.observerFlag;

			// A non-zero subRaceType wins over raceType when choosing the rule text format. For
			// example, raceType 5 with subRaceType 9 uses the rule text of 9.
			int ruleRaceType = roomInfo.subRaceType != 0 ? roomInfo.subRaceType : roomInfo.raceType;
			Text Text1 = v.goruleBtn.transform.FindChild("RuleText").GetComponent<UnityEngine.UI.Text>();
			// getRuleText returns a format string whose placeholder receives ruleValue.
			Text1.text = string.Format(LobbyManager.Instance.getRuleText(ruleRaceType, roomInfo.ruleType), roomInfo.ruleValue);

			v.golimiBttn.transform.FindChild("LimitText").GetComponent<UnityEngine.UI.Text>().text =
				(newRoom.gameLimitNumber.ToString() + getStr(1739));

			v.goBotLvBtn.transform.FindChild("BotLvText").GetComponent<UnityEngine.UI.Text>().text =
				roomInfo.getBotLevelName(0);
			v.goBotWeaponBtn.transform.FindChild("BotWeaponText").GetComponent<UnityEngine.UI.Text>().text =
				roomInfo.getBotWeaponName(0);

			v.txtPassWordText.text = roomInfo.password;
			v.txtPasswordText.text = roomInfo.password;
			v.txtOberverText.text = roomInfo.observerFlag ? LanguageManager.GetString(40) : LanguageManager.GetString(41);

			// initModelstate changes newRoom through the selection methods and then restores it.
			// createLimitItem runs after it so the highlighted limit matches the restored
			// gameLimitNumber.
			initModelstate();

			createLimitItem();
		}

		/// <summary>
		/// Replays the room's saved selections through the same methods a click would use, so the
		/// visuals and the dependent lists are rebuilt. Those methods reset newRoom to mode
		/// defaults along the way, which is why several fields are copied back from roomInfo at the
		/// end.
		/// </summary>
		public void initModelstate()
		{
			Model.RoomInfo roomInfo = LobbyManager.Instance.RoomInfo;
			int loop = 0;
			int childId = 0;
			int modelId = 0;
			// With no sub type, raceType itself is the child mode and its parentId names the base
			// mode. Otherwise subRaceType is the child and its parent is the base.
			if (roomInfo.subRaceType == 0)
			{
				Model.GameModeRuleVO ChildModeRule = LobbyManager.Instance.gameModelProxy[roomInfo.raceType] as Model.GameModeRuleVO;
				Model.GameModeRuleVO BaseModeRule = LobbyManager.Instance.gameModelProxy[ChildModeRule.parentId] as Model.GameModeRuleVO;
				seleceChildModeId = roomInfo.raceType;
				modelId = roomInfo.raceType;
				seleceBaseModeId = BaseModeRule.id;
			}
			else
			{
				Model.GameModeRuleVO ChildModeRule = LobbyManager.Instance.gameModelProxy[roomInfo.subRaceType] as Model.GameModeRuleVO;
				Model.GameModeRuleVO BaseModeRule = LobbyManager.Instance.gameModelProxy[ChildModeRule.parentId] as Model.GameModeRuleVO;
				seleceBaseModeId = ChildModeRule.parentId;
				seleceChildModeId = roomInfo.subRaceType;
				modelId = roomInfo.subRaceType;
			}

			// The base list was built from this same array, and the loop index here counts every
			// entry in it, matching the tempid counting in createBaseModelRender.
			System.Collections.ArrayList modeRuleDpArray = LobbyManager.Instance.getSubModeDpByGameMode(1);
			loop = 0;
			//  基础模式
			if (roomInfo.roomName.Contains("自动开火"))
			{
				// A room whose name contains this literal marker is forced to base mode 1004 at
				// list index 0, whatever its race type says.
				seleceBaseModeId = 1004;
				selectBaseItem(0);
			}
			else
			{
				foreach (GameModeRuleVO modeRule in modeRuleDpArray)
				{
					if (modeRule.id == seleceBaseModeId)
					{
						selectBaseItem(loop);
						break;
					}
					loop++;
				}
			}

			//  子模式
			loop = 0;
			// selectBaseItem called refreshChildModelRender, which zeroed seleceChildModeId, so
			// the saved child id is put back before it is searched for.
			seleceChildModeId = modelId;
			System.Collections.ArrayList childRuleDpArray = LobbyManager.Instance.getSubModeDpByGameMode(seleceBaseModeId);
			foreach (GameModeRuleVO modeRule in childRuleDpArray)
			{
				if (modeRule.id == seleceChildModeId)
				{
					/** 选中子模式总id */
					selectChildItem(loop);
					break;
				}
				loop++;
			}
			loop = 0;
			// Map lists are keyed by the child mode when one is set, otherwise by the base mode.
			int mapSortModeId = seleceChildModeId > 0 ? seleceChildModeId : seleceBaseModeId;
			System.Collections.Hashtable mapSortTable = (System.Collections.Hashtable)LobbyManager.Instance.mapSortProxy[mapSortModeId];
			System.Collections.Hashtable mapListTable = (System.Collections.Hashtable)mapSortTable["mapList"];
			if (mapListTable.Count == 0)
			{

			}
			else
			{
				selectMapId = roomInfo.sceneId;
				// Keys are the strings "1" to "n", so index loop reads key loop+1. If no value
				// equals the saved sceneId, no map is selected here.
				for (int idLoop = 0; idLoop < mapListTable.Count; idLoop++)
				{
					int mapId = System.Convert.ToInt16(mapListTable[(loop + 1).ToString()]);
					if (mapId == selectMapId)
					{
						selectMapItem(loop);
						break;
					}
					loop++;
				}

				// Undoes the defaults that selectChildItem and updateMapByMaster wrote, restoring
				// the room's real types, rule and player limit. updateRuleCombox(false) then only
				// redraws the rule label without choosing a new rule.
				newRoom.subRaceType = roomInfo.subRaceType; 
				newRoom.ruleType = roomInfo.ruleType;
				newRoom.ruleValue = roomInfo.ruleValue;
				newRoom.raceType = roomInfo.raceType;
				newRoom.gameLimitNumber = roomInfo.gameLimitNumber;
				v.golimiBttn.transform.FindChild("LimitText").GetComponent<UnityEngine.UI.Text>().text =
					(newRoom.gameLimitNumber.ToString() + getStr(1739));
				updateRuleCombox(false);
			}
		}

		/// <summary>
		/// Runs every frame so the scroll arrows follow the lists as they are dragged.
		/// </summary>
		public void Update()
		{
			drawArrowBtnBase();
			drawArrowBtnChild();
			drawArrowBtnMap();
		}

		/// <summary>
		/// Compares the grid's scroll offset with its overflow. For example, with a grid 490 high
		/// in a 300-high list, the up arrow shows past y 50 and the down arrow hides past y 140
		/// (490-300-50).
		/// </summary>
		private void drawArrowBtnBase()
		{
			float gridHeight = baseGrid.GetComponent<RectTransform>().sizeDelta.y;
			float height = baseList.GetComponent<RectTransform>().sizeDelta.y;
			float listPos = baseGrid.transform.localPosition.y;

			if (listPos > 50)
			{
				BaseupArrow1Set.gameObject.SetActive(true);
			}
			else BaseupArrow1Set.gameObject.SetActive(false);

			if (listPos > (gridHeight - height - 50))
			{
				BasedownArrow1Set.gameObject.SetActive(false);
			}
			else
			{
				BasedownArrow1Set.gameObject.SetActive(true);
			}
		}

		/// <summary>
		/// Same test as the base list but with tighter margins: the up arrow shows past y 1 and the
		/// down arrow hides within 20 of the end.
		/// </summary>
		private void drawArrowBtnChild()
		{
			float gridHeight = childGrid.GetComponent<RectTransform>().sizeDelta.y;
			float height = childList.GetComponent<RectTransform>().sizeDelta.y;
			float listPos = childGrid.transform.localPosition.y;

			if (listPos > 1)
			{
				ChildupArrow1Set.gameObject.SetActive(true);
			}
			else ChildupArrow1Set.gameObject.SetActive(false);

			if (listPos > (gridHeight - height - 20))
			{
				ChilddownArrow1Set.gameObject.SetActive(false);
			}
			else
			{
				ChilddownArrow1Set.gameObject.SetActive(true);
			}
		}

		/// <summary>
		/// Same 50-unit margins as the base list, applied to the map grid.
		/// </summary>
		private void drawArrowBtnMap()
		{
			float gridHeight = mapGrid.GetComponent<RectTransform>().sizeDelta.y;
			float height = mapList.GetComponent<RectTransform>().sizeDelta.y;
			float listPos = mapGrid.transform.localPosition.y;

			if (listPos > 50)
			{
				MapupArrow1Set.gameObject.SetActive(true);
			}
			else MapupArrow1Set.gameObject.SetActive(false);

			if (listPos > (gridHeight - height - 50))
			{
				MapdownArrow1Set.gameObject.SetActive(false);
			}
			else
			{
				MapdownArrow1Set.gameObject.SetActive(true);
			}
		}

		/// <summary>
		/// Recognises only "callBackLeaveRoom", and that case takes no action.
		/// </summary>
		private void eventHandler(string name, object args)
		{
			switch (name)
			{
				case "callBackLeaveRoom":
					break;
			}
		}

		public void OnDestroy()
		{
			EventManager.Instance.Event -= eventHandler;
		}

		/// <summary>
		/// Edit-mode commit. It refuses to switch an existing room into race type 2003 and shows a
		/// message instead. Otherwise it copies newRoom's edits into the lobby's RoomInfo, renames
		/// it, and sends it as the single argument of the "updateRoom" remote call.
		/// </summary>
		private void OnUpdateRoomClick()
		{
			Model.RoomInfo roomInfo = LobbyManager.Instance.RoomInfo;
			if (roomInfo.raceType != newRoom.raceType && newRoom.raceType == 2003)
			{
				this.Scene.ShowAlert(getStr(2669));
				return;
			}
			ArrayList pa = new ArrayList();
			roomInfo.raceType = newRoom.raceType;
			roomInfo.subRaceType = newRoom.subRaceType;
			roomInfo.sceneId = newRoom.sceneId;
			roomInfo.gameLimitNumber = newRoom.gameLimitNumber;

			roomInfo.password = newRoom.password;
			roomInfo.observerFlag = newRoom.observerFlag;

			roomInfo.ruleType = newRoom.ruleType;
			roomInfo.ruleValue = newRoom.ruleValue;

			//房间自动生产房间名称
			SetRoomName(ref roomInfo);

			roomInfo.botLevel = newRoom.botLevel;
			roomInfo.botWeapon = newRoom.botWeapon;

			pa.Add(roomInfo);

			LobbyManager.Instance.callRemoteRoom("updateRoom", pa);
		}

		/// <summary>
		/// 根据基础模式自动生成房间名称
		/// </summary>
		/// <param name="roomInfo"></param>
		private void SetRoomName(ref SSJJ.Model.RoomInfo roomInfo)
		{
			string prefix = "";
			if (roomInfo.roomName.Contains(("私人")))
			{
				prefix = "私人";
				roomInfo.quickStartFlag = false;
			}
			if (roomInfo.raceType == 9 || roomInfo.raceType == 10)
			{
				roomInfo.ruleType = 0;
				roomInfo.ruleValue = 0;
			}
			roomInfo.roomName = "普通房间";
			if (roomInfo.raceType == 2003)
			{
				roomInfo.roomName = Loader.LanguageManager.GetString(390) + "-" + newRoom.getBotLevelName(0);
				roomInfo.gameLimitNumber /= 2;
			}
			if (seleceBaseModeId == 1004)
			{
				roomInfo.roomName = string.Format("自动开火");
			}
			roomInfo.roomName = prefix + roomInfo.roomName;
		}

		/// <summary>
		/// id indexes childItems, so the list must be non-empty. The caller sets seleceChildModeId
		/// first; this method then derives newRoom's types, toggles the bot panel, and reloads the
		/// map and rule defaults for the new mode.
		/// </summary>
		public void selectChildItem(int id)
		{
			Scene.playBtnSound(BtnSounds.MainClick);
			// Child 3 of each item is its selected marker; the old one is switched off before the
			// index moves.
			childItems[childTouchItemID].transform.GetChild(3).gameObject.SetActive(false);
			childTouchItemID = id;
			childItems[childTouchItemID].transform.GetChild(3).gameObject.SetActive(true);

			var ChildModeRule = LobbyManager.Instance.gameModelProxy[seleceBaseModeId] as Model.GameModeRuleVO;
			// For a Virtual base mode, or child mode 34, the child id becomes raceType with no sub
			// type. Otherwise the base id is raceType and the child id is subRaceType.
			if (ChildModeRule.Virtual || seleceChildModeId == 34)
			{
				newRoom.raceType = seleceChildModeId;
				newRoom.subRaceType = 0;
			}
			else
			{
				newRoom.raceType = seleceBaseModeId;
				newRoom.subRaceType = seleceChildModeId;
			}

			bool isBot = newRoom.raceType == 2003;
			// The bot panel shows only for race type 2003; the observer and password rows are
			// hidden there.
			BotObj.SetActive(isBot);

			v.goOberverObj.SetActive(!isBot);
			v.goPassWordObj.SetActive(!isBot);
			// This order is needed: updateMapCombox picks a default map and limit,
			// updateRuleCombox(true) picks the first rule of the new mode, then refeshMapRender
			// rebuilds the map list.
			updateMapCombox();
			updateRuleCombox(true);
			refeshMapRender();
		}

		/// <summary>
		/// Children 0 and 1 of a base item are its unselected and selected looks, swapped between
		/// the old and new index. Rebuilding the child list then clears the child selection and the
		/// maps.
		/// </summary>
		public void selectBaseItem(int id)
		{
			Scene.playBtnSound(BtnSounds.MainClick);
			baseItems[baseTouchItemID].transform.GetChild(0).gameObject.SetActive(true);
			baseItems[baseTouchItemID].transform.GetChild(1).gameObject.SetActive(false);
			baseTouchItemID = id;
			baseItems[baseTouchItemID].transform.GetChild(1).gameObject.SetActive(true);
			baseItems[baseTouchItemID].transform.GetChild(0).gameObject.SetActive(false);

			refreshChildModelRender();
		}

		/// <summary>
		/// Destroys the map clones and resets mapTouchItemID to 0, so selectMapItem's bounds check
		/// starts from the first item.
		/// </summary>
		private void clearMapItems()
		{
			foreach (UnityEngine.GameObject uao in mapItems)
			{
				Object.Destroy(uao);
			}
			mapItems.Clear();
			mapTouchItemID = 0;
		}

		private void clearChildItems()
		{
			foreach (UnityEngine.GameObject uao in childItems)
			{
				Object.Destroy(uao);
			}
			childItems.Clear();
			childTouchItemID = 0;
		}

		/// <summary>
		/// Destroys the limit items before createLimitItem rebuilds them; clearing the table also
		/// prevents duplicate-key errors on the next Add.
		/// </summary>
		public void clearLimitItmes()
		{
			foreach (System.Collections.DictionaryEntry de in limitCombItems)
			{
				UnityEngine.Object.Destroy(de.Value as UnityEngine.GameObject);
			}
			limitCombItems.Clear();
		}

		public void clearBaseItems()
		{
			foreach (UnityEngine.GameObject uao in baseItems)
			{
				Object.Destroy(uao);
			}
			baseItems.Clear();
		}

		/// <summary>
		/// Picks a default map for the current mode: the value under the first key enumerated from
		/// the Hashtable. That order is not the "1", "2" key order. updateMapByMaster then applies
		/// it. An empty map list leaves everything unchanged.
		/// </summary>
		private void updateMapCombox()
		{
			int mapSortModeId = seleceChildModeId > 0 ? seleceChildModeId : seleceBaseModeId;
			System.Collections.Hashtable mapSortTable = (System.Collections.Hashtable)LobbyManager.Instance.mapSortProxy[mapSortModeId];
			System.Collections.Hashtable listTable = (System.Collections.Hashtable)mapSortTable["mapList"];
			if (listTable.Count == 0)
			{

			}
			else
			{
				foreach (string key in listTable.Keys)
				{
					selectMapId = System.Convert.ToInt16(listTable[key]);
					break;
				}
				updateMapByMaster();
			}
		}

		/// <summary>
		/// Stores the chosen map. Unless observer mode is on, it also resets the player limit to
		/// that map's default and shows it with the localized suffix.
		/// </summary>
		private void updateMapByMaster()
		{
			newRoom.sceneId = selectMapId;
			if (!newRoom.observerFlag)
			{
				newRoom.gameLimitNumber = LobbyManager.Instance.getMapById(selectMapId).defaultPlayerNum;
			}
			v.golimiBttn.transform.FindChild("LimitText").GetComponent<UnityEngine.UI.Text>().text =
				(newRoom.gameLimitNumber.ToString() + getStr(1739));
		}

		/// <summary>
		/// Some scene ids share another map's icon. For example 43 shows icon 42, and 48 shows 17.
		/// Any other id maps to itself.
		/// </summary>
		private string mapIconCheck(int sceneId)
		{
			string result = sceneId.ToString();

			if (result == "50")
			{
				result = "9";
			}
			if (result == "43")
			{
				result = "42";
			}
			if (result == "48")
			{
				result = "17";
			}
			if (result == "44")
			{
				result = "7";
			}

			return result;
		}
		/// <summary>
		/// 机器人等级
		/// </summary>
		private void createBotLvItem()
		{
			//  1. 简单 2.中等 3.困难
			int[] BotLv = { 1, 2, 3 };

			BotLvComboItem.gameObject.SetActive(true);
			GameObject ruleValueItemInstance;

			for (int i = 0; i < BotLv.Length; i++)
			{
				ruleValueItemInstance = Instantiate(BotLvComboItem) as GameObject;
				ruleValueItemInstance.transform.SetParent(BotLvComboItem.transform.parent);
				ruleValueItemInstance.transform.localScale = UnityEngine.Vector3.one;
				ruleValueItemInstance.name = "botlvItem" + i;
				BotLvCombItems.Add(BotLv[i], ruleValueItemInstance);
				// Copied into a local so each closure keeps its own level rather than the loop
				// variable.
				int ComboId = BotLv[i];
				ruleValueItemInstance.transform.Find("Text").GetComponent<Text>().text = newRoom.getBotLevelName(BotLv[i]);
				ruleValueItemInstance.transform.GetComponent<Button>().onClick.AddListener(() =>
				{
					clickBotLevelItem(ComboId);
				});
			}

			BotLvComboItem.gameObject.SetActive(false);

			// Each row is 67 high plus 5 padding, so three levels give 206, and the background is
			// 19 taller (225).
			int girdHight = 5 + 67 * BotLvCombItems.Count;
			botLvgrid.transform.GetComponent<RectTransform>().sizeDelta = new UnityEngine.Vector2(236, girdHight);
			botLvgrid.transform.parent.Find("bg").transform.GetComponent<RectTransform>().sizeDelta = new UnityEngine.Vector2(236, girdHight + 19);
		}

		/// <summary>
		/// Same build as the bot level list, keyed by weapon id in display order. Four entries give
		/// a grid height of 5 + 67*4 = 273.
		/// </summary>
		private void createBotWeaponItem()
		{
			//  1. 心灵操控 2. 重型加农炮 4. 震荡冲击 7. 冲天炮
			//  顺序为从左到右,因为第一个武器为AI自己构建的,如果以后添加武器,最好Add到第1项
			int[] BotWeapon = { 7, 1, 2, 4 };

			BotWeaponComboItem.gameObject.SetActive(true);
			GameObject ruleValueItemInstance;

			for (int i = 0; i < BotWeapon.Length; i++)
			{
				ruleValueItemInstance = Instantiate(BotWeaponComboItem) as GameObject;
				ruleValueItemInstance.transform.SetParent(BotWeaponComboItem.transform.parent);
				ruleValueItemInstance.transform.localScale = UnityEngine.Vector3.one;
				ruleValueItemInstance.name = "BotWeaponItem" + i;
				BotWeaponCombItems.Add(BotWeapon[i], ruleValueItemInstance);
				int ComboId = BotWeapon[i];
				ruleValueItemInstance.transform.Find("Text").GetComponent<Text>().text = newRoom.getBotWeaponName(BotWeapon[i]);
				ruleValueItemInstance.transform.GetComponent<Button>().onClick.AddListener(() =>
				{
					clickBotWeaponItem(ComboId);
				});
			}

			BotWeaponComboItem.gameObject.SetActive(false);

			int girdHight = 5 + 67 * BotWeaponCombItems.Count;
			botWeapongrid.transform.GetComponent<RectTransform>().sizeDelta = new UnityEngine.Vector2(236, girdHight);
			botWeapongrid.transform.parent.Find("bg").transform.GetComponent<RectTransform>().sizeDelta = new UnityEngine.Vector2(236, girdHight + 19);
		}

		/// <summary>
		/// 选择武器后要做的事情
		/// </summary>
		/// <param name="indexId">选择Item的id</param>
		private void clickBotWeaponItem(int indexId)
		{
			Scene.playBtnSound(BtnSounds.MainClick);

			newRoom.botWeapon = indexId;
			//  显示到列表上
			v.goBotWeaponBtn.transform.FindChild("BotWeaponText").GetComponent<UnityEngine.UI.Text>().text =
				newRoom.getBotWeaponName(0);
			changeBtnArrow(BotWeaponBtn, false);
			BotWeaponCombox.gameObject.SetActive(false);
		}

		/// <summary>
		/// 选择等级后要做的事情
		/// </summary>
		/// <param name="indexId">选择Item的id</param>
		private void clickBotLevelItem(int indexId)
		{
			Scene.playBtnSound(BtnSounds.MainClick);

			newRoom.botLevel = indexId;
			//  显示到列表上
			v.goBotLvBtn.transform.FindChild("BotLvText").GetComponent<UnityEngine.UI.Text>().text =
				newRoom.getBotLevelName(0);
			changeBtnArrow(BotLvBtn, false);
			BotLvCombox.gameObject.SetActive(false);
		}

		/// <summary>
		/// Rebuilds the player-limit choices on each call. The base set is replaced for race types
		/// 2003, 34 and 29. On devices with DeviceLevel 1 or lower any value above 10 is dropped,
		/// so {2,4,8,10,12,16} becomes {2,4,8,10}. The item equal to newRoom.gameLimitNumber gets
		/// its gradient highlight.
		/// </summary>
		private void createLimitItem()
		{
			clearLimitItmes();
			limitComboItem.SetActive(true);
			int[] ruleValues = { 2, 4, 8, 10, 12, 16 };
			if (newRoom.raceType == 2003)
			{
				ruleValues = new int[] { 4, 6, 8, 10 };
			}
			if (newRoom.raceType == 34)
			{
				ruleValues = new int[] { 8, 10, 12, 16 };
			}
			if (newRoom.raceType == 29)
			{
				ruleValues = new int[] { 8, 10, 12, 16 };
			}
			//  判断容量，如果太高会导致卡 解决在一阶段卡问题
			ArrayList valueTable = new ArrayList();
			foreach (int rule in ruleValues)
			{
				if (DeviceManager.Device.DeviceLevel <= 1 && rule > 10)
				{
					UnityEngine.Debug.Log("DeviceLevel limitNumbers!");
				}
				else valueTable.Add(rule);
			}

			GameObject ruleValueItemInstance;
			for (int i = 0; i < valueTable.Count; i++)
			{
				ruleValueItemInstance = Instantiate(limitComboItem) as GameObject;
				ruleValueItemInstance.transform.SetParent(limitComboItem.transform.parent);
				ruleValueItemInstance.transform.localScale = UnityEngine.Vector3.one;
				ruleValueItemInstance.name = "limitItem" + i;
				// The same int is used as the table key and in the closure, so limitMasterBtn can
				// find the current value's item by number.
				limitCombItems.Add(System.Convert.ToInt32(valueTable[i]), ruleValueItemInstance);
				ruleValueItemInstance.transform.Find("Text").GetComponent<Text>().text = valueTable[i].ToString() + getStr(1739);
				int ComboId = System.Convert.ToInt32(valueTable[i]);
				ruleValueItemInstance.transform.GetComponent<Button>().onClick.AddListener(() =>
				{
					clickLimitItem(ComboId);
				});
				if (newRoom.gameLimitNumber == ComboId)
				{
					//  进入界面立马选择
					ruleValueItemInstance.transform.Find("gradientImg1").gameObject.SetActive(true);
				}
				else
				{
					ruleValueItemInstance.transform.Find("gradientImg1").gameObject.SetActive(false);
				}
			}

			limitComboItem.SetActive(false);

			int girdHight = 5 + 67 * limitCombItems.Count;

			limitgrid.transform.GetComponent<RectTransform>().sizeDelta = new UnityEngine.Vector2(236, girdHight);
			limitgrid.transform.parent.Find("bg").transform.GetComponent<RectTransform>().sizeDelta = new UnityEngine.Vector2(236, girdHight + 19);
		}

		/// <summary>
		/// Applies the chosen player count to newRoom and the header label, then closes the
		/// dropdown.
		/// </summary>
		private void clickLimitItem(int indexId)
		{
			Scene.playBtnSound(BtnSounds.MainClick);
			newRoom.gameLimitNumber = indexId;
			v.golimiBttn.transform.FindChild("LimitText").GetComponent<UnityEngine.UI.Text>().text =
				(newRoom.gameLimitNumber.ToString() + getStr(1739));
			changeBtnArrow(limitBtn, false);
			limitCombox.gameObject.SetActive(false);
		}

		/// <summary>
		/// While editing a room whose saved observerFlag is set, the limit cannot be changed and a
		/// message is shown instead. Otherwise the items are rebuilt before toggling, so the
		/// highlight reflects the current limit.
		/// </summary>
		private void limitMasterBtn()
		{
			//  改变了观察者 不可以修改地图容量
			if (!isCreateRoom && LobbyManager.Instance.RoomInfo.observerFlag)
			{
				CommonManager.Instance.popWordY(LanguageManager.GetString(3523));
				return;
			}
			Scene.playBtnSound(BtnSounds.MainClick);
			closeCombox(ComboxType.LimitCombox);
			createLimitItem();
			changeBtnArrow(limitBtn, !limitCombox.gameObject.activeSelf);
			limitCombox.gameObject.SetActive(!limitCombox.gameObject.activeSelf);
			// Only values still offered, for example after the device filter, can be marked; a
			// limit not in the list gets no marker.
			if (limitCombItems.ContainsKey(newRoom.gameLimitNumber))
			{
				//  选中状态
				var currentLimit = limitCombItems[newRoom.gameLimitNumber] as UnityEngine.GameObject;
				currentLimit.transform.GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_hall", "settingrulebg");
			}
		}

		/// <summary>
		/// Disables the rule button for race 5 with sub type 9, and for race 10 or 34. With
		/// bChangeModel set it takes the first entry the Hashtable enumerates from the mode's rule
		/// list as the new type and value. It always redraws the rule label.
		/// </summary>
		private void updateRuleCombox(bool bChangeModel)
		{
			if ((newRoom.raceType == 5 &&
			     newRoom.subRaceType == 9) || newRoom.raceType == 10
				|| newRoom.raceType == 34)
			{
				v.btnruleBtn.enabled = false;
			}
			else
			{
				v.btnruleBtn.enabled = true;
			}
			if (bChangeModel)
			{
				var ruleTable = LobbyManager.Instance.getRulesList(seleceChildModeId > 0 ? seleceChildModeId : seleceBaseModeId);
				foreach (System.Collections.DictionaryEntry de in ruleTable)
				{
					newRoom.ruleType = System.Convert.ToInt16(de.Key);
					newRoom.ruleValue = System.Convert.ToInt16(de.Value);
					break;
				}
			}
			int ruleRaceType = newRoom.subRaceType != 0 ? newRoom.subRaceType : newRoom.raceType;
			Text Text1 = v.goruleBtn.transform.FindChild("RuleText").GetComponent<UnityEngine.UI.Text>();
			Text1.text = string.Format(LobbyManager.Instance.getRuleText(ruleRaceType, newRoom.ruleType),
				newRoom.ruleValue);
		}

		/// <summary>
		/// Closes every dropdown except the one named, flipping its arrow back, so opening one list
		/// never leaves another open.
		/// </summary>
		private void closeCombox(ComboxType comboxId)
		{
			if (comboxId != ComboxType.RuleCombox && ruleCombox.gameObject.activeSelf)
			{
				changeBtnArrow(ruleBtn, false);
				ruleCombox.gameObject.SetActive(false);
			}
			if (comboxId != ComboxType.LimitCombox && limitCombox.gameObject.activeSelf)
			{
				changeBtnArrow(limitBtn, false);
				limitCombox.gameObject.SetActive(false);
			}
			if (comboxId != ComboxType.BotLvCombox && BotLvCombox.gameObject.activeSelf)
			{
				changeBtnArrow(BotLvBtn, false);
				BotLvCombox.gameObject.SetActive(false);
			}
			if (comboxId != ComboxType.BotWeaponCombox && BotWeaponCombox.gameObject.activeSelf)
			{
				changeBtnArrow(BotWeaponBtn, false);
				BotWeaponCombox.gameObject.SetActive(false);
			}
			if (comboxId != ComboxType.PassWordCombox && v.goPassWordCombox.activeSelf)
			{
				Debug.Log("关闭");
				changeBtnArrow(v.btnPassWordBtn, false);
				v.goPassWordCombox.SetActive(false);
			}
			Debug.Log("asd" + (comboxId != ComboxType.OberverCombox).ToString() + " " + v.goOberverCombox.activeSelf.ToString());
			if (comboxId != ComboxType.OberverCombox && v.goOberverCombox.activeSelf)
			{
				Debug.Log("关闭");
				changeBtnArrow(v.btnOberverBtn, false);
				v.goOberverCombox.SetActive(false);
			}
		}

		/// <summary>
		/// Toggles the level dropdown after closing the others. It then marks the item whose key
		/// equals newRoom.botLevel and resets the rest to the plain sprite.
		/// </summary>
		private void BotLvMasterBtn()
		{
			Scene.playBtnSound(BtnSounds.MainClick);

			closeCombox(ComboxType.BotLvCombox);
			changeBtnArrow(BotLvBtn, !BotLvCombox.gameObject.activeSelf);
			BotLvCombox.gameObject.SetActive(!BotLvCombox.gameObject.activeSelf);
			foreach (System.Collections.DictionaryEntry de in BotLvCombItems)
			{
				if ((int)de.Key == newRoom.botLevel)
				{
					var current = BotLvCombItems[newRoom.botLevel] as GameObject;
					current.transform.Find("gradientImg1").gameObject.SetActive(true);
					current.transform.GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_asset", "settingrulebg");
				}
				else
				{
					var current = BotLvCombItems[de.Key] as GameObject;
					current.transform.Find("gradientImg1").gameObject.SetActive(false);
					current.transform.GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_asset", "settingBtn");
				}
			}

		}

		/// <summary>
		/// Same toggle and marking as the level dropdown, matched against newRoom.botWeapon.
		/// </summary>
		private void BotWeaponMasterBtn()
		{
			Scene.playBtnSound(BtnSounds.MainClick);

			closeCombox(ComboxType.BotWeaponCombox);
			changeBtnArrow(BotWeaponBtn, !BotWeaponCombox.gameObject.activeSelf);
			BotWeaponCombox.gameObject.SetActive(!BotWeaponCombox.gameObject.activeSelf);
			foreach (System.Collections.DictionaryEntry de in BotWeaponCombItems)
			{
				if ((int)de.Key == newRoom.botWeapon)
				{
					var current = BotWeaponCombItems[newRoom.botWeapon] as GameObject;
					current.transform.Find("gradientImg1").gameObject.SetActive(true);
					current.transform.GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_asset", "settingrulebg");
				}
				else
				{
					var current = BotWeaponCombItems[de.Key] as GameObject;
					current.transform.Find("gradientImg1").gameObject.SetActive(false);
					current.transform.GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_asset", "settingBtn");
				}
			}
		}


		/// <summary>
		/// Closing the password box commits the typed text only if it has at most 6 characters.
		/// Longer input is cleared, a message is shown, and both the label and newRoom go back to
		/// the room's saved password. Opening shows the current working password.
		/// </summary>
		public void OnPassWordBtn()
		{
			Scene.playBtnSound(BtnSounds.MainClick);
			closeCombox(ComboxType.PassWordCombox);
			if (v.goPassWordCombox.activeSelf)
			{
				var input = passwordInputField.text;
				if (input.Length > 6)
				{
					passwordInputField.text = "";
					string Text7 = LanguageManager.GetString(3541);
					SSJJ.Manager.CommonManager.Instance.popWordY(Text7, -100);
					v.txtPassWordText.text =LobbyManager.Instance.RoomInfo.password;
					newRoom.password = LobbyManager.Instance.RoomInfo.password;
					changeBtnArrow(v.btnPassWordBtn, false);
					v.goPassWordCombox.SetActive(false);
					return;
				}
				newRoom.password = input;
				changeBtnArrow(v.btnPassWordBtn, false);
				v.goPassWordCombox.SetActive(false);
				v.txtPassWordText.text = input;
			}
			else
			{
				changeBtnArrow(v.btnPassWordBtn, true);
				v.goPassWordCombox.SetActive(true);

				v.txtPassWordText.text = newRoom.password;
			}
		}
		/// <summary>
		/// Observer mode can be chosen only while creating a room. Opening the box marks the option
		/// that matches newRoom.observerFlag and wires OK and NO to set the flag and copy that
		/// option's own text into the header label.
		/// </summary>
		public void OnOberverBtn()
		{
			if (!isCreateRoom)
			{
				CommonManager.Instance.popWordY(LanguageManager.GetString(3512));
				return;
			}
			Scene.playBtnSound(BtnSounds.MainClick);
			closeCombox(ComboxType.OberverCombox);

			if (v.goOberverCombox.activeSelf)
			{
				changeBtnArrow(v.btnOberverBtn, false);
				v.goOberverCombox.SetActive(false);
				return;
			}
			changeBtnArrow(v.btnOberverBtn, true);
			v.goOberverCombox.SetActive(true);

			string okObserverText = v.goOberverComboOKItem.transform.FindChild("Text").GetComponent<Text>().text;
			v.goOberverComboOKItem.FindChildByName("gradientImg1").SetActive(newRoom.observerFlag);
			v.goOberverComboNOItem.FindChildByName("gradientImg1").SetActive( !newRoom.observerFlag);

			v.btnOberverComboOKItem.onClick.AddListener(() =>
			{
				newRoom.observerFlag = true;
				v.txtOberverText.text = okObserverText;
				v.goOberverCombox.SetActive(false);
				v.goOberverComboOKItem.FindChildByName("gradientImg1").SetActive(true);
				v.goOberverComboNOItem.FindChildByName("gradientImg1").SetActive(false);
			});

			string noObserverText = v.btnOberverComboNOItem.transform.FindChild("Text").GetComponent<Text>().text;
			v.btnOberverComboNOItem.onClick.AddListener(() =>
			{
				newRoom.observerFlag = false;
				v.txtOberverText.text = noObserverText;
				v.goOberverCombox.SetActive(false);
				v.goOberverComboOKItem.FindChildByName("gradientImg1").SetActive(false);
				v.goOberverComboNOItem.FindChildByName("gradientImg1").SetActive(true);
			});

			// Fixed height for the two-option list; the background adds 19, giving 158.
			int girdHight = 139;

			v.goObervergrid.transform.GetComponent<RectTransform>().sizeDelta = new UnityEngine.Vector2(236, girdHight);
			v.goObervergrid.transform.parent.Find("bg").transform.GetComponent<RectTransform>().sizeDelta = new UnityEngine.Vector2(236, girdHight + 19);

		}

		/// <summary>
		/// Destroys the active children of a grid and leaves inactive ones, such as a hidden
		/// prototype, in place.
		/// </summary>
		private void ClearItems(UnityEngine.Transform grid)
		{
			int itemCount = grid.childCount;
			for (int i = 0; i < itemCount; i++)
			{
				if (grid.GetChild(i).gameObject.activeSelf) // 如果不是隐藏的，那么就是创建的内存，需要被销毁
				{
					Object.Destroy(grid.GetChild(i).gameObject);
				}
			}
		}

		/// <summary>
		/// A Y scale of 1 draws the arrow in its open state and -1 mirrors it for closed.
		/// </summary>
		private void changeBtnArrow(Button btnObj, bool State)
		{
			btnObj.transform.Find("BtnArrow").transform.GetComponent<RectTransform>().localScale = new UnityEngine.Vector3(1, (State ? 1 : -1), 1);
		}

		/// <summary>
		/// On open it rebuilds the rule items for the effective mode (sub type if set, else race
		/// type), one group per rule type. It then sizes the grid at 5 + 67 per item, for example 4
		/// items give 273.
		/// </summary>
		private void ruleMasterBtn()
		{
			Scene.playBtnSound(BtnSounds.MainClick);

			closeCombox(ComboxType.RuleCombox);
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

				var ruleTable = LobbyManager.Instance.getRulesList(newRoom.subRaceType > 0 ? newRoom.subRaceType : newRoom.raceType);
				int loop = 0;
				foreach (System.Collections.DictionaryEntry de in ruleTable)
				{
					int ruleType = System.Convert.ToInt16(de.Key);
					addRuleTypeItem(ruleType, ruleTable.Count);
					loop++;
				}
				// 根据列表数量调整下拉菜单的高度
				int girdHight = 5 + 67 * ruleValueComboItems.Count;
				rulegrid.transform.GetComponent<RectTransform>().sizeDelta = new UnityEngine.Vector2(236, girdHight);
				rulegrid.transform.parent.Find("bg").transform.GetComponent<RectTransform>().sizeDelta = new UnityEngine.Vector2(236, girdHight + 19);
			}
		}

		/// <summary>
		/// Adds one item per value of a rule type, looked up by newRoom.raceType. When at least two
		/// rule types exist, values at indexes 2 and 3 of rule type 2 are left out. The item
		/// matching the current type and value is highlighted.
		/// </summary>
		private void addRuleTypeItem(int ruleType, int TypeCount)
		{
			// 根据不同基础模式，取得当前规则列表，进行填充
			ruleComboItem.SetActive(true);
			var ruleValueTable = LobbyManager.Instance.getRuleValueDp(newRoom.raceType, ruleType);
			if (ruleValueTable.Count > 0)
			{
				for (int i = 0; i < ruleValueTable.Count; i++)
				{
					UnityEngine.GameObject ruleValueItemInstance;
					if (TypeCount >= 2 && ((ruleType == 2 && i == 2) || (ruleType == 2 && i == 3))) { }
					else
					{
						ruleValueItemInstance = Instantiate(ruleComboItem) as GameObject;
						ruleValueItemInstance.transform.SetParent(ruleComboItem.transform.parent);
						ruleValueItemInstance.name = "ruleItem" + i;
						ruleValueItemInstance.transform.localScale = UnityEngine.Vector3.one;
						ruleValueComboItems.Add(ruleValueItemInstance);
						// ruleValue and ruleType are captured per item, so a click writes exactly
						// that pair into newRoom before closing the list.
						int ruleValue = System.Convert.ToInt16(ruleValueTable[i]);
						ruleValueItemInstance.transform.Find("Text").GetComponent<Text>().text = string.Format(LobbyManager.Instance
							.getRuleText(newRoom.subRaceType != 0 ? newRoom.subRaceType : newRoom.raceType,
								ruleType), ruleValue);
						ruleValueItemInstance.transform.GetComponent<Button>().onClick.AddListener(() =>
						{
							newRoom.ruleValue = ruleValue;
							newRoom.ruleType = ruleType;
							clickRuleValueItem();
						});
						if (ruleType == newRoom.ruleType && ruleValue == newRoom.ruleValue)
						{
							ruleValueItemInstance.transform.Find("gradientImg1").gameObject.SetActive(true);
							ruleValueItemInstance.GetComponent<Image>().sprite = null;
						}
						else
						{
							ruleValueItemInstance.transform.Find("gradientImg1").gameObject.SetActive(false);
						}
					}
				}
			}
			ruleComboItem.SetActive(false);
		}

		/// <summary>
		/// Clones one item per open base mode. tempid advances for every entry, open or not, so
		/// each click index is the mode's position in the full array. The grid height is 98 per
		/// array entry, so 4 entries give 392.
		/// </summary>
		private void createBaseModelRender()
		{
			clearBaseItems();
			System.Collections.ArrayList modeRuleDpArray =
				LobbyManager.Instance.getSubModeDpByGameMode(1);

			int tempid = 0;
			baseRoleItem.SetActive(true);

			UnityEngine.GameObject modelItem;
			foreach (GameModeRuleVO modeRule in modeRuleDpArray)
			{
				if (modeRule.IsOpen)
				{
					int modeId = modeRule.id;

					if (!modeRule.IsOpen)
					{
						continue;
					}

					modelItem = Instantiate(baseRoleItem) as UnityEngine.GameObject;
					baseItems.Add(modelItem);
					modelItem.transform.SetParent(baseGrid.transform);
					modelItem.transform.localScale = UnityEngine.Vector3.one;
					modelItem.name = "baseItem" + tempid;
					modelItem
						.transform
						.FindChild("noSelectBaseItem/BaseName")
						.GetComponent<Text>()
						.text = modeRule.nameCode;
					modelItem
						.transform
						.FindChild("selectBaseItem/BaseName")
						.GetComponent<Text>()
						.text = modeRule.nameCode;

					// The selected look (child 1) starts hidden; selectBaseItem swaps it with
					// child 0.
					modelItem.transform.GetChild(1).gameObject.SetActive(false);

					int temp = tempid;
					modelItem.transform.GetComponent<Button>().onClick.AddListener(() =>
					{
						seleceBaseModeId = modeId;
						selectBaseItem(temp);
					});


					// Only mode 1004 keeps its autoFire badge in both looks.
					if (modeId != 1004)
					{
						modelItem.transform.FindChild("selectBaseItem/autoFire").gameObject.SetActive(false);
						modelItem.transform.FindChild("noSelectBaseItem/autoFire").gameObject.SetActive(false);
					}
				}
				tempid++;
			}

			baseGrid.GetComponent<RectTransform>().sizeDelta = new UnityEngine.Vector2(303, modeRuleDpArray.Count * 98);
			baseRoleItem.SetActive(false);
		}

		/// <summary>
		/// Clears the child and map lists and the child selection, then clones one item per open
		/// child mode of the selected base. An empty mode list leaves both lists empty. Icon
		/// sprites are gathered into a dictionary and applied by LoadSprites once their bundle is
		/// ready.
		/// </summary>
		private void refreshChildModelRender()
		{
			seleceChildModeId = 0;
			clearChildItems();
			clearMapItems();

			System.Collections.ArrayList modeRuleDpArray =
				LobbyManager.Instance.getSubModeDpByGameMode(seleceBaseModeId);
			if (modeRuleDpArray.Count == 0)
			{
				return;
			}

			int tempid = 0;

			childRoleItem.SetActive(true);

			Dictionary<Image, string> imageAndSprites = new Dictionary<Image, string>();

			foreach (GameModeRuleVO modeRule in modeRuleDpArray)
			{
				if (!modeRule.IsOpen)
				{
					continue;
				}

				UnityEngine.GameObject modelItem;
				modelItem = Instantiate(childRoleItem) as UnityEngine.GameObject;
				childItems.Add(modelItem);
				modelItem.transform.SetParent(childGrid.transform);
				modelItem.transform.localScale = UnityEngine.Vector3.one;
				modelItem.name = "childItem" + tempid;

				int modeId = modeRule.id;
				int iconId = modeRule.id;
				// Under base mode 4 the icon number is shifted from the mode id: ids 41 to 44 add
				// 11 (41 gives 52) and others add 12 (45 gives 57).
				if (seleceBaseModeId == 4)
				{
					if (iconId >= 41 && iconId <= 44)
					{
						iconId += 11;
					}
					else
					{
						iconId += 12;
					}
				}

				Image icon1 = modelItem.transform.FindChild("childNoselect/childIcon").GetComponent<UnityEngine.UI.Image>();
				imageAndSprites.Add(icon1, ("modelIcon_" + iconId + "d").ToString());
				Text text1 = modelItem.transform.FindChild("childNoselect/ChildName").GetComponent<UnityEngine.UI.Text>();
				text1.text = modeRule.nameCode;
				Image icon2 = modelItem.transform.FindChild("childSelect/childIcon").GetComponent<UnityEngine.UI.Image>();
				imageAndSprites.Add(icon2, ("modelIcon_" + iconId + "d").ToString());
				Text text2 = modelItem.transform.FindChild("childSelect/ChildName").GetComponent<UnityEngine.UI.Text>();
				text2.text = modeRule.nameCode;

				modelItem.transform.GetChild(3).gameObject.SetActive(false);
				int temp = tempid;
				modelItem.transform.GetComponent<Button>().onClick.AddListener(() =>
				{
					seleceChildModeId = modeId;
					selectChildItem(temp);
				});
				tempid++;
			}
			// Items sit two per row, 120 per row plus 6. For example, 5 children take ceil(5/2) =
			// 3 rows, giving a height of 366.
			childGrid.GetComponent<RectTransform>().sizeDelta =
				new UnityEngine.Vector2(406, 6 + 120 * (int)System.Math.Ceiling((double)childItems.Count / 2));
			childRoleItem.SetActive(false);
			StartCoroutine(LoadSprites("Scenes/scene_lobby_room_icon", imageAndSprites));
		}

		/// <summary>
		/// If the bundle is not loaded yet, waits for AssetManager.LoadBundle to finish. It then
		/// gives each image its sprite, full colour and native size.
		/// </summary>
		private System.Collections.IEnumerator LoadSprites(string bundleName, Dictionary<Image, string> ImageAndSprites)
		{
			UnityEngine.AssetBundle bundle = AssetManager.GetBundle(bundleName);
			if (bundle == null)
			{
				Debug.Log("StartCoroutine(LoadSprites **Setting,));" + bundleName);
				yield return StartCoroutine(AssetManager.LoadBundle(bundleName));
			}
			foreach (KeyValuePair<Image, string> imageAndSprite in ImageAndSprites)
			{
				imageAndSprite.Key.sprite = AssetManager.GetSprite(bundleName, imageAndSprite.Value);
				imageAndSprite.Key.color = alpah100;
				imageAndSprite.Key.SetNativeSize();
			}
			yield return null;
		}

		/// <summary>
		/// Rebuilds the map items for the current mode. If both the selected ids are 0, it falls
		/// back to newRoom's types and then to the room's. It makes one item per non-"0" string
		/// value and resets mapTouchItemID through clearMapItems.
		/// </summary>
		private void refeshMapRender()
		{

			clearMapItems();
			int mapSortModeId = seleceChildModeId > 0 ? seleceChildModeId : seleceBaseModeId;

			if (mapSortModeId == 0)
			{
				mapSortModeId = newRoom.subRaceType > 0 ? newRoom.subRaceType : newRoom.raceType;
			}

			if (mapSortModeId == 0)
			{
				Model.RoomInfo roomInfo = LobbyManager.Instance.RoomInfo;
				mapSortModeId = roomInfo.subRaceType > 0 ? roomInfo.subRaceType : roomInfo.raceType;
			}

			System.Collections.Hashtable mapSortTable = (System.Collections.Hashtable)LobbyManager.Instance.mapSortProxy[mapSortModeId];
			System.Collections.Hashtable listTable = (System.Collections.Hashtable)mapSortTable["mapList"];
			if (listTable.Count == 0)
			{

				return;
			}

			int realSceneId = 0;
			int halfCount = (int)System.Math.Ceiling((double)listTable.Count / 2);
			mapRoleItem.SetActive(true);

			int mapCount = 0;
			foreach (object mapValue in listTable.Values)
			{
				string mapValueString = mapValue as string;
				if (mapValueString != null && mapValueString != "0")
				{
					mapCount++;
				}
			}

			// Worked example: with "1"="3", "2"="0" and "3"="5", mapCount is 2. Item 0 reads key
			// "1" (map 3). Item 1 reads "2", finds "0", bumps refreshLoop to 1 and reads "3" (map
			// 5).
			int refreshLoop = 0;
			for (realSceneId = 0; realSceneId < mapCount; realSceneId++)
			{
				UnityEngine.GameObject mapItem;
				mapItem = Instantiate(mapRoleItem) as UnityEngine.GameObject;
				mapItem.transform.SetParent(mapGrid.transform);
				mapItem.transform.localScale = UnityEngine.Vector3.one;
				mapItem.name = "mapItems" + realSceneId;
				mapItems.Add(mapItem);
				string mapIdString = "0";
				// Map ids are read by 1-based string keys; a "0" or missing key is skipped by
				// advancing refreshLoop, which carries over to later items so each one reads the
				// next non-empty key. Only as many items are made as there are non-empty
				// values.
				mapIdString = listTable[(realSceneId + 1 + refreshLoop).ToString()] as string;
				while (mapIdString == "0" || mapIdString == null)
				{
					refreshLoop++;
					mapIdString = listTable[(realSceneId + 1 + refreshLoop).ToString()] as string;
				}
				int mapId = System.Convert.ToInt16(mapIdString);
				mapItem.transform.Find("mapName").GetComponent<UnityEngine.UI.Text>().text = LobbyManager.Instance.getMapName(mapId);
				mapItem.transform.Find("Image 1").GetComponent<UnityEngine.UI.Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_roommap", "mapIcon_" + mapIconCheck(mapId) + "d");
				mapItem.transform.Find("Image 1").GetComponent<UnityEngine.UI.Image>().SetNativeSize();
				mapItem.transform.GetChild(2).gameObject.SetActive(false);

				// The closure sets selectMapId before selecting, so updateMapByMaster inside
				// selectMapItem applies the clicked map.
				int tempid = realSceneId;
				mapItem.transform.GetComponent<Button>().onClick.AddListener(
					() =>
					{
						selectMapId = mapId;
						selectMapItem(tempid);
						selectMapItem(tempid);
					}
				);
			}

			// Height is 134 per pair counted from mapItems.Count - 1. For example 5 maps give
			// ceil(4/2) * 134 = 268.
			mapGrid.GetComponent<RectTransform>().sizeDelta = new UnityEngine.Vector2(385, ((int)System.Math.Ceiling((double)(mapItems.Count - 1) / 2) * 134));
			mapRoleItem.SetActive(false);
		}

		/// <summary>
		/// Does nothing unless the current touch index is inside mapItems. Otherwise it turns off
		/// the old item's marker (child 2) and grey-resets its name, marks the new index with a
		/// white name, and reapplies the map to newRoom.
		/// </summary>
		public void selectMapItem(int id)
		{
			Scene.playBtnSound(BtnSounds.MainClick);
			if (mapItems.Count > mapTouchItemID)
			{
				if (mapItems[mapTouchItemID].transform.GetChild(2).gameObject.active)
				{
					mapItems[mapTouchItemID].transform.Find("mapName").GetComponent<UnityEngine.UI.Text>().color = mapNameColor;
					mapItems[mapTouchItemID].transform.GetChild(2).gameObject.SetActive(false);
				}
				mapTouchItemID = id;
				if (!mapItems[mapTouchItemID].transform.GetChild(2).gameObject.active)
				{
					mapItems[mapTouchItemID].transform.GetChild(2).gameObject.SetActive(true);

					mapItems[mapTouchItemID].transform.Find("mapName").GetComponent<UnityEngine.UI.Text>().color = UnityEngine.Color.white;
				}
				updateMapByMaster();
			}
		}

		/// <summary>
		/// Called after a rule item has written its type and value into newRoom; closes the list
		/// and redraws the label without picking a default.
		/// </summary>
		private void clickRuleValueItem()
		{
			Scene.playBtnSound(BtnSounds.MainClick);
			changeBtnArrow(ruleBtn, false);
			ruleCombox.SetActive(false);
			updateRuleCombox(false);
		}

		private void clearRuleValueItems()
		{
			foreach (UnityEngine.GameObject uao in ruleValueComboItems)
			{
				Object.Destroy(uao);
			}
			ruleValueComboItems.Clear();
		}

		/// <summary>
		/// The password check runs first in both modes. Editing then checks the player limit,
		/// leaves without saving when the room is not in status 0, and otherwise sends the update
		/// and returns to the room. Creating renames newRoom and hands it to the scene.
		/// </summary>
		private void onSureBtnClick()
		{
			if (!checkPassword())
			{
				return;
			}
			if (!isCreateRoom)
			{
				Scene.playBtnSound(BtnSounds.MainClick);
			}

			if (!isCreateRoom)
			{
				if (!checklimit())
				{
					return;
				}
				if (!checkOpen())
				{
					onExitButtonClick();
				}
				else
				{
					OnUpdateRoomClick();
					LobbyManager.Instance.State = LobbyState.InRoom;
					Scene.setGotoScene(false);
				}
			}
			else
			{
				//  房间自动生产房间名称
				SetRoomName(ref newRoom);
				Scene.CreateRoomHandler(newRoom);
			}
		}

		/// <summary>
		/// Leaves without saving: editing returns to the room state, creating returns to room
		/// selection.
		/// </summary>
		private void onExitButtonClick()
		{
			Scene.playBtnSound(BtnSounds.Back);
			if (!isCreateRoom)
			{
				LobbyManager.Instance.State = LobbyState.InRoom;
				Scene.setGotoScene(false);
			}
			else
			{
				LobbyManager.Instance.State = LobbyState.RoomSelecting;
				Scene.setGotoScene(false);
			}
		}

		/// <summary>
		/// Users on team 1 are counted apart from everyone else, and each count doubled must fit
		/// the new limit. For example, 5 players on team 1 give 10, more than a limit of 8, so the
		/// change is refused. The limit may also not fall below the room's accessNumber.
		/// </summary>
		private bool checklimit()
		{
			Model.RoomInfo roomInfo = LobbyManager.Instance.RoomInfo;
			var userTable = LobbyManager.Instance.RoomUserList;
			int Nnumber = 0;
			int Bnumber = 0;
			foreach (Model.ClientRoomUser uo in userTable)
			{
				if (uo.team == 1)
				{
					Bnumber++;
					continue;
				}
				Nnumber++;
			}
			//  先判断是否有超出
			if (Bnumber * 2 > newRoom.gameLimitNumber || Nnumber * 2 > newRoom.gameLimitNumber)
			{
				EventManager.Instance.RaiseEvent("cannotChangelimit", null, null);
				return false;
			}
			else if (roomInfo.accessNumber > newRoom.gameLimitNumber)
			{
				EventManager.Instance.RaiseEvent("cannotChangelimit", null, null);
				return false;
			}
			else return true;
		}

		/// <summary>
		/// A non-empty password must pass StringEx.EnglishAndNumberOnly and be at most 6
		/// characters; a password that is too long also clears the input field.
		/// </summary>
		private bool checkPassword()
		{
			if(!string.IsNullOrEmpty(newRoom.password) && !StringEx.EnglishAndNumberOnly(newRoom.password))
			{
				CommonManager.Instance.popWordY(getStr(3912));
				return false;
			}

			if (newRoom.password.Length > 6)
			{
				CommonManager.Instance.popWordY(getStr(3541));
				passwordInputField.text = "";
				return false;
			}
			return true;
		}

		/// <summary>
		/// Settings may be changed only while the room's status is 0; otherwise a
		/// "cannotChangeGameSetting" event is raised.
		/// </summary>
		private bool checkOpen()
		{
			Model.RoomInfo roomInfo = LobbyManager.Instance.RoomInfo;
			if (roomInfo.status == 0)
			{
				return true;
			}

			EventManager.Instance.RaiseEvent("cannotChangeGameSetting", null, null);
			return false;
		}

		/// <summary>
		/// Names each dropdown so closeCombox can skip the one being toggled.
		/// </summary>
		private enum ComboxType
		{
			RuleCombox,
			LimitCombox,
			BotLvCombox,
			BotWeaponCombox,
			PassWordCombox,
			OberverCombox
		}
	}
}
