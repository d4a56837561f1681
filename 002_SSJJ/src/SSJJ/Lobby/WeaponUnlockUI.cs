/*
 * Shows weapon-unlock templates as a horizontal strip of cells across two tabs (level-locked and
 * rank-locked), shows the selected entry's pack contents and weapon stats, and asks the server to
 * unlock an entry when its chain image is pressed. Awake looks up every UI part and wires the
 * buttons. Start groups the templates into two index lists and picks the starting tab and entry,
 * optionally from initpara. Tab clicks and the unlock callback end in refreshAll, which rebuilds
 * the strip, redraws the details and resets cell visibility. Entry states come from
 * LobbyManager.Instance.weaponUnlocks. A separate equip panel sends an "equip" call that puts a
 * weapon into one of up to four bags.
 */
using LitJson;
using Loader;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SSJJ.Manager;
using SSJJ.Model;
using SSJJ.Sound;
using SSJJ.UI;
namespace SSJJ.Lobby
{
	public class WeaponUnlockUI:MonoBehaviour
	{
		/// <summary>
		/// Shorthand for LanguageManager.GetString, which looks up localized text by its numeric
		/// id.
		/// </summary>
		private string getStr(int id){
			return LanguageManager.GetString(id);
		}

		public LobbyScene Scene;
		/// <summary>
		/// Width in pixels of one strip cell. It sets the content width, each cell's x position and
		/// the conversion from scroll offset to the first visible cell.
		/// </summary>
		const int ITEMLENGTH=300;
		/// <summary>
		/// Counts chain-image presses on the current entry. showDetial resets it, so the count
		/// starts again for each entry shown.
		/// </summary>
		private int PressTimes=0;
		Button exitButton;
		/// <summary>
		/// Rarity icons for weapon colors 3, 4 and 5, in that order; see showWeaponIcon.
		/// </summary>
		private Sprite[] WeaponIcons=new Sprite[3];
		/// <summary>
		/// With a threshold of 1, the first counted press sends the unlock request.
		/// </summary>
		const int MaxPress = 1;

