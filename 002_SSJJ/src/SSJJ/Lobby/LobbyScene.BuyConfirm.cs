/*
 * Fills in and drives the lobby's shop purchase-confirmation popup and its "new item received"
 * panel, and sends the buy, equip and avatar-change requests to the server. showBuyConfirmPanel
 * stores the shop entry in shopItem and the price tier in buyKind, then calls showBuyConfirm,
 * which lays out the item image for its kind and works out the price, balance and remaining
 * amount. BuyBtnClick later sends those same fields. showGetNewThingPanel sets up the reward panel
 * by item kind and records buyItemIDstorageID, tsa and the warehouse target fields, which onEquip,
 * onAvatarEquip and gotoWareHouse read later. The bag buttons share the selected bag through
 * bagId, which clickBag writes and onEquip sends.
 */
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System;
using UnityEngine;
using UnityEngine.UI;
using SSJJ.Model;

using SSJJ.Manager;
using SSJJ.UI;
using SSJJ.Sound;

using Loader;
using DG.Tweening;
using SSJJ.Network;
using System.Xml.Serialization;
using UnityEngine.Events;
using UnityEngine.Sprites;
using SSJJ.Data;
using Gradient = SSJJ.UI.Gradient;

namespace SSJJ.Lobby
{
    public partial class LobbyScene : MonoBehaviour
    {
        /// <summary>
        /// Reads shopItem and buyKind, so showBuyConfirmPanel must set them first. The layout
        /// values that some branches change (button visibility, positions, sizes, font) are first
        /// put back to their defaults. Without this, an earlier entry's changes, such as the hidden
        /// gold button, would carry over to the next item.
        /// </summary>
        private void showBuyConfirm()
        {
            // tb supplies the display name. For kind 3 it is also cast to TplShopStuffItem to read
            // description2 and useType.
            TplShopBase tb = TplManager.Instance.getBaseInfoByTypeAndTid(shopItem.kind, shopItem.itemId);
            popItemName.text = tb.name;
            Sprite sp = null;
            sp = SpriteProvider.getSprite(shopItem.kind, shopItem.itemId, 0);

            // The frame has two children: child 0 is an Image for flat sprites and child 1 is a
            // RawImage. Each kind branch below enables exactly one of them.
            Image tempImg = popItemImg.GetChild(0).GetComponent<Image>();

            RawImage tempRawImg = popItemImg.GetChild(1).GetComponent<RawImage>();
            tempRawImg.rectTransform.sizeDelta = new Vector3(680,320);
            tempRawImg.rectTransform.localScale = Vector3.one*0.45f;
            tempImg.sprite = sp;
            tempImg.SetNativeSize();
            tempImg.rectTransform.pivot = Vector2.one * 0.5f;

            RectTransform tranImg = tempImg.GetComponent<RectTransform>();
            RectTransform tranImgBG = popItemImg.GetComponent<RectTransform>();
            tranImg.anchoredPosition3D = Vector3.zero;
            obj3bg.SetActive(false);
            // These are the defaults that the shop entry 284 branch overrides: gold button and
            // gold group shown, money button at x -157.3, size 177.1x59.1, font size 26.
            popSayYes_Gold.gameObject.SetActive(true);
            line.SetActive(true);
            popGold.SetActive(true);
            popPT0.gameObject.SetActive(true);
            popMoney.transform.localPosition = new Vector3(-33.3f,popMoney.transform.localPosition.y,0);
            popPT.transform.localPosition = new Vector3(-116, popPT.transform.localPosition.y,0);
            popSayYes_Money.transform.localPosition = new Vector3(-157.3f, popSayYes_Money.transform.localPosition.y, 0);
            popSayYes_Money.image.rectTransform.sizeDelta = new Vector2(177.1f, 59.1f);
            popSayYes_Money.GetComponentInChildren<Text>().fontSize = 26;

            leftArr.transform.localPosition = new Vector3(-240, 0,0);
            rightArr.transform.localPosition = new Vector3(240, 0, 0);

            popItemImg.transform.localPosition = new Vector3(0,40,0);

            // Kind 3 entries have a TplShopStuffItem template. Bio avatars are drawn on the
            // RawImage with a 1.5 pivot factor and have no description. Every other kind 3 item
            // uses the flat image in a 370x100 frame and shows description2.
            if (shopItem.kind == 3)
            {
                if (LobbyConstants.isBioAvatar(shopItem.itemId))
                {
                    tempRawImg.enabled = true; tempImg.enabled = false;                
                    SpriteProvider.setRawImagePivotFromSprite(tempRawImg, sp, 1.5f);
                    tranImgBG.anchoredPosition3D = new Vector3(0, 43, 0);
                    popDescription.text = "";
                }
                else if (shopItem.id == 284)
                {
                    // Shop entry 284 offers only the money payment. The gold button and gold group
                    // are hidden, and the money button is centred and enlarged to 220x75 with font
                    // size 30. After pricing, a second id 284 block moves the arrows and rewrites
                    // the name and price.
                    tempRawImg.enabled = false; tempImg.enabled = true;                 
                    tranImgBG.anchoredPosition3D = new Vector3(0, 40f, 0);
                    tranImgBG.sizeDelta = new Vector2(370, 100);
                    SpriteProvider.setImageSize(tempImg, new Vector2(370, 100));
                    popDescription.text = (tb as TplShopStuffItem).description2;

                    popSayYes_Gold.gameObject.SetActive(false);
                    popGold.SetActive(false);
                    popSayYes_Money.transform.localPosition = new Vector3(0, popSayYes_Money.transform.localPosition.y, 0);
                    popSayYes_Money.image.rectTransform.sizeDelta = new Vector2(220, 75);
                    popSayYes_Money.GetComponentInChildren<Text>().fontSize = 30;
                }
                else
                {
                    tempRawImg.enabled = false; tempImg.enabled = true;
                    tranImgBG.anchoredPosition3D = new Vector3(0, 40f, 0);
                    tranImgBG.sizeDelta = new Vector2(370, 100);
                    SpriteProvider.setImageSize(tempImg, new Vector2(370, 100));
                    popDescription.text = (tb as TplShopStuffItem).description2;
                }
            }
            else if (shopItem.kind == 2)
            {
                // Avatars are looked up in the avatar dictionary by itemId. Type 1 uses the
                // RawImage like bio avatars. Other types use the flat image scaled to 0.54.
                TplShopAvatar tplAvatar = TplManager.Instance.getShopAvatar()[shopItem.itemId];               
                if (tplAvatar.type == 1)
                {
                    tranImgBG.anchoredPosition3D = new Vector3(0, 43, 0);
                    tempRawImg.enabled = true; tempImg.enabled = false;                    
                    SpriteProvider.setRawImagePivotFromSprite(tempRawImg, sp, 1.5f);                    
                }
                else
                {
                    tempRawImg.enabled = false; tempImg.enabled = true;
                    tranImgBG.anchoredPosition3D = new Vector3(0, 40f, 0);
                    tranImgBG.sizeDelta = new Vector2(370, 100);
                    SpriteProvider.setImageSize(tempImg, new Vector2(370, 100));                    
                    tranImg.localScale = Vector3.one * 0.54f;
                }
                popDescription.text = "";
            }
            else
            {
                // Any other kind uses the flat image, a taller 370x130 frame raised to y 24, and a
                // 330x130 image.
                tempRawImg.enabled = false; tempImg.enabled = true;
                tranImgBG.anchoredPosition3D = new Vector3(0, 24, 0);
                tranImgBG.sizeDelta = new Vector2(370, 130);
                SpriteProvider.setImageSize(tempImg, new Vector2(330, 130));
                popDescription.text = "";
            }

            ShopInfo shopInfo = shopItem;
            // Each row holds a price and a duration for one tier. Row buyKind-1 is the one used,
            // so buyKind is expected to be 1 to 6. A duration of 0 adds the string 453 suffix to
            // the name instead of a number.
            int[,] shopPrice = new int[,] {
                {shopInfo.price1, shopInfo.time1},
                {shopInfo.price2, shopInfo.time2},
                {shopInfo.price3, shopInfo.time3},
                {shopInfo.price4, shopInfo.time4},
                {shopInfo.price5, shopInfo.time5},
                { shopInfo.price6, shopInfo.time6}
            };

            string priceType = "";
            int moneyCountIcon = 0;
            string typeName = "";
            // priceType 5 is charged from userInfo.money, shown in orange and labelled with string
            // 2686. Any other priceType is charged from gp, shown in silver and labelled "GP".
            if (shopInfo.priceType == 5)
            {
                priceType = "orange";
                moneyCountIcon = LobbyManager.Instance.userInfo.money;
                typeName = LanguageManager.GetString(2686);
            }
            else
            {
                priceType = "silver";
                moneyCountIcon = LobbyManager.Instance.userInfo.gp;    
                typeName = "GP";
            }


            // If the chosen tier's price is 0, the tier moves down by one. For example, buyKind 3
            // with price3 of 0 becomes 2. Only one step is taken. Because buyKind is a field,
            // BuyBtnClick sends the lowered value.
            if (shopPrice[buyKind - 1, 0] == 0)
                buyKind--;
            if (shopPrice[buyKind - 1, 1] == 0)
                popItemName.text += "(" + LanguageManager.GetString(453) + ")";
            else
            {
                // For stuff items with useType 1, the duration number is followed by string 8.
                // Every other case uses string 437.
                if (shopInfo.kind == 3)
                {
                    var tb2 = tb as TplShopStuffItem;
                    if (tb2!=null&&tb2.useType == 1)
                        popItemName.text += "(" + shopPrice[buyKind - 1, 1] + LanguageManager.GetString(8) + ")";
                    else
                        popItemName.text += "(" + shopPrice[buyKind - 1, 1] + LanguageManager.GetString(437) + ")";
                }
                else
                    popItemName.text += "(" + shopPrice[buyKind - 1, 1] + LanguageManager.GetString(437) + ")";

            }
            // popPT0 shows the price times exchangeRate, cast to int so the fraction is truncated:
            // price 100 at rate 0.855 gives 85.5, shown as 85. popPT shows the raw price.
            popPT0.text = richText_color(((int)(shopPrice[buyKind - 1, 0] * shopItem.exchangeRate)).ToString(), "FF7A07FF");
            popPT.text = shopPrice[buyKind - 1, 0].ToString();

            // Entry 284 resets the name to have no suffix, moves the arrows and image, shows
            // obj3bg, and replaces popPT0 with the price as a count in blue.
            if (shopItem.id == 284)
            {
                popItemName.text = tb.name;
                leftArr.transform.localPosition = new Vector3(-175, -80, 0);
                rightArr.transform.localPosition = new Vector3(155, -80, 0);
                popItemImg.transform.localPosition = new Vector3(0, 20, 0);
                obj3bg.SetActive(true);
                popPT0.text = richText_color(shopPrice[buyKind - 1, 0] + "个", "239FDDFF");
            }
            nowGold.text = "<color=" + priceType + ">" + moneyCountIcon + "</color>";         
            priceGold.text = "-"+ shopPrice[buyKind - 1, 0];            
            // NOmoney is reset on every call. It becomes 1 when money is short and 2 when GP is
            // short. A balance equal to the price leaves 0 and counts as enough; for example, a
            // balance of 500 and a price of 120 shows 380 remaining.
            NOmoney = 0;
            if ((moneyCountIcon - shopPrice[buyKind - 1, 0]) < 0)
            {
                endGold.text = "<color=" + priceType + ">" + typeName + LanguageManager.GetString(1558) + "</color>";
                if (typeName == "GP")
                    NOmoney = 2;
                else
                    NOmoney = 1;
            }
            else
            {
                endGold.text = "<color=" + priceType + ">" + (moneyCountIcon - shopPrice[buyKind - 1, 0]) + "</color>";               
            }

            // The two labels combine a prefix string with the currency name chosen above.
            moneyText.text = LanguageManager.GetString(1557) + typeName;
            remainText.text = LanguageManager.GetString(299) + typeName;
        }

