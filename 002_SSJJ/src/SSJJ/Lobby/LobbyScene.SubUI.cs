/*
 * Switches the lobby between its screens and builds its recharge, buy-confirm and reward popups.
 * GotoUISync maps a LobbyState to a popup child name and asset packs, then starts two coroutines
 * side by side: SyncLoadUI loads the packs, hides the other screens and shows the new one, while
 * JumpWithDelay waits out the delay and the loadingUI flag before it sets
 * LobbyManager.Instance.State. The popup panels are built on first use by lazy properties, and
 * their buttons call the recharge and purchase methods below. gotoRecharge stores the chosen
 * product in shared fields (clickIdAll, amount, product, quantity), which showRecharge and the
 * pay-type buttons later pass on to RechargeCheck.
 */
using UnityEngine;
using System.Collections;
using Loader.Model;
using SSJJ;
using LitJson;
using Loader;
using SSJJ.Model;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using SSJJ.Util;
using SSJJ.Manager;
using DG.Tweening;
using SSJJ.Sound;
using SSJJ.Battle;
using UnityEngine.Events;
using System.Collections.Generic;
using SSJJ.Model;
using SSJJ.Battle;
using SSJJ.Sound;
using SSJJ.UI;
using Random = UnityEngine.Random;
using DG.Tweening;
using SSJJ.Login;
using SSJJ.Channel;

namespace SSJJ.Lobby
{
    public partial class LobbyScene : MonoBehaviour
    {

        /// <summary>
        /// 加载UI界面
        /// </summary>
        /// <param name="state"></param>
        public void GotoUISync(LobbyState state, float DelayTime = 0f, bool firstDeal = false)
        {
            // A second request is dropped while one is still in progress; firstDeal lets a caller
            // force its way through the guard.
            if (isLoading && !firstDeal) return;
            isLoading = true;
            // Cleared here and set back to true only by JumpWithDelay, once the new state has been
            // applied.
            waitTimeDone = false;
            switch (state)
            {
                case LobbyState.Equip:
                    // The string overload prefixes "Scenes/" to the pack name, so this loads
                    // "Scenes/scene_lobby_equip" and then shows the PopUpUI child named
                    // "equipmentUI".
                    StartCoroutine(SyncLoadUI("equipmentUI", "scene_lobby_equip"));
                    break;
                case LobbyState.Shop:
                case LobbyState.Bag:
                    // Shop and Bag share one pack and pass no screen name, so every "UI" child is
                    // hidden and none is switched on here.
                    StartCoroutine(SyncLoadUI("", "scene_lobby_shopandbag"));
                    break;
                case LobbyState.shopWeapon:
                    // With an empty pack name nothing is loaded, loadingUI stays false and
                    // JumpWithDelay only waits out the delay.
                    StartCoroutine(SyncLoadUI("weaponShopUI", ""));
                    break;
                case LobbyState.weaponBag:
                    StartCoroutine(SyncLoadUI("weaponBagUI", ""));
                    break;
                case LobbyState.WeaponUnlock:
                    StartCoroutine(SyncLoadUI("WeaponUnlockUI", ""));
                    break;
                case LobbyState.pveRoom:
                    StartCoroutine(SyncLoadUI("PVERoomUI", "scene_lobby_pveroom"));
                    break;
                case LobbyState.RoomSelecting:
                    Debug.Log("StartCoroutine(SyncLoadUI(RoomUI,scene_lobby_room_icon)); RoomSelecting  ");
                    StartCoroutine(SyncLoadUI("RoomUI", ""));
                    break;
                case LobbyState.CountryRooM:
                    StartCoroutine(SyncLoadUI("CountryRoomUI", ""));
                    break;
                case LobbyState.WeaponStorage:
                    StartCoroutine(SyncLoadUI("WeaponStorageUI", "scene_lobby_weaponstorage"));
                    break;
                case LobbyState.Mail:
                    StartCoroutine(SyncLoadUI("MailUI", "scene_lobby_mail"));
                    break;
                case LobbyState.Welfare:
                    StartCoroutine(SyncLoadUI("WelfareUI", "scene_lobby_welfare"));
                    break;
                case LobbyState.WeaponShop2:
                    StartCoroutine(SyncLoadUI("WeaponShop2UI", "scene_lobby_weaponshop2") );
                    break;
                case LobbyState.Team:
                    StartCoroutine(SyncLoadUI("TeamMainUI", "scene_lobby_team"));
                    break;
                case LobbyState.Idle:
                    Debug.Log("SyncLoadUI IDLE 1");
                    StartCoroutine(SyncLoadUI("LobbyUI", ""));
                    break;
                case LobbyState.CountryLobby:
                    StartCoroutine(SyncLoadUI("CountryLobbyUI", "scene_lobby_country"));
                    break;
                case LobbyState.Friend:
                    StartCoroutine(SyncLoadUI("FriendUI", ""));
                    break;
                case LobbyState.rolesBag:
                    StartCoroutine(SyncLoadUI("RoleBagUI", ""));
                    break;
                case LobbyState.shopStuff:
                    StartCoroutine(SyncLoadUI("StuffShopUI", ""));
                    break;
                case LobbyState.shopRole:
                    StartCoroutine(SyncLoadUI("RoleShopUI", "scene_lobby_roleshop_level"));
                    break;
                case LobbyState.Rank:
                    StartCoroutine(SyncLoadUI("", "scene_lobby_rank"));
                    break;
                case LobbyState.CountryRank://国服端 联邦排行榜
                    StartCoroutine(SyncLoadUI("", "scene_lobby_rank"));
                    break; 
                case LobbyState.Mastery:
                    // Mastery takes an array of packs, so the string[] overload is chosen; those
                    // names get no "Scenes/" prefix added.
                    StartCoroutine(SyncLoadUI("MasteryUI", LobbyAssetConstant.MasteryBundles));
                    break;
                case LobbyState.WareHouse:
                     StartCoroutine(SyncLoadUI("WarehouseUI", "scene_lobby_equip"));
                    break;
                case LobbyState.AR://AR
                    StartCoroutine(SyncLoadUI("AR", "scene_ar_level"));
                    break;
                case LobbyState.Artifact:
                    StartCoroutine(SyncLoadUI("ArtifactUI", "scene_lobby_artifact"));
                    break;
                case LobbyState.Task:
                    StartCoroutine(SyncLoadUI("", "scene_lobby_task"));
                    break;
                case LobbyState.TrainField:
                    StartCoroutine(SyncLoadUI("TrainFieldUI", "scene_lobby_trainfieldlevel"));
                    break;
                case LobbyState.Information:
                    StartCoroutine(SyncLoadUI("InformationUI", "scene_lobby_information"));
                    break;
                default:
                    // No loader runs for an unmapped state, but JumpWithDelay below is still
                    // started, so the state is still applied once the delay ends.
                    setGotoScene(false);
                    break;
            }
            // The delay timer runs alongside the load coroutine; the state changes once its packs are loaded.
            StartCoroutine(JumpWithDelay(state, DelayTime));
        }

