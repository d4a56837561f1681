using System;
using SSJJ.ImageEffects;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Loader;
using LitJson;
using SSJJ.Data;
using SSJJ.Manager;
using SSJJ.Model;
using SSJJ.Sound;
using SSJJ.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

namespace SSJJ.Lobby
{
    public partial class LobbyScene : MonoBehaviour
    {
        #region 获得新物品
        public void showGetNewPackPanel(string itemString)
        {
            string[] str = itemString.Split('|');
            int[] itemKind = new int[str.Length];
            int[] itemTid= new int[str.Length];
            int[] itemnum = new int[str.Length];
            int[] itemtime = new int[str.Length];
            for(int i =0 ;i<str.Length;i++)
            {
                string[] temp = str[i].Split('-');
                itemKind[i] = int.Parse(temp[0]);
                itemTid[i] = int.Parse(temp[1]);
                itemnum[i] = int.Parse(temp[2]);
                itemtime[i] = int.Parse(temp[3])/3600;
            }
            if (str.Length == 1)
            {
                if (itemKind[0] < 5 || itemKind[0]==10)
                {
                    showGetNewThingPanel(itemKind[0], itemTid[0], itemtime[0], itemnum[0]);
                    return;
                }
                else
                {
                    showGetNewPackPanel(itemKind, itemTid, itemnum, itemtime);
                }
            }
            else if (str.Length > 0)
            {
                showGetNewPackPanel(itemKind, itemTid, itemnum, itemtime);
            }
        }
        public void showGetNewPackPanel(int packid)
        {
            ShopPackInfo pack_info = TplManager.Instance.getShopPackByID(packid);
            if (pack_info.type.Length == 1 && (pack_info.type[0] < 5 || pack_info.type[0] == 10))
            {
                showGetNewThingPanel(pack_info.type[0], pack_info.tid[0], pack_info.time[0], pack_info.num[0]);
            }
            else if (pack_info.type.Length > 0)
            { showGetNewPackPanel(pack_info.type, pack_info.tid, pack_info.num, pack_info.time); }
        }
        //包裹获得物，type
        public void showGetNewPackPanel(int[] kind, int[] itemId, int[] nums, int[] times, bool flag = true)
        {
            if (kind.Length == 1)
            {
                if (kind[0] < 5 || kind[0]==10)
                {
                    showGetNewThingPanel(kind[0], itemId[0], times[0], nums[0]);
                    return;
                }
            }

            if (AvatarTypeIcon == null)
            {
                AvatarTypeIcon = new Sprite[2];
                AvatarTypeIcon[1] = AssetManager.GetSprite("Scenes/scene_lobby_lobby", "AvBlueBtn");
                AvatarTypeIcon[0] = AssetManager.GetSprite("Scenes/scene_lobby_lobby", "AvRedBtn");
            }
            GetNewThingsUI.gameObject.SetActive(true);
            GotoWareHourseType = kind[0];
            GotoWareHourseTid = itemId[0];

            int length = kind.Length;
            if (itemId.Length != length || length != nums.Length || times.Length != length)
                Debug.LogError("多物品数据错误");
            BagsPanel.SetActive(false);
            commonPanel.SetActive(false);
            goodsPanel.SetActive(false);
            avatarPanel.SetActive(false);
            equipButton.gameObject.SetActive(false);
            PacksPanel.SetActive(true);
            PacksPanelGoBtn.gameObject.SetActive(true);
            if (length > 12) length = 12;
            if (length <= 9)
            {
                PacksPanel.GetComponent<GridLayoutGroup>().constraintCount = 3;
            }
            else
            {
                PacksPanel.GetComponent<GridLayoutGroup>().constraintCount = 4;
            }
            for (int index = length; index < 12; index++)
            {
                PacksPanelList[index].SetActive(false);
            }
            for (int i = 0; i < length; i++)
            {
                PacksPanelList[i].SetActive(true);

                RectTransform namerect = PacksPanelList[i].transform.Find("Name") as RectTransform;
                Image weaponNameImage = namerect.GetComponent<Image>();
                Text ItemNameText = namerect.GetChild(0).GetComponent<Text>();
                ItemNameText.alignment = TextAnchor.MiddleLeft;
                SSJJ.UI.Gradient ItemNametextGradient = ItemNameText.GetComponent<SSJJ.UI.Gradient>();
                if (ItemNametextGradient != null)
                {
                    ItemNametextGradient.topColor = new Color(1.0f, 1.0f, 1.0f);
                    ItemNametextGradient.bottomColor = new Color(1.0f, 1.0f, 1.0f);
                }

                TplShopBase info = null;
                if (kind[i] != 10 && kind[i] != 11 && kind[i] != 12 && kind[i] != 13)
                {
                    info = TplManager.Instance.getBaseInfoByTypeAndTid(kind[i], itemId[i]);
                    ItemNameText.text = info.name;
                }

                RawImage AvatarIcon = PacksPanelList[i].transform.Find("AvatarIcon").GetComponent<RawImage>();

                Image ItemIconImage = PacksPanelList[i].transform.Find("itemIcon").GetComponent<Image>();

                Sprite itemIcon = null;
                itemIcon = SpriteProvider.getSprite(kind[i], itemId[i]);
                if (kind[i] == (int)ShopBaseType.SHOP_GROUP_WEAPON_ITEM)
                {
                    ItemIconImage.sprite = itemIcon;
                    SpriteProvider.setImageSize(ItemIconImage, imgSize);
                    ItemIconImage.enabled = true;
                    AvatarIcon.gameObject.SetActive(false);
                    TplShopWeaponItem weaponInfo = info as TplShopWeaponItem;
                    WeaponNameColor.SetColorName(ItemNameText.gameObject, weaponInfo.color);
                    //武器框处理
                    if (weaponInfo.color < 3)
                    {
                        weaponNameImage.enabled = false;
                        namerect.sizeDelta = Vector2.zero;
                    }
                    else
                    {
                        weaponNameImage.enabled = true;
                        weaponNameImage.sprite = AssetManager.GetSprite("Scenes/scene_lobby_asset", "WeaponIcon" + (weaponInfo.color - 2));
                        weaponNameImage.SetNativeSize();
                    }
                }
                else if (kind[i] == (int)ShopBaseType.SHOP_GROUP_AVATAR)
                {
                    TplShopAvatar avatarInfo = info as TplShopAvatar;
                    if (avatarInfo.type == 1)
                    {
                        ItemIconImage.enabled = false;
                        AvatarIcon.gameObject.SetActive(true);
                        weaponNameImage.enabled = avatarInfo.groupID >= 1 && avatarInfo.groupID <= AvatarTypeIcon.Length;
                        if (weaponNameImage.enabled) weaponNameImage.sprite = AvatarTypeIcon[avatarInfo.groupID - 1];
                        weaponNameImage.rectTransform.sizeDelta = avataysize;
                        SpriteProvider.setRawImagePivotFromSprite(AvatarIcon, itemIcon, 0.6f);
                    }
                    else
                    {
                        ItemIconImage.enabled = true;
                        AvatarIcon.gameObject.SetActive(false);
                        weaponNameImage.enabled = false;
                        namerect.sizeDelta = Vector2.zero;
                        ItemIconImage.sprite = itemIcon;
                        SpriteProvider.setImageSize(ItemIconImage, imgSize);
                    }
                }
                else if (kind[i] == 10 || kind[i] == 11 || kind[i] == 12 || kind[i] == 13)
                {
                    if (kind[i] == 10)
                    {
                        itemIcon = AssetManager.GetSprite("Scenes/scene_lobby_asset", "Money");
                        ItemNameText.text = getStr(2686);
                        ItemNameText.alignment = TextAnchor.MiddleRight;
                    }
                    else
                        if (kind[i] == 11)
                        {
                            itemIcon = SpriteProvider.getSprite(3, 21);
                            ItemNameText.text = getStr(646);
                            ItemNameText.alignment = TextAnchor.MiddleRight;
                        }
                        else
                            if (kind[i] == 12)
                            {
                                itemIcon = SpriteProvider.getSprite(3, 22);
                                ItemNameText.text = "GP";
                                ItemNameText.alignment = TextAnchor.MiddleRight;
                            }
                            else

                                if (kind[i] == 13)
                                {
                                    itemIcon = AssetManager.GetSprite("Scenes/scene_lobby_asset", "Exp");
                                    ItemNameText.text = getStr(358);
                                    ItemNameText.alignment = TextAnchor.MiddleRight;
                                }

                    ItemIconImage.enabled = true;
                    AvatarIcon.gameObject.SetActive(false);
                    weaponNameImage.enabled = false;
                    namerect.sizeDelta = Vector2.zero;
                    ItemIconImage.sprite = itemIcon;
                    SpriteProvider.setImageSize(ItemIconImage, imgSize);
                    PacksPanelGoBtn.gameObject.SetActive(false);
                }
                else
                {
                    if (kind[i] == (int)ShopBaseType.SHOP_GROUP_GOODS && (itemId[i] == 53 || itemId[i] == 57 || itemId[i] == 58))
                    {
                        ItemIconImage.enabled = false;
                        AvatarIcon.gameObject.SetActive(true);
                        itemIcon = SpriteProvider.getSprite(kind[i], itemId[i]);
                        weaponNameImage.enabled = false;
                        namerect.sizeDelta = Vector2.zero;
                        weaponNameImage.rectTransform.sizeDelta = avataysize;
                        SpriteProvider.setRawImagePivotFromSprite(AvatarIcon, itemIcon, 0.6f);
                    }
                    else
                    {
                        ItemIconImage.enabled = true;
                        AvatarIcon.gameObject.SetActive(false);
                        weaponNameImage.enabled = false;
                        namerect.sizeDelta = Vector2.zero;
                        ItemIconImage.sprite = itemIcon;
                        SpriteProvider.setImageSize(ItemIconImage, imgSize);
                    }

                }


                //替换物品数量
                if (times[i] == 0 && nums[i] == 1)
                {
                    ItemNameText.text = ItemNameText.text + "   " + getStr(453);
                }
                else if (times[i] != 0 && nums[i] == 1)
                {
                    if (times[i] < 24)
                    {
                        ItemNameText.text = ItemNameText.text + "   " + times[i] + getStr(547);
                    }
                    else
                    {
                        ItemNameText.text = ItemNameText.text + "   " + (times[i] / 24) + getStr(437);
                    }
                }
                else if (nums[i] != 0 && kind[i] != 10 && kind[i] != 11 && kind[i] != 12 && kind[i] != 13)
                {
                    ItemNameText.text = ItemNameText.text + "   " + nums[i] + getStr(8);
                }
                else if (nums[i] != 0 && (kind[i] == 10 || kind[i] == 11 || kind[i] == 12 || kind[i] == 13))
                {
                    ItemNameText.text = ItemNameText.text + "  x  " + nums[i];
                }

            }
            if (LobbyGuideManager.Instance.getGuideStateStep(GuideState.Training) == 6)
            {
                LobbyGuideManager.Instance.setGuideStateStep(GuideState.Training, 7);
                LobbyGuideManager.Instance.OpenGuideButton(NoticeText.gameObject, GuideEvent.ClickGetItemPanleCloseBtn, false);
            }
        }
        //充值界面
        public void showRechargeUIPanel()
        {
            
            RechargeUI.gameObject.SetActive(OnlineConfigManager.GetBool("pay","lobby"));
        }
        public void showRechargePayUIPanel()
        {
        }
        #endregion
        #region 弹出窗口界面
        //显示物品子UI
        public void showPopUpUI(Transform popWindow)
        {
            PopUpOriginalRoot = popWindow.parent;
            this.popWindow = popWindow;
            popWindow.SetParent(PopUpUI);
            popWindow.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
            popWindow.localScale = Vector3.one;
            PopUpUI.gameObject.SetActive(true);
            mainBlur.enabled = true;
        }
        //关闭物品子UI
        public void closePopUpUI(bool openEffectUI = true)
        {
            if (PopUpUI.GetChild(0) == null)
                return;
            if (PopUpOriginalRoot != null)
            {
                popWindow.SetParent(PopUpOriginalRoot);
                PopUpOriginalRoot = null;
            }
            PopUpUI.gameObject.SetActive(false);
            mainBlur.enabled = false;
        }
        #endregion
        #region 充值
        public void OpenRechager(bool if_show)
        {
            if (if_show)
            {
                showRechargeUIPanel();
            }
            else
            {
                ShowAlert("钻石不足");
            }
        }
        public void OpenAlertRechager(bool if_show)
        {
            if (if_show)
            {
                AlertRechargePayUI.gameObject.SetActive(false);
            }
            else
            {
                AlertRechargePayUI.gameObject.SetActive(if_show);
                RechargeUI.gameObject.SetActive(true);
            }
        }

