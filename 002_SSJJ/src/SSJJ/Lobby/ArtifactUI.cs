/*
 * Drives a lobby screen for casting artifacts from collected pieces, with one tab per unlocked
 * artifact, a grid of reward slots, and a casting button. Awake resolves the widgets and builds
 * the tabs, and Start selects a tab. Selecting a tab sends getArtifactGoodsInfo; the reply,
 * delivered through eventHandler, fills artifactRecord and sets the price in cost. Then
 * DrawGetArtifactGoodsInfo draws the slots, ShowBalance reads the piece balance from user storage,
 * and CheckArtifact updates the red points. Casting sends castingArtifact; its callback marks the
 * item as obtained, reprices, plays an effect and shows the reward. initSuipian must run before
 * showSuipian and before this object is destroyed, because OnDestroy destroys the piece panel it
 * creates.
 */
using UnityEngine;
using Loader;
using System;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Collections;
using common.net;
using SSJJ.Model;
using SSJJ.Manager;
using SSJJ.Sound;
using SSJJ.UI;

namespace SSJJ.Lobby
{
    public class ArtifactUI : MonoBehaviour
    {
        /// <summary>
        /// Set by the creator of this component. It supplies button sounds and navigation, and its
        /// MainCamera becomes the camera of the piece panel's canvas.
        /// </summary>
        public LobbyScene Scene;

        /// <summary>
        /// Bundle that holds the piece panel prefab and the pack icon drawn for kind 4 items.
        /// OnDestroy unloads it.
        /// </summary>
        private string bundleName = "Scenes/scene_lobby_artifact";
        private AssetBundle assetBundle;
        private Button exitButton;
        /// <summary>
        /// First child of this object; most widget paths below are resolved relative to it.
        /// </summary>
        private Transform maintTransform;
        private GameObject castingEffect;
        /// <summary>
        /// Hidden template tab; DrawButtonList clones it once per unlocked artifact and never shows
        /// the template itself.
        /// </summary>
        private Button artifactCasting;
        private GameObject artifactCastingPanel;
        private GameObject itemListGo;
        private Button receiveButton;
        private Button getPiecesButton;
        private Text balanceText;
        private Text costText;
        
        private TplActivity acts0;
        private TplActivity[] actslist = new TplActivity[6];
        private GameObject rulePanel;

        /// <summary>
        /// Maps an artifact template id to its cloned tab. DrawButtonList rebuilds it, wait()
        /// indexes it, and DrowButtonClick restyles every entry in it.
        /// </summary>
        private Dictionary<int, GameObject> buttonDic = new Dictionary<int, GameObject>();
        /// <summary>
        /// The selected artifact id, parsed from the clicked tab's name. The same value is written
        /// to artifactProxy, and wait() reselects it on a later Start when it is non-zero.
        /// </summary>
        private int artifactId = 0;
        private int todayOnlineTime = 0;
        public GameObject suipianObj;
        private ArtifactProxy artifactProxy;
        private GameObject packTip;
        /// <summary>
        /// Amount of the storage stuff with tid 129, recomputed by ShowBalance. It is 0 when the
        /// user holds none.
        /// </summary>
        private int balance = 0;
        private ActivityShenqiSuiPian suipianUI;
        // 当前神器的碎片合成记录
        private Dictionary<string, int> artifactRecord = new Dictionary<string, int>();
        /// <summary>
        /// Price for the next cast, kept as a string and parsed on each use. The value "100000" is
        /// what the price tables produce past nine obtained items, and ShowCost treats any value at
        /// or above it as "cannot cast".
        /// </summary>
        private string cost = "0";

        private string getString(int id)
        {
            return LanguageManager.GetString(id);
        }
        private string richText_color(string text, string color)
        {
            text = "<color=#" + color + ">" + text + "</color>";
            return text;
        }
        /// <summary>
        /// Used only with fixed "#RRGGBBAA" literals in the tab styling methods. The bool returned
        /// by the parse is ignored.
        /// </summary>
        private Color html2Color(string html)	
        {
            Color co;
            ColorUtility.TryParseHtmlString(html, out co);
            return co;
        }

