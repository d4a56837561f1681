/*
 * Runs a lobby shop screen built from three levels of tabs and one content panel at a time. Awake
 * finds the first- and second-level buttons in the scene hierarchy, prepares a sliding third-level
 * snap-scroll list, starts the glow effect and opens a starting tab. Each click flows
 * FirstButtonClick → SecondButtonClick → ThirdButtonClick, and each level stores its selection on
 * the shared shop proxy through the currentXClickButton properties. The last step loads a panel
 * from the asset bundle in a coroutine on first use, attaches its controller by type lookup and
 * raises a named event with the click arguments; currentUIGameObject tracks the one visible panel.
 * On exit, the proxy's record stack and the scene's state stack decide whether to return to a tab
 * or leave for the idle lobby.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;
using SSJJ.Manager;
using SSJJ.Model;
using SSJJ;
using Loader;
using SSJJ.Utility;

using DG;
using DG.Tweening;
using SSJJ.UI;
using SSJJ.Sound;

namespace SSJJ.Lobby
{
    public class WeaponShop2UI : MonoBehaviour
    {
        /// <summary>
        /// Must be assigned from outside before exit clicks or avatar drags arrive, because
        /// onExitButtonClick and spinfree go through this field; Awake reaches the scene through
        /// LobbyManager instead.
        /// </summary>
        public LobbyScene Scene;
        // Bundle名字
        private string bundleName = "Scenes/scene_lobby_weaponshop2";
        //上Title返回按钮
        private Button exitButton;

        /// <summary>
        /// First child of this object. Every FindChild path in Awake is relative to it, and LoadUI
        /// and the panel coroutines parent their panels under it.
        /// </summary>
        private Transform maintTransform;

        //一级按钮列表
        private Dictionary<FirstButton, GameObject> firstButtonDic = new Dictionary<FirstButton, GameObject>();

        //二级按钮列表
        private Dictionary<SecondButton, GameObject> secondButtonDic = new Dictionary<SecondButton, GameObject>();
        /// <summary>
        /// Container of the second-level buttons. IsShowSecondButtonListBg toggles only this
        /// container, so the welfare tab can show the background without any buttons.
        /// </summary>
        private GameObject secondButtonListGo;
        /// <summary>
        /// Third-level panel that slides horizontally between x 703.4 (retracted) and x 589 (out).
        /// It also holds the arrow, the SelectedButton toggle and the snap-scroll list.
        /// </summary>
        private GameObject thirdButtonListGo;
        /// <summary>
        /// True while the third-level panel is retracted, so the next toggle slides it out;
        /// ShowThirdButtonList flips it after each move.
        /// </summary>
        private bool isOpen = true;
        /// <summary>
        /// Scrolling list of third-level labels. Its selected index is mapped back to a ThirdButton
        /// through thirdButtonDic.
        /// </summary>
        private SnapScrollText snapScroll;
        //右侧栏位容器
        private Dictionary<ThirdButton, int> thirdButtonDic = new Dictionary<ThirdButton, int>();

        /// <summary>
        /// Third-level entries for the recommend tab: the key is a ThirdButton name and the value a
        /// language string id. Keys must match ThirdButton names exactly, since DrawThirdButtonList
        /// passes them to Enum.Parse. Enumeration order sets the scroll index of each entry.
        /// </summary>
        private Dictionary<string, int> thirdButtonRecommendTextDic = new Dictionary<string, int>()
        {
            {"home", 2689},
            {"sale", 2884},
            {"pack", 323},
            {"pvp", 2690},
            {"pve", 2691},
            {"novice", 722}
        };

        /// <summary>
        /// Third-level entries for the weapon tab. Here "all" is index 0 and the list runs to
        /// "shotgun" at index 8 in enumeration order.
        /// </summary>
        private Dictionary<string, int> thirdButtonWeaponTextDic = new Dictionary<string, int>()
        {
            {"all", 703},
            {"rifle", 98},
            {"sniper", 34},
            {"machine_gun", 102},
            {"secondary_weapon", 1543},
            {"melee", 106},
            {"threw", 107},
            {"submachine_gun", 101},
            {"shotgun", 103},
        };

        /// <summary>
        /// Third-level entries for the role tab. "all" shares its key and string id with the weapon
        /// list, so both lists map index 0 to the same ThirdButton.
        /// </summary>
        private Dictionary<string, int> thirdButtonRoleTextDic = new Dictionary<string, int>()
        {
            {"all", 703},
            {"lt", 43},
            {"fb", 42},
            {"zombie", 88},
            {"ornament", 351},
        };

        /// <summary>
        /// Fetched once in Awake and used by LoadUI. The same bundle name is unloaded with its
        /// loaded objects in OnDestroy.
        /// </summary>
        private AssetBundle assetBundle;

        // 当前正在展示的界面
        private GameObject currentUIGameObject;
        // 前一个界面
        private GameObject lastUIGameObject;

        // 商店数据代理类
        private ShopProxy shopProxy;

        /// <summary>
        /// Glow effect that DrawSelectedFirstButton reparents under whichever first-level button is
        /// selected. It is shown and hidden together with the first-level list.
        /// </summary>
        private GameObject button_fx;
        /// <summary>
        /// Arrow on the third-level toggle; ShowThirdButtonList rotates it to show which way the
        /// panel will move next.
        /// </summary>
        private Transform arrow;
        public float speed = 300f;

        /// <summary>
        /// Each panel below has a GameObject field and a controller field. The GameObject stays
        /// null until its coroutine instantiates it, and that null check is what separates the
        /// first load from reuse.
        /// </summary>
        private GameObject RecommendUIGameObject = null;
        ShopRecommendUI RecommendUI;

        private GameObject goodsTableUIGameObject = null;
        ShopGoodsTableUI shopGoodsTableUI;

        private GameObject goldWeaponUIGameObject;
        ShopGoldWeaponUI ShopGoldWeaponUI;
        /// <summary>
        /// Background instantiated once from the lobby asset bundle when the gold weapon panel
        /// first loads. It is created without a parent, so OnDestroy destroys it explicitly.
        /// </summary>
        GameObject UIObject2;

        private GameObject heroWeaponUIGameObject;
        ShopHeroWeaponUI ShopHeroWeaponUI;

        private GameObject ShowWeaponDetailUIGameObject = null;
        ShopWeaponDetailUI WeaponDetailUI;

        private GameObject ShowPackDetailUIGameObject = null;
        ShopPackDetialUI packDetailUI;

        private string getString(int id)
        {
            return LanguageManager.GetString(id);
        }

        /// <summary>
        /// Wraps text in a rich-text colour tag; color is a hex string without '#', for example
        /// ("Buy","FF0000") gives "&lt;color=#FF0000&gt;Buy&lt;/color&gt;".
        /// </summary>
        private string richText_color(string text, string color)
        {
            text = "<color=#" + color + ">" + text + "</color>";
            return text;
        }

        /// <summary>
        /// Parses "#RRGGBB" or "#RRGGBBAA" strings such as those passed by the Draw methods. The
        /// success flag from TryParseHtmlString is not checked.
        /// </summary>
        private Color html2Color(string html)
        {
            Color color;
            ColorUtility.TryParseHtmlString(html, out color);
            return color;
        }

        /// <summary>
        /// The three selection properties store their values on the shop proxy rather than in this
        /// component. Whatever the proxy holds when Awake runs therefore decides which tabs are
        /// restored.
        /// </summary>
        private FirstButton currentFirstClickButton
        {
            get { return LobbyManager.Instance.shopProxy.currentFirstClickButton; }
            set { LobbyManager.Instance.shopProxy.currentFirstClickButton = value; }
        }

        private SecondButton currentSecondClickButton
        {
            get { return LobbyManager.Instance.shopProxy.currentSecondClickButton; }
            set { LobbyManager.Instance.shopProxy.currentSecondClickButton = value; }
        }

        private ThirdButton currentThirdClickButton
        {
            get { return LobbyManager.Instance.shopProxy.currentThirdClickButton; }
            set { LobbyManager.Instance.shopProxy.currentThirdClickButton = value; }
        }

        void Awake()
        {
            // Cached for the record, type and data calls below. Selection state still goes through
            // the properties, which read LobbyManager each time.
            shopProxy = LobbyManager.Instance.shopProxy;

            exitButton = ObjectUtility.FindComponent<Button>("exitBtn");
            // Clearing first leaves the exit button with exactly one handler, whatever listeners
            // the loaded hierarchy already had.
            exitButton.onClick.RemoveAllListeners();
            exitButton.onClick.AddListener(onExitButtonClick);
            // Must be loaded before any LoadUI call, because LoadUI instantiates from this field.
            assetBundle = AssetManager.GetBundle(bundleName);

            // Taken by index, so the main container must stay the first child of this object.
            maintTransform = this.transform.GetChild(0);
            //一级按钮列表初始化
            for (int i = 0; i < (int)FirstButton.end; i++)
            {
                // Maps each enum index to a child path and a language string id. The path must
                // exist, or the .gameObject access below throws and Awake stops partway.
                string path = "";
                int mark = 0;
                switch (i)
                {
                    case (int)FirstButton.common:
                        path = "FirstButtonList/CommonShopButton";
                        mark = 2942;
                        break;
                    case (int)FirstButton.welfare:
                        path = "FirstButtonList/WelfareShopButton";
                        mark = 2625;
                        break;
                    case (int)FirstButton.newweapon:
                        path = "FirstButtonList/NewWeaponShopButton";
                        mark = 2943;
                        break;
                    case (int)FirstButton.goldweapon:
                        path = "FirstButtonList/GoldWeaponShopButton";
                        mark = 2944;
                        break;
                    case (int)FirstButton.heroweapon:
                        path = "FirstButtonList/HeroWeaponShopButton";
                        mark = 2945;
                        break;
                    default:
                        break;
                }
                GameObject firstButton = maintTransform.FindChild(path).gameObject;
                firstButton.GetComponentInChildren<Text>().text = getString(mark);
                firstButtonDic.Add((FirstButton)i, firstButton);
                // Indexes 3 and 4 go through GoldNHeroClick, which pushes records and asks the
                // proxy to switch. Indexes 1 and 2 are hidden and get no handler. The remaining
                // indexes select in place through FirstButtonClick. DrawFirstButton uses the same
                // "3 and above" split to pick the gold style.
                if (i == 3 || i == 4)
                {
                    UGUIEventListener.Get(firstButtonDic[(FirstButton)i]).onClick = GoldNHeroClick;
                }
                else if (i == 1 || i == 2)
                {
                    firstButtonDic[(FirstButton)i].gameObject.SetActive(false);
                }
                else
                    UGUIEventListener.Get(firstButtonDic[(FirstButton)i]).onClick = FirstButtonClick;
            }

            //二级按钮列表初始化
            for (int i = 0; i < (int)SecondButton.end; i++)
            {
                string path = "";
                int mark = 0;
                switch (i)
                {
                    case (int)SecondButton.recommend:
                        path = "SecondButtonList/SecondButtons/RecommendButton";
                        mark = 2883;
                        break;
                    case (int)SecondButton.weapon:
                        path = "SecondButtonList/SecondButtons/WeaponButton";
                        mark = 208;
                        break;
                    case (int)SecondButton.role:
                        path = "SecondButtonList/SecondButtons/RoleButton";
                        mark = 335;
                        break;
                    case (int)SecondButton.tool:
                        path = "SecondButtonList/SecondButtons/ToolButton";
                        mark = 336;
                        break;
                    default:
                        break;
                }
                GameObject secondButton = maintTransform.FindChild(path).gameObject;
                secondButton.GetComponentInChildren<Text>().text = getString(mark);
                // Every second-level button shares one handler, which tells the buttons apart by
                // GameObject name in SecondButtonClick.
                secondButtonDic[(SecondButton)i] = secondButton;
                UGUIEventListener.Get(secondButtonDic[(SecondButton)i]).onClick = SecondButtonClick;
            }

            secondButtonListGo = maintTransform.FindChild("SecondButtonList").gameObject;

            //三级按钮列表初始化
            thirdButtonListGo = maintTransform.FindChild("ThirdButtonList").gameObject;
            arrow = thirdButtonListGo.transform.FindChild("SelectedButton/Arrow");
            // Keeps an existing raycaster or adds one, so clicks on the third-level panel are
            // raycast.
            GraphicRaycaster grp = thirdButtonListGo.GetComponent<GraphicRaycaster>() ?? thirdButtonListGo.AddComponent<GraphicRaycaster>();
            Vector3 v3 = thirdButtonListGo.transform.localPosition;
            // Starts retracted at the same x that ShowThirdButtonList uses for its closed
            // position, which keeps isOpen = true consistent with the layout.
            v3.x = 703.4f;
            thirdButtonListGo.transform.localPosition = v3;
            // Stays hidden until a second-level click builds a list through DrawThirdButtonList.
            thirdButtonListGo.SetActive(false);
            snapScroll = thirdButtonListGo.transform.FindChild("SnapScrollText").GetComponent<SnapScrollText>();

            // Passes the field value, so each press alternates: out to 589 and then back to 703.4.
            thirdButtonListGo.transform.FindChild("SelectedButton").GetComponent<Button>().onClick.AddListener(() =>
                {
                    ShowThirdButtonList(isOpen);
                });

            // Must run before the first FirstButtonClick, because DrawSelectedFirstButton and
            // IsShowFirstButtonList use button_fx, which fx() assigns.
            fx();

            // When PopRecord returns null the common tab opens. Otherwise the first button stored
            // on the proxy is restored, and the lower levels follow from the proxy's saved second
            // and third selections.
            if (shopProxy.PopRecord() == null)
                FirstButtonClick(FirstButton.common);
            else
                FirstButtonClick(currentFirstClickButton);

            // Lets the proxy-driven "switch_shop_ui" event re-run tab selection; OnDestroy removes
            // the handler.
            EventManager.Instance.Event += eventHandler;
            LobbyManager.Instance.Scene.setTopTitle(getString(345), "");

            // The drag handler is added to the AvatarSpin child by type lookup, and its drag
            // deltas feed spinfree.
            var ObjectSpin = this.transform.GetChild(0).Find("AvatarSpin").gameObject;
            var type = AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.UI.DragEventHandler");
            var sa = ObjectSpin.AddComponent(type) as DragEventHandler;
            sa.OnDragEvent.AddListener(spinfree);
        }

        /// <summary>
        /// Saves the current shop state on the proxy and pushes WeaponShop2 onto the scene state
        /// stack before switching. onExitButtonClick later checks for that pushed state to return
        /// to a tab instead of leaving the shop.
        /// </summary>
        void GoldNHeroClick(GameObject go)
        {
            shopProxy.PushRecord();
            LobbyManager.Instance.Scene.pushState(LobbyState.WeaponShop2);
            if (go.name == "GoldWeaponShopButton")
            {
                shopProxy.SwitchShopUI(FirstButton.goldweapon, SecondButton.none, ThirdButton.none, null);
            }
            else if (go.name == "HeroWeaponShopButton")
            {
                shopProxy.SwitchShopUI(FirstButton.heroweapon, SecondButton.none, ThirdButton.none, null);
            }
        }

        void spinfree(Vector2 vc2)
        {
            var paramter = Time.deltaTime * speed;
            // Rotates the avatar about Y by the negative horizontal drag in degrees; for example,
            // eulerY 90 and a drag x of 10 give 80. The same delta is then passed to the scene's
            // weapon spin.
            var eulerY = Scene.AvatarDjd.transform.rotation.eulerAngles.y;
            var quad = Quaternion.Euler(0f, eulerY - vc2.x, 0);
            Scene.AvatarDjd.transform.rotation = quad;
            Scene.spinShowWeapon(vc2);
        }

        /// <summary>
        /// The parameter hides the field. Passing true slides the panel out to 589 over 0.3 s and
        /// sets the field to false, and passing false slides it back to 703.4 and sets the field to
        /// true.
        /// </summary>
        void ShowThirdButtonList(bool isOpen)
        {
            if (isOpen)
            {
                arrow.localRotation = new Quaternion(0, 180, 0, 0);
                thirdButtonListGo.transform.DOLocalMoveX(589f, 0.3f);
                this.isOpen = false;
            }
            else
            {
                arrow.localRotation = new Quaternion(0, 0, 0, 0);
                thirdButtonListGo.transform.DOLocalMoveX(703.4f, 0.3f);
                this.isOpen = true;
            }
        }

        /// <summary>
        /// Both glow halves start fully transparent. Each then fades to opaque and back in endless
        /// 0.6 s yoyo loops while sliding to x ±70 in endless 1.2 s restart loops; the tween
        /// handles are not stored.
        /// </summary>
        void fx()
        {
            //UI 流光
            button_fx = maintTransform.FindChild("button_fx").gameObject;
            Image left = button_fx.transform.FindChild("left").GetComponent<Image>();
            Image right = button_fx.transform.FindChild("right").GetComponent<Image>();

            Color leftColor = left.color;
            leftColor.a = 0;
            left.color = leftColor;

            Color rightColor = right.color;
            rightColor.a = 0;
            right.color = rightColor;

            //滤镜
            var l = left.DOFade(1, 0.6f).SetLoops(-1, LoopType.Yoyo);
            var r = right.DOFade(1, 0.6f).SetLoops(-1, LoopType.Yoyo);

            //流光移动
            var lo = button_fx.transform.FindChild("left").DOLocalMoveX(-70f, 1.2f).SetLoops(-1);
            var lr = button_fx.transform.FindChild("right").DOLocalMoveX(70f, 1.2f).SetLoops(-1);
        }

        private void Start()
        {
            // Runs after Awake has built the screen, asking the server through the named remote
            // call for the welfare goods record.
            LobbyManager.Instance.callRemote("getWelfareShopGoodsRecordInfo", null);
        }

        /// <summary>
        /// Restores level-up popups, unsubscribes so EventManager no longer calls this destroyed
        /// component, and closes a loading overlay that a coroutine may have left open. It destroys
        /// the unparented background and unloads the bundle together with objects loaded from it.
        /// </summary>
        public void OnDestroy()
        {
            LobbyManager.Instance.Scene.AutoPopLvUp = true;
            EventManager.Instance.Event -= eventHandler;
            CommonManager.Instance.closeLoading();
            if (UIObject2 != null)
                Destroy(UIObject2);
            AssetManager.UnloadBundle(bundleName, true);
        }

        private void onExitButtonClick()
        {
            // From a detail panel: with no saved record, it returns to the previous lobby state.
            // Otherwise it rebuilds the stored first-level tab and shows the first-level buttons
            // again.
            if (isDetialPanel())
            {
                if (shopProxy.PopRecord() == null)
                    Scene.GotoUISync(Scene.popState(), 0);
                else
                {
                    FirstButtonClick(currentFirstClickButton);
                    IsShowFirstButtonList(true);
                }
            }
            else
            {
                // Pops one lobby state up front. For gold or hero with no record, a second pop
                // picks the target state. If the popped state is WeaponShop2, which GoldNHeroClick
                // pushed, the stored tab is restored. Otherwise a Compare state costs one more
                // pop, the proxy is cleared and the screen goes to Idle.
                LobbyState lastState = Scene.popState();
                if (isGoldPanel() || isHeroPanel())
                {
                    if (shopProxy.PopRecord() == null)
                    {
                        Scene.GotoUISync(Scene.popState(), 0);
                        return;
                    }
                    if (lastState == LobbyState.WeaponShop2)
                    {
                        FirstButtonClick(currentFirstClickButton);
                        IsShowFirstButtonList(true);
                        return;
                    }
                }
                if (lastState == LobbyState.Compare)
                {
                    Scene.popState();
                }
                shopProxy.clearRecord();
                shopProxy.clearData();
                Scene.playBtnSound(BtnSounds.Back);
                Scene.AutoPopLvUp = true;
                Scene.GotoUISync(LobbyState.Idle, 0);
            }
        }

        private bool isDetialPanel()
        {
            // A detail panel is recognised only by the combination of no first level, no second
            // level and third level detial.
            if (currentFirstClickButton == FirstButton.none && currentSecondClickButton == SecondButton.none && currentThirdClickButton == ThirdButton.detial)
                return true;
            return false;
        }

        private bool isGoldPanel()
        {
            if (currentFirstClickButton == FirstButton.goldweapon)
                return true;
            return false;
        }

        private bool isHeroPanel()
        {
            if (currentFirstClickButton == FirstButton.heroweapon)
                return true;
            return false;
        }

        /// <summary>
        /// With none, the first-level row is drawn unselected and selection resumes from the
        /// proxy's second level. An unknown key does nothing.
        /// </summary>
        private void FirstButtonClick(FirstButton firstButton)
        {
            if (firstButton == FirstButton.none)
            {
                DrawFirstButton(FirstButton.none);
                SecondButtonClick(currentSecondClickButton);
            }
            else if (firstButtonDic.ContainsKey(firstButton))
                FirstButtonClick(firstButtonDic[firstButton]);
        }

        private void FirstButtonClick(GameObject go)
        {

            ClientSignInBean signinInfo = LobbyManager.Instance.signInProxy.signinInfo;

            if (go == null)
                return;

            //一级按钮被点击后，二级按钮开启
            IsShowSecondButtonList(true);

            //记录一级被点击按钮的类型
            FirstButton firstClickButtonType = FirstButton.none;
            SecondButton lastSecondClickButtonType = SecondButton.none;

            // Dispatches on GameObject names, so renaming a button in the prefab breaks its tab.
            // The new-weapon branch hides all second-level buttons except weapon after the call
            // above has shown them.
            switch (go.name)
            {
                case "CommonShopButton":
                    firstClickButtonType = FirstButton.common;
                    lastSecondClickButtonType = SecondButton.recommend;
                    break;
                case "WelfareShopButton":
                    firstClickButtonType = FirstButton.welfare;
                    lastSecondClickButtonType = SecondButton.none;
                    break;
                case "NewWeaponShopButton":
                    secondButtonDic[SecondButton.recommend].SetActive(false);
                    secondButtonDic[SecondButton.role].SetActive(false);
                    secondButtonDic[SecondButton.tool].SetActive(false);
                    secondButtonDic[SecondButton.weapon].SetActive(true);
                    firstClickButtonType = FirstButton.newweapon;
                    lastSecondClickButtonType = SecondButton.weapon;
                    break;
                case "GoldWeaponShopButton":
                    IsShowFirstButtonList(false);
                    IsShowSecondButtonList(false);
                    firstClickButtonType = FirstButton.goldweapon;
                    break;
                case "HeroWeaponShopButton":
                    IsShowFirstButtonList(false);
                    IsShowSecondButtonList(false);
                    firstClickButtonType = FirstButton.heroweapon;
                    break;
                default:
                    break;
            }


            shopProxy.shopType = firstClickButtonType;
            //点击其他一级按钮则恢复默认选中按钮类型
            if (currentFirstClickButton != firstClickButtonType)
            {
                currentFirstClickButton = firstClickButtonType;
                currentSecondClickButton = SecondButton.none;
                currentThirdClickButton = ThirdButton.none;
            }

            // Gold and hero open their panel directly with item 0 and tab 1, and welfare opens the
            // goods table with its stored click arguments.
            if (currentFirstClickButton == FirstButton.goldweapon)
            {
                OpenGoldWeaponUI(0, 1);
            }
            else if (currentFirstClickButton == FirstButton.heroweapon)
            {
                OpenHeroWeaponUI(0, 1);
            }
            else if (currentFirstClickButton == FirstButton.welfare)
            {
                ArrayList clickargs = ClickArgs(currentFirstClickButton, currentSecondClickButton, currentThirdClickButton);
                OpenGoodsTableUI(clickargs);
            }
            // lastSecondClickButtonType holds the tab's default second level: recommend for common
            // and weapon for newweapon. The remaining tabs leave it none, so their second and
            // third lists are hidden, and welfare keeps only the list background.
            if (lastSecondClickButtonType != SecondButton.none)
            {
                //第一次进入商城默认选中的二级按钮
                //当现时没有选过二级按钮时
                if (currentSecondClickButton == SecondButton.none)
                {
                    SecondButtonClick(lastSecondClickButtonType);
                }
                else //当之前选过二级按钮时，继续打开之前点击的二级按钮
                {
                    SecondButtonClick(currentSecondClickButton);
                }
            }
            else
            {
                IsShowSecondButtonList(false);
                if (currentFirstClickButton == FirstButton.welfare)
                    IsShowSecondButtonListBg(true);
                IsShowThirdButtonList(false);
            }
            // Drawn last, so the highlight matches the final selection stored on the proxy.
            DrawFirstButton(currentFirstClickButton);
        }


        private void SecondButtonClick(SecondButton secondButton)
        {
            // With none, selection continues at the third level from the proxy's stored value.
            if (secondButton == SecondButton.none)
            {
                ThirdButtonClick(currentThirdClickButton);
            }
            else
            if (secondButtonDic.ContainsKey(secondButton))
                SecondButtonClick(secondButtonDic[secondButton]);
        }

        private void SecondButtonClick(GameObject go)
        {

            if (go == null)
                return;

            // Hidden first; DrawThirdButtonList shows the panel again for tabs that have a third
            // level.
            IsShowThirdButtonList(false);

            //记录当前被选择的二级按钮
            SecondButton lastThirdClickButtonType = SecondButton.none;
            // lastThirdClickButtonType receives the second-level value of the clicked button, and
            // secondClickButtonType receives the default third-level tab: home for recommend and
            // all for weapon and role.
            ThirdButton secondClickButtonType = ThirdButton.none;
            switch (go.name)
            {
                case "RecommendButton":
                    DrawThirdButtonList("RecommendButton");
                    lastThirdClickButtonType = SecondButton.recommend;
                    secondClickButtonType = ThirdButton.home;
                    break;
                case "WeaponButton":
                    DrawThirdButtonList("WeaponButton");
                    lastThirdClickButtonType = SecondButton.weapon;
                    secondClickButtonType = ThirdButton.all;
                    break;
                case "RoleButton":
                    DrawThirdButtonList("RoleButton");
                    lastThirdClickButtonType = SecondButton.role;
                    secondClickButtonType = ThirdButton.all;
                    break;
                case "ToolButton":
                    lastThirdClickButtonType = SecondButton.tool;
                    break;
                default:
                    break;
            }

            // Changing the second level clears the third, so the default third tab is chosen
            // below.
            if (currentSecondClickButton != lastThirdClickButtonType)
            {
                currentSecondClickButton = lastThirdClickButtonType;
                currentThirdClickButton = ThirdButton.none;
            }

            // The tool tab has no third-level list and opens the goods table directly with a third
            // level of none.
            if (currentSecondClickButton == SecondButton.tool)
            {
                ArrayList clickargs = ClickArgs(currentFirstClickButton, currentSecondClickButton, ThirdButton.none);
                OpenGoodsTableUI(clickargs);
            }

            // Resumes the stored third-level tab if there is one, otherwise the default.
            // ThirdButtonClick ignores a stored value missing from the list just built.
            if (secondClickButtonType != ThirdButton.none)
            {
                //第一次进入商城默认选中的三级按钮
                //当现时没有选过三级按钮时
                if (currentThirdClickButton == ThirdButton.none)
                {
                    ThirdButtonClick(secondClickButtonType);
                }
                else//当之前选过三级按钮时，继续打开之前点击的三级按钮
                {
                    ThirdButtonClick(currentThirdClickButton);
                }
            }
            else
            {
                IsShowThirdButtonList(false);
            }

            // The recommend button always produces home here, so its third-level list is built and
            // then hidden. New-weapon with all is hidden in the same way below.
            if (secondClickButtonType == ThirdButton.home)
            {
                IsShowThirdButtonList(false);
            }

            if (currentFirstClickButton == FirstButton.newweapon && secondClickButtonType == ThirdButton.all)
            {
                IsShowThirdButtonList(false);
            }
            DrawSecondButton(currentSecondClickButton);
        }

        private void ThirdButtonClick(ThirdButton thirdButton)
        {
            // The detail path opens the detail panel, then highlights the proxy's LastFirstButton
            // and clears it so later redraws do not reuse it.
            if (thirdButton == ThirdButton.detial)
            {
                openDetailUI();
                DrawFirstButton(shopProxy.LastFirstButton);
                shopProxy.LastFirstButton = FirstButton.none;
            }
            else if (thirdButtonDic.ContainsKey(thirdButton))
                ThirdButtonClick(thirdButton.ToString());
        }

        private void ThirdButtonClick(string name)
        {
            if (string.IsNullOrEmpty(name))
                return;

            // Enum.Parse throws on a name that is not a ThirdButton; the callers pass enum
            // ToString values or dictionary keys that match the enum.
            currentThirdClickButton = (ThirdButton)(Enum.Parse(typeof(ThirdButton), name));
            DrawThirdButton(currentThirdClickButton);

            // The current panel is hidden before the switch. A name that matches no case is still
            // recorded as the current tab, but leaves the content area empty.
            if (currentUIGameObject != null)
            {
                currentUIGameObject.SetActive(false);
            }
            ArrayList clickargs = ClickArgs(currentFirstClickButton, currentSecondClickButton, currentThirdClickButton);
            // Every list tab opens the same goods table and passes the click arguments; the
            // receiver of "shop_goodstable" tells the tabs apart.
            switch (name)
            {
                case "home":
                    OpenGoodsTableUI(clickargs);
                    break;
                case "sale":
                    OpenGoodsTableUI(clickargs);
                    break;
                case "pack":
                case "pvp":
                case "pve":
                case "novice":
                    OpenGoodsTableUI(clickargs);
                    break;
                case "all":
                case "rifle":
                case "sniper":
                case "machine_gun":
                case "secondary_weapon":
                case "melee":
                case "threw":
                case "submachine_gun":
                case "shotgun":
                case "lt":
                case "fb":
                case "zombie":
                case "ornament":
                    OpenGoodsTableUI(clickargs);
                    break;
                case "detial":
                    openDetailUI();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Boxes the three levels as ints in the order first, second, third; receivers of the shop
        /// events read them by position.
        /// </summary>
        private ArrayList ClickArgs(FirstButton first, SecondButton second, ThirdButton third)
        {
            ArrayList clickargs = new ArrayList();
            clickargs.Add((int)first);
            clickargs.Add((int)second);
            clickargs.Add((int)third);
            return clickargs;
        }
        //设置一级按钮样式
        private void DrawFirstButton(FirstButton currentButton)
        {
            //为了防止非选中的颜色被重置，遍历所有的按钮并修改按钮颜色
            int tab = 0;
            // Every button is reset to its unselected style first, so only the current one ends up
            // highlighted. Keys 3 and above use the gold sprite set.
            foreach (KeyValuePair<FirstButton, GameObject> keyValue in firstButtonDic)
            {
                tab = 0;
                if ((int)keyValue.Key >= 3)
                {
                    tab = 1;
                }
                DrawCommonFirstButton(keyValue.Value, tab);
            }
            //将当前点击了的按钮颜色变成选中时的样式
            if (firstButtonDic.ContainsKey(currentButton))
            {
                // A key missing from the dictionary, such as none, leaves every button unselected.
                tab = 0;
                if ((int)currentButton >= 3)
                    tab = 1;
                DrawSelectedFirstButton(firstButtonDic[currentButton], tab);
            }
        }
        /// <summary>
        /// A tab other than 0 changes only the background sprite, while the text and icon colours
        /// stay the same as the common style.
        /// </summary>
        private void DrawCommonFirstButton(GameObject go, int tab = 0)
        {
            string bgSpriteName = "firstbutton_common_unselected";
            string color = "#BFBEBEFF";
            string effectColor = "#32373D52";
            if (tab != 0)
            {
                bgSpriteName = "firstbutton_gold_unselected";
            }
            go.GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_asset", bgSpriteName);
            go.transform.FindChild("Image").GetComponent<Image>().color = Color.gray;
            go.transform.FindChild("Text").GetComponent<Text>().color = html2Color(color);
            go.transform.FindChild("Text").GetComponent<Outline>().effectColor = html2Color(effectColor);
        }
        /// <summary>
        /// After styling, moves the glow under the selected button at a fixed offset. Making it the
        /// first sibling draws it behind the button's own image and text.
        /// </summary>
        private void DrawSelectedFirstButton(GameObject go, int tab = 0)
        {
            string bgSpriteName = "firstbutton_common_selected";
            string color = "#FFFFFFFF";
            string effectColor = "#8CF8FF52";
            string imageColor = "#FFFFFF";
            if (tab != 0)
            {
                bgSpriteName = "firstbutton_gold_selected";
                effectColor = "#FFE36252";
                imageColor = "#FFF3B2";
            }
            go.GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_asset", bgSpriteName);
            go.transform.FindChild("Image").GetComponent<Image>().color = Color.white;
            go.transform.FindChild("Text").GetComponent<Text>().color = html2Color(color);
            go.transform.FindChild("Text").GetComponent<Outline>().effectColor = html2Color(effectColor);
            button_fx.transform.SetParent(go.transform);
            button_fx.transform.localPosition = new Vector3(8.9f, 4.5f, 0);
            button_fx.transform.SetAsFirstSibling();
        }

        //设置二级按钮样式
        private void DrawSecondButton(SecondButton currentButton)
        {
            //为了防止非选中的颜色被重置，遍历所有的按钮并修改按钮颜色
            foreach (KeyValuePair<SecondButton, GameObject> keyValue in secondButtonDic)
            {
                // Resets every second-level button so that only the current one keeps the selected
                // sprite, effect and outline.
                DrawCommonSecondButtom(keyValue.Value);
            }
            //将当前点击了的按钮颜色变成选中时的样式
            if (secondButtonDic.ContainsKey(currentButton))
            {
                DrawSelectedSecondButtom(secondButtonDic[currentButton]);
            }
        }
        /// <summary>
        /// The unselected style turns the text outline off completely. DrawSelectedSecondButtom
        /// turns it back on with its own colour.
        /// </summary>
        private void DrawCommonSecondButtom(GameObject go)
        {
            go.GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_asset", "secondbutton_common");
            go.transform.FindChild("SelectedEffect").gameObject.SetActive(false);
            go.transform.FindChild("Text").GetComponent<Text>().color = html2Color("#E6F0FAFF");
            go.transform.FindChild("Text").GetComponent<Outline>().enabled = false;
        }
        private void DrawSelectedSecondButtom(GameObject go)
        {
            go.GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_asset", "secondbutton_selected");
            go.transform.FindChild("SelectedEffect").gameObject.SetActive(true);
            go.transform.FindChild("Text").GetComponent<Text>().color = html2Color("#FFFFFFFF");
            Outline outline = go.transform.FindChild("Text").GetComponent<Outline>();
            outline.enabled = true;
            outline.effectColor = html2Color("#9D754DFF");
        }

        private void DrawThirdButton(ThirdButton currentButton)
        {
        }
        /// <summary>
        /// A tab other than 0 only toggles the marker image and leaves the text colour and shadow
        /// unchanged.
        /// </summary>
        private void DrawCommonThirdButton(GameObject go, int tab = 0)
        {
            go.transform.FindChild("Image").gameObject.SetActive(false);
            if (tab != 0)
            {
                return;
            }
            go.GetComponentInChildren<Text>().color = html2Color("#8E9EA8FF");
            // Reuses a Shadow already in the children, or adds one to the Text child.
            Shadow shadow = go.GetComponentInChildren<Shadow>() ?? go.transform.FindChild("Text").gameObject.AddComponent<Shadow>();
            shadow.effectColor = html2Color("#2C2C2CFF");
        }
        private void DrawSelectedThirdButton(GameObject go, int tab = 0)
        {
            go.transform.FindChild("Image").gameObject.SetActive(true);
            if (tab != 0)
            {
                return;
            }
            go.GetComponentInChildren<Text>().color = html2Color("#D7FFE5FF");
            Shadow shadow = go.GetComponentInChildren<Shadow>() ?? go.transform.FindChild("Text").gameObject.AddComponent<Shadow>();
            shadow.effectColor = html2Color("#2C2C2CFF");
        }

        /// <summary>
        /// Returns a button registered by Awake, so it is valid only after Awake has run.
        /// </summary>
        public GameObject getRecommendButton()
        {
            return secondButtonDic[SecondButton.recommend];
        }

        /// <summary>
        /// Showing the list also slides it out. The map is rebuilt in the order the chosen text
        /// dictionary enumerates; for WeaponButton that gives all→0, rifle→1, sniper→2 … shotgun→8,
        /// with labels in the same order. An unknown name leaves both the map and the scroll list
        /// empty.
        /// </summary>
        private void DrawThirdButtonList(string secondClickName)
        {
            IsShowThirdButtonList(true);
            thirdButtonDic.Clear();
            Dictionary<string, int> dic = new Dictionary<string, int>();
            if (secondClickName == "RecommendButton")
            {
                dic = thirdButtonRecommendTextDic;
            }
            else if (secondClickName == "WeaponButton")
            {
                dic = thirdButtonWeaponTextDic;
            }
            else if (secondClickName == "RoleButton")
            {
                dic = thirdButtonRoleTextDic;
            }
            string[] strs = new string[dic.Count];
            int i = 0;
            foreach (KeyValuePair<string, int> keyvalue in dic)
            {
                thirdButtonDic.Add((ThirdButton)(Enum.Parse(typeof(ThirdButton), keyvalue.Key)), i);
                strs[i] = getString(keyvalue.Value);
                i++;
            }

            // Starts at index 0, and the listener is swapped rather than added, so each list has
            // exactly one handler for index changes.
            snapScroll.Init(strs, 0);
            snapScroll.OnStateChangeEvent.RemoveAllListeners();
            snapScroll.OnStateChangeEvent.AddListener(RightScrollChange);
        }

        /// <summary>
        /// Maps a scroll index back to its tab by linear search; index 2 in the weapon list gives
        /// sniper and calls ThirdButtonClick(sniper). An index not in the map does nothing.
        /// </summary>
        private void RightScrollChange(int subid)
        {
            foreach (KeyValuePair<ThirdButton, int> kv in thirdButtonDic)
            {
                if (kv.Value == subid)
                {
                    ThirdButtonClick(kv.Key);
                    break;
                }
            }
        }

        /// <summary>
        /// Gives a label a top-to-bottom gradient and a dark outline. It reuses existing effect
        /// components or adds them, and turns the shadow off.
        /// </summary>
        private void DrawSaleButton(GameObject go)
        {
            GameObject text = go.GetComponentInChildren<Text>().gameObject;
            Shadow shadow = text.GetComponent<Shadow>() ?? text.AddComponent<Shadow>();
            shadow.enabled = false;
            SSJJ.UI.Gradient gradient = text.GetComponent<SSJJ.UI.Gradient>() ?? text.AddComponent<SSJJ.UI.Gradient>();
            gradient.topColor = html2Color("#FFE5BFFF");
            gradient.bottomColor = html2Color("#F1942FFF");
            Outline outline = text.GetComponent<Outline>() ?? text.AddComponent<Outline>();
            outline.effectColor = html2Color("#2C2C2CFF");
        }

        /// <summary>
        /// 第一级点击按钮列表
        /// </summary>
        private void IsShowFirstButtonList(bool isShow)
        {
            // Casts loop indexes straight to FirstButton, which depends on Awake registering keys
            // 0 to Count-1. Indexes 1 and 2 are forced off whatever isShow is.
            for (int i = 0; i < firstButtonDic.Count; i++)
            {
                if (i == 1 || i == 2)
                {
                    firstButtonDic[(FirstButton)i].SetActive(false);
                    continue;
                }
                firstButtonDic[(FirstButton)i].SetActive(isShow);
            }
            button_fx.SetActive(isShow);
        }

        /// <summary>
        /// 第二级点击按钮列表
        /// </summary>
        private void IsShowSecondButtonList(bool isShow)
        {
            // Showing the list also reactivates every button, including those hidden by the
            // new-weapon branch, so callers hide them again afterwards.
            secondButtonListGo.SetActive(isShow);
            for (int i = 0; i < secondButtonDic.Count; i++)
            {
                secondButtonDic[(SecondButton)i].SetActive(isShow);
            }
        }


        private void IsShowSecondButtonListBg(bool isShow)
        {
            secondButtonListGo.SetActive(isShow);
        }

        /// <summary>
        /// 第三级点击按钮列表
        /// </summary>
        private void IsShowThirdButtonList(bool isShow)
        {
            // Showing the list slides it out. Hiding it only deactivates the panel and leaves its
            // position and isOpen unchanged.
            thirdButtonListGo.SetActive(isShow);
            if (isShow)
                ShowThirdButtonList(isShow);
        }

        /// <summary>
        /// Instantiates the named prefab, names it, parents it under the main container with its
        /// position and scale reset, and puts it last so it draws on top. Any exception, such as a
        /// missing asset passed to Instantiate, returns null.
        /// </summary>
        private GameObject LoadUI(string name)
        {
            try
            {
                GameObject go = UnityEngine.Object.Instantiate(assetBundle.LoadAsset<GameObject>(name));
                go.name = name;
                go.transform.parent = maintTransform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                go.transform.SetAsLastSibling();
                go.SetActive(true);
                return go;
            }
            catch (Exception)
            {
                return null;
            }
        }

        void eventHandler(string name, object args)
        {
            if (name == "top_shop_jump")
            {
                ArrayList array = args as ArrayList;
            }
            // The proxy's stored first button is re-run through the normal click flow, rebuilding
            // every tab level from proxy state.
            if (name == "switch_shop_ui")
                FirstButtonClick(shopProxy.currentFirstClickButton);
        }

        /// <summary>
        /// Shows the same lazy pattern as the other open methods: the first call starts a coroutine
        /// that creates the panel, and later calls just swap the visible panel and raise the event
        /// again.
        /// </summary>
        private void openRecommendUI(int tab)
        {
            if (RecommendUIGameObject == null)
            {
                StartCoroutine(openRecommendUIasync(tab));
            }
            else
            {
                if (currentUIGameObject != null)
                    currentUIGameObject.SetActive(false);

                RecommendUIGameObject.SetActive(true);
                currentUIGameObject = RecommendUIGameObject;
                EventManager.Instance.RaiseEvent("shop_recommend", tab);
            }
        }
        private IEnumerator openRecommendUIasync(int tab)
        {
            // The one-frame yield comes after opening the loading overlay and before the
            // synchronous instantiate, giving the overlay a frame to appear.
            CommonManager.Instance.openLoading(1.0f);
            yield return null;
            var bundle = AssetManager.GetBundle(bundleName);
            RecommendUIGameObject = GameObject.Instantiate(bundle.LoadAsset<GameObject>("RecommendPanel")) as GameObject;
            RecommendUIGameObject.transform.SetParent(maintTransform);
            RecommendUIGameObject.transform.localPosition = Vector3.zero;
            RecommendUIGameObject.transform.localScale = Vector3.one;
            RecommendUIGameObject.transform.SetAsLastSibling();
            if (currentUIGameObject != null)
                currentUIGameObject.SetActive(false);
            currentUIGameObject = RecommendUIGameObject;
            // The controller type is looked up by name from the SSJJ assembly. The event is raised
            // after AddComponent, which on an active object runs the new component's Awake and
            // OnEnable immediately.
            var type = AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Lobby.ShopRecommendUI");
            RecommendUI = RecommendUIGameObject.AddComponent(type) as ShopRecommendUI;
            EventManager.Instance.RaiseEvent("shop_recommend", tab);
            CommonManager.Instance.closeLoading();
        }

        private void OpenGoodsTableUI(object args)
        {
            if (goodsTableUIGameObject == null)
            {
                StartCoroutine(OpenGoodsTableUIasync(args));
            }
            else
            {
                if (currentUIGameObject != null)
                    currentUIGameObject.SetActive(false);

                goodsTableUIGameObject.SetActive(true);
                currentUIGameObject = goodsTableUIGameObject;
                // The reused goods table moves back to the top sibling, above panels created after
                // it.
                goodsTableUIGameObject.transform.SetAsLastSibling();
                EventManager.Instance.RaiseEvent("shop_goodstable", args);
            }
        }

        private IEnumerator OpenGoodsTableUIasync(object args)
        {
            CommonManager.Instance.openLoading(1.0f);
            yield return null;
            goodsTableUIGameObject = LoadUI("GoodsTablePanel");

            var type = AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Lobby.ShopGoodsTableUI");
            shopGoodsTableUI = goodsTableUIGameObject.AddComponent(type) as ShopGoodsTableUI;
            // The event goes out before the previous panel is hidden, so both are active for that
            // call.
            EventManager.Instance.RaiseEvent("shop_goodstable", args);
            if (currentUIGameObject != null)
                currentUIGameObject.SetActive(false);
            currentUIGameObject = goodsTableUIGameObject;
            CommonManager.Instance.closeLoading();
        }

        /// <summary>
        /// Sends item id and tab in that order in the "shop_goldweapon" list.
        /// </summary>
        private void OpenGoldWeaponUI(int itemid, int tab = 0)
        {
            if (goldWeaponUIGameObject == null)
            {
                StartCoroutine(OpenGoldWeaponUIasync(itemid, tab));
            }
            else
            {
                if (currentUIGameObject != null)
                    currentUIGameObject.SetActive(false);

                goldWeaponUIGameObject.SetActive(true);
                currentUIGameObject = goldWeaponUIGameObject;
                goldWeaponUIGameObject.transform.SetAsLastSibling();
                ArrayList list = new ArrayList();
                list.Add(itemid);
                list.Add(tab);
                EventManager.Instance.RaiseEvent("shop_goldweapon", list);
            }
        }

        private IEnumerator OpenGoldWeaponUIasync(int itemid, int tab = 0)
        {
            CommonManager.Instance.openLoading(1.0f);

            yield return null;

            goldWeaponUIGameObject = LoadUI("GoldWeaponInfoPanel");

            // The background is created only once. Its canvas renders through the scene's
            // character camera and is switched on at each first load of the gold panel.
            if (UIObject2 == null)
            {
                UIObject2 = GameObject.Instantiate(AssetManager.GetBundle("Scenes/scene_lobby_asset").LoadAsset<GameObject>("LobbyHallBg")) as GameObject;
                UIObject2.GetComponent<Canvas>().worldCamera = LobbyManager.Instance.Scene.CharCamera;
            }
            UIObject2.SetActive(true);

            var type = AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Lobby.ShopGoldWeaponUI");
            ShopGoldWeaponUI = goldWeaponUIGameObject.AddComponent(type) as ShopGoldWeaponUI;
            if (currentUIGameObject != null)
                currentUIGameObject.SetActive(false);
            currentUIGameObject = goldWeaponUIGameObject;
            ArrayList list = new ArrayList();
            list.Add(itemid);
            list.Add(tab);
            EventManager.Instance.RaiseEvent("shop_goldweapon", list);
            CommonManager.Instance.closeLoading();
        }

        /// <summary>
        /// Same lazy pattern and [itemid, tab] argument layout as the gold panel, using the
        /// "shop_heroweapon" event.
        /// </summary>
        private void OpenHeroWeaponUI(int itemid, int tab = 0)
        {
            if (heroWeaponUIGameObject == null)
            {
                StartCoroutine(OpenHeroWeaponUIasync(itemid, tab));
            }
            else
            {
                if (currentUIGameObject != null)
                    currentUIGameObject.SetActive(false);

                heroWeaponUIGameObject.SetActive(true);
                currentUIGameObject = heroWeaponUIGameObject;
                heroWeaponUIGameObject.transform.SetAsLastSibling();
                ArrayList list = new ArrayList();
                list.Add(itemid);
                list.Add(tab);
                EventManager.Instance.RaiseEvent("shop_heroweapon", list);
            }
        }

        private IEnumerator OpenHeroWeaponUIasync(int itemid, int tab = 0)
        {
            CommonManager.Instance.openLoading(1.0f);
            yield return null;
            heroWeaponUIGameObject = LoadUI("HeroWeaponInfoPanel");

            var type = AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Lobby.ShopHeroWeaponUI");
            ShopHeroWeaponUI = heroWeaponUIGameObject.AddComponent(type) as ShopHeroWeaponUI;
            if (currentUIGameObject != null)
                currentUIGameObject.SetActive(false);
            currentUIGameObject = heroWeaponUIGameObject;
            ArrayList list = new ArrayList();
            list.Add(itemid);
            list.Add(tab);
            EventManager.Instance.RaiseEvent("shop_heroweapon", list);
            CommonManager.Instance.closeLoading();
        }

        /// <summary>
        /// Sends shop id, kind, template id and tab in that order in the "shop_weapon_detail" list.
        /// </summary>
        private void openWeaponDetailUI(int shopid, int kind, int tid, int tab = 0)
        {
            if (ShowWeaponDetailUIGameObject == null)
            {
                StartCoroutine(openWeaponDetailUIasync(shopid, kind, tid, tab));
            }
            else
            {
                if (currentUIGameObject != null)
                    currentUIGameObject.SetActive(false);

                ShowWeaponDetailUIGameObject.SetActive(true);
                currentUIGameObject = ShowWeaponDetailUIGameObject;
                ArrayList list = new ArrayList();
                list.Add(shopid);
                list.Add(kind);
                list.Add(tid);
                list.Add(tab);
                EventManager.Instance.RaiseEvent("shop_weapon_detail", list);
            }
        }

        private IEnumerator openWeaponDetailUIasync(int shopid, int kind, int tid, int tab = 0)
        {
            CommonManager.Instance.openLoading(1.0f);
            yield return null;

            // Here the previous panel is hidden before the new panel is instantiated, unlike the
            // goods table coroutine.
            if (currentUIGameObject != null)
                currentUIGameObject.SetActive(false);

            var bundle = AssetManager.GetBundle(bundleName);

            ShowWeaponDetailUIGameObject = GameObject.Instantiate(bundle.LoadAsset<GameObject>("CommonWeaponInfoPanel")) as GameObject;
            ShowWeaponDetailUIGameObject.transform.SetParent(maintTransform);
            ShowWeaponDetailUIGameObject.transform.localPosition = Vector3.zero;
            ShowWeaponDetailUIGameObject.transform.localScale = Vector3.one;
            ShowWeaponDetailUIGameObject.transform.SetAsLastSibling();
            currentUIGameObject = ShowWeaponDetailUIGameObject;
            var type = AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Lobby.ShopWeaponDetailUI");
            WeaponDetailUI = ShowWeaponDetailUIGameObject.AddComponent(type) as ShopWeaponDetailUI;
            ArrayList list = new ArrayList();
            list.Add(shopid);
            list.Add(kind);
            list.Add(tid);
            list.Add(tab);
            EventManager.Instance.RaiseEvent("shop_weapon_detail", list);
            CommonManager.Instance.closeLoading();
        }

        /// <summary>
        /// The pack detail event carries only the shop id as a single boxed int.
        /// </summary>
        private void openPackDetialUI(int shopid)
        {
            if (ShowPackDetailUIGameObject == null)
            {
                StartCoroutine(openPackDetialUIasync(shopid));
            }
            else
            {
                if (currentUIGameObject != null)
                    currentUIGameObject.SetActive(false);

                ShowPackDetailUIGameObject.SetActive(true);
                currentUIGameObject = ShowPackDetailUIGameObject;
                EventManager.Instance.RaiseEvent("shop_pack_detial", shopid);
            }
        }

        private IEnumerator openPackDetialUIasync(int shopid)
        {
            CommonManager.Instance.openLoading(1.0f);
            yield return null;
            ShowPackDetailUIGameObject = LoadUI("PackageOrSuitInfoPanel");
            var type = AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Lobby.ShopPackDetialUI");
            packDetailUI = ShowPackDetailUIGameObject.AddComponent(type) as ShopPackDetialUI;
            EventManager.Instance.RaiseEvent("shop_pack_detial", shopid);
            if (currentUIGameObject != null)
                currentUIGameObject.SetActive(false);
            currentUIGameObject = ShowPackDetailUIGameObject;
            CommonManager.Instance.closeLoading();
        }

        /// <summary>
        /// Picks a panel from the proxy's current parameters. The tab defaults to 1, becomes 0
        /// after an "other" first button and 2 after "artifact". All tab lists are hidden before
        /// the panel opens.
        /// </summary>
        private void openDetailUI()
        {
            IsShowFirstButtonList(false);
            int tab = 1;
            if (shopProxy.LastFirstButton == FirstButton.other)
            {
                IsShowFirstButtonList(false);
                tab = 0;
            }
            else if (shopProxy.LastFirstButton == FirstButton.artifact)
            {
                IsShowFirstButtonList(false);
                tab = 2;
            }
            IsShowSecondButtonList(false);
            IsShowThirdButtonList(false);
            // currentpara entries are unboxed as ints, so they must hold boxed ints in the order
            // id, kind, item.
            int schoolid = (int)shopProxy.currentpara[0];
            int kind = (int)shopProxy.currentpara[1];
            int tid = (int)shopProxy.currentpara[2];
            // A positive id overrides kind and item with the proxy's shop info, or with the
            // template table when the proxy lacks it. With id 0, kind and item come straight from
            // the parameters.
            if (schoolid > 0)
            {
                if (shopProxy.allShopInfo.ContainsKey(schoolid))
                {
                    kind = shopProxy.allShopInfo[schoolid].kind;
                    tid = shopProxy.allShopInfo[schoolid].itemId;
                }
                else
                {
                    kind = TplManager.Instance.getTplShopInfos()[schoolid].kind;
                    tid = TplManager.Instance.getTplShopInfos()[schoolid].itemId;
                }
            }
            // Kind 1 routes on the weapon template's color: 5 opens the gold panel and 4 the hero
            // panel, any other colour the generic detail. Kind 4 opens the pack detail, and any
            // other kind goes to the generic detail.
            if (kind == 1)
            {
                TplShopWeaponItem weapon = TplManager.Instance.getShopWeapon()[tid];
                if (weapon.color == 5)
                {
                    OpenGoldWeaponUI(tid, tab);
                }
                else if (weapon.color == 4)
                {
                    OpenHeroWeaponUI(tid, tab);
                }
                else
                {
                    openWeaponDetailUI(schoolid, kind, tid, tab);
                }
            }
            else if (kind == 4)
            {
                openPackDetialUI(schoolid);
            }
            else
                openWeaponDetailUI(schoolid, kind, tid, tab);
        }
    }
}
