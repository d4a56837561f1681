/*
 * Mirrors player and guide state into which battle controls of the newbie guide are visible. Awake
 * resolves each control, panel and text by scene-object name, hides both fire buttons, and uses
 * Invoke to run SetButtonPosition one second later. Each update*Mode method pairs with a
 * current*Mode query: it compares the fresh value with its cached public field, returns if nothing
 * changed, otherwise stores the new value, hides its group of controls and turns back on only what
 * the new case needs. Weapon and bag modes are returned as stored in currentMode and
 * currentbagMode; the other modes are read from the MyPlayerManager, ControlManager and
 * BattleGameManager singletons. The draw methods keep the last strings they wrote, so Text
 * components are assigned only when the content differs.
 */
using UnityEngine;
using UnityEngine.UI;
using SSJJ.Manager;
using SSJJ.Model.Weapon;
using SSJJ.Model;
using Loader;
using SSJJ.Utility;
using SSJJ.Sound;

namespace SSJJ.Battle
{
    // Shows and hides the guide's button panels when the weapon, C4, bag, knife or skill mode changes.
    public partial class ButtonNewBieGuideUi : MonoBehaviour
    {
        /// <summary>
        /// Mode starts at None and currentMode at Empty. The first updateWeaponMode call therefore
        /// sees a change and runs its full hide-and-show pass.
        /// </summary>
        public NewBieWeaponMode Mode = NewBieWeaponMode.None;
        public NewBieWeaponMode currentMode = NewBieWeaponMode.Empty;
        /// <summary>
        /// This field has the same name as its enum type. In updateC4Mode, a bare C4Mode refers to
        /// this cached field, and C4Mode.PoliceActive and similar refer to the enum members.
        /// </summary>
        public C4Mode C4Mode = C4Mode.None;
        public BagMode BagMode = BagMode.None;
        /// <summary>
        /// BagMode starts at None and currentbagMode at Unkown. The first updateBagMode call
        /// therefore differs, and it leaves ButtonBag hidden because Unkown is not CanChange.
        /// </summary>
        public BagMode currentbagMode = BagMode.Unkown;
        public KnifeMode KnifeMode = KnifeMode.None;
        /// <summary>
        /// The knife, precise and skill queries never return None, so the first call to each
        /// matching update method always rebuilds its buttons.
        /// </summary>
        public PreciseAttackMode PreciseAttackMode = PreciseAttackMode.None;
        public SkillMode SkillMode = SkillMode.None;
        /// <summary>
        /// Static, so it is shared by every instance. currentPreciseAttackMode reads it only while
        /// PrecisionMode is on.
        /// </summary>
        public static bool WaitFire = false;
        /// <summary>
        /// None and Empty have no case in updateWeaponMode's switch, so either value leaves all
        /// twelve reset objects hidden. Gun shows both GunPanel and PrecisePanel, while
        /// GunWithPrecise shows only PrecisePanel.
        /// </summary>
        public enum NewBieWeaponMode
        {
            None,
            GunWithNoPrecise,
            GunWithPrecise,
            Gun,
            Knife,
            HeroKnife,
            SniperRifle,
            Bomb,
            C4,
            Paw,
            Empty,
            Observer,
            Switch
        }
        public GameObject ButtonSkill;
        public GameObject ButtonSwitch;
        public GameObject ButtonReload;
        public GameObject ButtonJump;
        public GameObject ButtonBag;
        public GameObject ButtonFire;
        public GameObject ButtonPreciseFireAim;
        public GameObject ButtonPreciseFireAttack;
        public GameObject ButtonBomb;
        public GameObject ButtonC4;
        public GameObject ButtonRelive;
        public Button ButtonDemolition;
        public Button ButtonC4Fire;
        public Button SettingButton;
        public GameObject ImageKnife;
        public GameObject ImageSecondaryKnife;
        public GameObject ImageRelive;
        public Image Skillmark;
        public Text SkillCDText;//限时法术时间显示

