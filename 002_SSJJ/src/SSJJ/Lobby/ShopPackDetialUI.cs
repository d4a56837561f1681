/*
 * Drives a shop pack detail panel: Awake finds the panel's widgets by name, wires the buy button
 * and loads two avatar group sprites. While the component is enabled it listens on EventManager. A
 * "shop_pack_detial" event makes DrawPackDetail fill the title, image and prices, and clone one
 * template row per pack entry. Buy reads the `info` field that DrawPackDetail stores, so a draw
 * must come before any purchase. Buy opens loading and sends a remote "buy" call, and a later
 * "buySucceed" event closes loading and shows the new pack panel.
 */
using UnityEngine;
using System.Collections;
using SSJJ.Model;
using System.Collections.Generic;
using SSJJ.Manager;

namespace SSJJ.Lobby
{
    class ShopPackDetialUI : MonoBehaviour
    {
        /// <summary>
        /// Row clones made by DrawPackDetail; each new draw destroys and clears them so rows from
        /// the previous pack do not pile up under the scroll content.
        /// </summary>
        List<GameObject> items = new List<GameObject>();
        ShopProxy shopProxy;
        UnityEngine.UI.Image packImage;
        GameObject packItem;

        UnityEngine.UI.Text priceText;
        UnityEngine.UI.Text orginalPriceText;
        UnityEngine.UI.Text title;

        /// <summary>
        /// Shop entry last drawn; null until the first DrawPackDetail, and Buy dereferences it.
        /// </summary>
        ShopInfo info;

        /// <summary>
        /// Indexed by avatar groupID minus one: slot 0 holds the red sprite, slot 1 the blue one.
        /// </summary>
        Sprite[] AvatarTypeIcon;

        string getString(int id)
        {
            return Loader.LanguageManager.GetString(id);
        }

        void Awake()
        {
            shopProxy = (ShopProxy)LobbyManager.Instance.shopProxy;
            // The template row is hidden at once so it never shows as an entry itself;
            // DrawPackDetail activates only its clones.
            packItem = Loader.ObjectUtility.FindObject("PackageOrSuitInfoPanel").transform.FindChild("Main/PoSInfoView/Scroll View/Viewport/Content/Item").gameObject;
            packItem.SetActive(false);
            GameObject PoSView = Loader.ObjectUtility.FindObject("PackageOrSuitInfoPanel").transform.FindChild("Main/PoSView").gameObject;
            title = PoSView.transform.FindChild("Tital").GetComponent<UnityEngine.UI.Text>();
            packImage = PoSView.transform.FindChild("PoSIcon").GetComponent<UnityEngine.UI.Image>();


            GameObject priceView = Loader.ObjectUtility.FindObject("PackageOrSuitInfoPanel").transform.FindChild("Main/PriceView").gameObject;
            priceView.transform.FindChild("Flag/Name").GetComponent<UnityEngine.UI.Text>().text = getString(2910);
            priceText = priceView.transform.FindChild("Flag/Price").GetComponent<UnityEngine.UI.Text>();

            orginalPriceText = priceView.transform.FindChild("Price/Text").GetComponent<UnityEngine.UI.Text>();
            UnityEngine.UI.Button buyButton = priceView.transform.FindChild("BuyButton").GetComponent<UnityEngine.UI.Button>();
            buyButton.onClick.AddListener(()=>{
                Buy();
            });
            buyButton.GetComponentInChildren<UnityEngine.UI.Text>().text = getString(STR.SRT_339);

            AvatarTypeIcon = new Sprite[2];
            AvatarTypeIcon[1] = Loader.AssetManager.GetSprite("Scenes/scene_lobby_lobby", "AvBlueBtn");
            AvatarTypeIcon[0] = Loader.AssetManager.GetSprite("Scenes/scene_lobby_lobby", "AvRedBtn");
        }

        void Buy()
        {
            UserInfo userInfo = LobbyManager.Instance.userInfo;
            // Funds are checked locally only for price type 5, comparing the price under id 1 with
            // the user's money; every other price type goes straight to the remote call.
            if(info.priceType == 5 && info.getPricebyID(1) > userInfo.money ){
				(LobbyManager.Instance.Scene as LobbyScene).dontHavaEnoughMoney();
				return;
			}
            // Loading is opened before the request and is closed only in the "buySucceed" branch
            // of eventHandler.
            SSJJ.Manager.CommonManager.Instance.openLoading(5f);
            // The server reads these arguments by position, so their order must stay as it is.
            ArrayList args = new ArrayList();
            args.Add(info.id);  //商品ID
            args.Add(1);    //货币类型
            args.Add(1);    //购买个数
            args.Add(1);    //测试用，1:表示购买成功，其他参数：失败
            LobbyManager.Instance.callRemote("buy", args);
        }

