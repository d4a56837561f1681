/*
 * Shows the lobby shop's detail panel for one weapon, avatar piece or stuff item, and drives its
 * price buttons and purchase requests. Awake indexes every descendant transform by name, caches
 * the panel parts and wires the button listeners. While the panel is enabled, a
 * "shop_weapon_detail" event calls setShopID to resolve the kind and template id, and refreshall
 * then hides every section and rebuilds the one for that kind. Weapons get stat bars, property
 * icons, introduction text and a 3D model shown through the scene; avatars and stuff get
 * description text and icons. showPrice builds up to four price buttons that either send a "buy"
 * remote call or open the scene's confirm panel, and a "buySucceed" event shows the reward panel
 * and rebuilds the prices. The avatar rig's parent position is recorded when the panel opens and
 * put back on disable or destroy.
 */
using UnityEngine;
using System.Collections;
using SSJJ.Model;
using SSJJ.Manager;
using System.Collections.Generic;
using UnityEngine.UI;
using Loader;
using SSJJ;
using SSJJ.Sound;
using SSJJ.Utility;
using SSJJ.Util;
using System.Text;
using DG.Tweening;
namespace SSJJ.Lobby
{
    /// <summary>
    /// Must sit on the root of the detail panel, because Awake finds every part by child name
    /// beneath this transform.
    /// </summary>
    public class ShopWeaponDetailUI : MonoBehaviour
    {
        /// <summary>
        /// Taken from LobbyManager in Awake; it supplies the shop info table, the current shopType
        /// and the 3D weapon view used below.
        /// </summary>
        ShopProxy shopProxy;
        /// <summary>
        /// Every visible label on the panel comes from a numeric language id passed through this
        /// wrapper.
        /// </summary>
        private string getStr(int id)
        {
            return LanguageManager.GetString(id); 
        }
        /// <summary>
        /// Name-to-transform index filled by getAllGameObject; when two descendants share a name,
        /// the one reached first in the walk is the only one getObject can return.
        /// </summary>
        Dictionary<string, Transform> Objects;
        Transform WeaponInfoList;
        Transform TraitView;
        /// <summary>
        /// Filled in Awake from the first nine children of WeaponPropertiesInfo;
        /// DrawWeaponPropertiesIcon addresses these slots by fixed index.
        /// </summary>
        GameObject[] iconInfos = new GameObject[9];
        Transform PriceButtonList;
        ShopInfo shopinfo;
        GameObject WeaponView, AvatarView, ItemView, WeaponInfoView, AvatarInfoView;
        GameObject introduceButton;
        GameObject introduceView;
        GameObject introduceDescItem;
        GameObject priceView;
        GameObject getweapon;
        GameObject traitButton;
        GameObject traitView;
        Button compareBtn;
        GameObject weaponNotBuy;
        GameObject otherNotBuy;
        GameObject weaponProperties;
        /// <summary>
        /// Clones of introduceDescItem made by IntroduceText; they are destroyed and the list
        /// cleared at the start of each IntroduceText call, so repeated refreshes do not stack
        /// rows.
        /// </summary>
        List<GameObject> descItemList = new List<GameObject>();
        GameObject fxgo;
        GameObject weaponNavatar;
        Image wNaButtonm;
        Text weaponText;
        Text avatarText;
        /// <summary>
        /// Phase 0 to 3 of the arrowMove cycle; it wraps back to 0 after phase 3.
        /// </summary>
        int count = 0;
        /// <summary>
        /// The value the trait button passes to ShowTraitView next. ShowTraitView stores the
        /// inverse of what it applied, so starting at true the first press opens the trait view and
        /// the next closes it.
        /// </summary>
        bool isTraitShow = true;
        /// <summary>
        /// A value of 0 or less means the item is shown without a shop entry, so no price view and
        /// the "not bought" description variants are used.
        /// </summary>
        int shopid = 0;
        /// <summary>
        /// Template id of the shown item; while it is 0, refreshall returns without touching the
        /// panel.
        /// </summary>
        int itemid = 0;
        int kind = 0;//1武器2装饰3道具
        /// <summary>
        /// Set by refreshall for weapons and read by SwitchWeaponOrAvatar to get the model code
        /// name.
        /// </summary>
        TplShopWeaponItem currentWeaponInfo;
        /// <summary>
        /// Holds the inverse of the last visibility applied by ShowWeaponIntroduceView.
        /// </summary>
        bool isShowIntroduce = true;
        /// <summary>
        /// Set through IsShowCompareButton from the fourth element of the "shop_weapon_detail"
        /// event. A value of 1 keeps the price view in step with the info view in the toggle
        /// methods, and 0 hides the compare button and starts the avatar slide.
        /// </summary>
        int tab = 0;
        void Awake()
        {
            // Read here, so LobbyManager.Instance and its shopProxy must already exist when this
            // panel awakes.
            shopProxy = LobbyManager.Instance.shopProxy;
            Objects = new Dictionary<string, Transform>();
            // Must run before any getObject or GetObjectComponent call, since both index Objects;
            // an unknown name makes the dictionary lookup throw KeyNotFoundException.
            getAllGameObject(transform);
            WeaponInfoList = GetObjectComponent<Transform>("WeaponInfoList");
            PriceButtonList = GetObjectComponent<Transform>("PriceButtonList");
            TraitView = getObject("TraitView").transform;
            TraitView.gameObject.SetActive(false);
            compareBtn = GetObjectComponent<Button>("CompareButton");
            compareBtn.onClick.AddListener(compareClick);
            compareBtn.GetComponentInChildren<Text>().text = getStr(1555);

            weaponNavatar = getObject("WeaponNAvatarButton");
            // Sliding highlight behind the two tab labels; SwitchClick moves it to the chosen
            // side.
            wNaButtonm = weaponNavatar.transform.FindChild("button").GetComponent<Image>();
            weaponText = weaponNavatar.transform.FindChild("WeaponText").GetComponent<Text>();
            avatarText = weaponNavatar.transform.FindChild("AvatarText").GetComponent<Text>();
            // Each tab label is itself a button and routes to SwitchClick with the side it
            // represents.
            weaponNavatar.transform.FindChild("WeaponText").GetComponent<Button>().onClick.AddListener(() => SwitchClick(true));
            weaponNavatar.transform.FindChild("AvatarText").GetComponent<Button>().onClick.AddListener(() => SwitchClick(false));
            WeaponView = getObject("WeaponView");
            AvatarView = getObject("AvatarView");
            ItemView = getObject("ItemView");
            WeaponInfoView = getObject("WeaponInfoView");
            AvatarInfoView = getObject("AvatarOrStuffInfoView");
            AvatarInfoView.transform.FindChild("Title").GetComponent<Text>().text = getStr(2889);

            priceView = getObject("PriceView");
            // Fallback block that showPrice displays when the entry is off the shelf; its second
            // child is a button leading to the artifact screen through gotoArtifact.
            getweapon = priceView.transform.FindChild("GetWeapon").gameObject;
            getweapon.transform.GetChild(0).GetComponent<Text>().text = getStr(3373);
            getweapon.transform.GetChild(1).GetComponent<Button>().onClick.AddListener(gotoArtifact);
            getweapon.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = getStr(3364);

            introduceView = getObject("WeaponIntroduceView");
            introduceView.GetComponent<Image>().enabled = true;
            // Template row that IntroduceText clones once per description line; it is kept
            // inactive so the template itself never shows.
            introduceDescItem = introduceView.transform.FindChild("Text/Scroll View/Viewport/Content/Item").gameObject;
            introduceDescItem.SetActive(false);
            introduceButton = getObject("IntroduceButton");
            weaponProperties = getObject("WeaponPropertiesInfo");
            // Requires WeaponPropertiesInfo to have at least nine children, otherwise GetChild
            // fails for the missing index.
            for (int i = 0; i < iconInfos.Length; ++i)
            {
                iconInfos[i] = weaponProperties.transform.GetChild(i).gameObject;
                iconInfos[i].SetActive(false);
            }
            weaponProperties.SetActive(false);
            traitButton = getObject("TraitButton");
            // Closing the introduction first also re-shows WeaponInfoView, and on tab 1 the price
            // view. The trait view is then toggled using isTraitShow.
            traitButton.GetComponent<Button>().onClick.AddListener(delegate()
            {
                ShowWeaponIntroduceView(false);
                ShowTraitView(isTraitShow);
            });
            traitView = getObject("TraitView");
            // The Image is enabled but made fully transparent, so the overlay keeps a graphic
            // without drawing anything; clicking anywhere on it closes the trait view through the
            // listener below.
            traitView.GetComponent<Image>().enabled = true;
            traitView.GetComponent<Image>().color = new Color(1, 1, 1, 0);
            UGUIEventListener.Get(traitView).onClick = delegate(GameObject go)
            {
                // Going through ShowTraitView resets isTraitShow to true, so the trait button
                // opens the view again on its next press.
                ShowTraitView(false);

            };
            weaponNotBuy = getObject("weaponNotBuyDteail");
            otherNotBuy = getObject("AvatarOrStuffNotBuyDetail");
        }

