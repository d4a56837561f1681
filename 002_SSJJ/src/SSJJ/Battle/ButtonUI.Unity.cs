/*
 * Awake resolves each button, image, text and panel of the battle controls by object name and
 * caches the results in the fields. It also wires the toggle and C4 listeners, sets the first
 * visible state of several buttons and disables ScriptLoader components on some of them. Start
 * then applies the saved layout, which needs the fields Awake filled. OnEnable and OnDisable
 * register and clear the GenEventable handlers at the end of the file, through which outside
 * events move the fire button, reapply the layout or show the small-map button. DrawFireButton is
 * called each frame from Update and turns the controller's fire vector into the knob offset and
 * the aim line's angle and alpha.
 */
using UnityEngine;
using UnityEngine.UI;
using SSJJ;
using SSJJ.UI;
using SSJJ.Manager;
using SSJJ.Control;
using Loader;
using SSJJ.Utility;
using SSJJ.Event;
using SSJJ.Model.Weapon;
using System;
using SSJJ.Data;

namespace SSJJ.Battle
{
	public partial class ButtonUI : MonoBehaviour
	{
		/// <summary>
		/// Static handle to the component, assigned in Awake; when more than one ButtonUI wakes,
		/// the last one to run Awake is the one left here.
		/// </summary>
		public static ButtonUI Ins;
		public GameObject ButtonSquat;
		public GameObject ButtonSkill;
		public GameObject ButtonSwitch;

		public GameObject ButtonReload;
		public GameObject ButtonJump;

		public GameObject ButtonBag;

		public GameObject ButtonFire;
		public Image FireButton_Top;
		public Image FireBtnLine;
		public Image FireDirTriangle;

		public GameObject OneSizeButton;

		public GameObject TwoSizeButton;

		public GameObject ButtonFireClose;

		public GameObject ButtonPreciseFireAim;
		public GameObject ButtonPreciseFireAttack;

		public GameObject ButtonBomb;

		public GameObject ButtonC4;

		public GameObject ButtonRelive;

		public GameObject SwitchWeaponButton;
		public Button ButtonDemolition;
		public Image ButtonC4Fire;

		public Button SettingButton;

		public Button ButtonC4Throw;
		public Button ButtonSmallMap;

		public GameObject RpkSkillBtn;

		public GameObject JoystickBtn;

		public Text RestTime;

		public GameObject HeroWeaponPowerBtn;

		public Image PowerProgressImage;

		public Image PowerIcon;

		/// <summary>
		/// Private labels looked up in Awake; the hero power-progress methods write the gauge
		/// percentage and the bomb count into them.
		/// </summary>
		Text powerText;

		Text bombNumText;

		public Image ButtonBayonet;

		public Image BombButton;

		public Image KnifeButton_Human;
		public Image SecondaryKnifeButton_Human;
		public Image KnifeButton_Doun;
		public Image SecondaryKnifeButton_Doun;

		#region    新加的节点
		public GameObject ImageKnife;
		public GameObject ImageSquat;
		public GameObject ImageSecondaryKnife;
		public GameObject ImageRelive;
		#endregion

		public Button SkillButton;

		public Image SkillImage;

		public Image Skillmark;
		public Text SkillCDText;
		public Text SkillName;

		public GameObject GunPanel;

		public GameObject FireSelected;

		public GameObject KnifePanel;

		public GameObject PawPanel;

		public GameObject ObserverPanel;

		public GameObject BombPanel;

		public GameObject C4Panel;

		public GameObject BagPanel;

		public GameObject FXPanel;

		public GameObject PrecisePanel;

		public GameObject PveAddClipButton;

		public GameObject GoodGame;

		//武器切换
		public GameObject SelectWeapons;
		public Text WeaponText;
		public Text ClipText;
		public Text BagText;
		public GameObject ManualKnifeAttack;
		public GameObject ManualKnifeAttackOn;
		public GameObject ManualKnifeAttackOff;

		public GameObject ManualFire;


		public GameObject ManualFireOn;
		public GameObject ManualFireOff;
		public GameObject SelectWeaponInfo;

		public GameObject SelectWeaponRoot;

		public Button FirstWeaponBtn;

		public Button ScdWeaponBtn;

		public Button ThirdWeaponBtn;

		public Mask LeftMask;

		public Mask RightMask;

