/*
 * Drives the lobby warehouse screen, where five top tabs switch between a weapon grid with bag
 * slots, an avatar and decoration list, a fixed grid of consumable slots, a general item list, and
 * a list of expired purchases that can be renewed or deleted. Awake looks up the UI hierarchy and
 * wires the buttons. Start draws the tab stored on the shared warehouse proxy, and refreshall and
 * showMainView choose which panel draws from TypeIndex and SubTypeIndex. Player actions go out
 * through LobbyManager.callRemote, and named events arrive in eventHandler, which mostly sets
 * flags that Update handles on the next frame. Tab, sub-tab and bag indices, the expired-item
 * selection and the chosen renewal periods all live on the warehouse proxy.
 */
namespace SSJJ.Lobby
{
	using UnityEngine;
	using System.Collections.Generic;
	using System.Collections;
	using Loader;
	using SSJJ.AR;
	using SSJJ.Manager;
	using SSJJ.Model;
	using SSJJ.UI;
	using UnityEngine.UI;
	using System;

	public class WarehouseUI : MonoBehaviour
	{

		/// <summary>
		/// Every label on this screen is looked up by a numeric language id through this wrapper.
		/// </summary>
		private string getStr(int id)
		{
			return LanguageManager.GetString(id);
		}

		/// <summary>
		/// These indices are stored on the shared warehouseProxy rather than in this component, so
		/// they outlive it. TypeIndex runs 1 to 5 for the top tabs. SubTypeIndex is a filter inside
		/// the weapon or avatar tab, with -1 and 0 to 8 used by the weapon grid. BagIndex is
		/// 1-based and must name an existing entry of bagBeanVec.
		/// </summary>
		public int TypeIndex
		{
			get { return warehouseProxy.TypeIndex; }
			set { warehouseProxy.TypeIndex = value; }
		}

		public int SubTypeIndex
		{
			get { return warehouseProxy.SubTypeIndex; }
			set { warehouseProxy.SubTypeIndex = value; }
		}

		public int BagIndex
		{
			get { return warehouseProxy.BagIndex; }
			set { warehouseProxy.BagIndex = value; }
		}

		public float speed = 300f;

		/// <summary>
		/// Language ids for the weapon tab's right-hand scroll labels. A label's position is the
		/// SubTypeIndex it selects: 0 shows every weapon, 1 to 6 filter by sub type, and 7 and 8
		/// filter by weapon type (see ShowWeaponlist).
		/// </summary>
		int[] rightSubWeaponString = { 703, 98, 34, 101, 102, 103, 1543, 106, 107 };
		/// <summary>
		/// Labels for the avatar tab's scroll. Positions 0 to 4 match the SubTypeIndex cases in
		/// ShowAvatarlist.
		/// </summary>
		int[] rightSubAvatarString = { 703, 341, 355, 88, 351 };

		/// <summary>
		/// Keyed by storage id. Awake replaces this empty dictionary with userInfo.weapons itself,
		/// so storage changes made on the user info are seen here without copying.
		/// </summary>
		private Dictionary<long, StorageBean> UserWeaponDatas = new Dictionary<long, StorageBean>();
		/// <summary>
		/// Storage ids of the unexpired weapons, in descending compareWeapon order. Rebuilt in
		/// Awake and on the onAddStorage and onDeleteStorage events.
		/// </summary>
		private List<long> UserWeaponDatasSort = new List<long>();
		/// <summary>
		/// Weight per template subType used by compareWeapon, multiplied by 100. A subType of 8 to
		/// 11 adds nothing, and subType must stay below 12 to index this array.
		/// </summary>
		private int[] subkeys = new int[] { 5, 9, 8, 3, 7, 2, 6, 4, 0, 0, 0, 0 };

        /// <summary>
        /// Weapon grid geometry in UI units: BaseY is the top margin, offsetX the step between the
        /// two columns, and offsetY the step between rows.
        /// </summary>
        private float BaseY = 6f;
		float offsetX = 319f;
		float offsetY = 206f;

		/// <summary>
		/// Row index the weapon grid was last drawn for. -100 can never equal a real row, so the
		/// first ShowWeaponlist call always draws.
		/// </summary>
		private int weaponListShowLastRowIndex = -100;

		/// <summary>
		/// Boxes that icons are fitted into by SpriteProvider.setImageSize: imgSize for weapon and
		/// decoration icons, avataysize for the avatar group badge, and itemsize for item list
		/// icons.
		/// </summary>
		Vector2 imgSize = new Vector2(270f, 90f);
		Vector2 avataysize = new Vector2(41f, 35f);
		Vector2 itemsize = new Vector2(200f, 100f);

		#region 公用方法

		public LobbyScene Scene;

		public WarehouseProxy warehouseProxy;

		Button exitButton;



		Button[] bagBtn;
		GameObject equipPanel;
		GameObject equipsView;
		GameObject WeaponPanel;
		GameObject AvatarPanel;
		GameObject ItemPanel;
		GameObject ItemListPanel;
		GameObject ExpiredPanel;
		GameObject ExpiredDetail;

		Transform RightBtns;
		SSJJ.UI.SnapScrollText RightScroll;
        Button openRightBtn;
		Button closeRightBtn;

        Transform weaponList;
		Transform avatarList;
		Transform itemlist;
		Transform expiredlist;
        Transform AREnterBtn;

        Transform cartridges;
		Sprite ItemBGBlack;
		Sprite ItemBGWhite;
		Transform otherItemPanel;

		Transform[] topbtns;
		RectTransform topbtnEffect;

		Sprite topbtnSelectSprite;
		Sprite topbtnNormalSprite;
		Color topbtnSelectColor;
		Color topbtnNormalColor;

		Sprite itemBGsprite1;
		Sprite itemBGsprite2;
		Sprite itemBGsprite3;
		Sprite itemBGsprite5;

		/// <summary>
		/// weaponBGsprites is indexed by weapon color minus 1, and AvatarTypeIcon by avatar groupID
		/// minus 1. Awake fills both from the template rows of the prefab.
		/// </summary>
		Sprite[] weaponBGsprites;
		Sprite[] AvatarTypeIcon;

		Button closeBagBtn;
		Button openBagBtn;


        public void Awake()
		{
			// The weapon dictionary must be in place before it is sorted, and the sort must run
			// before any weapon grid draw.
			UserWeaponDatas = LobbyManager.Instance.userInfo.weapons;

            UserWeaponDatasSortList();
			warehouseProxy = LobbyManager.Instance.warehouseProxy;

			exitButton = ObjectUtility.FindComponent<Button>("exitBtn");
			// Clearing first leaves exactly one exit handler even if the button already carried
			// listeners.
			exitButton.onClick.RemoveAllListeners();
			exitButton.onClick.AddListener(onExitButtonClick);
			// Every panel below is found by name or child index under this object's first child. A
			// renamed or reordered prefab node makes the lookup return null and the following
			// member access throws.
			Transform t = this.transform.GetChild(0);

			equipPanel = t.Find("equipPanel").gameObject;
			equipsView = equipPanel.transform.Find("equipsPanel").gameObject;

            RightBtns = t.Find("RightBtns");

			RightScroll = RightBtns.Find("SnapScroll").GetComponent<SSJJ.UI.SnapScrollText>();
			closeRightBtn = RightBtns.Find("back").GetComponent<Button>();
			openRightBtn = RightBtns.Find("open").GetComponent<Button>();

			closeRightBtn.onClick.AddListener(closeRightAni);
			openRightBtn.onClick.AddListener(openRightAni);

            // The AR state opens only when at least one camera device exists and camera permission
            // is granted. The current orientation is stored in ARTouchManager.screenType before
            // the screen is forced to portrait. Otherwise a notice is shown.
            AREnterBtn = t.transform.Find("AREnterBtn");
            Debug.LogError("============================================= Camera Permission : " + AndroidDeviceUtil.HasPermission( "android.permission.CAMERA" ) + "===================================================");
            AREnterBtn.transform.GetComponent<Button>().onClick.AddListener( () =>
            {
                if (WebCamTexture.devices.Length > 0 && AndroidDeviceUtil.HasPermission("android.permission.CAMERA"))
                {
                    ARTouchManager.screenType = Screen.orientation;
                    Screen.orientation = ScreenOrientation.Portrait;
					LobbyManager.Instance.Scene.GotoUISync(LobbyState.AR, 0f, false);
				}
				else
                {
                    CommonManager.Instance.openNotify( "无法获取相机" );
                }
            } );

            // Whether the AR entry button is visible at all is read from the online config key
            // "ar" in the "lobby" group.
            AREnterBtn.gameObject.SetActive( OnlineConfigManager.GetBool( "ar" , "lobby" ) );

            // Five tab buttons. tempid is copied inside the loop because a lambda capturing i
            // would see the shared loop variable's final value, and every tab would open the same
            // index.
            Transform toplist = t.Find("topbtns");
			topbtns = new Transform[5];
			for (int i = 0; i < 5; i++)
			{
				topbtns[i] = toplist.GetChild(i);
				int tempid = i + 1;
				topbtns[i].GetComponent<Button>().onClick.AddListener(() =>
				{
                    refreshall(tempid);
				});
				// The normal look is read from tab 0 and the selected look from tab 1, so the
				// prefab must ship with tab 1 drawn as selected and tab 0 as not.
				if (i == 0)
				{
					topbtnNormalSprite = topbtns[i].GetComponent<Image>().sprite;
					topbtnNormalColor = topbtns[i].GetChild(0).GetComponent<Text>().color;
				}
				if (i == 1)
				{
					topbtnSelectSprite = topbtns[i].GetComponent<Image>().sprite;
					topbtnSelectColor = topbtns[i].GetChild(0).GetComponent<Text>().color;
				}
			}
			topbtnEffect = toplist.Find("select") as RectTransform;


            // Five bag buttons. Those below bagBeanVec.Count open that bag as showBag(i + 1),
            // since bags are 1-based. The rest call nobag and switch to a locked look: child 0
            // shown with only its first child visible, and child 2 of the button shown. temp is
            // copied per iteration for the same closure reason as the tabs.
            Transform bbtn = equipPanel.transform.Find("Btns");
			bagBtn = new Button[5];
			for (int i = 0; i < 5; i++)
			{
				bagBtn[i] = bbtn.transform.GetChild(i).GetComponent<Button>();
				bagBtn[i].gameObject.SetActive(true);
				int temp = i;
                if (i < LobbyManager.Instance.userInfo.bagBeanVec.Count)
                {
                    bagBtn[i].onClick.AddListener(() =>
                    {
                        showBag(temp + 1);
                        Scene.playBtnSound(SSJJ.Sound.BtnSounds.Tab);
                    });
                }
                else
                {
					
                    bagBtn[i].onClick.AddListener(nobag);

					Transform btn = bagBtn[i].transform.GetChild(0);
					btn.gameObject.SetActive(true);
					btn.GetChild(0).gameObject.SetActive(true);
					btn.GetChild(1).gameObject.SetActive(false);
					btn.GetChild(2).gameObject.SetActive(false);
					bagBtn[i].transform.GetChild(2).gameObject.SetActive(true);

				}
			}

            // The four equipment slot buttons filter the weapon grid. Slot 0 sets SubTypeIndex -1,
            // which keeps template type 1, and slots 1 to 3 set 6, 7 and 8. ShowRightBtns then
            // moves the right scroll to match, with -1 shown at position 0.
            equipsView.transform.GetChild( 0 ).GetComponent<Button>().onClick.AddListener( () =>
            {
                SubTypeIndex = -1;
                ShowWeaponlist( true );
                ShowRightBtns();
            } );
            equipsView.transform.GetChild( 1 ).GetComponent<Button>().onClick.AddListener( () =>
            {
                SubTypeIndex = 6;
                ShowWeaponlist( true );
                ShowRightBtns();
            } );
            equipsView.transform.GetChild( 2 ).GetComponent<Button>().onClick.AddListener( () =>
            {
                SubTypeIndex = 7;
                ShowWeaponlist( true );
                ShowRightBtns();
            } );
            equipsView.transform.GetChild( 3 ).GetComponent<Button>().onClick.AddListener( () =>
            {
                SubTypeIndex = 8;
                ShowWeaponlist( true );
                ShowRightBtns();
            } );
            // The bag drawer starts open, so only its close button is visible.
            closeBagBtn = equipPanel.transform.Find("closeBtn").GetComponent<Button>();
			openBagBtn = equipPanel.transform.Find("openBtn").GetComponent<Button>();

			closeBagBtn.onClick.AddListener(closeBags);
			openBagBtn.onClick.AddListener(openBags);
			openBagBtn.gameObject.SetActive(false);
			closeBagBtn.gameObject.SetActive(true);

			WeaponPanel = t.Find("WeaponPanel").gameObject;
			AvatarPanel = t.Find("AvatarPanel").gameObject;
			ItemPanel = t.Find("ItemPanel").gameObject;
			ItemListPanel = t.Find("ItemList").gameObject;
			ExpiredPanel = t.Find("ExpiredPanel").gameObject;
			ExpiredDetail = t.Find("ExpiredDetail").gameObject;

			// Any scroll of the weapon grid asks for a redraw. ShowWeaponlist(false) returns early
			// unless the row at the top of the view has changed.
			WeaponPanel.GetComponent<ScrollRect>().onValueChanged.AddListener( onWeaponScroll );
			// Each list's content transform is the first child of the first child of its panel.
			// Child 0 of each content is the template that new pooled rows are cloned from.
			weaponList = WeaponPanel.transform.GetChild(0).GetChild(0);
			avatarList = AvatarPanel.transform.GetChild(0).GetChild(0);
			itemlist = ItemListPanel.transform.GetChild(0).GetChild(0);
			expiredlist = ExpiredPanel.transform.GetChild(0).GetChild(0);

			// The first four weapon rows of the prefab supply the backgrounds for colors 1 to 4.
			// Color 5 reuses the color 4 sprite.
			weaponBGsprites = new Sprite[5];
			weaponBGsprites[0] = weaponList.GetChild(0).GetComponent<Image>().sprite;
			weaponBGsprites[1] = weaponList.GetChild(1).GetComponent<Image>().sprite;
			weaponBGsprites[2] = weaponList.GetChild(2).GetComponent<Image>().sprite;
			weaponBGsprites[3] = weaponList.GetChild(3).GetComponent<Image>().sprite;
            weaponBGsprites[4] = weaponBGsprites[3];
			AvatarTypeIcon = new Sprite[2];
			// AvatarTypeIcon[1] comes from avatar row 0 and AvatarTypeIcon[0] from row 1. These
			// match groupID 2 and groupID 1.
			AvatarTypeIcon[1] = avatarList.GetChild(0).Find("Name").GetComponent<Image>().sprite;
			AvatarTypeIcon[0] = avatarList.GetChild(1).Find("Name").GetComponent<Image>().sprite;
			Debug.Log(avatarList.GetChild(1).GetComponent<Image>().sprite.name);
			cartridges = ItemPanel.transform.Find("cartridges");
			otherItemPanel = ItemPanel.transform.Find("items");
			// showExtraPanel uses the white background for consumables the player holds and the
			// black one for those they do not.
			ItemBGWhite = cartridges.GetChild(0).GetComponent<Image>().sprite;
			ItemBGBlack = otherItemPanel.GetChild(0).GetComponent<Image>().sprite;
            initExpiredPanel();
            //显示优先级高的武器
			getPrecedenceWeapon();


			// weaponT holds userInfo.avatarCT and weaponCT holds avatarT. When currentGroupIndex
			// is 2, the preview avatar is avatarCT, and when it is 1 it is avatarT. Any other
			// value keeps the field's default of 1.
			int weaponT = LobbyManager.Instance.userInfo.avatarCT;
            int weaponCT = LobbyManager.Instance.userInfo.avatarT;

            switch (LobbyManager.Instance.Scene.currentGroupIndex)
            {
                case 2://CT
                    avatarShowID = weaponT;
                    break;
                case 1://T
                    avatarShowID = weaponCT;
                    break;
                default:
                    break;
            }

			GameObject AvatarSpin = t.Find("AvatarSpin").gameObject;
			// The drag handler type is resolved by name through AssemblyManager and cast to
			// DragEventHandler. Each drag it reports turns the preview avatar in spinfree.
			var type = AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.UI.DragEventHandler");
			var C = AvatarSpin.AddComponent(type) as DragEventHandler;

			C.OnDragEvent.AddListener(spinfree);

            // Subscribed here and removed in OnDestroy. The handler mostly sets flags that Update
            // consumes, so redraws happen once per frame even when several events arrive together.
            EventManager.Instance.Event += eventHandler;

        }