        public GameObject KnifePanel;
        public GameObject PawPanel;
        public GameObject ObserverPanel;
        public GameObject BombPanel;
        public GameObject C4Panel;
        public GameObject BagPanel;
        public GameObject FXPanel;
        public GameObject PrecisePanel;
        public GameObject GunPanel;
        //新手引导中，显示在开火键的引导
        public GameObject GuideFire;
        //新手引导中，显示连射的引导
        public GameObject GuideContinueFire;
        //新手引导中，显示切枪的引导
        public GameObject GuideSwitch;
        //新手引导中，显示掷手雷的引导
        public GameObject GuideBomb;
        //新手引导中，显示精准瞄准的引导
        public GameObject GuidePreciseAim;
        //新手引导中，显示精准开火的引导
        public GameObject GuidePreciseFire;
        //新手引导中，显示连射的引导
        public GameObject GuideContinuePressFire;
        //新手引导中，显示滑屏开火的引导
        public GameObject GuideSlideFire;

        /// <summary>
        /// These Text targets are written only by drawWeaponInfo and drawBagInfo, and only when the
        /// matching cached string below differs.
        /// </summary>
        public Text WeaponText;
        public Text ClipText;
        public Text BagText;
        private string bagText = "";
        private string weaponText = "";
        private string clipText = "";
        public GameObject ButtonJJAttack;

        //被 ButtonNewBieGuideUi 通过Invoke进行调用（使用字符串），取消unused警告

#pragma warning disable 0169   // Disable the warning: never used
        public void Awake()
        {
            // Every lookup is by the scene object's name, so renaming an object in the scene
            // breaks the reference here. The fire button comes from FireButton_1 and the second
            // attack button from FireButton_2.
            ButtonSkill = ObjectUtility.FindObject("ButtonSkill");
            ButtonSwitch = ObjectUtility.FindObject("ButtonSwitch");
            ButtonReload = ObjectUtility.FindObject("ButtonReload");
            Skillmark = ObjectUtility.FindComponent<Image>("Skillmark");
            SkillCDText = ObjectUtility.FindComponent<Text>("SkillCDText");
            ButtonJump = ObjectUtility.FindObject("ButtonJump");
            ButtonBag = ObjectUtility.FindObject("ButtonBag");
            ButtonFire = ObjectUtility.FindObject("FireButton_1");
            //雷神的开火立即攻击按钮（新手引导里面用）
            ButtonJJAttack = ObjectUtility.FindObject("FireButton_2");
            ButtonPreciseFireAim = ObjectUtility.FindObject("FireButtonPrecise_Aim");
            ButtonPreciseFireAttack = ObjectUtility.FindObject("FireButtonPrecise_Fire");
            ButtonBomb = ObjectUtility.FindObject("FireButton_Bomb");
            ButtonC4 = ObjectUtility.FindObject("ButtonC4");
            ButtonRelive = ObjectUtility.FindObject("ButtonRelive");
            ButtonDemolition = UIUtility.FindButton("ButtonDemolition");
            ButtonC4Fire = UIUtility.FindButton("FireButton_C4");
            ImageKnife = ObjectUtility.FindObject("ImageKnife");
            ImageSecondaryKnife = ObjectUtility.FindObject("ImageSecondaryKnife");
            ImageRelive = ObjectUtility.FindObject("ImageRelive");

            GunPanel = ObjectUtility.FindObject("GunPanel");
            KnifePanel = ObjectUtility.FindObject("KnifePanel");
            PawPanel = ObjectUtility.FindObject("PawPanel");
            ObserverPanel = ObjectUtility.FindObject("ObserverPanel");
            BombPanel = ObjectUtility.FindObject("BombPanel");
            C4Panel = ObjectUtility.FindObject("C4Panel");
            BagPanel = ObjectUtility.FindObject("BagPanel");
            FXPanel = ObjectUtility.FindObject("FXPanel");
            PrecisePanel = ObjectUtility.FindObject("PrecisePanel");
            ClipText = ObjectUtility.FindComponent<Text>("ClipText");
            WeaponText = ObjectUtility.FindComponent<Text>("WeaponText");
            BagText = ObjectUtility.FindComponent<Text>("BagText");
            // Both fire buttons start hidden. Later, ShowFire1 or ShowFire2 reveals exactly one of
            // them.
            ButtonFire.SetActive(false);
            ButtonJJAttack.SetActive(false);

            // Invoke finds the method by its string name after a one-second delay, so renaming
            // SetButtonPosition makes this call find nothing.
            Invoke("SetButtonPosition", 1);
        }