        /// <summary>
        /// Selects the first bag, then rewires every bag button. RemoveAllListeners keeps handlers
        /// from stacking up each time the panel opens.
        /// </summary>
        private void addBagListener()
        {
            clickBag(0);
            int bagSize = LobbyManager.Instance.userInfo.bagBeanVec.Count;
            for (int i = 0; i < bagSize; i++)
            {
                // The copy is needed because the lambdas capture the for-loop variable, which is
                // shared across iterations. Without the copy, every button would call clickBag
                // with bagSize.
                int temp = i;
                bagBtns[i].gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
                bagBtns[i].gameObject.GetComponent<Button>().onClick.AddListener(
                    () =>
                    {
                        clickBag(temp);
                    }
                );
            }
        }

        /// <summary>
        /// id is a zero-based bag index stored in bagId. The chosen button gets the bagEquipped
        /// sprite and all others get bagEmpty. bagBtns must have at least bagSize entries.
        /// </summary>
        private void clickBag(int id)
        {
            int bagSize = LobbyManager.Instance.userInfo.bagBeanVec.Count;
            bagId = id;
            for (int i = 0; i < bagSize; i++)
            {
                if (i == bagId)
                    bagBtns[i].image.sprite = AssetManager.GetSprite("Scenes/scene_lobby_asset", "bagEquipped");
                else
                    bagBtns[i].image.sprite = AssetManager.GetSprite("Scenes/scene_lobby_asset", "bagEmpty");
            }
        }