        /// <summary>
        /// The first statement runs as soon as StartCoroutine is called, so loadingUI is already
        /// set when GotoUISync starts JumpWithDelay right after it.
        /// </summary>
        IEnumerator SyncLoadUI(string uiLevel, string uiResources)
        {
            // An empty pack name means nothing to load; for example "scene_lobby_mail" sets the
            // flag and loads "Scenes/scene_lobby_mail".
            loadingUI = uiResources != "";
            if (loadingUI) yield return StartCoroutine(AssetManager.LoadBundle("Scenes/" + uiResources));
            // Clearing the flag here lets JumpWithDelay change the state during the two frame
            // waits below, before the panel itself is shown.
            loadingUI = false;
            yield return null;
            yield return null;
            //开始加载   

            for (int i = 0; i < PopUpUI.childCount; i++)
            {
                var child = PopUpUI.GetChild(i);
                // Only children whose names end in "UI" are treated as screens; other popups under
                // PopUpUI keep their visibility.
                if(child.name.EndsWith("UI"))
                    child.gameObject.SetActive(false);
            }

            // Only the last loaded pack is kept in the bundle field; initThingGetPanel later loads
            // "newBuyConfirmPanel" from whatever pack this left there. A pack that is not loaded
            // leaves the field as it was, so the hall background can still be read from it.
            if (uiResources != "") bundle = AssetManager.GetBundle(uiResources+".unity3d") ?? bundle;

            if (uiLevel != "")
            {
                // Transform.Find with a plain name only looks at direct children, so each screen
                // must sit directly under PopUpUI with exactly this name.
                PopUpUI.Find(uiLevel).gameObject.SetActive(true);
            }
            
            yield return null;
        }