		public Image ThrowButton_SelectWeapon;

		public Text SelectWeaponName;

		public Text SelectWeaponClip;

		private Animator animator;

		/// <summary>
		/// Bag ID last seen by WeaponSwitch; when the current bag's ID differs, the picker is
		/// marked dirty and rebuilt, and lastId goes back to slot 1.
		/// </summary>
		int bagId;
		/// <summary>
		/// changeImage and changeSprite hold the front picker icon and the sprite it had before
		/// OnSelectForthWepn swapped in the slot-4 icon, so SelectWepon can put it back;
		/// changeButton is the button currently in front, set by Reset and by the two rotation
		/// methods.
		/// </summary>
		Image changeImage;
		Sprite changeSprite;
		Button changeButton;
		#region Unity

		public void Awake()
		{
			// Every public field below is overwritten by a lookup, so references assigned in the
			// inspector are replaced by whatever object carries the searched name.
			Ins = this;
			ButtonSkill = ObjectUtility.FindObject("ButtonSkill");
			ButtonSwitch = ObjectUtility.FindObject("ButtonSwitch");

			ButtonReload = ObjectUtility.FindObject("ButtonReload");
			// SkillButton and SkillImage both come from the object named ButtonSkill, so
			// drawSkillIcon's sprite and pressed-state changes land on the same button that
			// ButtonSkill shows and hides.
			SkillButton = ObjectUtility.FindComponent<Button>("ButtonSkill");
			Skillmark = ObjectUtility.FindComponent<Image>("Skillmark");
			SkillImage = ObjectUtility.FindComponent<Image>("ButtonSkill");
			SkillCDText = ObjectUtility.FindComponent<Text>("SkillCDText");
			SkillName = ObjectUtility.FindComponent<Text>("SkillName");
			ButtonJump = ObjectUtility.FindObject("ButtonJump");
			ButtonSquat = ObjectUtility.FindObject("ButtonSquat");

			ButtonBag = ObjectUtility.FindObject("ButtonBag");
			// The fire button is the object named FireButton_1; all fire-button positioning,
			// scaling and touch-follow code works on this object.
			ButtonFire = ObjectUtility.FindObject("FireButton_1");


			FireButton_Top = UIUtility.FindImage("FireButton_Top");
			FireBtnLine = UIUtility.FindImage("FireBtnLine");
			FireDirTriangle = UIUtility.FindImage("FireDirTriangle");
			FireDirTriangle.gameObject.SetActive(false);

			OneSizeButton = ObjectUtility.FindObject("OneSizeButton");

			TwoSizeButton = ObjectUtility.FindObject("TwoSizeButton");

			ButtonFireClose = ObjectUtility.FindObject("CloseFire");


			ButtonPreciseFireAim = ObjectUtility.FindObject("FireButtonPrecise_Aim");
			ButtonPreciseFireAttack = ObjectUtility.FindObject("FireButtonPrecise_Fire");


			ButtonBomb = ObjectUtility.FindObject("FireButton_Bomb");

			ButtonC4 = ObjectUtility.FindObject("ButtonC4");

			ButtonRelive = ObjectUtility.FindObject("ButtonRelive");

			SwitchWeaponButton = ObjectUtility.FindObject("SwitchWeaponButton");
			ButtonDemolition = UIUtility.FindButton("ButtonDemolition");
			ButtonC4Fire = UIUtility.FindImage("PlaceC4");

			ButtonC4Throw = UIUtility.FindButton("ThrowButton_C4");
			// BombButton is the image named ButtonBomb, while the ButtonBomb field above holds the
			// object named FireButton_Bomb; the two names are crossed, so check which one a change
			// is meant for.
			ButtonBayonet = UIUtility.FindImage("BayonetButton");
			BombButton = UIUtility.FindImage("ButtonBomb");

			KnifeButton_Human = UIUtility.FindImage("KnifeButton_Human");
			SecondaryKnifeButton_Human = UIUtility.FindImage("SecondaryKnifeButton_Human");
			KnifeButton_Doun = UIUtility.FindImage("KnifeButton_Doun");
			SecondaryKnifeButton_Doun = UIUtility.FindImage("SecondaryKnifeButton_Doun");

			SettingButton = UIUtility.FindButton("ButtonSetting", onSettingButton);

			RpkSkillBtn = ObjectUtility.FindObject("RpkSkillBtn");
			// This fixed spot lasts only until Start, because UpdateButtonPosition then sets the
			// configured hero-button position for both this button and HeroWeaponPowerBtn.
			RpkSkillBtn.transform.localPosition = new Vector2(230f, -297f);
			RestTime = ObjectUtility.FindComponent<Text>("RestTime");
			if (RpkSkillBtn != null)
				RpkSkillBtn.gameObject.SetActive(false);

			HeroWeaponPowerBtn = ObjectUtility.FindObject("HeroWeaponPower");
			PowerProgressImage = ObjectUtility.FindComponent<Image>("powerPercentImage");
			PowerIcon = ObjectUtility.FindComponent<Image>("powerIcon");
			powerText = ObjectUtility.FindComponent<Text>("powerText");
			bombNumText = ObjectUtility.FindComponent<Text>("bombNumText");
			HeroWeaponPowerBtn.transform.localPosition = new Vector2(230f, -297f);
			if (HeroWeaponPowerBtn != null)
				HeroWeaponPowerBtn.gameObject.SetActive(false);

			ImageKnife = ObjectUtility.FindObject("ImageKnife");
			ImageSquat = ObjectUtility.FindObject("ImageSquat");
			ImageSecondaryKnife = ObjectUtility.FindObject("ImageSecondaryKnife");
			ImageRelive = ObjectUtility.FindObject("ImageRelive");

			GunPanel = ObjectUtility.FindObject("GunPanel");

			FireSelected = ObjectUtility.FindObject("FireSelected");

			KnifePanel = ObjectUtility.FindObject("KnifePanel");

			ManualKnifeAttack = ObjectUtility.FindObject("ManualKnifeAttack");
			// Clicking flips BattleConfig.ManualKnifeAttack through OnKnifeAttackOn; the On and
			// Off indicators start as mirror images of the current config value, so exactly one of
			// them is visible.
			ManualKnifeAttack.GetComponent<Button>().onClick.AddListener(OnKnifeAttackOn);
			ManualKnifeAttackOn = ObjectUtility.FindObject("ManualKnifeAttackOn");
			ManualKnifeAttackOff = ObjectUtility.FindObject("ManualKnifeAttackOff");
			ManualKnifeAttackOn.SetActive(BattleConfig.ManualKnifeAttack);
			ManualKnifeAttackOff.SetActive(!BattleConfig.ManualKnifeAttack);

			ManualFire = ObjectUtility.FindObject("ManualFire");
			// The auto-fire toggle starts hidden; UpdateAutoFireButton shows it in PvE races when
			// the current weapon is a pistol, rifle or shotgun.
			ManualFire.GetComponent<Button>().onClick.AddListener(OnAutoFire);
			ManualFireOn = ObjectUtility.FindObject("ManualFireOn");
			ManualFireOff = ObjectUtility.FindObject("ManualFireOff");
			ManualFire.SetActive(false);
			ManualFireOn.SetActive(BattleConfig.AutoFire);
			ManualFireOff.SetActive(!BattleConfig.AutoFire);

			PawPanel = ObjectUtility.FindObject("PawPanel"); ;

			ObserverPanel = ObjectUtility.FindObject("ObserverPanel"); ;

			BombPanel = ObjectUtility.FindObject("BombPanel"); ;

			C4Panel = ObjectUtility.FindObject("C4Panel"); ;

			BagPanel = ObjectUtility.FindObject("BagPanel"); ;

			FXPanel = ObjectUtility.FindObject("FXPanel"); ;

			PrecisePanel = ObjectUtility.FindObject("PrecisePanel");

			PveAddClipButton = ObjectUtility.FindObject("PveAddClipButton");
			// Within this class only SetButtonsActivity turns this button on again.
			PveAddClipButton.gameObject.SetActive(false);

			GoodGame = ObjectUtility.FindObject("GoodGame");
			// Hidden until DrawGoodGame decides, each frame in race type 2, whether the player may
			// still give a like.
			GoodGame.SetActive(false);

			SelectWeapons = ObjectUtility.FindObject("SelectWeapons");

			ButtonSmallMap = UIUtility.FindButton("ButtonSmallMap", onSmallMapButton);
			// Stays hidden until the ShowButtonSmallMap or ResetHeadPanelUIAnchorPosition event,
			// or SetButtonsActivity(true), shows it; onSettingButton hides it again.
			ButtonSmallMap.gameObject.SetActive(false);

			ClipText = ObjectUtility.FindComponent<Text>("ClipText");
			WeaponText = ObjectUtility.FindComponent<Text>("WeaponText");
			BagText = ObjectUtility.FindComponent<Text>("BagText");


			// Pressing down on the C4 button (onDown, not a full click) is routed to
			// ButtonC4Click.
			EventTriggerListener.Get(ButtonC4).onDown = ButtonC4Click;

			SelectWeaponInfo = ObjectUtility.FindObject("SelectWeaponInfo");
			SelectWeaponRoot = ObjectUtility.FindObject("SelectWeaponRoot");
			FirstWeaponBtn = UIUtility.FindButton("FirstWeaponBtn");
			ScdWeaponBtn = UIUtility.FindButton("ScdWeaponBtn");
			ThirdWeaponBtn = UIUtility.FindButton("ThirdWeaponBtn");
			LeftMask = ObjectUtility.FindComponent<Mask>("LeftMask");
			RightMask = ObjectUtility.FindComponent<Mask>("RightMask");
			ThrowButton_SelectWeapon = UIUtility.FindImage("ThrowButton_SelectWeapon");
			SelectWeaponName = UIUtility.FindText("SelectWeaponName");
			SelectWeaponClip = UIUtility.FindText("SelectWeaponClip");
			// weaponBtns and positionList are filled in the same order (first, second, third).
			// Reset and the rotation methods put the button at display position i on
			// positionList[i], so position 0 is where FirstWeaponBtn was authored.
			weaponBtns.Add(FirstWeaponBtn);
			weaponBtns.Add(ScdWeaponBtn);
			weaponBtns.Add(ThirdWeaponBtn);

			positionList.Add(FirstWeaponBtn.transform.localPosition);
			positionList.Add(ScdWeaponBtn.transform.localPosition);
			positionList.Add(ThirdWeaponBtn.transform.localPosition);


			// ScriptLoader components are switched off on the precise-aim, close-fire, one-size,
			// two-size and squat buttons and under the knife and paw panels.
			var ex1 = ButtonPreciseFireAim.GetComponent<ScriptLoader>();
			if (ex1 != null)
			{
				ex1.enabled = false;
			}

			// GetComponentsInChildren without includeInactive skips inactive GameObjects, so a
			// ScriptLoader on a child that is inactive at Awake stays enabled.
			foreach (var ex2 in KnifePanel.GetComponentsInChildren<ScriptLoader>())
			{
				if (ex2 != null)
				{
					ex2.enabled = false;
				}
			}

			foreach (var ex2 in PawPanel.GetComponentsInChildren<ScriptLoader>())
			{
				if (ex2 != null)
				{
					ex2.enabled = false;
				}
			}

			var jumpr = ButtonFireClose.GetComponent<ScriptLoader>();
			if (jumpr != null)
			{
				jumpr.enabled = false;
			}

			var onesr = OneSizeButton.GetComponent<ScriptLoader>();
			if (onesr != null)
			{
				onesr.enabled = false;
			}

			var twor = TwoSizeButton.GetComponent<ScriptLoader>();
			if (twor != null)
			{
				twor.enabled = false;
			}

			var cr = ButtonSquat.GetComponent<ScriptLoader>();
			if (cr != null)
			{
				cr.enabled = false;
			}

		}

