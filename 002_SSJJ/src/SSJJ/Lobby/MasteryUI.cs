/*
 * Drives the lobby screen where players buy mastery (talent) levels. Awake wires the widgets and
 * tabs and builds per-mastery description templates. DrawAllList then lays out the chosen tab's
 * masteries as a five-row, three-column prerequisite tree. Clicking a cell calls drawRight, which
 * fills the detail panel and binds the study button to an action chosen by the proxy's state code.
 * The proxy's "onStudyMastery" and "resetAllMastery" events trigger a redraw. Guide events can
 * open tutorial hints or act on the player's behalf. OnDestroy restores the shared top-bar crystal
 * widget and unloads the mastery asset bundles.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using SSJJ.Manager;
using System.Text;
using SSJJ.Model;
using Loader;
using System;
using SSJJ.Sound;

namespace SSJJ.Lobby
{
    public class MasteryUI : MonoBehaviour
    {

        /// <summary>
        /// Id of the mastery shown in the detail panel. It is reused by StudyMastery and redrawn
        /// after every list refresh, so it must be a valid key of masteryInfos.
        /// </summary>
        private int ClickedID = 1;

        /// <summary>
        /// Mastery type currently listed; DrawAllList skips every template whose type differs. It
        /// is set to 1, 2 or 3 by the tabs.
        /// </summary>
        private int MasteryKind = 1;

        /// <summary>
        /// Mastery templates keyed by id. DrawAllList reads keys 1 to Count in order, so the ids
        /// must run contiguously from 1 or the lookup throws.
        /// </summary>
        private Dictionary<int, TplMastery> masteryInfos;

        /// <summary>
        /// Composite format templates per mastery. Entry id-1 belongs to mastery id, and each
        /// string takes the bonus value as {0}.
        /// </summary>
        private List<string[]> desList;

        /// <summary>
        /// Tree cells indexed [row, column], five rows by three columns. Each cell's GameObject
        /// name is overwritten with the mastery id it shows, and later columns and drawSelect find
        /// cells through that name.
        /// </summary>
        private Transform[,] MasteryItems;

        /// <summary>
        /// Connector images indexed [row, column-1]. arrs[r, c] links column c to column c+1 in row
        /// r.
        /// </summary>
        private Image[,] arrs;

        /// <summary>
        /// Latches true in Update the first time the sine value dips under 0.21.
        /// </summary>
        private bool lightDown = false;

        /// <summary>
        /// Gate for moveLight; the pulse animation only advances while this is 0.
        /// </summary>
        private int state = 0;
        /// <summary>
        /// Seconds into the current pulse cycle, in the range 0 up to 1.
        /// </summary>
        private float delayTime = 0f;

        private Image IconBG;
        private Image d_icon;
        private Text d_name;
        private Text d_level;
        private Text d_desc;
        private Text d_moreIonf;
        private Text masteryPoint;
        private Text priceText;
        private Button StudyBtn;
        private Text btnText;
        /// <summary>
        /// Index 0 is the icon tint for masteries shown as available; greyColor tints locked ones.
        /// </summary>
        private Color[] colors;
        private Color greyColor;
        /// <summary>
        /// Cell background tints; index 0 pairs with colors[0].
        /// </summary>
        private Color[] bgcolors;
        private LobbyScene Scene;
        private GameObject NotifyPanel;

        private Text ResetALLPrice;
        private Button RessetallBtn;
        private GameObject openResetBtn;
        private RectTransform SelectImage;
        private Button exitButton;
        private RectTransform liuguang;
        private Image[] outImage;
        private Image SelectImage_img;

        private MasteryPoxy masteryPoxy;

        /// <summary>
        /// Looks up localized text by numeric id.
        /// </summary>
        private String getStr(int id) {
            return LanguageManager.GetString(id);
        }

        /// <summary>
        /// Order matters here: the notify panel, widgets and templates must all be bound before
        /// DrawAllList(true), since it reads every field. The crystal icon and size are swapped to
        /// the mastery-point sprite at 140x140, and OnDestroy sets them back to 190x190.
        /// </summary>
        public void Awake()
        {
            LobbyManager.Instance.Scene.PlayTopUIOpenAni();
            Scene = LobbyManager.Instance.Scene;
            masteryPoxy = LobbyManager.Instance.masteryPoxy;

            Scene.crystal.transform.GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_asset", "masteryPoint", null);
            (Scene.crystal.transform as RectTransform).sizeDelta = new Vector2(140, 140);
            Scene.changeCrytal(true);
            // The reset confirmation dialog is child 1 of this object and the main UI is child 0.
            // It starts hidden through CloseResetAll.
            NotifyPanel = transform.GetChild(1).gameObject;
            Transform notifytransform = NotifyPanel.transform.GetChild(0);
            ResetALLPrice = notifytransform.GetChild(1).GetComponent<Text>();
            RessetallBtn = notifytransform.Find("yes").GetComponent<Button>();
            RessetallBtn.onClick.AddListener(resetAllMastery);
            notifytransform.Find("no").GetComponent<Button>().onClick.AddListener(CloseResetAll);
            CloseResetAll();
            initDesList();
            exitButton = ObjectUtility.FindComponent<Button>("exitBtn");
            // Clears listeners left by other screens so the shared exit button only leads back to
            // the lobby.
            exitButton.onClick.RemoveAllListeners();
            exitButton.onClick.AddListener(gotoLobby);
            colors = new Color[3];
            colors[0] = new Color(61f / 255f, 175f / 255f, 1);
            colors[1] = new Color(247f / 255f, 223f / 255f, 56f / 255f);
            colors[2] = new Color(37f / 255f, 218f / 255f, 37f / 255f);
            greyColor = new Color(0.5f, 0.5f, 0.5f);
            bgcolors = new Color[3];
            bgcolors[0] = new Color(161f / 255f, 212f / 255f, 1);
            bgcolors[1] = new Color(243f / 255f, 225f / 255f, 172f / 255f);
            bgcolors[2] = new Color(193f / 255f, 1, 181f / 255f);

            MasteryItems = new Transform[5, 3];
            arrs = new Image[5, 2];
            Transform mainui = transform.GetChild(0);
            Transform Items = mainui.Find("Items");
            // Each row under Items has three cell children (0-2) followed by two connector images
            // (3-4). Child 5 of Items is the selection frame.
            for (int i = 0; i < 5; i++)
            {
                Transform t = Items.GetChild(i);
                for (int j = 0; j < 3; j++)
                {
                    MasteryItems[i, j] = t.GetChild(j);
                }
                for (int k = 3; k < 5; k++)
                {
                    arrs[i, k - 3] = t.GetChild(k).GetComponent<Image>();
                }
            }

            this.SelectImage = Items.GetChild(5) as RectTransform;
            SelectImage_img = SelectImage.GetComponent<Image>();

            liuguang = this.SelectImage.GetChild(0) as RectTransform;
            outImage = new Image[3];
            outImage[0] = liuguang.GetChild(0).GetComponent<Image>();
            outImage[1] = liuguang.GetChild(1).GetComponent<Image>();
            outImage[2] = liuguang.GetChild(2).GetComponent<Image>();

            // Each tab sets the type filter and a default selected id before redrawing: type 1
            // selects mastery 1, type 2 selects 11, type 3 selects 22.
            TabUI tab = mainui.Find("TabCanvas3").GetComponent<TabUI>();
            tab.setTabCount(3);
            tab.SetListener(1, () => {
                MasteryKind = 1;
                ClickedID = 1;
                DrawAllList();

            });
            tab.SetListener(2, () =>
            {
                MasteryKind = 2;
                ClickedID = 11;
                DrawAllList();
            });
            tab.SetListener(3, () =>
            {
                MasteryKind = 3;
                ClickedID = 22;
                DrawAllList();
            });
            Button ResetALL = mainui.Find("ResetAll").GetComponent<Button>();
            ResetALL.onClick.AddListener(OpenResetAll);
            openResetBtn = ResetALL.gameObject;

            // Templates must be loaded before DrawAllList, which indexes masteryInfos.
            masteryInfos = TplManager.Instance.getMastery();
            Transform detail = mainui.Find("RightBG");
            IconBG = detail.Find("MasteryItem (3)").GetComponent<Image>(); ;
            d_icon = detail.Find("Icon").GetComponent<Image>();
            d_name = detail.Find("Name").GetComponent<Text>();
            d_level = detail.Find("Lv").GetComponent<Text>();
            d_desc = detail.Find("MasteryDesc").GetComponent<Text>();
            d_moreIonf = detail.Find("MasteryNum").GetComponent<Text>();
            masteryPoint = detail.Find("MasteryPoint").GetComponent<Text>();
            priceText= detail.Find("GPNumber").GetComponent<Text>();
            StudyBtn = detail.Find("yellowBtn").GetComponent<Button>();
            btnText = StudyBtn.transform.GetChild(0).GetComponent<Text>();
            // On the first draw, isInit is true, so the cell icons keep the sprites they already
            // have instead of loading from the bundle.
            DrawAllList(true);
            if (LanguageManager.currentLanguage == LanguageManager.Language.vnm) {
                VietnamChange();
            }
            // Unsubscribed in OnDestroy; without that, a destroyed panel would keep receiving
            // redraw events.
            EventManager.Instance.Event += eventHandler;
            this.Scene.setTopTitle(getStr(2392), "");
        }
        /// <summary>
        /// Players under level 5 get no guide. Otherwise the free-GP guide takes priority. When
        /// that has already been collected and isNowPlayer is true, the guide points at the cell in
        /// row 3, column 0.
        /// </summary>
        private void Start() {
            if(LobbyManager.Instance.userInfo.lv<5) return;
            if(!masteryPoxy.HasGetFreeGP)
            {
                openGuide(GuideEvent.ShowMasteryFreeGP);
            }else
            {
                if(masteryPoxy.isNowPlayer())
                {
                    openGuide(GuideEvent.ShowMasteryOneBtn);
                }
            }
            
        }

        /// <summary>
        /// Rewrites the three level labels on the left with a smaller "LV" prefix and shrinks the
        /// bonus text to size 22.
        /// </summary>
        void VietnamChange() {
            Transform mainui = transform.GetChild(0);
            Transform LeftBG = mainui.Find("LeftBG");
            LeftBG.Find("lv5").Find("Text").GetComponent<Text>().text = "<size=20>LV</size>5";
            LeftBG.Find("lv15").Find("Text").GetComponent<Text>().text = "<size=20>LV</size>15";
            LeftBG.Find("lv25").Find("Text").GetComponent<Text>().text = "<size=20>LV</size>25";
            d_moreIonf.fontSize = 22;
        }

        /// <summary>
        /// Each array holds one format per bonus value, plus one more. For single-value masteries,
        /// index 0 is the current bonus and index 1 the next-level preview. For multi-value
        /// masteries, index number.Length is the preview format used after each value.
        /// </summary>
        private void initDesList() {
            StringBuilder sb = new StringBuilder(getStr(11));
            sb.Append("<color=#31ff30>+{0}</color>%");
            desList = new List<string[]>();
            desList.Add(new string[] {
                getStr(2520),
                getStr(2521)
            });
            desList.Add(new string[] {
                getStr(2522),
                getStr(2523)
            });
            desList.Add(new string[] {
                getStr(2520),
                getStr(2521)
            });
            desList.Add(new string[] {
                getStr(2522),
                getStr(2523)
            });
            desList.Add(new string[] {
                getStr(2522),
                getStr(2523)
            });
            desList.Add(new string[] {
                getStr(2522),
                getStr(2523)
            });
            desList.Add(new string[] {
                getStr(2522),
                getStr(2523)
            });
            desList.Add(new string[] {
                getStr(2522),
                getStr(2523)
            });
            desList.Add(new string[] {
                getStr(2524),
                getStr(2525)
            });
            desList.Add(new string[] {
                getStr(2522),
                getStr(2523)
            });
            desList.Add(new string[] {
                getStr(3259),
                getStr(3260)
            });
            desList.Add(new string[] {
                getStr(3259),
                getStr(3260)
            });
            desList.Add(new string[] {
                getStr(2520),
                getStr(2521)
            });
            desList.Add(new string[] {
                getStr(2522),
                getStr(2523)
            });
            desList.Add(new string[] {
                getStr(2520),
                getStr(2521)
            });
            desList.Add(new string[] {
                getStr(2522),
                getStr(2523)
            });
            desList.Add(new string[] {
                getStr(2522),
                getStr(2523)
            });
            desList.Add(new string[] {
                getStr(2529),
                getStr(2530),
                getStr(2531)
            });
            desList.Add(new string[] {
                getStr(2522),
                getStr(2523)
            });
            desList.Add(new string[] {
                getStr(2522),
                getStr(2523)
            });
            desList.Add(new string[] {
                getStr(2522),
                getStr(2523)
            });
            desList.Add(new string[] {
                getStr(2526),
                getStr(2527),
                getStr(2528),
                getStr(2529),
                getStr(2530),
                getStr(2531)
            });
            desList.Add(new string[] {
                getStr(2524),
                getStr(2525)
            });
            desList.Add(new string[] {
                getStr(3259),
                getStr(3260)
            });
            desList.Add(new string[] {
                getStr(2520),
                getStr(2521)
            });
            desList.Add(new string[] {
                getStr(2522),
                getStr(2523)
            });
            desList.Add(new string[] {
                getStr(2520),
                getStr(2521)
            });
            desList.Add(new string[] {
                getStr(2522),
                getStr(2523)
            });
            desList.Add(new string[] {
                getStr(2522),
                getStr(2523)
            });
            desList.Add(new string[] {
                getStr(2522),
                getStr(2523)
            });
            desList.Add(new string[] {
                getStr(2529),
                getStr(2530),
                getStr(2531)
            });
            desList.Add(new string[] {
                getStr(2522),
                getStr(2523)
            });
            desList.Add(new string[] {
                getStr(2522),
                getStr(2523)
            });
        }

        /// <summary>
        /// Clears the "MasteryRedpoint" preference, shows a loading overlay, and switches the lobby
        /// to Idle after 0.3 seconds. OnDestroy closes the overlay.
        /// </summary>
        private void gotoLobby() {
            PlayerPrefs.SetInt("MasteryRedpoint",0);
            CommonManager.Instance.openLoading(1f);
            LobbyManager.Instance.Scene.GotoUISync(LobbyState.Idle, 0.3f, false);
        }

        private void Update()
        {
            moveLight();
            // The sine term spans -0.4 to 0.4, so t stays between 0.2 and 1.0. It only goes under
            // 0.21 near the bottom of each swing.
            float t = Mathf.Sin(Time.time * 3f) / 2.5f + 0.6f;

            if (t < 0.21f && !lightDown)
                lightDown = true;
        }

        /// <summary>
        /// Pulses the light over the selection frame. Over one second the scale grows from 1 toward
        /// 1.15 while alpha falls from 1 to 0; for example, at delayTime 0.5 the scale is 1.075 and
        /// alpha 0.5. The cycle then restarts at zero.
        /// </summary>
        private void moveLight()
        {
            if (state == 0)
            {
                delayTime += Time.deltaTime;
                liuguang.localScale = Vector3.one + Vector3.one * delayTime * 0.15f;
                Color c = new Color(1, 1, 1, 1 - delayTime);
                outImage[0].color = c;
                outImage[1].color = c;
                outImage[2].color = c;
                if (delayTime >= 1f)
                {
                    delayTime = 0;
                }
            }
        }

        /// <summary>
        /// Lays the current tab's masteries into the grid column by column. Column 0 takes
        /// templates with preId 0, filling rows from the top. A later column takes a template only
        /// into the row whose previous-column cell is named after its preId, so a child sits beside
        /// its prerequisite. tempArr marks templates already placed so none appears twice. Cells
        /// left unused in a column are shrunk to zero scale, and their incoming connectors are
        /// disabled.
        /// </summary>
        private void DrawAllList(bool isInit = false) {
            updateBuyCost();
            IconBG.color = bgcolors[0];  
            d_icon.color = colors[0];
            int[] userMastery = LobbyManager.Instance.masteryPoxy.masteryList;
            // Sized Count+1 and indexed by k (0-based), so each template gets its own flag.
            int[] tempArr = new int[masteryInfos.Count + 1];
            for (int i = 0; i < tempArr.Length; i++)
                tempArr[i] = 0;
            // Flags which of the five rows in the current column received a mastery. It is reset
            // for every column.
            int[] temparr2 = new int[5];
            for (int j = 0; j < 3; j++)
            {
                int v_index = 0;
                for (int l = 0; l < 5; l++)
                    temparr2[l] = 0;

                for (int k = 0; k < masteryInfos.Count; k++)
                {
                    // Keys run from 1, so k=0 reads mastery id 1.
                    TplMastery mtem = masteryInfos[k + 1];
                    if (tempArr[k] == 1 || mtem.type != MasteryKind)
                    {
                        continue;
                    }
                    Transform tra = null;
                    int rowID = -1;
                    if (j == 0 && mtem.preId == 0)
                    {
                        temparr2[v_index] = 1;
                        rowID = v_index;
                        // Roots take rows in the order the templates are met: the first root goes
                        // to row 0, the second to row 1, and so on. More than five roots in one
                        // type would run past the grid.
                        tra = MasteryItems[v_index++, j];
                    }
                    else if (j > 0)
                    {
                        for (int v = 0; v < 5; v++)
                        {
                            // Works because the previous column's cells were renamed to their
                            // mastery ids earlier in this same call.
                            if (MasteryItems[v, j - 1].name == mtem.preId.ToString())
                            {
                                temparr2[v] = 1;
                                rowID = v;
                                tra = MasteryItems[v, j];
                                break;
                            }
                        }
                    }
                    if (tra == null)
                        continue;
                    tra.localScale = Vector3.one;
                    tempArr[k] = 1;

                    // Renaming lets the next column and drawSelect locate this cell by id.
                    tra.name = mtem.id.ToString();
                    // masteryList is indexed directly by mastery id and gives the number of levels
                    // owned.
                    int hascount = userMastery[mtem.id];
                    Image icon = tra.Find("icon").GetComponent<Image>();
                    if (!isInit)
                    {
                        Sprite s = AssetManager.GetSprite("Scenes/scene_lobby_mastery", string.Format("mastery{0}", mtem.id));
                        icon.sprite = s;
                    }

                    Image png = tra.GetComponent<Image>();
                    Text lvtext = tra.Find("lv").GetComponent<Text>();
                    Image textbg = tra.Find("textbg").GetComponent<Image>();
                    int state = LobbyManager.Instance.masteryPoxy.getMasteryStateByID(mtem.id);
                    // States 0, 2 and 4 or more render as unlocked: coloured icon, white connector
                    // and an "owned/max" label such as "2/5". States 1 and 3 render grey, with a
                    // black connector and no label.
                    if (state == 0 || state == 2 || state >= 4)
                    {
                        icon.color = colors[0];  
                        png.color = bgcolors[0];
                        if (j>0)
                            arrs[rowID, j - 1].color = Color.white;
                        lvtext.text = hascount + "/" + mtem.maxnum;
                        textbg.enabled = true;
                    }
                    else
                    {
                        icon.color = greyColor;
                        png.color = Color.white;
                        if (j>0)
                            arrs[rowID, j - 1].color = Color.black;
                        lvtext.text = "";
                        textbg.enabled = false;
                    }
                    Button bt = tra.GetComponent<Button>();
                    bt.onClick.RemoveAllListeners();
                    // Copies the id into a local so each listener opens its own mastery instead of
                    // sharing the loop variable.
                    int tempid = mtem.id;
                    bt.onClick.AddListener(()=> {
                        drawRight(tempid);
                    });
                }
                for (int c = 0; c < 5; c++)
                {
                    if (temparr2[c] == 1)
                    {
                        if (j > 0)
                            arrs[c, j - 1].enabled = true;
                        continue;
                    }
                    else
                    {
                        // Zero scale hides the cell while keeping its slot in the layout, so rows
                        // stay aligned.
                        MasteryItems[c, j].localScale = Vector3.zero;
                        if (j > 0)
                            arrs[c, j - 1].enabled = false;
                    }
                }
            }

            // Refreshes the detail panel for the selected id, which is the tab's default after a
            // tab switch.
            drawRight(ClickedID);


            // The reset-all button is hidden only when the proxy's mastery points equal the user's
            // level. Any other difference shows it.
            if (LobbyManager.Instance.masteryPoxy.GetMasteryPoint() - LobbyManager.Instance.userInfo.lv == 0)
                openResetBtn.SetActive(false);
            else
                openResetBtn.SetActive(true);
        }

        /// <summary>
        /// Remembers the id for StudyMastery, moves the selection frame, and fills the detail
        /// panel. The study button's action follows the state code: 0 studies, 4 reports missing
        /// mastery points, 5 opens the not-enough-GP flow. Any other state hides the cost widgets
        /// and disables the button.
        /// </summary>
        private void drawRight(int tid)
        {
            ClickedID = tid;
            drawSelect(tid);

            int hascount = LobbyManager.Instance.masteryPoxy.masteryList[tid];
            TplMastery mtem = masteryInfos[tid];
            DescriptionRebuild(tid);
            Sprite s = AssetManager.GetSprite("Scenes/scene_lobby_mastery", string.Format("mastery{0}", tid));
            d_icon.sprite = s;
            d_name.text = mtem.name;
            d_level.text = getStr(577) + string.Format("{0}/{1}", hascount, mtem.maxnum);
            d_desc.text = mtem.description;
            masteryPoint.text = "1";
            int state = LobbyManager.Instance.masteryPoxy.getMasteryStateByID(tid);
            // State 2 shows the price of the level already owned (price[hascount-1]); other states
            // show the next one. For example, with hascount 2, state 2 reads price[1] and the rest
            // read price[2].
            if (state == 2)
                priceText.text = mtem.price[hascount - 1].ToString();
            else
                priceText.text = mtem.price[hascount].ToString();
            // Listeners are cleared first, because drawRight runs on every click and redraw and
            // would otherwise stack actions.
            StudyBtn.onClick.RemoveAllListeners();
            if (state == 0)
            {
                changeStudy(true);
                StudyBtn.interactable = true;
                StudyBtn.onClick.AddListener(StudyMastery);
            }
            else if (state == 4)
            {
                changeStudy(true);
                StudyBtn.interactable = true;
                StudyBtn.onClick.AddListener(notEnoughMastery);
            }
            else if (state == 5)
            {
                changeStudy(true);
                StudyBtn.interactable = true;
                StudyBtn.onClick.AddListener(notEnoughGP);
            }
            else
            {
                StudyBtn.interactable = false;
                changeStudy(false);
            }
        }

        /// <summary>
        /// 绘制选择框
        /// </summary>
        private void drawSelect(int id)
        {
            // Searches the grid by cell name, column by column, and reparents the frame into the
            // first match. Sibling index 0 draws it behind the cell's other children, and zero
            // position centres it. If no cell carries the id, the frame stays where it was.
            string v = id.ToString();
            bool find = false;
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 5; j++)
                {
                    if (MasteryItems[j, i].name == v)
                    {
                        SelectImage.SetParent(MasteryItems[j, i]);
                        SelectImage.SetSiblingIndex(0);
                        SelectImage.localScale = Vector3.one;
                        SelectImage.anchoredPosition3D = Vector3.zero;
                        find = true;
                        break;
                    }
                }
                if (find)
                    return;
            }
        }

        /// <summary>
        /// Lazily cached widgets that show or hide together with the study option.
        /// </summary>
        Transform[] studys;

        /// <summary>
        /// On first use, caches seven transforms by fixed child indices under the detail panel, so
        /// the panel's hierarchy order must not change. After that it only toggles their active
        /// state.
        /// </summary>
        private void changeStudy(bool state) { 
            if(studys==null)
            {
                studys = new Transform[7];
                Transform father = d_desc.transform.parent;
                studys[0] = father.GetChild(0).GetChild(6);
                studys[1] = father.GetChild(0).GetChild(7); 
                studys[2] = father.GetChild(7); 
                studys[3] = father.GetChild(8); 
                studys[4] = masteryPoint.transform; 
                studys[5] = priceText.transform;
                studys[6] = father.GetChild(11) ;
            }
            for(int i=0; i <studys.Length;i++) {
                studys[i].gameObject.SetActive(state);
            }
        }

        private void notEnoughGP()
        {
            Scene.dontHavaEnoughGP();
        }

        private void notEnoughMastery()
        {
            CommonManager.Instance.openNotify(getStr(2486), 4, null);
        }

        /// <summary>
        /// The reset price rises with the number of resets already done: 1000 for the first, 2000
        /// for the second, then 5000. If the user's GP is below the price, the confirm button is
        /// disabled and its label changes.
        /// </summary>
        private void OpenResetAll()
        {
            int times = LobbyManager.Instance.masteryPoxy.resetTimes;
            int price = 5000;
            if (times == 0)
                price = 1000;
            else if (times == 1)
                price = 2000;
            ResetALLPrice.text = string.Format(getStr(3261), price);

            Text text = RessetallBtn.transform.GetChild(0).GetComponent<Text>();

            if (price > LobbyManager.Instance.userInfo.gp)
            {
                RessetallBtn.interactable = false;
                text.text = getStr(1837);
            }
            else
            {
                RessetallBtn.interactable = true;
                text.text = getStr(1747);
            }

            NotifyPanel.SetActive(true);
        }

        private void CloseResetAll()
        {
            NotifyPanel.SetActive(false);
        }
        

        /// <summary>
        /// Sends the reset request and closes the dialog. The list is redrawn later, when the
        /// "resetAllMastery" event arrives with 0.
        /// </summary>
        private void resetAllMastery()
        {
            LobbyManager.Instance.masteryPoxy.resetAllMastery();
            CloseResetAll();
        }

        /// <summary>
        /// Plays the sound and requests the study of ClickedID. The UI refreshes only when the
        /// "onStudyMastery" event comes back.
        /// </summary>
        private void StudyMastery()
        {

            Scene.playMasterySound(BtnSounds.Mastery);
            LobbyManager.Instance.masteryPoxy.studyMastery(ClickedID);
        }
        
        /// <summary>
        /// 每个天赋加成重写
        /// </summary>
        private void DescriptionRebuild(int id)
        {
            StringBuilder sbmore = new StringBuilder();
            int hascount = LobbyManager.Instance.masteryPoxy.masteryList[id];
            TplMastery mtem = masteryInfos[id];
            // Requires desList to have an entry for every id; id 1 maps to index 0.
            string[] desarr = desList[id - 1];
            if (mtem.number.Length > 1)
            {
                int l = mtem.number.Length;
                string nextBn = desarr[l];
                for (int i = 0; i < l; i++)
                {
                    sbmore.Append(string.Format(desarr[i], mtem.number[i] * hascount));
                    if (hascount != mtem.maxnum)
                    {
                        sbmore.Append(string.Format(desarr[l], mtem.number[i] * (hascount + 1)));
                    }
                    sbmore.Append('\n');
                }
            }
            else
            {
                if (hascount != 0)
                {
                    sbmore.Append(string.Format(desarr[0], mtem.number[0] * hascount));
                    sbmore.Append('\n');
                }
                if (hascount != mtem.maxnum)
                {
                    sbmore.Append(string.Format(desarr[1], mtem.number[0] * (hascount + 1)));
                }
            }
            d_moreIonf.text = sbmore.ToString();
        }

        /// <summary>
        /// Shows mastery points in the shared crystal counter and widens its background by 18 per
        /// digit. For example, 125 has 3 digits, giving a width of 75 + 54 = 129.
        /// </summary>
        private void updateBuyCost()
        {
            int num = LobbyManager.Instance.masteryPoxy.GetMasteryPoint();
            int numLength = num.ToString().Length;

            Scene.crystalText.text = num.ToString();
            Scene.crystalBG.rectTransform.sizeDelta = new Vector2(75 + numLength * 18,59);
        }


        /// <summary>
        /// ShowMasteryFreeGP rechecks that the free GP is still unclaimed before opening.
        /// ClickMasteryStudyBtn studies mastery 7 directly and then highlights the exit button.
        /// ClickBackToLobby leaves the screen. Other events are ignored.
        /// </summary>
        private void openGuide(GuideEvent eventtemp)
        {
            if(eventtemp==GuideEvent.ShowMasteryFreeGP) {
                if(!masteryPoxy.HasGetFreeGP)
                {
                    LobbyGuideManager.Instance.OpenGuide(eventtemp);
                }
            }else if(eventtemp==GuideEvent.ShowMasteryOneBtn) {
                LobbyGuideManager.Instance.OpenGuideButton(MasteryItems[3,0].gameObject,eventtemp);
            }else if(eventtemp==GuideEvent.ShowMasteryStudyBtn)
            {
                LobbyGuideManager.Instance.OpenGuideButton(StudyBtn.gameObject, eventtemp);
            }else if(eventtemp==GuideEvent.ClickMasteryStudyBtn)
            {
                masteryPoxy.studyMastery(7);
                LobbyGuideManager.Instance.OpenGuideButton(exitButton.gameObject, eventtemp);
            }else if(eventtemp==GuideEvent.ClickBackToLobby)
            {
                gotoLobby();
            }
            
        }
        
         
        /// <summary>
        /// Undoes Awake's changes to the shared scene (crystal mode and its 190x190 size), detaches
        /// the event handler, unloads every mastery bundle, and closes the loading overlay opened
        /// by gotoLobby.
        /// </summary>
        public void OnDestroy()
        {
            Scene.changeCrytal(false);
            (Scene.crystal.transform as RectTransform).sizeDelta = new Vector2(190f, 190f);

            EventManager.Instance.Event -= eventHandler;
            for (int i = 0; i < LobbyAssetConstant.MasteryBundles.Length; i++)
            {
                AssetManager.UnloadBundle(LobbyAssetConstant.MasteryBundles[i],true);
            }
            CommonManager.Instance.closeLoading();
        }
        /// <summary>
        /// args must be a boxed int for "resetAllMastery" and a GuideEvent for "GuideEvent"; any
        /// other type makes the cast throw. A reset redraws only when args is 0.
        /// </summary>
        private void eventHandler(string name, object args) {
            if (name == "onStudyMastery")
            {
                DrawAllList();
            }
            else if (name == "resetAllMastery")
            {
                if ((int)args == 0)
                {
                    DrawAllList();
                }
            }
            else if(name=="GuideEvent") {
                openGuide((GuideEvent)args);
            }
        }
    }
}
