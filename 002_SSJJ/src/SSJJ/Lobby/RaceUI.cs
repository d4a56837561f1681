/*
 * Drives the ranked race lobby screen. It shows the player's tier, stars, score bar, recent
 * results, battle stats, leaderboard and history, and it runs the race team room: create, join,
 * leave, ready, kick, invite, and start or cancel matchmaking with a chosen race type. Awake finds
 * the UI by name, wires buttons, subscribes eventHandler to EventManager and sends the first
 * server requests through LobbyManager.callRemote. Start wires buttons owned by the scene and
 * restores the saved race type. Server replies come back as named events that eventHandler routes
 * to the drawing methods. Team visibility is redrawn lazily through the TeamstateChange flag,
 * which checkTeam reads every frame.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using SSJJ.Manager;
using Loader;
using SSJJ.Model;
using DG.Tweening;
using SSJJ.Sound;
using SSJJ.Login;
using SSJJ.Lobby;

namespace SSJJ.Lobby
{
	public class RaceUI : MonoBehaviour
	{
		/// <summary>
		/// Must be assigned before Start runs, because Start reads Scene's buttons and InviteUI
		/// directly; Awake only uses it inside click handlers.
		/// </summary>
		public LobbyScene Scene;
		private Button exitButton;
		private Button exitBtn;
		private Button ruleBtn;
		private Button closeRuleBtn;
		private GameObject rulePanel;

		private Button kingBtn;

		private GameObject duanwei;
		private Image LvRankImg;
		private Text LvRankName;
		private GameObject raceInfo;

		private Text scoreText;
		private Vector2 scoreSize;
		private Image scoreImg;

		private GameObject boxLine5;
		private GameObject boxLine4;
		
		private bool serverConnected = false;
		/// <summary>
		/// Set to true by drawDuanWei when the rank state is 1 or 2. While true, the score text and
		/// the local player's team seat show the next hundred instead of the raw score.
		/// </summary>
		private bool bIsFullScore = false;

		private List<Rank> kingRanks = new List<Rank> ();
		/// <summary>
		/// Only slots 1 to 5 are filled in Awake, so index 0 stays null and every caller uses
		/// indices 1 to 5.
		/// </summary>
		private GameObject[] RankGridBox = new GameObject[6];

		/// <summary>
		/// Unity colours take channels from 0 to 1, so each 0-255 component is divided by 255.
		/// </summary>
		private Color loseColor = new Color (205.0f / 255.0f, 101.0f / 255.0f, 85.0f  / 255.0f);
		private Color winColor = new Color (219.0f / 255.0f, 199.0f / 255.0f, 33.0f  / 255.0f);
		
		private GameObject gridBox;
		private GameObject StarBox;

		private Button RaceHistoryBtn;
		private Button HistoryBackBtn;
		private Text StateText;

		private GameObject BestHistory;

		private GameObject History;
		/// <summary>
		/// Awake fills only slots 1 to 4, and drawHistory writes into them from 4 down to 1.
		/// </summary>
		private GameObject[] HistoryBox = new GameObject[5];
		/// <summary>
		/// Set by updateHistoryOnce so that the first onGetHistory reply only refreshes the rank
		/// view and does not pop up the History panel. Later replies, asked for by the history
		/// button, open the panel.
		/// </summary>
		private bool bLockUpdateHistoryOnce = false;

		private Color HistoryloseColor = new Color (221.0f / 255.0f, 73.0f / 255.0f, 63.0f  / 255.0f);

		private Color HistorywinColor = new Color (245.0f / 255.0f, 203.0f / 255.0f, 4.0f  / 255.0f);

		private GameObject kingPanel;

		private GameObject kingItem;
		
		private GameObject kingGrid;

		private Button BackFromKingBtn;

		private List<GameObject> KingItems = new List<GameObject> ();

		private Image ArrowUP;

		private Image ArrowDown;

		private Button CreateTeamBtn;
		private GameObject TeamGrid;
		private GameObject myself;
		private Button LeaveTeamBtn;
		private bool bIsTeamMaster;
		/// <summary>
		/// Child index of the team seat currently highlighted with bgSelect. teamSelect clears this
		/// seat before it highlights a new one.
		/// </summary>
		private int TeamMemberSelect;
		/// <summary>
		/// Dirty flag. checkTeam applies it on the next call and resets it, so any code that
		/// changes team membership sets it and then calls checkTeam or waits one frame.
		/// </summary>
		private bool TeamstateChange = false;

		/// <summary>
		/// Set when Start is pressed without a team. The callbackCreateRaceRoom handler clears it
		/// and retries onStartRace(true), so the main-weapon check is not asked a second time.
		/// </summary>
		private bool createAndStartRace;

		private GameObject showTipsView;
		private Button closeBtn;

		private Button InviteBtn;
		private GameObject friednGird;
		private GameObject inviteItem;
		/// <summary>
		/// Character ids toggled by selectFriendItem and sent as a single list by RaceInvite.
		/// clearBaseItems empties it whenever the invite list is rebuilt.
		/// </summary>
		private ArrayList inviteMembers = new ArrayList ();

		private Button startRaceBtn;
		private Button rewardBtn;
		
		private bool bInMatch = false;

		private Button cancelMatchBtn;
		private GameObject InMatch;
		private Text matchTime;
		private Text matchNum;
		private int mNum;
		/// <summary>
		/// Moment the match wait began. It is set only when InMatch goes from hidden to shown, so
		/// repeated status events do not restart the timer.
		/// </summary>
		private DateTime mTime;
		
		/// <summary>
		/// Id of the player whose overview tip was last filled in. callbackRaceUserLeave compares
		/// it to close the tip when that player leaves.
		/// </summary>
		private int selectCid = 0;
		
		private Button ReadyBtn;
		private Button CancelReadyBtn;

		private Button raceTypeBtn;

		private GameObject raceTypeComboItem;
		private GameObject raceTypeCombox;
		private GameObject raceTypegrid;

		private string getStr(int id)
		{
			return LanguageManager.GetString(id);
		}
		
		/// <summary>
		/// Race type sent with startRaceMatch. It starts as warm-up, Start overwrites it with the
		/// saved "raceTypeId", and each dropdown click changes it.
		/// </summary>
		private int NowRaceType = (int)GameModeProxy.RaceTypeDefine.RaceRule_WarmUp;

		/// <summary>
		/// Maps a race type id to its cloned dropdown item. BotWeaponMasterBtn walks it to
		/// highlight the current type.
		/// </summary>
		private Hashtable BotWeaponCombItems = new Hashtable();

		public void Awake()
		{
			// Sends the history request and sets the lock flag before any reply can arrive, so the
			// first onGetHistory reply is taken in silently.
			updateHistoryOnce();
			Image Lines = ObjectUtility.FindComponent<Image> ("title");
			Image Lines2 = ObjectUtility.FindComponent<Image> ("title2");
			if (Lines2 != null)
				Lines2.gameObject.SetActive (false);
			LobbyManager.Instance.Scene.setTopTitle (getStr (393), "");
			exitButton = ObjectUtility.FindComponent<Button> ("exitBtn");
			// Listeners are cleared first so that a click on the exit button runs only
			// onExitButtonClick.
			exitButton.onClick.RemoveAllListeners ();
			exitButton.onClick.AddListener (onExitButtonClick);
			ruleBtn = ObjectUtility.FindComponent<Button> ("ruleBtn");
			closeRuleBtn = transform.Find ("rulePanel/ruleBg/closeRuleBtn").GetComponent<Button> ();
			rulePanel = ObjectUtility.FindObject ("rulePanel");
			ruleBtn.onClick.AddListener (onClickRule);
			closeRuleBtn.onClick.AddListener (onCloseRule);

			kingBtn = ObjectUtility.FindComponent<Button> ("KingBtn");
			kingBtn.onClick.AddListener (onOpenKing);
			kingPanel = transform.Find ("kingPanel").gameObject;

			raceInfo = ObjectUtility.FindObject("raceData");
			duanwei = transform.Find ("Panel/duanwei").gameObject;
			LvRankImg = ObjectUtility.FindComponent<Image> ("LvRankImg");
			LvRankName = ObjectUtility.FindComponent<Text> ("LvRankName");
			scoreImg = ObjectUtility.FindComponent<Image> ("scoreImg");
			// Stores the full designed size of the score bar. drawDuanWei later sets its width as
			// a fraction of this size, so it must be read before the bar is ever resized.
			scoreSize = ((RectTransform)scoreImg.transform).GetComponent<RectTransform> ().sizeDelta;
			scoreText = ObjectUtility.FindComponent<Text> ("scoreText");

			for (int i = 1; i < 6; i++) {
				RankGridBox[i] = ObjectUtility.FindObject("racebox" + i);
			}

			boxLine5 = ObjectUtility.FindObject("boxLine5");
			boxLine4 = ObjectUtility.FindObject("boxLine4");
			gridBox = ObjectUtility.FindObject ("gridBox");
			StarBox = ObjectUtility.FindObject ("StarBox");

			kingItem = ObjectUtility.FindObject ("kingItem");
			kingGrid = ObjectUtility.FindObject ("kingGrid");
			BackFromKingBtn = ObjectUtility.FindComponent<Button> ("BackFromKingBtn");
			// Closing the leaderboard only hides the panel. The cloned rows stay until the next
			// setKingRankList clears them.
			BackFromKingBtn.onClick.AddListener (()=>{
				Scene.playBtnSound(BtnSounds.Back);
				kingPanel.gameObject.SetActive(false);
			});
			ArrowUP = ObjectUtility.FindComponent<Image> ("ArrowUP");
			ArrowDown = ObjectUtility.FindComponent<Image> ("ArrowDown");

			BestHistory = ObjectUtility.FindObject("BestHistory");

			RaceHistoryBtn = ObjectUtility.FindComponent<Button> ("RaceHistoryBtn");
			RaceHistoryBtn.onClick.AddListener (onClickRaceHistory);
			HistoryBackBtn = ObjectUtility.FindComponent<Button> ("HistoryBackBtn");
			History = ObjectUtility.FindObject("History");
			HistoryBackBtn.onClick.AddListener (()=>{
				Scene.playBtnSound(BtnSounds.Back);
				History.gameObject.SetActive(false);
			});
			for (int i = 1; i < 5; i++) {
				HistoryBox[i] = ObjectUtility.FindObject("HistoryBox" + i);
			}
			History.SetActive (false);

			StateText = ObjectUtility.FindComponent<Text> ("StateText");

			/*** team list ***/
			CreateTeamBtn = ObjectUtility.FindComponent<Button> ("CreateBtn");
			LeaveTeamBtn = ObjectUtility.FindComponent<Button> ("LeaveTeamBtn");
			CreateTeamBtn.onClick.AddListener( onClickCreateTeam );
			LeaveTeamBtn.onClick.AddListener( leaveTeam );
			TeamGrid = ObjectUtility.FindObject ("TeamGrid");
			// The player overview tip lives under TeamGrid and starts hidden until a seat is
			// clicked.
			showTipsView = TeamGrid.transform.Find ("userOverInfo").gameObject;
			showTipsView.transform.Find ("closeBtn").GetComponent<Button> ().onClick.AddListener (()=> {
				Scene.playBtnSound(BtnSounds.MainClick);
				showTipsView.SetActive(false);});
			showTipsView.SetActive(false);
			// Children 1 to 5 of TeamGrid get the invite handler on their empty-seat background;
			// child 0 gets none. refresTeam never removes these listeners, because it clears only
			// the seat's own button.
			for(int i = 1;i < 6;i ++ ) {
				TeamGrid.transform.GetChild(i).FindChild("bgNone").GetComponent<Button>().onClick.AddListener(TeamInvite);
			}
			TeamGrid.gameObject.SetActive (false);
			
			/*** start ***/
			startRaceBtn = ObjectUtility.FindComponent<Button> ("startRaceBtn");
			startRaceBtn.onClick.AddListener(()=>{onStartRace();});
			ReadyBtn = ObjectUtility.FindComponent<Button> ("ReadyBtn");
			CancelReadyBtn = ObjectUtility.FindComponent<Button> ("CancelReadyBtn");
			// Ready and Cancel Ready both send the same "readyRaceMatch" request. The cancel path
			// passes true, which skips the main-weapon check.
			ReadyBtn.onClick.AddListener( ()=>{readyRaceMatch();} );
			CancelReadyBtn.onClick.AddListener( ()=>{readyRaceMatch(true);} );
			rewardBtn = ObjectUtility.FindComponent<Button> ("rewardBtn");
			rewardBtn.onClick.AddListener(onReward);
			InMatch = ObjectUtility.FindObject("InMatch");
			cancelMatchBtn = ObjectUtility.FindComponent<Button> ("cancelMatchBtn");
			cancelMatchBtn.onClick.AddListener (cancelMatch);
			matchTime = ObjectUtility.FindComponent<Text> ("matchTime");
			matchNum = ObjectUtility.FindComponent<Text> ("matchNum");
			InMatch.SetActive (false);
			
			// The reply comes back as the "ShowSingleBattleReport" event and is drawn by
			// drawBattleReport.
			LobbyManager.Instance.callRemote ("showSingleBattleReport");		
			
			// Balanced by the unsubscribe in OnDestroy. Without it the handler would keep running
			// on a destroyed screen.
			EventManager.Instance.Event += eventHandler;

			rulePanel.SetActive(false);
			kingPanel.SetActive (false);
	
			// "enterRace" is sent only when no race state is cached. onExitButtonClick and
			// OnDestroy clear that cache, so each fresh visit asks again.
			if (LobbyManager.Instance.raceCallBackStateList.Count == 0) {
				CommonManager.Instance.openLoading(0.5f);
				LobbyManager.Instance.callRemote ("enterRace");		
			}

			raceTypeBtn = ObjectUtility.FindComponent<Button> ("raceTypeBtn");

			raceTypeBtn.onClick.AddListener (BotWeaponMasterBtn);

			raceTypeComboItem = ObjectUtility.FindObject ("raceTypeComboItem");
			raceTypeCombox = ObjectUtility.FindObject ("raceTypeCombox");
			raceTypegrid = ObjectUtility.FindObject ("raceTypegrid");

			// The dropdown items must exist before Start calls clickBotWeaponItem to set the label
			// and hide the dropdown.
			createBotWeaponItem ();

			raceTypeCombox.gameObject.SetActive(false);
		}

		string getNowRaceTypeText(int selectRaceType)
		{
			// Only warm-up and normal have their own labels. Any other id falls back to string
			// 724.
			switch (selectRaceType)
			{
				case (int)GameModeProxy.RaceTypeDefine.RaceRule_WarmUp:
					return getStr(2066);
				case (int)GameModeProxy.RaceTypeDefine.RaceRule_Normal:
					return getStr(86);
			}
			return getStr (724);
		}

		/// <summary>
		/// Also called from Start to apply the saved type, so a click sound plays once when the
		/// screen opens.
		/// </summary>
		void clickBotWeaponItem(int indexId)
		{
			Scene.playBtnSound(BtnSounds.MainClick);

			NowRaceType = indexId;
			raceTypeBtn.transform.Find ("raceTypeText").GetComponent<Text> ().text = getNowRaceTypeText(NowRaceType);
			changeBtnArrow (raceTypeBtn, false);
			raceTypeCombox.gameObject.SetActive (false);
		}

		void createBotWeaponItem()
		{
			// The array order sets the dropdown order: normal first, then warm-up.
			int[] RaceTypeItems = new int[] {(int)GameModeProxy.RaceTypeDefine.RaceRule_Normal, (int)GameModeProxy.RaceTypeDefine.RaceRule_WarmUp};

			// The template is switched on while it is cloned so that the clones start active. It
			// is switched off again after the loop.
			raceTypeComboItem.gameObject.SetActive(true);
			for (int i = 0;i < RaceTypeItems.Length; i++)
			{
				GameObject BotWeaponItem = GameObject.Instantiate(raceTypeComboItem) as GameObject;
				BotWeaponItem.transform.SetParent(raceTypeComboItem.transform.parent);
				BotWeaponItem.transform.localScale = Vector3.one;
				BotWeaponItem.name = "ModelItem" + i;
				
				// Hashtable.Add throws on a duplicate key, so each race type may appear only once
				// in RaceTypeItems.
				BotWeaponCombItems.Add(RaceTypeItems[i],BotWeaponItem);
				// Copied into a local inside the loop body so each click lambda keeps its own id
				// and does not share the loop variable i.
				int ComboId = RaceTypeItems[i];

				BotWeaponItem.transform.Find ("Text").GetComponent<Text>().text = getNowRaceTypeText(ComboId);

				BotWeaponItem.transform.GetComponent<Button>().onClick.AddListener(()=>clickBotWeaponItem(ComboId));
			}

			raceTypeComboItem.gameObject.SetActive(false);
			
			// Each row is 67 units tall plus 5 units of padding. With the two types this gives 139
			// for the grid and 158 for the background, which adds 19.
			int height = (5 + BotWeaponCombItems.Count * 67);
			raceTypegrid.transform.GetComponent<RectTransform> ().sizeDelta = new Vector2 (236, height);
			raceTypegrid.transform.parent.Find ("bg").transform.GetComponent<RectTransform> ().sizeDelta = new Vector2 (236, height + 19);
		}

		void closeCombox(int comboxId)
		{
			// Id 4 stands for the race-type button itself. BotWeaponMasterBtn passes 4, so here
			// the dropdown is left for its own toggle to decide; any other id closes an open
			// dropdown.
			if ((comboxId != 4) && (raceTypeCombox.gameObject.activeSelf))
			{
				changeBtnArrow(raceTypeBtn, false);
				raceTypeCombox.gameObject.SetActive(false);
			}
		}

		void changeBtnArrow(Button btnObj, bool State)
		{
			// The arrow is mirrored vertically: a y-scale of 1 when State is true (open) and -1
			// otherwise.
			btnObj.transform.Find("BtnArrow").transform.GetComponent<RectTransform>().localScale = new Vector3(1, (State)?1:-1, 1);
		}

		void BotWeaponMasterBtn()
		{
			Scene.playBtnSound(BtnSounds.MainClick);

			closeCombox (4);

			// Both lines read the state before it is toggled, so the arrow and the dropdown always
			// end up matching.
			changeBtnArrow (raceTypeBtn, !raceTypeCombox.gameObject.activeSelf);
			raceTypeCombox.gameObject.SetActive (!raceTypeCombox.gameObject.activeSelf);

			// The current race type gets the highlighted background and gradient, and every other
			// item is reset to the plain button sprite.
			foreach (DictionaryEntry de in BotWeaponCombItems) {
				if ((int)de.Key == NowRaceType)
				{
					GameObject comboItem = BotWeaponCombItems[NowRaceType] as GameObject;

					comboItem.transform.Find("gradientImg1").gameObject.SetActive(true);
					comboItem.transform.GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_asset", "settingrulebg");
				}
				else
				{
					GameObject comboItem = BotWeaponCombItems[de.Key] as GameObject;

					comboItem.transform.Find("gradientImg1").gameObject.SetActive(false);
					comboItem.transform.GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_asset", "settingBtn");
				}
			}
		}

		void changeFriendState(ArrayList para)
		{
			// Every friend is marked offline first, so a friend absent from the reply ends up
			// offline.
			Dictionary<int,CommonCharInfo> friendsList = LobbyManager.Instance.friendProxy.friendsList;
			
			foreach (KeyValuePair<int, CommonCharInfo> pair in friendsList)
				pair.Value.isOnline = false;
			
			// para is a flat list of pairs: id, state, id, state, and so on. The extra i++ takes
			// two entries per pass. For example [101, 2, 205, 1] marks 101 as in a game server and
			// 205 as not, and both as online. Every id must already be a key of friendsList.
			for (int i = 0; i < para.Count; i++) {
				int tId = (int)para[i];
				i++;
				int state = (int)para[i];
				if(state == 2){ // GameState.eRoom
					friendsList[tId].inGameServer = true;
				}else{
					friendsList[tId].inGameServer = false;
				}
				friendsList[tId].isOnline = true;
			}
			// Counts as one of the two data arrivals that createInviteRect waits for. The caller
			// has already increased inviteDataCount.
			createInviteRect ();
		}

		public void TeamInvite()
		{
			Scene.playBtnSound(BtnSounds.MainClick);
			// With neither friends nor a team there is nothing to fetch, so only a notice is
			// shown.
			if (LobbyManager.Instance.friendProxy.friendsList.Count == 0
			    && LobbyManager.Instance.userInfo.teamId == 0)
			{
				CommonManager.Instance.openNotify (getStr(1843));//"没有好友或战队可以邀请"
				return;
			}
			// A reply within the last 5 seconds is reused, and the list is rebuilt from the cached
			// data without asking the server.
			if (Time.time-LastCallOnlineFriendTime < 5.0f)
			{
				createInviteRect ();
				return;
			}

			// inviteDataCount counts the sources already satisfied, and createInviteRect needs it
			// to reach 2. A missing friend list or having no team counts at once; otherwise the
			// matching reply adds one. For example, with friends and no team the count starts at
			// 1, and the online-friend reply makes it 2.
			inviteDataCount = 0;
			if (LobbyManager.Instance.friendProxy.friendsList.Count == 0)
				inviteDataCount++;
			if (LobbyManager.Instance.userInfo.teamId == 0)
				inviteDataCount++;
			else 
				LobbyManager.Instance.teamProxy.GetTeamMember();
			LobbyManager.Instance.callRemote ("getOnlineFriend",new ArrayList());
			CommonManager.Instance.openLoading(1.0f);
		}
		
		/// <summary>
		/// Time.time of the last friend or team-member reply, used by the 5-second reuse window in
		/// TeamInvite.
		/// </summary>
		private float LastCallOnlineFriendTime = 0;
		private int inviteDataCount = 0;
		
		public void createInviteRect(){
			// Returns until both the friend data and the team data have arrived, as counted by
			// inviteDataCount.
			if (inviteDataCount < 2)
				return;

			//get friend List
			Dictionary<int,CommonCharInfo> friendsList = LobbyManager.Instance.friendProxy.friendsList;
			ArrayList inviteList = new ArrayList();
			ArrayList inviteIdList = new ArrayList ();
			foreach(KeyValuePair<int, CommonCharInfo> pair in friendsList){
				// A friend is listed only if online, not in a game server and not already in the
				// race team.
				if(pair.Value.isOnline && !pair.Value.inGameServer && !LobbyManager.Instance.RaceMatchProxy.bFindInTeam(pair.Value.characterId))
				{
					inviteList.Add(pair.Value);
					inviteIdList.Add( pair.Value.characterId );
				}
			}
			// Passing false makes the sort descending by level, so the highest level comes first.
			SortMemberDisplay camparer = new SortMemberDisplay (false);
			inviteList.Sort (camparer);
			
			ArrayList CanInviteTeamUserList = new ArrayList ();
			List<ClientTeamUserBean> TeamUserList = LobbyManager.Instance.teamProxy.teamMemberList;
			foreach (ClientTeamUserBean st in TeamUserList) {
				// A team member is listed only if logged in, not already a race user and not
				// already listed as a friend, so no one appears twice.
				if (st.status == Macro.USER_LOGIN && !LobbyManager.Instance.bFindInRaceUserList(st.charId) && !inviteIdList.Contains(st.charId))
				{
					CanInviteTeamUserList.Add (st);
				}
			}
			CanInviteTeamUserList.Sort (camparer);


			if (inviteList.Count == 0 && CanInviteTeamUserList.Count == 0) {
				Scene.ShowAlert(getStr(1845));//没有可以邀请的好友！
			} else {
				clearBaseItems();
				Scene.InviteUI.SetActive(true);
				// The grid is at least six rows tall so that it fills its view. For example 3
				// entries give 360 units and 8 entries give 480.
				int a = 0, inviteListNum = inviteList.Count + CanInviteTeamUserList.Count;
				if (inviteListNum < 6)
					inviteListNum = 6;
				friednGird.GetComponent<RectTransform>().sizeDelta = new Vector2(330, inviteListNum*60);
				inviteItem.SetActive(true);
				foreach (CommonCharInfo tempChar in inviteList) {
					GameObject temp = GameObject.Instantiate(inviteItem) as GameObject;
					temp.transform.SetParent(friednGird.transform);
					temp.transform.localPosition = Vector3.zero;
					temp.transform.localScale = Vector3.one;
					temp.name = "friendItem" + a;
					Scene.invitImtes.Add(temp);
					// Child 0 is hidden on even rows, so the stripe shows on every other row.
					if(a%2 == 0){
						temp.transform.GetChild(0).gameObject.SetActive(false);
					}
					temp.transform.Find("selectImg").gameObject.SetActive(false);
					temp.transform.Find("LvText").GetComponent<Text>().text = "LV : " + tempChar.lv;
					temp.transform.Find("NameText").GetComponent<Text>().text = tempChar.characterName;
					// Copied into a local so each row's handler keeps its own id.
					int tempid = tempChar.characterId;
					temp.transform.GetComponent<Button>().onClick.AddListener(()=>{
						selectFriendItem(tempid);
						temp.transform.Find("selectImg").gameObject.SetActive(!temp.transform.Find("selectImg").gameObject.active);
					});
					a++;
				}
				foreach (ClientTeamUserBean tu in CanInviteTeamUserList) {
					GameObject temp = GameObject.Instantiate(inviteItem) as GameObject;
					temp.transform.SetParent(friednGird.transform);
					temp.transform.localPosition = Vector3.zero;
					temp.transform.localScale = Vector3.one;
					temp.name = "friendItem" + a;
					Scene.invitImtes.Add(temp);
					if(a%2 == 0){
						temp.transform.GetChild(0).gameObject.SetActive(false);
					}
					temp.transform.Find("selectImg").gameObject.SetActive(false);
					temp.transform.Find("LvText").GetComponent<Text>().text = "LV : " + tu.lv;
					temp.transform.Find("NameText").GetComponent<Text>().text = tu.playerName + " (战队)";
					int tempid = tu.charId;
					temp.transform.GetComponent<Button>().onClick.AddListener(()=>{
						selectFriendItem(tempid);
						temp.transform.Find("selectImg").gameObject.SetActive(!temp.transform.Find("selectImg").gameObject.active);
					});
					a++;
				}
				inviteItem.SetActive(false);
			}
		}
		
		public void selectFriendItem(int tId){
			Scene.playBtnSound(BtnSounds.MainClick);
			if (inviteMembers.Contains (tId))
				inviteMembers.Remove (tId);
			else
				inviteMembers.Add (tId);
		}
		
		public void clearBaseItems(){
			foreach (GameObject tempUI in Scene.invitImtes) {
				// Destroys every invite row cloned earlier and clears the current selection with
				// it.
				GameObject.Destroy(tempUI);
			}
			inviteMembers.Clear ();
			Scene.invitImtes.Clear();
		}
		
		public void RaceInvite(){
			Debug.Log ("RaceInvite!! " + inviteMembers.Count);
			ArrayList para = new ArrayList ();
			// The whole selection is sent as one nested list parameter.
			para.Add (inviteMembers);
			LobbyManager.Instance.callRemote ("batchInviteJoinRaceRoom", para);
		}

		private void onClickCreateTeam()
		{
			Scene.playBtnSound(BtnSounds.MainClick);
			// The server answers with callbackCreateRaceRoom, which eventHandler uses to show the
			// team grid.
			LobbyManager.Instance.callRemote ("createRaceRoom");
		}

		private void leaveTeam()
		{
			Scene.playBtnSound(BtnSounds.MainClick);
			// The server answers with callbackleaveRaceRoom, which hides the team grid and the
			// ready buttons.
			LobbyManager.Instance.callRemote ("leaveRaceRoom");
		}
		
		public void Start ()
		{
			// Replaces any earlier handler. Cancelling the resume prompt closes the popup and then
			// leaves the race screen the same way the exit button does.
			Scene.resumeCancelBtn.onClick.RemoveAllListeners();
			Scene.resumeCancelBtn.onClick.AddListener(() =>{
				Scene.playBtnSound(BtnSounds.Back);
				Scene.resumeObj.SetActive(false);
				Scene.closePopUpUI(true);
				onExitButtonClick();
			});

			Scene.openBG (false);
			Scene.PlayTopUIOpenAni ();
			
			// A pending invite room id is joined on entry. JoinRaceRoomByInvite then resets it to
			// 0.
			if (LobbyManager.Instance._InviteRoomId > 0) {
				JoinRaceRoomByInvite();	
			}
			
			// Forces checkTeam to apply the current membership before refresTeam draws the seats.
			// refresTeam does nothing while the grid is hidden.
			TeamstateChange = true;
			checkTeam ();
			refresTeam ();
			Scene.OpenCharCamare ();

			//load battle Rule Type
			if (Loader.UserDataManager.UserDataExist ("raceTypeId"))
				NowRaceType = Loader.UserDataManager.GetUserDataInt ("raceTypeId");
			clickBotWeaponItem (NowRaceType);

			// The invite dialog's parts are found here because they sit under Scene.InviteUI.
			// friednGird and inviteItem must be set before createInviteRect runs.
			closeBtn = ObjectUtility.FindObjectInChild(Scene.InviteUI.transform, "closeBtn").GetComponent<Button>();
			InviteBtn = ObjectUtility.FindObjectInChild(Scene.InviteUI.transform, "InviteBtn").GetComponent<Button>();
			closeBtn.onClick.AddListener(()=>{
				Scene.playBtnSound(BtnSounds.Back);
				Scene.InviteUI.SetActive(false);});
			InviteBtn.onClick.AddListener(()=>{
				Scene.playBtnSound(BtnSounds.MainClick);
				Scene.InviteUI.SetActive(false);
				RaceInvite();});
			friednGird = ObjectUtility.FindObjectInChild(Scene.InviteUI.transform, "friednGird");
			inviteItem = ObjectUtility.FindObjectInChild(Scene.InviteUI.transform, "inviteItem");
			Scene.InviteUI.SetActive(false);
			
			if (LobbyGuideManager.Instance.CheckRace() )
			{
				LobbyGuideManager.Instance.OpenGuide( GuideEvent.ShowRacePopText );
			}
		}

		/// <summary>
		/// Called after each history reply and each ChangeRank event. It closes the overlays and
		/// redraws the tier panel.
		/// </summary>
		void refreshAll()
		{
			rulePanel.SetActive(false);
			kingPanel.SetActive (false);
			drawDuanWei ();
			GuideRaceEnd ();
		}
		
		void JoinRaceRoomByInvite()
		{
			ArrayList paramList = new ArrayList ();
			paramList.Add (LobbyManager.Instance._InviteRoomId);
			LobbyManager.Instance.callRemote ("joinRaceRoom", paramList);
			// Cleared at once so the same invite is not joined again. callbackJoinRaceRoom clears
			// it as well.
			LobbyManager.Instance._InviteRoomId = 0;
		}
		
		public void updateHistoryOnce()
		{
			bLockUpdateHistoryOnce = true;
			LobbyManager.Instance.callRemote ("getHistoryReport");
		}
		public void Update ()
		{
			// checkTeam costs almost nothing while the flag is unset, and drawArrow returns at
			// once unless the leaderboard is open.
			checkTeam ();
			
			drawArrow ();
			updateMatchTime ();
		}
		
		void updateMatchTime()
		{
			if (InMatch.gameObject.active) {
				TimeSpan nowTime = DateTime.Now - mTime;
				// Uses only the Minutes and Seconds parts, so 75 seconds shows "01:15" and the
				// minutes go back to 00 after an hour.
				matchTime.text = string.Format("{0:00}:{1:00}", nowTime.Minutes, nowTime.Seconds);
				// Only the room creator sees the cancel button. The active check avoids calling
				// SetActive every frame.
				if ( LobbyManager.Instance.RaceMatchProxy.creatorId != LobbyManager.Instance.userInfo.characterId 
				    	&& cancelMatchBtn.gameObject.active )
				    cancelMatchBtn.gameObject.SetActive (false);
				if ( LobbyManager.Instance.RaceMatchProxy.creatorId == LobbyManager.Instance.userInfo.characterId 
				    	&& !cancelMatchBtn.gameObject.active )
				    cancelMatchBtn.gameObject.SetActive (true);
			}
		}
		
		void drawArrow()
		{
			if (!kingPanel.activeSelf)
				return;

			// posY is how far the content has scrolled down. 58 matches the row height used in
			// setKingRankList.
			float gridH = kingGrid.GetComponent<RectTransform>().sizeDelta.y;
			float maskH = kingGrid.transform.parent.GetComponent<RectTransform> ().sizeDelta.y;
			float posY = kingGrid.transform.localPosition.y;

			// The up arrow appears once the list has scrolled more than one row from the top.
			if ( posY > 58.0f )
			{
				ArrowUP.gameObject.SetActive(true);
			}else{
				ArrowUP.gameObject.SetActive(false);
			}
			
			// The down arrow hides when less than one row remains below. For example, with 20 rows
			// (1160 units) in a 500-unit mask, it hides once posY passes 602.
			if ( posY > gridH-maskH-58.0f )
			{
				ArrowDown.gameObject.SetActive(false);
			}else{
				ArrowDown.gameObject.SetActive(true);
			}
		}
		void checkTeam()
		{
			if (TeamstateChange) {
				// The create button shows only outside a team, and the team grid only inside one.
				CreateTeamBtn.gameObject.SetActive (!LobbyManager.Instance.RaceMatchProxy.isInRaceTeam ());
				TeamGrid.SetActive(LobbyManager.Instance.RaceMatchProxy.isInRaceTeam ());
				TeamstateChange = false;
			}
		}


			void  processBackData(ArrayList data)
			{
				if (data.Count == 0)
					return;
				// data[0] is the race state. Negative states do nothing here beyond the report
				// request at the end.
				int iRaceState =(int) data[0];
				
				if (iRaceState < 0) 
				{
				}else if (iRaceState == (int)ERaceStatus.C_RACE_STATE_RESUMING)
				{
					Debug.Log("resumeRaceGame!! %%%%%%%%%%%%%%");
				
					// data[7] tells whether the resumable battle is local; only then is the
					// reconnect prompt shown.
					bool bIsLocalBattle = (bool) data[7];
					if ( bIsLocalBattle ) {
						Scene.resumeObj.SetActive(true);
						Scene.showPopUpUI(Scene.resumeObj.transform.GetChild(0).transform);		
						Scene.resumeText.text = getStr(1846);// GAME_RECONNECT;
					}
				}
				// Runs for every non-empty state, so the stats panel is refreshed after each state
				// event.
				LobbyManager.Instance.callRemote ("showSingleBattleReport");
			}

		void onOpenKing()
		{
			Scene.playBtnSound (BtnSounds.MainClick);
			// The reply arrives as onGetRankList and opens the leaderboard through
			// setKingRankList.
			if (kingRanks.Count == 0) 
				LobbyManager.Instance.callRemote ("getRankList");
			else {
				LobbyManager.Instance.callRemote ("getRankList");
			}
		}

		void drawRanks()
		{
			RankUserBean tRank = LobbyManager.Instance.userInfo.rankBean;
		}
		
		
		void drawBattleReport()
		{
			RaceBattleData tmp = LobbyManager.Instance.raceBattleData;
			raceInfo.transform.Find("info1").GetComponent<Text>().text = tmp.battleNum.ToString();
			// Computed before kills are checked. Float division by zero gives no exception, and
			// the check below shows "0.00%" instead.
			float percent = (float)tmp.headKillNum / (float)tmp.killNum;
			// The format multiplies by 100, so 0.5 shows as "50.00%".
			string displayPercent = string.Format("{0:.00%}",percent);
			raceInfo.transform.Find("info3").GetComponent<Text>().text = (tmp.killNum>0)?displayPercent:"0.00%";
			raceInfo.transform.Find("info4").GetComponent<Text>().text = tmp.killNum + "/" + tmp.deadNum;
			raceInfo.transform.Find("info5").GetComponent<Text>().text = tmp.seasonStartGameNum.ToString();

			// With no deaths the kill count is shown as the ratio, so 7 kills shows "7.00".
			// Otherwise 9 kills and 4 deaths show "2.25".
			if (tmp.deadNum == 0) {
				raceInfo.transform.Find("info6").GetComponent<Text> ().text = tmp.killNum + ".00";
			} else {
				float windown = (float)tmp.killNum/(float)tmp.deadNum;
				displayPercent = string.Format("{0:0.00}",windown);
				raceInfo.transform.Find("info6").GetComponent<Text>().text = displayPercent;
			}

		}

		void drawRankGridBox(GameObject gobj, int result)
		{
			// Boxes hidden by the current rank state are skipped.
			if (!gobj.activeSelf)
				return;
			// The no-result marker is checked before the sign tests so that it is never drawn as a
			// win or a loss.
			if (result == Macro.RACE_NO_RESULT)
			{
				gobj.transform.GetChild(0).GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_lobby","noResult");

				gobj.transform.GetChild(1).gameObject.SetActive(false);
				gobj.transform.GetChild(2).gameObject.SetActive(false);

				gobj.transform.GetChild(2).GetComponent<Text>().color = Color.white;
				gobj.transform.GetChild(4).gameObject.SetActive(false);
			}
			else if (result >= 0)
			{
				gobj.transform.GetChild(0).GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_lobby","result1");

				gobj.transform.GetChild(1).gameObject.SetActive(false);
				gobj.transform.GetChild(4).gameObject.SetActive(true);
				gobj.transform.GetChild(2).GetComponent<Text>().text = getStr(1847)+" + "+result;
				gobj.transform.GetChild(2).GetComponent<Text>().color = winColor;
				gobj.transform.GetChild(2).gameObject.SetActive(true);
			}
			else
			{
				gobj.transform.GetChild(0).GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_lobby","result2");

				gobj.transform.GetChild(4).gameObject.SetActive(false);
				// A negative result already carries its minus sign, so -12 is shown as the label
				// followed by " -12".
				gobj.transform.GetChild(2).GetComponent<Text>().text = getStr(1847)+" "+result;
				gobj.transform.GetChild(2).GetComponent<Text>().color = loseColor;
				gobj.transform.GetChild(1).gameObject.SetActive(true);
				gobj.transform.GetChild(2).gameObject.SetActive(true);
			}
		}
		
		void drawDuanWei()
		{
			

			RankUserBean tRank = LobbyManager.Instance.userInfo.rankBean;
		
			string[] RankName = new string[]{getStr(524), getStr(525), getStr(526), getStr(527), getStr(529), getStr(528), getStr(522)};//青铜 白银 黄金 铂金 钻石 超凡 王者
			// A king uses the special tier index. It must stay below 7 because it indexes RankName
			// and also picks the "ranklv" sprite.
			int tRankId = 0;
			if (tRank.isKing == Macro.RACE_NOT_KING) {
					tRankId = tRank.rankSect;
			} else {
					tRankId = Macro.RACE_KING_RANKSECT;	
			}

			LvRankImg.sprite = AssetManager.GetSprite("Scenes/scene_lobby_lobby","ranklv"+tRankId);
			LvRankName.text = RankName[tRankId];
			// Tier 0 shows five empty stars.
			if (tRank.rankSect == 0) {
				for (int i = 0; i < 5; i++)
					StarBox.transform.GetChild (i).GetComponent<Image> ().sprite = AssetManager.GetSprite ("Scenes/scene_lobby_lobby", "rankStar2");
			} else {
				// Stars count up within each block of five levels: level 1 gives 1 star, 6 gives
				// 1, 13 gives 3. Level 25 and above always gives 5.
				int starNum = (tRank.rankLv - 1) % 5 + 1;
				if (tRank.rankLv >= 25) {
					starNum = 5;
				}
				for (int i = 0; i < 5; i++) {
					if (starNum > i)
						StarBox.transform.GetChild (i).GetComponent<Image> ().sprite = AssetManager.GetSprite ("Scenes/scene_lobby_lobby", "rankStar");
				}
			}

			

			// The rank state picks how many result boxes show (5, 5, 3 or 4), their spacing and
			// the source of the results. State 3 and any other value use the last four history
			// entries.
			if (tRank.rankState == 0) {
				StateText.text = getStr(1848);// "等级赛";
				RankGridBox[4].gameObject.SetActive(true);
				RankGridBox[5].gameObject.SetActive(true);
				boxLine4.SetActive(true);
				boxLine5.SetActive(true);
				gridBox.GetComponent<HorizontalLayoutGroup>().spacing = 8;

				drawHistoryMini (tRank, 0);
			} else if (tRank.rankState == 1) {
				StateText.text = getStr(1849);//"满分赛";
				RankGridBox[4].gameObject.SetActive(true);
				RankGridBox[5].gameObject.SetActive(true);
				boxLine4.SetActive(true);
				boxLine5.SetActive(true);
				gridBox.GetComponent<HorizontalLayoutGroup>().spacing = 8;;
				bIsFullScore = true;
				drawHistoryMini (tRank, 0);
			} else if (tRank.rankState == 2) {
				StateText.text = getStr(1850);//"连胜赛";
				RankGridBox[4].gameObject.SetActive(false);
				RankGridBox[5].gameObject.SetActive(false);
				boxLine4.SetActive(false);
				boxLine5.SetActive(false);
				gridBox.GetComponent<HorizontalLayoutGroup>().spacing = 30;
				bIsFullScore = true;
				drawHistoryMini (tRank, 0);
			} else {
				StateText.text = getStr(1799);//"稳胜赛";
				RankGridBox[4].gameObject.SetActive(true);
				RankGridBox[5].gameObject.SetActive(false);
				boxLine4.SetActive(true);
				boxLine5.SetActive(false);
				gridBox.GetComponent<HorizontalLayoutGroup>().spacing = 20;
				drawHistoryMini (tRank, 1);
			}
			refresTeam ();
		
			if (bIsFullScore) {
				// The target is the next hundred above the score. A score of 345 gives 400, so
				// full-score mode shows "400 / 400".
				scoreText.text = ((tRank.rankScore/100 + 1) * 100 ).ToString () + " / " + ((tRank.rankScore/100 + 1) * 100 ).ToString ();
			} else {
				scoreText.text = tRank.rankScore.ToString () + " / " + ((tRank.rankScore/100 + 1) * 100 ).ToString ();
				// The bar width is the part past the last hundred: 345 gives 0.45 of the full
				// width. An exact 300 gives "300 / 400" and an empty bar.
				float width = 1.0f * tRank.rankScore / 100f - Mathf.Floor (1.0f * tRank.rankScore / 100f);
				float finalWidth = scoreSize.x * width;
				Vector2 sizenow = new Vector2 (finalWidth, scoreSize.y);
				((RectTransform)scoreImg.transform).GetComponent<RectTransform> ().sizeDelta = sizenow;
			}
		}
		
		public void refresTeam()
		{
			RankUserBean tRank = LobbyManager.Instance.userInfo.rankBean;
			
			int TotalSeat = LobbyManager.Instance.RaceMatchProxy.capacity;
			// Does nothing while the grid is hidden, so callers set TeamstateChange and call
			// checkTeam first. TeamGrid needs at least six children, and the user count and
			// capacity must each be at most 6.
			if (TeamGrid.gameObject.active) {
				int i = 0; 
				foreach(LoginRaceUser raceuser in LobbyManager.Instance.RaceMatchProxy.users)
				{
					TeamGrid.transform.GetChild(i).gameObject.SetActive(true);
					TeamGrid.transform.GetChild(i).FindChild("HasData").gameObject.SetActive(true);
					TeamGrid.transform.GetChild(i).FindChild("bgNone").gameObject.SetActive(false);
					TeamGrid.transform.GetChild(i).FindChild("bgSelect").gameObject.SetActive(false);
					TeamGrid.transform.GetChild(i).FindChild("bgTeam").gameObject.SetActive(true);

					Image headIcon = TeamGrid.transform.GetChild(i).FindChild("headicon").transform.GetComponent<Image>();
					headIcon.sprite = SpriteProvider.getSprite(2, raceuser.defaultAvatar, 0);
					headIcon.SetNativeSize();
					SpriteProvider.setImagePivotFromSprite(headIcon);
					TeamGrid.transform.GetChild(i).FindChild("headicon").gameObject.SetActive(true);

					TeamGrid.transform.GetChild(i).FindChild("HasData").transform.Find("name").GetComponent<Text>().text = raceuser.cName;
					if (raceuser.cId != LobbyManager.Instance.userInfo.characterId)
					{
						// Other players show their own rank score. The local player uses their
						// rankBean and the full-score rounding.
						TeamGrid.transform.GetChild(i).FindChild("HasData").transform.FindChild("capacity").GetComponent<Text>().text = raceuser.rankBean.rankScore.ToString();
					}
					else
					{
						if (bIsFullScore)
							TeamGrid.transform.GetChild(i).FindChild("HasData").transform.FindChild("capacity").GetComponent<Text>().text = ((tRank.rankScore/100 + 1) * 100 ).ToString();
						else
							TeamGrid.transform.GetChild(i).FindChild("HasData").transform.FindChild("capacity").GetComponent<Text>().text = tRank.rankScore.ToString();
						// The ready and cancel-ready buttons follow the local player's ready
						// state.
						ReadyBtn.gameObject.SetActive(!raceuser.isReady);
						CancelReadyBtn.gameObject.SetActive(raceuser.isReady);
					}
					// Copied into locals so each seat's click handler keeps its own seat index and
					// player id.
					int tempId = i;
					int userId = raceuser.cId;
					TeamGrid.transform.GetChild(i).GetComponent<Button>().onClick.RemoveAllListeners();
					// Every filled seat runs the same check, so the master flag and the start
					// button reflect whether the local player created the room.
					if (LobbyManager.Instance.userInfo.characterId == LobbyManager.Instance.RaceMatchProxy.creatorId)
					{
						bIsTeamMaster = true;
						startRaceBtn.gameObject.SetActive(true);
						TeamGrid.transform.GetChild(i).GetComponent<Button>().onClick.AddListener(()=> {teamSelect(tempId, userId == LobbyManager.Instance.userInfo.characterId);showRaceUserOverviewInfo(userId);});
					}
					else
					{
						bIsTeamMaster = false;
						TeamGrid.transform.GetChild(i).GetComponent<Button>().onClick.AddListener(()=> {teamSelect(tempId, userId == LobbyManager.Instance.userInfo.characterId);showRaceUserOverviewInfo(userId);});
						startRaceBtn.gameObject.SetActive(false);
					}
					// The creator's seat shows the master icon. Other seats show the ready icon
					// only when ready.
					if (raceuser.cId == LobbyManager.Instance.RaceMatchProxy.creatorId)
					{
						TeamGrid.transform.GetChild(i).FindChild("teamFlag").gameObject.SetActive(true);
						TeamGrid.transform.GetChild(i).FindChild("teamFlag").GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_lobby", "MasterIcon");
					}else{
						if(raceuser.isReady)
						{
							TeamGrid.transform.GetChild(i).FindChild("teamFlag").gameObject.SetActive(true);
							TeamGrid.transform.GetChild(i).FindChild("teamFlag").GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_lobby", "readyIcon");
						}
						else
							TeamGrid.transform.GetChild(i).FindChild("teamFlag").gameObject.SetActive(false);
					}
					i++;
				}
				
				// Seats up to capacity are drawn as empty and clickable for invites. Seats beyond
				// capacity, up to 6, are hidden.
				for( ; i < TotalSeat; i ++ ) {
					TeamGrid.transform.GetChild(i).GetComponent<Button> ().onClick.RemoveAllListeners ();
					TeamGrid.transform.GetChild(i).gameObject.SetActive(true);
					TeamGrid.transform.GetChild(i).FindChild("bgNone").gameObject.SetActive(true);
					TeamGrid.transform.GetChild(i).FindChild("bgTeam").gameObject.SetActive(false);
					TeamGrid.transform.GetChild(i).FindChild("bgSelect").gameObject.SetActive(false);
					TeamGrid.transform.GetChild(i).FindChild("HasData").gameObject.SetActive(false);
					TeamGrid.transform.GetChild(i).FindChild("teamFlag").gameObject.SetActive(false);
					TeamGrid.transform.GetChild(i).FindChild("headicon").gameObject.SetActive(false);
				}
				for( ; i < 6; i ++ ) {
					TeamGrid.transform.GetChild(i).gameObject.SetActive(false);
				}
			}
		}
		
		void showRaceUserOverviewInfo(int cid)
		{
			Scene.playBtnSound(BtnSounds.MainClick);
			// Clicking your own seat just closes the tip. Cached overview info is shown at once,
			// and otherwise it is requested and shown from callbackShowRaceUserOverviewInfo.
			if (LobbyManager.Instance.userInfo.characterId == cid) {
				showTipsView.gameObject.SetActive(false);
			} else if (LobbyManager.Instance.RaceMatchProxy.raceProp [cid] != null) {				
				showOverViewInfo( LobbyManager.Instance.RaceMatchProxy.raceProp [cid] as ClientRaceUserOverviewInfo);
			} else {
				ArrayList para = new ArrayList ();
				para.Add (cid);
				LobbyManager.Instance.callRemote ("showRaceUserOverviewInfo", para);			
			}
		}
		
		void showOverViewInfo( ClientRaceUserOverviewInfo data )
		{
			showTipsView.SetActive(true);
			LoginRaceUser raceUser = LobbyManager.Instance.RaceMatchProxy.getUser (data.cId);
			
			showTipsView.transform.FindChild("infoText/nameText").GetComponent<Text>().text = getStr(1851) + " : " + raceUser.cName + "    LV " + raceUser.lv;
			showTipsView.transform.FindChild("infoText/info6 (1)").GetComponent<Text>().text = raceUser.rankBean.rankScore.ToString();
			float percent = (float)data.killNum / (float)data.deadNum;
			showTipsView.transform.FindChild("infoText/info3 (1)").GetComponent<Text>().text = string.Format("{0:0.00}",percent);
			showTipsView.transform.FindChild("infoText/info4 (1)").GetComponent<Text>().text = data.killNum.ToString() + '/' + data.deadNum;
			float winPercent = (float)data.winNum / (float) data.battleEndNum;
			showTipsView.transform.FindChild("infoText/info1 (1)").GetComponent<Text>().text = string.Format("{0:0.00%}",winPercent);
			float headPercent = (float)data.headKillNum / (float)data.killNum;
			showTipsView.transform.FindChild("infoText/info5 (1)").GetComponent<Text>().text = string.Format("{0:0.00%}",headPercent);
			showTipsView.transform.Find("kickBtn").GetComponent<Button>().onClick.RemoveAllListeners();
			// The kick button is rebound to the player shown, so it always kicks the player whose
			// info is open.
			showTipsView.transform.Find("kickBtn").GetComponent<Button>().onClick.AddListener(() => kickout(data.cId));
			int tRankId = 0;
			if (raceUser.rankBean.isKing == Macro.RACE_NOT_KING) {
					tRankId = raceUser.rankBean.rankSect;
			} else {
					tRankId = Macro.RACE_KING_RANKSECT;	
			}
			showTipsView.transform.Find("rankLvImg").GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_lobby", "ranklv" + tRankId);
			
			GameObject tempStar = showTipsView.transform.Find ("StarBox2").gameObject;
			if (raceUser.rankBean.rankSect == 0) {
				for (int i = 0; i < 5; i++)
					tempStar.transform.GetChild (i).GetComponent<Image> ().sprite = AssetManager.GetSprite ("Scenes/scene_lobby_lobby", "rankStar2");
			} else {
				// Same star mapping as drawDuanWei, but every star is set explicitly, so stars
				// left over from the previous player are overwritten.
				int starNum = (raceUser.rankBean.rankLv - 1) % 5 + 1;
				if (raceUser.rankBean.rankLv >= 25) {
					starNum = 5;
				}
				for (int i = 0; i < 5; i++) {
					if (starNum > i)
						tempStar.transform.GetChild (i).GetComponent<Image> ().sprite = AssetManager.GetSprite ("Scenes/scene_lobby_lobby", "rankStar");
					else
						tempStar.transform.GetChild (i).GetComponent<Image> ().sprite = AssetManager.GetSprite ("Scenes/scene_lobby_lobby", "rankStar2");
				}
			}
			selectCid = data.cId;
		}

		void teamSelect(int tempId, bool isMyself)
		{
			// The seat's click handler calls this before showRaceUserOverviewInfo, so the kick
			// button's visibility is set before the tip opens.
			TeamGrid.transform.GetChild(TeamMemberSelect).FindChild("bgSelect").gameObject.SetActive(false);
			showTipsView.transform.Find("kickBtn").gameObject.SetActive(false);
			TeamMemberSelect = tempId;
			TeamGrid.transform.GetChild(TeamMemberSelect).FindChild("bgSelect").gameObject.SetActive(true);

			// Only the room creator, looking at another player, gets the kick button.
			if (!isMyself && LobbyManager.Instance.userInfo.characterId == LobbyManager.Instance.RaceMatchProxy.creatorId)
				showTipsView.transform.Find("kickBtn").gameObject.SetActive(true);
		}
		
		void kickout(int cid)
		{
			Scene.playBtnSound(BtnSounds.MainClick);
			Debug.Log ("kick !! " + cid);
			ArrayList para = new ArrayList ();
			para.Add (cid);
			LobbyManager.Instance.callRemote ("kickRaceUser", para);
		}
		
		private void drawHistoryMini(RankUserBean tmp, int flag)
		{
			// flag 0 uses the five stored results. Any other flag uses the newest four history
			// entries, and needs historyReport to be non-null or the boxes are left as they were.
			if (flag == 0)
			{
				drawRankGridBox(RankGridBox[1], tmp.rankResult1);
				drawRankGridBox(RankGridBox[2], tmp.rankResult2);
				drawRankGridBox(RankGridBox[3], tmp.rankResult3);
				drawRankGridBox(RankGridBox[4], tmp.rankResult4);
				drawRankGridBox(RankGridBox[5], tmp.rankResult5);
			}else if (tmp.historyReport != null ){
				drawRankGridBox(RankGridBox[1], getSelfResult(tmp, 1));
				drawRankGridBox(RankGridBox[2], getSelfResult(tmp, 2));
				drawRankGridBox(RankGridBox[3], getSelfResult(tmp, 3));
				drawRankGridBox(RankGridBox[4], getSelfResult(tmp, 4));
			}
		}

		int getSelfResult(RankUserBean tmp, int index)
		{
			// index 1 is the newest entry. With 3 entries, index 3 reads entry 0 and index 4 gives
			// the no-result marker.
			if (tmp.historyReport.Count - index >= 0)
				return (tmp.historyReport[tmp.historyReport.Count - index] as ClientRaceBattleBean).addscore;
			return Macro.RACE_NO_RESULT;
		}

		
		private void onCloseRule()
		{
			Scene.playBtnSound (BtnSounds.MainClick);
			rulePanel.SetActive (false);
		} 

		private void onClickRule()
		{
			Scene.playBtnSound (BtnSounds.MainClick);
			rulePanel.SetActive (true);
		}
		
		//返回键监听
		private void onExitButtonClick ()
		{
			Scene.playBtnSound (BtnSounds.Back);
			bool isMatching = false;
			// Index 7 of the cached race state is the in-match flag, which startRaceGame sets to
			// true.
			if (LobbyManager.Instance.raceCallBackStateList.Count > 7)
				isMatching = (bool)LobbyManager.Instance.raceCallBackStateList[7];


			// The team is left only when no match is running, so leaving this screen does not pull
			// a matched team apart.
			if( LobbyManager.Instance.RaceMatchProxy.isInRaceTeam() && !isMatching)//只有当没有进入双排/4排/6排大逃杀/天梯匹配才退出队伍
			{
				leaveTeam();
			}
			CommonManager.Instance.openLoading(10.0f);
			// Clearing the cache makes the next visit send "enterRace" again.
			LobbyManager.Instance.raceCallBackStateList.Clear();
			Scene.GotoUISync (LobbyState.Idle, 0.1f);
		}
		
		private void setKingRankList(ArrayList data)
		{
			kingRanks.Clear();
			
			for (int i = 0; i < data.Count; ++ i) {
				// Entries that are not Rank become null through the as cast.
				kingRanks.Add(data[i] as Rank);
			}
			kingPanel.SetActive (true);
			kingItem.SetActive (true);
			clearKingItems ();
			// Each row is 58 units tall, which drawArrow relies on. For example, 50 ranks make the
			// grid 2900 units.
			kingGrid.GetComponent<RectTransform>().sizeDelta = new Vector2(1050, kingRanks.Count * 58);
			for (int i = 0; i < kingRanks.Count; ++ i)
			{
				GameObject tempUI = GameObject.Instantiate(kingItem) as GameObject;
				tempUI.transform.SetParent(kingItem.transform.parent);
				tempUI.transform.localScale = Vector3.one;
				tempUI.transform.localPosition = Vector3.zero;
				tempUI.name = "kingItem" + i;
				KingItems.Add(tempUI);
				// The row background is hidden on even rows, which stripes the list.
				if (i % 2 == 0)
					tempUI.transform.Find ("kingItemBg").GetComponent<Image> ().gameObject.SetActive (false);
				Rank rank = kingRanks [i];
				// Ranks 1 to 3 get their own colours and all others get grey, applied through
				// rich-text colour tags.
				string tempCol = "CCCCCCFF";
				if (i == 0)
					tempCol = "F81616FF";
				else if (i == 1)
					tempCol = "E8C524FF";
				else if (i == 2)
					tempCol = "25AEFDFF";
				tempUI.transform.Find("indexId").GetComponent<Text>().text = "<color=#" + tempCol + ">" + (i + 1) + "</color>";//index
				tempUI.transform.Find("Cid").GetComponent<Text>().text = "<color=#" + tempCol + ">" + GameZoneName.getGameZoneName( rank.dId ) + "</color>";//zone
				tempUI.transform.Find("Lv").GetComponent<Text>().text = "<color=#" + tempCol + ">" + rank.lv + "</color>";//lv
				tempUI.transform.Find("CharName").GetComponent<Text>().text = "<color=#" + tempCol + ">" + rank.cName + "</color>";//name
				tempUI.transform.Find("Team").GetComponent<Text>().text = "<color=#" + tempCol + ">" + (rank.teamName.Length>0 ? rank.teamName:"--") + "</color>";//team
				tempUI.transform.Find("score").GetComponent<Text>().text = "<color=#" + tempCol + ">" + rank.score + "</color>";//score
				tempUI.transform.Find ("myself").GetComponent<Image> ().gameObject.SetActive (rank.cId == LobbyManager.Instance.userInfo.characterId);
			}
			kingItem.SetActive (false);
			// Forces checkTeam to reapply team visibility on the next frame.
			TeamstateChange = true;
		}
		void clearKingItems()
		{
			foreach (GameObject tempUI in KingItems) {
				GameObject.Destroy(tempUI);
			}
			KingItems.Clear ();
		}
	
		/// <summary>
		/// Events are matched by name and each name is handled by one branch. Some are independent
		/// if blocks and the rest are else-if chains.
		/// </summary>
		private void eventHandler(string name,object args){
		if (name == "getRaceState") {
			ArrayList data = args as ArrayList;
			Debug.Log("getRaceState !!!%%#$%#$^#^");
			processBackData(data);		
			}
			if (name == "AgreeInviteJoinRaceRoom") {
				if (LobbyManager.Instance._InviteRoomId > 0) {
					JoinRaceRoomByInvite();	
				}
			}
			if (name == "callbackRefreshRaceRoomMatchStatus") {
				switch (LobbyManager.Instance.RaceMatchProxy.status) {
					case Macro.RACE_STATUS_MATCHING_NOT: 
						Debug.Log ("STATUS_WAIT !");
						if (InMatch.active) {
							InMatch.SetActive (false);
						}
						break;
					// The panel is shown and the timer started only on the change from hidden, so
					// repeated status events keep the original start time.
					case Macro.RACE_STATUS_MATCHING_RACE:
						Debug.Log ("STATUS_IN_RACE !");
						if (!InMatch.active) {
							InMatch.SetActive(true);
							mTime = DateTime.Now;
						}
						break;
					case Macro.RACE_STATUS_MATCHING_GAME:
						Debug.Log ("STATUS_IN_GAME !");
						break;
				}
			} else      if (name == "ShowSingleBattleReport") {
				ArrayList data = ((ArrayList)args)[0] as ArrayList;
				drawBattleReport ();
			} else if (name == "onGetRankList") {
				ArrayList data = ((ArrayList)args)[0] as ArrayList;
				Debug.Log ("$$$$$$$$ ******* RankList ******* $$$$$$$$");
				if (data != null)
					setKingRankList (data);
			} else if (name == "onGetOnlineFriend") { 
				// Both invite data replies stamp the cache time, close the loading overlay and
				// count toward the two arrivals createInviteRect needs.
				LastCallOnlineFriendTime = Time.time;
				CommonManager.Instance.closeLoading ();
				inviteDataCount ++;
				changeFriendState (args as ArrayList);
			} else if (name == "team_showTeamMemberInfo") {
				LastCallOnlineFriendTime = Time.time;
				CommonManager.Instance.closeLoading ();
				inviteDataCount ++;
				createInviteRect ();
			}

			
			if (name == "callbackCreateRaceRoom") {
				// Acts only once the room has users. Then it draws the team and, if Start was
				// pressed without a team, starts the match.
				if (LobbyManager.Instance.RaceMatchProxy.users.Count > 0) {
					TeamstateChange = true;
					checkTeam ();
					refresTeam();		
					if (createAndStartRace) {
						createAndStartRace = false;
						onStartRace(true);
					}
				}
			}

			if (name == "callbackJoinRaceRoom") {
				LobbyManager.Instance._InviteRoomId = 0;
				TeamstateChange = true;
				checkTeam ();
				refresTeam();
				CommonManager.Instance.closeLoading();
				
				// After joining, the player is marked ready automatically unless the scene is
				// resuming.
				if (!Scene.bIsResume)
					readyRaceMatch(false);
			}
			
			if (name == "callbackRefreshRaceUserStatus") {
				TeamstateChange = true;
				checkTeam ();
				refresTeam ();
			}
			
			if (name == "callbackRaceUserJoin") {
				TeamstateChange = true;
				checkTeam ();
				refresTeam ();		
			}
					
			if (name == "callbackRaceUserLeave") {
				int cid = Convert.ToInt32(args);
	
				TeamstateChange = true;
				checkTeam ();
				refresTeam ();
				
				if (selectCid == cid) {
					showTipsView.gameObject.SetActive(false);
				}
			} else if (name == "callbackleaveRaceRoom") {
				TeamstateChange = true;
				checkTeam ();
				
				// Once out of a team, the ready buttons are hidden and Start is offered again.
				// Start creates a new team when pressed.
				ReadyBtn.gameObject.SetActive (false);
				CancelReadyBtn.gameObject.SetActive (false);
				
				startRaceBtn.gameObject.SetActive (true);
			} else if (name == "onGetHistory") {
				Debug.Log (" onGetHistory !$$$" );
				ArrayList data = args as ArrayList;
				// The first reply is consumed by the lock. Every reply still refreshes the rank
				// view.
				if (!bLockUpdateHistoryOnce)
					drawHistory (data[0] as ArrayList);
				else
					bLockUpdateHistoryOnce = false;
				refreshAll();
			} else if (name == "updateMatchNum") {
				ArrayList num = args as ArrayList;
				
				int realNum = Convert.ToInt16(num[0]);
				int needNum = Convert.ToInt16(num[1]);
				Debug.Log("updateMatchNum : " + realNum + " " + needNum);
				// The values are converted with Convert.ToInt16, so they must fit in 16 bits.
				// Receiving a count also shows the match panel if it was hidden.
				mNum = needNum - realNum;
				if (!InMatch.active) {
					InMatch.SetActive(true);
					mTime = DateTime.Now;
				}
			} else if (name =="startRaceGame") {
					ArrayList data = args as ArrayList;
					// The payload is, in order: address, port, room id, user id, timestamp, sign
					// and scene id. These are copied into LoginManager before connecting.
					string address = (string)data[0];
					int port = Convert.ToInt32(data[1]);
					
					LoginManager.RoomID = Convert.ToInt64(data [2]);
					LoginManager.UserID = Convert.ToInt64(data [3]);
					LoginManager.TimeStamp = (string)data [4];
					LoginManager.IsTestLogin = false;
					LoginManager.Sign = (string)data [5];
					LoginManager.SceneID = (int)data[6];
					LoginManager.IsTestLogin = false;

					// The battle server is reached on the given port and on port + 51.
					BattleGameManager.Instance.Server.Connect (address, port, port + 51, 10000, true);

					// Marks the match as running so that onExitButtonClick keeps the team. The
					// cached list must already hold at least eight entries.
					LobbyManager.Instance.raceCallBackStateList [7] = true;
			}else if (name == "ChangeRank") {
					refreshAll();
					GuideRaceEnd();
			} else if (name == "callbackShowRaceUserOverviewInfo") {
				int cid = Convert.ToInt32(args);
				showOverViewInfo( LobbyManager.Instance.RaceMatchProxy.raceProp[cid] as ClientRaceUserOverviewInfo );			
			} else if (name == "onChangeRankScoreAfterRaceBattle") {
				TeamstateChange = true;
				checkTeam ();
				refresTeam ();
			}else if ( name == "GuideEvent")
			{
				ProcessGuideEvent((GuideEvent)args);
			}
		}
		
		private void drawHistory(ArrayList historyData){
			History.SetActive (true);
			// Every slot is hidden first, so slots with no entry stay hidden.
			for (int i = 1;i < 5; i++) {
				HistoryBox[i].SetActive(false);
			}
			
			// Entries are placed from newest to oldest into slots 4, 3, 2 and 1, stopping after
			// four. With 6 entries, entries 5 to 2 are shown; with 2 entries, only slots 4 and 3.
			int index = 4;
			for (int i = historyData.Count-1; i >= 0; i--) {

				ClientRaceBattleBean temp = historyData[i] as  ClientRaceBattleBean;
				setHistoryBox( HistoryBox[index], temp);
				index--;
				if (index == 0 )
				{
					break;
				}
					
			
			}
			
			RankUserBean tmp = LobbyManager.Instance.userInfo.rankBean;
			BestHistory.transform.GetChild(1).GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_lobby", "ranklv" + tmp.historyRankSect);
			BestHistory.transform.Find("rankText").GetComponent<Text>().text = getHistoryLv(tmp.historyRankSect , tmp.historyLv);
			BestHistory.transform.Find("bestscore").GetComponent<Text>().text = tmp.historyScore.ToString();
			BestHistory.transform.Find("bestrankset").GetComponent<Text>().text = tmp.historyKingRank.ToString();
			BestHistory.transform.Find("localbestrank").GetComponent<Text>().text = tmp.historyRank.ToString();
			
		}
		
		private void setHistoryBox(GameObject boxObj, ClientRaceBattleBean raceBean)
		{
			boxObj.SetActive (true);
			// A disconnect wins over every status. King and drop statuses also use the loss icon,
			// and only a win position gets the win icon.
			if (raceBean.disconnectedFlag == 1)
			{
				boxObj.transform.Find("Icon/r1").GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_lobby", "noResult");
				boxObj.transform.Find("Icon/rLose").gameObject.SetActive (true);
				boxObj.transform.Find("Icon/rWin").gameObject.SetActive (false);
				boxObj.transform.Find("Icon/winbg").gameObject.SetActive (false);
				boxObj.transform.Find("MainResult").GetComponent<Text>().color = HistoryloseColor;
			}
			else
			{
				if (raceBean.status == (int)ERaceBattleCode.RB_KING || raceBean.status == (int)ERaceBattleCode.RB_DROP )
				{
					boxObj.transform.Find("Icon/r1").GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_lobby", "result2");
					boxObj.transform.Find("Icon/rLose").gameObject.SetActive (true);
					boxObj.transform.Find("Icon/rWin").gameObject.SetActive (false);
					boxObj.transform.Find("Icon/winbg").gameObject.SetActive (false);
					boxObj.transform.Find("MainResult").GetComponent<Text>().color = HistoryloseColor;
				
				}else if (raceBean.selfResult == (int)RaceUserPosition.POS_WIN)
				{
					boxObj.transform.Find("Icon/r1").GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_lobby", "result1");
					boxObj.transform.Find("Icon/rLose").gameObject.SetActive (false);
					boxObj.transform.Find("Icon/rWin").gameObject.SetActive (true);
					boxObj.transform.Find("Icon/winbg").gameObject.SetActive (true);
					boxObj.transform.Find("MainResult").GetComponent<Text>().color = HistorywinColor;
					
				}else
				{
					boxObj.transform.Find("Icon/r1").GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_lobby", "result2");
					boxObj.transform.Find("Icon/rLose").gameObject.SetActive (true);
					boxObj.transform.Find("Icon/rWin").gameObject.SetActive (false);
					boxObj.transform.Find("Icon/winbg").gameObject.SetActive (false);
					
					boxObj.transform.Find("MainResult").GetComponent<Text>().color = HistoryloseColor;
				}
			
			}
			boxObj.transform.Find("battleType").GetComponent<Text>().text = GameModeProxy.Instance.getRaceTypeName(raceBean.raceType);
			// A status not listed here leaves the slot's earlier text in place.
			switch (raceBean.status)
			{
				case (int)ERaceBattleCode.RB_WIN_MAX :
					boxObj.transform.Find("MainResult").GetComponent<Text>().text = string.Format(getStr(1852), raceBean.addscore >= 0 ? "+" + raceBean.addscore : raceBean.addscore.ToString());//胜利 "   段位分:"
					break;
				case (int)ERaceBattleCode.RB_KING :
					boxObj.transform.Find("MainResult").GetComponent<Text>().text = getStr(1853);//升为王者
					break;
				case (int)ERaceBattleCode.RB_WIN :
					boxObj.transform.Find("MainResult").GetComponent<Text>().text = string.Format(getStr(1854),  raceBean.addscore >= 0 ? "+" + raceBean.addscore : raceBean.addscore.ToString());//胜利  "   段位分:"
					break;
				case (int)ERaceBattleCode.RB_LOSE :
					boxObj.transform.Find("MainResult").GetComponent<Text>().text = getStr(1855);//落败
					break;
				case (int)ERaceBattleCode.RB_WOW :
					boxObj.transform.Find("MainResult").GetComponent<Text>().text = getStr(1856);//夺冠
					break;
				case (int)ERaceBattleCode.RB_DROP :
					boxObj.transform.Find("MainResult").GetComponent<Text>().text = getStr(1858);//被动退出
					break;
				case (int)ERaceBattleCode.RB_GAMEING :
					boxObj.transform.Find("MainResult").GetComponent<Text>().text = getStr(1859);//对战中被动退出
					break;
				case (int)ERaceBattleCode.RB_OUT_EARLY:
					boxObj.transform.Find("MainResult").GetComponent<Text>().text = getStr(1860);//比赛提前结束
					break;
			}
			// Non-negative numbers get an explicit "+", and negative numbers keep their own "-".
			boxObj.transform.Find("score").GetComponent<Text>().text = ( raceBean.selfScore >= 0 ?"+":"") + raceBean.selfScore;
			boxObj.transform.Find("rank").GetComponent<Text>().text = raceBean.rank.ToString ();
			boxObj.transform.Find("teamplus").GetComponent<Text>().text = ( raceBean.teamScore >= 0 ?"+":"") + raceBean.teamScore + "(" + (raceBean.teamScore >= 0?getStr(1861):getStr(1864)) + ")";//战队积累分
	}
		
		private string getHistoryLv(int ranksect, int lv)
		{
			if (ranksect == Macro.RACE_KING_RANKSECT)
			{
				return getStr(522);//王者
			}
			else if (ranksect == 0)
			{
				return getStr(524);//青铜永恒
			}
			else
			{
				// Index ranksect-1, so tiers 1 to 6 map to these six names. The level uses the
				// star mapping: tier 2 at level 8 gives the second name, then 3, then the suffix.
				string[] RankName = new string[] {getStr(1552), getStr(444), getStr(489), getStr(1553), getStr(646), getStr(1554)};//青铜 白银 黄金 铂金 钻石 超凡
				if (lv >= 25)
				{
					lv = 5;
				}
				else
				{
					lv = (lv-1) % 5 + 1;//V
				}
				return RankName[ranksect-1] + lv + getStr(1875);//阶
			}
		}
		
		private void OnDestroy(){
			// Unsubscribes and clears the cached race state so the next visit asks the server
			// again.
			EventManager.Instance.Event -= eventHandler;
			CommonManager.Instance.closeLoading();
			LobbyManager.Instance.raceCallBackStateList.Clear();
		}
		
		private void onClickRaceHistory() 
		{
			Scene.playBtnSound(BtnSounds.MainClick);
			LobbyManager.Instance.callRemote ("getHistoryReport");
			CommonManager.Instance.closeLoading();
		}

		bool checkMainWeapon(Action<bool> actionTarget)
		{
			// When Scene.checkMainWeapon returns true, the weapon dialog's Cancel button is
			// rebound to close the dialog and rerun the action with true. This method then returns
			// true so the caller stops.
			if (Scene.checkMainWeapon()) {
				Scene.weaponCheckUI.transform.Find("AlertBg/Cancel").GetComponent<Button>().onClick.RemoveAllListeners();
				Scene.weaponCheckUI.transform.Find("AlertBg/Cancel").GetComponent<Button>().onClick.AddListener (() => {
					Scene.weaponCheckUI.SetActive(false);
					actionTarget.Invoke(true);
				});
				return true;
			}
			return false;
		}

		private void onStartRace(bool checkCallback = false) 
		{
			// Passing true skips the weapon check, which both the dialog's retry and the
			// post-create retry rely on.
			if (!checkCallback && checkMainWeapon(onStartRace))
				return;

			Scene.playBtnSound(BtnSounds.MainClick);
			// Without a team, a room is created first, and the callbackCreateRaceRoom handler
			// finishes the start.
			if (!LobbyManager.Instance.RaceMatchProxy.isInRaceTeam()) {
				createAndStartRace = true;
				onClickCreateTeam();
			} else {
				Debug.Log ("on Start Race " + NowRaceType);
				ArrayList para = new ArrayList ();
				para.Add (NowRaceType);
				LobbyManager.Instance.callRemote ("startRaceMatch", para);
				bInMatch = true;
				// The chosen type is saved only when it differs from the stored one or none is
				// stored, so Start restores it next time.
				if ((Loader.UserDataManager.UserDataExist ("raceTypeId") && NowRaceType != Loader.UserDataManager.GetUserDataInt ("raceTypeId")) || !Loader.UserDataManager.UserDataExist ("raceTypeId")) {
					Loader.UserDataManager.SetUserData ("raceTypeId", NowRaceType);
					Loader.UserDataManager.Save ();
				}
			}	
		}
		
		private void cancelMatch()
		{
			Scene.playBtnSound(BtnSounds.MainClick);
			ArrayList para = new ArrayList ();
			para.Add (NowRaceType);
			LobbyManager.Instance.callRemote ("startRaceMatch", para);
			// Clears the local waiting state and hides the match panel right away, without waiting
			// for a status event.
			bInMatch = false;
			InMatch.SetActive (false);
		}
		
		private void onReward() 
		{
			Debug.Log("onReward");
			Scene.playBtnSound(BtnSounds.Back);
			// If the unlock data is not loaded yet, this click only fetches it and the screen
			// stays open.
			if(LobbyManager.Instance.weaponUnlocks == null)
				LobbyManager.Instance.getWeaponUnlockFromServer();
			else
			{
				if( LobbyManager.Instance.RaceMatchProxy.isInRaceTeam() )
				{
					leaveTeam();
				}
				Scene.GotoUISync (LobbyState.WeaponUnlock, 0.4f);
				Scene.gotoScenePara = new int[]{2,1};
			}
		}
		
		private void readyRaceMatch(bool checkCallback = false) 
		{
			// Same pattern as onStartRace: the weapon check runs unless the call comes from the
			// dialog or from cancel-ready.
			if (!checkCallback && checkMainWeapon(readyRaceMatch))
				return;

			Scene.playBtnSound(BtnSounds.MainClick);
			LobbyManager.Instance.callRemote("readyRaceMatch");
		}

		private void ProcessGuideEvent( GuideEvent ge )
		{
			if( GuideEvent.ShowRaceMatchBtn == ge )
			{
				LobbyGuideManager.Instance.OpenGuideButton( (GameObject)startRaceBtn.gameObject, ge );
			}
			else if( GuideEvent.ShowRaceResultDesc == ge )
			{
				LobbyGuideManager.Instance.OpenGuideButton( ObjectUtility.FindObject( "HistoryInfo" ), ge );
			}
		}

		private void GuideRaceEnd()
		{
			RankUserBean tRank = LobbyManager.Instance.userInfo.rankBean;
		}

		/// <summary>
		/// Orders invite entries by level. The runtime type of b picks the cast, so each list
		/// sorted with it must hold a single type.
		/// </summary>
		private class SortMemberDisplay : IComparer
		{
			private bool bSortUP = true;
			
			public SortMemberDisplay( bool sortUp )
			{
				bSortUP = sortUp;
			}
			
			int IComparer.Compare (object a, object b)
			{
				int ret = 0;
				
				if( b.GetType() == typeof(ClientTeamUserBean) )
				{
					ret = ((ClientTeamUserBean)a).lv - ((ClientTeamUserBean)b).lv;
				}
				else if( b.GetType() == typeof(CommonCharInfo) )
				{
					ret = ((CommonCharInfo)a).lv - ((CommonCharInfo)b).lv;
				}
				
				// With sortUp false the sign is flipped. For levels 10 and 20, the raw -10 becomes
				// 10, so the level-20 entry sorts first.
				ret *= bSortUP?1:-1;
				
				return ret;
			}
		}
	}
}
