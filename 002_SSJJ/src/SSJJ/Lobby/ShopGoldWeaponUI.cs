/*
 * Drives the lobby's gold-weapon shop panel: a snap-scrolling list of gold weapons on the right,
 * and for the selected one its icon, tag icons, property rows, stat bars, an introduction text,
 * trait and suit overlays, and a switch between the 2D icon and a 3D model. Everything starts from
 * the "shop_goldweapon" event: eventHandler builds the button list once, maps the requested weapon
 * id to a list index, and RightScrollChange hands the id to WeaponButtonClick, which redraws every
 * section from the shop weapon template. currentWeaponId is the shared state that the compare,
 * introduce, stat and 3D-view code read. Awake must run first, because it finds every child
 * object, wires the buttons and starts the looping tweens.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using DG.Tweening;
using Loader;
using SSJJ.Data;
using SSJJ.Manager;
using SSJJ.Model;
using SSJJ.UI;
using SSJJ.Utility;
using UnityEngine;
using UnityEngine.UI;

namespace SSJJ.Lobby
{
    /// <summary>
    /// Awake caches the UI children by path, and most other methods assume those fields are set.
    /// </summary>
    public class ShopGoldWeaponUI : MonoBehaviour
    {
        /// <summary>
        /// Turns a language table id into display text; every label in this panel goes through it.
        /// </summary>
        private string getString(int id)
        {
            return LanguageManager.GetString(id);
        }

        /// <summary>
        /// Returns the gold weapons in the order that DrawWeaponButtonList uses to assign list
        /// indices.
        /// </summary>
        private List<TplShopWeaponItem> getGoldWeaponlList()
        {
            return shopProxy.GetGoldWeaponList();
        }

        private ShopProxy shopProxy;

        GameObject weaponButtonList;
        SnapScrollText snapScroll;
        GameObject weaponView;
        /// <summary>
        /// Holds slots for the tag icons under IconInfoList, filled by index in Awake.
        /// DrawPropertiesIcon turns them on by tag.
        /// </summary>
        GameObject[] iconInfos = new GameObject[10];
        GameObject weaponInfoView;
        GameObject weaponInfoItem;
        Button compareButton;
        Button getWeaponButton;
        GameObject introduceView;
        GameObject suitView;
        Button suitButton;
        GameObject circle;
        GameObject fx;
        GameObject traitButton;
        GameObject traitView;
        DragEventHandler dragHandler;
        /// <summary>
        /// Maps a gold weapon id to its position in the snap scroll list, so lookups work by id and
        /// by index. An empty map means the list has not been built yet.
        /// </summary>
        Dictionary<int, int> weaponButtomDic = new Dictionary<int, int>();
        List<int> weaponIdList = new List<int>();
        /// <summary>
        /// The weapon whose details are on screen. compareClick, DrawIntroduceView, ShowParaInfo
        /// and the avatar view read it.
        /// </summary>
        int currentWeaponId = 0;
        bool isOpen = true;
        /// <summary>
        /// Item counts for the suit tiers; each one names a "Suit"+n child under suitView.
        /// </summary>
        int[] nums = new int[] { 2, 3, 4 };
        /// <summary>
        /// Set when the show event arrives and cleared after ShowWeaponModel passes it on once.
        /// </summary>
        bool isFirstShow = false;
        /// <summary>
        /// Property rows cloned from weaponInfoItem; they are kept here so the next redraw can
        /// destroy them.
        /// </summary>
        List<GameObject> propertiesItemList = new List<GameObject>();
        bool isShowIntroduce = true;

        /// <summary>
        /// Accepts a color with or without a leading '#', so "FFE698FF" and "#FFE698FF" parse the
        /// same. The TryParseHtmlString result flag is not checked.
        /// </summary>
        private Color html2Color(string html)
        {
            if (!html.StartsWith("#"))
            {
                html = "#" + html;
            }

            Color color;
            ColorUtility.TryParseHtmlString(html, out color);
            return color;
        }

        void Awake()
        {
            // Starts loading the lobby UI bundle as a coroutine; the rest of Awake goes on in the
            // same frame without waiting for it.
            StartCoroutine(AssetManager.LoadBundle("Scenes/scene_lobby_lobbyui"));

            shopProxy = LobbyManager.Instance.shopProxy;
            weaponButtonList = transform.FindChild("Main/WeaponButtonList").gameObject;
            snapScroll = weaponButtonList.transform.FindChild("SnapScrollText").GetComponent<SnapScrollText>();

            // Moving the button list to the last sibling draws it above the other Main children.
            weaponButtonList.transform.SetAsLastSibling();

            weaponView = transform.FindChild("Main/WeaponView").gameObject;
            weaponInfoView = transform.FindChild("Main/WeaponInfoView").gameObject;
            var iconInfosObj = weaponInfoView.transform.FindChild("IconInfoList").gameObject;
            // IconInfoList needs at least ten children, because GetChild is called for indices 0
            // to 9.
            for (int i = 0; i < 10; i++)
            {
                iconInfos[i] = iconInfosObj.transform.GetChild(i).gameObject;
            }
            weaponInfoItem = weaponInfoView.transform.FindChild("Scroll View/Viewport/Content/WeaponInfoItem").gameObject;
            // The template row stays hidden; DrawPropertiesItem clones it and activates only the
            // clones.
            weaponInfoItem.SetActive(false);
            compareButton = transform.FindChild("Main/CompareButton").GetComponent<Button>();
            compareButton.onClick.AddListener(compareClick);
            compareButton.GetComponentInChildren<Text>().text = getString(1555);

            getWeaponButton = transform.FindChild("Main/GetWeaponButton").GetComponent<Button>();
            getWeaponButton.GetComponentInChildren<Text>().text = getString(2894);

            introduceView = transform.FindChild("Main/IntroduceView").gameObject;
            suitView = transform.FindChild("Main/SuitView").gameObject;
            // Clicking anywhere on the open suit overlay closes it.
            UGUIEventListener.Get(suitView).onClick = (go) => IsShowSuitView(false);

            suitView.transform.FindChild("Tital").GetComponent<Text>().text = getString(2896);
            suitView.transform.FindChild("Text").GetComponent<Text>().text = "(" + getString(2897) + ")";
            suitView.transform.FindChild("Suit2/Tital").GetComponent<Text>().text = getString(2898);
            suitView.transform.FindChild("Suit2/DesText").GetComponent<Text>().text = getString(2913);
            suitView.transform.FindChild("Suit3/Tital").GetComponent<Text>().text = getString(2900);
            suitView.transform.FindChild("Suit3/DesText").GetComponent<Text>().text = getString(2901);
            suitView.transform.FindChild("Suit4/Tital").GetComponent<Text>().text = getString(2902);
            suitView.transform.FindChild("Suit4/DesText").GetComponent<Text>().text = getString(2903);

            suitButton = transform.FindChild("Main/SuitButton").GetComponent<Button>();
            // Toggles the suit overlay; IsShowSuitView needs circle and fx, which GoldBGFX sets at
            // the end of Awake.
            suitButton.onClick.AddListener(() =>
            {
                IsShowSuitView(!suitView.activeSelf);
            });
            suitButton.GetComponentInChildren<Text>().text = getString(2893);
            // Fades the glow image toward opaque white over one second and back, looping without
            // end, so the suit button pulses.
            suitButton.transform.FindChild("fx").GetComponent<Image>().DOColor(new Color(1, 1, 1, 1), 1).SetLoops(-1, LoopType.Yoyo);

            traitButton = transform.FindChild("Main/TraitButton").gameObject;
            // The lambda reads traitView when clicked, so it is fine that traitView is assigned a
            // few lines below.
            traitButton.GetComponent<Button>().onClick.AddListener(() =>
            {
                ShowTraitView(!traitView.activeSelf);
            });

            traitView = transform.FindChild("Main/TraitView").gameObject;
            traitView.SetActive(false);
            // Clicking the open trait overlay closes it, and ShowTraitView brings back the
            // property list and introduction.
            UGUIEventListener.Get(traitView).onClick = (go) =>
            {
                ShowTraitView(false);
            };

            WeaponInfoList = weaponInfoView.transform.FindChild("WeaponInfoList");



            //武器与装备切换
            weaponNavatar = transform.FindChild("Main/WeaponNAvatarButton").gameObject;
            wNaButtonm = weaponNavatar.transform.FindChild("button").GetComponent<Image>();
            weaponText = weaponNavatar.transform.FindChild("WeaponText").GetComponent<Text>();
            avatarText = weaponNavatar.transform.FindChild("AvatarText").GetComponent<Text>();
            weaponNavatar.transform.FindChild("WeaponText").GetComponent<Button>().onClick.AddListener(()=>SwitchClick(true));
            weaponNavatar.transform.FindChild("AvatarText").GetComponent<Button>().onClick.AddListener(()=>SwitchClick(false));


            // Subscribes to the global event bus; OnDestroy removes this handler.
            EventManager.Instance.Event += new EventDelegate(eventHandler);

            // Sets fx and circle as well as starting the background loops, so it has to run before
            // the suit overlay is toggled.
            GoldBGFX();
        }


        private GameObject weaponNavatar;
        private Image wNaButtonm;
        private Text weaponText;
        private Text avatarText;
        /// <summary>
        /// Local position of the lobby avatar's parent, saved when the panel is shown and written
        /// back in OnDisable and OnDestroy.
        /// </summary>
        Vector3 AvatarPos;
        Transform WeaponInfoList;

        /// <summary>
        /// 武器与装备的切换响应
        /// </summary>
        void SwitchClick(bool isWeapon)
        {
            // Slides the selector to -30.5 or +30.5 on x. The chosen label becomes 28pt white and
            // the other 24pt #8D7F72FF, and then the matching view is switched in.
            if (isWeapon)
            {
                wNaButtonm.transform.localPosition = new Vector3(-30.5f, 0, 0);

                weaponText.fontSize =28;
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
        /// 武器与装备视图的切换
        /// </summary>
        /// <param name="isWeapon"></param>
        private void SwitchWeaponOrAvatar(bool isWeapon)
        {
            // Weapon mode hides the 3D model and shows the flat icon, trait and suit buttons and
            // background FX. Avatar mode does the reverse and shows the current weapon's 3D model
            // by its template codeName.
            if (isWeapon)
            {
                shopProxy.Hide3DWeaponView();
                weaponView.transform.FindChild("WeaponIcon").gameObject.SetActive(true);
                traitButton.SetActive(true);
                suitButton.gameObject.SetActive(true);
                weaponView.transform.FindChild("FX").gameObject.SetActive(true);
            }
            else
            {
                var s = TplManager.Instance.getShopWeapon()[currentWeaponId];
                shopProxy.Shop3DWeaponView(s.codeName, true);
                weaponView.transform.FindChild("WeaponIcon").gameObject.SetActive(false);
                traitButton.SetActive(false);
                suitButton.gameObject.SetActive(false);
                weaponView.transform.FindChild("FX").gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Slides the button list to x 583.4 when given true and to 469 when given false, over
        /// 0.3s. The isOpen field is set to the opposite of the argument.
        /// </summary>
        void ShowThirdButtonList(bool isOpen)
        {
            if (isOpen)
            {
                weaponButtonList.transform.DOLocalMoveX(583.4f, 0.3f);
                this.isOpen = false;
            }
            else
            {
                weaponButtonList.transform.DOLocalMoveX(469, 0.3f);
                this.isOpen = true;
            }
        }

        /// <summary>
        /// Showing traits hides the property scroll and introduction. Hiding traits shows them
        /// again. The suit overlay is closed in both cases.
        /// </summary>
        void ShowTraitView(bool isShow)
        {
            suitView.SetActive(false);
            weaponInfoView.transform.FindChild("Scroll View").gameObject.SetActive(!isShow);
            introduceView.SetActive(!isShow);
            traitView.SetActive(isShow);
        }

        void GoldBGFX()
        {
            fx = transform.FindChild("Main/WeaponView/FX").gameObject;
            circle = transform.FindChild("Main/WeaponView/FX/Circle").gameObject;
            Image[] imgs = circle.GetComponentsInChildren<Image>();
            // sign flips before each use, so the first image turns -360°, the second +360°, and so
            // on, each taking 4 seconds and looping forever.
            int sign = 1;
            foreach (var item in imgs)
            {
                sign = sign * (-1);
                item.transform.DOLocalRotate(new Vector3(0, 0, 360 * sign), 4, RotateMode.FastBeyond360).SetLoops(-1);
            }
            Transform netUpMask = transform.FindChild("Main/WeaponView/FX/NetUpMask");
            Transform netDwonMask = transform.FindChild("Main/WeaponView/FX/NetDownMask");
            // Both masks move to their target y over 2 seconds and restart, which is DOTween's
            // default loop type, giving a repeating sweep.
            netUpMask.DOLocalMoveY(60, 2).SetLoops(-1);
            netDwonMask.DOLocalMoveY(6, 2).SetLoops(-1);

        }

        private void compareClick()
        {
            // The record is pushed and WeaponShop2 is put on the state stack before leaving, so
            // returning from the compare screen can come back here.
            shopProxy.PushRecord();
            LobbyManager.Instance.Scene.pushState(LobbyState.WeaponShop2);
            // The compare screen gets the current weapon id and the value 2. This is set before
            // GotoUISync.
            LobbyManager.Instance.Scene.gotoScenePara = new int[] { currentWeaponId, 2 };
            LobbyManager.Instance.Scene.GotoUISync(LobbyState.Compare, 0, false);
        }

        void IsShowSuitView(bool isShow)
        {
            // The spinning circle is shared by both views. When the suit overlay opens it is moved
            // into suitView at (-211, 80.5) as the first sibling, so it draws behind the suit
            // content. On close it goes back into fx at y -25 as the last sibling.
            if (isShow)
            {
                circle.transform.SetParent(suitView.transform);
                circle.transform.localPosition = new Vector3(-211, 80.5f, 0);
                circle.transform.SetAsFirstSibling();
                // Tier highlighting is worked out again each time the overlay opens, so it follows
                // the current bag contents.
                DrawGoldSuitInfo();
            }
            else
            {
                circle.transform.SetParent(fx.transform);
                circle.transform.localPosition = Vector3.down * 25;
                circle.transform.SetAsLastSibling();

            }
            introduceView.SetActive(!isShow);
            weaponInfoView.transform.FindChild("Scroll View").gameObject.SetActive(!isShow);
            traitView.SetActive(false);
            suitView.SetActive(isShow);
        }

        void DrawGoldSuitInfo()
        {
            // num is the most gold weapons found in any one bag. A tier is lit when its count is
            // at most num. For example, num = 3 lights Suit2 and Suit3 and greys Suit4, and num =
            // 0 greys all three.
            int num = GoldSuitEffect();
            for (int i = 0; i < nums.Length; i++)
            {
                if (nums[i] > num)
                {
                    DrawSuitItem(nums[i], false);
                }
                else if (nums[i] <= num)
                {
                    DrawSuitItem(nums[i], true);
                }

            }
        }

        /// <summary>
        /// 绘制武器套装效果
        /// </summary>
        /// <param name="number">on 件黄金成就套装</param>
        /// <param name="isHighlight">显示方式：true 高亮,false置灰</param>
        void DrawSuitItem(int number, bool isHighlight = false)
        {
            // Expects a child named "Suit"+number that contains a "Line" child. Grey components
            // are added the first time and reused afterwards.
            GameObject item = suitView.transform.FindChild("Suit" + number).gameObject;
            Text[] texts = item.GetComponentsInChildren<Text>();
            List<Grey> greyList = new List<Grey>();
            var grey = item.GetComponent<Grey>() ?? item.AddComponent<Grey>();
            greyList.Add(grey);

            grey = item.transform.FindChild("Line").GetComponent<Grey>() ?? item.transform.FindChild("Line").gameObject.AddComponent<Grey>();
            greyList.Add(grey);



            // Highlighting turns the Grey effects off and recolors texts by object name. Greying
            // turns the Grey effects on and uses muted colors. "Tital" texts must carry an Outline
            // component.
            if (isHighlight)
            {
                for (int i = 0; i < greyList.Count; i++)
                {
                    greyList[i].enabled = false;
                }
                for (int i = 0; i < texts.Length; i++)
                {
                    if (texts[i].gameObject.name == "Tital")
                    {
                        texts[i].color = html2Color("#FFE698FF");
                        texts[i].gameObject.GetComponent<Outline>().effectColor = html2Color("#1D1D1DFF");
                    }
                    else if (texts[i].gameObject.name == "DesText")
                    {
                        texts[i].color = html2Color("#FFFFFFFF");
                    }
                    else if (texts[i].gameObject.name == "Tag")
                    {
                        // The Tag text changes its string as well as its color, so a tier's label
                        // shows whether it is active.
                        texts[i].text = getString(2863);
                        texts[i].color = html2Color("#F0D491FF");
                    }
                    else
                    {
                        texts[i].color = UnityEngine.Color.white;
                    }
                }
            }
            else
            {
                for (int i = 0; i < greyList.Count; i++)
                {
                    greyList[i].enabled = true;
                }
                for (int i = 0; i < texts.Length; i++)
                {
                    if (texts[i].gameObject.name == "Tital")
                    {
                        texts[i].color = html2Color("#F1F1F1FF");
                        texts[i].gameObject.GetComponent<Outline>().effectColor = html2Color("#1D1D1DFF");
                    }
                    else if (texts[i].gameObject.name == "DesText")
                    {
                        texts[i].color = html2Color("#9E9E9EFF");
                    }
                    else if (texts[i].gameObject.name == "Tag")
                    {
                        texts[i].text = getString(2864);
                        texts[i].color = html2Color("#9E9E9EFF");
                    }
                    else
                    {
                        texts[i].color = UnityEngine.Color.white;
                    }
                }


            }
        }

        /// <summary>
        /// Counts the gold weapons in the six weapon and grenade slots of each bag and keeps the
        /// highest count. For example, bags holding 2 and 3 give 3 and not 5.
        /// </summary>
        int GoldSuitEffect()
        {
            int num = 0;
            int count = 0;
            for (int i = 0; i < LobbyManager.Instance.userInfo.bagBeanVec.Count; i++)
            {
                count = 0;
                // Each bagBeanVec entry is cast to BagBean.
                BagBean bean = LobbyManager.Instance.userInfo.bagBeanVec[i] as BagBean;
                count += IsGoldWeapon(bean.masterWeapon);
                count += IsGoldWeapon(bean.secondaryWeapon);
                count += IsGoldWeapon(bean.closedWeapon);
                count += IsGoldWeapon(bean.boom1);
                count += IsGoldWeapon(bean.boom2);
                count += IsGoldWeapon(bean.boom3);
                if (count > num)
                {
                    num = count;
                }
            }
            return num;
        }

        /// <summary>
        /// Returns 1 or 0 so that the result can be added straight into a slot count.
        /// </summary>
        int IsGoldWeapon(long l)
        {
            // A slot id of 0 is an empty slot and counts 0 without any lookup.
            if (l != 0)
            {
                // storageMap is keyed by the slot id as a string. The item counts only if its shop
                // template has color 5 and its expiredTime is 0.
                var storageBean = LobbyManager.Instance.userInfo.storageMap["" + l] as StorageBean;
                var gold = TplManager.Instance.getShopWeapon()[storageBean.tid];
                if (gold.color == 5 && storageBean.expiredTime == 0)
                {
                    return 1;
                }
            }
            return 0;
        }

        void eventHandler(string name, object args)
        {

            // The event arguments are an ArrayList with the weapon id at index 0 and the tab at
            // index 1. An id of 0 means the first gold weapon.
            if (name == "shop_goldweapon")
            {
                // Set before the view is drawn so that the next ShowWeaponModel call gets true.
                isFirstShow = true;
                ArrayList arrayParam = args as ArrayList;
                ShowGoldWeapon((int)arrayParam[0]);
                SetAvatarPos((int)arrayParam[1]);
            }

        }
        public void SetAvatarPos(int tab)
        {
            // The position is saved on every show event, including ones for other tabs, so
            // OnDisable always has a position to restore.
            AvatarPos = LobbyManager.Instance.Scene.AvatarDjd.transform.parent.localPosition;
            if (tab == 0)
            {
                // Only tab 0 slides the avatar and closes the loading screen.
                StartCoroutine(moveAvatarPos());
                CommonManager.Instance.closeLoading();
            }
        }
        private IEnumerator moveAvatarPos()
        {
            var avatar = LobbyManager.Instance.Scene.AvatarDjd.transform.parent;
            var dirc = new Vector3(1, 0, 0);
            // Each frame x goes down by Time.deltaTime, which is one unit per second. Starting at
            // x 131.28 it reaches 129.28 after about 2 seconds and then snaps exactly onto it. A
            // start at or below 129.28 only snaps.
            while (avatar.localPosition.x > 129.28F)
            {

                avatar.localPosition -= dirc * Time.deltaTime;
                yield return null;
            }
            avatar.localPosition = new Vector3(129.28F, avatar.localPosition.y, avatar.localPosition.z);

        }
        void Start()
        {

        }

        void OnEnable()
        {

        }

        void OnDisable()
        {
            // Puts the avatar back where it was before this panel moved it.
            LobbyManager.Instance.Scene.AvatarDjd.transform.parent.localPosition = AvatarPos;
        }

        void OnDestroy()
        {
            LobbyManager.Instance.Scene.AvatarDjd.transform.parent.localPosition = AvatarPos;
            // A new delegate built from the same method and target counts as equal, so this
            // removes the handler that Awake added.
            EventManager.Instance.Event -= new EventDelegate(eventHandler);


        }

        void ShowGoldWeapon(int id)
        {
            // The list is built only once; later events reuse the existing id-to-index map.
            if (!(weaponButtomDic.Count > 0))
            {
                DrawWeaponButtonList();
            }
            if (id == 0)
            {
                id = getGoldWeaponlList()[0].id;
            }

            // An id that is not in the gold list matches no entry, and the view is left as it was.
            RightScrollChangeForWeaponID(id);
        }

        void ShowGoldWeaponInfo(int id)
        {
            suitView.SetActive(false);
            weaponInfoView.transform.FindChild("Scroll View").gameObject.SetActive(true);//显示属性
            // The weapon view stops taking raycasts, so clicks reach whatever is under it.
            weaponView.GetComponent<Image>().raycastTarget = false;
            Image img = weaponView.transform.FindChild("WeaponIcon").GetComponent<Image>();
            TplShopWeaponItem item = TplManager.Instance.getShopWeapon()[id];
            img.sprite = item.getSprite();
            img.SetNativeSize();
            // The sprite is set to its native pixel size and then scaled to 1.3, so the icon's
            // size depends on the sprite.
            img.transform.localScale = Vector3.one * 1.3f;

            Text weaponName = weaponView.transform.FindChild("WeaponName/Text").GetComponent<Text>();
            weaponName.text = item.name;

            //iconInfo
            DrawPropertiesIcon(item);

            //summary
            DrawGoldWeaponProperties(item);
        }

        void DrawPropertiesIcon(TplShopWeaponItem item)
        {
            // All icons are cleared first, so tags from the previous weapon do not stay visible.
            foreach (GameObject go in iconInfos)
            {
                go.SetActive(false);
            }

            // tabIcon is a '|'-separated list of numeric tags. Empty entries, such as one after a
            // trailing '|', are skipped, and int.Parse throws on any other non-numeric entry. For
            // example, "1|7|" turns on slot 0 and slot 2, and slot 2 reads "+" plus bulletBuffNum.
            string[] tags = item.tabIcon.Split('|');
            for (int i = 0; i < tags.Length; i++)
            {
                if (!string.IsNullOrEmpty(tags[i]))
                {
                    switch (int.Parse(tags[i]))
                    {
                        case 1:
                            iconInfos[0].SetActive(true);
                            break;
                        // Tags 2 and 3 share slot 1.
                        case 2:
                        case 3:
                            iconInfos[1].SetActive(true);
                            break;
                        case 7:
                            iconInfos[2].SetActive(true);
                            iconInfos[2].GetComponentInChildren<Text>().text = "+" + item.bulletBuffNum;
                            break;
                        case 16:
                            iconInfos[4].SetActive(true);
                            iconInfos[4].GetComponentInChildren<Text>().text = getString(1978);
                            break;
                        case 17:
                            iconInfos[8].SetActive(true);
                            iconInfos[8].GetComponentInChildren<Text>().text = getString(3061);
                            break;
                        case 18:
                            iconInfos[6].SetActive(true);
                            iconInfos[6].GetComponentInChildren<Text>().text = getString(3021);
                            break;
                        case 19:
                            iconInfos[7].SetActive(true);
                            iconInfos[7].GetComponentInChildren<Text>().text = getString(3022);
                            break;
                        case 20:
                            iconInfos[5].SetActive(true);
                            iconInfos[5].GetComponentInChildren<Text>().text = getString(3023);
                            break;
                        case 23:
                            iconInfos[9].SetActive(true);
                            iconInfos[9].GetComponentInChildren<Text>().text = getString(3347);
                            break;
                        default://4,5,6,21,22
                            break;
                    }

                }
            }
        }

        void DrawGoldWeaponProperties(TplShopWeaponItem item)
        {

            // Rows from the previous weapon are destroyed before the new ones are added, so
            // redrawing does not pile up rows.
            for (int i = 0; i < propertiesItemList.Count; i++)
            {
                GameObject.Destroy(propertiesItemList[i]);
            }

            propertiesItemList.Clear();
            // Row 1000 is always first. Weapon id 34 also gets row 1001, and then each tag gets a
            // row in tabIcon order.
            DrawPropertiesItem(1000);

            if (item.id == 34)
            {
                DrawPropertiesItem(1001);
            }
            string[] tags = item.tabIcon.Split('|');
            for (int i = 0; i < tags.Length; i++)
            {
                if (!string.IsNullOrEmpty(tags[i]))
                {
                    DrawPropertiesItem(int.Parse(tags[i]), item.bulletBuffNum);
                }
            }
        }

        /// <summary>
        /// Builds the row text for a tag, and para2 only feeds tag 7. Tag 2, the tags in the
        /// default branch, and any text that comes back empty make no row.
        /// </summary>
        void DrawPropertiesItem(int para1, int para2 = 0)
        {
            string str = "";
            GameObject item;
            switch (para1)
            {
                case 1:
                    str = getString(2820);
                    break;
                case 2:
                    break;
                case 3:
                    str = getString(2919);
                    break;
                case 7:
                    str = getString(2867) + " " + para2;
                    break;
                case 16:
                    str = getString(2871) + "：" + getString(2875);
                    break;
                case 17:
                    str = getString(2871) + "：" + getString(2874);
                    break;
                case 18:
                    str = getString(2871) + "：" + getString(2873);
                    break;
                case 19:
                    str = getString(2871) + "：" + getString(2872);
                    break;
                case 20:
                    str = getString(2870);//有冲击波
                    break;
                case 23:
                    str = getString(3395);//有减速
                    break;
                case 1000:
                    str = getString(2868);
                    break;
                case 1001:
                    str = getString(2869);
                    break;
                default://4,5,6,21,22
                    break;
            }
            if (str != "")
            {
                // Each clone goes under the template's parent with position zero and unit scale,
                // and is tracked for the next cleanup.
                item = GameObject.Instantiate(weaponInfoItem);
                item.transform.parent = weaponInfoItem.transform.parent;
                item.transform.localPosition = Vector3.zero;
                item.transform.localScale = Vector3.one;
                item.GetComponentInChildren<Text>().text = str;
                item.SetActive(true);
                propertiesItemList.Add(item);
            }

        }




        /// <summary>
        /// Given false, this hides the introduction and property scroll and sets isShowIntroduce to
        /// true. Given true, it fills the introduction from the current weapon's template and sets
        /// the flag to false.
        /// </summary>
        void DrawIntroduceView(bool isShow)
        {
            introduceView.SetActive(isShow);
            weaponInfoView.transform.FindChild("Scroll View").gameObject.SetActive(isShow);
            if (!isShow)
            {
                introduceView.SetActive(false);
                isShowIntroduce = true;
            }
            else
            {
                isShowIntroduce = false;
                var weaponItem = TplManager.Instance.getShopWeapon()[currentWeaponId];
                // A missing template returns early after both views have been shown but before any
                // text is filled in.
                if (weaponItem == null)
                {
                    return;
                }
                else
                {
                    introduceView.SetActive(true);
                    introduceView.transform.FindChild("DescTitle1").GetComponent<Text>().text = "<color=#FBE058FF>【" + getString(3569) + "】</color>" + weaponItem.description;
                    string title = "";
                    string des = "";
                    string[] tags = weaponItem.tabIcon.Split('|');
                    // title and des are declared outside the loop, so the first tag from 16 to 20
                    // decides the effect text. For example, "7|18|16" stops at 18.
                    for (int i = 0; i < tags.Length; i++)
                    {
                        if (!string.IsNullOrEmpty(tags[i]))
                        {
                            switch (int.Parse(tags[i]))
                            {
                                case 16:
                                    title = getString(2875);//狙击
                                    des = getString(2877);
                                    break;
                                case 17:
                                    title = getString(2874);//导弹
                                    des = getString(2880);
                                    break;
                                case 18:
                                    title = getString(2873);//爆能(火焰)
                                    des = getString(2878);
                                    break;
                                case 19:
                                    title = getString(2872);//电磁
                                    des = getString(2879);
                                    break;
                                case 20:
                                    title = getString(2876);
                                    des = getString(2881);
                                    break;
                            }
                            if (title != "")
                            {
                                break;
                            }
                        }
                    }
                    Text effectText = introduceView.transform.FindChild("DescTitle2").GetComponent<Text>();
                    // A weapon with none of those tags hides the second description line instead
                    // of showing an empty heading.
                    if (title != "")
                    {
                        effectText.gameObject.SetActive(true);
                        effectText.text = "<color=#FC9E4FFF>【" + title + "】</color>" + des;
                    }
                    else
                    {
                        effectText.gameObject.SetActive(false);
                    }
                }
            }
        }

        void DrawWeaponButtonList()
        {
            weaponButtomDic.Clear();
            // The loop order sets each index, and the snap scroll starts at index 0. Ids must be
            // unique, because Dictionary.Add throws on a repeat.
            string[] weaponList = new string[getGoldWeaponlList().Count];
            int i = 0;
            foreach (var item in getGoldWeaponlList())
            {
                weaponButtomDic.Add(item.id, i);
                weaponList[i] = NameModify(item.name);
                i++;
            }
            snapScroll.Init(weaponList, 0);
            // Existing listeners are removed before adding, so rebuilding the list does not fire
            // RightScrollChange more than once.
            snapScroll.OnStateChangeEvent.RemoveAllListeners();
            snapScroll.OnStateChangeEvent.AddListener(RightScrollChange);
        }

        void RightScrollChangeForWeaponID(int id)
        {
            foreach (var item in weaponButtomDic)
            {
                if (item.Key == id)
                {
                    RightScrollChange(item.Value);
                }
            }
        }

        /// <summary>
        /// The snap scroll reports an index. The matching weapon id is found, the weapon is drawn,
        /// and the scroll is moved to that index so that id-based calls line up with the list.
        /// </summary>
        void RightScrollChange(int subid)
        {
            foreach (var item in weaponButtomDic)
            {
                if (item.Value == subid)
                {
                    WeaponButtonClick(item.Key);
                    snapScroll.JumpToPos(subid);
                    // This runs after WeaponButtonClick, whose DrawIntroduceView(true) set the
                    // flag to false, so the flag ends up true.
                    isShowIntroduce = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Shortens a name to about 8 width units. A character counts 1 when its byte count under
        /// Encoding.Default equals its string length, and 2 otherwise. Characters are kept until
        /// the running count reaches 8, including the one that reaches it, and "..." is added only
        /// when the full name is wider than 8. For example, "ABCDEFGHIJ" becomes "ABCDEFGH...",
        /// while an 8-unit name is kept whole.
        /// </summary>
        private string NameModify(string str)
        {
            int chinaCount = 0;
            string txt = "";
            bool flag = false;
            foreach (char c in str)
            {
                string tempChar = c.ToString();
                if (tempChar.Length == Encoding.Default.GetByteCount(tempChar))
                    chinaCount++;
                else
                    chinaCount += 2;
                if (!flag)
                    txt += tempChar;
                if (chinaCount >= 8)
                    flag = true;
            }
            if (chinaCount > 8)
                txt += "...";
            return txt;
        }

        /// <summary>
        /// The order matters. The 3D view and suit overlay are closed first, which also returns the
        /// circle to fx. Then the icon, get button, introduction and stats are drawn for the new
        /// id, and SwitchClick(true) puts the toggle back to weapon mode.
        /// </summary>
        void WeaponButtonClick(int id)
        {
            if (currentWeaponId != id)
            {
                currentWeaponId = id;
            }
            shopProxy.Hide3DWeaponView();
            IsShowSuitView(false);
            ShowGoldWeaponInfo(id);
            SetButtonClickEvent(id);
            DrawIntroduceView(true);
            ShowParaInfo();
            SwitchClick(true);

        }



        void ShowParaInfo()
        {
            // Stats are read from the template of currentWeaponId, so WeaponButtonClick sets that
            // id before this is called.
            int c = currentWeaponId;
            var item = TplManager.Instance.getShopWeapon()[c];
            float[] itemPara = new float[7];
            itemPara[0] = item.power;
            itemPara[1] = item.limitCycle;
            itemPara[2] = item.accurate;
            itemPara[3] = item.weight;
            itemPara[4] = item.stability;
            itemPara[5] = item.penetrate;
            itemPara[6] = item.scope;

            int[] typeId = null;
            float[] typePara = null;
            // Each type picks string ids and values for rows 1 to 6, which go to children 0 to 5
            // of WeaponInfoList, and index 0 is skipped. A string id of 0 hides that row. Types 1
            // and 2 show power, penetrate, limitCycle, accurate, weight and stability, and child 6
            // shows bullet/bulletMax.
            if (item.type == 1 || item.type == 2)
            {
                typeId = new int[] { 146, 666, 667, 668, 669, 670, 671 };
                typePara = new float[] { 0, itemPara[0], itemPara[5], itemPara[1], itemPara[2], itemPara[3], itemPara[4] };

                //弹夹容量
                Transform trans1 = WeaponInfoList.GetChild(6);
                trans1.GetComponent<Text>().text = "【" + getString(146) + "】";
                trans1.gameObject.SetActive(true);
                Text text = trans1.Find("Text").GetComponent<Text>();
                text.text = "<color=#2DC91EFF>" + item.bullet.ToString() + "</color><color=#F4BE1DFF>/" + item.bulletMax + "</color>";
            }
            else if (item.type == 3)
            {
                // Type 3 shows power, penetrate, limitCycle, scope and weight, and hides the last
                // stat row and the magazine row.
                typeId = new int[] { 0, 666, 667, 668, 672, 670, 0 };
                typePara = new float[] { 0, itemPara[0], itemPara[5], itemPara[1], itemPara[6], itemPara[3], 0 };

                WeaponInfoList.GetChild(6).gameObject.SetActive(false);
            }
            else if (item.type == 4)
            {
                // Type 4 shows only power and scope.
                typeId = new int[] { 0, 666, 672, 0, 0, 0, 0 };
                typePara = new float[] { 0, itemPara[0], itemPara[6], 0, 0, 0, 0 };

                WeaponInfoList.GetChild(6).gameObject.SetActive(false);
            }
            for (int i = 1; i <= 6; i++)
            {
                Transform trans = WeaponInfoList.GetChild(i - 1);
                if (typeId[i] == 0)
                    trans.gameObject.SetActive(false);
                else
                {
                    trans.gameObject.SetActive(true);
                    trans.GetComponent<Text>().text = "【" + getString(typeId[i]) + "】";
                    // Bars assume values on a 0 to 100 scale. For example, a power of 75 fills
                    // 0.75 of its bar.
                    trans.Find("Bar").GetComponent<Image>().fillAmount = typePara[i] / 100;
                }
            }
        }

        void SetButtonClickEvent(int id)
        {
            // Old listeners are removed first; otherwise each weapon selection would add another
            // action to the same button.
            getWeaponButton.onClick.RemoveAllListeners();
            // Weapon id 102 opens the artifact screen, and every other gold weapon opens weapon
            // storage.
            if (id == 102)
            {
                getWeaponButton.onClick.AddListener(() =>
                    LobbyManager.Instance.Scene.UI.onClickArtifact());//神器
            }
            else
            {
                getWeaponButton.onClick.AddListener(() =>
                    LobbyManager.Instance.Scene.UI.GotoWeaponStorage());//武器
            }

        }



        void ShowWeaponModel(int id)
        {
            var s = TplManager.Instance.getShopWeapon()[id];
            // isFirstShow is passed once and then cleared, so only the first model shown after a
            // show event gets true.
            LobbyManager.Instance.Scene.Shop3DWeaponView(s.codeName, isFirstShow);
            if (isFirstShow)
                isFirstShow = false;
        }

        void DrawButtonClick(int id)
        {
            
        }

    }
}
