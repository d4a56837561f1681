/*
 * Drives the buy-phase HUD of the bounty-explode battle mode. A MonoBehaviour singleton finds its
 * widgets by name in Awake. Each frame it counts down the buy window, redraws time, money and shop
 * visibility, and clears armor flags on death. Handlers registered through EventBehavior receive
 * the section start, elapsed time, tactics voice requests and C4 status messages. Category buttons
 * fill a second panel with item buttons cloned from a hidden template, using the lists passed to
 * SetWeaponData. Purchases go to BattleGameManager, and local flags such as armor and the defuser
 * are set when the shown money exceeds the price.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Loader;
using SSJJ.Utility;
using SSJJ.Data;
using SSJJ.Event;
using SSJJ.Manager;
using SSJJ.Model.Entity;
using SSJJ.Sound;
using SSJJ.UI;
using UnityEngine;
using UnityEngine.UI;

namespace SSJJ.Battle {
	public class BattleSceneUI_BountyExplode : MonoBehaviour {

		/// <summary>
		/// Set in Awake to the latest instance; the nested WeaponItem click handlers reach the
		/// panel's money and flags through it.
		/// </summary>
		public static BattleSceneUI_BountyExplode Ins;
		public bool ArmorHead = false;
		public bool ArmorBody = false;
		public bool c4_defuser = false;
		/// <summary>
		/// Remembers a defuser bought through its item button so that buy-all grants c4_defuser
		/// again. NewSection clears it once gameCount, reset to 0 by that purchase, passes 1, so it
		/// survives exactly one more section start.
		/// </summary>
		public bool lastC4_Defuser = false;
		public GameObject BuyWeapon;
		public Animator TopMoney;
		public Text MoneyAmount1;
		public Text MoneyAmount2;
		public Text AddMoney;
		public Text TimeRemain1;
		public Button AutoClose;
		public Image Mark;
		public Button GiveMeGun;
		public GameObject WeaponPanel1;
		public Button Pistol;
		public Button Pack;
		public Button Tactics;
		public Button Rifle;
		public Button Equipment;
		public Button BuyAll;
		public GameObject WeaponPanel2;
		public GameObject Weapontemp;
		public Button ChooseBuyAll;
		public Button BackBtn;
		public Button CloseBtn;
		public Button WeaponShop;
		public Text TimeRemain2;
		public Image MsgImg;
		public Text MsgText;

		/// <summary>
		/// Clones made by InitWeaponItems; ClearWeapons destroys them so each category opening
		/// starts from an empty grid.
		/// </summary>
		List<GameObject> weaponList = new List<GameObject>();
		int gameCount = 0;

		/// <summary>
		/// True while BackUpCD waits, so tactics sounds are limited to one per NeedBackUpCdTime
		/// seconds.
		/// </summary>
		bool inCDTime = false;
		/// <summary>
		/// True while BountyChange runs, which keeps DrawBounty from starting a second animation
		/// every frame.
		/// </summary>
		bool isBountyChange = false;
		bool Doing = false;
		int tempBounty;
		/// <summary>
		/// Money currently displayed. DrawBounty compares it each frame with the server value from
		/// GetBounty.
		/// </summary>
		public int Bounty = 800;
		/// <summary>
		/// Length of the buy window in milliseconds; SetBuyTime replaces it.
		/// </summary>
		int buyTime = 30000;
		bool inBuyArea;
		bool isAutoClose = false;
		/// <summary>
		/// Raw shop-open request; read it through OpenShop, which also demands CanBuy.
		/// </summary>
		bool _openShop;
		bool GameStart = false;
		/// <summary>
		/// Whole seconds left, truncated from tempTime; only changes once per second.
		/// </summary>
		int timeRemain;
		List<BuyItemListData> WeaponData;
		/// <summary>
		/// Fractional seconds left. PastTime sets it and CheckInBuyArea lowers it by the frame
		/// time.
		/// </summary>
		float tempTime;
		public int NeedBackUpCdTime = 3;

		public void Awake() {
			Ins = this;
			GameStart = false;
			BuyWeapon = ObjectUtility.FindObject("BuyWeapon");
			TopMoney = ObjectUtility.FindComponent<Animator>("TopMoney");
			MoneyAmount1 = UIUtility.FindText("MoneyAmount1");
			MoneyAmount2 = UIUtility.FindText("MoneyAmount2");
			// Shows the starting 800 until the first DrawBounty sees a different server value.
			MoneyAmount1.text = MoneyAmount2.text = Bounty.ToString();
			AddMoney = UIUtility.FindText("AddMoney");
			AddMoney.gameObject.SetActive(false);
			TimeRemain1 = UIUtility.FindText("TimeRemain1");
			// The toggle flips isAutoClose and shows Mark as its check. Mark is only assigned on
			// the next line, which works because the lambda runs on click, not here.
			AutoClose = UIUtility.FindButton("AutoClose", () => Mark.enabled = isAutoClose = !isAutoClose);
			Mark = UIUtility.FindImage("Mark");
			GiveMeGun = UIUtility.FindButton("GiveMeGun", OnGiveMeGun);
			WeaponPanel1 = ObjectUtility.FindObject("WeaponPanel1");
			Pistol = UIUtility.FindButton("Pistol", ShowPistolPanel);
			Pack = UIUtility.FindButton("Pack", ShowPackPanel);
			Tactics = UIUtility.FindButton("Tactics", ShowTacticsPanel);
			Rifle = UIUtility.FindButton("Rifle", ShowRiflePanel);
			Equipment = UIUtility.FindButton("Equipment", ShowEquipmentPanel);
			BuyAll = UIUtility.FindButton("BuyAll", OnChooseBuyAll);
			WeaponPanel2 = ObjectUtility.FindObject("WeaponPanel2");
			Weapontemp = ObjectUtility.FindObject("WeaponItem");
			ChooseBuyAll = UIUtility.FindButton("ChooseBuyAll", OnChooseBuyAll);

			TimeRemain2 = UIUtility.FindText("TimeRemain2");
			BackBtn = UIUtility.FindButton("BackBtn", () => {
				WeaponPanel1.SetActive(true);
				WeaponPanel2.SetActive(false);
				ClearWeapons();
			});
			CloseBtn = UIUtility.FindButton("CloseBtn", OnCloseShop);
			WeaponShop = UIUtility.FindButton("WeaponShop", OnOpenShop);
			MsgImg = UIUtility.FindImage("BuyResultMessage");
			MsgText = UIUtility.FindText("BuyResultText");
			// Everything starts hidden; DrawWeapons shows the right parts each frame once a local
			// entity exists.
			MoneyAmount2.transform.parent.gameObject.SetActive(false);
			BuyWeapon.SetActive(false);
			Mark.enabled = false;
			WeaponPanel2.SetActive(false);
			Weapontemp.SetActive(false);
			WeaponShop.gameObject.SetActive(false);
			MsgImg.gameObject.SetActive(false);
			ArmorHead = false;
			ArmorBody = false;
			c4_defuser = false;
			
			// Registers the GenEventable methods below as event handlers; OnDestroy removes them
			// again.
			EventBehavior.GenEvent(this);
		}

		public void Update() {
			// Must run before DrawUI so that CanBuy and OpenShop read this frame's timeRemain and
			// buy-area result.
			CheckInBuyArea();
			DrawUI();
			UpdateArmor();
		}

		public void OnDestroy() {
			EventBehavior.ClearEvent(this);
		}

		#region GameStart Event
		[GenEventable(new string[] { "clearForNewSection" })]
		public void NewSection(object args) {
			GameStart = true;
			// Goes through the OpenShop setter, so any shop left open from the last section is
			// closed.
			OpenShop = false;
			gameCount++;
			if(gameCount>1) {
				lastC4_Defuser = false;
			}
		}

		[GenEventable(new string[] { "PastTime" })]
		public void PastTime(object args) {
			// Converts elapsed milliseconds into seconds left of the buy-time window, e.g.
			// 12000 gives 18 with the default 30000.
			tempTime = buyTime / 1000f - (int)args / 1000f;
		}

		[GenEventable(new string[] { "TacticsSound" })]
		public void OnTacticsSound(object args) {
			// Any sound arriving during the cooldown is dropped, not queued.
			NeedBackUp(args as TacticsSoundData);
		}
		#endregion

		#region C4Message Event
		[GenEventable(new string[] { "C4Message" })]
		public void C4Message(object args) {
			C4MessageData tempData = args as C4MessageData;
			// Each known type shows localized text for 2 seconds. If a hide is already pending, no
			// new one is scheduled, so the text hides when the earlier timer ends. Other types are
			// ignored.
			switch(tempData.Type) {
				case C4MessageType.PlantCancel:
					MsgText.text = LanguageManager.GetString(2399);
					MsgImg.gameObject.SetActive(true);
					if(!Doing)
						StartCoroutine(DelayDo(2, () => MsgImg.gameObject.SetActive(false)));
					break;
				case C4MessageType.DestoryCancel:
					MsgText.text = LanguageManager.GetString(2398);
					MsgImg.gameObject.SetActive(true);
					if(!Doing)
						StartCoroutine(DelayDo(2, () => MsgImg.gameObject.SetActive(false)));
					break;
				case C4MessageType.GameOverForBoomed:
					MsgText.text = LanguageManager.GetString(2397);
					MsgImg.gameObject.SetActive(true);
					if(!Doing)
						StartCoroutine(DelayDo(2, () => MsgImg.gameObject.SetActive(false)));
					break;
			}
		}
		#endregion

		#region Tatics
		void NeedBackUp(TacticsSoundData data) {
			if(!inCDTime) {
				StartCoroutine(BackUpCD(data));
			}
		}

		IEnumerator BackUpCD(TacticsSoundData data) {
			inCDTime = true;
			// An unknown sound id plays nothing but still starts the cooldown.
			TacticsSoundInfo info = TacticsSound.Ins.GetTacticsSoundInfo(data.SoundId);
			if(info != null) {
				SoundManager.PlayTacticsSound(info.Name);
			}
			yield return new WaitForSeconds(NeedBackUpCdTime);
			inCDTime = false;
		}
		#endregion

		#region Draw UI
		void DrawUI() {
			DrawTime();
			DrawBounty();
			DrawWeapons();
		}
		void DrawTime() {
			if(timeRemain < 0)
				return;
			// Minutes are always written as 00 and seconds are padded to two digits, e.g. 18 shows
			// 00:18 and 7 shows 00:07.
			if(timeRemain > 9)
				TimeRemain2.text = TimeRemain1.text = "00:" + timeRemain;
			else
				TimeRemain2.text = TimeRemain1.text = "00:0" + timeRemain;
		}
		void DrawBounty() {
			if(MyPlayerManager.Instance.MyEntity != null) {
				tempBounty = GetBounty(MyPlayerManager.Instance.MyEntity);
				//绘制金钱，如果金钱改变，而当前状态又不处于改变的状态
				if(!isBountyChange && Bounty != tempBounty) {
					// Observers get the new value at once; the local player gets the animated
					// change.
					if(MyPlayerManager.Instance.isObserver) {
						Bounty = tempBounty;
						MoneyAmount1.text = MoneyAmount2.text = Bounty.ToString();
					} else
						StartCoroutine(BountyChange(0.5f));
				}
			}
		}
		IEnumerator BountyChange(float delay) {
			isBountyChange = true;
			// Shows the signed difference, e.g. 800 to 1100 gives +300 and 800 to 500 gives -300.
			// With no difference the old text is left.
			if(tempBounty - Bounty > 0)
				AddMoney.text = "+" + (tempBounty - Bounty);
			else if(tempBounty - Bounty < 0)
				AddMoney.text = "-" + (Bounty - tempBounty);
			TopMoney.SetTrigger("AddMoney");
			int step = Mathf.Max(1, (tempBounty - Bounty) / 21);
			yield return new WaitForSeconds(delay);
			// The new value appears in one step after the delay. DrawBounty keeps refreshing
			// tempBounty during the yielded frame, so the loop repeats if the money changed again
			// in that frame.
			while(Bounty != tempBounty) {
				Bounty = tempBounty;
				MoneyAmount1.text = MoneyAmount2.text = Bounty.ToString();
				yield return null;
			}
			isBountyChange = false;
		}
		void DrawWeapons() {
			if(MyPlayerManager.Instance.MyEntity != null) {
				// The shop button shows only while the shop is closed, buying is possible and the
				// player is not observing. The money label shows while the shop is closed and
				// either the section has started or the player observes.
				WeaponShop.gameObject.SetActive(!OpenShop && CanBuy && !MyPlayerManager.Instance.isObserver);
				BuyWeapon.gameObject.SetActive(OpenShop && !MyPlayerManager.Instance.isObserver);
				MoneyAmount2.transform.parent.gameObject.SetActive(!OpenShop && (GameStart || MyPlayerManager.Instance.isObserver));
			}
		}
		#endregion

		#region Armor
		void UpdateArmor() {
			if(MyPlayerManager.Instance.MyEntity != null) {
				// Death drops the bought defuser and armor flags, so a new purchase is needed to
				// set them again.
				if(MyPlayerManager.Instance.MyEntity.IsDead) {
					c4_defuser = false;
					ArmorBody = false;
					ArmorHead = false;
				}
			}
		}
		#endregion

		#region Shop UI Callback
		public void OnOpenShop() {
			OpenShop = true;
			// Player control stays off while the shop is up. OnCloseShop, or the countdown
			// reaching zero, turns it back on.
			ControlManager.Instance.ControlEnabled = false;
			WeaponShop.gameObject.SetActive(false);
			WeaponPanel1.SetActive(true);
			WeaponPanel2.SetActive(false);
			BuyWeapon.SetActive(true);
		}
		public void OnCloseShop() {
			OpenShop = false;
			ControlManager.Instance.ControlEnabled = true;
			WeaponShop.gameObject.SetActive(true);
			BuyWeapon.SetActive(false);
			ClearWeapons();
		}
		#endregion

		#region Weapons UI Callback
		void OnGiveMeGun() {
			BattleGameManager.Instance.SendTacticsSound((int)TacticsSoundEnum.CAN_I_HAVE_A_GUN);
		}
		void ShowPistolPanel() {
			// WeaponData is indexed by category, 0 to 4 across these five buttons, so
			// SetWeaponData must have supplied at least five lists before any panel opens.
			InitWeaponItems(WeaponData[0]);
			WeaponPanel1.SetActive(false);
			WeaponPanel2.SetActive(true);
		}
		void ShowPackPanel() {
			InitWeaponItems(WeaponData[1]);
			WeaponPanel1.SetActive(false);
			WeaponPanel2.SetActive(true);
		}
		void ShowTacticsPanel() {
			InitWeaponItems(WeaponData[2]);
			WeaponPanel1.SetActive(false);
			WeaponPanel2.SetActive(true);
		}
		void ShowRiflePanel() {
			InitWeaponItems(WeaponData[3]);
			WeaponPanel1.SetActive(false);
			WeaponPanel2.SetActive(true);
		}
		void ShowEquipmentPanel() {
			InitWeaponItems(WeaponData[4]);
			WeaponPanel1.SetActive(false);
			WeaponPanel2.SetActive(true);
		}
		void OnChooseBuyAll() {
			// Grants the remembered defuser again and resets gameCount, which keeps lastC4_Defuser
			// through one more section start.
			if(lastC4_Defuser) {
				c4_defuser = true;
				gameCount = 0;
			}
			// Sends type and index 0, a pair the item buttons never send because they add 1 to the
			// index.
			BattleGameManager.Instance.SendGoldExplodeMessage(0, 0);
			OnCloseShop();
		}
		#endregion

		#region Shop Template
		void InitWeaponItems(BuyItemListData data) {
			ClearWeapons();
			if(Weapontemp == null) {
				Debug.LogError("Error : Weapontemp is null");
			} else {
				List<string> names = new List<string>();
				int index = 0;
				for(int i = 0; i < data.ItemList.Count; i++) {
					// Skips empty and repeated weapon names. i still counts every entry, so
					// weaponIndex is the position in ItemList, not among the shown buttons.
					if(string.IsNullOrEmpty(data.ItemList[i].Weapon) || names.Contains(data.ItemList[i].Weapon)) {
						continue;
					}
					names.Add(data.ItemList[i].Weapon);
					GameObject temp = GameObject.Instantiate(Weapontemp);
					temp.transform.SetParent(Weapontemp.transform.parent);
					temp.transform.localPosition = new Vector3(131, -68, 0);
					temp.transform.localScale = Vector3.one;
					temp.name = Weapontemp.name;
					weaponList.Add(temp);
					// data.Name is passed as the numeric category that is sent with each purchase.
					WeaponItem weapon = new WeaponItem(data.Name, i, data.ItemList[i]);
					weapon.SetComponent(temp.transform, () => {
						if(isAutoClose)
							OnCloseShop();
						else {
							WeaponPanel1.SetActive(true);
							WeaponPanel2.SetActive(false);
						}
					});
					// Lays buttons out in 3 columns, 255 apart, with rows 143 apart from (131,
					// -68). Index 4 gives column 1, row 1, i.e. (386, -211).
					temp.transform.localPosition += new Vector3(index % 3 * 255, index / 3 * -143, 0);
					temp.SetActive(true);
					index++;
				}
				// Places the buy-all button in the next free grid cell, e.g. after 5 items it
				// lands at index 5, (641, -211).
				ChooseBuyAll.transform.localPosition = new Vector3(131 + index % 3 * 255, -68 + index / 3 * -143, 0);
			}
		}
		void ClearWeapons() {
			for(int i = 0; i < weaponList.Count; i++) {
				// Immediate destruction removes old clones before new ones are built in the same
				// frame.
				GameObject.DestroyImmediate(weaponList[i]);
			}
			weaponList.Clear();
		}

		/// <summary>
		/// One shop entry captured from BuyItemData, used to dress a cloned button and send its
		/// purchase.
		/// </summary>
		class WeaponItem {
			public int weaponType;
			public int weaponIndex;
			public string name;
			public int price;
			public bool lucky;

			public WeaponItem(int type, int index, BuyItemData data) {
				weaponType = type;
				weaponIndex = index;
				name = data.Weapon;
				price = data.Price;
				lucky = data.Lucky;
			}

			public void SetComponent(Transform trans, Action onDone) {
				// The defuser and the two armor names get a fixed localized label and icon. Any
				// other name gets a colored weapon name, its weapon icon and, if lucky, a special
				// background. Every click sends the category with index+1 and then runs onDone.
				switch(name) {
					case "c4_defuser":
						ObjectUtility.FindComponentInChild<Text>(trans, "Name").text = LanguageManager.GetString(640);
						ObjectUtility.FindComponentInChild<Image>(trans, "Icon").sprite = BattleUtility.LoadAsset<Sprite>("Scenes/scene_battle_bountyexplode", "c4_defuser");
						trans.GetComponent<Button>().onClick.AddListener(() => {
							// Local flags change only when the displayed money exceeds the price,
							// but the purchase message is sent either way.
							if(Ins.Bounty > price) {
								MyPlayerManager.Instance.MyEntity.C4Flag = true;
								Ins.c4_defuser = true;
								Ins.gameCount = 0;
								Ins.lastC4_Defuser = true;
							}
							BattleGameManager.Instance.SendGoldExplodeMessage(weaponType, weaponIndex + 1);
							if(onDone != null)
								onDone();
						});
						break;
					case "armor":
						ObjectUtility.FindComponentInChild<Text>(trans, "Name").text = LanguageManager.GetString(440);
						ObjectUtility.FindComponentInChild<Image>(trans, "Icon").sprite = BattleUtility.LoadAsset<Sprite>("Scenes/scene_battle_bountyexplode", "armor");
						trans.GetComponent<Button>().onClick.AddListener(() => {
							if(Ins.Bounty > price)
								Ins.ArmorBody = true;
							BattleGameManager.Instance.SendGoldExplodeMessage(weaponType, weaponIndex + 1);
							if(onDone != null)
								onDone();
						});
						break;
					case "armor_head":
						trans.GetComponent<Button>().onClick.AddListener(() => {
							if(Ins.Bounty > price) {
								// Head armor also sets body armor.
								Ins.ArmorBody = true;
								Ins.ArmorHead = true;
							}
							BattleGameManager.Instance.SendGoldExplodeMessage(weaponType, weaponIndex + 1);
							if(onDone != null)
								onDone();
						});
						ObjectUtility.FindComponentInChild<Text>(trans, "Name").text = LanguageManager.GetString(2515);
						ObjectUtility.FindComponentInChild<Image>(trans, "Icon").sprite = BattleUtility.LoadAsset<Sprite>("Scenes/scene_battle_bountyexplode", "armor_head");
						break;
					default:
						WeaponNameColor.SetColorName(ObjectUtility.FindObjectInChild(trans, "Name").gameObject, name);
						ObjectUtility.FindComponentInChild<Image>(trans, "Icon").sprite = BattleUtility.LoadAsset<Sprite>("Weapons/weapon_" + name, "icon_" + name);
						if(lucky)
							trans.GetComponent<Image>().sprite = BattleUtility.LoadAsset<Sprite>("Scenes/scene_battle_bountyexplode", "LuckyBg");
						trans.GetComponent<Button>().onClick.AddListener(() => {
							// For a sniper rifle the player can afford, the weapon in the main
							// slot gets its Clip set to 1 before the purchase is sent.
							if(weaponType == SSJJ.Model.Weapon.WeaponType.WEAPONTYPE_SNIPER_RIFLE && Ins.Bounty > price) {
								if(MyPlayerManager.Instance.CurrentBag.GetWeapon((int)WeaponSlotType.Main) != null) {
									MyPlayerManager.Instance.CurrentBag.GetWeapon((int)WeaponSlotType.Main).Clip = 1;
								}
							}
							BattleGameManager.Instance.SendGoldExplodeMessage(weaponType, weaponIndex + 1);
							if(onDone != null)
								onDone();
						});
						break;
				}
				// Every branch, special or not, shows the price.
				ObjectUtility.FindComponentInChild<Text>(trans, "Price").text = "" + price;
			}
		}
		#endregion

		IEnumerator DelayDo(int delay, Action ondone) {
			// Read by C4Message to avoid scheduling a second hide while one is pending.
			Doing = true;
			yield return new WaitForSeconds(delay);
			if(ondone != null)
				ondone();
			Doing = false;
		}

		#region Logic
		public bool CanBuy {
			get {
				// Buying needs at least one whole second left and the player inside the team's buy
				// area.
				return timeRemain > 0 && inBuyArea;
			}
		}
		public bool OpenShop {
			get {
				// The getter checks CanBuy again, so the shop counts as closed once time runs out
				// or the player leaves the area. The setter stores false whenever buying is
				// impossible.
				return _openShop && CanBuy;
			}
			set {
				_openShop = !CanBuy ? false : value;
			}
		}
		/// <summary>
		/// Work past the countdown runs only when the whole second changes, e.g. tempTime 18.4 to
		/// 17.99 moves timeRemain from 18 to 17 and triggers one buy-area trace. After tempTime
		/// drops below zero it returns early and the last value stays.
		/// </summary>
		void CheckInBuyArea() {
			tempTime -= Time.deltaTime;
			if(tempTime < 0)
				return;
			GameStart = true;
			if(timeRemain == (int)tempTime)
				return;
			timeRemain = (int)tempTime;
			// Reaching zero gives control back and closes any open shop, since OpenShop no longer
			// allows it.
			if(timeRemain == 0) {
				ControlManager.Instance.ControlEnabled = true;
				_openShop = false;
			}
			if(MyPlayerManager.Instance.MyEntity != null) {
				inBuyArea = BattleGameManager.Instance.World.TraceBuyArea(MyPlayerManager.Instance.MyEntity.Position, MyPlayerManager.Instance.MyEntity.Team);
			}
		}
		#endregion

		#region Setter
		public void SetWeaponData(List<BuyItemListData> data) {
			WeaponData = data;
		}
		public void SetBuyTime(int time) {
			buyTime = time;
		}
		#endregion
		#region Getter
		public int GetBounty(PlayerEntity entity) {
			// Money is looked up by the entity's CharacterID in the battle's player info list.
			return BattleGameManager.Instance.PlayerInfoList.getMoney(entity.CharacterID);
		}
		#endregion
	}
}