		private void spinfree(Vector2 vc2)
		{
			float rotateSmooth = Time.deltaTime * speed;
			// Only the horizontal drag delta is used. The new yaw is the current yaw minus vc2.x
			// degrees, with pitch and roll reset to 0, so a drag of x 15 from yaw 90 leaves yaw
			// 75.
			var preYValue = Scene.AvatarDjd.transform.rotation.eulerAngles.y;
			Quaternion wBodyRotate = Quaternion.Euler(0f, preYValue - vc2.x, 0f);
			Scene.AvatarDjd.transform.rotation = wBodyRotate;
		}


		void nobag()
		{
            // Shown for bag buttons beyond the bags the player owns.
            CommonManager.Instance.popWordY( getStr( 2925) , -100f);
        }

		IEnumerator openAvatar()
		{
			// Waits for the scene to build the avatar model. If no model exists afterwards it
			// stops; otherwise it shows the body and snaps the model's parent to x 129.194, the
			// same spot moveAvatarPos slides to.
			yield return StartCoroutine(Scene.changAvatar(0f));

            if ( Scene.AvatarDjd == null )
			{
				yield break;
			}
			Scene.body.SetActive(true);
			var move = Scene.AvatarDjd.transform.parent;
			move.localPosition = new Vector3(129.194f, move.localPosition.y, move.localPosition.z); ;
		}

		public void Start()
		{
            // Runs after Awake, and by then Scene must be assigned, because the avatar, the title
            // and the first draw all go through it.
            Scene.openAvatarDjd(true);
            Scene.setTopTitle("仓库", "");

            Scene.topUIGradient.enabled = true;

			// An avatar model that already exists slides to its warehouse position, and a missing
			// one is built first.
			if( Scene.AvatarDjd != null) StartCoroutine(moveAvatarPos());
			else StartCoroutine(openAvatar());
            // Forced so that the tab stored on the proxy draws even though refreshall would
            // otherwise return for an unchanged index.
            refreshall( TypeIndex , true);

            // addListener adds listeners without clearing, so it relies on Start running once per
            // instance.
            addListener();
            CommonManager.Instance.closeLoading();
        }

		IEnumerator moveAvatarPos()
		{
			// Moves the avatar's parent left at 1 unit per second until one more step would pass x
			// 129.194, then snaps to exactly that x. From x 130 this takes about 0.8 seconds. A
			// parent already at or left of the target is snapped at once.
			var move = Scene.AvatarDjd.transform.parent;
			Vector3 Speed = new Vector3(1f, 0f, 0f);
			while (move.localPosition.x - Time.deltaTime > 129.194f)
			{
				move.localPosition -= Speed * Time.deltaTime;
				yield return null;
			}
			move.localPosition = new Vector3(129.194f, move.localPosition.y, move.localPosition.z);

		}

        private void showTopBtns()
        {
            // The tab matching TypeIndex gets the select sprite, color and outline, a height of
            // 54, and the highlight effect under its x at y -32. All other tabs revert to height
            // 51. A TypeIndex outside 1 to 5 leaves every tab unselected.
            for(int i = 0; i < 5; i++)
            {
                Transform t;
                if(TypeIndex == i+1)
                {
                    topbtns[i].GetComponent<Image>().sprite = topbtnSelectSprite;
                    t = topbtns[i].GetChild(0);
                    t.GetComponent<Text>().color = topbtnSelectColor;
                    t.GetComponent<Outline>().enabled = true;

                    (topbtns[i] as RectTransform).sizeDelta = new Vector2(129.3f, 54f);
                    topbtnEffect.anchoredPosition3D = new Vector3(topbtns[i].transform.localPosition.x, -32f, 0);
                }
                else
                {
                    topbtns[i].GetComponent<Image>().sprite = topbtnNormalSprite;
                    t = topbtns[i].GetChild(0);
                    t.GetComponent<Text>().color = topbtnNormalColor;
                    t.GetComponent<Outline>().enabled = false;

                    (topbtns[i] as RectTransform).sizeDelta = new Vector2(129.3f, 51f);
                }
            }
        }

		private void refreshall(int index, bool force = false )
        {
            // A click on the current tab does nothing unless forced. Start, EquipDecoration and
            // buySucceed force a full redraw.
            if ( TypeIndex == index && !force ) return;
            // The filter resets so a newly chosen tab starts unfiltered. DrawRight sets it to 0
            // again when it rebuilds the scroll.
            SubTypeIndex = 0;
            TypeIndex = index;
            showTopBtns();
            DrawRight();

            // One content panel is active per tab, and the equipment drawer appears only with the
            // weapon tab. Any other TypeIndex leaves the panels as they were.
            if ( TypeIndex == 1)
			{
				WeaponPanel.SetActive(true);
				equipPanel.SetActive(true);

				AvatarPanel.SetActive(false);
				ItemPanel.SetActive(false);
				ItemListPanel.SetActive(false);
				ExpiredPanel.SetActive(false);
            }
			else if (TypeIndex == 2)
			{
				WeaponPanel.SetActive(false);
				equipPanel.SetActive(false);
				AvatarPanel.SetActive(true);
				ItemPanel.SetActive(false);
				ItemListPanel.SetActive(false);
				ExpiredPanel.SetActive(false);
            }
			else if (TypeIndex == 3)
			{
				WeaponPanel.SetActive(false);
				equipPanel.SetActive(false);
				AvatarPanel.SetActive(false);
				ItemPanel.SetActive(true);
				ItemListPanel.SetActive(false);
				ExpiredPanel.SetActive(false);
            }
			else if (TypeIndex == 4)
			{
				WeaponPanel.SetActive(false);
				equipPanel.SetActive(false);
				AvatarPanel.SetActive(false);
				ItemPanel.SetActive(false);
				ItemListPanel.SetActive(true);
				ExpiredPanel.SetActive(false);
            }
			else if (TypeIndex == 5)
			{
				WeaponPanel.SetActive(false);
				equipPanel.SetActive(false);
				AvatarPanel.SetActive(false);
				ItemPanel.SetActive(false);
				ItemListPanel.SetActive(false);
				ExpiredPanel.SetActive(true);
            }
            showMainView();
		}

        private void showMainView()
        {
            // Redraws only the active tab from current data. It is called by refreshall, by the
            // right scroll, and by Update when an event flagged a refresh. The weapon tab also
            // redraws its bag slots and forces a full grid redraw. The avatar tab resets the
            // weapon preview to the current bag's lead weapon.
            if (TypeIndex == 1)
            {
                showBag(BagIndex);
                ShowWeaponlist( true );
            }
            else if(TypeIndex == 2)
            {
                getPrecedenceWeapon();
                ShowAvatarlist();
            }
            else if (TypeIndex == 3)
            {
                showExtraPanel();
            }
            else if (TypeIndex == 4)
            {
                ShowItemlist();
            }
            else if (TypeIndex == 5)
            {
                ShowExpiredlist();
            }
        }

		private void closeBags()
		{
			StartCoroutine(opencloseBagAni(false));
		}

		private void openBags()
		{
			StartCoroutine(opencloseBagAni(true));
		}

		IEnumerator opencloseBagAni(bool isOpen)
		{
            // Closing moves the drawer's y down at 704 units per second until it reaches -176 and
            // snaps there. Opening moves it up at the same speed until 0 and snaps to zero. A full
            // slide takes 176 / 704 = 0.25 seconds, and the open and close buttons swap only when
            // it ends.
            float startx = -176f;
            float Speed = startx*4;
            if (isOpen)
            {
                startx = 0;
                Speed = -Speed;

            }
            var rc = equipPanel.transform as RectTransform;
            
            float nowx = rc.anchoredPosition3D.y;

			while (true)
			{
                nowx += Speed * Time.deltaTime;
                rc.anchoredPosition3D = new Vector3(0f, nowx, 0f);
				if (isOpen && nowx >= 0)
				{
                    rc.anchoredPosition3D = Vector3.zero;
                    openBagBtn.gameObject.SetActive(false);
					closeBagBtn.gameObject.SetActive(true);
					yield break;
                }else if (!isOpen && nowx <= -176f)
                {
                    rc.anchoredPosition3D = new Vector3(0f, startx, 0f);
                    openBagBtn.gameObject.SetActive(true);
                    closeBagBtn.gameObject.SetActive(false);
                    yield break;
                }
				yield return null;
			}
		}