        /// <summary>
        /// ShowFire1 and ShowFire2 are mutually exclusive: each shows GunPanel and one of
        /// FireButton_1 or FireButton_2 and hides the other. updatePreciseAttackMode can also
        /// toggle ButtonFire, so whichever runs last decides its state.
        /// </summary>
        public void ShowFire1()
        {
            GunPanel.SetActive(true);
            ButtonFire.SetActive(true);
            ButtonJJAttack.SetActive(false);
        }
        public void ShowFire2()
        {
            GunPanel.SetActive(true);
            ButtonFire.SetActive(false);
            ButtonJJAttack.SetActive(true);
        }
        private void SetButtonPosition()
        {
            UpdateButtonPosition();
        }
#pragma warning restore 0169   // Disable the warning: never used

        /// <summary>
        /// Subscribing in OnEnable and unsubscribing in OnDisable keeps the registration balanced,
        /// so a disabled object is not called and re-enabling does not add a second handler.
        /// </summary>
        public void OnEnable()
        {
            EventManager.Instance.Event += eventHandler;
        }

        public void OnDisable()
        {
            EventManager.Instance.Event -= eventHandler;
        }

        private void eventHandler(string name, object args)
        {
        }

        /// <summary>
        /// Uses skill index 1 for the local character. Example: with cd 5000 and current 1001, the
        /// remaining value is 3999, fillAmount is 3999/5000 ≈ 0.80, and the text is "3" because
        /// integer division by 1000 truncates. If current is 5000 or more, the remaining value
        /// clamps to 0, so fill is 0 and the text is blank. If cd is 0 or less, the bar is full and
        /// the text is blank. A null entity leaves both untouched.
        /// </summary>
        private void drawSkillIcon()
        {
            if (null != MyPlayerManager.Instance.MyEntity)
            {
                int indexSkill = 1;     //默认技能
                //设置技能UI图片：判断技能图片是否存在？不存在加载设置
                int characterID = (int)MyPlayerManager.Instance.MyEntity.CharacterID;
                int skillCdTime = BattleGameManager.Instance.PlayerInfoList.getSkillCdTime(characterID, indexSkill);
                int skillCurrentTime = BattleGameManager.Instance.PlayerInfoList.getSkillCurrentTime(characterID, indexSkill);
                if (skillCdTime > 0)
                {
                    //1、用当前的时间减去冷却时间，如果为正数则 代表已经过了冷却（在设置技能CD时间时就已经跳过了冷却时间）
                    int currentTime = skillCdTime - skillCurrentTime >= 0 ? skillCdTime - skillCurrentTime : 0;
                    //2、用过了冷却的时间除以总的冷却时间等于过去的百分比作为图片的显示百分比
                    Skillmark.fillAmount = (float)currentTime / (float)skillCdTime;

                    //3、做进度条+数字倒数
                    if (currentTime == 0)
                        SkillCDText.text = "";
                    else
                        SkillCDText.text = currentTime / 1000 + "";
                }
                else
                {//如果CD时间不存在则恢复进度条+空白字符
                    Skillmark.fillAmount = 1.0f;
                    SkillCDText.text = "";
                }
            }
        }


        public void UpdateButtonPosition()
        {
        }

        /// <summary>
        /// The Vector2 converts implicitly to a Vector3 with z = 0, and it is assigned as a world
        /// position, not a local one.
        /// </summary>
        public void SetFireButtonPosition(Vector2 pos)
        {
            ButtonFire.transform.position = pos;
        }

        /// <summary>
        /// No state is derived here; the mode is whatever was last stored in currentMode.
        /// </summary>
        private NewBieWeaponMode currentWeaponMode()
        {
            return currentMode;
        }

        /// <summary>
        /// The guards run in a fixed order. Any failure returns Unkown, and Unkown hides both C4
        /// controls in updateC4Mode. Only team 2 takes the police branch, so police never touch the
        /// bag. Every other team value is treated as a robber and reads
        /// MyBagList.CurrentBag.c4Weapon.
        /// </summary>
        private C4Mode currentC4Mode()
        {
            //不是观察模式(也判断,有,且是特定死亡模式)
            if (!ControlManager.Instance.ControlEnabled) return C4Mode.Unkown;
            //特殊模式
            if (!Rule.isExploade(BattleGameManager.Instance.RaceType)) return C4Mode.Unkown;
            //角色实体不存在
            if (null == MyPlayerManager.Instance.MyEntity) return C4Mode.Unkown;
            //观察模式
            if (MyPlayerManager.Instance.isObserver) return C4Mode.Unkown;
            //已死亡
            if (MyPlayerManager.Instance.MyEntity.IsDead) return C4Mode.Unkown;

            //如果是警察
            if (MyPlayerManager.Instance.MyEntity.Team == 2)
            {
                //拆除激活
                if (MyPlayerManager.Instance.PoliceC4Active)
                    return C4Mode.PoliceActive;
                //拆除未激活
                else
                    return C4Mode.PoliceDeactive;
            }

            //拿C4引信
            if (MyPlayerManager.Instance.MyBagList.CurrentBag.c4Weapon == null)
                return C4Mode.RobberWithoutC4;
            //已启动
            if (MyPlayerManager.Instance.RobberC4Active)
                return C4Mode.RobberWithC4Active;
            //未启动
            else
                return C4Mode.RobberWithC4Deactive;
        }

