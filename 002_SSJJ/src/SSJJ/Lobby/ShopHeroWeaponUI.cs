/*
 * Runs the lobby shop page for hero weapons: a snap-scroll list on one side, and on the other the
 * selected weapon's 3D view, buff icons, property lines, introduction text and price or get-route
 * controls. Awake caches child objects by path, wires the weapon/avatar toggle, subscribes to
 * EventManager and starts looping effect animations. A "shop_heroweapon" event builds the list
 * once and routes the requested id through RightScrollChangeForWeaponID, RightScrollChange and
 * WeaponButtonClick. That path stores the selection in itemid and weapionItem, which the Draw
 * methods then switch on to fill the page. A "buySucceed" event closes the loading overlay and
 * shows the reward panel.
 */
using Loader;
using SSJJ.Model;
using SSJJ.Manager;
using SSJJ.Sound;
using SSJJ.UI;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SSJJ.Lobby
{
    public class ShopHeroWeaponUI : MonoBehaviour
    {
        /// <summary>
        /// Taken from LobbyManager in Awake. It supplies the hero weapon list, the shop entries and
        /// the 3D weapon view toggles, so every method that uses it needs Awake to have run first.
        /// </summary>
        private ShopProxy shopProxy;

        private GameObject weaponButtonList;     // 武器选项按钮列表
        private SnapScrollText snapScroll;       // 武器选项按钮列表滑动层

        private GameObject weaponView;   // 武器右侧显示物品
        private GameObject weaponInfoView;   // 武器信息显示
        /// <summary>
        /// Filled in Awake from the first seven children of IconInfoList. DrawPropertiesIcon
        /// addresses slots 0 to 6 directly, so that container must have at least seven children.
        /// </summary>
        private GameObject[] iconInfos = new GameObject[7];   // 武器icon图标

        private GameObject weaponDescItem;    // 武器详细描述
        private GameObject weaponDescSupplement;    // 武器补充描述
        private Button getWeaponButton;      // 武器获取按钮

        private GameObject introduceView;    //武器介绍页
        private Text desc1;           //预留说明
        private Text desc2;           //预留说明
        
        /// <summary>
        /// Built by DrawWeaponButtonList in getHeroWeaponlList order, e.g. the third weapon maps to
        /// index 2. An empty dictionary means the list has not been built yet, which ShowHeroWeapon
        /// checks.
        /// </summary>
        private Dictionary<int, int> weaponButtomDic = new Dictionary<int, int>();   //武器对应的按钮Index

        private GameObject priceView;    // 武器价格 
        private Text price;          //人民币价格
        private Text price_diamond;  //钻石价格
        private Button buyButton;    //购买

        private Text getTip;         //获取途径说明

        private List<int> weaponIdList = new List<int>();     // 武器左侧列表武器Id与传过来的武器Id一致

        private DragEventHandler dragHandler;    // 将模型的移动方法传递出去

        //属性介绍
        private List<int> sandan_hero_properties = new List<int>() { 2817, 2818, 2819, 2820, 2821, 2822, 2823, 2824, 2825, 2828, 2914, 2915 };
        /// <summary>
        /// Like the list above, each of these five lists holds text ids for
        /// DrawHeroWeaponProperties. It picks one list by itemid and draws one line per id, in list
        /// order.
        /// </summary>
        private List<int> awm_hero_properties = new List<int>() { 2831, 2832, 2819, 2820, 2821, 2833, 2834, 2836, 2824, 2825, 2828, 2914, 2915 };
        private List<int> rpk_hero_properties = new List<int>() { 2837, 2838, 2819, 2840, 2841, 2824, 2825, 2828, 2914, 2915 };
        private List<int> ak47_hero_properties = new List<int>() { 3330, 3331, 2819, 2820, 2821, 3333, 2869, 3334, 3335, 2825, 2828, 2824, 2829, 2915 };
        private List<int> m4a1_hero_properties = new List<int>() { 3337, 3338, 2819, 2820, 2821, 3339, 2869, 3340, 3335, 2825, 2828, 2824, 2829, 2915 };
        


        //属性介绍
        private Dictionary<int, int> sandan_hero_desc = new Dictionary<int, int>
        {
            {419,2856},
            {2846,2847},
            {10000,2848},
            {10001,2850},
            {10002,2851},
            {10003,2852}
        };
        /// <summary>
        /// Each pair in these five dictionaries is read by DrawIntroduceDescItem. Key 419 fills
        /// desc1 under a fixed heading, and any other key below 10000 fills desc2 with the key's
        /// text as heading. Keys of 10000 and above contribute only their value's text to the
        /// supplement block, joined in the dictionary's enumeration order.
        /// </summary>
        private Dictionary<int, int> awm_hero_desc = new Dictionary<int, int>
        {
            {419,1468},
           {2854,2933},
            {10000,2848},
            {10001,2921},
            {10002,2851},
            {10003,2852},
            {10004,3564}
        };
        private Dictionary<int, int> rpk_hero_desc = new Dictionary<int, int>
        {
            {419,2857},
            {1427,2934},
            {10000,2848},
            {10001,2922},
            {10002,2851},
            {10003,2852},
            {10004,3564}
        };
        private Dictionary<int, int> ak47_hero_desc = new Dictionary<int, int>
        {
            {419,3398},
            {2979,3399},
            {10000,2848},
            {10001,3343},
            {10002,2851},
            {10003,2852},
            {10004,3564}
        };
        private Dictionary<int, int> m4a1_hero_desc = new Dictionary<int, int>
        {
            {419,3296},
            {3344,3345},
            {10000,2848},
            {10001,3343},
            {10002,2851},
            {10003,2852}
        };
        

        /// <summary>
        /// Resolves a localized text id through LanguageManager.
        /// </summary>
        private string getString(int id) { return LanguageManager.GetString(id); }
        /// <summary>
        /// Entry 0 of this list is the default weapon whenever an id of 0 is passed in, so an empty
        /// list makes those callers throw.
        /// </summary>
        private List<TplShopWeaponItem> getHeroWeaponlList()
        {
            return shopProxy.GetHeroWeaponList();
        }

        // 显示武器状态默认为true
        private bool isOpen = true;

        // 武器换装
        private GameObject weaponNavatar;
        /// <summary>
        /// Highlight image under the weapon/avatar toggle. SwitchClick moves it to x = -30.5 for
        /// weapon and 30.5 for avatar.
        /// </summary>
        private Image wNaButtonm;
        private Text weaponText;
        private Text avatarText;

        /// <summary>
        /// The three lightning images each show one frame of a sprite sheet by changing uvRect in
        /// LightningAnim.
        /// </summary>
        private RawImage lightning;
        private RawImage lightning2;
        private RawImage lightning3;

        /// <summary>
        /// Adds a leading '#' when missing, so "FF0000" becomes "#FF0000" before parsing. The parse
        /// result is not checked, so the returned color is whatever TryParseHtmlString leaves in
        /// its out value.
        /// </summary>
        Color html2Color(string html)
        {
            if (!html.StartsWith("#"))
            {
                html = "#" + html;
            }
            Color newCol;
            ColorUtility.TryParseHtmlString(html, out newCol);
            return newCol;
        }

        void Awake()
        {
            // The bundle load runs as a coroutine, so Awake goes on before it finishes.
            StartCoroutine(AssetManager.LoadBundle("Scenes/scene_lobby_lobbyui"));
            shopProxy = LobbyManager.Instance.shopProxy;
            weaponButtonList = this.transform.FindChild("Main/WeaponButtonList").gameObject;

            // uGUI draws later siblings on top, so this keeps the weapon list above the other Main
            // children.
            weaponButtonList.transform.SetAsLastSibling();

            snapScroll = weaponButtonList.transform.FindChild("SnapScrollText").GetComponent<SnapScrollText>();

            weaponView = this.transform.FindChild("Main/WeaponView").gameObject;
            // Without this, the background image would catch pointer events meant for what lies
            // under it.
            weaponView.GetComponent<Image>().raycastTarget = false;

            weaponInfoView = this.transform.FindChild("Main/WeaponInfoView").gameObject;
            GameObject iconInfoList = weaponInfoView.transform.FindChild("IconInfoList").gameObject;

            for (int i = 0; i < 7; i++)
            {
                iconInfos[i] = iconInfoList.transform.GetChild(i).gameObject;
            }

            getWeaponButton = transform.FindChild("Main/GetWeaponButton").GetComponent<Button>();
            // Default label; DrawPrice relabels this button for weapons that have a get route.
            getWeaponButton.GetComponentInChildren<Text>().text = getString(339);
            getTip = transform.FindChild("Main/GetTipText").GetComponent<Text>();

            introduceView = this.transform.FindChild("Main/IntroduceView").gameObject;
            desc1 = introduceView.transform.FindChild("Desc1").GetComponent<Text>();
            desc2 = introduceView.transform.FindChild("Desc2").GetComponent<Text>();

            weaponDescItem = introduceView.transform.FindChild("Scroll View/Viewport/Content/DescItem").gameObject;
            // DescItem and DescSupplement are templates: they stay hidden, and active clones are
            // made from them. SortDesc skips inactive children, so the templates take no space in
            // the layout.
            weaponDescItem.SetActive(false);
            weaponDescSupplement = introduceView.transform.FindChild("Scroll View/Viewport/Content/DescSupplement").gameObject;
            weaponDescSupplement.SetActive(false);

            priceView = this.transform.FindChild("Main/PriceView").gameObject;
            price = transform.FindChild("Main/PriceView/PriceMoney/Price").GetComponent<Text>();
            price_diamond = transform.FindChild("Main/PriceView/PriceGold/Price").GetComponent<Text>();
            buyButton = transform.FindChild("Main/PriceView/Button").GetComponent<Button>();

            weaponNavatar = this.transform.FindChild("Main/WeaponNAvatarButton").gameObject;
            wNaButtonm = weaponNavatar.transform.FindChild("button").GetComponent<Image>();
            weaponText = weaponNavatar.transform.FindChild("WeaponText").GetComponent<Text>();
            avatarText = weaponNavatar.transform.FindChild("AvatarText").GetComponent<Text>();
            weaponNavatar.transform.FindChild("WeaponText").GetComponent<Button>().onClick.AddListener(() => SwitchClick(true));
            weaponNavatar.transform.FindChild("AvatarText").GetComponent<Button>().onClick.AddListener(() => SwitchClick(false));

            // Removed again in OnDestroy. The handler receives every EventManager event and
            // filters by name.
            EventManager.Instance.Event += eventHandler;
            fx();
        }

        /// <summary>
        /// The chosen label becomes size 28 and white, the other size 24 and gray, and the 3D view
        /// then follows. WeaponButtonClick calls this with true, so each new selection starts in
        /// weapon mode.
        /// </summary>
        private void SwitchClick(bool isWeapon)
        {
            if (isWeapon)
            {
                wNaButtonm.transform.localPosition = new Vector3(-30.5f, 0, 0);
                weaponText.fontSize = 28;
                weaponText.color = Color.white;
                avatarText.fontSize = 24;
                Color gray;
                ColorUtility.TryParseHtmlString("#8D7F72FF", out gray);
                avatarText.color = gray;

                SwitchWeaponOrAvatar(true);
            }
            else
            {
                wNaButtonm.transform.localPosition = new Vector3(30.5f, 0, 0);
                avatarText.fontSize = 28;
                avatarText.color = Color.white;
                weaponText.fontSize = 24;
                Color gray;
                ColorUtility.TryParseHtmlString("#8D7F72FF", out gray);
                weaponText.color = gray;
                SwitchWeaponOrAvatar(false);
            }
        }

        private void SwitchWeaponOrAvatar(bool isWeapon)
        {
            // Requires itemid to be a valid key, which holds only after SetInfo has run.
            TplShopWeaponItem weapon = TplManager.Instance.getShopWeapon()[itemid];
            if (isWeapon)
            {
                // Each branch first closes the view the other branch opens: the scene's
                // weapon-only view for weapon mode and the proxy's 3D view for avatar mode. This
                // keeps two models from showing at once.
                shopProxy.Hide3DWeaponView();
                LobbyManager.Instance.Scene.ShowWeaponOnly(weapon.codeName, 129.5f);
            }
            else
            {
                LobbyManager.Instance.Scene.closeShopWeapon();
                shopProxy.Shop3DWeaponView(weapon.codeName, true);
            }
        }

        /// <summary>
        /// Finds the shop entry for the selected weapon and does nothing if there is none. When
        /// priceType is 5 and the price for id 1 exceeds the user's money, it shows the
        /// not-enough-money panel. Otherwise it opens loading overlay 5 and sends remote "buy" with
        /// the shop id followed by three 1s.
        /// </summary>
        private void Buy()
        {
            UserInfo info = LobbyManager.Instance.userInfo;
            ShopInfo shopInfo = getShopInfoByWeaponItem();
            if (shopInfo == null)
            {
                return;
            }

            if (shopInfo.priceType == 5 && shopInfo.getPricebyID(1) > info.money)  //金币不足
            {
                LobbyManager.Instance.Scene.dontHavaEnoughMoney();
                return;
            }

            // The overlay is closed when eventHandler receives "buySucceed".
            CommonManager.Instance.openLoading(5);

            ArrayList array = new ArrayList();
            array.Add(shopInfo.id);
            array.Add(1);
            array.Add(1);
            array.Add(1);
            LobbyManager.Instance.callRemote("buy", array);
        }

        private void gotoArtifact()
        {
            LobbyManager.Instance.Scene.UI.onClickArtifact();
        }

        /// <summary>
        /// Linear scan that returns the first kind-1 entry whose itemId equals weapionItem.id, or
        /// null if none matches. weapionItem must have been set by SetInfo.
        /// </summary>
        private ShopInfo getShopInfoByWeaponItem()
        {
            foreach (var item in shopProxy.allShopInfo)
            {
                if (item.Value.kind == 1 && item.Value.itemId == weapionItem.id)
                {
                    return item.Value;
                }
            }
            return null;
        }


        /// <summary>
        /// count is the main lightning's frame (0 to 3) and count2 the frame shared by the other
        /// two. time is how many ticks the main lightning stays hidden.
        /// </summary>
        int count = 0;
        int count2 = 0;
        int time = 0;
        /// <summary>
        /// Assigns the lightning textures and builds two DOTween loops for the base glow and the
        /// circle. It then ticks LightningAnim every 0.04 s, which is 25 times a second.
        /// </summary>
        void fx()
        {
            lightning = weaponView.transform.FindChild("FXlightning/Lightning").GetComponent<RawImage>();
            lightning2 = weaponView.transform.FindChild("FXlightning/Lightning2").GetComponent<RawImage>();
            lightning3 = weaponView.transform.FindChild("FXlightning/Lightning3").GetComponent<RawImage>();
            lightning.texture = AssetManager.GetSprite("Scenes/scene_lobby_asset", "hero_lightning1").texture;
            lightning2.texture = AssetManager.GetSprite("Scenes/scene_lobby_asset", "hero_lightning4").texture;
            lightning3.texture = AssetManager.GetSprite("Scenes/scene_lobby_asset", "hero_lightning4").texture;

            RectTransform firebuttom = weaponView.transform.FindChild("FX/fxbuttom").GetComponent<RectTransform>();
            firebuttom.transform.localScale = Vector3.one * 1.5f;
            Image maxfire = weaponView.transform.FindChild("FX/fxbuttom").GetComponent<Image>();
            // The glow starts fully transparent so the sequence below can fade it in.
            maxfire.color = new Color(1, 1, 1, 0);

            // Sequence timeline: the color fades in over 0.3 s, and from 0.2 s sizeDelta shrinks
            // to zero over 2 s, so one cycle lasts 2.2 s. SetLoops(-1) repeats it forever with the
            // default restart loop type.
            Tweener airscale = DOTween.To(() => firebuttom.sizeDelta, x => firebuttom.sizeDelta = x, Vector2.zero, 2f);
            Tweener airColor = maxfire.DOColor(Color.white, 0.3f);
            Sequence hss = DOTween.Sequence();
            hss.Append(airColor);
            hss.Insert(0.2f, airscale);
            hss.SetLoops(-1);

            Image rr = weaponView.transform.FindChild("FX/circle").GetComponent<Image>();
            // Fades the circle's alpha to 0 over 2 s, then back again, forever.
            Tweener aaaas = rr.DOColor(new Color(1, 1, 1, 0), 2f).SetLoops(-1, LoopType.Yoyo);

            // InvokeRepeating looks the method up by name, so renaming LightningAnim stops the
            // animation without a compile error.
            InvokeRepeating("LightningAnim", 0f, 0.04f);
        }

        /// <summary>
        /// lightning2 plays frames 3,2,1,0 through Abs(count2 - 3) while lightning3 plays 0,1,2,3,
        /// so the two run in opposite directions. The main lightning plays four frames and then
        /// swaps its texture at random. It then hides for time ticks. Example: count 3 shows the
        /// last frame, count reaches 4, a new texture is chosen, count resets to 0 and time becomes
        /// 3. The next three ticks are hidden, and frame 0 shows on the fourth.
        /// </summary>
        void LightningAnim()
        {
            lightning2.uvRect = Lightning2Rect(Mathf.Abs(count2 - 3));
            lightning3.uvRect = Lightning2Rect(count2);
            count2++;
            if (count2 >= 4)
            {
                count2 = 0;
            }

            if (time > 0)
            {
                lightning.enabled = false;
                time--;
            }
            else
            {
                lightning.enabled = true;
                lightning.uvRect = LightningRect(count);
                count++;
                if (count >= 4)
                {
                    // The int Random.Range excludes its maximum, so this picks hero_lightning1, 2
                    // or 3, and the line below picks a pause of 2 to 4 ticks (0.08 to 0.16 s).
                    lightning.texture = AssetManager.GetSprite("Scenes/scene_lobby_asset", "hero_lightning" + Random.Range(1, 4)).texture;
                    count = 0;
                    time = Random.Range(2, 5);
                }
            }
        }

        /// <summary>
        /// Maps a frame to one quadrant of a 2x2 sheet, where UV y grows upward. Frame 0 is
        /// bottom-left, 1 top-left, 2 bottom-right and 3 top-right, and any other value falls back
        /// to frame 0.
        /// </summary>
        Rect LightningRect(int count)
        {
            switch (count)
            {
                case 0:
                    return new Rect(0, 0, 0.5f, 0.5f);
                case 1:
                    return new Rect(0, 0.5f, 0.5f, 0.5f);
                case 2:
                    return new Rect(0.5f, 0, 0.5f, 0.5f);
                case 3:
                    return new Rect(0.5f, 0.5f, 0.5f, 0.5f);
            }
            return new Rect(0, 0, 0.5f, 0.5f);
        }

        /// <summary>
        /// Maps a frame to one of four full-width strips, each 0.25 tall. For example, frame 2
        /// covers v from 0.5 to 0.75.
        /// </summary>
        Rect Lightning2Rect(int count)
        {
            switch (count)
            {
                case 0:
                    return new Rect(0, 0, 1, 0.25f);
                case 1:
                    return new Rect(0, 0.25f, 1, 0.25f);
                case 2:
                    return new Rect(0, 0.5f, 1, 0.25f);
                case 3:
                    return new Rect(0, 0.75f, 1, 0.25f);
            }
            return new Rect(0, 0, 1, 0.25f);
        }
        /// <summary>
        /// "shop_heroweapon" expects an ArrayList whose first item is a boxed int weapon id, where
        /// 0 means the default weapon. "buySucceed" expects an int[] of at least five values in
        /// this order: user id, gold, item type, shop item id and price type.
        /// </summary>
        void eventHandler(string name, object args)
        {
            if (name == "shop_heroweapon")
            {
                isFirstShow = true;
                ArrayList array = args as ArrayList;
                ShowHeroWeapon((int)array[0]);
            }
            if (name == "buySucceed") //购买成功
            {
                CommonManager.Instance.closeLoading();
                int[] ints = args as int[];
                int userId = ints[0];
                int gold = ints[1];
                int itemType = ints[2];
                int itemID = ints[3];
                int priceType = ints[4];
                ShopInfo shopInfo = shopProxy.getShopinfoById(itemID);
                int num = shopInfo.getTimebyID(itemType);
                // The value from getTimebyID is multiplied by 24 before it is passed on, so 7
                // becomes 168.
                LobbyManager.Instance.Scene.showGetNewThingPanel(priceType, userId, num * 24, 0, gold);
            }
        }

        /// <summary>
        /// Current selection. It is 0 until SetInfo runs, and the Draw methods and
        /// SwitchWeaponOrAvatar read it.
        /// </summary>
        private int itemid = 0;
        private TplShopWeaponItem weapionItem;

        /// <summary>
        /// An id of 0 is replaced by the first hero weapon's id before the template lookup.
        /// </summary>
        private void SetInfo(int id)
        {
            if (id == 0)
            {
                id = getHeroWeaponlList()[0].id;
            }
            weapionItem = TplManager.Instance.getShopWeapon()[id];
            itemid = id;
        }

        void Start()
        {
        }

        /// <summary>
        /// Closes the scene's weapon model so it does not stay on screen after the page is hidden.
        /// </summary>
        void OnDisable()
        {
            LobbyManager.Instance.Scene.closeShopWeapon();
        }

        void OnDestroy()
        {
            // Without this, EventManager would keep calling into a destroyed component.
            EventManager.Instance.Event -= eventHandler;
        }

        //显示武器列表
        void ShowHeroWeapon(int id)
        {
            // The list is built only on the first show and reused afterwards.
            if (weaponButtomDic.Count <= 0)
            {
                DrawWeaponButtonList();
            }
            if (id == 0)
            {
                id = getHeroWeaponlList()[0].id;
            }
            // Goes through the same path as a scroll change, so the list also jumps to this
            // weapon. An id that is not in weaponButtomDic changes nothing.
            RightScrollChangeForWeaponID(id);
        }

        // 显示武器信息
        void ShowHeroWeaponInfo(int id)
        {
            shopProxy.Hide3DWeaponView();
            introduceView.SetActive(true);
            weaponInfoView.transform.FindChild("Scroll View").gameObject.SetActive(false);

            TplShopWeaponItem item = TplManager.Instance.getShopWeapon()[id];

            Image iconImage = weaponView.transform.FindChild("WeaponIcon").GetComponent<Image>();//显示武器动画模型
            LobbyManager.Instance.Scene.ShowWeaponOnly(item.codeName, 129.592f);
            iconImage.sprite = item.getSprite();
            iconImage.SetNativeSize();
            iconImage.transform.localPosition = Vector3.zero * 1.2f;

            //优化特效DRAW CALL
            weaponView.transform.FindChild("WeaponIcon").gameObject.SetActive(false);
            weaponView.transform.FindChild("FX").gameObject.SetActive(false);
            weaponView.transform.FindChild("FXlightning").gameObject.SetActive(false);
            weaponView.transform.FindChild("weaponbuttom").gameObject.SetActive(false);

            Text t = weaponView.transform.FindChild("WeaponName/Text").GetComponent<Text>();
            t.text = item.name;

            // 显示购买按钮
            DrawPrice();
            // 显示属性
            DrawPropertiesIcon(item);
            DrawHeroWeaponProperties(item);
            //显示介绍
            DrawIntroduceView();

            // Must run last because it positions the clones made just above. The Draw methods use
            // DestroyImmediate, so the old clones are already gone from the child list when the
            // layout is computed.
            SortDesc();
        }

        /// <summary>
        /// Stacks active children from the top at x = 20, starting at y = -5, and advances by
        /// preferredHeight + 10 for each. It then sets the content height to the running total.
        /// Example: heights 30 and 50 are placed at -5 and -45, and the content height becomes 5 +
        /// 40 + 60 = 105.
        /// </summary>
        private void SortDesc()
        {
            Transform desc = introduceView.transform.FindChild("Scroll View/Viewport/Content");
            float height = 5;
            for (int i = 0; i < desc.childCount; i++)
            {
                Transform descItem = desc.GetChild(i);
                if (!descItem.gameObject.activeSelf) continue;
                float h = descItem.GetComponent<Text>().preferredHeight;
                (descItem as RectTransform).anchoredPosition3D = new Vector3(20, -height, 0);
                height += Mathf.Abs(-h - 10);
            }
            (desc as RectTransform).sizeDelta = new Vector2(0, height);
            (desc as RectTransform).anchoredPosition3D = Vector3.zero;
        }

        /// <summary>
        /// Picks one of three layouts by itemid. Ids 125 and 182 show money and diamond prices for
        /// price id 1, with a buy button that opens the confirm panel. Ids 145, 211 and 231 show a
        /// tip and a get button that opens the artifact page. Any other id hides both the tip and
        /// the price view.
        /// </summary>
        void DrawPrice()
        {
            if (itemid == 125 || itemid == 182)   //RPK USAS12为购买武器
            {
                ShopInfo shopInfo = getShopInfoByWeaponItem();
                getTip.gameObject.SetActive(false);
                priceView.SetActive(true);
                price.text = shopInfo.getPricebyID(1).ToString();
                price_diamond.text = shopInfo.getDiamonePricebyID(1).ToString();
                getWeaponButton.gameObject.SetActive(false);
                // Listeners are cleared first because this runs on every selection; otherwise one
                // click would open the panel once per earlier selection.
                buyButton.onClick.RemoveAllListeners();
                buyButton.onClick.AddListener(() => ShowBuyPanel(shopInfo.id, 1));
            }
            else if (itemid == 145 || itemid == 211 || itemid == 231)  //AWM和突击步枪和M4A1为获取方式
            {
                getTip.gameObject.SetActive(true);
                priceView.SetActive(false);
                getTip.text = getString(3373);
                getWeaponButton.gameObject.SetActive(true);
                getWeaponButton.GetComponentInChildren<Text>().text = getString(3364);
                getWeaponButton.onClick.RemoveAllListeners();
                getWeaponButton.onClick.AddListener(() => gotoArtifact());
            }
            else     //为尼尔好感度不显示
            {
                getTip.gameObject.SetActive(false);
                priceView.SetActive(false);
            }
        }

        void ShowBuyPanel(int shopId, int buyKind)
        {
            LobbyManager.Instance.Scene.playBtnSound(BtnSounds.MainClick);
            LobbyManager.Instance.Scene.showBuyConfirmPanel(shopId, buyKind, false);
        }

        /// <summary>
        /// Hides all seven slots, then shows one for each '|'-separated buff id in tabIcon. Empty
        /// segments such as the tail of "3|" are skipped, while a non-numeric segment makes
        /// int.Parse throw. Ids with no case are ignored. Slot 3 is shared by three buff types, so
        /// the last of them in the string sets its label.
        /// </summary>
        void DrawPropertiesIcon(TplShopWeaponItem item)
        {
            foreach (GameObject obj in iconInfos)
            {
                obj.SetActive(false);
            }
            string[] items = item.tabIcon.Split('|');   // 解析字符串

            for (int i = 0; i < items.Length; i++)
            {
                if (!string.IsNullOrEmpty(items[i]))
                {
                    int id = int.Parse(items[i]);

                    switch (id)
                    {
                        case (int)TplWeaponBufType.WEAPON_BUF_HIGH_BUGLET_LOSS:
                            iconInfos[0].SetActive(true);
                            break;
                        case (int)TplWeaponBufType.WEAPON_BUF_NIGH_BULLET_LOSS:
                        case (int)TplWeaponBufType.WEAPON_BUF_BULLET_RATE_SPEED:
                            iconInfos[1].SetActive(true);
                            break;
                        case (int)TplWeaponBufType.WEAPON_BUF_ADD_BULLET_NUM:
                            iconInfos[2].SetActive(true);
                            // Shows the weapon's bulletBuffNum as a bonus, e.g. "+5".
                            iconInfos[2].GetComponentInChildren<Text>().text = "+" + item.bulletBuffNum;
                            break;
                        case (int)TplWeaponBufType.WEAPON_BUF_ACC_BULLET_SPEED:
                            iconInfos[3].SetActive(true);
                            iconInfos[3].GetComponentInChildren<Text>().text = getString(2846);
                            break;
                        case (int)TplWeaponBufType.WEAPON_BUF_HEAD_SHOT_ADD_DAMAGE:
                            iconInfos[4].SetActive(true);
                            iconInfos[4].GetComponentInChildren<Text>().text = getString(2979);
                            break;
                        case (int)TplWeaponBufType.WEAPON_BUF_NO_BULLET_FIX:
                            iconInfos[5].SetActive(true);
                            iconInfos[5].GetComponentInChildren<Text>().text = getString(42);
                            break;
                        case (int)TplWeaponBufType.WEAPON_BUF_RANDOM_DAMAGE_RATE:
                            iconInfos[6].SetActive(true);
                            iconInfos[6].GetComponentInChildren<Text>().text = getString(3362);
                            break;
                        case (int)TplWeaponBufType.WEAPON_BUF_ADD_ACCURACY:
                            iconInfos[3].SetActive(true);
                            iconInfos[3].GetComponentInChildren<Text>().text = getString(1427);
                            break;
                        case (int)TplWeaponBufType.WEAPON_BUF_MAGAZINE_AMMO_ADD:
                            iconInfos[3].SetActive(true);
                            iconInfos[3].GetComponentInChildren<Text>().text = getString(2854);
                            break;
                    }
                }
            }

        }


        /// <summary>
        /// Destroys the previous property clones, then draws one line per text id from the list
        /// chosen by itemid. An itemid with no case leaves the list empty, so no lines are drawn.
        /// </summary>
        void DrawHeroWeaponProperties(TplShopWeaponItem item)
        {
            foreach (var i in propertiesItemList)
            {
                GameObject.DestroyImmediate(i);
            }
            propertiesItemList.Clear();

            List<int> properties = new List<int>();
            switch (itemid)
            {
                case 125:
                    properties = rpk_hero_properties;
                    break;
                case 145:
                    properties = awm_hero_properties;
                    break;
                case 182:
                    properties = sandan_hero_properties;
                    break;
                case 211:
                    properties = ak47_hero_properties;
                    break;
                case 231:
                    properties = m4a1_hero_properties;
                    break;
            }

            foreach (var i in properties)
            {
                DrawPropertiesItem(getString(i));
            }
        }

        List<GameObject> propertiesItemList = new List<GameObject>();
        /// <summary>
        /// Clones the hidden DescItem template under the same parent and keeps the clone so the
        /// next redraw can destroy it. Its final position is set later by SortDesc.
        /// </summary>
        void DrawPropertiesItem(string text)
        {
            GameObject go = GameObject.Instantiate(weaponDescItem);
            // Setting parent this way keeps the world position, so the local position and scale
            // are reset on the next lines.
            go.transform.parent = weaponDescItem.transform.parent;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.GetComponentInChildren<Text>().text = text;
            go.SetActive(true);
            propertiesItemList.Add(go);
        }

        List<GameObject> descItemList = new List<GameObject>();
        float height = 0;
        /// <summary>
        /// Destroys the previous supplement clone, then runs each pair of the dictionary chosen by
        /// itemid through DrawIntroduceDescItem. Non-empty results are joined, each followed by
        /// "\n", into one new supplement clone. Example for id 182: key 419 fills desc1, key 2846
        /// fills desc2, and keys 10000 to 10003 become four lines. For an itemid with no case, an
        /// empty clone is made and desc1 and desc2 keep their earlier text.
        /// </summary>
        void DrawIntroduceView()
        {
            foreach (var i in descItemList)
            {
                GameObject.DestroyImmediate(i);
            }
            descItemList.Clear();
            introduceView.SetActive(true);
            Dictionary<int, int> desc = new Dictionary<int, int>();
            switch (itemid)
            {
                case 125:
                    desc = rpk_hero_desc;
                    break;
                case 145:
                    desc = awm_hero_desc;
                    break;
                case 182:
                    desc = sandan_hero_desc;
                    break;
                case 211:
                    desc = ak47_hero_desc;
                    break;
                case 231:
                    desc = m4a1_hero_desc;
                    break;
            }
            string allDesc = "";
            foreach (var i in desc)
            {
                string item = DrawIntroduceDescItem(i.Key, i.Value);
                if (!string.IsNullOrEmpty(item)) item += "\n";
                allDesc += item;
            }
            GameObject go = GameObject.Instantiate(weaponDescSupplement);
            go.transform.parent = weaponDescSupplement.transform.parent;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.GetComponent<Text>().text = allDesc;
            go.SetActive(true);
            descItemList.Add(go);
        }

        /// <summary>
        /// Returns "" when the pair was written into desc1 or desc2, which tells the caller not to
        /// add a line for it.
        /// </summary>
        string DrawIntroduceDescItem(int title, int desc)
        {
            if (title == 419)
            {
                desc1.text = "<color=#FDEA2BFF>【" + getString(3568) + "】</color>" + getString(desc);
                return "";
            }
            else if (title < 10000)
            {
                desc2.text = "<color=#FF8F31FF>【" + getString(title) + "】</color>" + getString(desc);
                return "";
            }
            return getString(desc);
        }

        /// <summary>
        /// Rebuilds the id-to-index map in list order and fills the snap scroll with the weapon
        /// names, starting at position 0. Dictionary.Add throws if the list holds the same id
        /// twice. The listener is replaced rather than added so repeated builds call
        /// RightScrollChange once per change.
        /// </summary>
        void DrawWeaponButtonList()
        {
            weaponButtomDic.Clear();
            string[] name = new string[getHeroWeaponlList().Count];
            int index = 0;
            foreach (TplShopWeaponItem weapon in getHeroWeaponlList())
            {
                weaponButtomDic.Add(weapon.id, index);
                name[index] = weapon.name;
                index++;
            }
            snapScroll.Init(name, 0);
            snapScroll.OnStateChangeEvent.RemoveAllListeners();
            snapScroll.OnStateChangeEvent.AddListener(RightScrollChange);
        }
        /// <summary>
        /// Reverse lookup from list index to weapon id by linear scan. It selects that weapon and
        /// snaps the list to it, and an index with no weapon does nothing.
        /// </summary>
        void RightScrollChange(int subid)
        {
            foreach (var item in weaponButtomDic)
            {
                if (item.Value == subid)
                {
                    WeaponButtonClick(item.Key);
                    snapScroll.JumpToPos(subid);
                    break;
                }
            }
        }

        /// <summary>
        /// Forward lookup from weapon id to list index. An unknown id does nothing.
        /// </summary>
        void RightScrollChangeForWeaponID(int id)
        {
            foreach (var item in weaponButtomDic)
            {
                if (item.Key == id)
                {
                    RightScrollChange(item.Value);
                    break;
                }
            }
        }

        /// <summary>
        /// SetInfo must come first because every later step reads itemid. SwitchClick(true) comes
        /// last so each new weapon opens in weapon mode with the toggle reset.
        /// </summary>
        void WeaponButtonClick(int id)
        {
            SetInfo(id);
            SetEffectPosition();
            ShowHeroWeaponInfo(itemid);
            SwitchClick(true);
        }

        /// <summary>
        /// Only ids 125, 145 and 182 have positions here; any other weapon keeps the lightning
        /// positions from the previous one.
        /// </summary>
        void SetEffectPosition()
        {
            switch (itemid)
            {
                case 125:  //RPK
                    lightning2.transform.localPosition = new Vector3(-154f, 61.4f, 0);
                    lightning3.transform.localPosition = new Vector3(159.3f, 23.3f, 0);
                    break;
                case 145:   //awm hero
                    lightning2.transform.localPosition = new Vector3(-172.2f, 6.5f, 0);
                    lightning3.transform.localPosition = new Vector3(170.6f, 19.5f, 0);
                    break;
                case 182:   //3DAN
                    lightning2.transform.localPosition = new Vector3(-155.2f, 38.4f, 0);
                    lightning3.transform.localPosition = new Vector3(154.2f, 6.4f, 0);
                    break;
            }
        }

        /// <summary>
        /// Set by the "shop_heroweapon" event and cleared by ShowWeaponModel after it is passed on,
        /// so only the first model shown after that event receives true.
        /// </summary>
        bool isFirstShow = false;
        //显示英雄武器动画
        void ShowWeaponModel(int id)
        {
            TplShopWeaponItem item = TplManager.Instance.getShopWeapon()[id];
            LobbyManager.Instance.Scene.Shop3DWeaponView(item.codeName, isFirstShow);
            if (isFirstShow)
            {
                isFirstShow = false;
            }
        }

        void DrawButtonClick(int id)
        {
        }
    }
}