        #endregion

        private void changePrice(int num)
        {
            playBtnSound(BtnSounds.MainClick);
            buyKind += num;
            if (buyKind == 0) buyKind = 1;
            showBuyConfirm();
        }
        #region 等级提升

        public void OpenLvUp(int lv = 0)
        {

            if (LobbyManager.Instance.userInfo.lv == LvUpOldID) return;
            AutoPopLvUp = true;
            StartCoroutine(lvChanged(LvUpOldID,false));
            AutoPopLvUp = false;
        }
        public void OpenLvUpTest(int oldlv = 0)
        {
            AutoPopLvUp = true;
            StartCoroutine(lvChanged(oldlv,false));
            AutoPopLvUp = false;
        }
        IEnumerator lvChanged(int oldlv,bool isAuto)
        {
            bool autoPop = AutoPopLvUp;

            yield return new WaitForEndOfFrame();
            if (LvUpUI == null)
            {
                LvUpUI = AssetManager.GetGameObject("Scenes/scene_lobby_lvup", "LVUpUI") as GameObject;
                LvUpUI = Instantiate(LvUpUI) as GameObject;
            }
            LvUpUI.SetActive(true);
            SSJJ.Manager.EventManager.Instance.RaiseEvent("palyAnimation", null, null, true);

            Transform param = LvUpUI.transform.Find("BG");
            param.Find("Head").GetComponent<Image>().sprite = LobbyManager.Instance.propsHeadSprites[1];
            param.Find("name").GetComponent<Text>().text = LobbyManager.Instance.userInfo.playerName;
            param.Find("lv").GetComponent<Text>().text = "Lv." + LobbyManager.Instance.userInfo.lv;
            Text contentText = param.Find("Content/title").GetComponent<Text>();
            Transform getNewThing = param.Find("Content/NewWeaponUnlock");
            Text NewThingNameText = getNewThing.Find("Name/Text").GetComponent<Text>();
            NewThingNameText.text = null;
            Image weaponImage = getNewThing.Find("WeaponIcon").GetComponent<Image>();
            Text newWeaponNotice = getNewThing.Find("NextText").GetComponent<Text>();
            Text pinzhiText = getNewThing.Find("grade/Text").GetComponent<Text>();

            //玩家等级处理
            if (oldlv >= 50)
            {
                contentText.text = getStr(4734);
            }
            else
            {
                contentText.text = getStr(783);
            }
            param.Find("LV/oldlv").GetComponent<Text>().text = oldlv.ToString();

            //调整新武器图标
            int lv = LobbyManager.Instance.userInfo.lv;


            List<ShopInfo> shopinfo = new List<ShopInfo>(LobbyManager.Instance.shopProxy.allShopInfo.Values);

            StringBuilder WeaponName = new StringBuilder();
            StringBuilder weaponnotice = new StringBuilder();
            bool has_weapon = false;
            bool has_mastery = false;
            bool has_avatar = false;
            List<int> weaponId = new List<int>();
            List<int> weaponStage = new List<int>();
            List<int> weaponWeaponUpdate = new List<int>();
            List<int> weaponWeaponAge= new List<int>();
            List<int> masteryId = new List<int>();
            List<int> AvatarId = new List<int>();
            List<int> AvatarKind = new List<int>();
            for (int i = 0; i < shopinfo.Count; i++)
            {
                if (shopinfo[i].openLv > oldlv && shopinfo[i].openLv <= lv)
                {
                    if (shopinfo[i].kind == (int)ShopBaseType.SHOP_GROUP_WEAPON_ITEM)
                    {
                        has_weapon = true;
                        weaponId.Add(shopinfo[i].itemId);
                        weaponStage.Add(TplManager.Instance.getShopWeapon()[shopinfo[i].itemId].color);
                        weaponWeaponUpdate.Add(0);
                        weaponWeaponAge.Add(0);
                    }
                    else if (shopinfo[i].kind == (int)ShopBaseType.SHOP_GROUP_AVATAR_WEAPON)
                    {
                        has_weapon = true;
                        weaponId.Add(shopinfo[i].itemId);
                        weaponStage.Add(TplManager.Instance.AvatarWeaponShop[shopinfo[i].itemId].color);
                        weaponWeaponUpdate.Add(0);
                        weaponWeaponAge.Add(0);
                        if (shopinfo [i].stage == 5) {
                            weaponStage[weaponStage.Count - 1] = 6;
                            weaponWeaponUpdate[weaponWeaponUpdate.Count - 1] = shopinfo [i].itemId;
                            weaponWeaponAge[weaponWeaponAge.Count - 1] = AvatarWeaponUpdateTpl.Instance.data[shopinfo [i].itemId].state;
                        } else if (AvatarWeaponUpdateTpl.Instance.data.ContainsKey (shopinfo [i].itemId + 1)) {
                            weaponStage[weaponStage.Count - 1] = AvatarWeaponUpdateTpl.Instance.data[shopinfo [i].itemId + 1].color;
                            weaponWeaponUpdate[weaponWeaponUpdate.Count - 1] = shopinfo [i].itemId + 1;
                            weaponWeaponAge[weaponWeaponAge.Count - 1] = AvatarWeaponUpdateTpl.Instance.data[shopinfo [i].itemId + 1].state;
                        } else {
                            weaponStage[weaponStage.Count - 1] = AvatarWeaponUpdateTpl.Instance.data[shopinfo [i].itemId].color;
                            weaponWeaponUpdate[weaponWeaponUpdate.Count - 1] = shopinfo [i].itemId;
                            weaponWeaponAge[weaponWeaponAge.Count - 1] = AvatarWeaponUpdateTpl.Instance.data[shopinfo [i].itemId].state;
                        }
                    }
                    else if (shopinfo[i].kind == (int)ShopBaseType.SHOP_GROUP_MASTERY)
                    {
                        has_mastery = true;
                        masteryId.Add(shopinfo[i].itemId);
                    }
                    else if (shopinfo[i].kind == (int)ShopBaseType.SHOP_GROUP_AVATAR)
                    {
                        has_avatar = true;
                        AvatarId.Add(shopinfo[i].itemId);
                        AvatarKind.Add(TplManager.Instance.getShopAvatar()[shopinfo[i].itemId].type);
                    }
                }
            }
            if (has_weapon)
            {
                for (int i = 0; i < weaponId.Count; i++)
                {
                    bool istanwan = NorveFenTable.Instance.data.ContainsKey(weaponId[i]);
                    if (i != 0)
                    {
                        WeaponName.Append("、");
                        if (SpriteProvider.getColorAvater(weaponStage[i]) != SpriteProvider.getColorAvater(weaponStage[i - 1]))
                            pinzhiText.text = "<color=#" + SpriteProvider.getColorAvater(weaponStage[i]) + ">" + ColorManager.getStr(weaponStage[i]) + "</color>";
                    }
                    else
                        pinzhiText.text = "<color=#" + SpriteProvider.getColorAvater(weaponStage[i]) + ">" + ColorManager.getStr(weaponStage[i]) + "</color>";
                    WeaponName.Append(TplManager.Instance.getBaseInfoByTypeAndTid(2, weaponId[i]).name);
                    if (weaponWeaponUpdate[i] != 0)
                    {
                        if (weaponWeaponAge[i] == 1)
                        {
                            WeaponName.Append("-四艺");
                        }
                        else if (weaponWeaponAge[i] == 2)
                        {
                            WeaponName.Append("-灵神");
                        }
                        else if (weaponWeaponAge[i] == 3)
                        {
                            WeaponName.Append("-命天");
                        }
                    }
                    if (istanwan)
                    {
                        if (weaponnotice.Length == 0)
                        {
                            weaponnotice.Append(getStr(5155)+"\n");//外传武器已解锁，你可以使用其进入遗忘大陆开始战斗，收集素材获得深红之力！
                        }
                    }
                    else
                    {
                        if (weaponnotice.Length == 0)
                        {
                            if (shopinfo[weaponId[0] - 1].stage > 0)
                            {
                                var stagestr = shopinfo[weaponId[0] - 1].stage == 90 ? "UZ" : (shopinfo[weaponId[0] - 1].stage - 1).ToString();
                                weaponnotice.Append(string.Format(getStr(946), stagestr));
                            }
                        }
                    }
                }
                weaponnotice.Append(getStr(4122)+"\n");//提升武器熟练度，可以获得武器属性加成
                NewThingNameText.text = WeaponName.ToString();
                newWeaponNotice.text = weaponnotice.ToString();
            }
            else weaponImage.enabled = false;
            //熟练度处理
            if (has_mastery)
            {
                for (int i = 0; i < masteryId.Count; i++)
                {
                    if (i != 0)
                        WeaponName.Append("、");
                    WeaponName.Append(TplManager.Instance.getMastery()[masteryId[i]].name);

                }
            }
            //成就称号处理
            bool haveTitle = false;
            foreach (var v in SSJJ.Model.TplManager.Instance.Title.Values)
            {
                if (v.rank == 1 && oldlv < v.lv && v.lv <= lv)
                {
                    if (!haveTitle)
                    {
                        haveTitle = true;
                        contentText.text = getStr(4121);//恭喜，获得新成就称号!
                    }
                    AvatarId.Add(v.id + 10000);
                    AvatarKind.Add(0);
                }
            }

            if (has_avatar)
            {
                for (int i = 0; i < AvatarId.Count; i++)
                {
                    if (i != 0)
                        WeaponName.Append("、");
                    WeaponName.Append(TplManager.Instance.getShopAvatar()[AvatarId[i]].name);
                    if (AvatarKind[i] == 1||(i < weaponWeaponUpdate.Count && weaponWeaponUpdate[i]!=0))
                        weaponnotice.Append(getStr(3674));//更好的装备等你来选择
                    else
                        weaponnotice.Append(getStr(3567));//全新的头像等你来更换
                    NewThingNameText.text = WeaponName.ToString();
                    newWeaponNotice.text = weaponnotice.ToString();
                }
            }


            param.Find("Button").GetComponent<Button>().onClick.RemoveAllListeners();
            switch (lv)
            {
                case 5:
                    param.Find("Content/NewSkillUnlock").gameObject.SetActive(true);
                    param.Find("Content/key").gameObject.SetActive(false);
                    param.Find("Content/WeaponTransitionUnlock").gameObject.SetActive(false);
                    param.Find("Content/RecoveryHp").gameObject.SetActive(false);
                    param.Find("Button/Text").GetComponent<Text>().text = getStr(803);
                    param.Find("Button").GetComponent<Button>().onClick.AddListener(() =>
                    {
                        unlockid = 101001;
                        gotoLockUI();
                    });
                    break;
                case 10:
                case 25:
                case 40:
                    param.Find("Content/NewSkillUnlock").gameObject.SetActive(false);
                    param.Find("Content/key").gameObject.SetActive(false);
                    param.Find("Content/WeaponTransitionUnlock").gameObject.SetActive(false);
                    param.Find("Content/RecoveryHp").gameObject.SetActive(false);
                    param.Find("Button/Text").GetComponent<Text>().text = getStr(803);
                    param.Find("Button").GetComponent<Button>().onClick.AddListener(() =>
                    {
                        unlockid = 101002;
                        gotoLockUI();
                    });
                    break;
                case 15:

                    param.Find("Content/NewSkillUnlock").gameObject.SetActive(false);
                    param.Find("Content/key").gameObject.SetActive(false);
                    param.Find("Content/WeaponTransitionUnlock").gameObject.SetActive(false);
                    param.Find("Content/RecoveryHp").gameObject.SetActive(false);
                    param.Find("Button/Text").GetComponent<Text>().text = getStr(803);
                    param.Find("Button").GetComponent<Button>().onClick.AddListener(() =>
                    {
                        unlockid = 101003;
                        gotoLockUI();
                    });
                    break;
                case 30:
                    param.Find("Content/NewSkillUnlock").gameObject.SetActive(false);
                    param.Find("Content/key").gameObject.SetActive(false);
                    param.Find("Content/WeaponTransitionUnlock").gameObject.SetActive(true);
                    param.Find("Content/RecoveryHp").gameObject.SetActive(false);
                    param.Find("Button/Text").GetComponent<Text>().text = getStr(803);
                    param.Find("Button").GetComponent<Button>().onClick.AddListener(() =>
                    {
                        unlockid = 101005;
                        gotoLockUI();
                    });
                    break;
                case 20:
                    param.Find("Content/NewSkillUnlock").gameObject.SetActive(false);
                    param.Find("Content/key").gameObject.SetActive(false);
                    param.Find("Content/WeaponTransitionUnlock").gameObject.SetActive(false);
                    param.Find("Content/RecoveryHp").gameObject.SetActive(true);
                    param.Find("Button/Text").GetComponent<Text>().text = getStr(803);
                    param.Find("Button").GetComponent<Button>().onClick.AddListener(() =>
                    {
                        if (LobbyManager.Instance.userInfo.lv >= 20)
                            GotoUISync(LobbyState.SingleTower, 0.2f, false);
                        else
                        {
                            if (LobbyManager.Instance.InsertSceneStatus() == false)
                            {
                                CaldeFen.Sound.AudioManager.Play(137, this.transform);
                                CommonManager.Instance.closePopWindow();
                                StartCoroutine(AutoStartBattle(0.4f, LobbyState.SingleTower));
                                LobbyManager.Instance.quickExp = 0;
                                SceneGotoManager.SetNext(GotoFlag.Battle);
                                LobbyManager.Instance.SceneBattleFlag = 0;
                                LobbyManager.Instance.battleBack = LobbyState.SingleTower;
                            }
                        }
                    });
                    break;
                default:
                    if (LobbyManager.Instance.userInfo.lv == 35)
                        newWeaponNotice.text = getStr(4120);//使用更强大的武器吧！
                    else
                        newWeaponNotice.text = "";
                    param.Find("Content/NewSkillUnlock").gameObject.SetActive(false);
                    param.Find("Content/key").gameObject.SetActive(false);
                    param.Find("Content/WeaponTransitionUnlock").gameObject.SetActive(false);
                    param.Find("Content/RecoveryHp").gameObject.SetActive(false);
                    param.Find("Button/Text").GetComponent<Text>().text = getStr(2102);
                    
                    if (LobbyManager.Instance.userInfo.lv < TplExpTable.Instance.data.Length)
                    {
                       
                        if (autoPop)
                        {                           
                            param.Find("Button").GetComponent<Button>().onClick.AddListener(() =>
                            {                              
                                StartCoroutine(AutoStartBattle(0f, LobbyState.SceneUI));
                                GotoSpecial(GotoFlag.Battle, btnsys: 101);
                                LobbyManager.Instance.battleBack = LobbyState.SceneUI;
                                LobbyManager.Instance.BattleBackPara = null;
                            });
                        }
                        else
                        {
                            param.Find("Button/Text").GetComponent<Text>().text = getStr(26);
                            param.Find("Button").GetComponent<Button>().onClick.AddListener(() =>
                            {
                                if (isAuto)
                                {
                                    closeLv();
                                    if (this is LobbySceneDesktop)
                                    {
                                        ChangeActiveGameObject(((LobbySceneDesktop)this).titleButton);
                                    }
                                    if (UI && UI.commonUI.activeSelf)
                                    {
                                        CommonManager.Instance.showPopWindow(UI.commonUI);
                                    }
                                }
                                else
                                {
                                    closeLv();
                                    CommonManager.Instance.closePopWindow();
                                }
                            });
                        }
                    }
                    break;
            }

            Transform pointTra = param.Find("UpGrade/point" + LobbyGameData.changeGrade);
            for (int i = 1; i < 5; i++)
            {
                if (i <= LobbyGameData.changeGrade)
                {
                    param.Find("UpGrade/point" + (6 - i) + "/img").gameObject.SetActive(true);
                }
                else
                {
                    param.Find("UpGrade/point" + (6 - i) + "/img").gameObject.SetActive(false);
                }

            }
            param.Find("UpGrade/pointImg").transform.position = pointTra.position;

#if UNITY_ANDROID || UNITY_IOS
            //强引导
            if (LobbyManager.Instance.userInfo.lv == 35)
            {
                yield return new WaitForSeconds(0.4f);
                LobbyGuideManager.Instance.resetForceGuid(weaponImage.gameObject, GuideEvent.SelectWeapon);
                uint uid = EventManager.Instance.addEventListener(EasyTouch.EvtType.On_Swipe, (o) =>
                {
                    EasyTouch.Swipe swipe = EasyTouch.GetSwipe((Gesture)o);
                    if (swipe == EasyTouch.Swipe.Left)
                    {
                        onNextClick(delegate { EasyTouch.current.enable = false; });

                    }
                    else if (swipe == EasyTouch.Swipe.Right)
                    {
                        onPreviousClick(delegate { EasyTouch.current.enable = false; });
                    }
                },this.gameObject);
                LobbyGuideManager.Instance.m_guideObject.transform.GetComponent<Button>().onClick.AddListener(delegate { EventManager.Instance.removeEventListener(uid); });
            }
#endif
        }
        #endregion
        private void closeLv()
        {
            Destroy(LvUpUI);
            AssetManager.UnloadBundle("Scenes/scene_lobby_lvup");
            EventManager.Instance.RaiseEvent("palyAnimation", null, null, true);
            gotoScenePara = null;
        }
        void gotoLockUI()
        {
            gotoScenePara = new int[] { 1, unlockid };
            playBtnSound(BtnSounds.MainClick);
            pushState(LobbyManager.Instance.State);
            Destroy(LvUpUI);
            AssetManager.UnloadBundle("Scenes/scene_lobby_lvup");
            GotoUISync(LobbyState.WeaponUnlock, 0.4f, false);
        }