        private BagMode currentBagMode()
        {
            return currentbagMode;
        }

        /// <summary>
        /// AutoFireMode is tested first, so if both flags are set, only the primary knife image is
        /// shown.
        /// </summary>
        private KnifeMode currentKinfeMode()
        {
            if (MyPlayerManager.Instance.AutoFireMode)
                return KnifeMode.AutoKnife;

            if (MyPlayerManager.Instance.AutoSecondFireMode)
                return KnifeMode.AutoSecondaryKnife;

            return KnifeMode.Unkown;
        }

        /// <summary>
        /// With PrecisionMode off, the result is Aim whatever WaitFire holds. WaitFire only
        /// distinguishes the two states that exist while precision is on.
        /// </summary>
        private PreciseAttackMode currentPreciseAttackMode()
        {
            if (!MyPlayerManager.Instance.PrecisionMode)
            {
                return PreciseAttackMode.Aim;
            }


            if (WaitFire)
                return PreciseAttackMode.WaitFire;

            return PreciseAttackMode.Fire;
        }

        /// <summary>
        /// On only for a live entity whose Career passes isEmpress or isDoun. A null entity or any
        /// other career gives Off.
        /// </summary>
        private SkillMode currentSkillMode()
        {
            if (MyPlayerManager.Instance.MyEntity == null)
                return SkillMode.Off;

            string careerID = MyPlayerManager.Instance.MyEntity.Career;

            if (PlayerCareerConstant.isEmpress(careerID) || PlayerCareerConstant.isDoun(careerID))
            {
                return SkillMode.On;
            }

            return SkillMode.Off;
        }

        /// <summary>
        /// ButtonSkill is also switched by updateSkillMode and by the Paw case here, so the last of
        /// the two methods to change mode decides whether the skill button is visible.
        /// </summary>
        private void updateWeaponMode()
        {
            NewBieWeaponMode mode = currentWeaponMode();

            if (mode == Mode)
                return;

            // The mode is stored before the twelve panels and buttons are hidden. The switch then
            // re-enables only the new mode's set, so nothing from the previous mode stays visible.
            Mode = mode;

            //初始化显示内容
            ObserverPanel.SetActive(false);
            KnifePanel.SetActive(false);
            FXPanel.SetActive(false);
            PawPanel.SetActive(false);
            GunPanel.SetActive(false);
            BombPanel.SetActive(false);
            C4Panel.SetActive(false);
            PrecisePanel.SetActive(false);
            ButtonJump.SetActive(false);
            BagPanel.SetActive(false);
            ButtonReload.SetActive(false);
            ButtonSkill.SetActive(false);


            // The explicit SetActive(false) calls in some cases repeat the reset above and leave
            // those objects hidden. Only Paw re-enables ButtonSkill.
            switch (Mode)
            {
                case NewBieWeaponMode.Observer:
                    {
                        ObserverPanel.SetActive(true);
                    }
                    break;
                case NewBieWeaponMode.HeroKnife:
                    {
                        KnifePanel.SetActive(true);
                        FXPanel.SetActive(true);
                        ButtonJump.SetActive(true);
                    }
                    break;
                case NewBieWeaponMode.Paw:
                    {
                        PawPanel.SetActive(true);
                        FXPanel.SetActive(true);
                        ButtonJump.SetActive(true);
                        ButtonSkill.SetActive(true);
                    }
                    break;
                case NewBieWeaponMode.Gun:
                    {
                        GunPanel.SetActive(true);
                        PrecisePanel.SetActive(true);
                    }
                    break;
                case NewBieWeaponMode.GunWithNoPrecise:
                    {
                        GunPanel.SetActive(true);
                        PrecisePanel.SetActive(false);
                        ButtonJump.SetActive(false);
                        BagPanel.SetActive(false);
                        ButtonReload.SetActive(false);
                    }
                    break;
                case NewBieWeaponMode.GunWithPrecise:
                    {
                        GunPanel.SetActive(false);
                        PrecisePanel.SetActive(true);
                        ButtonJump.SetActive(false);
                        BagPanel.SetActive(false);
                        ButtonReload.SetActive(false);
                    }
                    break;
                case NewBieWeaponMode.Knife:
                    {
                        KnifePanel.SetActive(true);
                        FXPanel.SetActive(true);
                        ButtonJump.SetActive(true);
                        BagPanel.SetActive(true);
                    }
                    break;
                case NewBieWeaponMode.SniperRifle:
                    {
                        GunPanel.SetActive(true);
                        ButtonJump.SetActive(true);
                        BagPanel.SetActive(true);
                        ButtonReload.SetActive(true);
                    }
                    break;
                case NewBieWeaponMode.Bomb:
                    {
                        BombPanel.SetActive(true);
                        ButtonJump.SetActive(false);
                        BagPanel.SetActive(false);
                    }
                    break;
                case NewBieWeaponMode.C4:
                    {
                        C4Panel.SetActive(true);
                        ButtonJump.SetActive(true);
                        BagPanel.SetActive(true);
                    }
                    break;
                case NewBieWeaponMode.Switch:
                    {
                        // Switch keeps only the bag panel on, which leaves the player nothing but
                        // the weapon-change control.
                        Debug.Log(Mode);
                        BagPanel.SetActive(true);
                        GunPanel.SetActive(false);
                        PrecisePanel.SetActive(false);
                        ButtonJump.SetActive(false);
                        ButtonReload.SetActive(false);
                    }
                    break;
            }
        }