		private void closeRightAni()
		{
			StartCoroutine(opencloseRightAni(false));
		}

		private void openRightAni()
		{
			StartCoroutine(opencloseRightAni(true));
        }

		IEnumerator opencloseRightAni(bool isOpen)
		{
			// Opening moves the right panel's x at -250 units per second until it reaches -67.
			// Closing moves it at +250 until it reaches 58. Each snaps to its limit and swaps the
			// open and close buttons, so the 125-unit trip takes 0.5 seconds.
			float startx = 125;
			float Speed = startx *2;
			if (isOpen)
			{
                Speed = -Speed;

            }
            var rc = RightBtns.transform as RectTransform;

            float nowx = rc.anchoredPosition3D.y;
            while (true)
			{
				nowx += Speed * Time.deltaTime;
				rc.anchoredPosition3D = new Vector3(nowx, 0f, 0f);
				if (isOpen && nowx<= -67f )
				{
                    openRightBtn.gameObject.SetActive(false);
                    closeRightBtn.gameObject.SetActive(true);
                    rc.anchoredPosition3D = new Vector3(-67f, 0f, 0f);
                    yield break;
				}else if (!isOpen && nowx >=58f)
                {
					openRightBtn.gameObject.SetActive(true);
					closeRightBtn.gameObject.SetActive(false);
                    rc.anchoredPosition3D = new Vector3(58f, 0f, 0f);
                    yield break;
				}
				yield return null;
			}
		}

		private void DrawRight()
		{
            int Count = 0;
			int[] arr = null;
			// Only the weapon and avatar tabs have a right-hand filter scroll. Every other tab
			// hides it and returns.
			if (TypeIndex == 1)
			{
				arr = rightSubWeaponString;
            }
            else if (TypeIndex == 2)
            {
				arr = rightSubAvatarString;
            }
			else
			{
                RightBtns.gameObject.SetActive(false);
                return;
			}
			RightBtns.gameObject.SetActive(true);
			// Labels are localized in array order, so a scroll position equals the SubTypeIndex it
			// selects.
			var stringarr = new string[arr.Length];
			for( int i = 0; i < arr.Length; i++ )
            {
				stringarr[i] = getStr(arr[i]);
            }
            SubTypeIndex = 0;
            RightScroll.Init(stringarr, SubTypeIndex);
            // Listeners are replaced so that repeated DrawRight calls leave only one
            // RightScrollChange handler.
            RightScroll.OnStateChangeEvent.RemoveAllListeners();
            RightScroll.OnStateChangeEvent.AddListener(RightScrollChange);

            ShowRightBtns();
		}

        private void RightScrollChange(int subid)
        {
            // The scroll position becomes the filter. For the weapon tab this leads to a forced
            // grid redraw.
            SubTypeIndex = subid;

            showMainView();
        }

        private void ShowRightBtns()
        {
            // SubTypeIndex -1, set by equipment slot 0, has no scroll label of its own, so
            // position 0 is shown for it.
            if ( SubTypeIndex == -1 ) RightScroll.JumpToPos( 0 );
            else RightScroll.JumpToPos( SubTypeIndex );
        }

        //计算更好的
        private void UserWeaponDatasSortList()
        {
            // Insertion sort into descending order. Each unexpired key goes before the first entry
            // it ties or beats in compareWeapon, or at the end if it beats none. With existing
            // scores [151500, 31000], a new weapon scoring 31000 lands between them, ahead of the
            // old 31000 entry. Expired weapons are left out, so the weapon grid never shows them.
            UserWeaponDatasSort = new List<long>();
            foreach(var kv in UserWeaponDatas)
            {
                if (kv.Value.isExpired())
                {
                    continue;
                }
                long key = kv.Key;
                if (UserWeaponDatasSort.Count == 0)
                {
                    UserWeaponDatasSort.Add(key);
                    continue;
                }
                for(int i=0;i< UserWeaponDatasSort.Count; i++)
                {
                    if (compareWeapon(key, UserWeaponDatasSort[i]) >= 0)
                    {
                        UserWeaponDatasSort.Insert(i, key);
                        break;
                    } else if (i == UserWeaponDatasSort.Count-1)
                    {
                        UserWeaponDatasSort.Add(key);
                        break;
                    }
                }
                
            }
        }

        private void clearNewWeapon()
        {
            // Called from OnDestroy. A weapon therefore counts as new, with its flag and its
            // compareWeapon bonus, only until the screen closes.
            foreach(var kv in UserWeaponDatas)
            {
                if (kv.Value.isNew) kv.Value.isNew = false;
            }
        }

        //比较两个武器哪个好
        private int compareWeapon(long sid0, long sid1)
        {
            // Scores both weapons and returns 1, 0 or -1 like a comparer. A score is 100000 if
            // new, plus subkeys[subType] × 100, plus 1000 when expiredTime is 0, plus a color
            // bonus. A new color 4 weapon of subType 0 with expiredTime 0 scores 100000 + 500 +
            // 1000 + 50000 = 151500. Both storage ids must be keys of UserWeaponDatas, or the
            // dictionary lookup throws.
            StorageBean sb0 = UserWeaponDatas[sid0];
            StorageBean sb1 = UserWeaponDatas[sid1];

            int weight0 = 0;
            int weight1 = 0;

            if (sb0.isNew) weight0 = 100000;
            if (sb1.isNew) weight1 = 100000;

            TplShopWeaponItem tpl0 = TplManager.Instance.getShopWeapon()[sb0.tid];
            TplShopWeaponItem tpl1 = TplManager.Instance.getShopWeapon()[sb1.tid];

            weight0 += subkeys[tpl0.subType] * 100;
            weight1 += subkeys[tpl1.subType] * 100;

            weight0 = weight0 + (sb0.expiredTime == 0 ? 1 : 0) * 1000;
            weight1 = weight1 + (sb1.expiredTime == 0 ? 1 : 0) * 1000;

            // Color 4 gets 50000 and color 5 gets 40000, so color 4 ranks above 5. Both rank above
            // color 3, which gets 30000 from color × 10000.
            if (tpl0.color == 5) weight0 +=  40000;
            else if (tpl0.color == 4) weight0 += 50000;
            else weight0 += tpl0.color * 10000;
            if (tpl1.color == 5) weight1 += 40000;
            else if (tpl1.color == 4) weight1 += 50000;
            else weight1 += tpl1.color * 10000;

            if (weight0 > weight1)
            {
                return 1;
            }else if (weight0 == weight1)
            {
                return 0;
            }
            else
            {
                return -1;
            }

        }

		private void showTop()
		{
            CommonManager.Instance.setPopWordYW(-50f, 600f);
            CommonManager.Instance.popWord(getStr(662), "red", 2f);
		}

		private void onWeaponScroll( Vector2 value )
		{
			// Unforced, so plain scrolling redraws only when the top visible row changes.
			ShowWeaponlist(false);
		}

        //武器页面
        private void ShowWeaponlist(bool force = false)
        {
			// A virtualized grid of two columns, where only four rows fill the pooled children
			// around the scroll position. nowrow is the content's y offset divided by offsetY, so
			// an offset of 450 gives row 2, and items 5 to 12 are drawn. Unless forced, the method
			// returns while the row is unchanged, so horizontal scrolling does not redraw.
			Transform template = weaponList.GetChild(0);
            int count = 0;
            Transform Parenttrf = weaponList;
            float nowPos = (Parenttrf as RectTransform).anchoredPosition3D.y;
			int nowrow = (int)(nowPos / offsetY);
			//竖直方向没有滑动，横向滑动不重置加载
			if (nowrow != weaponListShowLastRowIndex || force) weaponListShowLastRowIndex = nowrow;
			else return;
			// count numbers the weapons that pass the filter, in sorted order. Items outside the
			// visible rows still advance count, which keeps the positions and the content height
			// right.
			foreach ( var i in this.UserWeaponDatasSort )
            {
                StorageBean storage = UserWeaponDatas[i];
                TplShopWeaponItem tpl = TplManager.Instance.getShopWeapon()[storage.tid];

                // Filter: 0 shows all, -1 keeps template type 1, 7 and 8 keep types 3 and 4, and 1
                // to 6 must equal subType. Any other value filters nothing.
                if ( SubTypeIndex != 0 )
                {
                    if ( SubTypeIndex == -1 )
                    {
                        if ( tpl.type != 1 ) continue;
                    }
                    else if ( SubTypeIndex == 7 )
                    {
                        if ( tpl.type != 3 ) continue;
                    }
                    else if ( SubTypeIndex == 8 )
                    {
                        if ( tpl.type != 4 ) continue;
                    }
                    else if ( SubTypeIndex <= 6 )
					{
                        if ( SubTypeIndex != tpl.subType ) continue;
					}

				}

                count++;
				GameObject item = null;
				Transform item_tsf = null;
                // nshow is the item's row and mshow its pooled slot. Rows nowrow to nowrow + 3
                // hold at most 8 items, so their slots (count - 1) % 8 never collide. Item 5 is in
                // row 2 and uses slot 4.
                int nshow = (count - 1)/2;
                int mshow = (count - 1)%8;//8固定
                if (nshow < nowrow || nshow > nowrow + 3)//有余量
                {
                    continue;
                }
				
				// Reuse the pooled child for this slot, or clone the template when the pool has
				// fewer children.
				if ( weaponList.childCount > mshow )
				{
					item_tsf = weaponList.GetChild( mshow );
					item = item_tsf.gameObject;
					item.SetActive(true);
				}
				else
                {
                    item = GameObject.Instantiate(template.gameObject);
                    item_tsf = item.transform;
                    item_tsf.SetParent( weaponList );
                    item_tsf.localScale = Vector3.one;
                }
				// Position comes from count alone. Item 5 goes to x 0, y -(2 × 206) - 6 = -418,
				// and item 6 goes to x 319 at the same y.
				item_tsf.GetComponent<RectTransform>().anchoredPosition3D = new Vector3( (count - 1) % 2 * offsetX, (count - 1)/2 * -offsetY - BaseY, 0);
				// A slot's name holds the storage id it last showed. On an unforced redraw, a slot
				// already showing the same storage id is only moved and keeps its contents.
				if ( item.name == storage.id.ToString() && force == false )
				{
                    continue;
				}
				item.name = storage.id.ToString();
				Image icon = item_tsf.Find("WeaponIcon").GetComponent<Image>();
                icon.sprite = tpl.getSprite ();
				icon.SetNativeSize();
				SpriteProvider.setImageSize(icon, imgSize, true);
                RectTransform NameImage = item_tsf.Find("Name") as RectTransform ;
                Image NameBack = NameImage.GetComponent<Image>();
				NameImage.GetChild( 0 ).GetComponent<Text>().text = tpl.name;
				// Colors below 3 get no name badge. Colors 3 and up load the badge sprite
				// "WeaponIcon" + (color - 2), so color 3 uses WeaponIcon1.
				if ( tpl.color <3)
                {
					NameBack.enabled = false;
					NameImage.sizeDelta = new Vector2(0,0);
				}
				else
				{
					NameBack.enabled = true;
					NameBack.sprite = AssetManager.GetSprite("Scenes/scene_lobby_asset", "WeaponIcon" + (tpl.color-2), null);
					NameBack.SetNativeSize();
				}

                Image backimg = item_tsf.GetComponent<Image>();
                // The background is picked by color, so tpl.color must be 1 to 5.
                backimg.sprite = weaponBGsprites[tpl.color-1];

                string timeStr = storage.getTimeStr();
                // A time string equal to language string 453 shows the Constant image instead of
                // text. The same rule is used in the avatar, item and expired lists.
                if (timeStr == getStr(453))
                {
                    item_tsf.Find("Time").GetComponent<Text>().text = "";
                    item_tsf.Find("Constant").GetComponent<Image>().enabled = true;
                }
                else
                {
                    item_tsf.Find("Time").GetComponent<Text>().text =  timeStr;
                    item_tsf.Find("Constant").GetComponent<Image>().enabled = false;
                }
                
                // The marker follows isNew, which clearNewWeapon resets when the screen is
                // destroyed.
                item_tsf.Find("newflag").gameObject.SetActive(storage.isNew);

                //clickbtn
                long tempStorageId = storage.id;
                var bagNumText = item_tsf.Find("Bag").GetComponent<Text>();
                var comBtn = item_tsf.Find("ClickBtn").GetComponent<Button>();
                comBtn.onClick.RemoveAllListeners();


                // An equipped weapon (equipedBag > -1) shows its 1-based bag number and an unequip
                // button. Others get an equip button aimed at the bag that is open now. Listeners
                // are cleared first because rows are reused for other weapons.
                if ( storage.equipedBag > -1 )
                {
					bagNumText.enabled = true;
					bagNumText.text = '(' + getStr( 372 ) + (storage.equipedBag + 1) +')';
					comBtn.transform.GetChild(0).GetComponent<Text>().text = getStr(354);
                    comBtn.onClick.AddListener(() =>
                    {
                        UnEquipBtnClick(tempStorageId);
                    });
                }
                else
                {
                    
					bagNumText.enabled = false;
					comBtn.transform.GetChild(0).GetComponent<Text>().text = getStr(349);
					comBtn.onClick.AddListener(() =>
					{
						onEquipBtnClick(tempStorageId);
					});
                }

                //compareBtn
                int tid = storage.tid;
                // The compare button passes the template id, not the storage id.
                var compBtn = item_tsf.Find("Compare").GetComponent<Button>();
                compBtn.onClick.RemoveAllListeners();
                compBtn.onClick.AddListener(() =>
                {
                    gotoCompareUI(tid);
                });

                //weaponImg
                int itemid = tpl.id;
				// Clicking the row body only changes the 3D preview, through flags read in Update.
				// The Button is added on the first use of a cloned row.
				Button btn = item.GetComponent<Button>();
				if (btn == null) btn = item.AddComponent<Button>();
				else btn.onClick.RemoveAllListeners();
				btn.onClick.AddListener(() =>
				{
					ClickWeapon(itemid);
				});
            }

			// The content height covers every filtered item, not only the drawn ones: (count + 1)
			// / 2 rows × offsetY + BaseY. Five items give 3 × 206 + 6 = 624.
			weaponList.GetComponent<RectTransform>().sizeDelta = new Vector2(0f, (count - 1+2) / 2 * offsetY + BaseY);
			// Pooled children from index count on are hidden and moved far off-screen. When count
			// reaches the pool size, this loop does nothing.
			for ( int i = count; i < weaponList.childCount; i++ )
            {
                weaponList.GetChild(i).gameObject.SetActive(false);
				weaponList.GetChild( i ).transform.localPosition = Vector3.one * 10000;
			}
        }