		/// <summary>
		/// Sets every panel and button to one visibility. Update calls it with false after all
		/// other update methods whenever ClientEntityManager reports an observer, so that choice
		/// wins for the frame. The cached mode fields are not touched, so after a hide the mode
		/// methods reshow their buttons only once their computed mode changes. Passing true shows
		/// everything, including buttons the current modes would keep hidden.
		/// </summary>
		void SetButtonsActivity(bool show)
		{
			ButtonSmallMap.gameObject.SetActive(show);
			KnifePanel.SetActive(show);
			GunPanel.SetActive(show);
			PawPanel.SetActive(show);
			ObserverPanel.SetActive(show);
			ButtonSkill.SetActive(show);
			ButtonReload.SetActive(show);
			ButtonJump.SetActive(show);
			BombPanel.SetActive(show);
			C4Panel.SetActive(show);
			ButtonDemolition.gameObject.SetActive(show);
			ButtonC4.gameObject.SetActive(show);
			ButtonC4Throw.gameObject.SetActive(show);
			BagPanel.SetActive(show);
			FXPanel.SetActive(show);
			PrecisePanel.SetActive(show);
			ButtonRelive.SetActive(show);
			ButtonSquat.SetActive(show);
			PveAddClipButton.SetActive(show);
			ImageSquat.SetActive(show);
			ButtonBayonet.gameObject.SetActive(show);
			BombButton.gameObject.SetActive(show);
			GoodGame.gameObject.SetActive(show);
			ManualKnifeAttack.SetActive(show);
			SelectWeapons.SetActive(show);
			RpkSkillBtn.SetActive(show);
			HeroWeaponPowerBtn.SetActive(show);
			ManualFire.SetActive(show);
		}