        /// <summary>
        /// Also reached through OnDestroy, which sets AutoPopLvUp again, so the flag is restored
        /// even when the screen closes some other way.
        /// </summary>
        private void onExitButtonClick()
        {
            Scene.playBtnSound(BtnSounds.Back);
            Scene.AutoPopLvUp = true;
            Scene.GotoUISync(LobbyState.Idle, 0.0f, false);
        }
        /// <summary>
        /// Every lookup below uses a fixed hierarchy path in the prefab. Renaming or moving a child
        /// makes FindChild return null, and the chained call then throws. Unity runs Awake before
        /// Start, so buttonDic is filled before wait() indexes it.
        /// </summary>
        private void Awake()
        {
            artifactProxy = LobbyManager.Instance.artifactProxy;
            exitButton = ObjectUtility.FindComponent<Button>("exitBtn");
            // The exit button is found by name rather than under this transform, so existing
            // handlers are cleared first and only this instance's handler stays attached.
            exitButton.onClick.RemoveAllListeners();
            exitButton.onClick.AddListener(onExitButtonClick);

            
            // The bundle is expected to be loaded already. The weapon storage bundle load is only
            // started and not awaited, and OnDestroy unloads both bundles.
            assetBundle = AssetManager.GetBundle(bundleName);
            StartCoroutine(AssetManager.LoadBundle("Scenes/scene_lobby_weaponstorage"));
            maintTransform = transform.GetChild(0);
            artifactCasting = maintTransform.FindChild("TopButton/ButtonList").GetChild(0).GetComponent<Button>();
            artifactCasting.transform.FindChild("Image").gameObject.SetActive(false);
            // The template stays inactive; clones are activated individually in DrawButtonList.
            artifactCasting.gameObject.SetActive(false);
            artifactCastingPanel = maintTransform.FindChild("PanelList/Main/ArtifactCastingPanel").gameObject;
            itemListGo = artifactCastingPanel.transform.FindChild("ItemList").gameObject;
            receiveButton = artifactCastingPanel.transform.FindChild("OptionPanel/ReceiveButton").GetComponent<Button>();
            // The receive button starts a cast, which ArtifactCasting gates on balance and money.
            receiveButton.onClick.AddListener(ArtifactCasting);
            receiveButton.transform.GetChild(0).GetComponent<Text>().text = getString(3309);
            // Both red points start hidden; CheckArtifact sets them after the first goods info
            // reply.
            receiveButton.transform.FindChild("redpoint").gameObject.SetActive(false);

            costText = artifactCastingPanel.transform.FindChild("OptionPanel/CostText").GetComponent<Text>();

            getPiecesButton = artifactCastingPanel.transform.FindChild("OptionPanel/GetPiecesButton").GetComponent<Button>();
            getPiecesButton.GetComponentInChildren<Text>().text = getString(3396);

            getPiecesButton.onClick.AddListener(GetPieces);
            getPiecesButton.transform.FindChild("redpoint").gameObject.SetActive(false);
            balanceText = artifactCastingPanel.transform.FindChild("OptionPanel/BalanceText").GetComponent<Text>();

            castingEffect = maintTransform.FindChild("Effect").FindChild("castingeffect").gameObject;
            castingEffect.SetActive(false);

            rulePanel = artifactCastingPanel.transform.FindChild("RulePanel").gameObject;
            rulePanel.SetActive(false);
            packTip = artifactCastingPanel.transform.FindChild("PackTip").gameObject;
            packTip.SetActive(false);
            artifactCastingPanel.transform.FindChild("OptionPanel/RuleButton").GetComponent<Button>().onClick.AddListener(delegate()
            {
                rulePanel.SetActive(true);
            });
            rulePanel.transform.FindChild("CloseRuleDesBtn").GetComponent<Button>().onClick.AddListener(delegate()
            {
                rulePanel.SetActive(false);
            });

            // Server replies arrive only through this subscription, and OnDestroy removes it.
            EventManager.Instance.Event += eventHandler;
            LobbyManager.Instance.Scene.setTopTitle(getString(3298), "");
            DrawButtonList();
        }

        /// <summary>
        /// Destroys the old clones, then clones the template for each artifact template whose id is
        /// not above openArtifactId. Sibling indexes are then set so that higher ids come first.
        /// For example, with openArtifactId 3 and keys 1, 2, 3, the indexes are 2, 1, 0, so
        /// artifact 3 is placed first.
        /// </summary>
        private void DrawButtonList()
        {
            foreach (KeyValuePair<int, GameObject> kvp in buttonDic)
            {
                Destroy(kvp.Value);
            }
            buttonDic.Clear();

            foreach (KeyValuePair<int, ArtifactPool> kvp in TplManager.Instance.getTplArtifactInfos())
            {
                // Ids above the proxy's opened id are not yet unlocked and get no tab.
                if (kvp.Key > artifactProxy.openArtifactId)
                {
                    continue;
                }
                GameObject go = Instantiate(artifactCasting.gameObject);
                go.transform.parent = artifactCasting.transform.parent;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                // The name carries the id; SetArtifactId parses it back with int.Parse, so the
                // name must stay numeric.
                go.name = kvp.Value.id.ToString();
                go.GetComponentInChildren<Text>().text = kvp.Value.name;
                // go is declared inside the loop, so each lambda captures its own clone and
                // selects that tab's id.
                go.GetComponentInChildren<Button>().onClick.AddListener(() => {
                    SetArtifactId(go);
                    ArtifactCastingClick();
                });
                go.SetActive(true);
                buttonDic.Add(kvp.Key, go);
            }

            foreach (KeyValuePair<int, GameObject> kvp in buttonDic)
            {
                kvp.Value.transform.SetSiblingIndex(artifactProxy.openArtifactId - kvp.Key);
            }
        }