		public void Awake ()
		{
			exitButton = ObjectUtility.FindComponent<Button>("exitBtn");
			// Listeners are removed first, so a click runs onExitButtonClick only once.
			exitButton.onClick.RemoveAllListeners ();
			exitButton.onClick.AddListener (onExitButtonClick);
			items=ObjectUtility.FindComponent<RectTransform>("items");
			rewardItem=ObjectUtility.FindObject("rewardItem");
			Animat=GetComponent<Animator> ();
			tabUI=ObjectUtility.FindComponent<TabUI>("TabCanvas2");
			tabUI.setTabCount (2);
			// Tab 1 selects the level list. ItemNow is reset when it would overrun the new list,
			// because getNowTpl indexes that list directly: for example, ItemNow 7 on a tab with 5
			// entries becomes 0.
			tabUI.SetListener (1, delegate {			
				lvOrRank=1;
				if (ItemNow >= getNowTplIndex ().Count)
					ItemNow = 0;
				refreshAll();
			});
			// Tab 2 selects the rank list, with the same range reset.
			tabUI.SetListener (2, delegate {			
				lvOrRank=2;
				if (ItemNow >= getNowTplIndex ().Count)
					ItemNow = 0;
				refreshAll();
			});
			bigImage=ObjectUtility.FindComponent<Image>("weaponImage");

			chainImg=ObjectUtility.FindComponent<PressDownEffect>("chainImg");
			// Presses on the chain image go to ClickImg, which counts them toward an unlock.
			chainImg.onPress.AddListener(ClickImg);

			lockText =  chainImg.transform.Find("lockText").gameObject;

			roleLeft=ObjectUtility.FindComponent<Image>("roleLeft");
			roleRright=ObjectUtility.FindComponent<Image>("roleRright");
			var mask=transform.Find ("MainBG/WeaponDesc/infoMask");
			WeaponIcon0=ObjectUtility.FindComponent<Image>("WeaponIcon0");
			WeaponName=ObjectUtility.FindComponentInChild<Text>(mask,"WeaponName");
			powerValue=ObjectUtility.FindComponentInChild<Image> (mask, "powerValue");
			limitCycle=ObjectUtility.FindComponentInChild<Image> (mask, "limitCycle");
			accurate=ObjectUtility.FindComponentInChild<Image> (mask, "accurate");
			weightValue=ObjectUtility.FindComponentInChild<Image> (mask, "weightValue");
			stability=ObjectUtility.FindComponentInChild<Image> (mask, "stability");
			penetrate=ObjectUtility.FindComponentInChild<Image> (mask, "penetrate");

			bulletText=ObjectUtility.FindComponentInChild<Text> (mask, "bulletText");
			WeaponDescription=ObjectUtility.FindComponentInChild<Text> (mask, "descriptionTxt");

			penetrateLB=ObjectUtility.FindComponentInChild<Text> (mask, "penetrateLB");
			limitCycleLB=ObjectUtility.FindComponentInChild<Text> (mask, "limitCycleLB");
			weightLB=ObjectUtility.FindComponentInChild<Text> (mask, "weightLB");
			stabilityLB=ObjectUtility.FindComponentInChild<Text> (mask, "stabilityLB");
			accurateLB=ObjectUtility.FindComponentInChild<Text> (mask, "accurateLB");
			scopeLB=ObjectUtility.FindComponentInChild<Text> (mask, "scopeLB");
			bulletLB=ObjectUtility.FindComponentInChild<Text> (mask, "bulletLB");

			// Loads the sprites WeaponIcon1 to WeaponIcon3 into slots 0 to 2.
			for (int i = 0; i < 3; i++) {
				WeaponIcons [i] = AssetManager.GetSprite ("Scenes/scene_lobby_asset","WeaponIcon"+(i+1));
			}
			// Subscribes to the global event stream for the unlock callback and new storage items.
			// OnDestroy removes this handler.
			EventManager.Instance.Event += eventHandler;
			// initpara is cleared here. A caller that wants to preselect an entry has to set it
			// after Awake and before Start, which reads it.
			initpara = null;
			//// 装备武器
			equipPanel= ObjectUtility.FindObject("equipWeaponPanel");
			bagBtns [0] = ObjectUtility.FindComponentInChild<Button>(equipPanel.transform,"EbagIcon1");
			bagBtns [1] = ObjectUtility.FindComponentInChild<Button>(equipPanel.transform,"EbagIcon2");
			bagBtns [2] = ObjectUtility.FindComponentInChild<Button>(equipPanel.transform,"EbagIcon3");
			bagBtns [3] = ObjectUtility.FindComponentInChild<Button>(equipPanel.transform,"EbagIcon4");
			equipImg=ObjectUtility.FindComponentInChild<Image>(equipPanel.transform,"equipImage");
			equipText=ObjectUtility.FindComponentInChild<Text>(equipPanel.transform,"equipName");
			equipBtn=ObjectUtility.FindComponentInChild<Button>(equipPanel.transform,"equipBtn");
			sayItLaterBrn=ObjectUtility.FindComponentInChild<Button>(equipPanel.transform,"laterBtn");
			bagInfo=ObjectUtility.FindComponentInChild<Text>(equipPanel.transform,"bagInfo");
			selectBagImgE=ObjectUtility.FindComponentInChild<Transform>(equipPanel.transform,"selectbgImgE");

			// Each bag button plays a click sound and redraws the equip panel for its bag,
			// numbered 1 to 4.
			bagBtns [0].onClick.AddListener(delegate {
				this.Scene.playBtnSound(BtnSounds.MainClick);
				showEquipPanel(1);
			});
			bagBtns [1].onClick.AddListener(delegate {
				this.Scene.playBtnSound(BtnSounds.MainClick);
				showEquipPanel(2);
			});
			bagBtns [2].onClick.AddListener(delegate {
				this.Scene.playBtnSound(BtnSounds.MainClick);
				showEquipPanel(3);
			});
			bagBtns [3].onClick.AddListener(delegate {
				this.Scene.playBtnSound(BtnSounds.MainClick);
				showEquipPanel(4);
			});
			sayItLaterBrn.onClick.AddListener (closeEquip);
			equipBtn.onClick.AddListener(onEquip);

			// 隐藏背包按钮
			var count=LobbyManager.Instance.userInfo.bagBeanVec.Count;
			// Hides the buttons beyond the user's bag count. For example, 2 bags hides buttons at
			// indices 2 and 3.
			for (int i = count; i < 4; i++)
				bagBtns [i].gameObject.SetActive (false);
			equipPanel.SetActive (false);
		}
		private Dictionary<int,ShopPackInfo> shopPackMap;

		private TabUI tabUI;
		private Image bigImage;
		// 这个链接的image上
		private PressDownEffect chainImg;
		private Image WeaponIcon0;
		private Text WeaponName;
		private Image powerValue;
		private Image penetrate;
		private Image limitCycle;
		private Image accurate;
		private Image weightValue;
		private Image stability;
		private Text bulletText;
		private Text WeaponDescription;
		private Text penetrateLB;
		private Text limitCycleLB;
		private Text weightLB;
		private Text stabilityLB;
		private Text bulletLB;
		private Text accurateLB;
		private Text scopeLB;
		// 解锁成功面板//
		private Transform OKpanel;
		private Text OKtext;
		private Image OKimg;
		private Button closeOK;