        /// <summary>
        /// Loads each pack in turn, waiting for each to finish before starting the next. The names
        /// are used as given, with no prefix added.
        /// </summary>
        private IEnumerator SyncLoadUI(string uiLevel, string[] uiResources = null)
        {
            loadingUI = true;
            for (int i = 0; uiResources != null && i < uiResources.Length; i++)
                yield return StartCoroutine(AssetManager.LoadBundle(uiResources[i]));
            loadingUI = false;
            yield return null;
            yield return null;

            // Unlike the string overload, this pass hides every child of PopUpUI, not only the
            // screens.
            for (int i = 0; i < PopUpUI.childCount; i++)
            {
                PopUpUI.GetChild(i).gameObject.SetActive(false);
            }

            for (int i = 0; i < PopUpUI.childCount; i++)
            {
                var child = PopUpUI.GetChild(i);
                if (child.name.EndsWith("UI"))
                    child.gameObject.SetActive(false);
            }

            if (!uiResources.isNull())
            {
                for (int i = 0; i < uiResources.Length; i++)
                    bundle = AssetManager.GetBundle(uiResources[i] + ".unity3d") ?? bundle;
            }

            if (uiLevel != "")
            {
                // The named child must exist under PopUpUI, or the Find call yields null before
                // SetActive is reached.
                PopUpUI.Find(uiLevel).gameObject.SetActive(true);
            }

            yield return null;
        }
        // Set while SyncLoadUI loads a screen's packs: the state changes once they are in.
        bool loadingUI;

        /// <summary>
        /// WaitForSeconds yields at least once even for a zero delay, so the state always changes
        /// on a later frame than the call.
        /// </summary>
        private IEnumerator JumpWithDelay(LobbyState state, float DelayTime)
        {
            yield return new WaitForSeconds(DelayTime);
            while (loadingUI) yield return null;

            waitTimeDone = true;
            // The state is set only after both the delay and the load have finished.
            LobbyManager.Instance.State = state;
            setGotoScene(false);
        }

        #region SubUI

        #region BattleReport


        /// <summary>
        /// Chooses which result panel to open. PVE rooms are checked first, then report type 1,
        /// then the room's raceType. Every path ends in OpenBattleResult with either
        /// "BIOBattleEndToReport" or "NomalBattleEndToReport".
        /// </summary>
        void showBattleReport(ClientBattleReport cbReport)
        {
            if (GameModeProxy.Instance.isPve(cbReport.roomData.raceType))
            {
                OpenBattleResult("NomalBattleEndToReport");
            }
            else if (cbReport.type == 1)
            {
                // Index 7 is only written when the list is long enough to hold it.
                if (LobbyManager.Instance.raceCallBackStateList != null && LobbyManager.Instance.raceCallBackStateList.Count > 7) LobbyManager.Instance.raceCallBackStateList[7] = false;
                OpenBattleResult("BIOBattleEndToReport");
                // The type 1 path is the only one that also makes this server call.
                LobbyManager.Instance.callRemote("showSingleBattleReport", null);
            }
            else
            {                
                int raceType = cbReport.roomData.raceType;
                // These three race types and the six below open the same panel; only this group
                // logs its raceType first.
                if (raceType == 5 || raceType == 9 || raceType == 34)
                {
                    Debug.Log("raceType :" + raceType);
                    OpenBattleResult("BIOBattleEndToReport");
                }
                else if (raceType == 6 || raceType == 7 ||
                        raceType == 14 || raceType == 16 ||
                        raceType == 17 || raceType == 20)
                {
                    OpenBattleResult("BIOBattleEndToReport");
                }
                else
                {
                    // Any raceType not listed in either group falls back to the normal panel.
                    OpenBattleResult("NomalBattleEndToReport");
                }
            }

        }

        void OpenBattleResult(string type)
        {
            // No result panel is opened while LoginManager reports a game in progress.
            if (LoginManager.isInGameing) return;
            Debug.Log(type);
            StartCoroutine(ShowBattleEndToReport(type));
        }
        