        /// <summary>
        /// Sends the zero-based bagId chosen through clickBag and the storage id as a string. The
        /// panel then closes with gotoNew false, which raises PackPanelClose.
        /// </summary>
        private void onEquip()
        {
            ArrayList para = new ArrayList();
            para.Add(bagId);
            para.Add(buyItemIDstorageID.ToString());
            LobbyManager.Instance.callRemote("equip", para);
            closeNewBuyConfirmPanel(false);
        }
        
        /// <summary>
        /// tsa is the avatar template that showGetNewThingPanel stored for kind 2 items. Its id is
        /// what the server receives.
        /// </summary>
        private void onAvatarEquip()
        {
            ArrayList para = new ArrayList();
            Debug.LogError(tsa.id);
            para.Add(tsa.id);            
            LobbyManager.Instance.callRemote("avatarChanged", para);
            closeNewBuyConfirmPanel(false);
        }
        
        /// <summary>
        /// Here bagId is one-based and shadows the field, so callers pass index + 1. Types 1 to 4
        /// pick the main, secondary, close or boom1 slot. Any other type returns an empty string.
        /// </summary>
        public string showEquipPanel(int bagId, int type)
        {
            BagBean bb = (LobbyManager.Instance.userInfo.bagBeanVec[bagId-1]) as BagBean;
            string tempName = "";
            switch (type)
            {
                case 1:
                    tempName = getTempName(bb.masterWeapon);
                     break;
                case 2:
                    tempName = getTempName(bb.secondaryWeapon);
                     break;
                case 3:
                    tempName = getTempName(bb.closedWeapon);
                     break;
                case 4:
                    tempName = getTempName(bb.boom1);
                    break;
            }
            return tempName;
        }