        private void ClickWeapon( int itemid)
        {
            // Records the template id to preview. Update loads it on the next frame.
            weaponShowID = itemid;
            needChangeWeapon = true;
        }

        private void gotoCompareUI(int tid)
        {
            // WareHouse is pushed onto the scene's state stack before leaving. gotoScenePara
            // carries the template id followed by 1.
            LobbyManager.Instance.Scene.pushState(LobbyState.WareHouse);
            LobbyManager.Instance.Scene.gotoScenePara = new int[] { tid, 1 };
            LobbyManager.Instance.Scene.GotoUISync(LobbyState.Compare, 0f, false);
        }

        private void onEquipBtnClick(long storageid)
        {
            Scene.playBtnSound(SSJJ.Sound.BtnSounds.Equip);
            // Nothing is redrawn here. The list changes only after eventHandler receives onEquip
            // or onUnequip.
            ArrayList list = new ArrayList();
            //0 选中的背包BAG  1 storageId
            list.Add(BagIndex - 1);
            list.Add(storageid.ToString());
            LobbyManager.Instance.callRemote("equip", list);
        }

        private void UnEquipBtnClick(long storageid)
        {
            Scene.playBtnSound(SSJJ.Sound.BtnSounds.UnEquip);
            ArrayList list = new ArrayList();
            list.Add(storageid.ToString());
            LobbyManager.Instance.callRemote("unequip", list);
        }


        private void ShowAvatarlist()
        {
		    // Collects rows by SubTypeIndex: 1 takes avatars with groupID 2, 2 those with groupID
		    // 1, 3 stuff items with tid 53, 57 or 58, and 4 avatars of type 2. 0 appends all four
		    // groups in that order. Expired entries are skipped. Row n reuses child n - 1 or
		    // clones child 0.
		    Transform template = avatarList.GetChild(0);
			int count = 0;
			List<StorageBean> userAvatarsDatasSort = new List<StorageBean>();
			if (SubTypeIndex == 1 || SubTypeIndex == 0)
			{
				foreach (var kv in LobbyManager.Instance.userInfo.avatars)
				{
					if (kv.Value.isExpired()) continue;
					var sb = kv.Value;
					var shopAvatar = TplManager.Instance.getShopAvatar()[sb.tid];
					if (shopAvatar.groupID == 2)
					{
						userAvatarsDatasSort.Add(sb);
					}
				}
			}
			if ( SubTypeIndex == 2 || SubTypeIndex == 0 )
			{
				foreach ( var kv in LobbyManager.Instance.userInfo.avatars )
				{
					if ( kv.Value.isExpired() ) continue;
					var sb = kv.Value;
					var shopAvatar = TplManager.Instance.getShopAvatar()[sb.tid];
					if ( shopAvatar.groupID == 1 )
					{
						userAvatarsDatasSort.Add( sb );
					}
				}
			}
			if ( SubTypeIndex == 3 || SubTypeIndex == 0 )
			{
				foreach (var kv in LobbyManager.Instance.userInfo.stuffs)
				{
					if (kv.Value.isExpired()) continue;
					var sb = kv.Value;
					if (sb.tid == 53 || sb.tid == 57 || sb.tid == 58)
						userAvatarsDatasSort.Add(sb);
				}
			}
			if ( SubTypeIndex == 4 || SubTypeIndex == 0 )
			{
				foreach ( var kv in LobbyManager.Instance.userInfo.avatars )
				{
					if ( kv.Value.isExpired() ) continue;
					var sb = kv.Value;
					var shopAvatar = TplManager.Instance.getShopAvatar()[sb.tid];
					if ( shopAvatar.type == 2 )
					{
						userAvatarsDatasSort.Add( sb );
					}
				}
			}



			foreach ( var storage in userAvatarsDatasSort)
            {
                // The template is looked up by storage type and tid, so avatars and stuff items
                // share this loop.
                TplShopBase tpl = TplManager.Instance.getBaseInfoByTypeAndTid(storage.type, storage.tid);
                count++;

                GameObject item = null;
                Transform item_tsf = null;
                if (avatarList.childCount > count - 1)
                {
                    item_tsf = avatarList.GetChild(count - 1);
                    item = item_tsf.gameObject;
                    item.SetActive(true);
                }
                else
                {
                    item = GameObject.Instantiate(template.gameObject);
                    item.name = "XXXXX " + count;
                    item_tsf = item.transform;
                    item_tsf.SetParent(avatarList);
                    item_tsf.localScale = Vector3.one;
                    item_tsf.localPosition = Vector3.zero;
                }


		        var NameImage = item_tsf.Find( "Name" ).GetComponent<Image>();
				NameImage.transform.GetChild( 0 ).GetComponent<Text>().text = tpl.name;
				

		        string timeStr = storage.getTimeStr();
                if (timeStr == getStr(453))
                {
                    item_tsf.Find("Time").GetComponent<Text>().text = "";
                    item_tsf.Find("Constant").GetComponent<Image>().enabled = true;
                }
                else
                {
					item_tsf.Find("Time").GetComponent<Text>().text =  timeStr;
                    item_tsf.Find("Constant").GetComponent<Image>().enabled = false;
				}

                long tempStorageId = storage.id;
                int temptId = storage.tid;
                var bagNumText = item_tsf.transform.Find("Bag").GetComponent<Text>();
                var comBtn = item_tsf.transform.Find("ClickBtn").GetComponent<Button>();
		        comBtn.onClick.RemoveAllListeners();

                Sprite WeaponIcon = storage.getSprite();

				var avatarIcon = item_tsf.Find( "AvatarIcon" ).GetComponent<RawImage>();
				var weaponIcon = item_tsf.Find( "WeaponIcon" ).GetComponent<Image>();
                int itemid = tpl.id;

                var btn = item.GetComponent<Button>();
                if (btn == null) btn = item.AddComponent<Button>();
                else btn.onClick.RemoveAllListeners();

                var addExpText = item_tsf.Find( "Addexp" ).GetComponent<Text>();
                addExpText.text = string.Empty;

				// The cast is only used when storage.type is 2. For the stuff rows of case 3 the
				// result goes unused.
				var shopAvatar = tpl as TplShopAvatar;
                if ( storage.type == 2 )
                {
                    if ( shopAvatar.type  == 1)//主题武器外观
                    {
                        // A look currently set as avatarT or avatarCT shows a label in place of
                        // its button. Any other look gets a button that sends avatarChanged and
                        // previews it at once.
                        if (storage.tid == LobbyManager.Instance.userInfo.avatarT || storage.tid == LobbyManager.Instance.userInfo.avatarCT)
                        {
                            bagNumText.text = getStr(2956);
                            bagNumText.enabled = true;
                            comBtn.gameObject.SetActive(false);
                        }
                        else
                        {
                            bagNumText.enabled = false;
                            comBtn.gameObject.SetActive( true );
                            comBtn.transform.GetChild( 0 ).GetComponent<Text>().text = getStr(275);
                            comBtn.onClick.AddListener( () =>
                            {
                                avatarChanged( temptId );
                                ClickAvatarItem( itemid );
                            } );
                        }

                        weaponIcon.enabled = false;
                        avatarIcon.gameObject.SetActive(true );

                        // AvatarTypeIcon is indexed by groupID-1; only groupID 1 or 2 has an icon.
                        NameImage.enabled = shopAvatar.groupID >= 1 && shopAvatar.groupID <= AvatarTypeIcon.Length;
                        if (NameImage.enabled) NameImage.sprite = AvatarTypeIcon[shopAvatar.groupID - 1];
                        NameImage.rectTransform.sizeDelta = avataysize;

                        SpriteProvider.setRawImagePivotFromSprite( avatarIcon , WeaponIcon , 0.6f );

                        btn.onClick.AddListener( () =>
                        {
                            ClickAvatarItem( itemid );
                        } );

                    }
                    else//装饰品
                    {
                        
                        // A selectFlag of 1 gets an unequip button and any other value an equip
                        // button. The bonus line shows buffValue as a percent, so 5 gives language
                        // string 358 followed by "+5%".
                        bagNumText.enabled = false;
                        comBtn.gameObject.SetActive(true);
                        if ( storage.selectFlag == 1 )
                        {
                            comBtn.transform.GetChild(0).GetComponent<Text>().text = getStr(354);
                            comBtn.onClick.AddListener( () =>
                            {
                                onClickUnEquipDecoration( tempStorageId );
                                ClickAvatarItem( itemid );
                            } );
                        }
                        else
                        {
                            comBtn.transform.GetChild(0).GetComponent<Text>().text = getStr(349);
                            comBtn.onClick.AddListener( () =>
                            {
                                onClickEquipDecoration( tempStorageId );
                            } );
                        }

                        addExpText.text = getStr( 358 ) + '+' + shopAvatar.buffValue + '%';


                        weaponIcon.enabled = true;
                        avatarIcon.gameObject.SetActive( false );


                        weaponIcon.sprite = WeaponIcon;

                        NameImage.enabled = false;

                        NameImage.rectTransform.sizeDelta = Vector2.zero;

                        SpriteProvider.setImageSize(weaponIcon, imgSize, true);
                    }
                }
				else//仓库中的物品
				{
					// Stuff rows have no action and no badge, and show the item through the raw
					// image.
					bagNumText.gameObject.SetActive( false );
					comBtn.gameObject.SetActive( false );
                    weaponIcon.enabled = false;
					avatarIcon.gameObject.SetActive( true );

					NameImage.enabled = false;

                    NameImage.rectTransform.sizeDelta = Vector2.zero;

					SpriteProvider.setRawImagePivotFromSprite(avatarIcon, WeaponIcon,0.6f);
				}
            }

            // Rows beyond this draw's count are hidden, not destroyed, so later draws can reuse
            // them.
            for (int i = count; i < avatarList.childCount; i++)
            {
                avatarList.GetChild(i).gameObject.SetActive(false);
            }

        }