        /// <summary>
        /// Hands navigation to the scene UI's artifact entry; the panel itself is not changed here.
        /// </summary>
        private void gotoArtifact()
        {
            LobbyManager.Instance.Scene.UI.onClickArtifact();

        }

        /// <summary>
        /// Fills the introduction view according to the weapon's color tier. Tier 3 gets a purple
        /// rich-text header, the description, and one cloned row per piece of a second localized
        /// text. Tiers 2 and 1 get only a different localized header before the description. For
        /// any other color value the view is activated but its text is left as it was.
        /// </summary>
        private void IntroduceText()
        {
            introduceView.SetActive(true);
            foreach (GameObject ago in descItemList)
                Destroy(ago);
            descItemList.Clear();
            string Descriptionstr = "";
            Model.TplShopWeaponItem temp = TplManager.Instance.getShopWeapon()[itemid];
            if (temp.color == 3)
            {
                Descriptionstr = Descriptionstr + "<color=#D74CFFFF>" + getStr(2980) + "</color>";
                Descriptionstr += temp.description;
                introduceView.transform.FindChild("Text").GetComponent<Text>().text = Descriptionstr;
                // description2 must hold an integer language id, or int.Parse throws. The
                // localized text is split on '|'; for example "a|b||c" gives three rows because
                // empty pieces are skipped.
                string[] desList = getStr(int.Parse(temp.description2)).Split('|');
                foreach (string si in desList)
                {
                    if (string.IsNullOrEmpty(si))
                        continue;
                    GameObject go = Instantiate(introduceDescItem) as GameObject;

                    // After reparenting under the content node, the local position and scale are
                    // reset so the clone starts from a neutral transform instead of the template's
                    // world placement.
                    go.transform.parent = introduceDescItem.transform.parent;
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localScale = Vector3.one;

                    go.transform.FindChild("Image/Text").GetComponent<Text>().text = si;
                    go.SetActive(true);
                    descItemList.Add(go);
                }
            }
            else if (temp.color == 2)
            {
                Descriptionstr += getStr(3565);
                Descriptionstr += temp.description;
                introduceView.transform.FindChild("Text").GetComponent<Text>().text = Descriptionstr;
            }
            else if (temp.color == 1)
            {
                Descriptionstr += getStr(3733);
                Descriptionstr += temp.description;
                introduceView.transform.FindChild("Text").GetComponent<Text>().text = Descriptionstr;
            }
        }