		/// <summary>
		/// When set, [0] is the tab (1 for level, 2 for rank) and [1] is the id of the template to
		/// select.
		/// </summary>
		public int[] initpara;
		// 左右的武器加载图
		private Image roleRright;
		private Image roleLeft;
		//===========// 装备武器面板
		private GameObject equipPanel;
		private Image equipImg;
		private Text equipText;
		private Text bagInfo;
		private Button[] bagBtns=new Button[4];
		private Button equipBtn;
		private Button sayItLaterBrn;
		/// <summary>
		/// Shop weapon tid shown in the equip panel, taken from the stored item passed to
		/// EquipWeapon.
		/// </summary>
		private int buyItemID=0;
		/// <summary>
		/// Storage id of that item. onEquip sends it as a string.
		/// </summary>
		private int buyItemIDstorageID=0;
		/// <summary>
		/// Storage id from the latest onAddStorage event, or 0 if none has arrived. openOK passes
		/// it to the new-item panel.
		/// </summary>
		private long sid=0;
		private Transform selectBagImgE;

		public void Start ()
		{
			// 设置顶栏
			Scene.setTopTitle (getStr(494),"");
			Scene.topUIGradient.enabled = true;
			// Has to run before any getNowTplIndex call, because it builds the two index lists.
			grouping();
			if (initpara != null) {
				lvOrRank = initpara [0];
				// Finds the position of the requested template id in the chosen tab's list. If no
				// entry matches, ItemNow keeps its earlier value.
				for (int i = 0; i < getNowTplIndex ().Count; i++) {
					if (initpara [1] == weaponUnlockInfo [getNowTplIndex () [i]].id) {
						ItemNow = i;
						break;
					}
				}
				// Only this path scrolls the strip toward the entry. The default path leaves the
				// strip where it is.
				moveTo (ItemNow);
			} else {
				lvOrRank = 1;
				ItemNow = 0;
			}
			// initTab takes a zero-based tab index, so lvOrRank 1 maps to 0.
			tabUI.initTab (lvOrRank -1);
			// 收起
			// 如果当前位置没有动画,那么就是收起的状态.
			var now =getNowTpl();
			// A clickable locked entry (state 3) fires the CloseState animator trigger. Every
			// other state fires OpenState.
			var state = getRState(now.id);
			if (state == 3)
				closeState ();
			else
				openState ();
			// The cell list is created before refreshAll, because clearWeaponItems and
			// makeListBatchesLess iterate over it.
			itemCanvasList = new List<GameObject> ();
			refreshAll ();
		}
		/// <summary>
		/// Only an entry in state 3 goes on to the press count. For any other state the method
		/// returns after the sound.
		/// </summary>
		void ClickImg() {
			this.Scene.playBtnSound(BtnSounds.Tab);
			var now =getNowTpl();
			var state = getRState(now.id);
			ShopPackInfo packInfo=null;
			if (state == 3) {
				packInfo = TplManager.Instance.getShopPackByID (now.tId);
				if (packInfo.type [0] == 3) {
					var info = TplManager.Instance.getShopStuffItem () [packInfo.tid [0]];
					if (info.script == "AddBag") {
					}
				}
			} else
				return;
			
			PressTimes=PressTimes+1;
			Debug.Log (PressTimes);
			// Once the count reaches MaxPress, the unlock request is sent. The count is only reset
			// when showDetial next runs.
			if (PressTimes >= MaxPress) {
				clickUnlock ();
			}
		}
		void resetPress(){
			PressTimes=0;
		}
		/// 页面的刷新
		void refreshAll ()
		{
			showItems ();
			showDetial ();
			makeListBatchesLess (false);
		}
		// 排序,分组
		private void grouping ()
		{
			// Stores indices into weaponUnlockInfo rather than templates. kind 1 goes to lvLock
			// and any other kind to rankLock: kinds [1,2,1] give lvLock [0,2] and rankLock [1].
			weaponUnlockInfo = TplManager.Instance.getWeaponUnlock ();
			lvLock = new List<int> ();
			rankLock = new List<int> ();
			for (int i = 0; i < weaponUnlockInfo.Count; i++) {
				if (weaponUnlockInfo [i].kind == 1)
					lvLock.Add (i);
				else
					rankLock.Add (i);
			}
		}
		// 图标排列
		private RectTransform items;
		private GameObject rewardItem;
		private List<GameObject> itemCanvasList;
		private void showItems ()
		{
			// Clones the template cell rewardItem once per entry. The template is activated so the
			// clones start active, and it is hidden again at the end. For example, 5 entries give
			// content 1500 by 110, with cells at x 0, 300, …, 1200.
			var nowList = getNowTplIndex ();
			clearWeaponItems ();
			rewardItem.SetActive (true);
			items.sizeDelta = new Vector2 (nowList.Count * ITEMLENGTH, 110);
			for (int i = 0; i < nowList.Count; i++) {
				var obj = GameObject.Instantiate (rewardItem);
				var tr = obj.GetComponent<RectTransform> ();
				itemCanvasList.Add (obj);
				tr.SetParent (items);
				tr.anchoredPosition3D = new Vector3 (ITEMLENGTH * i, 0, 0);
				tr.localScale = Vector3.one;
				var tpl = weaponUnlockInfo [nowList [i]];
				ShopPackInfo packInfo = null;
				if (tpl.type == 4)
					packInfo = TplManager.Instance.getShopPackByID (tpl.tId);
				// A one-item pack gets a single centered image. Otherwise the first two items get
				// the left and right images.
				if (packInfo.type.Length == 1) {
					var baseInfo = TplManager.Instance.getBaseInfoByTypeAndTid (packInfo.type [0], packInfo.tid[0]);
					// A weapon (type 1) takes its name and color from the shop weapon table. Any
					// other item shows the pack name.
					if (packInfo.type[0] == 1) {
						var weapon = TplManager.Instance.getShopWeapon () [packInfo.tid [0]];
						tr.Find ("name").GetComponent<Text> ().text = weapon.name;
						tr.Find ("name").gameObject.SetColorName (weapon.color);
					} else {
						string itemName=baseInfo.name;
						if (packInfo.type [0] == 3 && packInfo.tid [0]==120) {
							itemName=itemName+"*"+packInfo.num[0];
						}
						tr.Find ("name").GetComponent<Text> ().text = packInfo.packName;
					}
					// The time label uses the pack's first duration.
					tr.Find ("time").GetComponent<Text> ().text =getItemTime(tpl,0);
					// 设置图片
					var itemImage = tr.Find ("itemImg/mid").GetComponent<Image>();
					tr.Find ("itemImg/left").gameObject.SetActive(false);
					tr.Find ("itemImg/right").gameObject.SetActive(false);
					itemImage.sprite=SpriteProvider.getSprite (packInfo.type [0], packInfo.tid [0]);
					itemImage.SetNativeSize ();	
					// Scales the native-size sprite to fit a 250 by 100 box.
					SpriteProvider.setImageSize(itemImage,new Vector2 (250, 100),true);

				} else {
					var item1 = TplManager.Instance.getBaseInfoByTypeAndTid (packInfo.type [0], packInfo.tid [0]);
					var item2 = TplManager.Instance.getBaseInfoByTypeAndTid (packInfo.type [1], packInfo.tid [1]);
					var itemName1 =item1.name;
					var itemName2 =item2.name;
					var itemName1Time=getItemTime(tpl,0);
					var itemName2Time=getItemTime(tpl,1);
					// The name reads "name1(time1),name2(time2)", with each time from getItemTime.
					tr.Find ("name").GetComponent<Text> ().text = itemName1+"("+itemName1Time+"),"+itemName2+"("+itemName2Time+")";

					tr.Find ("time").gameObject.SetActive (false);

					tr.Find ("itemImg/mid").gameObject.SetActive(false);
					// 设置图片
					var itemImage1 = tr.Find ("itemImg/left").GetComponent<Image>();
					var itemImage2 = tr.Find ("itemImg/right").GetComponent<Image>();
					itemImage1.sprite=SpriteProvider.getSprite (packInfo.type [0], packInfo.tid [0]);
					itemImage2.sprite=SpriteProvider.getSprite (packInfo.type [1], packInfo.tid [1]);
					itemImage1.SetNativeSize ();
					itemImage2.SetNativeSize ();
					// The two images are drawn at half scale and clipped by the itemImg mask,
					// whose own graphic stays hidden.
					itemImage1.transform.localScale=Vector3.one*0.5f;
					itemImage2.transform.localScale=Vector3.one*0.5f;
					SpriteProvider.setImagePivotFromSprite (itemImage1);
					SpriteProvider.setImagePivotFromSprite (itemImage2);
					var maskTr =tr.Find ("itemImg");
					maskTr.GetComponent<Image>().enabled=true;
					maskTr.GetComponent<Mask>().enabled=true;
					maskTr.GetComponent<Mask>().showMaskGraphic=false;
				}
				obj.name = "weaponItem" + i;
				// ▅▅▅▅▅▅▅▅▅▅▅ 初始化状态icon
				var state = getRState (tpl.id);
				var index = i;
				// A click selects the cell, plays the open animation for state 3 and calls
				// showDetial 0.2 seconds later through Invoke by method name.
				obj.GetComponent<Button> ().onClick.AddListener (delegate() {
					this.Scene.playBtnSound(BtnSounds.Tab);
					ItemNow = index;
					if (state == 3)
						openLock ();
					Invoke ("showDetial", 0.2f);
				});
				// Icons by state: state1 marks 3, state2 marks 1, state3 marks 4, and the lock
				// shows for anything other than 1.
				ObjectUtility.FindObjectInChild (tr, "state1").SetActive (state == 3);
				ObjectUtility.FindObjectInChild (tr, "state2").SetActive (state == 1);
				ObjectUtility.FindObjectInChild (tr, "lock").SetActive (state != 1);
				ObjectUtility.FindObjectInChild (tr, "state3").SetActive (state == 4);

				// 4是说明不满足条件
				if (state == 4) {
					var text=	ObjectUtility.FindObjectInChild (tr, "state3").transform.Find("Text").GetComponent<Text>();
					// 根据解锁的条件显示相应的数字和单位
					if (lvOrRank == 2) {
						int[] texts = new int[]{1552,444,489,1553,646,522};//武器阶级id
						if(tpl.group==6)
							text.text = getStr(texts [tpl.group-1])+getStr(500);			
						else
							text.text =getStr(texts [tpl.group-1])+ tpl.lv + getStr(1551) + getStr(500);
					} else {
						text.text = tpl.lv + getStr(1875)+getStr(500);
					}
				}
			}
			// Hides the template so only the clones stay visible.
			rewardItem.SetActive (false);
		}
		// 播放开锁特效
		void setAni ()
		{
			// Plays the unlock animation only when the current entry is in state 3.
			var now = getNowTpl ();
			var state = getRState (now.id);
			if (state == 3)
				openLock ();
		}