        /// <summary>
        /// Keeps the field and the proxy in step. ShowGetGoods reads the proxy copy, while the
        /// other methods read the field.
        /// </summary>
        private void SetArtifactId(GameObject go)
        {
            artifactId = int.Parse(go.name);
            artifactProxy.artifactId = artifactId;
        }

        /// <summary>
        /// Resets every tab to the common style and then highlights the selected one. An id without
        /// a tab leaves all tabs in the common style.
        /// </summary>
        private void DrowButtonClick(int artifactId)
        {
            foreach (KeyValuePair<int, GameObject> kvp in buttonDic)
            {
                DrawCommonButtom(kvp.Value);
            }
            if (buttonDic.ContainsKey(artifactId))
            {
                DrawSelectedButtom(buttonDic[artifactId]);
            }
        }

        private void DrawCommonButtom(GameObject go)
        {
            go.GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_asset", "secondbutton_common");
            go.transform.FindChild("buttom").gameObject.SetActive(false);
            go.transform.FindChild("Text").GetComponent<Text>().color = html2Color("#E6F0FAFF");
            go.transform.FindChild("Text").GetComponent<Outline>().enabled = false;
        }

        private void DrawSelectedButtom(GameObject go)
        {
            go.GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_asset", "secondbutton_selected");
            go.transform.FindChild("buttom").gameObject.SetActive(true);
            go.transform.FindChild("Text").GetComponent<Text>().color = html2Color("#FFFFFFFF");
            Outline o = go.transform.FindChild("Text").GetComponent<Outline>();
            o.enabled = true;
            o.effectColor = html2Color("#9D754DFF");
        }

        /// <summary>
        /// The component type is resolved at runtime and cast with "as", so suipianUI is null if
        /// the resolved type is not ActivityShenqiSuiPian. The panel's first child starts hidden
        /// and showSuipian reveals it.
        /// </summary>
        public void initSuipian()
        {
            suipianObj = Instantiate(assetBundle.LoadAsset("shenqisuipianUI")) as GameObject;
            Type type = AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Lobby.ActivityShenqiSuiPian");
            suipianUI = suipianObj.AddComponent(type) as ActivityShenqiSuiPian;
            suipianUI.Scene = Scene;
            Canvas canvas = suipianObj.GetComponent<Canvas>();
            canvas.worldCamera = Scene.MainCamera;
            suipianObj.transform.GetChild(0).gameObject.SetActive(false);
        }

        /// <summary>
        /// Sends the value 33 followed by a nested list of the seven ids 739 to 745. The panel is
        /// shown at once, without waiting for a reply.
        /// </summary>
        public void showSuipian()
        {
            ArrayList subList = new ArrayList();
            subList.Add(33);
            ArrayList actList = new ArrayList();
            for (int i = 0; i < 7; i++)
            {
                actList.Add((739 + i));
            }
            subList.Add(actList);

            LobbyManager.Instance.callRemote("getMultipleActInfo", subList);
            suipianObj.transform.GetChild(0).gameObject.SetActive(true);
        }

        private void Start()
        {
            StartCoroutine(wait());
            LobbyManager.Instance.artifactProxy.Check ();
        }

        /// <summary>
        /// Uses the proxy's remembered artifact if one is set, otherwise the highest unlocked one.
        /// The chosen id must have a tab in buttonDic, or the indexer throws. The goods request is
        /// sent 0.05 seconds later, from ArtifactCastingClick.
        /// </summary>
        IEnumerator wait()
        {
            if (artifactProxy.artifactId == 0)
            {
                SetArtifactId(buttonDic[artifactProxy.openArtifactId]);
            }
            else
            {
                SetArtifactId(buttonDic[artifactProxy.artifactId]);
            }
            yield return new WaitForSeconds(0.05f);

            ArtifactCastingClick();
        }