        /// <summary>
        /// Waits one frame, then calls battleEnd on the panel named by type. The panel must be a
        /// direct child of PopUpUI and must carry a BattleResultUI.
        /// </summary>
        IEnumerator OpenBattleResultIEnu(string type)
        {
            yield return null;

            PopUpUI.Find(type).GetComponent<BattleResultUI>().battleEnd();

        }

        IEnumerator OpenBattleResult_BIO()
        {
            yield return null;
            // The cast gives null when reportModel is not a SingleBattleReport, and that null is
            // passed on to initShow.
            var Report = LobbyManager.Instance.reportModel as SingleBattleReport;
            PopUpUI.Find("greatBattle").GetComponent<GreatBattleWindow>().initShow(Report);
        }

        /// <summary>
        /// The color is a hex string without the '#', for example ("Win", "ff0000") gives
        /// "&lt;color=#ff0000&gt;Win&lt;/color&gt;".
        /// </summary>
        string richText_color(string text, string color)
        {
            text = "<color=#" + color + ">" + text + "</color>";
            return text;
        }
        #endregion
        #endregion

        private string getStr(int id)
        {
            return Loader.LanguageManager.GetString(id);
        }


        /// <summary>
        /// Builds the reward panel on first access, from the pack that was last stored in bundle.
        /// </summary>
        private Transform GetNewThingsUI
        {
            get
            {
                if (_GetNewThingsUI == null) initThingGetPanel();
                return _GetNewThingsUI;
            }
        }

        /// <summary>
        /// Built on first access; the recharge properties below follow the same pattern.
        /// </summary>
        private Transform buyConfirmPanel
        {
            get
            {
                if (_buyConfirmPanel == null) initBuyConfirm();
                return _buyConfirmPanel;
            }
        }
        public Transform RechargeUI
        {
            get
            {
                if (_RechargeUI == null)
                {
                    initPayRMP();
                }
                return _RechargeUI;
            }
        }

        public Transform RechargePayUI
        {
            get
            {
                if (_RechargePayUI == null)
                {
                    initPayTypeUI();
                }
                return _RechargePayUI;
            }
        }

        private Transform QuickBuyExpiredUI
        {
            get
            {
                // Looked up once by scene path and then cached, so the object must already exist
                // in the scene on first access.
                if (_QuickBuyExpiredUI == null) _QuickBuyExpiredUI = GameObject.Find("PopUpRoot/QuickBuyExpiredUI").transform;
                return _QuickBuyExpiredUI;
            }
        }

        /// <summary>
        /// The local bundle hides the shared field, so building this panel leaves the field used by
        /// initThingGetPanel unchanged. The recharge pack must already be loaded, and the panel is
        /// left hidden until gotoRecharge shows it.
        /// </summary>
        void initPayTypeUI()
        {
            AssetBundle bundle = AssetManager.GetBundle("Scenes/scene_lobby_recharge");
            GameObject _o = bundle.LoadAsset<GameObject>("RechargePayUI");
            _RechargePayUI = GameObject.Instantiate(_o).transform;
            _RechargePayUI.FindComponentInChild<Button>("recharge_close_btn").onClick.AddListener(() =>
            {
                playBtnSound(BtnSounds.MainClick);
                closeRechargePayUI();
            });

            // Each payment button passes a different fixed channel code to RechargeCheck through
            // its own open method.
            _RechargePayUI.FindComponentInChild<Button>("pay_wchat").onClick.AddListener(() =>
            {
                
                playBtnSound(BtnSounds.MainClick);
                openWeChatPay();
            });

            _RechargePayUI.FindComponentInChild<Button>("pay_alipay").onClick.AddListener(() =>
            {
                playBtnSound(BtnSounds.MainClick);
                openAliPay();
            });
            _RechargePayUI.FindComponentInChild<Button>("pay_UnionPay").onClick.AddListener(() =>
            {
                playBtnSound(BtnSounds.MainClick);
                openUnionPay();
            });

            // Both amount fields start empty; gotoRecharge fills them each time the panel opens.
            PayMoneyNum = _RechargePayUI.FindComponentInChild<Text>("pay_Money_Num");
            PayMoneyNum.text = "";
            PayDiamondNum = _RechargePayUI.FindComponentInChild<Text>("pay_diamond_num");
            PayDiamondNum.text = "";
            _RechargePayUI.FindComponentInChild<Text>("titleText").text = getStr(2167);
            _RechargePayUI.FindComponentInChild<Text>("pay_Money_text").text = getStr(435);
            _RechargePayUI.FindComponentInChild<Text>("pay_diamond_text2").text = getStr(2686);
            _RechargePayUI.FindComponentInChild<Text>("pay_alipay_text").text = getStr(2169);
            _RechargePayUI.FindComponentInChild<Text>("pay_wchat_text").text = getStr(2170);
            _RechargePayUI.FindComponentInChild<Text>("pay_unionpay_text").text = getStr(2171);
            _RechargePayUI.FindComponentInChild<Text>("pay_text").text = getStr(2172);
            _RechargePayUI.FindComponentInChild<Text>("pay_telephone").text = getStr(2173);
            _RechargePayUI.gameObject.SetActive(false);
        }