		/// <summary>
		/// For a type 4 template, returns the base info of the pack's first item. For any other
		/// type it returns null.
		/// </summary>
		private TplShopBase getItemInfo (TplWeaponUnlock twu)
		{
			ShopPackInfo packInfo=null;
			// 是否为解锁礼包
			if (twu.type == 4) {
				packInfo = TplManager.Instance.getShopPackByID (twu.tId);
				return TplManager.Instance.getBaseInfoByTypeAndTid (packInfo.type [0], packInfo.tid [0]);
			}
			else {
				return null;
			}
		}
		// 获取状态
		private int getRState (int id)
		{
			//1可解锁,3未解锁 可点 ,4隐藏
			if (LobbyManager.Instance.weaponUnlocks.ContainsKey (id))
				return LobbyManager.Instance.weaponUnlocks [id];
			else
				return 4;
		}
		/// <summary>
		/// Durations are in hours. 0 gives the permanent label, under 24 gives hours, and larger
		/// values give whole days by integer division: 72 gives 3 and 36 gives 1.
		/// </summary>
		private string getItemTime (TplWeaponUnlock twu,int index=0)
		{
			ShopPackInfo packInfo=null;
			//修改下这个的时候要记得将服务端在处理下,不处理的话,解锁时间会导致第二次发放的不正确
			if (twu.type == 4) 
				packInfo = TplManager.Instance.getShopPackByID (twu.tId);
			if (packInfo.time [index] == 0)
				return LanguageManager.GetString (453);///时间为0返回为永久
			else if (packInfo.time [0] < 24)
				return packInfo.time [index] + Loader.LanguageManager.GetString (547);//小时
			else
				return packInfo.time [index] / 24 + Loader.LanguageManager.GetString (437);  

		}
		// 清除底下所有武器
		private void clearWeaponItems ()
		{
			// Destroy takes effect at the end of the frame, but the list is cleared now, so the
			// new cells fill from index 0.
			foreach (GameObject obj in itemCanvasList) {
				Destroy (obj);
			}
			itemCanvasList.Clear ();
		}
		// 根据kind获取当下应该进行操作的数据
		// 锁定阶级为2 , 锁定等级为1
		private List<int> getNowTplIndex ()
		{
			if (lvOrRank == 1)
				return lvLock;
			else
				return rankLock;
		}
		/// <summary>
		/// Returns to the UI state popped from the scene's stack.
		/// </summary>
		void onExitButtonClick() {
			this.Scene.playBtnSound(BtnSounds.Back);
			Scene.GotoUISync(Scene.popState());
		}
		// 购买
		void clickUnlock(){
			CommonManager.Instance.openLoading (1);
			ArrayList args = new ArrayList ();
			args.Add (getNowTpl().id);
			LobbyManager.Instance.callRemote ("weaponUnLockClick", args);
		}
		private List<TplWeaponUnlock> weaponUnlockInfo;
		List<int> lvLock;
		List<int> rankLock;
		/// <summary>
		/// Position within the current tab's index list, not within weaponUnlockInfo. getNowTpl
		/// maps one to the other.
		/// </summary>
		int ItemNow;// 当前在排序在前的武器index号,基于tpl,每次显示load时加载,
		// 这两个参数用来获取模型信息
		private int lvOrRank;// 选择的等级页 值为1是代表type为1,detailkind为1 值为2是代表type为1,detailkind为2
		// 显示详细信息
		void showDetial(){
			// A one-item pack shows the large image. A two-item pack shows the left and right
			// images. The stats panel is always drawn from the first item.
			var twu=getNowTpl();
			ShopPackInfo packInfo=null;
			if (twu.type == 4) 
				packInfo = TplManager.Instance.getShopPackByID (twu.tId);
			if (packInfo.type.Length ==1) {
				bigImage.gameObject.SetActive (true);
				roleLeft.gameObject.SetActive (false);
				roleRright.gameObject.SetActive (false);
				bigImage.sprite = SpriteProvider.getSprite (packInfo.type [0], packInfo.tid [0]);
				bigImage.SetNativeSize ();	
				if (packInfo.type [0] == 3 && packInfo.tid[0]==120) {
					bigImage.rectTransform.sizeDelta=new Vector2(272.8f,276.4f);
				}
				drawWeapon (packInfo.type [0], packInfo.tid [0],packInfo.time[0]);
			} else {
				bigImage.gameObject.SetActive (false);
				roleLeft.gameObject.SetActive (true);
				roleRright.gameObject.SetActive (true);
				roleLeft.sprite = SpriteProvider.getSprite (packInfo.type [0], packInfo.tid [0]);
				roleLeft.SetNativeSize ();
				roleRright.sprite = SpriteProvider.getSprite (packInfo.type [1], packInfo.tid [1]);
				roleRright.SetNativeSize ();
				roleLeft.transform.localScale = Vector3.one;
				roleRright.transform.localScale = Vector3.one;
				SpriteProvider.setImagePivotFromSprite (roleLeft);
				SpriteProvider.setImagePivotFromSprite (roleRright);
				drawWeapon (packInfo.type [0], packInfo.tid [0],packInfo.time[0]);
			}
			var state = getRState (twu.id);
			Debug.Log (state);
			// The lock overlay and lock text hide when the state is 1. The text's second child and
			// its background show only for state 3.
			chainImg.transform.GetChild (0).gameObject.SetActive (state != 1);
			lockText.SetActive (state != 1);
			lockText.transform.GetChild(1).gameObject.SetActive (state == 3);
			lockText.GetComponent<Image> ().enabled = state == 3;
			resetPress ();
		}
		/// <summary>
		/// An item that is not a weapon empties every bar and the description and hides the rarity
		/// icon. A weapon picks its stat labels by weapon.type: 3 shows penetration, cycle, weight
		/// and scope; 4 shows penetration and scope; any other type shows all but scope.
		/// </summary>
		void drawWeapon (int type, int tid,int time)
		{

			var weapon = TplManager.Instance.getBaseInfoByTypeAndTid (type, tid)as TplShopWeaponItem;//武器
			if (type != 1) {
				var tpl = getNowTpl ();
				ShopPackInfo packInfo=null;
				if (tpl.type == 4)
					packInfo = TplManager.Instance.getShopPackByID (tpl.tId);
				WeaponName.text = packInfo.packName;
				powerValue.fillAmount = 0;
				limitCycle.fillAmount = 0;
				accurate.fillAmount = 0;
				weightValue.fillAmount = 0;
				stability.fillAmount = 0;
				penetrate.fillAmount = 0;
				bulletText.text = "0/" + 0;
				WeaponDescription.text = "";
				Image weaponImage3 = ObjectUtility.FindComponent<Image> ("WeaponIcon0");
				weaponImage3.enabled = false;
			} else {
				var type2 = weapon.type;
				if (type2 == 3) {
					// 3 狙击枪--1枪械属性 ► 穿透力,利攻率,重量
					penetrateLB.gameObject.SetActive (true);
					limitCycleLB.gameObject.SetActive (true);
					weightLB.gameObject.SetActive (true);
					stabilityLB.gameObject.SetActive (false);
					bulletLB.gameObject.SetActive (false);
					accurateLB.gameObject.SetActive (false);
					scopeLB.gameObject.SetActive (true);
				} else if (type2 == 4) {
					penetrateLB.gameObject.SetActive (true);
					limitCycleLB.gameObject.SetActive (false);
					weightLB.gameObject.SetActive (false);
					stabilityLB.gameObject.SetActive (false);
					bulletLB.gameObject.SetActive (false);
					accurateLB.gameObject.SetActive (false);
					scopeLB.gameObject.SetActive (true);
				} else {
					penetrateLB.gameObject.SetActive (true);
					limitCycleLB.gameObject.SetActive (true);
					weightLB.gameObject.SetActive (true);
					stabilityLB.gameObject.SetActive (true);
					bulletLB.gameObject.SetActive (true);
					accurateLB.gameObject.SetActive (true);
					scopeLB.gameObject.SetActive (false);
				}
				var days=time/24;
				var hours=time%24;
				if (weapon != null) {
					WeaponName.gameObject.SetColorName (weapon.color);
					WeaponName.text = weapon.name;
					// Stats are 0–100 values scaled to fill amounts: power 75 gives 0.75.
					powerValue.fillAmount = weapon.power / 100f;
					limitCycle.fillAmount = weapon.limitCycle / 100f;
					weightValue.fillAmount = weapon.weight / 100f;
					stability.fillAmount = weapon.stability / 100f;
					penetrate.fillAmount = weapon.penetrate / 100f;
					bulletText.text = weapon.bullet + "/" + weapon.bulletMax;
					// Types below 3 fill the accuracy bar from accurate, and the others fill it
					// from scope.
					if (type2 < 3)
						accurate.fillAmount = weapon.accurate / 100f;
					else
						accurate.fillAmount = weapon.scope / 100f;						
				} else {
					WeaponName.gameObject.SetColorName (3);
				}

				// 描述字符串
				WeaponDescription.text = weapon.description;
				// Only colors 3 to 5 have an icon. Any other color hides it.
				if (showWeaponIcon (weapon.color) == null) {
					WeaponIcon0.enabled = false;
				} else {
					WeaponIcon0.enabled = true;
					WeaponIcon0.sprite = showWeaponIcon (weapon.color);
				}
			}			
		}
		/// <summary>
		/// Two-step lookup. For example, lvOrRank 2, rankLock [1,4] and ItemNow 1 give
		/// weaponUnlockInfo[4].
		/// </summary>
		private TplWeaponUnlock getNowTpl ()
		{
			return weaponUnlockInfo [getNowTplIndex () [ItemNow]];
		}