        /// <summary>
        /// Lights the receive red point when the pieces cover the price; for example, cost 500 and
        /// balance 600 set the flag to true. balance must be current, so callers run ShowBalance
        /// first where ordering allows.
        /// </summary>
        private void CheckArtifact()
        {
            if (getCost() <= getBalance())
            {
                LobbyManager.Instance.artifactCastingFlag = true;
            }
            else
            {
                LobbyManager.Instance.artifactCastingFlag = false;
            }

            bool suiFlag = LobbyManager.Instance.artifactLoginGetSuipianFlag || LobbyManager.Instance.artifactOnlineGetSuipianFlag;
            getPiecesButton.transform.FindChild("redpoint").gameObject.SetActive(suiFlag);
            receiveButton.transform.FindChild("redpoint").gameObject.SetActive(LobbyManager.Instance.artifactCastingFlag);

        }

        private void Update()
        {

        }

        /// <summary>
        /// Opens a 5 second loading overlay, highlights the selected tab and requests that
        /// artifact's goods. The onGetArtifactGoodsInfo branch of eventHandler closes the overlay.
        /// </summary>
        private void ArtifactCastingClick()
        {
            CommonManager.Instance.openLoading(5f);
            DrowButtonClick(artifactId);
            
            ArrayList subList = new ArrayList();
            subList.Add(artifactId);
            LobbyManager.Instance.callRemote("getArtifactGoodsInfo", subList);
        }

        /// <summary>
        /// There are three paths. If the pieces cover the price, the cast is requested. If the
        /// pieces fall short and buseMoneyToSuipian is set, the money must cover the shortfall; for
        /// example, cost 700 and balance 500 need money of at least 200. Otherwise the piece panel
        /// opens. Both request branches send the same call, and no money is deducted here.
        /// </summary>
        private void ArtifactCasting()
        {
            if (getBalance() >= getCost())
            {
                CommonManager.Instance.openLoading(5f);
                ArrayList subList = new ArrayList();
                subList.Add(artifactId);
                LobbyManager.Instance.callRemote("castingArtifact", subList);
            }
            else if (LobbyManager.Instance.buseMoneyToSuipian)
            { 
                if (LobbyManager.Instance.userInfo.money >= (getCost() - getBalance()))
                {
                    CommonManager.Instance.openLoading(5f);
                    ArrayList subList = new ArrayList();
                    subList.Add(artifactId);
                    LobbyManager.Instance.callRemote("castingArtifact", subList);
                }
                else 
                {
                    LobbyManager.Instance.Scene.dontHavaEnoughMoney();
                }
            }
            else
            {
                GetPieces();
            }
        }

        /// <summary>
        /// Parses on every call; cost is only ever set to numeric literals.
        /// </summary>
        private int getCost()
        {
            return int.Parse(cost);
        }
        private int getBalance()
        {
            return balance;
        }

        private void GetPieces()
        {
            showSuipian();
            
        }


        /// <summary>
        /// Dispatches events by name; names that are not listed here are ignored.
        /// </summary>
        private void eventHandler(string name, object args)
        {
            if (name == "onGetArtifactGoodsInfo")
            {
                CommonManager.Instance.closeLoading();
                APC acp = (APC)args;
                string artifactInfo = acp.parameters[0].ToString();
                string item = acp.parameters[1].ToString();

                // The order matters. SetArtifactRecord sets cost, DrawGetArtifactGoodsInfo ends in
                // ShowCost and ShowBalance to refresh balance, and CheckArtifact then compares the
                // two fresh values.
                SetArtifactRecord(artifactInfo);
                DrawGetArtifactGoodsInfo();
                CheckArtifact();

            }
            else if (name == "onAddStorage")
            {
                // Refreshes only the balance label and field; the red points are not recomputed
                // here.
                ShowBalance();
            }
            else if (name == "callBackCastingArtifact")
            {
                CommonManager.Instance.closeLoading();
                APC acp = (APC)args;
                // The first parameter is the shop id of the obtained item, used both as a record
                // key and, parsed, for the reward popup.
                string id = acp.parameters[0].ToString();
                UpdateArtifactRecord(id);


                StartCoroutine(ShowCastingEffect(int.Parse(id)));
                // ShowCastingEffect runs synchronously only up to its first yield, so this check
                // uses the balance from before the coroutine redraws and calls ShowBalance.
                CheckArtifact();
            }
            else if (name == "onGetActReward")
            {
                ArrayList list = args as ArrayList;
                // A result of 1 shows the pack panel with the returned content and 0 pops an error
                // message. Other values do nothing.
                int result = (int)list[0];
                string content = list[1] as string;
                if (result == 1)//领奖成功
                {
                    LobbyManager.Instance.Scene.showGetNewPackPanel(content);
                }
                else if(result == 0)
                {
                    CommonManager.Instance.popWordY("活动系统错误", -100f);
                }
                
            }
            else if (name == "artifact_pieces_check")
            {
                CheckArtifact();
            }
        }