        /// <summary>
        /// Both C4 controls are hidden first. RobberWithoutC4 and Unkown have no case, so they end
        /// with nothing shown. ButtonC4Fire is not reset here, so its interactable state carries
        /// over from the last robber mode.
        /// </summary>
        private void updateC4Mode()
        {
            C4Mode mode = currentC4Mode();

            if (mode == C4Mode)
                return;

            C4Mode = mode;

            ButtonC4.SetActive(false);
            ButtonDemolition.gameObject.SetActive(false);

            switch (C4Mode)
            {
                // The police demolition button is visible in both police states but clickable only
                // while PoliceC4Active is set.
                case C4Mode.PoliceDeactive:
                    {
                        ButtonDemolition.gameObject.SetActive(true);
                        ButtonDemolition.interactable = false;
                    }
                    break;
                case C4Mode.PoliceActive:
                    {
                        ButtonDemolition.gameObject.SetActive(true);
                        ButtonDemolition.interactable = true;
                    }
                    break;
                case C4Mode.RobberWithC4Deactive:
                    {
                        ButtonC4.SetActive(true);
                        ButtonC4Fire.interactable = false;
                    }
                    break;
                case C4Mode.RobberWithC4Active:
                    {
                        ButtonC4.SetActive(true);
                        ButtonC4Fire.interactable = true;
                    }
                    break;
            }
        }

        /// <summary>
        /// Only CanChange shows ButtonBag; every other bag mode leaves it hidden.
        /// </summary>
        private void updateBagMode()
        {
            BagMode mode = currentBagMode();

            if (mode == BagMode)
                return;

            BagMode = mode;

            ButtonBag.SetActive(false);

            switch (BagMode)
            {
                case BagMode.CanChange:
                    {
                        ButtonBag.SetActive(true);
                    }
                    break;
            }
        }

        /// <summary>
        /// Both knife images are hidden first, so Unkown ends with neither shown.
        /// </summary>
        private void updateKnifeMode()
        {
            KnifeMode mode = currentKinfeMode();

            if (mode == KnifeMode)
                return;

            KnifeMode = mode;

            ImageKnife.SetActive(false);
            ImageSecondaryKnife.SetActive(false);

            switch (KnifeMode)
            {
                case KnifeMode.AutoKnife:
                    {
                        ImageKnife.SetActive(true);
                        break;
                    }
                case KnifeMode.AutoSecondaryKnife:
                    {
                        ImageSecondaryKnife.SetActive(true);
                        break;
                    }
                case KnifeMode.Unkown:
                    {

                        break;
                    }
            }
        }