		private void avatarChanged(int tid)
        {
		    // Sends the template id as an int, unlike the storage-id calls, which send strings.
		    ArrayList list = new ArrayList();
		    list.Add( tid );
		    LobbyManager.Instance.callRemote( "avatarChanged" , list );
        }

        //装备物品
        private void onClickEquipDecoration(long tid)
        {
            // Callers pass a storage id, which is sent as a string. The result is applied when
            // eventHandler sees EquipDecoration.
            ArrayList list = new ArrayList();
            list.Add(tid.ToString());
            LobbyManager.Instance.callRemote("equipDecoration", list);
        }

        private void ClickAvatarItem(int tid)
        {
            // Sets the preview avatar for Update to load on the next frame.
            avatarShowID = tid;
            needChangeAvatar = true;
		}

		//取消装备物品
		private void onClickUnEquipDecoration(long tid)
        {
            // Callers pass a storage id. The UnequipDecoration event later flags a redraw and a
            // new avatar preview.
            Scene.playBtnSound(SSJJ.Sound.BtnSounds.UnEquip);
            ArrayList list = new ArrayList();
            list.Add(tid.ToString());
            LobbyManager.Instance.callRemote("unequipDecoration", list);
        }

		private void addListener()
		{
			// Each consumable slot opens a buy confirmation for the kind 3 shop entry with that
			// id. Cartridge children 0 to 5 use 8, 9, 10, 11, 12 and 55, and the other panel's
			// children 0 to 4 use 4, 3, 27, 26 and 5, matching showExtraPanel's slot order.
			// Listeners are added without clearing, so this must run once per instance.
			cartridges.GetChild(0).GetComponent<Button>().onClick.AddListener(() =>
			{
				drawPrice(0, 8, 0);
			});
			cartridges.GetChild(1).GetComponent<Button>().onClick.AddListener(() =>
			{
				drawPrice(0, 9, 0);
			});
			cartridges.GetChild(2).GetComponent<Button>().onClick.AddListener(() =>
			{
				drawPrice(0, 10, 0);
			});
			cartridges.GetChild(3).GetComponent<Button>().onClick.AddListener(() =>
			{
				drawPrice(0, 11, 0);
			});
			cartridges.GetChild(4).GetComponent<Button>().onClick.AddListener(() =>
			{
				drawPrice(0, 12, 0);
			});
			cartridges.GetChild(5).GetComponent<Button>().onClick.AddListener(() =>
			{
				drawPrice(0, 55, 0);
			});


			otherItemPanel.GetChild(2).GetComponent<Button>().onClick.AddListener(() =>
			{
				drawPrice(0, 27, 0);
			});
			otherItemPanel.GetChild(3).GetComponent<Button>().onClick.AddListener(() =>
			{
				drawPrice(0, 26, 0);
			});
			otherItemPanel.GetChild(4).GetComponent<Button>().onClick.AddListener(() =>
			{
				drawPrice(0, 5 , 0);
			});
			otherItemPanel.GetChild(0).GetComponent<Button>().onClick.AddListener(() =>
			{
				drawPrice(0, 4 , 0);
			});
			otherItemPanel.GetChild(1).GetComponent<Button>().onClick.AddListener(() =>
			{
				drawPrice(0, 3, 0);
			});
		}


		private void showExtraPanel()
		{
		    // Marks which of 11 fixed consumables the player holds, and their validity text, keyed
		    // by tid. Tids 8, 9, 10, 11, 12 and 55 fill slots 0 to 5, and tids 4, 3, 27, 26 and 5
		    // fill slots 6 to 10. If two stacks share a tid, the later one's time is shown.
		    int[] exist = new int[ 11 ];
			string[] time = new string[ 11 ];
			foreach ( var kv in LobbyManager.Instance.userInfo.stuffs )
			{
				var sb = kv.Value;
				if ( sb.tid == 8 )
				{
					exist[ 0 ] = 1;
					time[ 0 ] = StorageProxy.getValidityPeriod( sb.expiredTime );
				}
				else if ( sb.tid == 9 )
				{
					exist[ 1 ] = 1;
					time[ 1 ] = StorageProxy.getValidityPeriod( sb.expiredTime );
				}
				else if ( sb.tid == 10 )
				{
					exist[ 2 ] = 1;
					time[ 2 ] = StorageProxy.getValidityPeriod( sb.expiredTime );
				}
				else if ( sb.tid == 11 )
				{
					exist[ 3 ] = 1;
					time[ 3 ] = StorageProxy.getValidityPeriod( sb.expiredTime );
				}
				else if ( sb.tid == 12 )
				{
					exist[ 4 ] = 1;
					time[ 4 ] = StorageProxy.getValidityPeriod( sb.expiredTime );
				}
				else if ( sb.tid == 55 )
				{
					exist[ 5 ] = 1;
					time[ 5 ] = StorageProxy.getValidityPeriod( sb.expiredTime );
				}
				else if ( sb.tid == 4 )
				{
					exist[ 6 ] = 1;
					time[ 6 ] = StorageProxy.getValidityPeriod( sb.expiredTime );
				}
				else if ( sb.tid == 3 )
				{
					exist[ 7 ] = 1;
					time[ 7 ] = StorageProxy.getValidityPeriod( sb.expiredTime );
				}
				else if ( sb.tid == 27 )
				{
					exist[ 8 ] = 1;
					time[ 8 ] = StorageProxy.getValidityPeriod( sb.expiredTime );
				}
				else if ( sb.tid == 26 )
				{
					exist[ 9 ] = 1;
					time[ 9 ] = StorageProxy.getValidityPeriod( sb.expiredTime );
				}
				else if ( sb.tid == 5 )
				{
					exist[ 10 ] = 1;
					time[ 10 ] = StorageProxy.getValidityPeriod( sb.expiredTime );
				}
			}
			Transform parent = null;
			var startIndex = 0;
            // Slots 0 to 5 are cartridge children 0 to 5. Slots 6 to 10 are children 0 to 4 of the
            // other panel through startIndex -6, so slot 8 is child 2. Missing items get a
            // translucent black icon, hidden text and the dark background.
            for(int i = 0; i < 11; i++)
            {
				if ( i == 0 )
				{
					parent = cartridges;
					startIndex = 0;
				}
				else if ( i == 6 )
                {
					parent = otherItemPanel;
					startIndex = -6;
				}
				Transform t = parent.GetChild(i + startIndex);
				Image icon = t.GetChild( 0 ).GetComponent<Image>();
				var name = t.GetChild( 1 ).GetComponent<Text>();
				var dec = t.GetChild( 2 ).GetComponent<Text>();
                if (exist[i] == 0)
                {
                    icon.color = new Color( 0f , 0f , 0f , 0.353f );
                    dec.enabled = false;
					t.GetComponent<Image>().sprite = ItemBGBlack;
				}
                else
                {
                    icon.color = new Color(1f , 1f , 1f , 1f);
                    dec.text = time[i];
                    dec.enabled = true;
					t.GetComponent<Image>().sprite = ItemBGWhite;
				}
            }

        }

        private void ShowItemlist()
        {
			Transform template = itemlist.GetChild(0);
			int count = 0;
			List<StorageBean> userItemlist = new List<StorageBean>();
            foreach(var kv in LobbyManager.Instance.userInfo.stuffs)
            {
                // Stuff tids the proxy reports through inExtarData are left out of this list.
                if (warehouseProxy.inExtarData(kv.Value.tid)) { continue; }
                userItemlist.Add(kv.Value);
            }
            foreach ( var storage in userItemlist )
            {
                TplShopStuffItem tpl = TplManager.Instance.getShopStuffItem()[storage.tid];

                // Only templates of type 0 or 1 (type ≤ 1) are listed. Skipped items do not
                // advance count.
                if (tpl.type > 1) continue;

                count++;
                GameObject item = null;
                Transform item_tsf = null;
                if (itemlist.childCount > count - 1)
                {
                    item_tsf = itemlist.GetChild(count - 1);
                    item = item_tsf.gameObject;
                    item.SetActive(true);
                }
                else
                {
                    item = GameObject.Instantiate(template.gameObject);
                    item.name = "XXXXX " + count;
                    item_tsf = item.transform;
                    item_tsf.SetParent(itemlist);
                    item_tsf.localScale = Vector3.one;
                    item_tsf.localPosition = Vector3.zero;
                }

                var weaponIcon = item_tsf.Find("itemIcon").GetComponent<Image>();
                weaponIcon.sprite = storage.getSprite();
                SpriteProvider.setImageSize(weaponIcon, itemsize, true);

                var NameText = item_tsf.Find("Name").GetComponent<Text>();
                NameText.text = tpl.name;

                //clickbtn

                var comBtn = item_tsf.Find("ClickBtn").GetComponent<Button>();
                comBtn.onClick.RemoveAllListeners();
                var bagNumText = item_tsf.Find("Bag").GetComponent<Text>();

                long tempStorageId = storage.id;

                // A useMode other than 2 shows a use button handled by useItemBtnClick. useMode 2
                // hides the button and shows language string 2962 instead.
                if (tpl.useMode != 2)
                {
					comBtn.gameObject.SetActive(true);
					comBtn.transform.GetChild(0).GetComponent<Text>().text = getStr(275);
					comBtn.onClick.RemoveAllListeners();
                    comBtn.onClick.AddListener(() =>
                    {
                        useItemBtnClick(tempStorageId);
                    });

					bagNumText.text = "";
                }
                else
                {
                    bagNumText.text = getStr(2962);
					comBtn.gameObject.SetActive(false);
                }

                // A useType of 1 shows a quantity, so amount 3 shows "3" followed by language
                // string 8. Other items show their remaining time.
                if (tpl.useType == 1)
                {
                    item_tsf.Find("Time").GetComponent<Text>().text = storage.amount + getStr(8);
                    item_tsf.Find("Constant").GetComponent<Image>().enabled = false;
                }
                else
                {
                    string timeStr = storage.getTimeStr();
                    if (timeStr == getStr(453))
                    {
                        item_tsf.Find("Time").GetComponent<Text>().text = "";
                        item_tsf.Find("Constant").GetComponent<Image>().enabled = true;
                    }
                    else
                    {
                        item_tsf.Find("Time").GetComponent<Text>().text = timeStr ;
                        item_tsf.Find("Constant").GetComponent<Image>().enabled = false;
                    }
                }

            }


            for (int i = count; i < itemlist.childCount; i++)
            {
                itemlist.GetChild(i).gameObject.SetActive(false);
            }

        }

        //expired

        private bool isSelectAll = false;
        Button SelectAll;
        Button gotoBuyBtn;
        Button expiredDeleteBtn;
        void initExpiredPanel()
        {
            // Wires the three expired-panel buttons once, from Awake.
            SelectAll = ExpiredPanel.transform.Find("SelectAll").GetComponent<Button>();
            SelectAll.onClick.AddListener(ClickSelectAll);
            expiredDeleteBtn = ExpiredPanel.transform.Find("DeletBtn").GetComponent<Button>();
            expiredDeleteBtn.onClick.AddListener(makeSureDelete);
            gotoBuyBtn = ExpiredPanel.transform.Find("gotoBuyBtn").GetComponent<Button>();
            gotoBuyBtn.onClick.AddListener(openBuyExpired);
        }

        void ClickSelectAll()
        {
            // Toggles between selecting nothing and selecting every listed expired item, mapping
            // storage id to shop id on the proxy. ShowExpiredlist then recomputes isSelectAll from
            // the rows.
            if (isSelectAll)
            {
                isSelectAll = false;
                warehouseProxy.ExpiredSelectFlag.Clear();
            }
            else
            {
                isSelectAll = true;
                foreach (var kv in expiredShowDic)
                {
                    var storage = kv.Key;
                    long storageid = storage.id;
                    int shopid = kv.Value;
                    warehouseProxy.ExpiredSelectFlag[storageid] = shopid;
                }
            }
            ShowExpiredlist();
        }

        public void makeSureDelete()
        {
            // Nothing is deleted until the player confirms in the two-button panel, which then
            // calls deleteSelectExpired.
            CommonManager.Instance.open2ButtonPanel(getStr(2963), getStr(1747), getStr(316), deleteSelectExpired, close2ButtonPanel);
        }