        /// <summary>
        /// Holds a 2 second loading overlay while the effect plays for 1.1 seconds, then shows the
        /// reward and redraws the slots with the updated record.
        /// </summary>
        private IEnumerator ShowCastingEffect(int id)
        {
            CommonManager.Instance.openLoading(2f);
            castingEffect.SetActive(true);
            yield return new WaitForSeconds(1.1f);
            castingEffect.SetActive(false);
            ShowGetGoods(id);
            DrawGetArtifactGoodsInfo();
            CommonManager.Instance.closeLoading();
        }

        /// <summary>
        /// Shop templates without an entry show nothing, and neither do kinds other than 1, 3 and
        /// 4. For kind 3 the count comes from the current artifact's shopid_count and stays 0 if
        /// the id is not listed there.
        /// </summary>
        private void ShowGetGoods(int id)
        {
            ShopInfo shopInfo = TplManager.Instance.getTplShopInfosById(id);
            if (shopInfo == null)
            {
                return;
            }
            if (shopInfo.kind == 1)
            {
                LobbyManager.Instance.Scene.showGetNewThingPanel(shopInfo.kind, shopInfo.itemId, 0, 0, 0);

            }
            else if (shopInfo.kind == 3)
            {
                int num = 0;
                // Indexes by the proxy's artifact id, which SetArtifactId keeps equal to
                // artifactId. The indexer throws if the template is missing.
                ArtifactPool artifactPool = TplManager.Instance.getTplArtifactInfos()[artifactProxy.artifactId];

                foreach (KeyValuePair<int, int> kvp in artifactPool.shopid_count)
                {
                    if (kvp.Key == shopInfo.id)
                    {
                        num = kvp.Value;
                        break;
                    }
                }
                LobbyManager.Instance.Scene.showGetNewThingPanel(shopInfo.kind, shopInfo.itemId, 0, num, 0);
            }
            else if (shopInfo.kind == 4)
            {
                LobbyManager.Instance.Scene.showGetNewPackPanel(shopInfo.itemId);
            }
        }