        /// <summary>
        /// Builds the product list and the confirm dialog that closeRechargePayUI shows.
        /// </summary>
        void initPayRMP()
        {
            GameObject _o = AssetManager.GetGameObject("Scenes/scene_lobby_recharge", "RechargeUI");
            GameObject ob = GameObject.Instantiate(_o);
            _RechargeUI = ob.transform;
            _RechargeUI.gameObject.SetActive(false);
            // Fills slots 0 to 7, so AppManager.Status.products needs at least eight entries; if
            // Status is null, no slot gets a listener or data.
            for (int i = 0; i <= 7; i++)
            {
                Product product = null;
                if (AppManager.Status == null)
                    break;
                product = AppManager.Status.products[i];
                // The per-pass copy is needed because every lambda shares the single loop variable
                // i; capturing i would make every button pass 8.
                int clickId = i;
                _RechargeUI.FindComponentInChild<Button>("recharge_btn_" + i).onClick.AddListener(() =>
                {
                    gotoRecharge(clickId);
                });
                GameObject obItem = _RechargeUI.FindObjectInChild("item" + i);
                obItem.transform.FindComponentInChild<Text>("diamond_num").text = product.diamond_num.ToString();
                // Shows the symbol and the bonus amount side by side, for example "+" and 60 give
                // "+60".
                obItem.transform.FindComponentInChild<Text>("diamond_num_1").text = product.diamond_num_symbol.ToString() + product.diamond_num_1.ToString();
                obItem.transform.FindComponentInChild<Text>("money_text").text = product.money_type.ToString() + product.money_num.ToString();
                GameObject super_value_ob = obItem.transform.FindObjectInChild("super_value");
                GameObject send_gold_ob = obItem.transform.FindObjectInChild("send_gold");
                // Comparing the string form lets flag be a number or a string; "1" shows the
                // super_value badge, anything else shows send_gold.
                if (product.flag.ToString() == "1")
                {
                    super_value_ob.SetActive(true);
                    send_gold_ob.SetActive(false);
                }
                else
                {
                    super_value_ob.SetActive(false);
                    send_gold_ob.SetActive(true);
                }
            }

            _RechargeUI.FindComponentInChild<Button>("recharge_close_btn").onClick.AddListener(() =>
            {
                playBtnSound(BtnSounds.Close);
                // Closing resets NOmoney so a later purchase check starts from 0.
                NOmoney = 0;
                closeRechargeUI();
            });
            GameObject AlertRechargePayUI_o = AssetManager.GetGameObject("Scenes/scene_lobby_recharge", "AlertRechargePayUI");
            GameObject AlertRechargePayUI_ob = GameObject.Instantiate(AlertRechargePayUI_o);
            AlertRechargePayUI = AlertRechargePayUI_ob.transform;
            AlertRechargePayUI.FindComponentInChild<Text>("tips_text").text = getStr(2174);
            AlertRechargePayUI.FindComponentInChild<Text>("ok_text").text = getStr(2175);
            AlertRechargePayUI.FindComponentInChild<Text>("cancel_text").text = getStr(312);
            RechargeOkBtn = AlertRechargePayUI.FindObjectInChild("RechargeOkBtn").GetComponent<Button>();
            RechargeOkBtn.onClick.AddListener(() =>
            {
                OpenAlertRechager(true);
            });
            RechargeCancelBtn = AlertRechargePayUI.FindObjectInChild("RechargeCancelBtn").GetComponent<Button>();
            RechargeCancelBtn.onClick.AddListener(() =>
            {
                OpenAlertRechager(false);
            });
            AlertRechargePayUI.gameObject.SetActive(false);
        }