        /// <summary>
        /// A slot id of 0 gives string 2113. Any non-zero id gives string 348, which callers
        /// compare against to colour the bag button.
        /// </summary>
        private string getTempName(long id)
        {
            if (id == 0)
                return getStr(2113);
            return getStr(348);
        }

        /// <summary>
        /// gotoNew 指是否要切换到仓库面板，用于前往仓库
        /// </summary>
        public void closeNewBuyConfirmPanel(bool gotoNew = false)
        {
            // gotoWareHouse passes true so that PackPanelClose is not raised while navigating. The
            // panel is hidden in both cases.
            if(!gotoNew)
                EventManager.Instance.RaiseEvent("PackPanelClose", null, null, true);
            GetNewThingsUI.gameObject.SetActive(false);            
        }

        /// <summary>
        /// 购买按钮
        /// </summary>
        private void BuyBtnClick(int buyChannel = 1)
        {
            // Sends the shop id, a constant 1, the price tier and the channel. The tier is buyKind
            // after showBuyConfirm may have lowered it.
            playBtnSound(BtnSounds.Shop);

            ArrayList para = new ArrayList();
            para.Add(shopItem.id);
            para.Add(1);
            para.Add(buyKind);                                  // 价格索引 1,2,3,4,5，6
            para.Add(buyChannel);                               // 购买渠道

            LobbyManager.Instance.callRemote("buy", para);
        }
        /// <summary>
        /// 充值按钮
        /// </summary>
        private void RechargeBtnClick()
        {
            
        }
               