        void close2ButtonPanel()
        {
            CommonManager.Instance.close2ButtonPanel();
        }

        void deleteSelectExpired()
        {
            close2ButtonPanel();
            // The proxy prunes the selection first, and nothing is sent when none is left. When
            // everything is selected, one deleteAllExpiredStorageItem call is sent and the
            // selection is cleared, so the per-item loop below sends nothing. Otherwise one
            // deleteExpiredStorageItem call goes out per storage id.
            warehouseProxy.refreshExpiredSelectFlag();
            if (warehouseProxy.ExpiredSelectFlag.Count == 0) return;
            if (isSelectAll)
            {
                isSelectAll = false;
                LobbyManager.Instance.callRemote("deleteAllExpiredStorageItem", null);
                warehouseProxy.ExpiredSelectFlag.Clear();
            }

            ArrayList list = new ArrayList();
            string sid = "";

            // Keys are copied first, because removing from a Dictionary while enumerating it
            // throws InvalidOperationException.
            List<long> Removeflag = new List<long>();
            foreach (var kv in warehouseProxy.ExpiredSelectFlag)
            {
                Removeflag.Add(kv.Key);
            }
            foreach (long i in Removeflag)
            {
                warehouseProxy.ExpiredSelectFlag.Remove(i);
                sid = i.ToString();
                list.Clear();
                list.Add(sid);
                LobbyManager.Instance.callRemote("deleteExpiredStorageItem", list);
            }


        }

        /// <summary>
        /// Parts of the renewal popup, looked up on the first ShowBuyExpired. RenewPrice and
        /// RenewGoldPrice are the getPricebyID and getDiamonePricebyID totals of the last draw,
        /// which buyExpiredItems checks against money and gold.
        /// </summary>
        Transform ExpiredBuyList;
        Transform ExpiredPriceInfo;
        Transform ExpiredPriceInfoList;
        int RenewPrice = 0;
        int RenewGoldPrice = 0;
        Button PopBuyBtn;
        Button PopGoldBuyBtn;
        void openBuyExpired()
        {
            Debug.Log("OpenAll");
            // After the proxy prunes the selection, ExpiredSelectNow becomes the first selected id
            // in the dictionary's enumeration order.
            warehouseProxy.refreshExpiredSelectFlag();
            if (warehouseProxy.ExpiredSelectFlag.Count == 0) return;
            foreach (var kv in warehouseProxy.ExpiredSelectFlag)
            {
                ExpiredSelectNow = kv.Key;
                break;
            }
            ShowBuyExpired(true);
        }

        /// <summary>
        /// Storage id whose renewal periods the popup is editing. ExpiredSelectPrice writes its
        /// choice under this key.
        /// </summary>
        long ExpiredSelectNow = 0;
        void ShowBuyExpired(bool isOpen = false)
        {
            // isOpen true means the popup is opening. It is shown through CommonManager, no row is
            // highlighted, and the period list is hidden at the end until a row is clicked. Totals
            // restart at zero on every draw.
            if (isOpen)
            {
                CommonManager.Instance.popWindow(ExpiredDetail.transform);
            }
            RenewPrice = 0;
            RenewGoldPrice = 0;

            // The lookups and listeners run only on the first call, while ExpiredBuyList is still
            // null. Later calls just redraw.
            if (ExpiredBuyList == null)
            {
                var parent = ExpiredDetail.transform;
                ExpiredBuyList = parent.Find("Expiredbuy").GetChild(0).GetChild(0);
                ExpiredPriceInfo = parent.Find("priceinfo");
                ExpiredPriceInfoList = ExpiredPriceInfo.Find("pricelist");
                for (int i = 0; i < 3; i++)
                {
                    int tempid = i;
                    ExpiredPriceInfoList.GetChild(i).GetComponent<Toggle>().onValueChanged.AddListener((flag) =>
                    {
                        ExpiredSelectPrice(tempid);
                    });
                }
                // The two buy buttons pass channel 1, the default, and channel 5. buyExpiredItems
                // checks money for channel 1 and gold for channel 5.
                PopBuyBtn = parent.Find("buyBtn").GetComponent<Button>();
                PopBuyBtn.onClick.AddListener(() => buyExpiredItems());
                PopGoldBuyBtn = parent.Find("GoldbuyBtn").GetComponent<Button>();
                PopGoldBuyBtn.onClick.AddListener(() => buyExpiredItems(5));

                var CloseBuyDescBtn = parent.Find("bg").Find("CloseRuleDesBtn").GetComponent<Button>();
                CloseBuyDescBtn.image.SetNativeSize();
                if (CloseBuyDescBtn == null) CloseBuyDescBtn = ExpiredDetail.AddComponent<Button>();
                else CloseBuyDescBtn.onClick.RemoveAllListeners();
                
                CloseBuyDescBtn.onClick.AddListener(() =>
                {
                    // Closing flags a redraw so the expired list picks up period choices made in
                    // the popup.
                    needtoRefrash = true;
                    ExpiredDetail.SetActive(false);
                    CommonManager.Instance.closePopWindow();
                });
            }

            Transform temptrf = ExpiredBuyList.GetChild(0);
            int count = 0;
            // One row is drawn for each selected expired item, in selection order, using the same
            // pooling as the other lists.
            foreach (var kv in warehouseProxy.ExpiredSelectFlag)
            {
                long storageid = kv.Key;
                int shopid = kv.Value;
                ShopInfo info = LobbyManager.Instance.shopProxy.allShopInfo[shopid];
                TplShopBase tpl = TplManager.Instance.getBaseInfoByTypeAndTid(info.kind, info.itemId);
                count++;
                GameObject item = null;
                Transform item_tsf = null;
                if (ExpiredBuyList.childCount > count - 1)
                {
                    item_tsf = ExpiredBuyList.GetChild(count - 1);
                    item = item_tsf.gameObject;
                    item.SetActive(true);
                }
                else
                {
                    item = GameObject.Instantiate(temptrf.gameObject);
                    item.name = "buy" + count;
                    item_tsf = item.transform;
                    item_tsf.SetParent( ExpiredBuyList);
                    item_tsf.localScale = Vector3.one;
                    item_tsf.localPosition = Vector3.zero;
                }

                //item drawer
                var NameImageTrans = item_tsf.Find("Name") as RectTransform;
                var NameImage = NameImageTrans.GetComponent<Image>();
                var NameText = NameImageTrans.GetChild(0).GetComponent<Text>();
                NameText.text = tpl.name;

                var avatarIcon = item_tsf.Find("AvatarIcon").GetComponent<RawImage>();
                var weaponIcon = item_tsf.Find("itemIcon").GetComponent<Image>();
                

                Sprite ItemIcon = info.getSprite();
                // Kind 1 is drawn as a weapon with a color badge and background. Kind 2 with
                // avatar type 1 is drawn as an avatar with a group badge. Every other kind or
                // avatar type gets a plain icon.
                if (info.kind == 1)
                {
                    weaponIcon.sprite = ItemIcon;
                    SpriteProvider.setImageSize(weaponIcon, imgSize, true);
                    weaponIcon.enabled = true;
                    avatarIcon.gameObject.SetActive(false);

                    TplShopWeaponItem swItem = tpl as TplShopWeaponItem;
                    if (swItem.color < 3)
                    {
                        NameImage.enabled = false;
                        NameImageTrans.sizeDelta = new Vector2(0, 0);
                    }
                    else
                    {
                        NameImage.enabled = true;
                        NameImage.sprite = AssetManager.GetSprite("Scenes/scene_lobby_asset", "WeaponIcon" + (swItem.color - 2), null);
                        NameImage.SetNativeSize();
                    }

                    var backimg = item.GetComponent<Image>();
                    backimg.sprite = weaponBGsprites[swItem.color-1];


                }
                else if (info.kind == 2)
                {
                    var shopAvatar = tpl as TplShopAvatar;
                    if (shopAvatar.type == 1)
                    {
                        weaponIcon.enabled = false;
                        avatarIcon.gameObject.SetActive(true);
                        NameImage.enabled = shopAvatar.groupID >= 1 && shopAvatar.groupID <= AvatarTypeIcon.Length;
                        if (NameImage.enabled) NameImage.sprite = AvatarTypeIcon[shopAvatar.groupID - 1];
                        NameImage.rectTransform.sizeDelta = avataysize;

                        SpriteProvider.setRawImagePivotFromSprite(avatarIcon, ItemIcon, 0.6f);
                    }
                    else
                    {
                        weaponIcon.enabled = true;
                        avatarIcon.gameObject.SetActive(false);
                        NameImage.enabled = false;
                        NameImageTrans.sizeDelta = new Vector2(0, 0);

                        weaponIcon.sprite = ItemIcon;
                        SpriteProvider.setImageSize(weaponIcon, imgSize, true);
                    }

                }
                else
                {
                    weaponIcon.enabled = true;
                    avatarIcon.gameObject.SetActive(false);
                    NameImage.enabled = false;
                    NameImageTrans.sizeDelta = new Vector2(0, 0);

                    weaponIcon.sprite = ItemIcon;
                    SpriteProvider.setImageSize(weaponIcon, imgSize, true);
                }

                // The period order defaults to 1 the first time an item is shown. The totals add
                // each item's price for its chosen order, so two items at 100 and 250 give
                // RenewPrice 350.
                if (!warehouseProxy.ExpiredSelectPrice.ContainsKey(storageid)) warehouseProxy.ExpiredSelectPrice[storageid] = 1;
                int selectOrder = warehouseProxy.ExpiredSelectPrice[storageid];

                RenewPrice += info.getPricebyID(selectOrder);
                RenewGoldPrice += info.getDiamonePricebyID(selectOrder);

                item_tsf.Find("Time").GetComponent<Text>().text = info.getTimeStrbyID(selectOrder);

                var clickImgTrans = item_tsf.Find("click");
                // Only the edited row is highlighted, and its period options are filled. On
                // opening, no row qualifies.
                if (storageid == ExpiredSelectNow && !isOpen)
                {
                    showExpiredSelectPrice(info);
                    clickImgTrans.GetComponent<Image>().enabled = true;
                }
                else
                {
                    clickImgTrans.GetComponent<Image>().enabled = false;
                }

                Button btn = item.GetComponent<Button>();
                if (btn == null) btn = item.AddComponent<Button>();
                else btn.onClick.RemoveAllListeners();

                btn.onClick.AddListener(() =>
                {
                    // Clicking a row makes it the edited item and redraws without reopening, which
                    // shows that row's period options.
                    ExpiredSelectNow = storageid;
                    ShowBuyExpired(false);
                });
            }
            for (int i = count; i < ExpiredBuyList.childCount; i++)
            {
                ExpiredBuyList.GetChild(i).gameObject.SetActive(false);
            }

            // Both totals are written into the price text. The gold total sits five levels below
            // the first text.
            ExpiredPriceInfo.Find("pricetext").GetChild(0).GetChild(0).GetComponent<Text>().text = RenewPrice.ToString();

            ExpiredPriceInfo.Find("pricetext").GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetComponent<Text>().text = RenewGoldPrice.ToString();

            if (isOpen) ExpiredPriceInfoList.gameObject.SetActive(false);
        }

        void showExpiredSelectPrice(ShopInfo shopinfo)
        {
            // Fills the three period options, orders 1 to 3, for the edited item and hides any
            // option whose price is 0. It then syncs the toggles with needdraw false, because
            // ShowBuyExpired called this method and a redraw would recurse.
            int selectid = warehouseProxy.ExpiredSelectPrice[ExpiredSelectNow];

            for (int i = 0; i < 3; i++)
            {
                var label = ExpiredPriceInfoList.GetChild(i).Find("Label").GetComponent<Text>();
                var toggle = ExpiredPriceInfoList.GetChild(i).GetComponent<Toggle>();
                if (shopinfo.getPricebyID(i + 1) == 0)
                {
                    label.transform.gameObject.SetActive(false);
                    toggle.transform.gameObject.SetActive(false);
                }
                else
                {
                    label.text = shopinfo.getTimeStrbyID(i + 1);
                    var priceText = label.transform.GetChild(0).GetChild(0).GetComponent<Text>();
                    priceText.text = shopinfo.getPricebyID(i + 1).ToString();
                    var textGold = label.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetComponent<Text>();
                    textGold.text = shopinfo.getDiamonePricebyID(i + 1).ToString();

                    label.transform.gameObject.SetActive(true);
                    toggle.transform.gameObject.SetActive(true);
                }
            }

            ExpiredSelectPrice( selectid - 1 , false);
        }