		public void OnDestroy ()
		{
			// Removes the handler so the global EventManager no longer calls into this destroyed
			// component.
			EventManager.Instance.Event -= eventHandler;			
		}
		//  ▃▃▃▃▃▃▃▃▃▃▃  弹出解锁成功框
		void closeOKpanel ()
		{
			// Closes the popup and hides the success panel, then refreshes the strip and details.
			Scene.closePopUpUI (true);
			OKpanel.gameObject.SetActive (false);
			refreshAll ();
		}
		/// <summary>
		/// Finds the template by id. A one-item pack opens the new-item panel with its first item's
		/// type, tid, time, count and the latest storage id. Larger packs open the pack panel by
		/// pack id.
		/// </summary>
		void openOK (int id)
		{
			string info = "";
			for (int i = 0; i < weaponUnlockInfo.Count; i++) {
				if (id == weaponUnlockInfo [i].id) {
					var tpl = weaponUnlockInfo [i];
					var item = getItemInfo (tpl);
					ShopPackInfo packInfo=null;
					if (tpl.type == 4)
						packInfo = TplManager.Instance.getShopPackByID (tpl.tId);
					if (packInfo.type.Length == 1) {
						LobbyManager.Instance.Scene.showGetNewThingPanel (packInfo.type[0], packInfo.tid[0],packInfo.time[0],packInfo.num[0],sid);
					} else {
						LobbyManager.Instance.Scene.showGetNewPackPanel (packInfo.id);
					}
				}
			}
		}
		//// 装备武器
		void EquipWeapon(StorageBean stroge)
		{
			if (stroge.type != 1)//不是武器
				return;
			buyItemID=stroge.tid;
			buyItemIDstorageID=(int)stroge.id;
			CommonManager.Instance.popWindow(equipPanel.transform);
			CommonManager.Instance.setMaskAction(delegate() {
				equipPanel.SetActive(false);
			});
			showEquipPanel(1);
		}
		/// ▅▅▅▅▅▅▅▅	接受事件  ▅▅▅▅▅▅▅▅▅▅▅▅
		void eventHandler (string name, object args)
		{
			if (name == "callBackWeaponUnLock") {
				var wub = args as WeaponUnlockBean;
				refreshAll ();
				openOK (wub.id);
			}
			else if(name=="onAddStorage"){
				var stroge=args as StorageBean;
				sid=stroge.id;
			}
		}
	