		/// <summary>
		/// Flips the manual-knife setting. Turning it on enables MechAutoAttack and AutoFireMode.
		/// Next frame updateFireMode shows FireSelected and updateKnifeMode shows ImageKnife.
		/// Turning it off also clears AutoSecondFireMode, so both knife indicators go away.
		/// UpdateManualKnifeButton mirrors the indicators again each frame; the SetActive calls
		/// here only make the change visible before then.
		/// </summary>
		void OnKnifeAttackOn()
		{
			BattleConfig.ManualKnifeAttack = !BattleConfig.ManualKnifeAttack;

			if (BattleConfig.ManualKnifeAttack)
			{
				MyPlayerManager.Instance.MechAutoAttack = true;
				MyPlayerManager.Instance.AutoFireMode = true;
				ManualKnifeAttackOn.gameObject.SetActive(true);
				ManualKnifeAttackOff.gameObject.SetActive(false);
			}
			else
			{
				MyPlayerManager.Instance.MechAutoAttack = false;
				MyPlayerManager.Instance.AutoFireMode = false;
				MyPlayerManager.Instance.AutoSecondFireMode = false;
				ManualKnifeAttackOn.gameObject.SetActive(false);
				ManualKnifeAttackOff.gameObject.SetActive(true);
			}
		}