        /// <summary>
        /// Instantiates the purchase dialog from the common pack, caches its text and image fields,
        /// and wires the price arrows and the two buy buttons.
        /// </summary>
        void initBuyConfirm()
        {
            AssetBundle bundle = AssetManager.GetBundle("Scenes/scene_common_asset");
            _buyConfirmPanel = (GameObject.Instantiate(bundle.LoadAsset("buyConfirmPanel2")) as GameObject).transform;
            // SetParent keeps the world position by default, so the anchored position and scale
            // are reset right after to place the panel at the center at its normal size.
            _buyConfirmPanel.SetParent(PopUpUI);
            _buyConfirmPanel.gameObject.SetActive(false);
            _buyConfirmPanel.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
            _buyConfirmPanel.localScale = Vector3.one;

            obj3bg = _buyConfirmPanel.FindObjectInChild("3rdBg");
            nowGold = _buyConfirmPanel.FindComponentInChild<Text>("nowGold");
            priceGold = _buyConfirmPanel.FindComponentInChild<Text>("priceGold");
            endGold = _buyConfirmPanel.FindComponentInChild<Text>("endGold");

            moneyText = _buyConfirmPanel.FindComponentInChild<Text>("moneyText");
            remainText = _buyConfirmPanel.FindComponentInChild<Text>("remainText");
            popItemName = _buyConfirmPanel.FindComponentInChild<Text>("popItemName");
            popItemImg = _buyConfirmPanel.FindComponentInChild<Transform>("popItemImg");
            popDescription = _buyConfirmPanel.FindComponentInChild<Text>("popDescription");
            popPT = _buyConfirmPanel.FindComponentInChild<Text>("popPT");
            popPT0 = _buyConfirmPanel.FindComponentInChild<Text>("popPT0");

            popGold = _buyConfirmPanel.FindObjectInChild("popGold");
            popMoney = _buyConfirmPanel.FindObjectInChild("popMoney");

            line = _buyConfirmPanel.FindObjectInChild("Line");

            leftArr = _buyConfirmPanel.FindComponentInChild<Button>("leftArr");
            rightArr = _buyConfirmPanel.FindComponentInChild<Button>("rightArr");
            // The arrows step the price choice down or up by one through changePrice.
            leftArr.onClick.AddListener(() =>
            {
                changePrice(-1);
            });
            rightArr.onClick.AddListener(() =>
            {
                changePrice(1);
            });

            popSayItLater = _buyConfirmPanel.FindComponentInChild<Button>("popSayItLater");
            popSayItLater.image.SetNativeSize();
            popSayYes_Money = _buyConfirmPanel.FindComponentInChild<Button>("popSayYes_Money");
            popSayYes_Gold = _buyConfirmPanel.FindComponentInChild<Button>("popSayYes_Gold");

            popSayItLater.onClick.AddListener(() =>
            {
                playBtnSound(BtnSounds.Close);
                NOmoney = 0;
                closeBuyConfirm();
            });
            // The money button uses BuyConfirm's default channel of 1, and the gold button passes
            // 5, which turns on the gold balance check.
            popSayYes_Money.onClick.AddListener(() => BuyConfirm());
            popSayYes_Gold.onClick.AddListener(() => BuyConfirm(5));
        }