        void ExpiredSelectPrice(int id, bool needdraw = true)
        {
			// id is 0-based and stored as id + 1. Listeners are removed before isOn changes,
			// because changing isOn raises onValueChanged, which would call back into this method.
			// They are added again afterwards.
			ExpiredPriceInfoList.gameObject.SetActive(true);
            warehouseProxy.ExpiredSelectPrice[ExpiredSelectNow] = id + 1;
            for(int i = 0; i < 3; i++)
            {
                var toggle = ExpiredPriceInfoList.GetChild(i).GetComponent<Toggle>();
                if (toggle.isOn != (id == i))
                {
                    toggle.onValueChanged.RemoveAllListeners();
                    toggle.isOn = (id == i);
                    int tempid = i;
                    toggle.onValueChanged.AddListener((flag) =>
                    {
                        ExpiredSelectPrice(tempid);
                    });
                }
            }
            // A redraw updates the totals and the row's time text for the new period.
            if(needdraw)ShowBuyExpired(false);
        }

        void buyExpiredItems(int buyChannel = 1)
        {
            // Channel 1 needs money of at least RenewPrice, and channel 5 needs gold of at least
            // RenewGoldPrice. Either shortfall closes the popup and hands off to the scene's
            // notice.
            if (LobbyManager.Instance.userInfo.money < RenewPrice && buyChannel == 1)
            {
                ExpiredDetail.SetActive(false);
                CommonManager.Instance.closePopWindow();
                Scene.dontHavaEnoughMoney();
            }
            else if (LobbyManager.Instance.userInfo.gold < RenewGoldPrice && buyChannel == 5)
            {
                ExpiredDetail.SetActive(false);
                CommonManager.Instance.closePopWindow();
                Scene.dontHavaEnoughDiamond();
            }
            else
            {
                ArrayList list = new ArrayList();
                ArrayList storagelist = new ArrayList();
                ArrayList periodlist = new ArrayList();
                foreach (var kv in warehouseProxy.ExpiredSelectFlag)
                {
                    long storageid = kv.Key;
                    int shopid = kv.Value;
                    ShopInfo info = LobbyManager.Instance.shopProxy.allShopInfo[shopid];
                    int period = warehouseProxy.ExpiredSelectPrice[storageid];
                    //开始续费
                    storagelist.Add(storageid.ToString());
                    periodlist.Add(period.ToString());
                }
                // The storage ids and periods are parallel lists built in the same enumeration
                // order, followed by the channel. The reply event callBackRenewals shows a notice
                // and flags a redraw.
                list.Add(storagelist);
                list.Add(periodlist);
                list.Add(buyChannel);

                LobbyManager.Instance.callRemote("renewals", list);

                needtoRefrash = true;
                ExpiredDetail.SetActive(false);
                CommonManager.Instance.closePopWindow();
            }
        }

        void SelectExpired(long storageid, int shopid)
        {
            // Clicking a row toggles its membership in the selection. Any manual change drops
            // isSelectAll, and the redraw then decides it again.
            if (warehouseProxy.ExpiredSelectFlag.ContainsKey(storageid)) warehouseProxy.ExpiredSelectFlag.Remove(storageid);
            else warehouseProxy.ExpiredSelectFlag[storageid] = shopid;
            if (isSelectAll)
            {
                isSelectAll = false;
            }
            ShowExpiredlist();
        }

        Dictionary<StorageBean, int> expiredShowDic = new Dictionary<StorageBean, int>();
        /// <summary>
        /// Rebuilds the expired rows from every storage entry. An entry is kept when it is expired,
        /// has a shop id other than -1, and its shop info has priceType 5. Keys are StorageBean
        /// objects, and values are shop ids.
        /// </summary>
        private void iniTexpiredShowDic()
        {
            expiredShowDic.Clear() ;
            foreach (DictionaryEntry i in LobbyManager.Instance.userInfo.storageMap)
            {
                StorageBean storage = i.Value as StorageBean;
                if (storage.isExpired())
                {
                    int shopid = LobbyManager.Instance.shopProxy.getShopId(storage.type, storage.tid);
                    if (shopid == -1) continue;
                    ShopInfo info = LobbyManager.Instance.shopProxy.allShopInfo[shopid];
                    if (info.priceType == 5)
                    {
                        expiredShowDic.Add(storage, shopid);
                    }
                }
            }
        }
		/// <summary>
		/// The tint for disabled buttons and their labels.
		/// </summary>
		private Color grey = new Color(0.7f, 0.7f, 0.7f, 1.0f);
        void ShowExpiredlist()
        {
			Transform template = expiredlist.GetChild(0);
			int count = 0;
			iniTexpiredShowDic();
            // Assumed true, then cleared by any row that is not selected. With no rows it stays
            // true, which is why the label check below also needs a count above 0.
            isSelectAll = true;
            foreach ( var kv in expiredShowDic )
            {
				StorageBean storage = kv.Key;
                long storageid = storage.id;
				int shopid = kv.Value;
				TplShopBase tpl = TplManager.Instance.getBaseInfoByTypeAndTid(storage.type, storage.tid);
				count++;
				GameObject item = null;
				Transform item_tsf = null;
				if ( expiredlist.childCount > count - 1 )
				{
					item_tsf = expiredlist.GetChild( count - 1 );
					item = item_tsf.gameObject;
					item.SetActive( true );
				}
				else
				{
					item = GameObject.Instantiate( template.gameObject );
					item.name = "XXXXX " + count;
					item_tsf = item.transform;
					item_tsf.SetParent( expiredlist );
					item_tsf.localScale = Vector3.one;
					item_tsf.localPosition = Vector3.zero;
				}

				//item drawer
				var NameImageTrans = item_tsf.Find( "Name" ) as RectTransform;
				var NameImage = NameImageTrans.GetComponent<Image>();
				var NameText = NameImageTrans.GetChild( 0 ).GetComponent<Text>();
				NameText.text = tpl.name;
				
				var avatarIcon = item_tsf.Find( "AvatarIcon" ).GetComponent<RawImage>();
				var weaponIcon = item_tsf.Find( "itemIcon" ).GetComponent<Image>();
				Sprite ItemIcon = storage.getSprite();

				var backimg = item.GetComponent<Image>();
				// Reset on every draw so a reused row does not keep a weapon color. Weapons
				// override it from their color below.
				backimg.sprite = weaponBGsprites[0];

				if ( storage.type == 1 )
				{
					weaponIcon.sprite = ItemIcon;
					SpriteProvider.setImageSize( weaponIcon , imgSize , true );
					weaponIcon.enabled = true;
					avatarIcon.gameObject.SetActive( false );

					TplShopWeaponItem swItem = tpl as TplShopWeaponItem;
					if ( swItem.color < 3 )
					{
						NameImage.enabled = false;
						NameImageTrans.sizeDelta = new Vector2( 0 , 0 );
					}
					else
					{
						NameImage.enabled = true;
						NameImage.sprite = AssetManager.GetSprite( "Scenes/scene_lobby_asset" , "WeaponIcon" + (swItem.color - 2) , null );
						NameImage.SetNativeSize();
					}

					backimg.sprite = weaponBGsprites[swItem.color-1];


				}
				else if ( storage.type == 2 )
				{
					var shopAvatar = tpl as TplShopAvatar;
					if ( shopAvatar.type == 1 )
					{
						weaponIcon.enabled = false;
						avatarIcon.gameObject.SetActive( true );
						NameImage.enabled = shopAvatar.groupID >= 1 && shopAvatar.groupID <= AvatarTypeIcon.Length;
						if (NameImage.enabled) NameImage.sprite = AvatarTypeIcon[shopAvatar.groupID - 1];
						NameImage.rectTransform.sizeDelta = avataysize;

						SpriteProvider.setRawImagePivotFromSprite( avatarIcon , ItemIcon , 0.6f );
					}
					else
					{
						weaponIcon.enabled = true;
						avatarIcon.gameObject.SetActive( false );
						NameImage.enabled = false;
						NameImageTrans.sizeDelta = new Vector2( 0 , 0 );

						weaponIcon.sprite = ItemIcon;
						SpriteProvider.setImageSize( weaponIcon , imgSize , true );
					}
				}
				else
				{
					weaponIcon.enabled = true;
					avatarIcon.gameObject.SetActive( false );
					NameImage.enabled = false;
					NameImageTrans.sizeDelta = new Vector2( 0 , 0 );

					weaponIcon.sprite = ItemIcon;
					SpriteProvider.setImageSize( weaponIcon , imgSize , true );
				}

				if ( !warehouseProxy.ExpiredSelectPrice.ContainsKey( storageid ) ) warehouseProxy.ExpiredSelectPrice[storageid] = 1;
				int selectOrder = warehouseProxy.ExpiredSelectPrice[storageid];
				
				ShopInfo info = LobbyManager.Instance.shopProxy.allShopInfo[shopid];
				info.getPricebyID( selectOrder );
				// Shows the price for the chosen period followed by '/', then the diamond price in
				// the nested Time/Image/Text label.
				item_tsf.Find( "Time" ).GetComponent<Text>().text = info.getPricebyID( selectOrder ).ToString() + '/';
                item_tsf.Find("Time/Image/Text").GetComponent<Text>().text = info.getDiamonePricebyID(selectOrder).ToString();


				var clickImgTrans = item_tsf.Find("click");
				// The checkmark follows the proxy's selection, which survives redraws and
				// reopening the tab.
				if (warehouseProxy.ExpiredSelectFlag.ContainsKey(storageid))
				{
					clickImgTrans.GetChild(0).GetComponent<Image>().enabled = true;
				}
				else
				{
					clickImgTrans.GetChild(0).GetComponent<Image>().enabled = false;
					isSelectAll = false;
				}

				// The detail button opens the shop page for this item. A click on the row itself
				// toggles its selection.
				var btn = item_tsf.Find("ClickBtn").GetComponent<Button>();
				btn.onClick.RemoveAllListeners();
				btn.transform.GetChild( 0 ).GetComponent<Text>().text = getStr(454);
                int kind = storage.type;
                int tid = storage.tid;
				btn.onClick.AddListener(() =>
				{
                    onShowDetailClick( kind , tid , shopid );
				});

				Button sb = item.GetComponent<Button>();
				if (sb == null) sb = item.AddComponent<Button>();
				else sb.onClick.RemoveAllListeners();

				sb.onClick.AddListener(() =>
				{
					SelectExpired(storageid,shopid);
				});
			}
			for ( int i = count; i < expiredlist.childCount; i++ )
			{
				expiredlist.GetChild( i ).gameObject.SetActive( false );
			}

            // The label shows language string 2964 only when rows exist and all are selected.
            // Otherwise it shows 2752.
            if (isSelectAll && expiredShowDic.Count > 0) SelectAll.transform.GetChild(0).GetComponent<Text>().text = getStr(2964);
            else SelectAll.transform.GetChild(0).GetComponent<Text>().text = getStr(2752);

            // Buy and delete are greyed and disabled while nothing is selected. With no rows,
            // select-all is disabled as well, and buy and delete are greyed again.
            if (warehouseProxy.ExpiredSelectFlag.Count == 0)
            {
                gotoBuyBtn.interactable = false;
                gotoBuyBtn.image.color = grey;
                gotoBuyBtn.transform.GetChild(0).GetComponent<Text>().color = grey;
                expiredDeleteBtn.interactable = false;
                expiredDeleteBtn.image.color = grey;
                expiredDeleteBtn.transform.GetChild(0).GetComponent<Text>().color = grey;
                
            }
            else
            {
                gotoBuyBtn.interactable = true;
                gotoBuyBtn.image.color = Color.white;
                gotoBuyBtn.transform.GetChild(0).GetComponent<Text>().color = Color.white;
                expiredDeleteBtn.interactable = true;
                expiredDeleteBtn.image.color = Color.white;
                expiredDeleteBtn.transform.GetChild(0).GetComponent<Text>().color = Color.white;
            }

            if (expiredShowDic.Count == 0)
            {
                SelectAll.interactable = false;
                SelectAll.image.color = grey;
                SelectAll.transform.GetChild(0).GetComponent<Text>().color = grey;

                gotoBuyBtn.interactable = false;
                gotoBuyBtn.image.color = grey;
                gotoBuyBtn.transform.GetChild(0).GetComponent<Text>().color = grey;
                expiredDeleteBtn.interactable = false;
                expiredDeleteBtn.image.color = grey;
                expiredDeleteBtn.transform.GetChild(0).GetComponent<Text>().color = grey;
                gotoBuyBtn.interactable = false;
                gotoBuyBtn.image.color = grey;
                gotoBuyBtn.transform.GetChild(0).GetComponent<Text>().color = grey;
                expiredDeleteBtn.interactable = false;
                expiredDeleteBtn.image.color = grey;
                expiredDeleteBtn.transform.GetChild(0).GetComponent<Text>().color = grey;
            }
            else
            {
                SelectAll.interactable = true;
                SelectAll.image.color = Color.white;
                SelectAll.transform.GetChild(0).GetComponent<Text>().color = Color.white;
            }

        }