		/// <summary>
		/// Flips BattleConfig.AutoFire; only the off path touches the first-person renderer,
		/// clearing its IsAutoFire flag, while the on path just swaps the indicators.
		/// </summary>
		void OnAutoFire()
		{
			BattleConfig.AutoFire = !BattleConfig.AutoFire;

			if (BattleConfig.AutoFire)
			{
				ManualFireOn.gameObject.SetActive(true);
				ManualFireOff.gameObject.SetActive(false);
			}
			else
			{
				RenderManager.Instance.FirstPerson.IsAutoFire = false;
				ManualFireOn.gameObject.SetActive(false);
				ManualFireOff.gameObject.SetActive(true);
			}
		}

		/// <summary>
		/// Runs after Awake has cached every button, which UpdateButtonPosition needs before it can
		/// apply the stored layout.
		/// </summary>
		public void Start()
		{
			

			UpdateButtonPosition();
		}


		/// <summary>
		/// Draws the fire stick from the controller's FirePos and FireVector. Example: vector (0.6,
		/// -0.8) has length 1, x is positive, so angle = 180 + asin(-0.8) in degrees = 180 - 53.13
		/// = 126.87. The knob moves to (54.6, -72.8) and the line alpha is 0.5. A zero vector
		/// leaves angle 0, the knob centred and the line invisible.
		/// </summary>
		void DrawFireButton()
		{
			if (!ButtonFire.activeSelf) { return; }
			Vector2 firePos = SSJJ.Manager.ControlManager.Instance.Controller.FirePos;
			Vector2 direction = SSJJ.Manager.ControlManager.Instance.Controller.FireVector;


			float angle = 0;
			// Vectors of length 1 or more are cut to unit length, so the knob never travels past
			// 91 units and the line alpha tops out at 0.5; shorter vectors are kept as they are,
			// e.g. (0.3, 0) puts the knob at (27.3, 0).
			if (direction.magnitude >= 1f)
			{
				direction.Normalize();
			}
			if (direction.magnitude > 0)
			{
				if (direction.x < 0)
				{
					// Asin returns radians between -π/2 and π/2 and 57.29578 turns them into
					// degrees; the left half negates the angle and the right half adds 180, so for
					// example (-1, 0) gives 0 and (1, 0) gives 180.
					angle = -Mathf.Asin(direction.y / direction.magnitude) * 57.29578f;
				}
				else
				{
					angle = 180 + Mathf.Asin(direction.y / direction.magnitude) * 57.29578f;
				}
			}

			Vector2 dir;
			dir = default(Vector2);

			float dis = 91f;
			dir.x = (direction.x * dis);
			dir.y = (direction.y * dis);
			FireButton_Top.transform.localPosition = dir;

			// With follow mode on, the fire button is moved to the controller's fire position
			// every frame, on top of the moves made by TouchRightScreen.
			if (BattleConfig.ButtonFollowMode && ButtonFire.activeSelf)
			{
				SetFireButtonPosition(firePos);
			}
			FireBtnLine.transform.localRotation = Quaternion.Euler(0, 0, angle);
			// Only the alpha changes, keeping the line's colour; it is half the stick deflection,
			// so a resting stick hides the line.
			FireBtnLine.color = new Color(FireBtnLine.color.r, FireBtnLine.color.g, FireBtnLine.color.b, direction.magnitude * 0.5f);
		}