        void eventHandler(string name, object args)
        {
            switch (name)
            {
                case "shop_pack_detial":
                    // The payload is unboxed straight to int, so this event must carry the shop
                    // entry key as a boxed int.
                    DrawPackDetail((int)args);
                    break;
                case "buySucceed":
                    Debug.LogError("buySucceed");
                    ((SSJJ.Manager.CommonManager)CommonManager.Instance).closeLoading();
                    // The payload is expected to be an int array whose first element is the kind
                    // passed on to the new pack panel.
                    int[] datas = args as int[];
                    int kind = datas[0];
                    LobbyManager.Instance.Scene.showGetNewPackPanel(kind);
                    break;
            }
        }

        void OnEnable()
        {
            // Subscribing here and unsubscribing in OnDisable means events are only handled while
            // the panel is active; OnDestroy repeats the removal.
            EventManager.Instance.Event += eventHandler;
        }

        void OnDisable()
        {
            EventManager.Instance.Event -= eventHandler;
        }

        void OnDestroy()
        {
            EventManager.Instance.Event -= eventHandler;
        }

		void DrawPackDetail(int id)
		{
            // The coroutine runs on this component, so Unity stops it if this object is disabled
            // or destroyed.
            StartCoroutine((LobbyManager.Instance.Scene as LobbyScene).revertShopToLobby());
            if (items.Count > 0)
            {
                //清除之前的礼包列表.
                foreach (GameObject go in items)
                {
                    Destroy(go);
                }
                items.Clear();
            }

            // `info` is replaced before the kind check, so Buy uses this entry even when no rows
            // are drawn below.
            info = shopProxy.allShopInfo[id];
			int kind = info.kind;
			int itemID = info.itemId;

			// Only kind 4 is drawn; for other kinds the old rows are cleared but the title, image
			// and prices keep their previous values.
			if( kind == 4 )
			{
				ShopPackInfo packInfo = TplManager.Instance.getShopPackByID(itemID);
				// An empty pack returns after the old rows are already gone, leaving an empty
				// list.
				if( packInfo.type.Length <=0 )
					return;

				title.text = packInfo.packName;
                // The pack artwork is looked up by the item id, e.g. itemId 7 loads "bg_7".
                packImage.sprite = Loader.AssetManager.GetSprite("Scenes/scene_lobby_asset", "bg_" + info.itemId);
                packImage.SetNativeSize();

                priceText.text = info.getPricebyID(1).ToString();

                if (info.discount != 0f)
                {
                    // Discount is treated as a value out of ten: price 80 with discount 8 gives 80
                    // / 8 * 10 = 100, truncated to int.
                    orginalPriceText.text = ((int)(info.getPricebyID(1) / info.discount * 10)).ToString();
                }
                else
                {
                    // A zero discount skips the division and shows the sale price as the original.
                    orginalPriceText.text = priceText.text;
                }

                int type = 0;
                int tid = 0;
                int num = 0;
                int time = 0;
                // type, tid, num and time are parallel arrays; only type's length bounds the loop,
                // so the others must be at least as long.
                for (int i = 0; i < packInfo.type.Length; i++)
                {
                    GameObject go = GameObject.Instantiate(packItem) as GameObject;
                    // Parenting to the template's parent places clones in the same scroll content;
                    // scale and position are reset afterwards.
                    go.transform.parent = packItem.transform.parent;
                    go.transform.localScale = Vector3.one;
                    go.transform.localPosition = Vector3.zero;
                    UnityEngine.UI.Image bg = go.transform.FindChild("bg").GetComponent<UnityEngine.UI.Image>();
                    // A neutral frame is the default; weapon entries override it by colour below.
                    bg.sprite = Loader.AssetManager.GetSprite("Scenes/scene_lobby_asset", "color0_frame");

                    UnityEngine.UI.Image Icon = go.transform.FindChild("Icon").GetComponent<UnityEngine.UI.Image>();
                    UnityEngine.UI.Image WenponIcon = go.transform.FindChild("WeaponIcon").GetComponent<UnityEngine.UI.Image>();
                    WenponIcon.enabled = false;
                    WenponIcon.rectTransform.sizeDelta = Vector3.zero;
                    UnityEngine.UI.Text Name = go.transform.FindChild("WeaponIcon/Name").GetComponent<UnityEngine.UI.Text>();
                    UnityEngine.UI.Text Time = go.transform.FindChild("Time").GetComponent<UnityEngine.UI.Text>();
                    UnityEngine.UI.RawImage rawImage = go.transform.FindChild("RawImage").GetComponent<UnityEngine.UI.RawImage>();
                    rawImage.gameObject.SetActive(false);
                    UnityEngine.UI.Text type2Buff = go.transform.FindChild("Text").GetComponent<UnityEngine.UI.Text>();
                    type2Buff.gameObject.SetActive(false);

                    type = packInfo.type[i];
                    tid = packInfo.tid[i];
                    num = packInfo.num[i];
                    time = packInfo.time[i];
                    // Zero time shows the SRT_453 string. Otherwise time is integer-divided by 24
                    // and the SRT_437 suffix is appended, so 72 shows "3" and 30 shows "1".
                    if (time == 0)
                    {
                        Time.text = getString(STR.SRT_453);
                    }
                    else
                    {
                        Time.text = (time / 24).ToString() + getString(STR.SRT_437);
                    }
                    
                    if (type == 1)
                    {
                        TplShopWeaponItem sw = TplManager.Instance.getShopWeapon()[tid];
                        string strc = "";
                        // Colours 2 and 3 have their own frames, 4 and 5 share one, and any other
                        // colour falls back to the neutral frame.
                        switch (sw.color)
                        {
                            case 2:
                                strc = "color2_frame";
                                break;
                            case 3:
                                strc = "color3_frame";
                                break;
                            case 4:
                            case 5:
                                strc = "color5_frame";
                                break;
                            default:
                                strc = "color0_frame";
                                break;
                        }
                        if (strc != "")
                        {
                            bg.sprite = Loader.AssetManager.GetSprite("Scenes/scene_lobby_asset", strc);
                        }
                        Icon.SetNativeSize();
                        Icon.transform.localScale = Vector3.one * 0.58f;
                        Icon.sprite = SpriteProvider.getSprite(type, tid);
                        // Sizing again after the sprite is assigned makes the icon match the new
                        // sprite, then it is scaled to 0.58.
                        Icon.SetNativeSize();
                        Icon.transform.localScale = Vector3.one * 0.58f;

                        // Badge index is colour minus two: colour 3 loads WeaponIcon1 and colour 5
                        // loads WeaponIcon3. Colours 2 and below show no badge, because the icon
                        // stays disabled from the row setup.
                        int row = sw.color - 2;
                        if (row > 0)
                        {
                            WenponIcon.enabled = true;
                            WenponIcon.sprite = Loader.AssetManager.GetSprite("Scenes/scene_lobby_asset", "WeaponIcon" + row);
                            WenponIcon.SetNativeSize();
                        }
                        Name.text = sw.name;
                    }
                    else if (type == 2)
                    {
                        TplShopAvatar sa = TplManager.Instance.getShopAvatar()[tid];
                        Icon.sprite = SpriteProvider.getSprite(type, tid);
                        // Fits the icon inside a 144 by 88 box, which is 180 by 110 scaled by 0.8.
                        SpriteProvider.setImageSize(Icon, new Vector2(180, 110) * 0.8f);
                        if (sa.type == 1)
                        {//动态
                            // Avatars of type 1 show the raw image built from the sprite instead
                            // of the plain icon.
                            rawImage.gameObject.SetActive(true);
                            Icon.gameObject.SetActive(false);
                            Sprite sprite = SpriteProvider.getSprite(type, tid);
                            SpriteProvider.setRawImagePivotFromSprite(rawImage, sprite, 0.6f);

                            // groupID is 1-based, with 1 mapping to the red icon and 2 to the blue
                            // one; any other value shows no icon.
                            WenponIcon.enabled = sa.groupID >= 1 && sa.groupID <= AvatarTypeIcon.Length;
                            if (WenponIcon.enabled) WenponIcon.sprite = AvatarTypeIcon[sa.groupID - 1];
                            // Only groups 1 and 2 get a badge size; any other group keeps the zero
                            // size set during row setup.
                            if (sa.groupID == 1)
                            {
                                WenponIcon.rectTransform.sizeDelta = new Vector2(41.7f, 36.4f);
                            }
                            else if (sa.groupID == 2)
                            {
                                WenponIcon.rectTransform.sizeDelta = new Vector2(38.6f, 32.5f);
                            }
                        }
                        else if (sa.type == 2)
                        {
                            if (sa.buffType == 1)
                            {
                                type2Buff.gameObject.SetActive(true);
                                // Buff type 1 shows the SRT_358 label with a percentage, e.g.
                                // buffValue 10 gives "+10%"; other buff types show no text.
                                type2Buff.text = getString(STR.SRT_358) + "+" + sa.buffValue + "%";
                            }
                        }
                        Name.text = sa.name;
                    }
                    else if (type == 3)
                    {
                        TplShopStuffItem ssItem = TplManager.Instance.getShopStuffItem()[tid];
                        // For these three shop entries the raw image uses the shop entry's own
                        // kind and itemId sprite rather than the item's, and the name is left
                        // unset.
                        if( info.id == 132 || info.id == 136 || info.id == 137)
                        {
                            //动态
                            rawImage.gameObject.SetActive(true);
                            Icon.gameObject.SetActive(false);
                            Sprite sprite = SpriteProvider.getSprite(info.kind, info.itemId);
                            SpriteProvider.setRawImagePivotFromSprite(rawImage, sprite, 0.6f);
                        }
                        else
                        {
                            Icon.sprite = SpriteProvider.getSprite(type, tid);
                            SpriteProvider.setImageSize(Icon, new Vector2(180, 110) * 0.8f);
                            Name.text = ssItem.name;
                        }
                    }
                    // Clones inherit the template's inactive state, so each must be activated
                    // here, then tracked for cleanup on the next draw.
                    go.SetActive(true);
                    items.Add(go);
                }
            }
		}
    }
}