		private bool needMove = false;
		private float desPosX = 0;
		void moveTo (int i)
		{		
			needMove = true;
			// Target offset is -300*i + 490, clamped to the range from -300*count + 1280 up to 0.
			// For i 5 and count 10 it is -1010. For count 3 the lower bound is 380, which beats
			// the 0 cap, so the result is 380.
			desPosX = i * -300 + 640-150;
			if (desPosX > 0)
				desPosX = 0;
			if (desPosX < -300*getNowTplIndex().Count+1280)
				desPosX  =-300*getNowTplIndex().Count+1280;
		}
		/// <summary>
		/// Each frame moves the strip by the fraction deltaTime*10 of the remaining distance.
		/// Within 1 unit of the target it stops, and ScrollRect inertia is cancelled.
		/// </summary>
		public void listUpdate ()
		{
			if (needMove == true) {
				if (Mathf.Abs (items.anchoredPosition.x - desPosX) < 1) {
					needMove = false;
					items.parent.GetComponent<ScrollRect> ().StopMovement();
				} else {
					float current = Mathf.Lerp (items.anchoredPosition.x, desPosX, Time.deltaTime * 10);
					items.anchoredPosition = new Vector2 (current, 0);
				}
			}
		}

		public void Update(){
			listUpdate ();
			// Scrolls first, so the visibility pass sees this frame's position.
			makeListBatchesLess(true);
		}