        /// <summary>
        /// The coroutine runs on this MonoBehaviour, so Unity stops it if the object is deactivated
        /// or destroyed. It uses the clickIdAll field together with the arguments.
        /// </summary>
        public void startRechargeCheck(string typeStr, int amount, string product, int quantity)
        {
            Debug.Log("RechargeBtnClick Button==002");
            StartCoroutine(RechargeCheck(clickIdAll, typeStr, amount, product, quantity));
        }

        private void openPayAlipay()
        {
            Debug.Log("openPayAlipay===888");
             string recharge_value = "5";
        }

        /// <summary>
        /// Sets the pop-up word position to (-100, 600) before showing the error in red.
        /// </summary>
        public void ShowError(string error)
        {
            CommonManager.Instance.setPopWordYW(-100, 600);
            CommonManager.Instance.popWord(error, "red");
        }

        /// <summary>
        /// When flag is true the entry comes from the shopinfos collection indexed by shopID.
        /// Otherwise it is looked up through shopProxy. Both fields are set before showBuyConfirm
        /// reads them. Clicking the mask only hides the panel.
        /// </summary>
        public void showBuyConfirmPanel(int shopID, int buyKind, bool flag = false)
        {
            this.buyKind = buyKind;
            if (flag)
                shopItem = LobbyManager.Instance.shopinfos[shopID];
            else
                shopItem = LobbyManager.Instance.shopProxy.getShopinfoById(shopID);
            buyConfirmPanel.gameObject.SetActive(true);
            CommonManager.Instance.closeBlur();
             CommonManager.Instance.popWindow(buyConfirmPanel);
            CommonManager.Instance.setMaskAction(() =>
            {
            
               buyConfirmPanel.gameObject.SetActive(false);
             });
            showBuyConfirm();
        }

        /// <summary>
        /// Uses GotoWareHourseType and GotoWareHourseTid, which showGetNewThingPanel last set, then
        /// changes state. It passes true so PackPanelClose is not raised.
        /// </summary>
        public void gotoWareHouse()
        {
            LobbyManager.Instance.warehouseProxy.initWareHoursePara(GotoWareHourseType, GotoWareHourseTid);
            GotoUISync(LobbyState.WareHouse,0,false);
            closeNewBuyConfirmPanel(true);
        }