        void gotoMasteryUI()
        {
            playBtnSound(BtnSounds.MainClick);
            pushState(LobbyManager.Instance.State);
            Destroy(LvUpUI);
            AssetManager.UnloadBundle("Scenes/scene_lobby_lvup");
            GotoUISync(LobbyState.Mastery, 0.0f, false);
        }

        //弹出窗口blur加载
        public void closeBlur()
        {
            mainBlur.enabled = false;
        }

        public void openBlur(){
            mainBlur.enabled = true;
        }

        #region 快速购买过期武器
        //打开快速购买界面
        public void openBuyExpired()
        {
            ExpiredWarnList = new List<long>();
            for (int i = 0; i < LobbyManager.Instance.warehouseProxy.StorageExpiredWarn.Count; i++)
            {
                long storageid = LobbyManager.Instance.warehouseProxy.StorageExpiredWarn[i];
                StorageBean storageinfo = LobbyManager.Instance.userInfo.storageMap[storageid.ToString()] as StorageBean;
                int shopid = LobbyManager.Instance.shopProxy.getShopId(storageinfo.type, storageinfo.tid);
                if (shopid == -1) continue;
                if (LobbyManager.Instance.shopProxy.allShopInfo[shopid].priceType == 5) ExpiredWarnList.Add(storageid);
            }
            if (ExpiredWarnList.Count == 0) return;
            ShowBuyExpired(true);

        }
        void CloseExpired()
        {
            LobbyManager.Instance.warehouseProxy.StorageExpiredWarn.Clear();
            QuickBuyExpiredUI.gameObject.SetActive(false);
            CommonManager.Instance.closePopWindow();
        }
        //刷新界面
        void ShowBuyExpired(bool isOpen = false)
        {
            if (isOpen)
            {
                QuickBuyExpiredUI.gameObject.SetActive(true);
                CommonManager.Instance.popWindow(QuickBuyExpiredUI);
                CommonManager.Instance.setMaskAction(CloseExpired);
            }
            //初始化
            if (ExpiredBuyList == null)
            {
                Transform trans = QuickBuyExpiredUI;
                ExpiredBuyList = trans.Find("Expiredbuy").GetChild(0).GetChild(0);
                ExpiredPriceInfo = trans.Find("priceinfo");

                PopRenewBtn = (trans.Find("buyBtn")).GetComponent<Button>();
                PopRenewBtn.onClick.AddListener(() => buyExpiredItems(1));
                PopGoldRenewBtn = (trans.Find("GoldbuyBtn")).GetComponent<Button>();
                PopGoldRenewBtn.onClick.AddListener(() => buyExpiredItems(5));
                Button CloseBtn = (trans.Find("bg").Find("CloseRuleDesBtn")).GetComponent<Button>();
                CloseBtn.image.SetNativeSize();
                CloseBtn.onClick.AddListener(CloseExpired);
                ExpiredSelectAllButton = ExpiredPriceInfo.Find("SelectAll").GetComponent<Button>();
                ExpiredSelectAllButton.onClick.AddListener(SelectAllExpired);
                SelectExpiredList = new List<long>();
                SelectExpiredList.Add(ExpiredWarnList[0]);

                //武器显示
                weaponBGsprites = new Sprite[5];
                weaponBGsprites[0] = AssetManager.GetSprite("Scenes/scene_lobby_asset", "color0_frame");
                weaponBGsprites[1] = AssetManager.GetSprite("Scenes/scene_lobby_asset", "color2_frame");
                weaponBGsprites[2] = AssetManager.GetSprite("Scenes/scene_lobby_asset", "color3_frame");
                weaponBGsprites[3] = AssetManager.GetSprite("Scenes/scene_lobby_asset", "color5_frame");
                weaponBGsprites[4] = weaponBGsprites[3];//purple

                if (AvatarTypeIcon == null)
                {
                    AvatarTypeIcon = new Sprite[2];
                    AvatarTypeIcon[1] = AssetManager.GetSprite("Scenes/scene_lobby_lobby", "AvBlueBtn");
                    AvatarTypeIcon[0] = AssetManager.GetSprite("Scenes/scene_lobby_lobby", "AvRedBtn");
                }
            }

            int AllMoney = 0;
            int AllCoin = 0;
            Transform onetemp = ExpiredBuyList.GetChild(0);
            int index = 0;

            foreach (var tempid in ExpiredWarnList)
            {
                index++;
                GameObject item = null;
                Transform itemTransform = null;
                //取得报修武器信息
                StorageBean storageinfo = LobbyManager.Instance.userInfo.storageMap[tempid.ToString()] as StorageBean;
                int shopid = LobbyManager.Instance.shopProxy.getShopId(storageinfo.type, storageinfo.tid);
                ShopInfo shopinfo = LobbyManager.Instance.shopProxy.allShopInfo[shopid];
                TplShopBase tpl = TplManager.Instance.getBaseInfoByTypeAndTid(shopinfo.kind, shopinfo.itemId);

                //添加武器list
                if (ExpiredBuyList.childCount > index - 1)
                {
                    itemTransform = ExpiredBuyList.GetChild(index - 1);
                    item = itemTransform.gameObject;
                    item.SetActive(true);

                }
                else
                {
                    item = Instantiate(onetemp.gameObject) as GameObject;
                    item.name = "buy" + index;
                    itemTransform = item.transform;
                    itemTransform.SetParent(ExpiredBuyList);
                    itemTransform.localScale = Vector3.one;
                    itemTransform.localPosition = Vector3.zero;
                }

                //显示武器信息
                RectTransform namerect = itemTransform.Find("Name") as RectTransform;
                Image weaponNameImage = namerect.GetComponent<Image>();
                Text secondWeaponNameText = namerect.GetChild(0).GetComponent<Text>();
                secondWeaponNameText.text = tpl.name;
                RawImage AvatarIcon = itemTransform.Find("AvatarIcon").GetComponent<RawImage>();
                Image ItemIconImage = itemTransform.Find("itemIcon").GetComponent<Image>();
                Sprite itemIcon = shopinfo.getSprite();
                if (shopinfo.kind == (int)ShopBaseType.SHOP_GROUP_WEAPON_ITEM)
                {
                    ItemIconImage.sprite = itemIcon;
                    SpriteProvider.setImageSize(ItemIconImage, imgSize);
                    ItemIconImage.enabled = true;
                    AvatarIcon.gameObject.SetActive(false);
                    TplShopWeaponItem weaponInfo = tpl as TplShopWeaponItem;
                    //武器框处理
                    if (weaponInfo.color < 3)
                    {
                        weaponNameImage.enabled = false;
                        namerect.sizeDelta = Vector2.zero;
                    }
                    else
                    {
                        weaponNameImage.enabled = true;
                        weaponNameImage.sprite = AssetManager.GetSprite("Scenes/scene_lobby_asset", "WeaponIcon" + (weaponInfo.color - 2));
                        weaponNameImage.SetNativeSize();
                    }
                    Image bg = itemTransform.GetComponent<Image>();
                    bg.sprite = weaponBGsprites[weaponInfo.color - 1];
                }
                else if (shopinfo.kind == (int)ShopBaseType.SHOP_GROUP_AVATAR)
                {
                    TplShopAvatar avatarInfo = tpl as TplShopAvatar;
                    if (avatarInfo.type == 1)
                    {
                        ItemIconImage.enabled = false;
                        AvatarIcon.gameObject.SetActive(true);
                        weaponNameImage.enabled = avatarInfo.groupID >= 1 && avatarInfo.groupID <= AvatarTypeIcon.Length;
                        if (weaponNameImage.enabled) weaponNameImage.sprite = AvatarTypeIcon[avatarInfo.groupID - 1];
                        weaponNameImage.rectTransform.sizeDelta = avataysize;
                        SpriteProvider.setRawImagePivotFromSprite(AvatarIcon, itemIcon, 0.6f);
                    }
                    else
                    {
                        ItemIconImage.enabled = true;
                        AvatarIcon.gameObject.SetActive(false);
                        weaponNameImage.enabled = false;
                        namerect.sizeDelta = Vector2.zero;
                        ItemIconImage.sprite = itemIcon;
                        SpriteProvider.setImageSize(ItemIconImage, imgSize);
                    }
                }
                else
                {
                    ItemIconImage.enabled = true;
                    AvatarIcon.gameObject.SetActive(false);
                    weaponNameImage.enabled = false;
                    namerect.sizeDelta = Vector2.zero;
                    ItemIconImage.sprite = itemIcon;
                    SpriteProvider.setImageSize(ItemIconImage, imgSize);
                }
                itemTransform.Find("Time").GetComponent<Text>().text = shopinfo.getTimeStrbyID(1);

                //选中蒙版显示
                Transform clickimage = itemTransform.Find("click");
                if (SelectExpiredList.Contains(tempid))
                {
                    clickimage.GetChild(0).GetComponent<Image>().enabled = true;
                    AllCoin += shopinfo.getPricebyID(1);
                    AllMoney += (int)(shopinfo.getPricebyID(1) * shopinfo.exchangeRate);
                }
                else
                {
                    clickimage.GetChild(0).GetComponent<Image>().enabled = false;
                }
                //添加点击事件
                Button btn = item.GetComponent<Button>();
                if (btn == null)
                    btn = item.AddComponent<Button>();
                else
                    btn.onClick.RemoveAllListeners();

                btn.onClick.AddListener(delegate { clickExpiredItem(tempid); });


            }//结束循环
            for (int i = index; i < ExpiredBuyList.childCount; i++)
            {
                ExpiredBuyList.GetChild(i).gameObject.SetActive(false);
            }
            ExpiredAllPrice = AllCoin;
            (ExpiredPriceInfo.Find("pricetext").GetChild(0).GetChild(0)).GetComponent<Text>().text = AllCoin.ToString();
            ExpiredAllGoldPrice = AllMoney;
            (ExpiredPriceInfo.Find("pricetext").GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetChild(0)).GetComponent<Text>().text = ExpiredAllGoldPrice.ToString(); ;
            if (SelectExpiredList.Count == ExpiredWarnList.Count) {
                ExpiredSelectAllButton.transform.GetChild(0).GetComponent<Text>().text = getStr(2964);
            } else {
                ExpiredSelectAllButton.transform.GetChild(0).GetComponent<Text>().text = getStr(2752);
            }
            if (SelectExpiredList.Count == 0)
            {
                PopRenewBtn.interactable = false;
                PopRenewBtn.image.color = grey;
                PopRenewBtn.transform.GetChild(0).GetComponent<Text>().color = grey;
                PopGoldRenewBtn.interactable = false;
                PopGoldRenewBtn.image.color = grey;
                PopGoldRenewBtn.transform.GetChild(0).GetComponent<Text>().color = grey;

            }
            else
            {
                PopRenewBtn.interactable = true;
                PopRenewBtn.image.color = Color.white;
                PopRenewBtn.transform.GetChild(0).GetComponent<Text>().color = new Color(0.27f,0.114f,0.114f);
                PopGoldRenewBtn.interactable = true;
                PopGoldRenewBtn.image.color = Color.white;
                PopGoldRenewBtn.transform.GetChild(0).GetComponent<Text>().color = new Color(0.27f, 0.114f, 0.114f);
            }
        }
        //选择支付方式
        void clickExpiredItem(long storageid)
        {
            if (SelectExpiredList.Contains(storageid))
            {
                SelectExpiredList.Remove(storageid);
            }
            else SelectExpiredList.Add(storageid);
            ShowBuyExpired();
        }
        void SelectAllExpired()
        {
            if (SelectExpiredList.Count == ExpiredWarnList.Count)
            {
                SelectExpiredList.Clear();
            }
            else
            {
                for (int i = 0; i < ExpiredWarnList.Count; i++)
                {
                    if (!SelectExpiredList.Contains(ExpiredWarnList[i]))
                    {
                        SelectExpiredList.Add(ExpiredWarnList[i]);
                    }
                }
            }
            ShowBuyExpired();

        }
        #endregion
    }
}