        /// <summary>
        /// Starts endless effects on the weapon view. The left and right masks slide 442.5 units
        /// outward over 2 s and restart each loop, the highlight fades to transparent and back
        /// every 2 s, and arrowMove is scheduled every 0.34 s starting immediately.
        /// </summary>
        private void fx()
        {
            fxgo = WeaponView.transform.FindChild("FX").gameObject;
            fxgo.transform.FindChild("left/mask").transform.DOLocalMoveX(-442.5f, 2f).SetLoops(-1);
            fxgo.transform.FindChild("right/mask").transform.DOLocalMoveX(442.5f, 2f).SetLoops(-1);
            fxgo.transform.FindChild("highlight").GetComponent<Image>().DOColor(new Color(1, 1, 1, 0f), 2f).SetLoops(-1, LoopType.Yoyo);
            arrow1 = fxgo.transform.FindChild("arrow1/Image");
            arrow2 = fxgo.transform.FindChild("arrow2/Image");
            arrow3 = fxgo.transform.FindChild("arrow3/Image");
            this.InvokeRepeating("arrowMove", 0, 0.34f);
        }
        Transform arrow1, arrow2, arrow3;
        /// <summary>
        /// Steps the three arrows through four fixed offsets. At phase 0, arrows 1 and 2 sit 21.6
        /// units left and arrow 3 sits 44.3 units left. The offsets halve roughly each step until
        /// all three reach zero at phase 3, so one full cycle takes 4 × 0.34 = 1.36 s.
        /// </summary>
        private void arrowMove()
        {
            Vector3 o1 = Vector3.zero;
            Vector3 o2 = Vector3.zero;
            switch (count)
            {
                case 0:
                    o1 = Vector3.left * 21.6f; o2 = Vector3.left * 44.3f;
                    break;
                case 1:
                    o1 = Vector3.left * 10.6f; o2 = Vector3.left * 22.3f;
                    break;
                case 2:
                    o1 = Vector3.left * 5.7f; o2 = Vector3.left * 11.4f;
                    break;
                case 3:
                    o1 = Vector3.zero; o2 = Vector3.zero;
                    break;
            }
            arrow1.localPosition = o1;
            arrow2.localPosition = o1;
            arrow3.localPosition = o2;
            count++;
            // count runs 1, 2, 3 and is then reset to 0 on the fourth call.
            if (count < 4)
                return;
            else count = 0;
        }
        private void Setfx(GameObject go)
        {
        }
        /// <summary>
        /// The trait view and the introduction are shown alternately: showing one hides the other,
        /// and outside tab 1 the price view is also hidden. The inverse of isShow is stored so the
        /// trait button alternates.
        /// </summary>
        private void ShowTraitView(bool isShow)
        {
            if (tab == 1)
            {
                introduceView.SetActive(!isShow);
            }
            else
            {
                priceView.SetActive(false);
                introduceView.SetActive(!isShow);
            }
            traitView.SetActive(isShow);
            isTraitShow = !isShow;
        }
        /// <summary>
        /// The introduction replaces WeaponInfoView. On tab 1 the price view follows
        /// WeaponInfoView; on other tabs this method hides the price view in both directions.
        /// </summary>
        private void ShowWeaponIntroduceView(bool isShow)
        {
            if (tab == 1)
            {
                WeaponInfoView.SetActive(!isShow);
                priceView.SetActive(!isShow);
                introduceView.SetActive(isShow);
            }
            else
            {
                WeaponInfoView.SetActive(!isShow);
                priceView.SetActive(false);
                introduceView.SetActive(isShow);
            }
            isShowIntroduce = !isShow;
        }
        /// <summary>
        /// With id greater than 0, the kind and template id come from shopProxy.allShopInfo[id] and
        /// the kind and tid arguments are ignored. Otherwise the arguments are used directly; for
        /// example setShopID(0, 2, 15) shows avatar template 15 with no price view. refreshall then
        /// rebuilds the panel.
        /// </summary>
        public void setShopID(int id, int kind, int tid)
        {
            shopid = id;
            if (id > 0)
            {
                shopinfo = shopProxy.allShopInfo[id];
                this.kind = shopinfo.kind;
                itemid = shopinfo.itemId;
            }
            else
            {
                this.kind = kind;
                itemid = tid;
            }
            refreshall();
        }