        /// <summary>
        /// Kind 4 returns without showing anything. Kind 10 is shown as kind 3 item 130 with no
        /// duration.
        /// </summary>
        public void showGetNewThingPanel(int kind, int itemId, int times, int nums, long storageid = 0)
        {
            if (kind == 4)
            {
                return;
            }

            if (kind == 10)
            {
                kind = 3;
                itemId = 130;
                times = 0;
            }

            GetNewThingsUI.gameObject.SetActive(true);
            PacksPanel.SetActive(false);
            PacksPanelGoBtn.gameObject.SetActive(false);
            TplShopBase tb = TplManager.Instance.getBaseInfoByTypeAndTid(kind, itemId);
            // A times value of 0 shows string 453. Below 24, times is shown with string 547. From
            // 24 up, it is divided by 24 using integer division and shown with string 437, so 36
            // shows 1 and 72 shows 3.
            if (times == 0)
                goodsInfo.text = tb.name + " " + getStr(453);
            else
            {
                if (times < 24)
                    goodsInfo.text = tb.name + " " + times + getStr(547);
                else
                    goodsInfo.text = tb.name + " " + times / 24 + getStr(437);
            }
            // Stuff items with useType 1 replace the duration text with nums followed by string 8.
            if (kind == 3)
            {
                TplShopStuffItem tlb = (TplShopStuffItem)tb;
                if (tlb.useType == 1)
                    goodsInfo.text = tb.name + " " + nums + getStr(8);
            }
       
            Sprite sp = null;
            sp = SpriteProvider.getSprite(kind, itemId, 0);
            goodsImage.sprite = sp;

            if(kind == 1 || kind == 3)
            {
                // For a weapon with no storage id, the owned weapons are searched for a matching
                // tid with equipedBag below 0. The loop does not break, so the last match in
                // enumeration order wins. If nothing matches, the id stays 0.
                if (storageid == 0 && kind == 1)
                {
                    foreach (KeyValuePair<long, StorageBean> pair in LobbyManager.Instance.userInfo.weapons)
                    {
                        if (pair.Value.tid == itemId && pair.Value.equipedBag < 0 )//未装备的物品
                        {
                            storageid = pair.Key;
                        }
                    }
                }

                buyItemIDstorageID = storageid;
                equipAvatarButton.gameObject.SetActive(false);
                commonPanel.SetActive(true);
                goodsImage.enabled = true; avatarImage.enabled = false;
                AvatarInfoText.enabled = false; AvatarText.enabled = false;

                // Resets the bag selection to index 0 every time the panel opens.
                addBagListener();
                TplShopWeaponItem tlb = null;
                switch (kind)
                {
                    case 1:
                        BagsPanel.SetActive(true);
                        goodsPanel.SetActive(true);
                        goodsNoticeText.enabled = false;

                        equipButton.gameObject.SetActive(true);
                        GoButton.gameObject.SetActive(false);

                        tlb = (TplShopWeaponItem)tb;
                        if (goodsInfo.GetComponent<Gradient>() != null)
                        {
                            goodsInfo.GetComponent<Gradient>().enabled = true;
                        }
                        WeaponNameColor.SetColorName(goodsInfo.gameObject, tlb.color);

                        int bagSize = LobbyManager.Instance.userInfo.bagBeanVec.Count;
                        // The equip button moves right by 60 per extra bag: 1 bag gives x 125 and
                        // 3 bags give x 245. At most five bag buttons exist, and the extra ones
                        // are hidden.
                        equipButton.transform.localPosition = new Vector3(125 + (bagSize - 1) * 60, equipButton.transform.localPosition.y, equipButton.transform.localPosition.z);
                        for (int i = 0; i < bagSize; i++)
                            bagBtns[i].gameObject.SetActive(true);
                        for (int i = bagSize; i < 5; i++)
                            bagBtns[i].gameObject.SetActive(false);

                        // The bag panel moves right by 61.3 for each missing bag out of five. With
                        // 3 bags it moves by 122.6.
                        BagsPanel.transform.localPosition = new Vector3(BagsPanelVector3.x + (5 - bagSize) * 61.3f, BagsPanelVector3.y, BagsPanelVector3.z);
                        NoticeText.text = getStr(2739);
                        for (int i = 0; i < bagSize; i++)
                        {
                            // showEquipPanel takes a one-based index. A non-zero slot id returns
                            // string 348, which gives a gold gradient and keeps that text. A zero
                            // slot id gets a grey gradient and string 2764.
                            string del = showEquipPanel(i + 1, tlb.type);
                            var gradient = bagBtns[i].gameObject.transform.GetChild(0).GetComponent<Gradient>();
                            if(gradient == null)
                            {
                                Debug.Log("bag gradient is null");
                                // A Gradient is added when the label has none, so that the colours
                                // below can always be set.
                                gradient = bagBtns[i].gameObject.transform.GetChild(0).gameObject.AddComponent<Gradient>();
                            }
                            Debug.Log("bag" + i + " " + del + "  " + getStr(348));
                            if (del.Equals(getStr(348)))
                            {

                                gradient.topColor = new Color32(255, 250, 165, 255);
                                gradient.bottomColor = new Color32(255, 157, 47, 255);
                                del = getStr(348);
                            }
                            else
                            {
                                gradient.topColor = new Color32(164, 167, 169, 255);
                                gradient.bottomColor = new Color32(164, 167, 169, 255);
                                del = getStr(2764);
                            }
                            bagBtns[i].gameObject.transform.GetChild(0).GetComponent<Text>().text = del;
                        }
                        break;
                    case 3:
                        TplShopStuffItem stuffItem = (TplShopStuffItem)tb;
                        BagsPanel.SetActive(false);
                        goodsNoticeText.enabled = true;
                        equipButton.gameObject.SetActive(false);
                        GoButton.gameObject.SetActive(true);
                        goodsPanel.SetActive(true);
                        GotoWareHourseType = kind;
                        GotoWareHourseTid = itemId;

                        // Receiving stuff items 1, 2, 17, 18 or 19 sends the warehouse button to
                        // type 1, tid 7 instead of the item itself.
                        if (itemId == 1 || itemId == 2 || itemId == 17 || itemId == 18 || itemId == 19)
                        {
                            GotoWareHourseType = 1;
                            GotoWareHourseTid = 7;                            
                        }

                        // Items 53, 57 and 58 are drawn on the avatar image. Item 58 sits further
                        // right, at x 60.
                        if (itemId == 53 || itemId == 57 || itemId == 58)
                        {                            
                            goodsImage.enabled = false; avatarImage.enabled = true;
                            avatarImage.sprite = sp;
                            SpriteProvider.setImagePivotFromSprite(avatarImage);
                            avatarImage.transform.localPosition = new Vector3(26.15f, 44, 0);
                            if (itemId == 58)
                                avatarImage.transform.localPosition = new Vector3(60, 44, 0);
                        }

                        // useType 2 also opens the avatar panel with notice 2926. useType 1 shows
                        // notice 2911.
                        if (stuffItem.useType == 2)
                        {
                            avatarPanel.SetActive(true);
                            commonPanel.SetActive(true);
                            goodsNoticeText.enabled = true;
                            goodsNoticeText.text = getStr(2926);
                        }
                        else if (stuffItem.useType == 1)
                        {
                            goodsNoticeText.enabled = true;
                            goodsNoticeText.text = getStr(2911);
                        }
                        // Item 20 and the addMoney and addgold scripts hide the notice and the
                        // warehouse button. Those two scripts also rewrite the name with nums
                        // times num: nums 3 and num 100 give "x 300".
                        if (itemId == 20 || stuffItem.script == "addMoney" || stuffItem.script=="addgold")
                        {
                            goodsNoticeText.enabled = false;
                            GoButton.gameObject.SetActive(false);
                            goodsNoticeText.enabled = false;
                        }
                        if (stuffItem.script == "addMoney")
                        {
                            goodsInfo.text = getStr(2686) + " x " + (nums * stuffItem.num);
                        }
                        if (stuffItem.script == "addgold")
                        {
                            goodsInfo.text = getStr(646) + " x " + (nums * stuffItem.num);
                        }
                        if (goodsInfo.GetComponent<Gradient>() != null)
                        {
                            goodsInfo.GetComponent<Gradient>().enabled = false;
                        }
                        NoticeText.text = getStr(704);
                        break;
                }
            }
            else if(kind == 2)
            {
                // Avatars use the avatar panel and the equip-avatar button instead of bag buttons.
                BagsPanel.SetActive(false);
                goodsNoticeText.enabled = false;
                equipButton.gameObject.SetActive(false);
                equipAvatarButton.gameObject.SetActive(true);
                GoButton.gameObject.SetActive(false);
                
                commonPanel.SetActive(true);
                avatarPanel.SetActive(true);
                AvatarInfoText.enabled = true; AvatarText.enabled = true;
                NoticeText.text = getStr(704);

                if (goodsInfo.GetComponent<Gradient>() != null)
                {
                    goodsInfo.GetComponent<Gradient>().enabled = false;
                }

                TplShopAvatar tsa1 = tb as TplShopAvatar;
                // Type 1 avatars are drawn on avatarImage, with an x offset chosen by charId and y
                // 44. Other types are shown as goods with the warehouse button and no equip-avatar
                // button.
                if(tsa1.type == 1)
                {
                    goodsImage.enabled = false; avatarImage.enabled = true;
                    sp = SpriteProvider.getSprite(kind, itemId, 0);
                    avatarImage.sprite = sp; SpriteProvider.setImagePivotFromSprite(avatarImage);
                    Debug.LogError(tsa1.charId);
                    switch (tsa1.charId)
                    {
                        case 1:
                            avatarImage.transform.localPosition = new Vector3(30, 44, 0);
                            break;
                        case 10:
                            avatarImage.transform.localPosition = new Vector3(84.55f, 44, 0);
                            break;
                        case 12:
                            avatarImage.transform.localPosition = new Vector3(58, 44, 0);
                            break;
                        case 16:
                            avatarImage.transform.localPosition = new Vector3(0, 44, 0);
                            break;
                        default:
                            avatarImage.transform.localPosition = new Vector3(26.15f, 44, 0);
                            break;
                    }
                }
                else
                {
                    goodsImage.enabled = true; avatarImage.enabled = false;
                    sp = SpriteProvider.getSprite(kind, itemId, 0);
                    goodsImage.sprite = sp;
                    NoticeText.text = getStr(704);
                    goodsNoticeText.enabled = true;
                    AvatarText.enabled = false; AvatarInfoText.enabled = false;
                    GoButton.gameObject.SetActive(true);
                    equipAvatarButton.gameObject.SetActive(false);
                    goodsNoticeText.enabled = true;
                    goodsPanel.SetActive(true);
                    goodsNoticeText.text = getStr(2926);
                    GotoWareHourseType = kind;
                    GotoWareHourseTid = itemId;
                }
                // tsa is stored for onAvatarEquip. groupID 1, 2 or 3 picks avatarT, avatarCT or
                // avatarSH to show the currently worn avatar after string 2769. Any other groupID
                // leaves AvatarInfoText unchanged.
                tsa = (TplShopAvatar)tb;
                switch (tsa.groupID)
                {
                    case 1:
                        now = TplManager.Instance.getShopAvatar()[LobbyManager.Instance.userInfo.avatarT];
                        AvatarInfoText.text = getStr(2769) + now.name;
                        break;
                    case 2:
                        now = TplManager.Instance.getShopAvatar()[LobbyManager.Instance.userInfo.avatarCT];
                        AvatarInfoText.text = getStr(2769) + now.name;
                        break;
                    case 3:
                        now = TplManager.Instance.getShopAvatar()[LobbyManager.Instance.userInfo.avatarSH];
                        AvatarInfoText.text = getStr(2769) + now.name;
                        break;
                }
            }

            // Only at Training guide step 6 does the guide move to step 7 and point at NoticeText
            // with the close event. Because the step check is exact, this happens once per guide
            // run.
            if(LobbyGuideManager.Instance.getGuideStateStep(GuideState.Training) == 6)
            {
                LobbyGuideManager.Instance.setGuideStateStep(GuideState.Training, 7);
                LobbyGuideManager.Instance.OpenGuideButton(NoticeText.gameObject, GuideEvent.ClickGetItemPanleCloseBtn);
            }
        }
    }
}