		void ButtonC4Click()
		{
		}

		void ButtonSwitchClick()
		{

			CloseC4Button();
		}

		/// <summary>
		/// GenEvent here and ClearEvent in OnDisable bracket the enabled period, tying the
		/// GenEventable handlers below to the time the component is enabled.
		/// </summary>
		public void OnEnable()
		{
			EventBehavior.GenEvent<ButtonUI>(this);
		}

		public void OnDisable()
		{
			EventBehavior.ClearEvent<ButtonUI>(this);
		}


		#endregion


		#region Outer Event

		/// <summary>
		/// 收到的触屏右侧的位置信息
		/// </summary>
		[GenEventable("TouchRightScreen")]
		public void TouchRightScreen(System.Object args)
		{


			// args must be a float array holding at least x and y; any other type makes the cast
			// yield null and the index then throws.
			float[] pos = args as float[];
			Vector2 vpos = new Vector2(pos[0], pos[1]);

			// Touches are ignored while the fire button is hidden; SetFireButtonPosition also
			// ignores a touch exactly at (0, 0).
			if (ButtonFire.activeSelf)
			{
				SetFireButtonPosition(vpos);
			}
		}

		[GenEventable("ButtonEvent_UpdateButtonPosition")]
		public void ButtonEvent_UpdateButtonPosition(System.Object args)
		{
			UpdateButtonPosition();
		}

		[GenEventable("StartNewSection")]
		public void StartNewSection(System.Object args)
		{
			// SelectWepon(1) does nothing when lastId is already 1, so a new section starting on
			// slot 1 leaves the picker as it is.
			CloseC4Button();
			SelectWepon(1);
		}

		[GenEventable("PveSwitchBag")]
		public void PveSwitchBag(System.Object args)
		{
			// Fixed spot for the bag button in PvE; the next UpdateButtonPosition call replaces it
			// with the configured position.
			ButtonBag.GetComponent<RectTransform>().localPosition = new Vector2(87f, 12f);
		}

		[GenEventable("SetFireBtnDef")]
		public void SetFireBtnDef(System.Object args)
		{
			// Puts the fire button and both knife buttons and the knife indicator back at the
			// default fire position; the bomb and precise-fire buttons keep their current places.
			ButtonFire.transform.localPosition = BattleConfig.ButtonFirePositionDefault;

			KnifeButton_Human.transform.localPosition = BattleConfig.ButtonFirePositionDefault;
			KnifeButton_Doun.transform.localPosition = BattleConfig.ButtonFirePositionDefault;
			ImageKnife.transform.localPosition = BattleConfig.ButtonFirePositionDefault;
		}

		/// <summary>
		/// One handler is bound to two event names, and both only show the small-map button.
		/// </summary>
		[GenEventable("ResetHeadPanelUIAnchorPosition", "ShowButtonSmallMap")]
		public void ResetHeadPanelUIAnchorPositionOrShowButtonSmallMap(System.Object args)
		{
			ButtonSmallMap.gameObject.SetActive(true);
		}
		#endregion

		
	}
}