        /// <summary>
        /// Reads "newBuyConfirmPanel" from the shared bundle field. That pack must have been loaded
        /// by a screen switch before this panel is first used.
        /// </summary>
        void initThingGetPanel()
        {
            _GetNewThingsUI = (GameObject.Instantiate(bundle.LoadAsset("newBuyConfirmPanel")) as GameObject).transform;
            _GetNewThingsUI.gameObject.SetActive(false);
            _GetNewThingsUI.localScale = Vector3.one;
            // The canvas is given MainCamera so it renders in the same camera space as the lobby.
            _GetNewThingsUI.GetComponent<Canvas>().worldCamera = MainCamera;

            goodsInfo = _GetNewThingsUI.FindComponentInChild<Text>("goodsInfo");
            AvatarInfoText = _GetNewThingsUI.FindComponentInChild<Text>("AvatarInfoText");
            AvatarText = _GetNewThingsUI.FindComponentInChild<Text>("AvatarText");
            goodsImage = _GetNewThingsUI.FindComponentInChild<Image>("goodsImage");
            avatarImage = _GetNewThingsUI.FindComponentInChild<Image>("avatarImage");
            BagsPanel = _GetNewThingsUI.FindObjectInChild("BagsPanel");
            PacksPanel = _GetNewThingsUI.FindObjectInChild("PacksPanel");
            commonPanel = _GetNewThingsUI.FindObjectInChild("commonPanel");
            goodsPanel = _GetNewThingsUI.FindObjectInChild("goodsPanel");
            avatarPanel = _GetNewThingsUI.FindObjectInChild("avatarPanel");

            // PacksPanelList needs room for 12 entries, filled from children named "Item1" to
            // "Item12".
            for (int i = 0; i < 12; i++)
            {
                PacksPanelList[i] = PacksPanel.transform.FindObjectInChild("Item" + (i + 1));
            }
            PacksPanelGoBtn = _GetNewThingsUI.FindComponentInChild<Button>("PacksPanelGoBtn");
            PacksPanelGoBtn.onClick.AddListener(() => gotoWareHouse());

            goodsNoticeText = _GetNewThingsUI.FindComponentInChild<Text>("goodsNoticeText");
            NoticeText = _GetNewThingsUI.FindComponentInChild<Text>("NoticeText");

            equipButton = _GetNewThingsUI.FindComponentInChild<Button>("equipButton");
            equipButton.onClick.AddListener(() => onEquip());
            equipAvatarButton = _GetNewThingsUI.FindComponentInChild<Button>("equipAvatarButton");
            equipAvatarButton.onClick.AddListener(() => onAvatarEquip());
            GoButton = _GetNewThingsUI.FindComponentInChild<Button>("GoButton");
            GoButton.onClick.AddListener(() => gotoWareHouse());

            popBG = _GetNewThingsUI.FindComponentInChild<Button>("popBG");
            popBG.onClick.AddListener(() => closeNewBuyConfirmPanel(false));

            // Records BagsPanel's local position as it is right after the panel is built.
            BagsPanelVector3 = BagsPanel.transform.localPosition;

            // bagBtns needs room for five buttons, named "BagBtn1" to "BagBtn5".
            for (int i = 0; i < 5; i++)
            {
                bagBtns[i] = _GetNewThingsUI.FindComponentInChild<Button>("BagBtn" + (i + 1));
            }
        }

        //充值
        public void gotoRecharge(int clickId)
        {
            Debug.Log("gotoRecharge ==" + clickId);
            // These fields hold the chosen product for whichever pay path runs next: showRecharge
            // or one of the pay-type buttons.
            clickIdAll = clickId;
            Product product = null;
            product = AppManager.Status.products[clickId];
            amount = product.money_num;
            this.product = product.product_id.ToString();
            quantity = 1;


            // These two channels get the in-game pay-type picker instead of the platform flow.
            if (ChannelManager.CurrentChannel is Channel_Melrenia || ChannelManager.CurrentChannel is Channel_Melrenia_UC)
            {
                RechargePayUI.gameObject.SetActive(true);
                PayMoneyNum.text = amount.ToString();
                // The diamond field shows base plus bonus, for example 600 and 60 give "660".
                PayDiamondNum.text = (product.diamond_num + product.diamond_num_1).ToString();
                RechargeUI.gameObject.SetActive(false);
            }
            else
            {
                // If the online config turns quick_login on, the account bind is checked before
                // paying; otherwise payment starts at once.
                var quick = OnlineConfigManager.GetBool("quick_login", "lobby");
                if (quick)
                {
                    StartCoroutine(CheckChannelBind());
                }
                else
                {
                    showRecharge();
                }
            }
        }

        IEnumerator CheckChannelBind()
        {
            // The callback runs when getBindProgress reports. For a QUICK channel, a bound account
            // pays directly; an unbound one sees a prompt first. Any other channel type pays
            // directly.
            yield return LobbyManager.Instance.getBindProgress((BindContent c)=>
            {
                switch (c.channelType)
                {
                    case ChannelEnum.QUICK:
                        if (c.bind == true)
                        {
                            showRecharge();
                        }
                        else
                        {
                            // Uses the backing field, so this relies on the recharge list having
                            // been built already, as it is when a product button started this
                            // call.
                            _RechargeUI.gameObject.SetActive(false);
                            CommonManager.Instance.openPopGuideWindow(string.Format("您尚未绑定任何平台账号。\n请先绑定平台账号。\n（通过绑定账号，可以使您的数据永久保存，\n防止\n丢失、被盗）\n前往绑定？"), () => {
                                // Choosing to bind shows the loading overlay and asks the server
                                // to join the channel; choosing to skip still goes on to payment.
                                CommonManager.Instance.openLoading(3f);
                                LobbyManager.Instance.callRemoteParams("joinChannel", "01", "", "", -1000, 0, 0);
                            }, () =>
                            {
                                showRecharge();
                            });
                        }
                        break;
                    default:
                        showRecharge();
                        break;
                }
            });

        }