        /// <summary>
        /// Aim shows the aim button together with the ordinary fire button, Fire shows only the
        /// precise attack button, and WaitFire shows none of the three.
        /// </summary>
        private void updatePreciseAttackMode()
        {
            PreciseAttackMode mode = currentPreciseAttackMode();

            if (mode == PreciseAttackMode)
                return;

            PreciseAttackMode = mode;

            ButtonFire.SetActive(false);
            ButtonPreciseFireAim.SetActive(false);
            ButtonPreciseFireAttack.SetActive(false);


            switch (PreciseAttackMode)
            {
                case PreciseAttackMode.Aim:
                    {
                        ButtonPreciseFireAim.SetActive(true);
                        ButtonFire.SetActive(true);
                        break;
                    }
                case PreciseAttackMode.Fire:
                    {
                        ButtonPreciseFireAttack.SetActive(true);
                        break;
                    }
                case PreciseAttackMode.WaitFire:
                    {

                        break;
                    }
            }
        }

        /// <summary>
        /// The comparison and reset touch only ButtonSkill, so Off simply leaves it hidden.
        /// </summary>
        private void updateSkillMode()
        {
            SkillMode mode = currentSkillMode();

            if (SkillMode == mode)
                return;

            SkillMode = mode;

            ButtonSkill.SetActive(false);

            switch (SkillMode)
            {
                case SkillMode.On:
                    {
                        ButtonSkill.SetActive(true);
                        break;
                    }
                case SkillMode.Off:
                    {

                        break;
                    }
            }
        }

        /// <summary>
        /// Raises "OnSettingButton" with null args through EventManager. This object's own
        /// eventHandler receives it too while the object is enabled.
        /// </summary>
        public void onSettingButton()
        {
            EventManager.Instance.RaiseEvent("OnSettingButton", null);
        }

        /// <summary>
        /// Requires both MyBagList and CurrentWeapon to be set. The weapon name goes to BagText
        /// only while the cached BagMode is CanChange, and only when it differs from the last name
        /// written.
        /// </summary>
        private void drawBagInfo()
        {
            if (MyPlayerManager.Instance.MyBagList == null)
                return;

            if (MyPlayerManager.Instance.CurrentWeapon == null)
                return;

            if (BagMode == BagMode.CanChange)
            {
                if (bagText != MyPlayerManager.Instance.CurrentWeapon.WeaponName)
                {
                    bagText = MyPlayerManager.Instance.CurrentWeapon.WeaponName;
                    BagText.text = bagText;
                }
            }
        }

        /// <summary>
        /// Example: with Clip 25 and CarryClip 90, the text becomes "25 / 90". The string is
        /// rebuilt on each call but assigned to ClipText only when it changes.
        /// </summary>
        private void drawWeaponInfo()
        {
            BaseWeapon baseWeapon = MyPlayerManager.Instance.CurrentWeapon;
            if (baseWeapon == null)
                return;

            if (weaponText != baseWeapon.WeaponName)
            {
                weaponText = baseWeapon.WeaponName;
                WeaponText.text = weaponText;
            }

            if (clipText != baseWeapon.Clip + " / " + baseWeapon.CarryClip)
            {
                clipText = baseWeapon.Clip + " / " + baseWeapon.CarryClip;
                ClipText.text = clipText;
            }
        }

        public void Update()
        {
        }

        /// <summary>
        /// No cached mode here, so both relive objects are written on every call. ImageRelive is
        /// shown only for CanRelive with AutoReliveMode on.
        /// </summary>
        private void updateReliveMode()
        {
            switch (currentReliveMode())
            {
                case ReliveMode.None:
                case ReliveMode.CannotRelive:
                case ReliveMode.Unkown:
                    ButtonRelive.SetActive(false);
                    ImageRelive.SetActive(false);
                    break;
                case ReliveMode.CanRelive:
                    ButtonRelive.SetActive(true);
                    if (MyPlayerManager.Instance.AutoReliveMode)
                        ImageRelive.SetActive(true);
                    else
                        ImageRelive.SetActive(false);
                    break;
            }
        }

        /// <summary>
        /// Always answers Unkown, so updateReliveMode hides both relive objects.
        /// </summary>
        private ReliveMode currentReliveMode()
        {
            return ReliveMode.Unkown;
        }
    }
}