        /// <summary>
        /// Returns before ShowCost when the record is empty, so the cost label and balance are left
        /// as they were. Hero and gold weapons go to the fixed slots ItemHero and ItemGold. Every
        /// other entry takes the next child of ItemList by position, in the dictionary's
        /// enumeration order, so ItemList needs at least that many children.
        /// </summary>
        private void DrawGetArtifactGoodsInfo()
        {
            if (artifactRecord.Count <= 0)
            {
                return;
            }

            int iii = 0;
            foreach (KeyValuePair<string, int> kvp in artifactRecord)
            {
                int id = int.Parse(kvp.Key);
                bool haveGot = kvp.Value == 1 ? true : false;

                Transform weaponButton;
                if (LobbyManager.Instance.shopProxy.IsHeroWeapon(id))
                {
                    weaponButton = itemListGo.transform.FindChild("ItemHero");
                    weaponButton.FindChild("effect").gameObject.SetActive(true);
                }
                else if (LobbyManager.Instance.shopProxy.IsGoldWeapon(id))
                {
                    weaponButton = itemListGo.transform.FindChild("ItemGold");
                    weaponButton.FindChild("effect").gameObject.SetActive(true);
                }
                else
                {
                    weaponButton = itemListGo.transform.GetChild(iii);
                    weaponButton.FindChild("effect").gameObject.SetActive(true);
                    iii++;
                }

                
                ShopInfo shopInfo = null;
                // The indexer requires every record id to exist in the shop templates.
                shopInfo = TplManager.Instance.getTplShopInfos()[id];
                
                PressDownEffect pressDownEffect = weaponButton.GetComponent<PressDownEffect>();
                Button  button = weaponButton.GetComponent<Button>();
                // Weapons become clickable buttons that open the shop detail page. PressDownEffect
                // is turned off so it cannot also react to the tap.
                if (shopInfo.kind == 1)
                {
                    if (button == null)
                    {
                        button = weaponButton.gameObject.AddComponent<Button>();
                    }

                    if (pressDownEffect != null)
                    {
                        pressDownEffect.enabled = false;
                    }
                    button.enabled = true;
                    weaponButton.GetComponent<Image>().raycastTarget = true;
                    button.onClick.RemoveAllListeners();
                    if (LobbyManager.Instance.shopProxy.IsHeroWeapon(id))
                    {
                        button.onClick.AddListener(() => onShowDetailClick(1, shopInfo.itemId, 0));
                    }
                    else if (LobbyManager.Instance.shopProxy.IsGoldWeapon(id))
                    {
                        button.onClick.AddListener(() => onShowDetailClick(1, shopInfo.itemId, 0));
                    }
                    else
                    {
                        button.onClick.AddListener(() => onShowDetailClick(1, shopInfo.itemId, 0));
                    }
                    
                }
                else if (shopInfo.id == 10000 || shopInfo.id == 10001)//新增2个碎片礼包
                {
                    // These entries use press and hold instead of a click: pressing shows packTip
                    // with the pack's contents, and releasing hides it. The button is disabled so
                    // the tap does not open anything.
                    if (pressDownEffect == null)
                    {
                        pressDownEffect = weaponButton.gameObject.AddComponent<PressDownEffect>();
                    }
                    if (button != null)
                    {
                        button.enabled = false;
                    }
                    pressDownEffect.enabled = true;
                    pressDownEffect.delayTime = 0.2f;
                    // Slots are reused across redraws, so old listeners are cleared before new
                    // ones are added.
                    pressDownEffect.onPress.RemoveAllListeners();
                    pressDownEffect.onUp.RemoveAllListeners();
                    pressDownEffect.onLongPress.RemoveAllListeners();
                    ShopPackInfo sinfo = TplManager.Instance.getShopPackByID(shopInfo.itemId);
                    packTip.GetComponentInChildren<Text>().text = getPackDesc(sinfo);
                    pressDownEffect.onPress.AddListener(() => { packTip.SetActive(true); });
                    pressDownEffect.onUp.AddListener(() => packTip.SetActive(false));
                }
                else
                {
                    // Any other kind gets no interaction; both components are disabled if present.
                    if (pressDownEffect != null)
                    {
                        pressDownEffect.enabled = false;
                    }
                    if (button != null)
                    {
                        button.enabled = false;
                    }
                }
                
                Image weaponIcon = weaponButton.FindChild("WeaponIcon").GetComponent<Image>();
                Image prefix_Image = weaponButton.FindChild("Flag").GetComponent<Image>();
                // The flag image is reset to inactive for every slot and reactivated only for
                // weapons further down.
                prefix_Image.enabled = true;
                prefix_Image.gameObject.SetActive(false);
                Text weaponName = weaponButton.FindChild("Name").GetComponent<Text>();
                weaponName.enabled = true;

                if (shopInfo != null)
                {
                    weaponIcon.sprite = SpriteProvider.getSprite(shopInfo.kind, shopInfo.itemId, 0);
                    weaponIcon.SetNativeSize();
                    // Shop sprites are shown at 60% of their native size. Kind 4 swaps in the
                    // bundle's pack sprite at 50% instead.
                    weaponIcon.transform.localScale = Vector3.one * 0.6f;
                    weaponName.text = shopInfo.comment;

                    if (shopInfo.kind == 1)
                    {
                        TplShopWeaponItem twi = TplManager.Instance.getShopWeapon()[shopInfo.itemId];
                        weaponName.gameObject.SetColorNameWithOutline(twi.color);
                        prefix_Image.gameObject.SetActive(true);
                    }
                    else if (shopInfo.kind == 3)
                    {
                        if (TplManager.Instance.getTplArtifactInfos()[artifactId].shopid_count.ContainsKey(shopInfo.id))
                        {
                            // Kind 3 names get the quantity appended; for example, the comment "X"
                            // with count 5 becomes "X*5".
                            weaponName.text += "*" + TplManager.Instance.getTplArtifactInfos()[artifactId].shopid_count[shopInfo.id];
                        }
 
                        weaponName.gameObject.SetColorNameWithOutline(7);
                    }
                    else if (shopInfo.kind == 4)
                    {
                        weaponIcon.sprite = AssetManager.GetSprite(bundleName, "pack_100000");
                        weaponIcon.SetNativeSize();
                        weaponIcon.transform.localScale = Vector3.one * 0.5f;
                    }
                }
                
                weaponIcon.enabled = true;
                Image mask = weaponButton.FindChild("Mask").GetComponent<Image>();
                Image mark = weaponButton.FindChild("Mark").GetComponent<Image>();
                mask.gameObject.SetActive(false);
                mark.gameObject.SetActive(false);

                // Obtained items are greyed and lose their effect and name gradient; items not yet
                // obtained are restored. Grey components are added the first time a slot needs one
                // and then toggled, so a slot reused for another artifact does not keep a stale
                // grey state.
                if (haveGot)
                {
                    weaponButton.FindChild("effect").gameObject.SetActive(false);
                    Grey grey = weaponIcon.gameObject.GetComponent<Grey>() ?? weaponIcon.gameObject.AddComponent<Grey>();
                    grey.enabled = true;
                    grey = prefix_Image.gameObject.GetComponent<Grey>() ?? prefix_Image.gameObject.AddComponent<Grey>();
                    grey.enabled = true;
                    Image weaponFrame = weaponButton.FindChild("WeaponFrame").GetComponent<Image>();
                    grey = weaponFrame.gameObject.GetComponent<Grey>() ?? weaponFrame.gameObject.AddComponent<Grey>();
                    grey.enabled = true;
                    if (LobbyManager.Instance.shopProxy.IsHeroWeapon(id) || LobbyManager.Instance.shopProxy.IsGoldWeapon(id))
                    {
                        Image flag_buttom = weaponButton.FindChild("Name/Image").GetComponent<Image>();
                        flag_buttom.enabled = true;
                        grey = flag_buttom.gameObject.GetComponent<Grey>() ?? flag_buttom.gameObject.AddComponent<Grey>();
                        grey.enabled = true;
                        Image weaponFlag = weaponButton.FindChild("WeaponFlag").GetComponent<Image>();
                        weaponFlag.enabled = true;
                        grey = weaponFlag.gameObject.GetComponent<Grey>() ?? weaponFlag.gameObject.AddComponent<Grey>();
                        grey.enabled = true;
                    }
                    SSJJ.UI.Gradient pg = weaponButton.FindChild("Name").GetComponent<SSJJ.UI.Gradient>();
                    if (pg != null)
                    {
                        pg.enabled = false;
                    }
                }
                else
                {
                    Grey grey = weaponIcon.gameObject.GetComponent<Grey>() ?? weaponIcon.gameObject.AddComponent<Grey>();
                    grey.enabled = false;
                    grey = prefix_Image.gameObject.GetComponent<Grey>() ?? prefix_Image.gameObject.AddComponent<Grey>();
                    grey.enabled = false;
                    Image weaponFrame = weaponButton.FindChild("WeaponFrame").GetComponent<Image>();
                    grey = weaponFrame.gameObject.GetComponent<Grey>() ?? weaponFrame.gameObject.AddComponent<Grey>();
                    grey.enabled = false;
                    if (LobbyManager.Instance.shopProxy.IsHeroWeapon(id) || LobbyManager.Instance.shopProxy.IsGoldWeapon(id))
                    {
                        Image flag_buttom = weaponButton.FindChild("Name/Image").GetComponent<Image>();
                        flag_buttom.enabled = true;
                        grey = flag_buttom.gameObject.GetComponent<Grey>() ?? flag_buttom.gameObject.AddComponent<Grey>();
                        grey.enabled = false;
                        Image weaponFlag = weaponButton.FindChild("WeaponFlag").GetComponent<Image>();
                        weaponFlag.enabled = true;
                        grey = weaponFlag.gameObject.GetComponent<Grey>() ?? weaponFlag.gameObject.AddComponent<Grey>();
                        grey.enabled = false;
                    }
                    SSJJ.UI.Gradient pg = weaponButton.FindChild("Name").GetComponent<SSJJ.UI.Gradient>();
                    if (pg != null)
                    {
                        pg.enabled = true;
                    }
                }
            }

            // Runs only after all slots are drawn; it also refreshes the balance that
            // CheckArtifact relies on.
            ShowCost();
        }