		int nowID=0;
		int lastID=-1;

		/// <summary>
		/// The first visible cell is |x| divided by 300 and truncated. Cells from that index
		/// through index+5 get alpha 1 and all others 0: x of -950 shows cells 3 to 8. A forced
		/// call skips the pass when the index is unchanged.
		/// </summary>
		void makeListBatchesLess(bool force)
		{
			nowID=(int)Mathf.Abs(items.anchoredPosition.x)/ITEMLENGTH;
			if (lastID == nowID && force == true)
				return ;
			lastID=nowID;
			for (int i = 0; i < itemCanvasList.Count; i++) {
				if (i >= lastID && i <= lastID + 5)
					itemCanvasList [i].GetComponent<CanvasGroup> ().alpha = 1;
				else
					itemCanvasList [i].GetComponent<CanvasGroup> ().alpha = 0;
			}	
		}

		////=========================// 装备武器		
		int bageIndex=1;
		int WpTypeIndex=1;
		/// <summary>
		/// The name and image come from the shop weapon with tid buyItemID. The four bag slots are
		/// listed by name.
		/// </summary>
		public void showEquipPanel(int bagId)
		{
			bageIndex=bagId;
			drawBagEquip(bageIndex,WpTypeIndex);
			equipPanel.SetActive(true);

			var res = TplManager.Instance.getShopWeapon()[buyItemID];// Shop表;
			var sprite=SpriteProvider.getSprite(1,buyItemID);
			if(sprite!=null){
				equipImg.sprite =sprite;
				equipImg.SetNativeSize();
				SpriteProvider.setImageSize(equipImg,new Vector2(305,87),true);
			}

			equipText.text=res.name;
			var bag=LobbyManager.Instance.userInfo.bagBeanVec[bagId-1] as BagBean;
			var w1=getTempName(bag.masterWeapon);
			var w2=getTempName(bag.secondaryWeapon);
			var w3=getTempName(bag.closedWeapon);
			var w4=getTempName(bag.boom1);
			bagInfo.text=getStr(348)+"：<color=green>"+w1+"</color>/<color=green>"+w2+"</color>/<color=green>"+w3+"</color>/<color=green>"+w4+"</color>";
		}
		// 绘制背包中的武器图标
		private void drawBagEquip(int bagID,int type)
		{
			// 显示出所有背包
			for (int i = 0; i < LobbyManager.Instance.userInfo.bagBeanVec.Count; i++)
				bagBtns [i].gameObject.SetActive (true);
			
			// 选择当前的背包
			for (int i = 1; i <= 4; i++) {
				var resourse = i == bagID ? "BagBean" : "BagBean2";
				bagBtns[i-1].GetComponent<Image>().sprite=AssetManager.GetSprite("Scenes/scene_lobby_shop",resourse);
				bagBtns[i-1].GetComponent<Image>().SetNativeSize();

			}			// 选择当前的武器
			int flag = 0;
			BagBean bag=null;
			if (bagID > 0) {
				bag = LobbyManager.Instance.userInfo.bagBeanVec [bagID - 1] as BagBean;
				switch (type) {
				case 1:
					if (bag.masterWeapon != 0)
						flag = 1;
					break;
				case 2:
					if (bag.secondaryWeapon != 0)
						flag = 1;
					break;
				case 3:
					if (bag.closedWeapon != 0)
						flag = 1;
					break;
				case 4:
					if (bag.boom1 != 0)
						flag = 1;
					break;
				}
			} else
				flag = 0;
			if (flag == 0)
				selectBagImgE.gameObject.SetActive (false);
			else {
				selectBagImgE.gameObject.SetActive (true);
				selectBagImgE.SetParent (bagBtns [bagID - 1].transform);
				selectBagImgE.localPosition = new Vector3 (0, 0, 0);
			}
		}
		// 装备按钮.index-1代表背包的位置
		void onEquip()
		{
			this.Scene.playBtnSound(BtnSounds.Equip);
			var par1=new ArrayList();
			par1.Add(bageIndex-1);
			// 将装备的id作为参数传入使用物品.
			par1.Add(buyItemIDstorageID.ToString());
			LobbyManager.Instance.callRemote("equip",par1);
			closeEquip();
		}