        /// <summary>
        /// Saves the shop record and pushes WeaponShop2 as the state to come back to. The compare
        /// screen's parameters, item id and 2, are assigned before GotoUISync is called.
        /// </summary>
        private void compareClick()
        {
            shopProxy.PushRecord();
            LobbyManager.Instance.Scene.pushState(LobbyState.WeaponShop2);
            LobbyManager.Instance.Scene.gotoScenePara = new int[] { itemid, 2 };
            LobbyManager.Instance.Scene.GotoUISync(LobbyState.Compare);
        }
        /// <summary>
        /// Moves the highlight to x = -30.5 for the weapon side or +30.5 for the avatar side. The
        /// active label is drawn at size 28 in white and the inactive one at size 24 in a muted
        /// color parsed from hex. The matching 3D view is then applied through
        /// SwitchWeaponOrAvatar.
        /// </summary>
        private void SwitchClick(bool isWeapon)
        {
            if (isWeapon)
            {
                wNaButtonm.transform.localPosition = new Vector3(-30.5f, 0, 0);
                weaponText.fontSize = 28;
                weaponText.color = Color.white;
                avatarText.fontSize = 24;
                Color color;
                ColorUtility.TryParseHtmlString("#8D7F72FF", out color);
                avatarText.color = color;
                SwitchWeaponOrAvatar(true);
            }
            else
            {
                wNaButtonm.transform.localPosition = new Vector3(30.5f, 0, 0);
                avatarText.fontSize = 28;
                avatarText.color = Color.white;
                weaponText.fontSize = 24;
                Color color;
                ColorUtility.TryParseHtmlString("#8D7F72FF", out color);
                weaponText.color = color;
                SwitchWeaponOrAvatar(false);
            }
        }
        /// <summary>
        /// Weapon side: hides the proxy's 3D weapon view, asks the scene for the weapon-only model
        /// and shows the trait button. Avatar side: closes the scene's shop weapon, and for kind 1
        /// shows the proxy's 3D view of currentWeaponInfo while hiding the 2D icon and the trait
        /// button. currentWeaponInfo must already be set when this runs.
        /// </summary>
        private void SwitchWeaponOrAvatar(bool isWeapon)
        {
            if (isWeapon)
            {
                shopProxy.Hide3DWeaponView();
                LobbyManager.Instance.Scene.ShowWeaponOnly(currentWeaponInfo.codeName, 129.592f);
                traitButton.SetActive(true);
            }
            else
            {
                LobbyManager.Instance.Scene.closeShopWeapon();
                if (kind == 1)
                {
                    shopProxy.Shop3DWeaponView(currentWeaponInfo.codeName, true);
                    WeaponView.transform.FindChild("WeaponIcon").gameObject.SetActive(false);
                    traitButton.SetActive(false);
                }
            }
        }
        /// <summary>
        /// Rebuilds the whole panel for the current kind and itemid. Every section and the 3D
        /// weapon view are hidden first, so nothing from the previous item lingers. Then only the
        /// parts for kind 1, 2 or 3 are re-enabled and filled.
        /// </summary>
        private void refreshall()
        {
            if (itemid == 0)
                return;
            // The price view exists only for shop entries; previews without a shop id hide it.
            if (shopid > 0)
                showPrice();
            else priceView.SetActive(false);

            WeaponView.SetActive(false);
            AvatarView.SetActive(false);
            ItemView.SetActive(false);
            WeaponInfoView.SetActive(false);
            AvatarInfoView.SetActive(false);
            introduceView.SetActive(false);
            introduceButton.SetActive(false);
            traitButton.SetActive(false);
            traitView.SetActive(false);
            weaponProperties.SetActive(false);
            weaponNotBuy.SetActive(false);
            otherNotBuy.SetActive(false);
            weaponNavatar.SetActive(false);
            shopProxy.Hide3DWeaponView();
            if (kind == 1)
            {
                Setfx(WeaponView);
                WeaponView.SetActive(true);
                WeaponInfoView.SetActive(true);
                weaponProperties.SetActive(true);
                weaponNavatar.SetActive(true);
                ShowParaInfo();
                Model.TplShopWeaponItem item = TplManager.Instance.getShopWeapon()[itemid];
                Text weaponText = WeaponView.transform.FindChild("Text").GetComponent<Text>();
                weaponText.gameObject.SetActive(false);
                getObject("WeaponName").transform.GetChild(0).GetComponent<Image>().gameObject.SetActive(false);
                // The trait button is offered for tiers above 1, and the badge under WeaponName
                // (child 0) only for tier 3; both were hidden just above.
                if (item.color > 1)
                {
                    traitButton.SetActive(true);
                }
                if (item.color == 3)
                {
                    getObject("WeaponName").transform.GetChild(0).GetComponent<Image>().gameObject.SetActive(true);
                }
                Image image = GetObjectComponent<Image>("WeaponIcon");
                // The 2D icon stays inactive here. When a sprite exists it is set to native size,
                // fitted by SpriteProvider into a 400 by 130 box and scaled 1.5 times.
                image.gameObject.SetActive(false);
                Sprite sp = SpriteProvider.getSprite(1, item.id);
                if (sp != null)
                {
                    image.sprite = sp;
                    image.SetNativeSize();
                    SpriteProvider.setImageSize(image, new Vector2(400,130), true);
                    image.transform.localScale = Vector3.one * 1.5f;
                }
                LobbyManager.Instance.Scene.ShowWeaponOnly(item.codeName, 129.592f);
                getObject("WeaponName").transform.GetChild(1).GetComponent<Text>().text = item.name;
                DrawWeaponPropertiesIcon(item);
                // IntroduceText re-activates introduceView, so a weapon opens with its
                // introduction visible even though it was hidden above.
                IntroduceText();
                // Must be assigned before SwitchClick, because SwitchWeaponOrAvatar reads
                // currentWeaponInfo for the model code name.
                currentWeaponInfo = item;
                SwitchClick(true);
            }
            else if (kind == 2)
            {
                Setfx(AvatarView);
                AvatarView.SetActive(true);
                // Shop entries write their description into AvatarInfoView; previews write it into
                // otherNotBuy.
                if (shopid > 0)
                {
                    AvatarInfoView.SetActive(true);
                    showDetailInfo();
                }
                else
                {
                    otherNotBuy.SetActive(true);
                    showOtherDetailInfo();
                }
                TplShopAvatar item = TplManager.Instance.getShopAvatar()[itemid];
                RawImage image = GetObjectComponent<RawImage>("AvatarIcon");
                Image BO = image.transform.parent.FindChild("Icon").GetComponent<Image>();
                // Both avatar types hide the 2D images and set the name. Type 1 starts the scene's
                // refresh coroutine with the template id, and type 2 resolves an accessory name
                // through the proxy first. The coroutines run on this component, so they stop if
                // its GameObject is deactivated or destroyed.
                if (item.type == 1)
                {
                    image.gameObject.SetActive(false);
                    BO.gameObject.SetActive(false);
                    getObject("AvatarName").transform.GetChild(0).GetComponent<Text>().text = item.name;
                    StartCoroutine(LobbyManager.Instance.Scene. refreshShopWeaponAatar(itemid));
                }
                else if (item.type == 2)
                {
                    image.gameObject.SetActive(false);
                    BO.gameObject.SetActive(false);
                    getObject("AvatarName").transform.GetChild(0).GetComponent<Text>().text = item.name;
                    StartCoroutine(LobbyManager.Instance.Scene.revertShopToLobby2(shopProxy.getAccessoryNameById(itemid)));
                }
            }
            else if (kind == 3)
            {
                Setfx(ItemView);
                ItemView.SetActive(true);
                if (shopid > 0)
                {
                    AvatarInfoView.SetActive(true);
                    showDetailInfo();
                }
                else
                {
                    otherNotBuy.SetActive(true);
                    showOtherDetailInfo();
                }
                TplShopStuffItem item = TplManager.Instance.getShopStuffItem()[itemid];
                // Listed items use ItemRawIcon, placed by the sprite's pivot and moved to y = 88
                // for item 58 or y = 185 for the others. All other items use ItemIcon at scale 1,
                // fitted into 400 by 130.
                if (itemid == 53 || itemid == 57 || itemid == 58)//全屏道具
                {
                    Image image = GetObjectComponent<Image>("ItemRawIcon");
                    image.gameObject.SetActive(true);
                    GetObjectComponent<Image>("ItemIcon").gameObject.SetActive(false);
                    Sprite sp = SpriteProvider.getSprite(3, item.id);
                    if (sp != null)
                    {
                        image.sprite = sp;
                    }
                    // SetNativeSize runs whether or not a new sprite was found, so it sizes
                    // whatever sprite the image already holds.
                    image.SetNativeSize();
                    SpriteProvider.setImagePivotFromSprite(image);
                    if (itemid == 58)
                    {
                        image.transform.localPosition = new Vector3(0, 88, 0);
                    }
                    else
                    {
                        image.transform.localPosition = new Vector3(0, 185, 0);
                    }
                }
                else
                {
                    Image image = GetObjectComponent<Image>("ItemIcon");
                    image.gameObject.SetActive(true);
                    GetObjectComponent<Image>("ItemRawIcon").gameObject.SetActive(false);
                    Sprite sp = SpriteProvider.getSprite(3, item.id);
                    image.transform.localScale = Vector3.one;
                    if (sp != null)
                    {
                        image.sprite = sp;
                        image.SetNativeSize();
                        SpriteProvider.setImageSize(image, new Vector2(400, 130), true);
                    }
                }
                getObject("ItemName").transform.GetChild(0).GetComponent<Text>().text = item.name;
            }
        }
        /// <summary>
        /// Hides all nine slots, then reads tabIcon as '|'-separated integer codes. For example
        /// "1|7|20" enables slot 0, slot 2 labelled "+" plus bulletBuffNum, and slot 5 with a
        /// localized label. Codes 2 and 3 share slot 1, while codes 4, 5, 6, 21, 22 and unlisted
        /// values enable nothing. A piece that is not an integer makes int.Parse throw.
        /// </summary>
        private void DrawWeaponPropertiesIcon(TplShopWeaponItem item)
        {
            foreach (GameObject go in iconInfos)
                go.SetActive(false);
            string[] tabIcons = item.tabIcon.Split('|');
            for (int i = 0; i < tabIcons.Length; ++i)
            {
                if (!string.IsNullOrEmpty(tabIcons[i]))
                {
                    switch (int.Parse(tabIcons[i]))
                    {
                        case 1://无限子弹
                            iconInfos[0].SetActive(true);
                            break;
                        case 2://无穿甲
                        case 3://双蛋
                            iconInfos[1].SetActive(true);
                            break;
                        case 7://子弹补充
                            iconInfos[2].SetActive(true);
                            iconInfos[2].GetComponentInChildren<Text>().text = "+" + item.bulletBuffNum;
                            break;
                        case 16:// 持续补充
                            iconInfos[4].SetActive(true);
                            iconInfos[4].GetComponentInChildren<Text>().text = getStr(1978);
                            break;
                        case 17://多段击
                            iconInfos[8].SetActive(true);
                            iconInfos[8].GetComponentInChildren<Text>().text = getStr(3061);
                            break;
                        case 18://双倍伤害
                            iconInfos[6].SetActive(true);
                            iconInfos[6].GetComponentInChildren<Text>().text = getStr(3021);
                            break;
                        case 19://持续击
                            iconInfos[7].SetActive(true);
                            iconInfos[7].GetComponentInChildren<Text>().text = getStr(3022);
                            break;
                        case 20://范围攻击
                            iconInfos[5].SetActive(true);
                            iconInfos[5].GetComponentInChildren<Text>().text = getStr(3023);
                            break;
                        case 23://随机
                            iconInfos[3].SetActive(true);
                            iconInfos[3].GetComponentInChildren<Text>().text = getStr(3347);
                            break;
                        case 4:
                            break;
                        case 5:
                            break;
                        case 6:
                            break;
                        case 21:
                            break;
                        case 22:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Looks up the shared base template by kind and template id, and writes its description,
        /// preceded by a newline, into AvatarInfoView.
        /// </summary>
        private void showDetailInfo()
        {
            TplShopBase temp = TplManager.Instance.getBaseInfoByTypeAndTid(kind, itemid);
            AvatarInfoView.transform.Find("Text").GetComponent<Text>().text = "\n" + temp.description;
        }
        /// <summary>
        /// Same lookup as showDetailInfo, written into the description of the "not bought" block
        /// instead.
        /// </summary>
        private void showOtherDetailInfo()
        {
            TplShopBase temp = TplManager.Instance.getBaseInfoByTypeAndTid(kind, itemid);
            otherNotBuy.transform.Find("Text").GetComponent<Text>().text = "\n" + temp.description;
        }
        /// <summary>
        /// Fills the stat rows of WeaponInfoList. desnums holds label ids and parans holds bar
        /// values; both are read at indexes 1 to 6 and mapped to children 0 to 5, and a zero label
        /// id hides its row. For types 1 and 2 the rows are power, penetrate, limitCycle, accurate,
        /// weight and stability, plus the bullet row in child 6. Type 3 shows scope in the fourth
        /// row and drops the sixth, and type 4 shows only power and scope.
        /// </summary>
        private void ShowParaInfo()
        {
            TplShopWeaponItem item = TplManager.Instance.getShopWeapon()[itemid];
            float[] x = { item.power, item.limitCycle, item.accurate, item.weight, item.stability, item.penetrate, item.scope };
            int[] desnums = null;
            float[] parans = null;
            if (item.type == 1 || item.type == 2)
            {
                desnums = new int[] { 146, 666, 667, 668, 669, 670, 671 };
                parans = new float[] { 0, x[0], x[5], x[1], x[2], x[3], x[4] };
                Transform reload = WeaponInfoList.GetChild(6);
                reload.GetComponent<Text>().text = "【" + getStr(146) + "】";
                reload.gameObject.SetActive(true);
                Text reload_bullet = reload.Find("Text").GetComponent<Text>();
                // Shown as current bullets in green and the maximum in gold, for example 30/90.
                reload_bullet.text = "<color=#2DC91EFF>" + item.bullet.ToString() + "</color>" + "<color=#F4BE1DFF>/" + item.bulletMax + "</color>";
            }
            else if (item.type == 3)
            {
                desnums = new int[] { 0, 666, 667, 668, 672, 670, 0 };
                parans = new float[] { 0, x[0], x[5], x[1], x[6], x[3], 0 };
                WeaponInfoList.GetChild(6).gameObject.SetActive(false);
            }
            else if (item.type == 4)
            {
                desnums = new int[] { 0, 666, 672, 0, 0, 0, 0 };
                parans = new float[] { 0, x[0], x[6], 0, 0, 0, 0 };
                WeaponInfoList.GetChild(6).gameObject.SetActive(false);
            }

            for (int i = 1; i <= 6; ++i)
            {
                Transform TGt = WeaponInfoList.GetChild(i - 1);
                if (desnums[i] == 0)
                {
                    TGt.gameObject.SetActive(false);
                    continue;
                }
                TGt.GetComponent<Text>().text = "【" + getStr(desnums[i]) + "】";
                // Each stat is taken as a value out of 100; for example a power of 75 fills 0.75
                // of the bar.
                TGt.Find("Bar").GetComponent<Image>().fillAmount = parans[i] / 100;
            }
        }
        /// <summary>
        /// Shows the price view. An entry whose onShelf is 0 swaps the button list for the
        /// getweapon link and stops. Otherwise the first four children of PriceButtonList map to
        /// price slots 1 to 4, and children past getPriceLength are hidden. For shopType 1 or 2 the
        /// slots are also filtered by duration: shopType 1 with a recommend containing "7" keeps
        /// only slots whose time is 0, and otherwise only slots of time 3 or 7 remain, so times {3,
        /// 7, 30, 0} in shopType 2 show the first two.
        /// </summary>
        private void showPrice()
        {
            priceView.SetActive(true);
            if (shopinfo.onShelf == 0)
            {
                PriceButtonList.gameObject.SetActive(false);
                getweapon.SetActive(true);
                return;
            }
            PriceButtonList.gameObject.SetActive(true);
            getweapon.SetActive(false);
            for (int i = 0; i < 4; i++)
            {
                Transform go = PriceButtonList.GetChild(i);
                if (i >= shopinfo.getPriceLength())
                {
                    go.gameObject.SetActive(false);
                    continue;
                }
                int shoptype = (int)shopProxy.shopType;
                if (shoptype == 1 || shoptype == 2)
                {
                    int t = shopinfo.getTimebyID(i + 1);
                    if (shoptype == 1 && shopinfo.recommend.Contains(7.ToString()))
                    {
                        if (t != 0)
                        {
                            go.gameObject.SetActive(false);
                            continue;
                        }
                    }
                    else
                    {
                        if (t != 3 && t != 7)
                        {
                            go.gameObject.SetActive(false);
                            continue;
                        }
                    }
                }
                go.gameObject.SetActive(true);
                go.Find("TimeIcon").GetComponent<Text>().text = shopinfo.getTimeStrbyID(i + 1);
                RectTransform priceRt = go.Find("Price").GetComponent<RectTransform>();
                Text price = go.Find("Price/Text").GetComponent<Text>();
                Image icon1 = go.Find("Price/Icon").GetComponent<Image>();
                Image icon2 = go.Find("PriceDiamond/Text/Icon").GetComponent<Image>();
                Text priceDiamond = go.Find("PriceDiamond/Text").GetComponent<Text>();

                Text line = go.Find("Line").GetComponent<Text>();

                Button btn = go.Find("buybtn").GetComponent<Button>();
                btn.gameObject.SetActive(true);
                btn.image.enabled = true;
                btn.GetComponentInChildren<Text>().text = getStr(339);
                // Buttons are reused across rebuilds, so old listeners are removed before new ones
                // are added; otherwise a click after a "buySucceed" refresh would fire several
                // purchases.
                btn.onClick.RemoveAllListeners();
                // Fresh locals are declared inside the loop for the closures to capture, so each
                // button keeps its own slot number instead of the shared loop variable's final
                // value.
                int buyChannel = 1;
                int timeNumber = i + 1;
                // Price text and click handlers are set only for shopType 0; for other shop types
                // this method adds no listener to the buy button.
                if (shoptype == 0)//商城有2中购买方式
                {
                    icon1.rectTransform.sizeDelta = new Vector2(21f, 22.1f);
                    price.text = shopinfo.getPricebyID(i + 1).ToString();
                    // GP-priced entry: a single centered price with the GP icon and no second
                    // price or line; the click buys directly through channel 1.
                    if (shopinfo.priceType == 2)
                    {
                        priceRt.localPosition = new Vector3(0, 31.5f, 0);
                        icon2.enabled = false;
                        priceDiamond.enabled = false;
                        line.enabled = false;
                        icon1.sprite = AssetManager.GetSprite("Scenes/scene_lobby_asset", "GP");
                        buyChannel = 1;
                        btn.onClick.AddListener(delegate()
                        {
                            BuyButtonClick(shopinfo.id, timeNumber, buyChannel);
                        });
                    }
                    else if (shopinfo.priceType == 5 && shopinfo.id != 284)
                    {
                        priceRt.localPosition = new Vector3(-54, 31.5f, 0);
                        icon1.sprite = AssetManager.GetSprite("Scenes/scene_lobby_asset", "Money");
                        icon2.enabled = true;
                        priceDiamond.enabled = true;
                        line.enabled = true;
                        icon2.sprite = AssetManager.GetSprite("Scenes/scene_lobby_asset", "Gold");
                        icon2.rectTransform.sizeDelta = new Vector2(28.6f, 23.524f);
                        priceDiamond.text = shopinfo.getDiamonePricebyID(i + 1).ToString();
                        int buyKind = i + 1;
                        btn.onClick.AddListener(delegate()
                        {
                            ShowBuyPanel(shopinfo.id, buyKind);
                        });
                    }
                    else if (shopinfo.priceType == 5 && shopinfo.id == 284)
                    {
                        priceRt.localPosition = new Vector3(-10, 31.5f, 0);
                        icon1.sprite = AssetManager.GetSprite("Scenes/scene_lobby_asset", "Money");
                        icon2.enabled = false;
                        priceDiamond.enabled = false;
                        line.enabled = false;
                        buyChannel = 1;
                        btn.onClick.AddListener(delegate()
                        {
                            BuyButtonClick(shopinfo.id, timeNumber, buyChannel);
                        });
                    }
                }
                // saleType 2 replaces the duration label with the numeric time followed by the
                // localized unit string.
                if (shopinfo.saleType == 1)
                {
                    go.Find("TimeIcon").GetComponent<Text>().text = ((shopinfo.getTimeStrbyID(i + 1)).ToString());
                }
                else if (shopinfo.saleType == 2)
                {
                    go.Find("TimeIcon").GetComponent<Text>().text = shopinfo.getTimebyID(i + 1).ToString() + getStr(8);
                }
                // Hides the buy button when the user already holds this avatar in an entry whose
                // expiredTime is 0. For kind 3 the same check against stuffs applies only to the
                // three listed shop ids.
                if (kind == 2)
                {
                    
                    foreach (KeyValuePair<long, StorageBean> item2 in LobbyManager.Instance.userInfo.avatars)
                    {
                        if (item2.Value.tid == itemid && item2.Value.expiredTime == 0)
                        {
                            btn.gameObject.SetActive(false);
                            break;
                        }
                    }
                }else if(kind==3){
                    if(shopid==132||shopid==136||shopid==137){//轮盘 抽奖 基金
                        foreach (KeyValuePair<long, StorageBean> item2 in LobbyManager.Instance.userInfo.stuffs)
                        {
                            if (item2.Value.tid == itemid && item2.Value.expiredTime == 0)
                            {
                                btn.gameObject.SetActive(false);
                                break;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Plays the click sound and asks the scene to open its confirm panel for this shop id and
        /// price slot.
        /// </summary>
        void ShowBuyPanel(int shopId, int buyKind)
        {
            LobbyManager.Instance.Scene.playBtnSound(BtnSounds.MainClick);
            LobbyManager.Instance.Scene.showBuyConfirmPanel(shopId, buyKind, false);
        }

        /// <summary>
        /// Re-reads the entry and the slot's price. For a direct buy it checks GP or money and
        /// shows the scene's shortage dialog without sending anything; a price equal to the balance
        /// passes because the check is strict. Otherwise it opens the loading overlay and calls
        /// "buy" with shop id, 1, slot and channel. The overlay is closed when "buySucceed"
        /// arrives.
        /// </summary>
        void BuyButtonClick(int id, int timeNumber, int buyChannel)
        {
            ShopInfo shopInfo = shopProxy.allShopInfo[id];
            int price = shopInfo.getPricebyID(timeNumber);
            UserInfo ushopInfo = LobbyManager.Instance.userInfo;
            //1表示直接购买
            if (buyChannel == 1)
            {
                if (shopInfo.priceType == 2 && price > ushopInfo.gp)
                {
                    LobbyManager.Instance.Scene.dontHavaEnoughGP();
                    return;
                }
                if (shopInfo.priceType == 5 && price > ushopInfo.money)
                {
                    LobbyManager.Instance.Scene.dontHavaEnoughMoney();
                    return;
                }
            }
            CommonManager.Instance.openLoading(5);
            ArrayList arr1 = new ArrayList();
            arr1.Add(id);
            arr1.Add(1);
            arr1.Add(timeNumber);
            arr1.Add(buyChannel);
            LobbyManager.Instance.callRemote("buy", arr1);
        }
        /// <summary>
        /// Refreshes 0.5 s after start through CoroutineTaskManager; if no item has been set by
        /// then, refreshall returns at once.
        /// </summary>
        void Start()
        {
            MonoSingleton<CoroutineTaskManager>.Instance.WaitSecondTodo(delegate ()
            {
                refreshall();
            }, 0.5f);
        }
        /// <summary>
        /// Puts the avatar rig back where SetAvatarPos found it; if SetAvatarPos never ran,
        /// AvatarPos is still Vector3.zero.
        /// </summary>
        void OnDestroy()
        {
            LobbyManager.Instance.Scene.AvatarDjd.transform.parent.localPosition = AvatarPos;
        }
        private TplShopWeaponItem getShopWeapon(int id)
        {
            return TplManager.Instance.getShopWeapon()[id];
        }
        /// <summary>
        /// Receives events while the component is enabled. "shop_weapon_detail" carries an
        /// ArrayList of four boxed ints: shop id, kind, template id and tab. setShopID runs first,
        /// then the compare button and avatar position are set from the tab.
        /// </summary>
        private void eventHandler(string name, object args)
        {
            if (name == "shop_weapon_detail")
            {
                ArrayList value = args as ArrayList;
                setShopID((int)value[0], (int)value[1], (int)value[2]);
                IsShowCompareButton((int)value[3]);
                SetAvatarPos((int)value[3]);
            }
            // The int array holds balance, channel, slot, shop id and template id. For saleType 1
            // the slot's time is multiplied by 24 and passed in the third argument, otherwise it
            // is passed in the fourth. Prices are then rebuilt so ownership checks can hide buy
            // buttons.
            if (name == "buySucceed")
            {
                CommonManager.Instance.closeLoading();
                int[] buyDataArray = args as int[];
                int userBalance = buyDataArray[0];
                int buyChannel = buyDataArray[1];
                int timeNumber = buyDataArray[2];
                int shopId = buyDataArray[3];
                int itemTid = buyDataArray[4];
                ShopInfo shopInfo = shopProxy.getShopinfoById(shopId);
                int time = shopInfo.getTimebyID(timeNumber);
                if (shopInfo.saleType == 1)
                {
                    LobbyManager.Instance.Scene.showGetNewThingPanel(itemTid, userBalance, time * 24, 0, buyChannel);
                }
                else
                {
                    LobbyManager.Instance.Scene.showGetNewThingPanel(itemTid, userBalance, 0, time, buyChannel);
                }
                showPrice();

            }
            if (name == "refreshWelfareShopGoods")
                showPrice();

        }
        Vector3 AvatarPos;
        /// <summary>
        /// Records the rig position before any move so OnDisable and OnDestroy can restore it. Only
        /// tab 0 starts the slide and closes the loading overlay.
        /// </summary>
        public void SetAvatarPos(int tab)
        {
            AvatarPos = LobbyManager.Instance.Scene.AvatarDjd.transform.parent.localPosition;
            if (tab == 0)
            {
                StartCoroutine(moveAvatarPos());
                CommonManager.Instance.closeLoading();
            }
        }
        /// <summary>
        /// Moves the rig's parent left by 1 unit per second until x is at most 129.28, then sets x
        /// to exactly 129.28. Starting from x = 130.28, this takes about one second; a rig already
        /// left of that line is moved right onto it.
        /// </summary>
        IEnumerator moveAvatarPos()
        {
            Transform AvatarTransform = LobbyManager.Instance.Scene.AvatarDjd.transform.parent;
            Vector3 moveSpeed = new Vector3(1, 0, 0);
            while (AvatarTransform.localPosition.x > 129.28f)
            {
                AvatarTransform.localPosition -= moveSpeed * Time.deltaTime;
                yield return null;
            }
            AvatarTransform.localPosition = new Vector3(129.28f, AvatarTransform.localPosition.y, AvatarTransform.localPosition.z);
            yield break;
        }
        /// <summary>
        /// Stores the tab for the toggle methods; the compare button is hidden only on tab 0.
        /// </summary>
        private void IsShowCompareButton(int tab)
        {
            this.tab = tab;
            if (tab == 0)
            {
                compareBtn.gameObject.SetActive(false);
            }
            else if (tab == 2)
            {
                compareBtn.gameObject.SetActive(true);
            }
            else
            {
                compareBtn.gameObject.SetActive(true);
            }
        }
        /// <summary>
        /// Subscribes only while enabled, so events raised while the panel is inactive are not
        /// seen.
        /// </summary>
        void OnEnable()
        {
            EventManager.Instance.Event += eventHandler;
        }
        /// <summary>
        /// Besides unsubscribing, closes the scene's shop weapon and restores the rig position, so
        /// leaving the panel undoes its scene changes.
        /// </summary>
        void OnDisable()
        {
            LobbyManager.Instance.Scene.closeShopWeapon();
            LobbyManager.Instance.Scene.AvatarDjd.transform.parent.localPosition = AvatarPos;
            EventManager.Instance.Event -= eventHandler;
        }
        /// <summary>
        /// Depth-first walk in which each node is indexed before its children. A name already
        /// present is not overwritten, so the root and earlier branches take priority over later
        /// duplicates.
        /// </summary>
        void getAllGameObject(Transform t)
        {
            if (!Objects.ContainsKey(t.name))
                Objects[t.name] = t;
            for (int i = 0; i < t.childCount; ++i)
            {
                getAllGameObject(t.GetChild(i));
            }
        }
        /// <summary>
        /// Throws KeyNotFoundException for an unknown name; the name must match a descendant
        /// exactly.
        /// </summary>
        T GetObjectComponent<T>(string name)
        {
            return Objects[name].GetComponent<T>();
        }
        GameObject getObject(string name)
        {
            CanvasRenderer c = new CanvasRenderer();
            GameObject go = Objects[name].gameObject;
            return go;
        }
    }

}