        /// <summary>
        /// Joins the names of the pack's stuff items with a separator between each pair but not
        /// after the last, between a fixed prefix and a fixed suffix. For example, two items a and
        /// b give prefix + a + separator + b + suffix. Every tid must exist in the stuff templates,
        /// or the indexer throws.
        /// </summary>
        private string getPackDesc(ShopPackInfo pack)
        {
            string desc = "包含：";
            int[] goods = pack.tid;
            for (int i=0; i<goods.Length; i++)
            {
                TplShopStuffItem t = TplManager.Instance.getShopStuffItem()[goods[i]];
                desc += t.name;
                if (i < goods.Length - 1) {
                    desc += "、";
                }
            }
            desc += "90天使用期限";
            return desc;
        }
        /// <summary>
        /// Records a detail entry with the arguments shopid, kind and tid, marks the artifact
        /// screen as the previous first button, and pushes the Artifact state before switching, so
        /// leaving the shop can return here. The callers in this class pass shopid 0.
        /// </summary>
        private void onShowDetailClick(int kind, int tid, int shopid)
        {
            LobbyManager.Instance.shopProxy.clearRecord();
            LobbyManager.Instance.shopProxy.shopType = FirstButton.common;
            LobbyManager.Instance.shopProxy.LastFirstButton = FirstButton.artifact;
            
            ArrayList subList = new ArrayList();

            subList.Add(shopid);
            subList.Add(kind);
            subList.Add(tid);
            LobbyManager.Instance.shopProxy.PushRecord(FirstButton.none, SecondButton.none, ThirdButton.detial, subList);

            LobbyManager.Instance.Scene.pushState(LobbyState.Artifact);
            LobbyManager.Instance.Scene.GotoUISync(LobbyState.WeaponShop2, 0.0f, false);
        }