        //充值弹窗
        public void showRecharge()
        {
            CommonManager.Instance.openLoading(3f);
            // Pays through the platform's own ID, where the pay-type buttons below pass fixed
            // codes instead.
            string payChannel = PlatformManager.PlatformID;
            StartCoroutine(this.RechargeCheck(clickIdAll, payChannel, amount, product, quantity));
        }

        public void showMsg(string msg)
        {
            ShowError(msg);
        }

        void closeRechargePayUI()
        {
            // With ifPaySuccess still 0, closing goes back to the product list; any other value
            // opens the confirm alert instead.
            if (ChannelManager.ifPaySuccess == 0)
            {
                RechargePayUI.gameObject.SetActive(false);
                RechargeUI.gameObject.SetActive(true);
            }
            else
            {
                AlertRechargePayUI.gameObject.SetActive(true);
            }
        }
        void openWeChatPay()
        {
            Debug.Log("openWeChatPay---pay_wchat---===" );
            CommonManager.Instance.openLoading(3f);
            // Each pay button calls RechargeCheck with the product stored by gotoRecharge and its
            // own fixed channel code.
            StartCoroutine(this.RechargeCheck(clickIdAll, "2", amount, product, quantity));
        }

        void openAliPay()
        {
            Debug.Log("openAliPay---openAliPay---===");
            CommonManager.Instance.openLoading(3f);
            StartCoroutine(this.RechargeCheck(clickIdAll, "1", amount, product, quantity));
        }

        void openUnionPay()
        {
            Debug.Log("openUnionPay---openUnionPay---===");
            CommonManager.Instance.openLoading(3f);
            StartCoroutine(this.RechargeCheck(clickIdAll, "3", amount, product, quantity ));
        }

        void closeRechargeUI()
        {
            Debug.Log("XXXXXXXXXXXXXXXXXXXX0 close0UI");
            RechargeUI.gameObject.SetActive(false);
            CommonManager.Instance.closePopWindow();
        }

        /// <summary>
        /// The dialog is hidden and the pop window closed before any check, so it is gone even when
        /// the purchase is refused.
        /// </summary>
        void BuyConfirm(int buyChannel = 1)
        {
            buyConfirmPanel.gameObject.SetActive(false);
            CommonManager.Instance.closePopWindow();
            //卡币
            if (NOmoney == 1)
            {
                // When NOmoney is 1, only the money channel is stopped; the gold channel goes on
                // to its own balance check below.
                if (buyChannel == 1)
                {
                    dontHavaEnoughMoney();
                    return;
                }
            }
            //卡点
            else if (NOmoney == 2)
            {
                // When NOmoney is 2, both channels are stopped.
                dontHavaEnoughGP();
                return;
            }
            if (buyChannel == 5)
            {
                // The cost in gold is the item price times the exchange rate, cut to an int; for
                // example 100 at a rate of 1.5 gives 150, which is refused when the user has 120
                // gold.
                if ((int)(shopItem.getPricebyID(buyKind) * shopItem.exchangeRate) > LobbyManager.Instance.userInfo.gold)
                {
                    dontHavaEnoughDiamond();
                    return;
                }
            }
            // Reached only when every check for the chosen channel has passed.
            BuyBtnClick(buyChannel);
        }

        void closeBuyConfirm()
        {
            buyConfirmPanel.gameObject.SetActive(false);
            CommonManager.Instance.closePopWindow();
        }

        public void ShowAlertRecharge(string str_text, bool if_show)
        {
            // Shows or hides the alert and sets its text on every call, whether it is shown or
            // hidden.
            AlertRechargeUI.SetActive(if_show);
            RechargeText.text = str_text;
        }
    }
}
