/*
 * Drives the heads-up display for a tower-defence PVE battle: timed banner messages, level and
 * money counters, the specialization and gold-weapon skill buttons with their cooldowns, the
 * passive skill-tree panel, the relive countdown and the boss effects. Awake looks up every scene
 * object once and hides it. Update then polls the player, the tower and the shop triggers each
 * frame, while the GenEventable handlers take in outside state such as energy, messages, deaths
 * and rebirths. Most banners go through one shared queue: AddDicUI records a show time and a delay
 * per object, and UpdateUIActiveState counts both down, shows the object, then hides and drops it
 * when its time runs out. The lastLV value cached by UpdateLvMoney gates the skill tree, the skill
 * buttons and the bag-switch prompt.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using SSJJ.Manager;
using SSJJ.Event;
using SSJJ.Model;
using SSJJ.Model.Weapon;
using SSJJ.Model.Entity;
using SSJJ.Model.Constants;
using SSJJ.Data;
using Loader;
using System.Linq;

namespace SSJJ.Battle
{
    /// <summary>
    /// Holds references to dozens of UI objects, all resolved by name in Awake. If a scene object
    /// is renamed, its GameObject.Find returns null and the next call on it throws at startup.
    /// </summary>
    internal class PVEUI : MonoBehaviour
    {
        public PVEUI()
        {
        }

        public void Awake()
        {
            // Registers this instance with EventBehavior. OnDestroy undoes it with ClearEvent, so
            // the two calls stay paired.
            EventBehavior.GenEvent<PVEUI>(this);

            //获取小目标升级提示物,默认隐藏
            ReloadAmmo = GameObject.Find("PVE_ReloadAmmo");
            LearnSkill = GameObject.Find("PVE_LearnSkill");
            // GameObject.Find only returns active objects, so each banner is looked up, and its
            // PVE_Info child is taken, before it is hidden. Hiding first would make later lookups
            // return null.
            ReloadAmmo.SetActive(false);
            LearnSkill.SetActive(false);

            EnemyWave = GameObject.Find("PVE_EnemyWave");
            // The Info text is cached so PveMessage can rewrite the wave number without searching
            // the hierarchy again.
            EnemyWave_Info = EnemyWave.transform.Find("PVE_Info").GetComponent<Text>();
            EnemyWave.SetActive(false);

            MoreZombie = GameObject.Find("PVE_MoreZombie");
            MoreZombie.SetActive(false);
            LightningBound = GameObject.Find("PVE_LightningBound");
            LightningBound.SetActive(false);
            Upgrade = GameObject.Find("PVE_Upgrade");
            Upgrade_Info = Upgrade.transform.Find("PVE_Info").GetComponent<Text>();
            Upgrade.SetActive(false);
            EnemyRetreat = GameObject.Find("PVE_EnemyRetreat");
            EnemyRetreat.SetActive(false);
            ReadyTime = GameObject.Find("PVE_ReadyTime");
            Ready = GameObject.Find("PVE_Ready");
            Ready_Info = Ready.transform.Find("PVE_Info").GetComponent<Text>();
            ReadyTime.SetActive(false);
            Ready.SetActive(false);
            LightningBoundReady = GameObject.Find("PVE_LightningBoundReady");
            LightningBoundReady.SetActive(false);
            AmmunitionSupply = GameObject.Find("PVE_AmmunitionSupply");
            AmmunitionSupply.SetActive(false);
            AmmunitionSupplyReady = GameObject.Find("PVE_AmmunitionSupplyReady");
            AmmunitionSupplyReady.SetActive(false);
            BreastWall = GameObject.Find("PVE_BreastWall");
            BreastWall.SetActive(false);
            BreastWallReady = GameObject.Find("PVE_BreastWallReady");
            BreastWallReady.SetActive(false);
            FirstAid = GameObject.Find("PVE_FirstAid");
            FirstAidReady = GameObject.Find("PVE_FirstAidReady");
            FirstAid.SetActive(false);
            FirstAidReady.SetActive(false);
            AttackGate = GameObject.Find("PVE_AttackGate");
            AttackGate.SetActive(false);
            OutOfAmmo = GameObject.Find("PVE_OutOfAmmo");
            OutOfAmmo.SetActive(false);
            GateUnderAttack = GameObject.Find("PVE_GateUnderAttack");
            GateUnderAttack.SetActive(false);
            HighLevelThreat = GameObject.Find("PVE_HighLevelThreat");
            HightLevelThreat_Info = HighLevelThreat.transform.Find("PVE_Info").GetComponent<Text>();
            HighLevelThreat.SetActive(false);
            BioBomb = GameObject.Find("PVE_BioBomb");
            BioBomb.SetActive(false);
            Sword = GameObject.Find("PVE_Sword");
            Sword.SetActive(false);
            BioThumb = GameObject.Find("PVE_BioThumb");
            BioThumb.SetActive(false);
            DeathGrasp = GameObject.Find("PVE_DeathGrasp");
            DeathGrasp.SetActive(false);
            InDanger = GameObject.Find("PVE_InDanger");
            InDanger.SetActive(false);
            YouAreUnderAttack = GameObject.Find("PVE_YouAreUnderAttack");
            YouAreUnderAttack.SetActive(false);
            EnemyEliminatedDifficult = GameObject.Find("PVE_EnemyEliminatedDifficult");
            EnemyEliminatedNightmare = GameObject.Find("PVE_EnemyEliminatedNightmare");
            EnemyEliminatedNormal = GameObject.Find("PVE_EnemyEliminatedNormal");
            // Each difficulty's elimination banner gets string 1826 followed by a fixed number:
            // 2500 for normal, 3500 for difficult and 4500 for nightmare. PveMessage picks one of
            // these three banners by the room's PveLevel.
            EnemyEliminatedNormal.transform.Find("PVE_Info").GetComponent<Text>().text = LanguageManager.GetString(1826) + " " + 2500;
            EnemyEliminatedDifficult.transform.Find("PVE_Info").GetComponent<Text>().text = LanguageManager.GetString(1826) + " " + 3500;
            EnemyEliminatedNightmare.transform.Find("PVE_Info").GetComponent<Text>().text = LanguageManager.GetString(1826) + " " + 4500;
            EnemyEliminatedDifficult.SetActive(false);
            EnemyEliminatedNightmare.SetActive(false);
            EnemyEliminatedNormal.SetActive(false);
            ParticleTrace = GameObject.Find("PVE_ParticleTrace");
            ParticleTrace.SetActive(false);
            LevelLessThan1 = GameObject.Find("PVE_LevelLessThan1");
            LevelLessThan1.SetActive(false);
            CannotRelive = GameObject.Find("PVE_CannotRelive");
            CannotRelive.SetActive(false);

            //获取左上角技能等级和金币数提示物,默认数据为0
            LV_Info = GameObject.Find("LV_Text").GetComponent<Text>();
            Money_Info = GameObject.Find("Gold_Text").GetComponent<Text>();
            // Both counters start at "0". UpdateLvMoney rewrites them only when a value differs
            // from lastLV or lastMoney, which also start at 0, so a level or money of 0 never
            // causes a rewrite.
            LV_Info.text = "0";
            Money_Info.text = "0";

            //获取技能面板上跟技能显示相关的物体
            SkillTreeButton = GameObject.Find("SkillTreeButton").GetComponent<Button>();
            SkillButton = GameObject.Find("PveSkillButton");
            SkillPercentImage = GameObject.Find("SkillPercentImage").GetComponent<Image>();
            SkillPercentText = GameObject.Find("SkillPercentText").GetComponent<Text>();
            SkillPercentImage.fillAmount = 0;
            SkillPercentText.text = "0";
            // The button opens the panel through SkillTreeOpen, which refuses while lastLV is
            // below 1. UpdateMp keeps the button hidden until lastLV is above 0.
            SkillTreeButton.onClick.AddListener(SkillTreeOpen);
            SkillTreeButton.gameObject.SetActive(false);
            // On the UITouch layer, the button can't be picked as a skill slot, because the
            // raycast in GetTouchSkillName only accepts hits on the UISkill layer.
            SkillTreeButton.gameObject.layer = LayerMask.NameToLayer("UITouch");

            SkillAddBlood = GameObject.Find("PveSkillButton_SkillAddBlood");
            SkillLightning = GameObject.Find("PveSkillButton_SkillLightning");
            SkillBreastWall = GameObject.Find("PveSkillButton_SkillBreastWall");
            SkillAddClip = GameObject.Find("PveSkillButton_SkillAddClip");
            // The Image is cached so UpdateMp can swap in the AK47 hero icon when the rifle
            // specialization is active.
            SkillAddClipImage = SkillAddClip.GetComponent<Image>();
            GoldSkillMachine = GameObject.Find("GoldSkillMachine");
            GoldSkillRifle = GameObject.Find("GoldSkillRifle");
            GoldSkillShotGun = GameObject.Find("GoldSkillShotGun");
            GoldSkillSniper = GameObject.Find("GoldSkillSniper");
            GoldSkillLv = GameObject.Find("GoldSkillLv").GetComponent<Text>();
            GoldSkillLv.text = "";
            PveSkillMask = GameObject.Find("PveSkillMask");
            GoldSkillMask = GameObject.Find("GoldSkillMask");
            PveSkillCdTime = GameObject.Find("PveSkillCdTime").GetComponent<Text>();
            GoldSkillCdTime = GameObject.Find("GoldSkillCdTime").GetComponent<Text>();

            // Masks and cooldown texts start clear. UpdateMp recomputes them every frame once the
            // local player entity exists.
            PveSkillMask.SetActive(false);
            GoldSkillMask.SetActive(false);
            PveSkillCdTime.text = "";
            GoldSkillCdTime.text = "";

            SkillAddBlood.SetActive(false);
            SkillLightning.SetActive(false);
            SkillBreastWall.SetActive(false);
            SkillAddClip.SetActive(false);

            GoldSkillMachine.SetActive(false);
            GoldSkillRifle.SetActive(false);
            GoldSkillShotGun.SetActive(false);
            GoldSkillSniper.SetActive(false);

            SkillButton.gameObject.SetActive(true);

            //获取技能树面板
            SkillPanel = GameObject.Find("SkillPanel");
            SkillTreeExitButton = GameObject.Find("SkillTreeExitButton").GetComponent<Button>();
            SkillTreeExitButton.onClick.AddListener(SkillTreeClose);
            // Dark material that SetImageLock puts on skill slots not yet learned; SetImageUnLock
            // sets the material back to null.
            blackMaterial = BattleUtility.LoadAsset<Material>("Scenes/scene_battle_asset_pve", "blackui_mat");

            //获取技能树图片资源
            for (int i = 0; i < CommonSprites.Length; i++)
            {
                // Common sprites are offset by 9, so index 0 loads c_9 and index 6 loads c_15,
                // filling all seven entries of the array.
                CommonSprites[i] = Loader.AssetManager.GetSprite("Scenes/scene_battle_asset_pve", "c_" + (i + 9));
            }

            for (int i = 1; i <= MachineSprites.Length; i++)
            {
                // Specialization sprite names are 1-based: m_1 to m_8 fill indexes 0 to 7. The
                // rifle, shotgun and sniper loops below follow the same pattern with the r_, st_
                // and s_ prefixes.
                MachineSprites[i - 1] = Loader.AssetManager.GetSprite("Scenes/scene_battle_asset_pve", "m_" + i);
            }

            for (int i = 1; i <= RifleSprites.Length; i++)
            {
                RifleSprites[i - 1] = Loader.AssetManager.GetSprite("Scenes/scene_battle_asset_pve", "r_" + i);
            }

            for (int i = 1; i <= ShotGunSprites.Length; i++)
            {
                ShotGunSprites[i - 1] = Loader.AssetManager.GetSprite("Scenes/scene_battle_asset_pve", "st_" + i);
            }

            for (int i = 1; i <= SniperSprites.Length; i++)
            {
                SniperSprites[i - 1] = Loader.AssetManager.GetSprite("Scenes/scene_battle_asset_pve", "s_" + i);
            }

            string sp = "SkillBgSpecial/SkillSpecial/";
            for (int i = 0; i < 8; i++)
            {
                // Slot images are found by numeric child name: indexes 0 to 7 under SkillSpecial
                // and 8 to 12 under SkillCommon, so each array index equals its child's name.
                // ShowSkillShowInformation relies on this when it parses a touched object's name
                // into an index.
                SkillImages[i] = SkillPanel.transform.Find(sp + i).GetComponent<Image>();
            }
            string sc = "SkillBgCommon/SkillCommon/";
            for (int i = 8; i < 13; i++)
            {
                SkillImages[i] = SkillPanel.transform.Find(sc + i).GetComponent<Image>();
            }

            SkillImage = GameObject.Find("SkillImage").GetComponent<Image>();
            SkillLevel = GameObject.Find("SkillLevel").GetComponent<Text>();
            SkillNextLevel = GameObject.Find("SkillNextLevel").GetComponent<Text>();
            SkillEffect = GameObject.Find("SkillEffect");
            SkillEffectText = GameObject.Find("SkillEffectText").GetComponent<Text>();
            SkillNeedLevel = GameObject.Find("SkillNeedLevel");
            SkillNeedLevelText = GameObject.Find("SkillNeedLevelText").GetComponent<Text>();
            SkillLevelNotEnough = GameObject.Find("SkillLevelNotEnough");
            SkillNeedMoney = GameObject.Find("SkillNeedMoney");
            SkillNeedMoneyText = GameObject.Find("SkillNeedMoneyText").GetComponent<Text>();
            SkillMoneyNotEnough = GameObject.Find("SkillMoneyNotEnough");
            SkillNeedBeforeSkill = GameObject.Find("SkillNeedBeforeSkill");
            SkillNeedBeforeSkillText = GameObject.Find("SkillNeedBeforeSkillText").GetComponent<Text>();
            SkillNeedBeforeNotEnough = GameObject.Find("SkillNeedBeforeSkillNotEnough");
            SkillLearnButton = GameObject.Find("SkillLearnButton").GetComponent<Button>();
            SkillLearnButton.onClick.AddListener(SkillLearn);
            SkillMaxLevel = GameObject.Find("SkillMaxLevel");

            SkillActiveSkillImage = GameObject.Find("SkillActiveSkillImage").GetComponent<Image>();
            SkillActiveSkillTitle = GameObject.Find("SkillActiveSkillTitle").GetComponent<Text>();
            SkillActiveSkillText = GameObject.Find("SkillActiveSkillText").GetComponent<Text>();

            SkillTreeType_Machine = GameObject.Find("SkillTreeType_Machine");
            SkillTreeType_Rifle = GameObject.Find("SkillTreeType_Rifle");
            SkillTreeType_Sniper = GameObject.Find("SkillTreeType_Sniper");
            SkillTreeType_ShotGun = GameObject.Find("SkillTreeType_ShotGun");

            SkillTreeType_Machine.SetActive(false);
            SkillTreeType_Rifle.SetActive(false);
            SkillTreeType_Sniper.SetActive(false);
            SkillTreeType_ShotGun.SetActive(false);
            // The panel is hidden only after every child inside it has been found, because Find
            // would miss them once the panel is inactive.
            SkillPanel.SetActive(false);

            ///获取左上角血条UI
            UnityEngine.Object.Instantiate(BattleUtility.LoadAsset("Scenes/scene_battle_asset_pve", "PVE_Top_UI"));

            ///获取复活提示物体
            RelivePanel = GameObject.Find("RelivePanel");
            // These are the relive panel parts. BeKill decides which of the GP panel, the gold
            // panel and the tip objects to show, and UpdateReliveTime writes the countdown into
            // ReliveText.
            ReliveText = GameObject.Find("ReliveText").GetComponent<Text>();
            ReliveButton = GameObject.Find("PveReliveButton").GetComponent<Button>();
            GpPanel = GameObject.Find("GpPanel");
            GpText = GameObject.Find("GpText").GetComponent<Text>();
            GoldPanel = GameObject.Find("GoldPanel");
            GoldText = GameObject.Find("GoldText").GetComponent<Text>();
            NotEnoughMoney = GameObject.Find("PVE_NotEnoughMoney");
            NotEnoughMoney.SetActive(false);
            NotEnoughGp = GameObject.Find("PVE_NotEnoughGp");
            NotEnoughGp.SetActive(false);
            NotEnoughGold = GameObject.Find("PVE_NotEnoughGold");
            NotEnoughGold.SetActive(false);
            NotEnoughReliveNum = GameObject.Find("PVE_NotEnoughReliveNum");
            NotEnoughReliveNum.SetActive(false);
            GoldWeaponReliveTips = GameObject.Find("PVE_GoldWeaponReliveTips");
            GoldWeaponReliveTips.SetActive(false);

            //获取BossWarning特效
            BossWarning = GameObject.Find("BossWarning");

            ///初始化隐藏
            RelivePanel.SetActive(false);
            BossWarning.SetActive(false);

            ///获取背包切换确认面板的显示与隐藏
            ChangeBagConfirmPanel = GameObject.Find("ChangeBagConfirm");
            ButtonBagCancel = GameObject.Find("ButtonBagCancel").GetComponent<Button>();
            ButtonBagConfirm = GameObject.Find("ButtonBagConfirm").GetComponent<Button>();
            // Confirm and cancel both only close the panel. This class shows and hides it but
            // takes no other action on either button.
            ButtonBagConfirm.onClick.AddListener(CloseChangeBag);
            ButtonBagCancel.onClick.AddListener(CloseChangeBag);
            ChangeBagConfirmPanel.SetActive(false);

            UICamera = GameObject.Find("UICamera").GetComponent<Camera>();
            // The Grayscale image effect is looked up by type name through AssemblyManager and
            // cast to MonoBehaviour so it can be toggled. BeKill turns it on while the player is
            // dead; UpdateReliveTime and Reborn turn it off.
            System.Type type = Loader.AssemblyManager.GetDefaultAssemblyType("UnitySampleAssets.ImageEffects.Grayscale");
            (UICamera.gameObject.GetComponent(type) as MonoBehaviour).enabled = false;

            //获取付费UI
            PveAddClip = GameObject.Find("PveAddClip");
            PveAddSkill = GameObject.Find("PveAddSkill");

            //实例化锁定特效
            PveSkillLock = UnityEngine.Object.Instantiate(BattleUtility.LoadAsset("FX/fx_asset_pve", "SkillLockEffect")) as GameObject;
            Transform LockCanvas = GameObject.Find("PlayerFlagCanvas").transform;
            PveSkillLock.transform.SetParent(LockCanvas);
            PveSkillLock.transform.localScale = Vector3.one;
            PveSkillLock.SetActive(false);

            //付费UI挂载到Canvas，Z排序最前
            PveAddClip.transform.SetParent(LockCanvas);
            PveAddSkill.transform.SetParent(LockCanvas);

            //获取复活同伴与击杀Boss的界面
            PVE_ReliveFriend = GameObject.Find("PVE_ReliveFriend");
            PVE_ReliveFriend_Text = PVE_ReliveFriend.transform.Find("PVE_Info").GetComponent<Text>();
            PVE_ReliveFriend.SetActive(false);
            PVE_BossKill = GameObject.Find("PVE_BossKill");
            PVE_BossKill_Text = PVE_BossKill.transform.Find("PVE_Info").GetComponent<Text>();
            PVE_BossKill.SetActive(false);

            //金钱和经验增加的UI
            Add_Money_Info = GameObject.Find("Money_Info").GetComponent<Text>();
            Add_Exp_Info = GameObject.Find("Exp_Info").GetComponent<Text>();
            Add_Money_Info.text = "";
            Add_Exp_Info.text = "";
            // The money and experience popups start with empty text and hidden animator objects.
            Add_Money_Animator = GameObject.Find("AddMoney").GetComponent<Animator>();
            Add_Exp_Animator = GameObject.Find("AddExp").GetComponent<Animator>();
            Add_Money_Animator.gameObject.SetActive(false);
            Add_Exp_Animator.gameObject.SetActive(false);
        }

        public void Start()
        {
            // UpdateBuyState retries these three lookups every frame while any of them is null, so
            // objects created after Start are still found.
            buyWeaponClip = GameObject.Find("WeaponClipTrigger");
            buySkill = GameObject.Find("SkillTrigger");
            myPlayer = GameObject.Find("MyPlayer");
        }

        public void Update()
        {
            // Order matters here. UpdateBuyState and UpdateUIActiveState run before UpdateLvMoney,
            // so they see the level cached on the previous frame, while UpdateMp, which runs after
            // it, sees this frame's level.
            UpdateBuyState();
            UpdateUIActiveState();
            UpdateAttackGate();
            UpdateLvMoney();
            UpdateMp();
            GetTouchSkillName();
            UpdateBossWarning();
            UpdateUserClick();
        }

        private void UpdateUserClick()
        {
            // Keyboard shortcuts exist only on PC and in the editor. P toggles the skill tree,
            // keypad 1 to 9 select slots "1" to "9" by the same numeric names the touch path uses,
            // and keypad Enter learns the selected skill.
            if (PlatformManager.IsPC || PlatformManager.IsEditor)
            {
                // skillTreeOpen tracks only this key toggle. Opening the panel through the button
                // or the OpenSkillTree event leaves the flag unchanged.
                if (skillTreeOpen == true && Input.GetKeyDown(KeyCode.P))
                {
                    skillTreeOpen = false;
                    SkillTreeClose();
                }
                else if (skillTreeOpen == false && Input.GetKeyDown(KeyCode.P))
                {
                    skillTreeOpen = true;
                    SkillTreeOpen();
                }
                if (Input.GetKeyDown(KeyCode.Keypad1))
                {
                    // Slot 0 and slots 10 to 12 have no key here; only touch or the mouse can
                    // select them.
                    TouchSkillName = "1";
                    ShowSkillShowInformation();
                }
                if (Input.GetKeyDown(KeyCode.Keypad2))
                {
                    TouchSkillName = "2";
                    ShowSkillShowInformation();
                }
                if (Input.GetKeyDown(KeyCode.Keypad3))
                {
                    TouchSkillName = "3";
                    ShowSkillShowInformation();
                }
                if (Input.GetKeyDown(KeyCode.Keypad4))
                {
                    TouchSkillName = "4";
                    ShowSkillShowInformation();
                }
                if (Input.GetKeyDown(KeyCode.Keypad5))
                {
                    TouchSkillName = "5";
                    ShowSkillShowInformation();
                }
                if (Input.GetKeyDown(KeyCode.Keypad6))
                {
                    TouchSkillName = "6";
                    ShowSkillShowInformation();
                }
                if (Input.GetKeyDown(KeyCode.Keypad7))
                {
                    TouchSkillName = "7";
                    ShowSkillShowInformation();
                }
                if (Input.GetKeyDown(KeyCode.Keypad8))
                {
                    TouchSkillName = "8";
                    ShowSkillShowInformation();
                }
                if (Input.GetKeyDown(KeyCode.Keypad9))
                {
                    TouchSkillName = "9";
                    ShowSkillShowInformation();
                }
                if (Input.GetKeyDown(KeyCode.KeypadEnter))
                {
                    SkillLearn();
                }
            }
        }

        private void SkillTreeOpen()
        {
            // Below level 1 the panel stays closed, and the LevelLessThan1 banner is queued for 3
            // seconds with override, so pressing again restarts its timer.
            if (lastLV < 1)
            {
                AddDicUI(LevelLessThan1, 3f, 0, true);
            }
            else
            {
                SkillPanel.SetActive(true);
                // Player controls stay disabled while the panel is open. SkillTreeClose re-enables
                // them, and both BeKill and Reborn call it.
                ControlManager.Instance.ControlEnabled = false;
                // Slot "0" is selected by default. The panel is activated before these calls
                // because UpdateSkillTreeState and ShowSkillShowInformation return early while
                // SkillPanel is inactive.
                TouchSkillName = "0";
                UpdateSkillTreeState();
                ShowSkillShowInformation();
            }
        }

        private void SkillTreeClose()
        {
            SkillPanel.SetActive(false);
            ControlManager.Instance.ControlEnabled = true;
        }

        //关闭背包切换确认界面
        private void CloseChangeBag()
        {
            ChangeBagConfirmPanel.SetActive(false);
        }

        //技能学习
        private void SkillLearn()
        {
            // Does nothing until ShowSkillShowInformation has selected a skill. After that it
            // sends the last skill shown, even if the panel has since been closed.
            if (currentSelectedSkillName != string.Empty)
            {
                BattleGameManager.Instance.SendStudioSkillName(currentSelectedSkillName);
            }
        }

        //触摸屏
        private void GetTouchSkillName()
        {
            // Called every frame, but does nothing while the skill panel is closed.
            if (!SkillPanel.activeSelf)
                return;
            PointerEventData pointerEventData = new PointerEventData(EventSystem.current);
            Touch tempTouch;
            // On Android and iOS, the first touch is used on every frame a finger is down. With no
            // touch, the method returns without raycasting.
            if (PlatformManager.IsAndroid || PlatformManager.IsIOS)
            {
                // 每次触摸可能一次触摸多个点
                if (Input.touchCount > 0)
                {
                    tempTouch = Input.GetTouch(0);
                    pointerEventData.position = tempTouch.position;
                }
                else
                {
                    return;
                }
            }
            else if (Input.GetMouseButtonDown(0))
            {
                // On other platforms, the click position is taken only on the frame the left mouse
                // button goes down.
                pointerEventData.position = Input.mousePosition;
            }
            List<RaycastResult> list = new List<RaycastResult>();
            // Raycasts every UI element under the point and keeps the nearest hit on the UISkill
            // layer. touchFlag makes the first match count before any distance comparison, so a
            // hit at distance 0 is still taken.
            EventSystem.current.RaycastAll(pointerEventData, list);
            var touchFlag = false;
            GameObject touchObject = null;
            var distance = 0f;
            foreach(var result in list)
            {
                if (result.gameObject.layer == LayerMask.NameToLayer("UISkill"))
                {
                    if (!touchFlag || result.distance < distance)
                    {
                        touchFlag = true;
                        touchObject = result.gameObject;
                        distance = result.distance;
                    }
                }
            }
            if (touchFlag)
            {
                // The slot's GameObject name becomes the skill key. For example, touching child
                // "5" selects PassiveSkillDic["5"] and SkillImages[5].
                TouchSkillName = touchObject.name;
                ShowSkillShowInformation();
            }
        }

        //显示技能解释
        private void ShowSkillShowInformation()
        {
            if (!SkillPanel.activeSelf)
                return;
            // Unknown keys are ignored, which leaves the previous detail view on screen.
            if (PassiveSkillManager.Instance.PassiveSkillDic.ContainsKey(TouchSkillName))
            {
                PassiveSkill ps = PassiveSkillManager.Instance.PassiveSkillDic[TouchSkillName];
                if (ps != null)
                {
                    StudioSkillCondition ssc = StudioSkillConditionManager.Instance.GetShowSkill(ps.skillName, ps.skillLV);
                    // The condition manager returns a bit mask: 0 means learnable, bit 1 is a
                    // level shortfall, bit 4 a money shortfall, bit 8 a missing prerequisite and
                    // bit 16 the maximum level. For example, a mask of 5 disables the learn button
                    // and shows both the level and the money warnings.
                    int mask = StudioSkillConditionManager.Instance.canStudioSkillType(ps.skillName, ps.skillLV, TouchSkillName);
                    bool canLearn = (mask == 0);
                    bool hasLevelLimit = ((mask & 1) != 0);
                    bool hasMoneyLimit = ((mask & 4) != 0);
                    bool hasBeforeSkillLimit = ((mask & 8) != 0);
                    bool isMaxLevel = ((mask & 16) != 0);
                    // The image index comes from parsing the key, so every key that reaches this
                    // line must be a number from 0 to 12.
                    Sprite skillSprite = SkillImages[int.Parse(TouchSkillName)].sprite;
                    // Stores the skill name rather than the slot key, because SkillLearn sends the
                    // name to BattleGameManager.
                    currentSelectedSkillName = ps.skillName;
                    SkillImage.sprite = skillSprite;
                    // Level 0 means not yet learned, and only the name is shown. Otherwise the
                    // text is the name, the level and string 1875, plus the next level's effect
                    // unless the skill is at max level.
                    if (ps.skillLV != 0)
                    {
                        SkillLevel.text = SkillNameConstant.GetSkillChineseName(ps.skillName)
                            + " " + ps.skillLV + LanguageManager.GetString(1875);//级
                        if (!isMaxLevel)
                            SkillNextLevel.text = LanguageManager.GetString(1894) + ":" +SkillNameConstant.GetSkillLevelInformation(ps.skillName, ps.skillLV + 1);
                        else
                            SkillNextLevel.text = "";
                    }
                    else
                    {
                        SkillLevel.text = SkillNameConstant.GetSkillChineseName(ps.skillName);
                        SkillNextLevel.text = "";
                    }
                    SkillLearnButton.interactable = canLearn;
                    
                    // The current level's effect text is shown at every level, including 0.
                    SkillEffectText.text = SkillNameConstant.GetSkillLevelInformation(ps.skillName, ps.skillLV);
                    // Below max level, the three requirement rows show the needed level, money and
                    // prerequisite, each with a not-enough marker driven by its mask bit. At max
                    // level, the SkillMaxLevel marker replaces all three rows.
                    if (!isMaxLevel)
                    {
                        SkillMaxLevel.SetActive(false);

                        SkillNeedLevel.SetActive(true);
                        SkillNeedMoney.SetActive(true);
                        SkillNeedBeforeSkill.SetActive(true);

                        SkillLevelNotEnough.SetActive(hasLevelLimit);
                        SkillMoneyNotEnough.SetActive(hasMoneyLimit);
                        SkillNeedBeforeNotEnough.SetActive(hasBeforeSkillLimit);

                        SkillNeedLevelText.text = ssc.studioLv.ToString();
                        SkillNeedMoneyText.text = ssc.studioMoney.ToString();
                        // When both prerequisite levels are 0 there is no prerequisite, and string
                        // 3976 is shown. A nonzero second level lists two alternative skills with
                        // their levels; otherwise only the first skill and its level are listed.
                        if (ssc.studioSkillLv1 == 0 && ssc.studioSkillLv2 == 0)
                        {
                            SkillNeedBeforeSkillText.text = LanguageManager.GetString(3976);
                        }
                        else
                        { 
                            if (ssc.studioSkillLv2 != 0)
                            {
                                //强化技能的中文字符串组合,如暴击率提升（1级）或暴击伤害
                                SkillNeedBeforeSkillText.text = SkillNameConstant.GetSkillChineseName(ssc.studioSkillName1)
                                    + "（" + ssc.studioSkillLv1 + "）级,或" + SkillNameConstant.GetSkillChineseName(ssc.studioSkillName2)
                                    + "（" + ssc.studioSkillLv2 + "）级";
                            }
                            else
                            {
                                SkillNeedBeforeSkillText.text = SkillNameConstant.GetSkillChineseName(ssc.studioSkillName1)
                                    + "（" + ssc.studioSkillLv1 + "）级";
                            }
                        }
                    }
                    else
                    {
                        SkillMaxLevel.SetActive(true);

                        SkillNeedLevel.SetActive(false);
                        SkillNeedMoney.SetActive(false);
                        SkillNeedBeforeSkill.SetActive(false);
                    }
                }
            }
        }

        //加载技能面板UI
        private void UpdateSkillTreeState()
        {
            if (!SkillPanel.activeSelf)
                return;
            // Specialization 0 to 3 selects the Machine, Rifle, Sniper or ShotGun type icon and
            // artwork. Any other value leaves all four icons hidden and the slot sprites
            // unchanged.
            SpecializationType = StudioSkillConditionManager.Instance.SpecializationType;

            //隐藏所有专精图标
            SkillTreeType_Machine.SetActive(false);
            SkillTreeType_Rifle.SetActive(false);
            SkillTreeType_Sniper.SetActive(false);
            SkillTreeType_ShotGun.SetActive(false);

            //设置专精图标的显示，及专精技能的名字和描述
            string skillName;
            switch (SpecializationType)
            {
                case 0:
                    SkillTreeType_Machine.SetActive(true);

                    SkillActiveSkillImage.sprite = Loader.AssetManager.GetSprite("Scenes/scene_battle_asset_pve", "ActiveSkill_AddHp");
                    SkillActiveSkillTitle.text = LanguageManager.GetString(1978);//加血
                    SkillActiveSkillText.text = LanguageManager.GetString(1979);//击杀敌人后有概率回复自身血量

                    //显示专属技能图标
                    SetSkillTreeSpecialImages(SkillImages, MachineSprites);
                    //显示非霰弹枪通用技能图标
                    SetNotShotGunCommImage(SkillImages, CommonSprites);
                    break;
                case 1:
                    SkillTreeType_Rifle.SetActive(true);

                    // The rifle defaults to the AddClip skill, but switches icon and texts when
                    // weapon slot 1 of the current bag holds a Weapon_AK47_HERO. The null checks
                    // cover a missing bag or an empty slot.
                    skillName = "ActiveSkill_AddClip";
                    SkillActiveSkillTitle.text = LanguageManager.GetString(1980);//补弹
                    SkillActiveSkillText.text = LanguageManager.GetString(1981);//击杀敌人后有概率回复弹夹内子弹数
                    if (MyPlayerManager.Instance.CurrentBag != null && MyPlayerManager.Instance.CurrentBag.GetWeapon(1) != null && MyPlayerManager.Instance.CurrentBag.GetWeapon(1) is Weapon_AK47_HERO)
                    {
                        skillName = "ActiveSkill_AK47";
                        SkillActiveSkillTitle.text = LanguageManager.GetString(2979);
                        SkillActiveSkillText.text = LanguageManager.GetString(3372);
                    }
                    SkillActiveSkillImage.sprite = Loader.AssetManager.GetSprite("Scenes/scene_battle_asset_pve", skillName);

                    //显示专属技能图标
                    SetSkillTreeSpecialImages(SkillImages, RifleSprites);
                    //显示非霰弹枪通用技能图标
                    SetNotShotGunCommImage(SkillImages, CommonSprites);
                    break;
                case 2:
                    SkillTreeType_Sniper.SetActive(true);

                    SkillActiveSkillImage.sprite = Loader.AssetManager.GetSprite("Scenes/scene_battle_asset_pve", "ActiveSkill_LightningBound");
                    SkillActiveSkillTitle.text = LanguageManager.GetString(1982);//电爆
                    SkillActiveSkillText.text = LanguageManager.GetString(1983);//范围伤害（身体伤害*1.2）+电击伤害（身体伤害*0.2）

                    //显示专属技能图标
                    SetSkillTreeSpecialImages(SkillImages, SniperSprites);
                    //显示非霰弹枪通用技能图标
                    SetNotShotGunCommImage(SkillImages, CommonSprites);
                    break;
                case 3:
                    // The shotgun replaces only common slots 9 and 12. Slots 8, 10 and 11 keep
                    // whatever sprite they last had.
                    SkillTreeType_ShotGun.SetActive(true);

                    SkillActiveSkillImage.sprite = Loader.AssetManager.GetSprite("Scenes/scene_battle_asset_pve", "ActiveSkill_BreastWall");
                    SkillActiveSkillTitle.text = LanguageManager.GetString(1984);//霰弹输出
                    SkillActiveSkillText.text = LanguageManager.GetString(1985);//霰弹枪输出性能增加

                    //显示专属技能图标
                    SetSkillTreeSpecialImages(SkillImages, ShotGunSprites);
                    //显示霰弹枪专属通用技能图标
                    SetShotGunCommonImages(SkillImages, CommonSprites);
                    break;
            }
            //被动技能等级为0时及被动技能等级大于0时的显示区别：
            //1.背景添加暗灭的效果；
            //2.学习特效
            //3.满级技能的特殊显示效果
            Dictionary<string, PassiveSkill> psDic = PassiveSkillManager.Instance.PassiveSkillDic;
            // Values are copied into a list so they can be indexed. The i-th value is paired with
            // image slot i and with the key i.ToString() for the mask query, so the dictionary's
            // order has to line up with the slot numbering.
            List<PassiveSkill> valueList = new List<PassiveSkill>(psDic.Values);
            for (int i = 0; i < valueList.Count; i++)
            {
                PassiveSkill ps = valueList[i];
                if (ps != null)
                {
                    StudioSkillCondition ssc = StudioSkillConditionManager.Instance.GetShowSkill(ps.skillName, ps.skillLV);
                    int mask = StudioSkillConditionManager.Instance.canStudioSkillType(ps.skillName, ps.skillLV, i.ToString());
                    bool canLearn = (mask == 0);
                    bool isMaxLevel = ((mask & 16) != 0);
                    // Each slot is styled on its own terms: dark material at level 0, the learn
                    // glow when the mask is 0, and the max glow when bit 16 is set.
                    bool hasBeenLearned = (ps.skillLV > 0);
                    Image skillImage = SkillImages[i];

                    if (hasBeenLearned)
                        SetImageUnLock(skillImage);
                    else
                        SetImageLock(skillImage);

                    if (canLearn)
                        AddSkillCanLearnEffect(skillImage);
                    else
                        HideSkillCanLearnEffect(skillImage);

                    if (isMaxLevel)
                        AddSkillMaxLevelEffect(skillImage);
                    else
                        HideSkillMaxLevelEffect(skillImage);
                }
            }
        }

        //添加技能满级特效
        private void AddSkillMaxLevelEffect(Image image)
        {
            // The first call instantiates the effect as a child named MaxEffect at the slot's
            // origin. Later calls find it by that name and re-enable its Image and first child
            // instead of creating another copy.
            if (image.transform.Find("MaxEffect") == null)
            {
                GameObject effect = UnityEngine.Object.Instantiate(BattleUtility.LoadAsset("Scenes/scene_battle_asset_pve", "MaxEffect")) as GameObject;
                effect.name = "MaxEffect";
                effect.transform.SetParent(image.transform);
                effect.transform.localPosition = Vector3.zero;
                effect.transform.localRotation = Quaternion.identity;
                effect.transform.localScale = Vector3.one;
            }
            else
            {
                image.transform.Find("MaxEffect").GetComponent<Image>().enabled = true;
                image.transform.Find("MaxEffect").GetChild(0).gameObject.SetActive(true);
            }
        }

        //隐藏技能满级特效
        private void HideSkillMaxLevelEffect(Image image)
        {
            // Hiding disables the effect rather than destroying it, so it is reused the next time
            // the slot reaches max level. A slot that never had the effect is left alone.
            if (image.transform.Find("MaxEffect") != null)
            {
                image.transform.Find("MaxEffect").GetComponent<Image>().enabled = false;
                image.transform.Find("MaxEffect").GetChild(0).gameObject.SetActive(false);
            }
        }

        //添加技能可学习特效
        private void AddSkillCanLearnEffect(Image image)
        {
            // Same create-once pattern as the max effect, keyed by the child name LearnEffect.
            // Only its Image is toggled afterwards.
            if (image.transform.Find("LearnEffect") == null)
            {
                GameObject effect = UnityEngine.Object.Instantiate(BattleUtility.LoadAsset("Scenes/scene_battle_asset_pve", "LearnEffect")) as GameObject;
                effect.name = "LearnEffect";
                effect.transform.SetParent(image.transform);
                effect.transform.localPosition = Vector3.zero;
                effect.transform.localRotation = Quaternion.identity;
            }
            else
            {
                image.transform.Find("LearnEffect").GetComponent<Image>().enabled = true;
            }
        }

        //隐藏技能可学习特效
        private void HideSkillCanLearnEffect(Image image)
        {
            if (image.transform.Find("LearnEffect") != null)
            {
                image.transform.Find("LearnEffect").GetComponent<Image>().enabled = false;
            }
        }

        //显示专属技能图标
        private void SetSkillTreeSpecialImages(Image[] images, Sprite[] sprites)
        {
            // Copies as many sprites as the array holds, 8 for each specialization, into slots 0
            // to 7.
            for (int i = 0; i < sprites.Length; i++)
            {
                images[i].sprite = sprites[i];
            }
        }

        //显示霰弹枪通用技能图标
        private void SetShotGunCommonImages(Image[] images, Sprite[] sprites)
        {
            // The shotgun uses common sprites 5 and 6, loaded from c_14 and c_15, for slots 9 and
            // 12.
            images[9].sprite = sprites[5];
            images[12].sprite = sprites[6];
        }

        //显示非霰弹枪通用技能图标
        private void SetNotShotGunCommImage(Image[] images, Sprite[] sprites)
        {
            for (int i = 8; i < 13; i++)
            {
                // Slots 8 to 12 take common sprites 0 to 4, loaded from c_9 to c_13.
                images[i].sprite = sprites[i - 8];
            }
        }

        /// <summary>
        /// 更新主动技能与金色武器技能的按钮、CD和能量显示
        /// </summary>
        private void UpdateMp()
        {
            // Runs every frame after UpdateLvMoney. Nothing is drawn until the local entity
            // exists.
            myEntity = MyPlayerManager.Instance.MyEntity;
            if (myEntity == null)
                return;
            SpecializationType = StudioSkillConditionManager.Instance.SpecializationType;
            // Skill buttons exist only from level 1. Exactly one specialization button is shown,
            // chosen by SpecializationType 0 to 3, and the static shouldConfirmChangeBag mirrors
            // this level check.
            if (lastLV > 0)
            {
                shouldConfirmChangeBag = true;

                SkillTreeButton.gameObject.SetActive(true);

                SkillAddBlood.SetActive(SpecializationType == 0);
                SkillAddClip.SetActive(SpecializationType == 1);
                SkillLightning.SetActive(SpecializationType == 2);
                SkillBreastWall.SetActive(SpecializationType == 3);

                if (SpecializationType == 1)
                {
                    // With the rifle specialization and an AK47 hero in bag slot 1, the
                    // active-skill button gets the AK47 icon.
                    if (MyPlayerManager.Instance.CurrentBag != null && MyPlayerManager.Instance.CurrentBag.GetWeapon(1) != null && MyPlayerManager.Instance.CurrentBag.GetWeapon(1) is Weapon_AK47_HERO)
                        SkillAddClipImage.sprite = Loader.AssetManager.GetSprite("Scenes/scene_battle_asset_pve", "ActiveSkill_AK47");
                }

                //判断是否有金色武器,即金色武器数量大于0
                if (BattleGameManager.Instance.PlayerInfoList.getGoldWeaponNum(myEntity.CharacterID) > 0)
                {
                    //金色大招,获取金色武器的技能模式
                    var goldskillmodel = BattleGameManager.Instance.PlayerInfoList.getSkillModel(myEntity.CharacterID, 11);
                    // Skill slot 11 holds the gold-weapon skill and slot 1 the specialization
                    // skill. The gold button appears only when the player owns a gold weapon and a
                    // slot-11 skill model exists, and its level text comes from that model.
                    if (goldskillmodel != null)
                    {
                        GoldSkillMachine.SetActive(SpecializationType == 0);
                        GoldSkillRifle.SetActive(SpecializationType == 1);
                        GoldSkillSniper.SetActive(SpecializationType == 2);
                        GoldSkillShotGun.SetActive(SpecializationType == 3);
                        GoldSkillLv.text = goldskillmodel.lv + "";
                    }
                    else
                    {
                        GoldSkillMachine.SetActive(false);
                        GoldSkillRifle.SetActive(false);
                        GoldSkillSniper.SetActive(false);
                        GoldSkillShotGun.SetActive(false);
                        GoldSkillLv.text = "";
                    }
                }
                else
                {
                    GoldSkillMachine.SetActive(false);
                    GoldSkillRifle.SetActive(false);
                    GoldSkillShotGun.SetActive(false);
                    GoldSkillSniper.SetActive(false);
                    GoldSkillLv.text = "";
                }
            }
            else
            {
                SkillAddBlood.SetActive(false);
                SkillAddClip.SetActive(false);
                SkillLightning.SetActive(false);
                SkillBreastWall.SetActive(false);

                GoldSkillMachine.SetActive(false);
                GoldSkillRifle.SetActive(false);
                GoldSkillShotGun.SetActive(false);
                GoldSkillSniper.SetActive(false);
                GoldSkillLv.text = "";

                shouldConfirmChangeBag = false;

                SkillTreeButton.gameObject.SetActive(false);
            }
            //获取主角技能的CD时间和当前时间
            //获取主角技能所需的能量值
            int pveSkillCdTime = BattleGameManager.Instance.PlayerInfoList.getSkillCdTime(myEntity.CharacterID, 1);
            // Cooldown and elapsed time are read in milliseconds, as the division by 1000 below
            // shows, together with the energy each skill costs.
            int pveSkillCurrentTime = BattleGameManager.Instance.PlayerInfoList.getSkillCurrentTime(myEntity.CharacterID, 1);
            int pveUseMp = BattleGameManager.Instance.PlayerInfoList.getSkillMp(myEntity.CharacterID, 1);

            int goldSkillCdTime = BattleGameManager.Instance.PlayerInfoList.getSkillCdTime(myEntity.CharacterID, 11);
            int goldSkillCurrentTime = BattleGameManager.Instance.PlayerInfoList.getSkillCurrentTime(myEntity.CharacterID, 11);
            int goldUseMp = BattleGameManager.Instance.PlayerInfoList.getSkillMp(myEntity.CharacterID, 11);

            if (BattleGameManager.Instance.PlayerInfoList.getGoldWeaponNum(myEntity.CharacterID) > 0)
            {
                // Elapsed time is clamped to the cooldown so the countdown never goes negative.
                // For example, a cooldown of 30000 with 12400 elapsed leaves 17600 ms, which
                // rounds to 18. Once elapsed reaches 30000 the result is 0 and the text is
                // cleared.
                if (goldSkillCurrentTime > goldSkillCdTime)
                {
                    goldSkillCurrentTime = goldSkillCdTime;
                }
                int goldSkillTimeDown = Mathf.RoundToInt((goldSkillCdTime - goldSkillCurrentTime) / 1000f);
                if (goldSkillTimeDown != 0)
                {
                    GoldSkillCdTime.text = goldSkillTimeDown + "";
                }
                else
                {
                    GoldSkillCdTime.text = "";
                }
            }

            // The same clamp and rounding applies to the specialization skill, and it runs even
            // when lastLV is 0.
            if (pveSkillCurrentTime > pveSkillCdTime)
            {
                pveSkillCurrentTime = pveSkillCdTime;
            }
            int pveSkillTimeDown = Mathf.RoundToInt((pveSkillCdTime - pveSkillCurrentTime) / 1000f);
            if (pveSkillTimeDown != 0)
            {
                PveSkillCdTime.text = pveSkillTimeDown + "";
            }
            else
            {
                PveSkillCdTime.text = "";
            }

            //判断技能是否可用,能量足够且CD结束时去掉遮罩
            if (currentMp >= pveUseMp && pveSkillCurrentTime >= pveSkillCdTime)
            {
                PveSkillMask.SetActive(false);
            }
            else
            {
                PveSkillMask.SetActive(true);
            }
            // The gold mask follows the same energy-and-cooldown rule as the one above and is
            // updated whether or not the gold button is visible.
            if (currentMp >= goldUseMp && goldSkillCurrentTime >= goldSkillCdTime)
            {
                GoldSkillMask.SetActive(false);
            }
            else
            {
                GoldSkillMask.SetActive(true);
            }

            // Everything below runs only when energy changed since the last frame, so the fill,
            // the text and the ready banners aren't rebuilt every frame.
            if (lastMp == currentMp)
            {
                return;
            }

            lastMp = currentMp;
            // Energy is shown on a 0 to 100 scale: 45 fills 0.45 of the image and shows "45".
            // maxMp takes no part in this calculation.
            SkillPercentImage.fillAmount = lastMp * 1f / 100f;
            SkillPercentText.text = lastMp + "";
            if (BattleGameManager.Instance.PlayerInfoList.getGoldWeaponNum(myEntity.CharacterID) > 0)
                ShowGoldSkillTips(goldUseMp, goldSkillCurrentTime, goldSkillCdTime);

            // The ready banners are queued with needOverride false, so further energy changes
            // while a banner is up don't restart its 3-second timer.
            ShowPveSkillTips(pveUseMp, pveSkillCurrentTime, pveSkillCdTime);
        }

        private void ShowPveSkillTips(int useMp_F, int skillCurrentTime_F, int skillCdTime_F)
        {
            //是否具备以下条件：1.具备足够的能量使用主角技能；2.主角技能没有CD限制
            if (currentMp >= useMp_F && skillCurrentTime_F >= skillCdTime_F)
            {
                // The slot-1 skill id picks the ready banner: 23 for ammunition supply, 24 for
                // first aid, 25 for lightning bound and 26 for breast wall. Any other id shows
                // nothing.
                switch (BattleGameManager.Instance.PlayerInfoList.getSkillName(myEntity.CharacterID, 1))
                {
                    case 23:
                        AddDicUI(AmmunitionSupplyReady, 3f, 0, false);
                        break;
                    case 24:
                        AddDicUI(FirstAidReady, 3f, 0, false);
                        break;
                    case 25:
                        AddDicUI(LightningBoundReady, 3f, 0, false);
                        break;
                    case 26:
                        AddDicUI(BreastWallReady, 3f, 0, false);
                        break;
                }
            }
        }

        private void ShowGoldSkillTips(int useMp_G, int skillCurrentTime_G, int skillCdTime_G)
        {
        }

        /// <summary>
        /// 更新显示角色的等级和金币改变
        /// </summary>
        private void UpdateLvMoney()
        {
            myEntity = MyPlayerManager.Instance.MyEntity;
            if (myEntity == null)
                return;
            int lv = BattleGameManager.Instance.PlayerInfoList.getLv(myEntity.CharacterID);
            int money = BattleGameManager.Instance.PlayerInfoList.getMoney(myEntity.CharacterID);

            // lastLV is the cached level that SkillTreeOpen, UpdateMp, UpdateBuyState and the
            // UPGRADE message all read.
            if (lastLV != lv)
            {
                lastLV = lv;
                LV_Info.text = lastLV.ToString();
            }

            if (lastMoney != money)
            {
                // Only increases raise AddMoney, carrying the difference. Going from 300 to 450
                // raises 150, while dropping to 200 just updates the text.
                if (money > lastMoney)
                    EventManager.Instance.RaiseEvent("AddMoney", money - lastMoney);

                lastMoney = money;
                Money_Info.text = lastMoney.ToString();
            }
        }


        /// <summary>
        /// 实现武器商店购买(其实只做了子弹补给),技能商店触发检测,没有直接处理,改变了面板显示
        /// </summary>
        private void UpdateBuyState()
        {
            myEntity = MyPlayerManager.Instance.MyEntity;
            if (myEntity == null)
                return;
            // Lookups are retried every frame while null. The rest of the update is skipped until
            // both triggers, the player, the add-clip button from ButtonUI and a main camera all
            // exist.
            if (buyWeaponClip == null)
                buyWeaponClip = GameObject.Find("WeaponClipTrigger");
            if (buySkill == null)
                buySkill = GameObject.Find("SkillTrigger");
            if (myPlayer == null)
                myPlayer = GameObject.Find("MyPlayer");
            if (PveAddClipButton == null)
            {
                PveAddClipButton = ButtonUI.Ins.PveAddClipButton;
            }

            if (buyWeaponClip == null || buySkill == null || myPlayer == null || PveAddClipButton == null || Camera.main == null)
                return;
            // Squared distances are compared with radius 160000, which is a range of 400 units.
            // For example, a player 300 units away gives 90000 and is in range.
            distanceBuyWeaponClip = (myPlayer.transform.position - buyWeaponClip.transform.position).sqrMagnitude;
            canBuyWeaponClip = distanceBuyWeaponClip <= radius;

            distanceBuySkill = (myPlayer.transform.position - buySkill.transform.position).sqrMagnitude;
            canBuySkill = distanceBuySkill <= radius;

            ReloadAmmo.SetActive(canBuyWeaponClip);
            LearnSkill.SetActive(canBuySkill);
            // Walking out of the clip trigger's range also closes the bag-switch confirmation.
            if (!canBuyWeaponClip)
                ChangeBagConfirmPanel.SetActive(false);
            // While the player is in range at level 1 or above, PveSwitchBag is raised on every
            // frame, not once on entering.
            if (canBuyWeaponClip && lastLV >= 1)
                EventManager.Instance.RaiseEvent("PveSwitchBag", null);
            PveAddClipButton.SetActive(canBuyWeaponClip);

            // The paid-UI panels float 200 units above their triggers. Their forward axis is set
            // along the line from the camera to each panel, so they stay oriented to the viewer as
            // it moves.
            PveAddClip.transform.position = buyWeaponClip.transform.position + new Vector3(0, 200, 0);
            PveAddSkill.transform.position = buySkill.transform.position + new Vector3(0, 200, 0);

            PveAddClip.transform.forward = PveAddClip.transform.position - Camera.main.transform.position;
            PveAddSkill.transform.forward = PveAddSkill.transform.position - Camera.main.transform.position;
        }

        /// <summary>
        /// 更新等待时间UI
        /// </summary>
        /// <param name="readyTime"></param>
        private void UpdateReadyTime(float readyTime)
        {
            if (Ready.activeSelf)
            {
                // The int cast truncates the remaining seconds, so 9.7 shows as 9.
                // UpdateUIActiveState calls this only while Ready is queued.
                Ready_Info.text = LanguageManager.GetString(1824) + " " + (int)readyTime;
            }
        }

        /// <summary>
        /// 更新显示主城的血量
        /// </summary>
        private void UpdateAttackGate()
        {
            PveTowerEntity pveTower = PveTowerEntityManager.Instance.pveTower;
            if (pveTower == null)
                return;
            // TowerID is refreshed from the tower entity on every frame the tower exists.
            TowerID = pveTower.ID;
            // -1 means no health has been seen yet. The first sighting treats the tower as full,
            // so the first damage animates down from maxHp.
            if (lastHomeHp == -1)
                lastHomeHp = pveTower.maxHp;
            //如果主城血量发生改变，则调用血条改变的动画
            if (lastHomeHp != pveTower.hp && pveTower.hp != pveTower.maxHp)
            {
                // A change back to exactly maxHp is ignored and leaves lastHomeHp as it was.
                // Example: with max 1000 and hp falling to 800, the bar animates from 1000 to 800
                // and GateUnderAttack is queued with override, so continued damage keeps it up. At
                // hp 0, UpdatePveTowerState with 4 is raised instead.
                Hp_FromValue = lastHomeHp;
                Hp_ToValue = pveTower.hp;
                lastHomeHp = pveTower.hp;
                // The array carries the tower id, the from and to values, the maximum and the tag
                // "Home" for the health-bar listener.
                EventManager.Instance.RaiseEvent("ShowHpProgress", new object[] { pveTower.ID, Hp_FromValue, Hp_ToValue, pveTower.maxHp, "Home" });
                if (pveTower.hp != 0)
                    AddDicUI(GateUnderAttack, 3f, 0, true);
                else
                    EventManager.Instance.RaiseEvent("UpdatePveTowerState", 4);
            }
        }

        //更新是否显示BossWarning特效的确认
        private void UpdateBossWarning()
        {
            // Waits for a boss id from ShowHpType, then runs at most once per instance.
            if (BossID == 0)
                return;
            if (bossWarningHasShow)
                return;
            // The hand effects are created lazily and retried each frame until the boss object
            // exists under Players. The warning shows only once both effects exist.
            if (bossLeftHandEffect == null)
                bossLeftHandEffect = GetBossLeftHandEffect();
            if (bossRightHandEffect == null)
                bossRightHandEffect = GetBossRightHandEffect();
            if (!bossLeftHandEffect || !bossRightHandEffect) {
                return;
            }
            bossWarningHasShow = true;
            // The UI camera is disabled while the 4-second BossWarning banner plays.
            // HideBossWarning re-enables it through Invoke after the same 4 seconds.
            UICamera.enabled = false;
            AddDicUI(BossWarning, 4f, 0, false);
            Invoke("HideBossWarning", 4);
        }

        private GameObject GetBossLeftHandEffect()
        {
            // Boss objects sit under Players, named by id. The effect is attached to a hand bone
            // of the boss's first child, turned 270 degrees about Y, centred on the bone, and left
            // inactive until GripOfDeath.
            if (GameObject.Find("Players/" + BossID) != null)
            {
                Transform boss = GameObject.Find("Players/" + BossID).transform.GetChild(0);
                Transform gripofdeath_left_hand = boss.Find("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Spine2/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/Bip01 R Hand");
                GameObject bossLHEffect = UnityEngine.Object.Instantiate(BattleUtility.LoadAsset("FX/fx_asset_pve", "gripofdeath_effect")) as GameObject;
                bossLHEffect.transform.SetParent(gripofdeath_left_hand);
                bossLHEffect.transform.localEulerAngles = new Vector3(0, 270, 0);
                bossLHEffect.transform.localPosition = Vector3.zero;
                bossLHEffect.name = "GripOfDeathLeft";
                bossLHEffect.gameObject.SetActive(false);
                return bossLHEffect;
            }
            else
                return null;
        }

        /// <summary>
        /// Same steps as GetBossLeftHandEffect for the other bone path, with the instance named
        /// GripOfDeathRight.
        /// </summary>
        private GameObject GetBossRightHandEffect()
        {
            if (GameObject.Find("Players/" + BossID) != null)
            {
                Transform boss = GameObject.Find("Players/" + BossID).transform.GetChild(0);
                Transform gripofdeath_right_hand = boss.Find("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Spine2/Bip01 Neck/Bip01 L Clavicle/Bip01 L UpperArm/Bip01 L Forearm/Bip01 L Hand");
                GameObject bossRHEffect = UnityEngine.Object.Instantiate(BattleUtility.LoadAsset("FX/fx_asset_pve", "gripofdeath_effect")) as GameObject;
                bossRHEffect.transform.SetParent(gripofdeath_right_hand);
                bossRHEffect.transform.localEulerAngles = new Vector3(0, 270, 0);
                bossRHEffect.transform.localPosition = Vector3.zero;
                bossRHEffect.name = "GripOfDeathRight";
                bossRHEffect.gameObject.SetActive(false);
                return bossRHEffect;
            }
            else
                return null;
        }

        //Invoke隐藏BossWarning特效
        private void HideBossWarning()
        {
            UICamera.enabled = true;
        }

        /// <summary>
        /// 按延时和显示时间更新提示UI的显示与隐藏
        /// </summary>
        private void UpdateUIActiveState()
        {
            // Each frame, every queued object first uses up its delay, clamped at 0, and then its
            // show time. It is activated once its delay reaches 0, and deactivated and removed
            // from UIDic, UIDelay and UIKeys once its show time drops below 0.
            if (UIDic.Keys.Count <= 0)
                return;
            // The loop walks the UIKeys snapshot that AddDicUI rebuilds, not the dictionary, so
            // the dictionaries can be written inside the loop.
            for (int i = 0; i < UIKeys.Count; i++)
            {
                currentShowObject = UIKeys[i];

                currentDelayTime = UIDelay[currentShowObject];
                currentDelayTime = currentDelayTime - Time.deltaTime;
                currentDelayTime = currentDelayTime < 0 ? 0 : currentDelayTime;
                UIDelay[currentShowObject] = currentDelayTime;

                // Example: AddDicUI(EnemyWave, 3f, 1f) keeps the banner hidden for the first
                // second, then shows it for about three seconds more.
                if (currentDelayTime <= 0)
                {
                    //显示UI
                    currentShowObject.SetActive(true);

                    currentShowTime = UIDic[currentShowObject];
                    currentShowTime = currentShowTime - Time.deltaTime;
                    if (currentShowTime < 0)
                    {
                        if (currentShowObject != null)
                            currentShowObject.SetActive(false);

                        //主城血条需要渐变减少,减少完了关闭警戒
                        if (currentShowObject.Equals(GateUnderAttack))
                            EventManager.Instance.RaiseEvent("HideHomeHpProgress", null);

                        // All three collections are cleared together. A key left in UIKeys without
                        // its UIDelay entry would throw on the next dictionary lookup.
                        UIDic.Remove(currentShowObject);
                        UIDelay.Remove(currentShowObject);
                        UIKeys.Remove(currentShowObject);
                    }
                    else
                    {
                        UIDic[currentShowObject] = currentShowTime;
                        // Only the Ready banner uses this value, so only its own remaining time
                        // is passed on.
                        if (currentShowObject == Ready)
                            UpdateReadyTime(currentShowTime);
                    }
                }
            }
        }

        /// <summary>
        /// 广播里用来添加需要显示的UI,第一个参数是显示的UI,第二个参数是显示的时间,第三个参数是延迟
        /// </summary>
        /// <param name="UI"></param>
        /// <param name="showTime"></param>
        /// <param name="delay"></param>
        /// <param name="needOverride"></param>
        private void AddDicUI(GameObject UI, float showTime, float delay = 0.0f, bool needOverride = true)
        {
            // With needOverride true, re-adding an object restarts its show time and delay. With
            // false, an object already queued keeps its running timers, and the call only makes
            // sure it is queued.
            if (UIDic.ContainsKey(UI))
            {
                if (needOverride)
                    UIDic[UI] = showTime;
            }
            else
                UIDic.Add(UI, showTime);
            if (UIDelay.ContainsKey(UI))
            {
                if (needOverride)
                    UIDelay[UI] = delay;
            }
            else
                UIDelay.Add(UI, delay);

            // UIKeys is rebuilt from the dictionary keys after every add, which also creates the
            // list on the first call. UpdateUIActiveState touches it only after the dictionary has
            // entries.
            if (UIKeys != null)
                UIKeys.Clear();
            UIKeys = new List<GameObject>(UIDic.Keys);
        }

        private void SetImageLock(Image image)
        {
            image.material = blackMaterial;
        }

        private void SetImageUnLock(Image image)
        {
            image.material = null;
        }

        private void UpdateReliveTime()
        {
            // InvokeRepeating from BeKill calls this once per second. It shows the current count
            // and then decrements, so a reliveTime of 3 shows 3, 2 and 1 on three ticks. The tick
            // that shows 1 drops the count to 0 and turns the grayscale off, and the next tick
            // hides the panel and cancels the repeat.
            if (reliveTime <= 0)
            {
                RelivePanel.SetActive(false);
                CancelInvoke("UpdateReliveTime");
            }
            else
            {
                RelivePanel.SetActive(true);
                // The text is the remaining seconds followed by string 551.
                ReliveText.text = reliveTime + Loader.LanguageManager.GetString(551);
                reliveTime--;
                if (reliveTime == 0)
                {
                    System.Type type = Loader.AssemblyManager.GetDefaultAssemblyType("UnitySampleAssets.ImageEffects.Grayscale");
                    (UICamera.gameObject.GetComponent(type) as MonoBehaviour).enabled = false;
                }
            }
        }

        public void OnDestroy()
        {
            EventBehavior.ClearEvent<PVEUI>(this);
        }

        [GenEventable("BeKill")]
        public void BeKill(object args)
        {
            // Closes the skill tree first so controls come back. The relive time comes in
            // milliseconds from BattleGameManager, falling back to the room's ReLiveTime when that
            // is 0; for example, 8000 becomes 8 seconds.
            SkillTreeClose();
            if (BattleGameManager.Instance.reliveTime == 0)
                reliveTime = (int)(BattleGameManager.Instance.RoomData.ReLiveTime) / 1000;
            else
            {
                reliveTime = (int)BattleGameManager.Instance.reliveTime / 1000;
            }
            // This condition reduces to aimAtLast differing from the local entity ID. If no relive
            // was announced for this player, the screen goes gray, the relive button is disabled
            // and the not-enough-relives notice shows during the countdown.
            if (aimAtLast == 0 || (aimAtLast != 0 && aimAtLast != MyPlayerManager.Instance.MyEntity.ID))
            {
                System.Type storeType = Loader.AssemblyManager.GetDefaultAssemblyType("UnitySampleAssets.ImageEffects.Grayscale");
                (UICamera.gameObject.GetComponent(storeType) as MonoBehaviour).enabled = true;
                ReliveButton.interactable = false;
                GpPanel.SetActive(false);
                GoldPanel.SetActive(false);
                NotEnoughReliveNum.SetActive(true);
                CancelInvoke("UpdateReliveTime");
                InvokeRepeating("UpdateReliveTime", 0, 1);
            } 
            else if (aimAtLast == MyPlayerManager.Instance.MyEntity.ID)
            {
                // When the announced target is this player, the relive cost picks the panel. A
                // positive value is a GP price shown in GpPanel, -2 shows GoldPanel, -3 shows the
                // gold-weapon tip, and anything else hides the relive panel and queues
                // CannotRelive.
                reliveGp = BattleGameManager.Instance.PlayerInfoList.getReliveMoney(MyPlayerManager.Instance.MyEntity.CharacterID);
                // A pending gold-weapon relive forces the -3 path. The flag is consumed here, so
                // it covers one death only.
                if (goldWeaponRelive)
                    reliveGp = -3;
                goldWeaponRelive = false;
                if (reliveGp > 0)
                {
                    GoldPanel.SetActive(false);
                    GpPanel.SetActive(true);
                    GpText.text = reliveGp.ToString();
                    System.Type type = Loader.AssemblyManager.GetDefaultAssemblyType("UnitySampleAssets.ImageEffects.Grayscale");
                    (UICamera.gameObject.GetComponent(type) as MonoBehaviour).enabled = true;
                    ReliveButton.interactable = true;
                    // CancelInvoke before InvokeRepeating keeps a single countdown running if
                    // BeKill fires again before the last one ends.
                    CancelInvoke("UpdateReliveTime");
                    InvokeRepeating("UpdateReliveTime", 0, 1);
                }
                else if (reliveGp == -2)
                {
                    GoldPanel.SetActive(true);
                    GpPanel.SetActive(false);
                    System.Type type = Loader.AssemblyManager.GetDefaultAssemblyType("UnitySampleAssets.ImageEffects.Grayscale");
                    (UICamera.gameObject.GetComponent(type) as MonoBehaviour).enabled = true;
                    ReliveButton.interactable = true;
                    CancelInvoke("UpdateReliveTime");
                    InvokeRepeating("UpdateReliveTime", 0, 1);
                }
                else if (reliveGp == -3)
                {
                    GoldWeaponReliveTips.SetActive(true);
                    GoldPanel.SetActive(false);
                    GpPanel.SetActive(false);
                    System.Type type = Loader.AssemblyManager.GetDefaultAssemblyType("UnitySampleAssets.ImageEffects.Grayscale");
                    (UICamera.gameObject.GetComponent(type) as MonoBehaviour).enabled = true;
                    ReliveButton.interactable = true;
                    CancelInvoke("UpdateReliveTime");
                    InvokeRepeating("UpdateReliveTime", 0, 1);
                }
                else
                {
                    RelivePanel.SetActive(false);
                    AddDicUI(CannotRelive, 3f, 0, true);
                }
            }
            
        }

        [GenEventable("SkillLockPlayer")]
        public void SkillLockPlayer(object args)
        {
            //如果相机不为空，设置画布出现在该对象的头部上方；如果为空，暂时不管
            if (Camera.main != null)
            {
                // args is an object array holding the target id and its world position. The marker
                // is placed 120 units above that position and turned toward the camera. Without a
                // main camera, the event is dropped.
                object[] param = args as object[];
                PveSkillLock.SetActive(true);
                lastSkillLockId = (int)param[0];
                PveSkillLock.transform.position = (Vector3)param[1] + new Vector3(0, 120f, 0);
                PveSkillLock.transform.LookAt(Camera.main.transform);
            }
        }

        [GenEventable("SkillUnLockPlayer")]
        public void SkillUnLockPlayer(object args)
        {
            // Only the id locked last can hide the marker, and -1 means nothing is locked.
            if (lastSkillLockId == -1)
                return;
            int id = (int)args;
            if (id == lastSkillLockId)
            {
                lastSkillLockId = -1;
                PveSkillLock.SetActive(false);
            }
        }

        [GenEventable("GripOfDeath")]
        public void GripOfDeath(object args)
        {
            // Shows both hand effects created by UpdateBossWarning; GripOfDeathDone hides them
            // again.
            bossLeftHandEffect.SetActive(true);
            bossRightHandEffect.SetActive(true);
        }

        [GenEventable("GripOfDeathDone")]
        public void GripOfDeathDone(object args)
        {
            bossLeftHandEffect.SetActive(false);
            bossRightHandEffect.SetActive(false);
        }

        [GenEventable("ShowPveChangeBagPanel")]
        public void ShowPveChangeBagPanel(object args)
        {
            ChangeBagConfirmPanel.SetActive(true);
        }

        [GenEventable("UpdatePveTowerState")]
        public void UpdatePveTowerState(object args)
        {
            // All four tower children are hidden first, then flag 1 to 4 shows child 0 to 3; any
            // other flag leaves them all hidden. UpdateAttackGate raises 4 when tower health
            // reaches 0. GeneratePveTower must have created PveTowerGameObject before this runs.
            int flag = (int)args;
            PveTowerGameObject.transform.GetChild(0).gameObject.SetActive(false);
            PveTowerGameObject.transform.GetChild(1).gameObject.SetActive(false);
            PveTowerGameObject.transform.GetChild(2).gameObject.SetActive(false);
            PveTowerGameObject.transform.GetChild(3).gameObject.SetActive(false);

            switch (flag)
            {
                case 1:
                    PveTowerGameObject.transform.GetChild(0).gameObject.SetActive(true);
                    break;
                case 2:
                    PveTowerGameObject.transform.GetChild(1).gameObject.SetActive(true);
                    break;
                case 3:
                    PveTowerGameObject.transform.GetChild(2).gameObject.SetActive(true);
                    break;
                case 4:
                    PveTowerGameObject.transform.GetChild(3).gameObject.SetActive(true);
                    break;
            }
        }

        [GenEventable("GeneratePveTower")]
        public void GeneratePveTower(object args)
        {
            Vector3 pos = (Vector3)args;
            // Spawns the tower model at the given position, turned 270 degrees about Y and scaled
            // three times. All four state children stay hidden until UpdatePveTowerState picks
            // one.
            PveTowerGameObject = UnityEngine.Object.Instantiate(BattleUtility.LoadAsset("Scenes/scene_battle_asset_pve", "PveTower"), pos, Quaternion.Euler(new Vector3(0, 270, 0))) as GameObject;
            PveTowerGameObject.transform.localScale = Vector3.one * 3f;
            PveTowerGameObject.transform.GetChild(0).gameObject.SetActive(false);
            PveTowerGameObject.transform.GetChild(1).gameObject.SetActive(false);
            PveTowerGameObject.transform.GetChild(2).gameObject.SetActive(false);
            PveTowerGameObject.transform.GetChild(3).gameObject.SetActive(false);
        }

        [GenEventable("OpenSkillTree")]
        public void OpenSkillTree(object args)
        {
            SkillTreeOpen();
        }

        [GenEventable("Reborn")]
        public void Reborn(object args)
        {
            // args is compared with Equals, so it only matches when it is a boxed int equal to the
            // local entity ID; other players' rebirths are ignored. The countdown, the relive
            // notices and the grayscale are all reset.
            if (args.Equals(MyPlayerManager.Instance.MyEntity.ID))
            {
                SkillTreeClose();
                CancelInvoke("UpdateReliveTime");
                RelivePanel.SetActive(false);
                NotEnoughReliveNum.SetActive(false);
                GoldWeaponReliveTips.SetActive(false);
                System.Type type = Loader.AssemblyManager.GetDefaultAssemblyType("UnitySampleAssets.ImageEffects.Grayscale");
                (UICamera.gameObject.GetComponent(type) as MonoBehaviour).enabled = false;
            }
        }

        [GenEventable("UpdateSkillTree")]
        public void UpdateSkillTree(object args)
        {
            // Refreshes the detail view for the current TouchSkillName, then all slot states. Both
            // do nothing while the panel is closed.
            ShowSkillShowInformation();
            UpdateSkillTreeState();
        }

        [GenEventable("UpdateMp")]
        public void UpdateMp(object args)
        {
            // Only stores the values. The per-frame UpdateMp() reads currentMp and redraws when it
            // differs from lastMp.
            UpdateMpData data = args as UpdateMpData;
            maxMp = data.MaxMp;
            currentMp = data.Mp;
        }

        [GenEventable("ShowHpType")]
        public void OnShowHpType(object args)
        {
            // The ids are static and shared by every instance. A nonzero BossID is what lets
            // UpdateBossWarning proceed.
            HpTypeData data = args as HpTypeData;
            if (data.Type == ShowHpType.TOWER)
                TowerID = data.Id;
            if (data.Type == ShowHpType.BOSS)
                BossID = data.Id;
        }

        [GenEventable("AddExp")]
        public void AddExp(object args)
        {
        }

        [GenEventable("AddMoney")]
        public void AddMoney(object args)
        {
        }

        /// <summary>
        /// 处理PVE消息
        /// </summary>
        /// <param name="args"></param>
        [GenEventable("PveMessage")]
        public void PveMessage(object args)
        {
            //根据消息类型显示相应的信息及显示的持续时间
            PveMessageData data = args as PveMessageData;
            // Most cases queue their banner through AddDicUI for 3 seconds with no delay and
            // override on, so a repeated message restarts that banner's timer.
            switch (data.Type)
            {
                case TowerDefenseMessageType.ENEMYWAVE:
                    // The wave number is stored for the HEIGHTLEVELWARNING text, and the wave
                    // banner waits 1 second before it shows.
                    currentWave = data.Wave;
                    EnemyWave_Info.text = LanguageManager.GetString(1815) + " " + data.Wave;
                    AddDicUI(EnemyWave, 3f, 1f);
                    break;
                case TowerDefenseMessageType.MOREZOMBIE:
                    AddDicUI(MoreZombie, 3f);
                    break;
                case TowerDefenseMessageType.LIGHTNINGBOUND:
                    AddDicUI(LightningBound, 3f);
                    break;
                case TowerDefenseMessageType.UPGRADE:
                    // The text has two lines: string 1818, then string 1820 followed by the new
                    // level inside a coloured, size-32 rich-text tag.
                    string text = string.Format("{0}\n{1}{2}", LanguageManager.GetString(1818), LanguageManager.GetString(1820), "<color=#797FFFFF><size=32>" + data.Lv + "</size> </color>");
                    // This checks the cached lastLV, not data.Lv. At 5, string 1823 replaces the
                    // whole text.
                    if (lastLV == 5)
                        text = LanguageManager.GetString(1823);
                    Upgrade_Info.text = text;
                    AddDicUI(Upgrade, 3f);
                    break;
                case TowerDefenseMessageType.ENEMYRETREAT:
                    AddDicUI(EnemyRetreat, 3f);
                    break;
                case TowerDefenseMessageType.READY:
                    // Ready and ReadyTime both run for 10 seconds, and Ready's remaining time
                    // drives the countdown text through UpdateReadyTime.
                    AddDicUI(Ready, 10f);
                    AddDicUI(ReadyTime, 10f);
                    break;
                case TowerDefenseMessageType.LIGHTNINGBOUNDREADY:
                    AddDicUI(LightningBoundReady, 3f);
                    break;
                case TowerDefenseMessageType.AMMUNITIONSUPPLY:
                    AddDicUI(AmmunitionSupply, 3f);
                    break;
                case TowerDefenseMessageType.AMMUNITIONSUPPLYREADY:
                    AddDicUI(AmmunitionSupplyReady, 3f);
                    break;
                case TowerDefenseMessageType.BREASTWALL:
                    AddDicUI(BreastWall, 3f);
                    break;
                case TowerDefenseMessageType.BREASTWALLREADY:
                    AddDicUI(BreastWallReady, 3f);
                    break;
                case TowerDefenseMessageType.FIRSTAID:
                    AddDicUI(FirstAid, 3f);
                    break;
                case TowerDefenseMessageType.FIRSTAIDREADY:
                    AddDicUI(FirstAidReady, 3f);
                    break;
                case TowerDefenseMessageType.ATTACKGATE:
                    break;
                case TowerDefenseMessageType.RELOADAMMO:
                    AddDicUI(OutOfAmmo, 3f);
                    break;
                case TowerDefenseMessageType.NOTENOUGHGP:
                    // The notice matches the open relive panel: a GP shortfall when GpPanel is up,
                    // a gold shortfall otherwise.
                    if (GpPanel.activeSelf)
                    {
                        AddDicUI(NotEnoughGp, 3f);
                    }
                    else
                    {
                        AddDicUI(NotEnoughGold, 3f);
                    }
                    break;
                case TowerDefenseMessageType.NOTENOUGHMONEY:
                    AddDicUI(NotEnoughMoney, 3f);
                    break;
                case TowerDefenseMessageType.HEIGHTLEVELWARNING:
                    HightLevelThreat_Info.text = LanguageManager.GetString(1825) + " " + currentWave;
                    AddDicUI(HighLevelThreat, 3f);
                    break;
                case TowerDefenseMessageType.BIOBOMB:
                    AddDicUI(BioBomb, 3f);
                    break;
                case TowerDefenseMessageType.SWORDSEELVE:
                    AddDicUI(Sword, 3f);
                    break;
                case TowerDefenseMessageType.BIOTHUMB:
                    AddDicUI(BioThumb, 3f);
                    break;
                case TowerDefenseMessageType.DEATHGRASP:
                    AddDicUI(DeathGrasp, 3f);
                    break;
                case TowerDefenseMessageType.INDANGER:
                    AddDicUI(InDanger, 3f);
                    break;
                case TowerDefenseMessageType.YOUAREUNDERATTACK:
                    AddDicUI(YouAreUnderAttack, 3f);
                    break;
                case TowerDefenseMessageType.ENEMYELIMINATED:
                    int pveLevel = BattleGameManager.Instance.RoomData.PveLevel;
                    // PveLevel up to 1 picks normal, 2 picks difficult and 3 picks nightmare.
                    // Higher levels show no banner.
                    if (pveLevel <= 1)//普通难度
                        AddDicUI(EnemyEliminatedNormal, 3f);
                    else if (pveLevel <= 2)//困难难度
                        AddDicUI(EnemyEliminatedDifficult, 3f);
                    else if (pveLevel <= 3)//噩梦难度
                        AddDicUI(EnemyEliminatedNightmare, 3f);
                    break;
                case TowerDefenseMessageType.PARTICLE:
                    AddDicUI(ParticleTrace, 3f);
                    break;
                case TowerDefenseMessageType.RELIVEPLAYER:
                    PVE_ReliveFriend_Text.text = data.PlayerName;
                    AddDicUI(PVE_ReliveFriend, 3f);
                    break;
                case TowerDefenseMessageType.KILLBOSS:
                    PVE_BossKill_Text.text = data.PlayerName;
                    AddDicUI(PVE_BossKill, 3f);
                    break;
                case TowerDefenseMessageType.AIMATDEADTEAMMATE:
                    // These two messages only set state for the next BeKill: the id of the player
                    // chosen for relive, and whether a gold weapon pays for it.
                    aimAtLast = data.PlayerId;
                    goldWeaponRelive = false;
                    break;
                case TowerDefenseMessageType.GOLDWEAPONRELIVE:
                    aimAtLast = data.PlayerId;
                    goldWeaponRelive = true;
                    break;
                default:
                    break;
            }
        }

        private const int ReadyTimer = 10;
        /// <summary>
        /// Public and static, so they are shared across instances and readable from outside.
        /// OnShowHpType sets both, and UpdateAttackGate also refreshes TowerID.
        /// </summary>
        public static int TowerID;
        public static int BossID;
        /// <summary>
        /// Snapshot of UIDic's keys that AddDicUI rebuilds; null until the first banner is queued.
        /// </summary>
        private List<GameObject> UIKeys;
        private PlayerEntity myEntity;
        private GameObject buyWeaponClip;
        private GameObject buySkill;
        private GameObject myPlayer;
        private GameObject ReloadAmmo;
        private GameObject LearnSkill;
        private GameObject EnemyWave;
        private Text EnemyWave_Info;
        private GameObject MoreZombie;
        private GameObject LightningBound;
        private GameObject LightningBoundReady;
        private GameObject Upgrade;
        private Text Upgrade_Info;
        private GameObject EnemyRetreat;
        private GameObject ReadyTime;
        private GameObject Ready;
        private Text Ready_Info;
        private GameObject AmmunitionSupply;
        private GameObject AmmunitionSupplyReady;
        private GameObject BreastWall;
        private GameObject BreastWallReady;
        private GameObject FirstAid;
        private GameObject FirstAidReady;
        private GameObject AttackGate;
        private GameObject OutOfAmmo;
        private GameObject NotEnoughGp;
        private GameObject NotEnoughMoney;
        private GameObject NotEnoughGold;
        private GameObject NotEnoughReliveNum;
        private GameObject GoldWeaponReliveTips;
        private GameObject GateUnderAttack;
        private GameObject HighLevelThreat;
        private Text HightLevelThreat_Info;
        private GameObject BioBomb;
        private GameObject Sword;
        private GameObject BioThumb;
        private GameObject DeathGrasp;
        private GameObject InDanger;
        private GameObject YouAreUnderAttack;
        private GameObject EnemyEliminatedDifficult;
        private GameObject EnemyEliminatedNightmare;
        private GameObject EnemyEliminatedNormal;
        private GameObject ParticleTrace;
        private Text LV_Info;
        private Text Money_Info;
        private Button SkillTreeButton;
        private GameObject SkillButton;
        private Image SkillPercentImage;
        private Text SkillPercentText;
        private GameObject SkillAddBlood;
        private GameObject SkillLightning;
        private GameObject SkillBreastWall;
        private GameObject SkillAddClip;
        private Image SkillAddClipImage;
        private GameObject GoldSkillRifle;
        private GameObject GoldSkillMachine;
        private GameObject GoldSkillSniper;
        private GameObject GoldSkillShotGun;
        private Text GoldSkillLv;
        private GameObject SkillPanel;
        private Button SkillTreeExitButton;
        private GameObject LevelLessThan1;
        private GameObject CannotRelive;
        private Material blackMaterial;
        private Image SkillImage;
        private Text SkillLevel;
        private Text SkillNextLevel;
        private GameObject SkillEffect;
        private Text SkillEffectText;
        private GameObject SkillNeedLevel;
        private Text SkillNeedLevelText;
        private GameObject SkillLevelNotEnough;
        private GameObject SkillNeedMoney;
        private Text SkillNeedMoneyText;
        private GameObject SkillMoneyNotEnough;
        private GameObject SkillNeedBeforeSkill;
        private Text SkillNeedBeforeSkillText;
        private GameObject SkillNeedBeforeNotEnough;
        private Button SkillLearnButton;
        private GameObject SkillMaxLevel;
        private Image SkillActiveSkillImage;
        private Text SkillActiveSkillTitle;
        private Text SkillActiveSkillText;
        private GameObject SkillTreeType_Machine;
        private GameObject SkillTreeType_Rifle;
        private GameObject SkillTreeType_ShotGun;
        private GameObject SkillTreeType_Sniper;
        private GameObject RelivePanel;
        private Text ReliveText;
        private Button ReliveButton;
        private GameObject GpPanel;
        private Text GpText;
        private GameObject GoldPanel;
        private Text GoldText;
        private GameObject BossWarning;
        private Camera UICamera;
        private GameObject PveAddClip;
        private GameObject PveAddSkill;
        private GameObject PveAddClipButton;
        private GameObject PveTowerGameObject;
        private GameObject PveSkillLock;
        private GameObject PVE_ReliveFriend;
        private Text PVE_ReliveFriend_Text;
        private GameObject PVE_BossKill;
        private Text PVE_BossKill_Text;
        private Text Add_Money_Info;
        private Text Add_Exp_Info;
        private Animator Add_Money_Animator;
        private Animator Add_Exp_Animator;
        private GameObject ChangeBagConfirmPanel;
        private Button ButtonBagCancel;
        private Button ButtonBagConfirm;
        private GameObject PveSkillMask;
        private GameObject GoldSkillMask;
        private Text PveSkillCdTime;
        private Text GoldSkillCdTime;
        /// <summary>
        /// Key of the selected skill slot, a numeric string equal to the slot index.
        /// </summary>
        private string TouchSkillName;
        /// <summary>
        /// 0 machine gun, 1 rifle, 2 sniper, 3 shotgun, matching the switch in UpdateSkillTreeState
        /// and the button toggles in UpdateMp.
        /// </summary>
        private int SpecializationType;
        /// <summary>
        /// Energy drawn on the last redraw. It starts at 0, so an energy of 0 causes no first
        /// redraw.
        /// </summary>
        private int lastMp;
        /// <summary>
        /// Written only by the UpdateMp event handler.
        /// </summary>
        private int currentMp;
        private int maxMp;
        private float distanceBuyWeaponClip;
        private float distanceBuySkill;
        private int Hp_FromValue;
        private int Hp_ToValue;
        private GameObject bossLeftHandEffect;
        private GameObject bossRightHandEffect;
        /// <summary>
        /// Seconds left on the relive countdown, decremented by UpdateReliveTime.
        /// </summary>
        private int reliveTime;
        /// <summary>
        /// Relive cost chosen in BeKill: a positive price or the codes -2 and -3.
        /// </summary>
        private int reliveGp;

        /// <summary>
        /// True while the cached level is above 0; UpdateMp sets it every frame.
        /// </summary>
        public static bool shouldConfirmChangeBag = false;
        //PVE技能锁定的玩家ID
        private int lastSkillLockId = -1;
        private bool skillTreeOpen = false;
        //记录目前选中的技能
        private string currentSelectedSkillName = string.Empty;
        //PVE主角技能需要触发所需的时间
        private int skillCdTime = 0;
        //PVE记录上次的等级
        private int lastLV = 0;
        //PVE记录上次的金钱
        private int lastMoney = 0;
        /// <summary>
        /// Compared against squared distance, so the effective range is 400 units.
        /// </summary>
        private float radius = 160000f;
        //PVE目标UI显示器.只有有效时间内的KEY才可以显示
        public Dictionary<GameObject, float> UIDic = new Dictionary<GameObject, float>();
        //PVE显示UI的延时触发时间
        public Dictionary<GameObject, float> UIDelay = new Dictionary<GameObject, float>();
        //主城的上次血量记录
        private int lastHomeHp = -1;
        //是否已经显示过BossWarning特效
        private bool bossWarningHasShow = false;
        //临时处理变量
        private float currentShowTime = 0f;
        private float currentDelayTime = 0f;
        private GameObject currentShowObject = null;
        private UnityEngine.Events.UnityEvent MyEvent = new UnityEngine.Events.UnityEvent();
        /// <summary>
        /// Public results of UpdateBuyState's range checks for the current frame.
        /// </summary>
        public bool canBuyWeaponClip = false;
        public bool canBuySkill = false;

        //通用图片
        private Sprite[] CommonSprites = new Sprite[7];
        //机枪专属图片
        private Sprite[] MachineSprites = new Sprite[8];
        //霰弹枪专属图片
        private Sprite[] ShotGunSprites = new Sprite[8];
        //步枪专属图片
        private Sprite[] RifleSprites = new Sprite[8];
        //狙击枪专属图片
        private Sprite[] SniperSprites = new Sprite[8];
        //保存技能Image的引用
        private Image[] SkillImages = new Image[13];
        //波数计数
        private int currentWave = 0;
        //广播的复活目标PlayerID
        private int aimAtLast = 0;
        /// <summary>
        /// Set by GOLDWEAPONRELIVE, cleared by AIMATDEADTEAMMATE, and cleared by BeKill once used.
        /// </summary>
        private bool goldWeaponRelive = false;
    }
}