        /// <summary>
        /// Parses text of the form "id|flag,id|flag"; empty pieces, such as one left by a trailing
        /// comma, are skipped. For example, "101|1,102|0," gives {101:1, 102:0} with one item
        /// obtained, so cost becomes "500". A repeated id makes Add throw, and a piece without '|'
        /// fails on strs[1].
        /// </summary>
        private void SetArtifactRecord(string info)
        {
            artifactRecord.Clear();
            string[] items = info.Split(',');
            int haveGotCount = 0;
            foreach (string p in items)
            {
                if(!string.IsNullOrEmpty(p)){
                    string[] strs = p.Split('|');
                    int haveGot = int.Parse(strs[1]);
                    if (haveGot == 1)
                    {
                        haveGotCount++;
                    }
                    artifactRecord.Add(strs[0], haveGot);
                }
            }
            // Prices rise with the number of items already obtained. Counts of 10 or more fall to
            // "100000", which ShowCost treats as cast-unavailable. This table must match the one
            // in UpdateArtifactRecord.
            switch (haveGotCount)
            { 
                case 0:
                    cost = "300";
                    break;
                case 1:
                    cost = "500";
                    break;
                case 2:
                    cost = "700";
                    break;
                case 3:
                    cost = "800";
                    break;
               case 4:
                    cost = "900";
                    break;
                case 5:
                    cost = "950";
                    break;
                case 6:
                    cost = "1000";
                    break;
                case 7:
                    cost = "1200";
                    break;
                case 8:
                    cost = "2500";
                    break;
                case 9:
                    cost = "3200";
                    break;
                default:
                    cost = "100000";
                    break;

            }
        }

        /// <summary>
        /// Marks one item as obtained and recounts from the whole record. An empty record returns
        /// early and leaves cost unchanged. An id that is not in the record marks nothing, but the
        /// price is still recomputed.
        /// </summary>
        private void UpdateArtifactRecord(string id)
        {
            if (artifactRecord.Count <= 0)
            {
                return;
            }
            if (artifactRecord.ContainsKey(id))
            {
                artifactRecord[id] = 1;
            }
            int haveGotCount = 0;
            foreach (KeyValuePair<string, int> kvp in artifactRecord)
            {
                if (kvp.Value == 1) {
                    haveGotCount++;
                }
            }
            switch (haveGotCount)
            {
                case 0:
                    cost = "300";
                    break;
                case 1:
                    cost = "500";
                    break;
                case 2:
                    cost = "700";
                    break;
                case 3:
                    cost = "800";
                    break;
                case 4:
                    cost = "900";
                    break;
                case 5:
                    cost = "950";
                    break;
                case 6:
                    cost = "1000";
                    break;
                case 7:
                    cost = "1200";
                    break;
                case 8:
                    cost = "2500";
                    break;
                case 9:
                    cost = "3200";
                    break;
                default:
                    cost = "100000";
                    break;

            }
        }

        /// <summary>
        /// Below 100000, the label wraps the price between two localized strings and the receive
        /// button is enabled and white. Otherwise the button component is disabled so clicks do
        /// nothing, and its image is greyed.
        /// </summary>
        private void ShowCost()
        {
            if (int.Parse(cost) < 100000)
            {
                costText.text = getString(3307) + cost + getString(3308);
                receiveButton.enabled = true;
                receiveButton.image.color = Color.white;
            }
            else
            {
                costText.text = getString(3400);
                receiveButton.enabled = false;
                receiveButton.image.color = Color.gray;
            }
            ShowBalance();
        }

        /// <summary>
        /// Takes the amount from the first storage entry with tid 129 and stops there. If no such
        /// entry exists, balance stays 0 and the label shows 0.
        /// </summary>
        private void ShowBalance()
        {
            balance = 0;
            foreach (KeyValuePair<long, StorageBean> kvp in LobbyManager.Instance.userInfo.stuffs)
            {
                if (kvp.Value.tid == 129)
                {
                    balance = kvp.Value.amount;
                    break;
                }
            }
            

            balanceText.text = getString(3401) + ":" + balance;
        }

        /// <summary>
        /// Restores the scene flag, drops the event subscription, closes any loading overlay a
        /// pending request left open, and unloads both bundles opened in Awake. The last line needs
        /// suipianUI to have been set by initSuipian.
        /// </summary>
        public void OnDestroy()
        {
            LobbyManager.Instance.Scene.AutoPopLvUp = true;
            EventManager.Instance.Event -= eventHandler;
            CommonManager.Instance.closeLoading();
            AssetManager.UnloadBundle(bundleName, true);
            AssetManager.UnloadBundle("Scenes/scene_lobby_weaponstorage", true);
            
            Destroy(suipianUI.gameObject);
        }
    }

}