        void onShowDetailClick( int kind , int tid , int shopid )
        {
            // The shop history is cleared, then one detail record with shop id, kind and tid is
            // pushed. WareHouse is pushed onto the scene stack before switching to WeaponShop2.
            LobbyManager.Instance.shopProxy.clearRecord();
            LobbyManager.Instance.shopProxy.shopType = FirstButton.common;
            LobbyManager.Instance.shopProxy.LastFirstButton = FirstButton.other;
            ArrayList list = new ArrayList();
            list.Add( shopid );
            list.Add( kind );
            list.Add( tid );
            LobbyManager.Instance.shopProxy.PushRecord( FirstButton.none , SecondButton.none , ThirdButton.detial , list );
            LobbyManager.Instance.Scene.pushState(LobbyState.WareHouse);
            LobbyManager.Instance.Scene.GotoUISync(LobbyState.WeaponShop2, 0f, false);
        }

        private void showBagBtns(int bagID, int bagcount)
        {
            // bagID is 0-based here. Child 0 is the normal look and child 1 the selected look.
            // Only owned bags are touched, so locked buttons keep their locked look.
            for ( int i = 0; i < bagcount; i++ )
            {
                bagBtn[i].transform.GetChild(0).gameObject.SetActive((i != bagID));
                bagBtn[i].transform.GetChild(1).gameObject.SetActive((i == bagID));
            }
        }

        private void showBag(int bagID)
        {
            // bagID is 1-based and must not exceed bagBeanVec.Count, or the list index fails.
            BagIndex = bagID;
			getPrecedenceWeapon();
            ArrayList bags = LobbyManager.Instance.userInfo.bagBeanVec;
            int bagcount = bags.Count;
            showBagBtns(bagID - 1, bagcount);

            BagBean bag = bags[bagID - 1] as BagBean;

            // These are storage ids, looked up as string keys in storageMap. Only the first four
            // entries have slots in equipsView.
            long[] tidlist = {
                bag.masterWeapon,
                bag.secondaryWeapon,
                bag.closedWeapon,
                bag.boom1,
                bag.boom2,
                bag.boom3
            };

            for (int i = 0; i < 4; i++)
            {
                // A zero id means an empty slot, which shows the placeholder and hides the icon.
                if(tidlist[i] == 0)
                {
					equipsView.transform.GetChild( i ).Find("jianying (1)").gameObject.SetActive( true );
					equipsView.transform.GetChild(i).Find("weaponIcon").gameObject.SetActive(false);

				}
				else
                {
                    float resize = 0.7f;
                    StorageBean storage = LobbyManager.Instance.userInfo.storageMap[tidlist[i].ToString()] as StorageBean;
                    equipsView.transform.GetChild( i ).Find("jianying (1)").gameObject.SetActive( false );
					equipsView.transform.GetChild(i).Find("weaponIcon").gameObject.SetActive(true);

					Image vimg = equipsView.transform.GetChild(i).Find("weaponIcon").GetComponent<Image>();
                    // The icon is scaled to 70% of the slot size, or 60% for the fourth slot. A
                    // null sprite leaves the slot's previous image in place.
                    Sprite sprite = SpriteProvider.getSprite(tidlist[i]);
                    if (sprite != null)
                    {
                        if (i >= 3) resize = 0.6f;
                        vimg.sprite = sprite;
                        vimg.SetNativeSize();
                        SpriteProvider.setImageSize(vimg, vimg.transform.parent.GetComponent<RectTransform>().sizeDelta * resize, true);
                    }

                }
            }

            bool hasJinbi = false;

            foreach (var kv in LobbyManager.Instance.userInfo.stuffs)
            {
                var storage = kv.Value;
                if (storage.tid == 6)
                {
                    hasJinbi = true;
                    break;
                }
            }

        }

        private void useItemBtnClick(long sid)
        {
            // Acts only on storage type 3. Tid 33 opens the name panel, 91 or 7 go to Idle with
            // scene parameters {1, 4, 0}, 42 to 44 open weapon storage with lastWeaponStorageType
            // 1 to 3, and 129 opens Artifact. Otherwise template type 2 sends selectItem, type 3
            // does nothing, and any other type sends useStorageItem. Tids 32 and 69 do nothing.
            StorageBean storage = LobbyManager.Instance.userInfo.stuffs[sid];
            TplShopStuffItem tpl = TplManager.Instance.getShopStuffItem()[storage.tid];

            int useWhere = tpl.type;

            if (storage.type == 3)
            {
                if (storage.tid == 33)
                {
                    Scene.OpenCreateNamePanel();
                }
                else if (storage.tid == 32)
                {
                    //composite
                }
                else if (storage.tid == 91 || storage.tid == 7)//聊天箱子
                {
                    Scene.setGotoScenePara( new int[] { 1 , 4 , 0 } );
                    LobbyManager.Instance.State = LobbyState.Idle;
                    Scene.setGotoScene( false );
                }
                else if (storage.tid == 42 || storage.tid == 43 || storage.tid == 44)
                {
					Scene.lastWeaponStorageType = storage.tid - 41;
					LobbyManager.Instance.Scene.GotoUISync(LobbyState.WeaponStorage , 0f , false );
				}
                else if (storage.tid == 129)//英雄武器箱
                {
					LobbyManager.Instance.Scene.GotoUISync( LobbyState.Artifact , 0f , false );
				}
                else if (storage.tid == 69)//合成箱
                {
                    //composite
                }
                else if (useWhere == 2)//装饰物品
                {
                    ArrayList list = new ArrayList();
                    list.Add(storage.id.ToString());

					LobbyManager.Instance.callRemote("selectItem", list);
                }
                else if (useWhere == 3)//无需手动点击使用的物品
                {
				}
                else//使用物品
                {
                    ArrayList list = new ArrayList();
                    list.Add(storage.id.ToString());
                    LobbyManager.Instance.callRemote("useStorageItem", list);
                }
            }
        }

        private void drawPrice(int tempTouch, int PriceId, int n)
        {
            // Opens the buy panel for the kind 3 shop entry matching PriceId, with a quantity of
            // 1.
            Scene.playBtnSound( SSJJ.Sound.BtnSounds.MainClick );
            Scene.showBuyConfirmPanel(LobbyManager.Instance.shopProxy.getShopId(3, PriceId), 1, false);
        }

        private void onExitButtonClick()
        {
            // Pops the state pushed by whatever opened this screen. If the popped state is
            // WareHouse itself, going there would reopen this screen, so it goes to Idle after 0.2
            // seconds instead.
            Scene.playBtnSound(SSJJ.Sound.BtnSounds.Back);

            Scene.PlayTopUICloseAni();
            
            LobbyState playst =  Scene.popState();

            if (playst == LobbyState.WareHouse)
            {
                Scene.GotoUISync(LobbyState.Idle, 0.2f, false);
            }
            else Scene.GotoUISync(playst, 0f, false);
        }

        void gotoUIDelay(LobbyState st)
        {
            // Triggers the "exit" animation on the first child and delays the switch by 0.5
            // seconds.
            Scene.PlayTopUICloseAni();
            gameObject.transform.GetChild(0).GetComponent<Animator>().SetTrigger( "exit" );
            Scene.GotoUISync(st, 0.5f, false);
        }

        public void OnDestroy()
        {
            // Clears new flags, puts the avatar model back at the scene's start position, unloads
            // the equip bundle, and unsubscribes the handler added in Awake.
            clearNewWeapon();
            if (Scene.AvatarDjd != null)
                Scene.AvatarDjd.transform.parent.localPosition = Scene.startBodyPosition;
            AssetManager.UnloadBundle("Scenes/scene_lobby_equip", true);

            EventManager.Instance.Event -= eventHandler;
        }

        private void getPrecedenceWeapon()
        {
            // The preview weapon is the current bag's first non-empty slot, in the order master,
            // secondary, closed and boom1. An empty bag falls back to template id 9. The preview
            // change is always flagged.
            BagBean bag = LobbyManager.Instance.userInfo.bagBeanVec[BagIndex - 1] as BagBean;
            long storageid = 0;
            if (bag.masterWeapon != 0)
            {
                storageid = bag.masterWeapon;
            }
            else if (bag.secondaryWeapon != 0)
            {
                storageid = bag.secondaryWeapon;
            }
            else if (bag.closedWeapon != 0)
            {
                storageid = bag.closedWeapon;
            }
            else if (bag.boom1 != 0)
            {
                storageid = bag.boom1;
            }

            if (storageid != 0)
            {
                StorageBean storage = LobbyManager.Instance.userInfo.getStorageBeanByID(storageid);

                weaponShowID = storage.tid;
            }
            else
            {
                weaponShowID = 9;
            }
            needChangeWeapon = true;
        }

        void eventHandler(string name, object args)
        {
            // Equip and unequip flag a redraw and re-pick the preview weapon. Avatar and
            // decoration events flag a new avatar preview. Storage add and delete events rebuild
            // the weapon sort first, so the next draw sees the new order.
            if (name == "onUnequip")
            {
                //刷新装配列表状态
                needtoRefrash = true;
				getPrecedenceWeapon();
				needChangeWeapon = true;
			}
            else if (name == "onEquip")
            {
                //刷新装配列表状态
                needtoRefrash = true;
				getPrecedenceWeapon();
				needChangeWeapon = true;
			}
            else if (name == "AvatarChanged")
            {
                needtoRefrash = true;
                needChangeAvatar = true;
            }
            else if (name == "UnequipDecoration")
            {
                needChangeAvatar = true;
                needtoRefrash = true;
            }
            else if (name == "EquipDecoration")
            {
				needChangeAvatar = true;
				// Unlike UnequipDecoration, this redraws at once and forced, which also resets
				// SubTypeIndex to 0 and rebuilds the right scroll.
				refreshall(TypeIndex, true);
			}
            else if (name == "buySucceed")
            {
                refreshall(TypeIndex, true);
            }
            else if (name == "onDeleteStorage")
            {
                UserWeaponDatasSortList();

                needtoRefrash = true;
            }
            else if (name == "onAddStorage")
            {
                UserWeaponDatasSortList();
                needtoRefrash = true;
            }
            else if (name == "callBackRenewals")
            {
                CommonManager.Instance.openNotify(getStr(2965));
                needtoRefrash = true;
            }
        }
        /// <summary>
        /// Flags set by events and clicks and cleared by Update, so several requests in one frame
        /// cause a single redraw or model load.
        /// </summary>
        private bool needtoRefrash = false;
        private bool needChangeWeapon = false;
        private bool needChangeAvatar = false;
        private int avatarShowID = 1;
        private int weaponShowID = 1;
        //监听是否需要刷新界面
        private void Update()
        {
            // Each flag is cleared before its work runs, so a request raised during that work is
            // handled on the next frame.
            if (needtoRefrash)
            {
                needtoRefrash = false;
                showMainView();
            }
            if (needChangeWeapon)
            {
                needChangeWeapon = false;
                // weaponShowID must be a template id present in the shop weapon table. Its
                // codeName picks the 3D model.
                Scene.Shop3DWeaponView(TplManager.Instance.getShopWeapon()[weaponShowID].codeName, false );
            }
            if (needChangeAvatar)
            {
                needChangeAvatar = false;

                // The avatar preview loads through a scene coroutine run on this component, so it
                // stops if this component is destroyed.
                StartCoroutine(SSJJ.Manager.LobbyManager.Instance.Scene.refreshShopWeaponAatar( avatarShowID, null, null ));
            }
        }
        #endregion
    }
}
