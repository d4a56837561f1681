/*
 * Builds the lobby's end-of-battle result screen from LobbyManager.Instance.curBattleReport.
 * battleEnd is the entry point. It gathers player and bot reports into userReport and records the
 * local player's id and name. It then calls showBattleResult, which fills either the six-slot PVE
 * layout (self in slot 0, others after) or the sixteen-row team table. Outside PVE it finally
 * fills the heaven artifact panel. setAddIcon fills the local player's bonus breakdown and also
 * sets timeText, which both branches read afterwards for the mode title, while Awake must run
 * first because every widget array is filled there by name lookups.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Events;
using Loader;
using System;
using SSJJ.Model;
using SSJJ.Login;
using SSJJ.Battle;
using SSJJ.Manager;
using System.Collections.Generic;
using SSJJ.UI;

namespace SSJJ.Lobby
{
	public class BattleResultUI : MonoBehaviour {
		/// <summary>
		/// Text color for the local player's row; other rows use gray. Both are paired with
		/// fontsize28 versus fontsize26 in showBattleResult.
		/// </summary>
		private Color yellow = new Color(1.0f, 210.0f / 255.0f, 0.0f);
		private Color gray = new Color(221f / 255f, 221f / 255f, 221f/ 255f);
		private int fontsize28 = 28;
		private int fontsize26 = 26;

		private string getStr (int id)
		{
			return LanguageManager.GetString (id);
		}

		private const int GRADE_SS = 1;
		private const int GRADE_S = 2;
		/// <summary>
		/// PVE grade thresholds, scaled by getGradeScore for the room's pveLevel. getGradeIcon
		/// compares against SS, S, A and B in that order.
		/// </summary>
		private const int SCORE_SS = 33000;
		private const int SCORE_S = 21000;
		private const int SCORE_A = 14000;
		private const int SCORE_B = 7500;
		private const int SCORE_C = 3000;

		public LobbyScene Scene;


		/// <summary>
		/// Sixteen team-table rows: indices 0 to 7 hold team 2 and 8 to 15 the other team.
		/// resultAceImg holds three honor images per row, so row r uses indices r*3 to r*3+2.
		/// </summary>
		private UnityEngine.UI.Text[] resultlistOrder = new UnityEngine.UI.Text[16];
		private UnityEngine.UI.Image[] resultAceImg = new UnityEngine.UI.Image[48];
		private UnityEngine.UI.Text[] resultcharName = new UnityEngine.UI.Text[16];
		private UnityEngine.UI.Image[] countryIcon = new UnityEngine.UI.Image[16];
		private UnityEngine.UI.Text[] resultBeKill = new UnityEngine.UI.Text[16];
		private UnityEngine.UI.Text[] resultScore = new UnityEngine.UI.Text[16];
		private UnityEngine.UI.Text[] exp = new UnityEngine.UI.Text[16];
		private UnityEngine.UI.Text[] CountryScore = new UnityEngine.UI.Text[16];
		private UnityEngine.UI.Text modelNameText;
		private UnityEngine.GameObject AddIcon;

		private UnityEngine.GameObject BattleResult;
		private UnityEngine.GameObject PVEResultBg;
		private UnityEngine.GameObject ScrollRect;
		private UnityEngine.UI.Button resultOkBtn;
		private UnityEngine.UI.Button upArrow;
		private UnityEngine.UI.Button downArrow;
		private UnityEngine.GameObject HeavenArtifactPanel;
		private UnityEngine.UI.Button closeHeavenArtifactPanelBtn;
		private UnityEngine.UI.Text CountryScoreTitle;

		private DateTime endTime;
		private UnityEngine.GameObject ResultTeamBg;
		private Transform ResultTitleImg;

		private Image succeed;

		private Image failed;
		private GameObject resultTitle;
		private GameObject resultTitleBighead;
		private GameObject ResultBgRect;
		private string myCareer;
		private string myName;

		/// <summary>
		/// Artifacts from the current report, filled in battleEnd and reordered so the local
		/// player's entries come first. Index i maps to ArtifactItems[i].
		/// </summary>
		private IList<HeavenGoodsBean> heavenGoods = new List<HeavenGoodsBean>();
		private Text whyNotText;

		/// <summary>
		/// Identity of the local player, set in battleEnd before showBattleResult runs. A table row
		/// is highlighted only when both the character id and the name match.
		/// </summary>
		private long MyEntityId;
		private string MyName;
		/// <summary>
		/// True when any report in userReport has a hero weapon. Together with names it decides the
		/// extra 0.3 hero bonus in setAddIcon.
		/// </summary>
		private bool teammateHasHeroWeapon;

		/// <summary>
		/// 32 artifact slots laid out two per row in the panel's Content grid, so slot i sits in
		/// row i/2, column i%2.
		/// </summary>
		private GameObject[] ArtifactItems = new GameObject[32];

		/// <summary>
		/// Six PVE slots: slot 0 is filled with the local player and slots 1 to 5 with the others,
		/// as done by ShowPalyersMessage.
		/// </summary>
		private Text[] playerNames = new Text[6];
		private Image[] PictureBgs = new Image[6];
		private Image[] Pictures = new Image[6];
		private Text[] Scores = new Text[6];
		private Text[] KillNums = new Text[6];
		private Text[] GPScores = new Text[6];
		private Text[] experiences = new Text[6];
		private Text[] infos = new Text[6];
		private Image[] assessmentPics = new Image[6];
		private GameObject[] Items = new GameObject[5];

		/// <summary>
		/// Resolves every widget by object name once, and the rest of the class indexes these
		/// arrays without further lookups. Team-table names are one-based (resultlistOrder1,
		/// resultAce1_1), while PVE slot names are zero-based (playerName0).
		/// </summary>
		private void Awake(){
			BattleResult = ObjectUtility.FindObject ("BattleResult");
			modelNameText = ObjectUtility.FindComponent<Text> ("modelNameText");
			AddIcon = ObjectUtility.FindObject ("AddIcon");
			this.PVEResultBg = ObjectUtility.FindObject("PVEResultBg");
			ScrollRect = ObjectUtility.FindObjectInChild(this.PVEResultBg.transform, "ScrollRect");
			resultOkBtn = ObjectUtility.FindComponent<Button>("resultOkBtn");
			upArrow = ObjectUtility.FindComponent<Button>("upArrow");
			downArrow = ObjectUtility.FindComponent<Button>("downArrow");
			ResultTeamBg = ObjectUtility.FindObject("ResultTeamBg");
			ResultTitleImg = ObjectUtility.FindObject("ResultTitleImg").transform;
			resultTitle = ObjectUtility.FindObject("resultTitle");
			resultTitleBighead = ObjectUtility.FindObject("resultTitleBighead");
			succeed = ObjectUtility.FindComponent<Image>("succeed");
			failed = ObjectUtility.FindComponent<Image>("failed");
			for(int i=0;i<16;i++){
				int num = i + 1;
				string suffix = num.ToString ();
				resultlistOrder [i] = ObjectUtility.FindComponent<UnityEngine.UI.Text> ("resultlistOrder"+suffix);
				countryIcon [i] = ObjectUtility.FindComponent<UnityEngine.UI.Image> ("rcountryIcon" + suffix);
				resultcharName [i] = ObjectUtility.FindComponent<UnityEngine.UI.Text> ("resultcharName" + suffix);
				exp [i] = ObjectUtility.FindComponent<UnityEngine.UI.Text> ("exp" + suffix);
				CountryScore [i] = ObjectUtility.FindComponent<UnityEngine.UI.Text> ("CountryScore" + suffix);
				resultBeKill [i] = ObjectUtility.FindComponent<UnityEngine.UI.Text> ("resultBeKill" + suffix);
				resultScore [i] = ObjectUtility.FindComponent<UnityEngine.UI.Text> ("resultScore" + suffix);
				for (int n = 0; n < 3; n++) {
					// Example: row i = 2 looks up resultAce3_1 to resultAce3_3 and stores them at
					// indices 6, 7 and 8.
					resultAceImg [i * 3 + n] = ObjectUtility.FindComponent<UnityEngine.UI.Image> ("resultAce" + suffix + "_" + (n + 1).ToString ());
				}
			}
			for (int i = 0; i < 6; i++) {
				playerNames[i] = ObjectUtility.FindComponent<Text>("playerName"+i);
				PictureBgs[i] = ObjectUtility.FindComponent<Image>("PictureBg"+i);
				Pictures[i] = ObjectUtility.FindComponent<Image>("Picture"+i);
				Scores[i] = ObjectUtility.FindComponent<Text>("Score"+i);
				KillNums[i] = ObjectUtility.FindComponent<Text>("KillNum"+i);
				GPScores[i] = ObjectUtility.FindComponent<Text>("GPScore"+i);
				experiences[i] = ObjectUtility.FindComponent<Text>("experience"+i);
				GPScores[i] = ObjectUtility.FindComponent<Text>("GPScore"+i);
				infos[i] = ObjectUtility.FindComponent<Text>("info"+i);
				assessmentPics[i] = ObjectUtility.FindComponent<Image>("assessmentPic"+i);
				// WeaponBgs, GetWeapons and assessmenticons are declared further down, but their
				// field initializers run at construction, so the arrays exist before Awake fills
				// them.
				WeaponBgs[i] = ObjectUtility.FindObject("WeaponBg"+i);
				GetWeapons[i] = ObjectUtility.FindComponent<Image>("GetWeapon"+i);
				// Grade sprites icon0 to icon5 come from the bundle that OnDestroy unloads.
				// getGradeIcon returns an index into this array.
				assessmenticons[i] = AssetManager.GetSprite("Scenes/scene_lobby_battle_result","icon"+i);
			}

			//物品设置
			for(int i=0;i<5;i++){
				Items[i] = ObjectUtility.FindObject("Item"+(i+1));
			}

			ResultBgRect=ObjectUtility.FindObject("ResultBgRect");

			CountryScoreTitle=ObjectUtility.FindComponent<UnityEngine.UI.Text>("CountryScore");
			// The header stays empty unless a country-mode row sets it in showBattleResult.
			CountryScoreTitle.text = "";
			resultOkBtn.onClick.AddListener(QuitGame);
			upArrow.onClick.AddListener(moveup);
			downArrow.onClick.AddListener(movedown);

			this.whyNotText = ObjectUtility.FindObject("prize2").transform.Find("Text").GetComponent<Text>();

			this.BattleResult.SetActive(false);

			this.HeavenArtifactPanel = this.transform.Find("HeavenArtifact").gameObject;
			for (int i = 0; i < ArtifactItems.Length; i++) 
			{
				ArtifactItems[i] = ObjectUtility.FindObject("Artifact"+(i+1));
			}
		
			// The artifact panel opens only when battleEnd finds artifacts for a non-PVE battle
			// with the artifact switch on.
			HeavenArtifactPanel.SetActive(false);	

			closeHeavenArtifactPanelBtn = ObjectUtility.FindComponentInChild<UnityEngine.UI.Button>(HeavenArtifactPanel.transform, "CloseHeavenButton");	
			closeHeavenArtifactPanelBtn.onClick.AddListener(closeHeavenArtifactPanel);
		}

		void OnDestroy()
		{
			// Unloads the bundle that the grade icons, honor icons and backgrounds were taken
			// from. QuitGame triggers this by destroying the object.
			AssetManager.UnloadBundle ("Scenes/scene_lobby_battle_result",true);
		}

		private void closeHeavenArtifactPanel()
		{
			HeavenArtifactPanel.SetActive(false);
		}

		//离开房间
		private void QuitGame () {
			LoginManager.isInGameing = false;
			if (LobbyManager.Instance.RoomInfo != null) {
				Scene.openBG (true);
				Scene.PlayTopUIOpenAni ();
			}
			UnityEngine.Object.Destroy(gameObject);
		}

		/// <summary>
		/// Shows up to three honor icons from a comma-separated list of sprite names; missing or
		/// empty entries hide their image. Example: "a, b" shows a and b (trimmed) in images 0 and
		/// 1 and hides image 2. Each shown image gets the label LobbyManager.honorList[i] for its
		/// position, its native size and a 0.7 scale.
		/// </summary>
		private static void DrawHornorIcons (Image[] images, String honors)
		{
			string btName = "Scenes/scene_lobby_battle_result";
			String[] hornorIcons = honors.Split (',');
			for (int i = 0; i < 3; i++) {
				if (hornorIcons.Length > i && !String.IsNullOrEmpty (hornorIcons [i])) {
					images [i].sprite = AssetManager.GetSprite (btName, hornorIcons [i].Trim ());
					images [i].gameObject.AddText (LobbyManager.honorList [i]); 
					images [i].gameObject.SetActive (true);
					images [i].SetNativeSize ();
					images [i].transform.localScale = new Vector3 (0.7f, 0.7f, 1);
				} else {
					images [i].gameObject.SetActive (false);	
				}
			}
		}

		/// <summary>
		/// Reports drawn on screen. battleEnd appends players and, outside PVE, bots;
		/// ShowPalyersMessage removes the local player's entry once it has been drawn.
		/// </summary>
		private IList<ClientUserReport> userReport = new List<ClientUserReport>();

		/// <summary>
		/// Set by setAddIcon from the local player's duration and read when the mode title is
		/// built, so it stays empty if no report matches the local player.
		/// </summary>
		private string timeText = "";

		/// <summary>
		/// Names of players whose report has a hero weapon, collected in showBattleResult and read
		/// by setAddIcon.
		/// </summary>
		private ArrayList names = new ArrayList ();

		/// <summary>
		/// Set once the result is shown, which lets Update start tracking the scroll arrows.
		/// </summary>
		private bool activeSelf = false;

		/// <summary>
		/// Chooses between the PVE layout and the team table by raceType. The win image is first
		/// set from the report's winTeam against the local room team, and the PVE branch then
		/// overrides it with gameWin. The hero-weapon scan runs before any row is drawn because
		/// setAddIcon reads teammateHasHeroWeapon and names.
		/// </summary>
		private void showBattleResult(){
			//删除背景文本
			this.Scene.closeBG ();
			activeSelf = true;
			//最终总积分
			int raceType = LobbyManager.Instance.curBattleReport.roomData.raceType;

			string gameModeName = LobbyManager.Instance.refreshSubGameMode (LobbyManager.Instance.curBattleReport.roomData.raceType, 
				LobbyManager.Instance.curBattleReport.roomData.subRaceType);

			if (LobbyManager.Instance.curBattleReport.winTeam == LobbyManager.Instance.roomUser.team) {
				succeed.enabled = true;
				failed.enabled = false;
			} else {
				succeed.enabled = false;
				failed.enabled = true;
			}
			teammateHasHeroWeapon = false;
			foreach (ClientUserReport report in userReport) {
				if (report.hasHeroWeapon) {
					teammateHasHeroWeapon = true;
					names.Add (report.playerName);
					Debug.LogError (report.playerName);
				}
			}
			// PVE hides the team table and arrows and shows the slot layout. ShowPanelNum must run
			// before ShowPalyersMessage, since it counts userReport while the local player is
			// still in it.
			if (Rule.isPve (raceType)) {
				resultTitle.SetActive(false);
				resultTitleBighead.SetActive(false);
				ResultBgRect.SetActive(false);
				upArrow.gameObject.SetActive (false);
				downArrow.gameObject.SetActive (false);
				PVEResultBg.SetActive (true);
				ShowPanelNum();
				//pve
				if (this.gameWin) {
					succeed.enabled = true;
					failed.enabled = false;
				} else {
					succeed.enabled = false;
					failed.enabled = true;
				}
				ShowPalyersMessage();
				// timeText was set inside ShowPalyersMessage through setAddIcon, just before this
				// line.
				this.modelNameText.text = "<color=#42ff00>" + LanguageManager.GetString (391)+"</color><color=#dddddd>/"+timeText+"</color>";
			} else {
				if (Rule.isBigHeadMode (raceType)) {
					resultTitle.SetActive(false);
					resultTitleBighead.SetActive(true);
				} else {
					resultTitle.SetActive(true);
					resultTitleBighead.SetActive(false);
				}

				//清空结算数字
				for (int i = 0; i < 16; i++) {
					// Every row is blanked and its honor and country icons hidden, so rows with no
					// report stay empty.
					resultlistOrder [i].text = "";
					resultcharName [i].text = "";
					resultScore [i].text = "";
					resultBeKill [i].text = "";
					exp [i].text = "";
					CountryScore [i].text = "";
					countryIcon [i].gameObject.SetActive (false);
					resultAceImg [i * 3].gameObject.SetActive (false);
					resultAceImg [i * 3 + 1].gameObject.SetActive (false);
					resultAceImg [i * 3 + 2].gameObject.SetActive (false);
				}

				int blueOrder = 0;
				int redOrder = 0;
				int index = 0;
				ClientUserReport one;
				
				//设置角色结算数值
				for (int i = 0; i < 16; i++) {
					if (userReport.Count > i) {
						one = userReport [i];
						if (one.team == 2) { 
							index = blueOrder;
							blueOrder++;
							resultlistOrder [index].text = blueOrder.ToString ();
						} else {
							index = 8 + redOrder;
							redOrder++;
							resultlistOrder [index].text = redOrder.ToString ();
						}
						// Country mode adds the country icon, the column header and a fixed
						// country score: 10 for members of the winning team, 2 for the rest.
						if(LobbyManager.Instance.bCountryType){
							countryIcon [index].sprite = AssetManager.GetSprite ("Scenes/scene_lobby_country", "countryIcon_" + Constant.getCountryName(one.dId));
							countryIcon [index].gameObject.SetActive (true);
							CountryScoreTitle.text = getStr(2269);
							if(LobbyManager.Instance.curBattleReport.winTeam==one.team)
								CountryScore[index].text ="10";
							else
								CountryScore[index].text ="2";
						}
						resultcharName [index].text = one.playerName;
						//斗转星移的结算显示格式是 死亡 击杀 秘符经验
						if(Rule.isBigHeadMode(raceType)){
							resultScore [index].text = one.beKillNum.ToString ();
							resultBeKill [index].text = one.killNum.ToString ();
							exp [index].text = one.treatment.ToString ();
							PVEResultBg.SetActive (false);
						} else {
							exp [index].text = one.assistsNum.ToString ();	
						}
						// These two assignments run for every row, so outside BigHead mode they
						// are what fill the two columns, and exp holds assists.
						resultScore [index].text = one.beKillNum.ToString ();
						resultBeKill [index].text = one.killNum.ToString ();
						PVEResultBg.SetActive (false);
						//映照芳华秘符显示
						long longPlayerCharId = one.characterId + one.dId * 100000000;
						if (longPlayerCharId > 0) {
							string playerIcons = LobbyManager.Instance.GetPlayerHornorIcon(one.title);
							// Every row draws its own list; the clearing loop in showBattleResult hides the icons first.
							Image[] images = new Image[3];
							images [0] = resultAceImg [index * 3];
							images [1] = resultAceImg [index * 3 + 1];
							images [2] = resultAceImg [index * 3 + 2];
							DrawHornorIcons (images, playerIcons);
						}
						//设置玩家积分
						if ((MyEntityId == one.characterId) && (MyName.Equals(one.playerName))) {
							resultlistOrder [index].color = yellow;
							resultcharName [index].color = yellow;
							resultScore [index].color = yellow;
							resultBeKill [index].color = yellow;
							exp [index].color = yellow;
							resultlistOrder [index].fontSize = fontsize28;
							resultcharName [index].fontSize = fontsize28;
							resultScore [index].fontSize = fontsize28;
							resultBeKill [index].fontSize = fontsize28;
							exp [index].fontSize = fontsize28;
							GameObject obj=ObjectUtility.FindObjectInChild (BattleResult.transform,"expText");
							if(obj!=null)
								obj.transform.GetComponent<Text>().text = '+' + one.getTotalExp().ToString();
							GameObject gObj=ObjectUtility.FindObjectInChild (BattleResult.transform,"gpText");
							if(gObj!=null)
								gObj.transform.GetComponent<Text>().text = '+' + one.getTotalGp().ToString();
							GameObject aObj=ObjectUtility.FindObjectInChild (BattleResult.transform,"goldText");
							if(aObj!=null){
								aObj.transform.GetComponent<Text>().text = '+' + one.battleAddGold.ToString();
							}
							else{
								Debug.LogError("goldObj is Null " + one.battleAddGold);
							}
							// setAddIcon also sets timeText, which the title at the end of this
							// method uses.
							setAddIcon(one);
						} else {
							resultlistOrder [index].color = gray;
							resultcharName [index].color = gray;
							resultScore [index].color = gray;
							resultBeKill [index].color = gray;
							exp [index].color = gray;

							resultlistOrder [index].fontSize = fontsize26;
							resultcharName [index].fontSize = fontsize26;
							resultScore [index].fontSize = fontsize26;
							resultBeKill [index].fontSize = fontsize26;
							exp [index].fontSize = fontsize26;
						}
					}
				}
				//模式标题
				this.modelNameText.text = "<color=#42ff00>" + gameModeName+"</color><color=#dddddd>/"+timeText+"</color>";
			}
		}

		/// <summary>
		/// Fills the bonus breakdown panel for one report. newOne starts as the count of bag
		/// entries whose master weapon is in storage and marked heroWeapon == 1. The perpetual-gun
		/// shares are the report's hero ratios minus that count, clamped at zero, then reduced by
		/// 0.3 unless within 0.001 of 0, 0.1, 0.4 or 1. Example: heroWeaponAddExpRatio 0.5 with
		/// newOne 0 gives Exp 0.5, then 0.2.
		/// </summary>
		private void setAddIcon(ClientUserReport one)
		{
			BagBean bag = null;
			StorageBean storage;
			float newOne = 0;
			for (int i = 0; i < LobbyManager.Instance.userInfo.bagBeanVec.Count; i++)
			{
				storage = null;
				bag = LobbyManager.Instance.userInfo.bagBeanVec[i] as BagBean;
				// storageMap is keyed by the master weapon id as a string. A bag whose weapon has
				// no storage entry adds nothing.
				storage = LobbyManager.Instance.userInfo.storageMap[bag.masterWeapon.ToString ()] as StorageBean;
				if (storage != null) {
					TplShopWeaponItem tmp = TplManager.Instance.getShopWeapon ()[storage.tid];
					if (tmp.heroWeapon == 1) {
						newOne ++;
					}
				}
			}
			float Exp = one.heroWeaponAddExpRatio - newOne;
			if (Exp < 0 || Exp == 0.3) {
				Exp = 0;
			}
			float Gp = one.heroWeaponAddGpRatio - newOne;
			if (Gp < 0 || Gp == 0.3) {
				Gp = 0;
			}
			if (Mathf.Abs (Exp - 0) > 0.001 & Mathf.Abs (Exp - 0.1f) > 0.001 & Mathf.Abs (Exp - 0.4f) > 0.001 &  Mathf.Abs (Exp - 1) > 0.001) {
				Exp = Exp - 0.3f;
			}
			if (Mathf.Abs (Gp - 0) > 0.001 & Mathf.Abs (Gp - 0.1f) > 0.001 & Mathf.Abs (Gp - 0.4f) > 0.001 &  Mathf.Abs (Gp - 1) > 0.001) {
				Gp = Gp - 0.3f;
			}
			// Only Gp gets a second clamp after the 0.3 subtraction.
			if (Gp < 0) {
				Gp = 0;
			}
			// Adds 0.3 when a hero-weapon owner other than this player is in the match. That holds
			// when this player is not in names but someone is, or when they are and names holds
			// more than one entry. Example: names {A, B} and player A give newOne + 0.3.
			if ((!names.Contains (one.playerName) && teammateHasHeroWeapon) || ( names.Contains(one.playerName) && teammateHasHeroWeapon && names.Count > 1)) {
				newOne += 0.3f;
			}
			// Each child image switches between an active and a greyed sprite depending on whether
			// its bonus is positive. The same newOne drives both hero images and both hero texts.
			AddIcon.transform.GetChild (0).GetComponent<Image> ().sprite =
				AssetManager.GetSprite ("Scenes/scene_lobby_battle_result", (one.battleAddGpRatio > 0 ? "Ratio" : "Ratio2"));
			AddIcon.transform.GetChild (1).GetComponent<Image> ().sprite =
				AssetManager.GetSprite ("Scenes/scene_lobby_battle_result", (one.decorationAddGp > 0 ? "decoration" : "decoration2"));
			AddIcon.transform.GetChild (3).GetComponent<Image> ().sprite = 
				AssetManager.GetSprite ("Scenes/scene_lobby_battle_result", (one.battleAddExpRatio > 0 ? "Ratio" : "Ratio2"));
			AddIcon.transform.GetChild (4).GetComponent<Image> ().sprite = 
				AssetManager.GetSprite ("Scenes/scene_lobby_battle_result", (one.decorationAddExp > 0 ? "decoration" : "decoration2"));
			AddIcon.transform.GetChild (6).GetComponent<Image> ().sprite = 
				AssetManager.GetSprite ("Scenes/scene_lobby_battle_result", (Exp > 0 ? "perpetualGuns" : "perpetualGuns2"));
			AddIcon.transform.GetChild (7).GetComponent<Image> ().sprite = 
				AssetManager.GetSprite ("Scenes/scene_lobby_battle_result", (Gp > 0 ? "perpetualGuns" : "perpetualGuns2"));
			AddIcon.transform.GetChild (8).GetComponent<Image> ().sprite = 
				AssetManager.GetSprite ("Scenes/scene_lobby_battle_result", (newOne > 0 ? "heroWeapon" : "heroWeapon2"));
			AddIcon.transform.GetChild (9).GetComponent<Image> ().sprite = 
				AssetManager.GetSprite ("Scenes/scene_lobby_battle_result", (newOne > 0 ? "heroWeapon" : "heroWeapon2"));
			AddIcon.transform.Find ("battleAddGpRatio").GetComponent<Text> ().text = 
				string.Format ("+{0:0%}", one.battleAddGpRatio);
			AddIcon.transform.Find ("battleAddExpRatio").GetComponent<Text> ().text = 
				string.Format ("+{0:0%}", one.battleAddExpRatio);
			AddIcon.transform.Find ("baseGp").GetComponent<Text> ().text = 
				string.Format ("+{0}", one.baseGp);
			AddIcon.transform.Find ("baseExp").GetComponent<Text> ().text = 
				string.Format ("+{0}", one.baseExp);
			AddIcon.transform.Find ("decorationAddExp").GetComponent<Text> ().text = 
				string.Format ("+{0:0%}", one.decorationAddExpRatio);
			AddIcon.transform.Find ("decorationAddGp").GetComponent<Text> ().text = 
				string.Format ("+{0:0%}", one.decorationAddGpRatio);
			AddIcon.transform.Find ("perpetualGunsExp").GetComponent<Text> ().text = 
				string.Format ("+{0:0%}", Exp);
			AddIcon.transform.Find ("perpetualGunsGp").GetComponent<Text> ().text = 
				string.Format ("+{0:0%}", Gp);
			AddIcon.transform.Find ("heroGunsExp").GetComponent<Text> ().text = 
				string.Format ("+{0:0%}", newOne);
			AddIcon.transform.Find ("heroGunsGp").GetComponent<Text> ().text = 
				string.Format ("+{0:0%}", newOne);
			// Duration divided by 60, shown with no decimals and followed by localized string 125.
			timeText = string.Format ("{0:0}{1}", one.duration / 60, LanguageManager.GetString (125));
		}

		private void checkEndTime(){
			// Opens the result panel only while it is hidden and between 3 and 10 seconds after
			// endTime; outside that window nothing happens.
			if (!BattleResult.activeSelf && ((DateTime.Now - endTime).TotalMilliseconds >= 3000) && ((DateTime.Now - endTime).TotalMilliseconds <= 10000)) {
				BattleResult.SetActive (true);
				showBattleResult ();
			}
		}

		/// <summary>
		/// Routes battle-end events to battleEnd. MissionFailed clears gameWin first, but battleEnd
		/// reassigns gameWin from isPVESuc, so the report decides the final value.
		/// </summary>
		private void eventHandler(string name, object args){
			if (name == "MissionSuccess") {
				battleEndTimerSet ();
			} else if (name == "MissionFailed") {
				gameWin = false;
				battleEndTimerSet ();
			} else if (name == "NomalBattleEndToReport") {
				battleEnd ();
			}
		}
		private bool gameWin = true;
		private void battleEndTimerSet(){
			battleEnd ();
		}

		/// <summary>
		/// Sends stat events: 41 for PVE, 39 or 40 depending on robot mode, then 38. In PVE it then
		/// loads artifacts into heavenGoodDic. It copies reports into userReport, sets the local
		/// identity and draws. Reports are appended, so each call adds to whatever userReport
		/// already holds.
		/// </summary>
		public void battleEnd(){
			
			ClientBattleReport battleReport = LobbyManager.Instance.curBattleReport;
			int raceType = battleReport.roomData.raceType;
			if (Rule.isPve (raceType))
				AnalyzeManager.SendStatEvent (41);
			if (Rule.IsRobotMode (raceType))
				AnalyzeManager.SendStatEvent (39);
			else
				AnalyzeManager.SendStatEvent (40);

			AnalyzeManager.SendStatEvent (38);

			// Refresh runs on the current report first and then on each listed report. Later
			// entries with the same character name overwrite earlier ones in heavenGoodDic.
			if (Rule.isPve (raceType)) {
				Refresh (LobbyManager.Instance.curBattleReport);
				foreach (ClientBattleReport ret in LobbyManager.Instance.BattleReportList) {
					Refresh (ret);
				}
			}
			BattleResult.SetActive (true);
			foreach (var obj in battleReport.userReportList) {
				ClientUserReport v = (ClientUserReport)obj;
				userReport.Add (v);
			}
			// Bots are merged and the whole list re-sorted only outside PVE and only when bots
			// exist. Otherwise userReport keeps the report's order.
			if (battleReport.botReportList.Count > 0 && !Rule.isPve (battleReport.roomData.raceType)) {
				foreach (var obj in battleReport.botReportList) {
					ClientUserReport v = (ClientUserReport)obj;
					userReport.Add (v);
				}
				LobbyManager.Instance.SortUserReport (ref userReport, battleReport.roomData.raceType, battleReport.type);
			}

			// These must be set before showBattleResult, which compares every row against them.
			MyEntityId = LobbyManager.Instance.userInfo.characterId;
			MyName = LobbyManager.Instance.userInfo.playerName;
			if (battleReport.isPVESuc ()) {
				gameWin = true;
			}else{
				gameWin = false;
			}
			showBattleResult ();

			if (Rule.isPve (raceType)) 
			{
				
			} else {
				// The artifact panel is built only outside PVE, when the report's switch is on and
				// at least one artifact is listed. With none, the method returns and the panel
				// stays hidden.
				bool dynamic = battleReport.heavenArtifactSwitch;
				if(dynamic)
				{
					foreach (HeavenGoodsBean heavenGoodsBean in battleReport.heavenGoodsBeansList) 
					{
						heavenGoods.Add (heavenGoodsBean);
					}

					int heavenGoodsCount = heavenGoods.Count;
					if (heavenGoodsCount == 0) 
					{
						return;
					}

					HeavenArtifactPanel.SetActive (true);
					long charId = LobbyManager.Instance.userInfo.characterId;
					IList<HeavenGoodsBean> charGoodsList = new List<HeavenGoodsBean> ();
					HeavenGoodsBean charGoods = null;
					bool charGoodIsExsit = false;
					//把自己的天降神器放到列表的最前面
					for (int i = 0; i < heavenGoodsCount; i++)
					{
						if (heavenGoods [i].charId == charId) 
						{
							charGoods = heavenGoods [i];
							charGoodsList.Add (charGoods);
							charGoodIsExsit = true;
						} 
					}
					//排序
					for (int i = 0; i < charGoodsList.Count; i++)
					{
						heavenGoods.Remove (charGoodsList [i]);
					}
					for (int i = 0; i < charGoodsList.Count; i++)
					{
						heavenGoods.Insert(0,charGoodsList [i]);
					}

					Debug.Log ("排序后的天降神器---------------------------------");
					for (int i = 0; i < heavenGoodsCount; i++)
					{
						Debug.Log ("charId"+heavenGoods[i].charId);
						Debug.Log ("charName"+heavenGoods[i].charName);
						Debug.Log ("duration"+heavenGoods[i].duration);
						Debug.Log ("dId"+heavenGoods[i].dId);
						Debug.Log ("num"+heavenGoods[i].num);
						Debug.Log ("ratio"+heavenGoods[i].ratio);
						Debug.Log ("tid"+heavenGoods[i].tid);
						Debug.Log ("type"+heavenGoods[i].type);
						Debug.Log ("-------------------分割线--------------------");
					}
						
					Debug.Log ("天将神器数量----------"+heavenGoodsCount);
					GameObject heavenPanel = ObjectUtility.FindObjectInChild (HeavenArtifactPanel.transform, "Content");
					//rowOneCount 滚动格子布局 第一行个数
					//rowCount 滚动格子布局 行数
					int rowOneCount = heavenGoodsCount % 2;
					// Two items per row, so the row count rounds up. Example: 5 artifacts give
					// rowOneCount 1 and rowCount 1 + 2 = 3, so the content height becomes 161 * 3
					// = 483.
					int rowCount = rowOneCount + heavenGoodsCount / 2;
					Debug.Log ("滚动面板行数-------------"+rowCount+"---"+rowOneCount);
					//每个Item的距离
					int itemDistance = 161;
					float width = heavenPanel.GetComponent<RectTransform> ().sizeDelta.x;
					//subIndex物品的索引
					for (int subIndex=heavenGoodsCount;subIndex<32;subIndex++)
					{
						GameObject itemGood = heavenPanel.transform.GetChild (subIndex / 2).GetChild (subIndex % 2).gameObject;
						itemGood.SetActive (false);
					}
					heavenPanel.GetComponent<RectTransform> ().sizeDelta = 
						new Vector2 (width, itemDistance * rowCount);

					//subIndex物品的索引
					for (int subIndex=0;subIndex<heavenGoodsCount;subIndex++)
					{
						//设置图标
						Image artifactImage = ObjectUtility.FindComponentInChild<Image> (ArtifactItems[subIndex].transform,"ArtifactItemGood");
						artifactImage.sprite = SpriteProvider.getSprite (heavenGoods [subIndex].type, heavenGoods [subIndex].tid, 0);
						Text artifactName = ObjectUtility.FindComponentInChild<Text>(ArtifactItems [subIndex].transform,"Text");
						artifactName.text = heavenGoods [subIndex].charName;
						Text artifactTitle = ObjectUtility.FindComponentInChild<Text> (ArtifactItems [subIndex].transform, "ArtifactName");
						TplShopBase tmpTplShopBase = TplManager.Instance.getBaseInfoByTypeAndTid (heavenGoods [subIndex].type, heavenGoods [subIndex].tid);
						artifactTitle.text = tmpTplShopBase.name;  
						//设置颜色
						if(heavenGoods [subIndex].type == 1)
						{
							TplShopWeaponItem tmpItem = TplManager.Instance.getShopWeapon () [heavenGoods [subIndex].tid];
							WeaponNameColor.SetColorName (artifactTitle.gameObject, tmpItem.codeName);
						}	
						Text artifactTime = ObjectUtility.FindComponentInChild<Text> (ArtifactItems [subIndex].transform, "ArtifactTime");
						artifactTime.text = heavenGoods [subIndex].getTimeFormat ();

						//判断是不是自己天降神器
						if (heavenGoods [subIndex].charId == charId) 
						{
							GameObject beSelected = ObjectUtility.FindObjectInChild (ArtifactItems [subIndex].transform, "BeSelected");
						
							artifactName.text = "<color=#ffe640>"+getStr(2617)+"</color>";

							Image playerNameBG = ObjectUtility.FindComponentInChild<Image>(ArtifactItems[subIndex].transform,"PlayerNameBG");
							playerNameBG.color = new Color (255.0f, 221.0f, 0.0f);
							beSelected.SetActive (true);
						}									
					}
				}
			}
		}
			

		/// <summary>
		/// Artifacts keyed by character name, filled by Refresh in PVE and read through
		/// getHeavenGoods for the reward slots.
		/// </summary>
		private Dictionary<String, HeavenGoodsBean> heavenGoodDic = new Dictionary<string, HeavenGoodsBean>();

		/// <summary>
		/// Ignores a null report. Otherwise each artifact in its list is stored under its charName,
		/// replacing any earlier entry with the same name.
		/// </summary>
		private void Refresh (ClientBattleReport npcBattleReport)
		{
			if (null == npcBattleReport) {
				return;
			}
			HeavenGoodsBean one = null;
			ArrayList list = npcBattleReport.heavenGoodsBeansList;
			int count = list.Count;
			int i = 0;
			for (i = 0; i < count; i++) {
				one = list [i] as HeavenGoodsBean;
				heavenGoodDic [one.charName] = one;
			}
		}

		private void Update(){
			// Once the result is shown, drawArrow runs every frame.
			if(activeSelf) drawArrow ();
		}

		private float BggridY = -10;
		private void drawArrow(){
			// y is the table's local y minus half its parent's height. The cached BggridY
			// (starting at -10) makes arrow visibility change only when y moves. The up arrow
			// shows above 43 and the down arrow below 202, so both show in between.
			float y = ResultTeamBg.transform.localPosition.y - ResultTeamBg.transform.parent.GetComponent<RectTransform>().sizeDelta.y / 2f;
			if (BggridY != y) {
				BggridY = y;
				upArrow.gameObject.SetActive (y > 43);
				downArrow.gameObject.SetActive (y < 202);
			}
		}

		private void movedown(){
			// The arrows jump the table between two fixed positions rather than scrolling, and
			// drawArrow updates arrow visibility on the next frame.
			ResultTeamBg.transform.localPosition = new Vector3 (0, 475.125f, 0);
		}
		private void moveup(){
			ResultTeamBg.transform.localPosition = new Vector3 (0, 211.875f, 0);
		}

		/// <summary>
		/// Shows one Item per report other than the local player. Example: with 4 reports, Items 0
		/// to 2 are shown and Items 3 and 4 are hidden. It relies on userReport still containing
		/// the local player.
		/// </summary>
		private void ShowPanelNum()
		{
			for( int i=0;i<userReport.Count-1;i++)
			{
				Items[i].SetActive (true);
			}
			for( int i=userReport.Count-1;i<Items.Length;i++)
			{
				Items[i].SetActive (false);
			}
		}
		//显示玩家数据
		private void ShowPalyersMessage()
		{
			MyEntityId = LobbyManager.Instance.userInfo.characterId;
			int num = 156;//去掉第一个myselfmessae的item高度
			// The scroll height covers every report except the local player's, at 156 per row, and
			// the list is reset to the top.
			float width = ScrollRect.GetComponent<RectTransform>().sizeDelta.x ;
			ScrollRect.GetComponent<RectTransform>().sizeDelta = 
				new Vector2 (width, num * (userReport.Count-1));
			ScrollRect.GetComponent<RectTransform>().anchoredPosition3D=new Vector3(0,0,0);
			//判断是玩家自己还是其他玩家
			for(int i=0;i<userReport.Count;i++)
			{
				ClientUserReport one = userReport[i];
				// Only the first report with the local character id fills slot 0. It is then
				// removed from userReport and the loop stops, so the loop below fills slots 1
				// onward with the rest in list order.
				if (MyEntityId == one.characterId) {
					playerNames[0].text=one.playerName;
					Scores[0].text=one.score.ToString();
					KillNums[0].text=one.killNum.ToString();
					GPScores[0].text=one.getTotalGp().ToString();
					experiences[0].text=one.getTotalExp().ToString();
					assessmentPics[0].sprite=assessmenticons[getGradeIcon(one)];
					Pictures[0].sprite=AssetManager.GetSprite("Scenes/scene_lobby_battle_result",one.career);
					if(one.team==1)PictureBgs[0].sprite=AssetManager.GetSprite("Scenes/scene_lobby_battle_result","TBg");
					else PictureBgs[0].sprite=AssetManager.GetSprite("Scenes/scene_lobby_battle_result","CTBg");
					ArrayList heavenGoodsList=LobbyManager.Instance.curBattleReport.heavenGoodsBeansList;
					checkPlayerReward (one);
					playRewards (one.playerName,0);
					GameObject obj=ObjectUtility.FindObjectInChild (BattleResult.transform,"expText");
					if(obj!=null)
						obj.transform.GetComponent<Text>().text = '+' + one.getTotalExp().ToString();
					GameObject gObj=ObjectUtility.FindObjectInChild (BattleResult.transform,"gpText");
					if(gObj!=null)
						gObj.transform.GetComponent<Text>().text = '+' + one.getTotalGp().ToString();
					GameObject aObj=ObjectUtility.FindObjectInChild (BattleResult.transform,"goldText");
					if(aObj!=null)
					{
						aObj.transform.GetComponent<Text>().text = '+' + one.battleAddGold.ToString();
						Debug.LogError(one.battleAddGold);
					}else{
						Debug.LogError("goldObj is Null " + one.battleAddGold);
					}
					// Removal happens before setAddIcon, so code that reads userReport afterwards
					// no longer sees the local player.
					userReport.Remove (one);
					setAddIcon(one);
					break;
				}
			}
			//处理好player的数据后，显示剩下的
			for (int i = 0; i < userReport.Count; i++) {
				ClientUserReport one = userReport [i]; 
				playerNames[i+1].text=one.playerName;
				Scores[i+1].text=one.score.ToString();
				KillNums[i+1].text=one.killNum.ToString();
				GPScores[i+1].text=one.getTotalGp().ToString();
				experiences[i+1].text=one.getTotalExp().ToString();
				assessmentPics[i+1].sprite=assessmenticons[getGradeIcon(one)];
				Pictures[i+1].sprite=AssetManager.GetSprite("Scenes/scene_lobby_battle_result",one.career);
				if(one.team==1)PictureBgs[i+1].sprite=AssetManager.GetSprite("Scenes/scene_lobby_battle_result","TBg");
				else PictureBgs[i+1].sprite=AssetManager.GetSprite("Scenes/scene_lobby_battle_result","CTBg");
				playRewards (one.playerName,(i+1));
			}
		}
		private Sprite[] icons=new Sprite[4];


		/// <summary>
		/// Scales a threshold by pveLevel: level 1 keeps it, level 2 multiplies it by 1.5 and
		/// truncates, and any other level doubles it. Example: SCORE_SS 33000 becomes 49500 at
		/// level 2 and 66000 at level 3.
		/// </summary>
		private int getGradeScore(int normal){
			if (1 == LobbyManager.Instance.curBattleReport.roomData.pveLevel) {
				return normal;
			} else if (2 == LobbyManager.Instance.curBattleReport.roomData.pveLevel) {
				return (int)(normal * 1.5);
			} else {
				return normal * 2;
			}
		}

		private Sprite[] assessmenticons=new Sprite[6];
		/// <summary>
		/// Maps a score to an index into assessmenticons, from 0 for the highest band down to 4
		/// below the B threshold. Example at pveLevel 1: 20000 misses 33000 and 21000 but reaches
		/// 14000, giving 2.
		/// </summary>
		private int getGradeIcon(ClientUserReport one){
			int grade = 4;
			if (one.score >= getGradeScore(SCORE_SS)) {
				grade = 0;
			} else if (one.score >= getGradeScore(SCORE_S)) {
				grade = 1;
			} else if (one.score >= getGradeScore(SCORE_A)) {
				grade = 2;
			} else if (one.score >= getGradeScore(SCORE_B)) {
				grade = 3;
			} else {
				grade = 4;
			}
			return grade;
		}

		private GameObject[] WeaponBgs = new GameObject[6];
		private Image[] GetWeapons = new Image[6];
		/// <summary>
		/// Returns null when the name has no artifact, which playRewards treats as the signal to
		/// hide the slot.
		/// </summary>
		private HeavenGoodsBean getHeavenGoods(string charName){
			HeavenGoodsBean heavenGoodsBean = null;
			if(heavenGoodDic.ContainsKey(charName)){
				heavenGoodsBean = heavenGoodDic[charName];
			}
			return heavenGoodsBean;
		}

		/// <summary>
		/// Hides the reward slot when the name has no item. Type 3 items show a count and any other
		/// type shows a duration. For weapons (type 1) the name is colored from the weapon table
		/// entry for that tid.
		/// </summary>
		private HeavenGoodsBean playRewards(string name,int id ){
			// id selects the PVE slot in WeaponBgs, infos and GetWeapons, with 0 for the local
			// player. When an item is found, the slot is filled but not re-activated here.
			HeavenGoodsBean heavenGoodsBean = getHeavenGoods (name);

			if(null == heavenGoodsBean){
				WeaponBgs[id].SetActive(false);
			}else{
				TplShopBase tplShopBase = TplManager.Instance.getBaseInfoByTypeAndTid (heavenGoodsBean.type, heavenGoodsBean.tid);
				string str="";
				if (heavenGoodsBean.type == 3) {
					str = tplShopBase.name;
					infos [id].text = str + "X" + heavenGoodsBean.num;
				} else {
					str = tplShopBase.name;
					infos [id].text = str + heavenGoodsBean.getTimeFormat ();
					if (heavenGoodsBean.type == 1) {
						TplShopWeaponItem item = TplManager.Instance.getShopWeapon () [heavenGoodsBean.tid];
						WeaponNameColor.SetColorName (infos [id].gameObject, item.color);
					}
				}
				GetWeapons [id].sprite = SpriteProvider.getSprite (heavenGoodsBean.type, heavenGoodsBean.tid, 0);			
			}
			return heavenGoodsBean;
		}
		/// <summary>
		/// Sets the explanation text and returns whether a reward applies. Under 180 seconds it
		/// shows string 2164. At 300 seconds or more with a positive needTimeForPveAward it shows
		/// 2165, the needed time, then 2166. Anything else, including 180 to 299 seconds, shows
		/// 2160 and returns true. Literal backslash-n sequences in the first two messages become
		/// line breaks.
		/// </summary>
		private bool checkPlayerReward(ClientUserReport report){
			if (report.duration < 180) {
				whyNotText.text = LanguageManager.GetString (2164);
				whyNotText.text = whyNotText.text.Replace ("\\n", "\n");
				return false;
			} else if (report.duration >= 300 && report.needTimeForPveAward > 0) {
				string newOne = LanguageManager.GetString (2165) + report.needTimeForPveAward + LanguageManager.GetString (2166);
				whyNotText.text = newOne;
				whyNotText.text = whyNotText.text.Replace ("\\n", "\n");
				return false;
			}else {
				whyNotText.text = LanguageManager.GetString (2160);
				return true;
			}			
		}
	}
}