		void closeEquip()
		{
			CommonManager.Instance.closePopWindow();
			equipPanel.SetActive(false);
		}

		// 获取背包中的已拥有的东西
		private string getTempName(long id)
		{
			if (id == 0)
				return getStr(2113);
			var item=LobbyManager.Instance.userInfo.storageMap[id.ToString()] as StorageBean;
			var bId = item.tid;
			return TplManager.Instance.getShopWeapon()[bId].name;
		}
		//	=========解锁动画//
		void openLock()
		{
			Animat.SetTrigger ("OpenLock");
			Invoke ("playBack", 1.2f);
		}
		void playBack(){
			this.Scene.playBtnSound(BtnSounds.Back);

		}
		void openState()
		{
			Debug.Log ("OpenState");
			Animat.SetTrigger ("OpenState");
		}
		void closeState()
		{
			Debug.Log ("CloseState");
			Animat.SetTrigger ("CloseState");
		}
		private GameObject lockText;
		private Animator Animat;
		/// <summary>
		/// Maps weapon colors 3, 4 and 5 to icons 0, 1 and 2. Other colors get null.
		/// </summary>
		private Sprite showWeaponIcon(int color){
			switch (color) {
			case 3:
				return WeaponIcons[0];
			case 4:
				return WeaponIcons[1];
			case 5:
				return WeaponIcons[2];
			default:
				return null;
			}
		}
	}

}
