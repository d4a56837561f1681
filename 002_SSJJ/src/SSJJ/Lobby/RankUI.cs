/*
 * Drives the lobby leaderboard screen. It wires up a mode selector (one main button, plus a row of
 * three sub-buttons opened by a second button), four tab buttons and four paging buttons. Each
 * change resets or moves the row offset and calls getRankdata, which sends two remote calls: one
 * for a page of rows and one for the player's own rank. The replies come back as named events
 * through eventHandler. The list reply only stores rows, total count and offset; the own-rank
 * reply then rebuilds the page label, paging arrows and one cloned row per entry, so the list
 * reply must be handled first for its rows to appear. Update watches the grid's scroll position to
 * toggle the up and down arrows, and OnDestroy unloads bundles, unsubscribes and restores the top
 * bar.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using Loader;
using SSJJ.Manager;
using SSJJ.Model;
using common.net;
using System;
using SSJJ.Sound;

namespace SSJJ.Lobby
{
    /// <summary>
    /// Scene must be assigned before Start and before any click, because sounds, the camera, the
    /// top animation and leaving the screen all go through it.
    /// </summary>
    public class RankUI : MonoBehaviour

    {

        public LobbyScene Scene;

        private Button exitBtn;
        private Button RankBtn1; 
        private Button RankBtn2;
        private GameObject RankBtnChild;
        private Button RankBtn3;
        private Button RankBtn4;
        private Button RankBtn5;

        /// <summary>
        /// Last grid offset seen by drawArrow; the arrows are toggled only on frames where this
        /// value changes.
        /// </summary>
        private float TgridY = -10;

        /// <summary>
        /// Indexed 1 to 3 for the three sub-buttons; slot 0 is left empty so a sub-button number
        /// can be used directly as the index.
        /// </summary>
        private Image[] BtnImage = new Image[4];
        private Text[] BtnText = new Text[4];
        /// <summary>
        /// Ranking mode: 1 is the main board (the race integral calls) and 2 to 4 are the three
        /// sub-boards, so sub-button n selects mode n + 1.
        /// </summary>
        private int selectBtnIndex = 1;
        private Color btnGray = new Color(150f/255, 150f /255, 150f /255);
        private Color btnWhite = Color.white;
        /// <summary>
        /// Header of the score column, rewritten per mode in getRankdata.
        /// </summary>
        private Text ScoreText;
        private Image upArrow;
        private Image downArrow;

        /// <summary>
        /// Indexed 1 to 4 for the tabs, with slot 0 empty. On each tab image, child 0 is the
        /// selected look and child 1 is the unselected look.
        /// </summary>
        private Image[] TabBtn = new Image[5];
        /// <summary>
        /// Current tab, sent to the server with every request; Start switches it to 4.
        /// </summary>
        private int selectTabIndex = 1;
        private List<GameObject> rolesItems;
        private GameObject rolesList; 
        private GameObject rankItem;
        private GameObject rankgrid;
        private Button pageL;
        private Button pageR;
        private Button pageL2;
        private Button pageR2;
        private Text PageText;
        private Text MyRank;
        private Text MyRankPercent;

        private Text RankRuleText;



        /// <summary>
        /// ClientRankBean rows of the current page, filled by setRankData and emptied whenever a
        /// new request is sent.
        /// </summary>
        ArrayList rankDataList = new ArrayList();
        /// <summary>
        /// One-based page number, derived from startNum in refreshRollRect and read by the paging
        /// buttons.
        /// </summary>
        int curPageNum = 0;
        int maxPageNum = 0;
        /// <summary>
        /// Zero-based offset of the first requested row. It is reset to 0 on any mode or tab change
        /// and replaced by the offset echoed in the list reply.
        /// </summary>
        int startNum = 0;
        int totalCount = 0;
        /// <summary>
        /// Rows per page, used both for request offsets and for page counts.
        /// </summary>
        int pageSize = 50;

        private Transform TopRank;
        private Transform topRight;
        private string getStr(int id)
        {
            return LanguageManager.GetString(id);
        }
        public void Awake()
        {
            exitBtn = ObjectUtility.FindComponent<Button>("exitBtn");
            exitBtn.onClick.RemoveAllListeners();
            exitBtn.onClick.AddListener(onExitButtonClick);


            GameObject TopPanel = ObjectUtility.FindObject("TopUIPanel");
            // Child 3 of the top panel stays shown for as long as this screen lives; OnDestroy
            // hides it again and re-shows Topright.
            TopRank = TopPanel.transform.GetChild(3);
            TopRank.gameObject.SetActive(true);
            topRight = TopPanel.transform.Find("Topright");
            if (topRight)
                topRight.gameObject.SetActive(false);
            LobbyManager.Instance.Scene.setTopTitle("", "");
            for (int i = 1; i < 5; i++)
            {
                // Copy of the loop variable. A C# for loop shares one variable across iterations,
                // so capturing i directly would make every tab call TabClick(5).
                int IndexId = i;
                TabBtn[i] = ObjectUtility.FindComponent<Image>("rankSet" + i);
                // Removing first leaves this as the only runtime listener, so one tab click sends
                // one request, not several.
                TabBtn[i].gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
                TabBtn[i].gameObject.GetComponent<Button>().onClick.AddListener(delegate () {  TabClick(IndexId); });
            }

            ScoreText = ObjectUtility.FindComponent<Text>("ScoreText");
            RankBtnChild = ObjectUtility.FindObject("RankBtnChild");
            RankBtn1 = ObjectUtility.FindComponent<Button>("RankBtn1");
            RankBtn2 = ObjectUtility.FindComponent<Button>("RankBtn2");
            RankBtn3 = ObjectUtility.FindComponent<Button>("RankBtn3");
            RankBtn4 = ObjectUtility.FindComponent<Button>("RankBtn4");
            RankBtn5 = ObjectUtility.FindComponent<Button>("RankBtn5");

            // Only the three sub-buttons get highlight image and text references; the two main
            // buttons are restyled by sprite and label swaps instead.
            BtnImage[1] = RankBtn3.transform.FindChild("Image").transform.GetComponent<Image>();
            BtnImage[2] = RankBtn4.transform.FindChild("Image").transform.GetComponent<Image>();
            BtnImage[3] = RankBtn5.transform.FindChild("Image").transform.GetComponent<Image>();
            BtnText[1] = RankBtn3.transform.FindChild("Text").transform.GetComponent<Text>();
            BtnText[2] = RankBtn4.transform.FindChild("Text").transform.GetComponent<Text>();
            BtnText[3] = RankBtn5.transform.FindChild("Text").transform.GetComponent<Text>();
            RankBtn1.onClick.AddListener(RankBtnClick1);
            RankBtn2.onClick.AddListener(RankBtnClick2);
            RankBtn3.onClick.AddListener(() => { childBtnClick(1); });
            RankBtn4.onClick.AddListener(() => { childBtnClick(2); });
            RankBtn5.onClick.AddListener(() => { childBtnClick(3); });
            // The sub-button row starts hidden and is opened by RankBtnClick2.
            RankBtnChild.gameObject.SetActive(false);
            PageText = ObjectUtility.FindComponent<Text>("PageText");

            MyRank = ObjectUtility.FindComponent<Text>("MyRank");
            MyRankPercent = ObjectUtility.FindComponent<Text>("MyRankPercent");
            rankgrid = ObjectUtility.FindObject("rankgrid");

            // The row template stays inactive except while refreshRollRect clones it.
            rankItem = rankgrid.transform.FindChild("rankItem").gameObject;


            rankItem.SetActive(false);
            rolesItems = new List<GameObject>();

            RankRuleText = ObjectUtility.FindComponent<Text>("RankRuleText");


            pageL = ObjectUtility.FindComponent<Button>("pageL1");
            pageR = ObjectUtility.FindComponent<Button>("pageR1");
            pageL2 = ObjectUtility.FindComponent<Button>("pageL2");
            pageR2 = ObjectUtility.FindComponent<Button>("pageR2");
            pageL.onClick.AddListener(pagePre);
            pageR.onClick.AddListener(pageNext);
            pageL2.onClick.AddListener(pagePre2);
            pageR2.onClick.AddListener(pageNext2);


            upArrow = ObjectUtility.FindComponent<Image>("upArrow");
            downArrow = ObjectUtility.FindComponent<Image>("downArrow");

            // Replies to the remote calls arrive through this event; OnDestroy removes the handler
            // again.
            EventManager.Instance.Event += eventHandler;
        }
        private void pagePre()
        {
            this.Scene.playBtnSound(BtnSounds.MainClick);
            Debug.Log("pagePre");
            // Pages are one-based while offsets are zero-based. On page 3 with 50 rows per page,
            // this requests offset (3 - 2) * 50 = 50, the start of page 2; on page 1
            // refreshRollRect disables this button.
            startNum = (curPageNum - 2) * pageSize;
            getRankdata();
        }
        private void pageNext()
        {
            this.Scene.playBtnSound(BtnSounds.MainClick);
            Debug.Log("pageNext");
            // On page 3 this asks for offset 3 * 50 = 150, the first row of page 4.
            startNum = curPageNum * pageSize;
            getRankdata();
        }
        private void pagePre2()
        {
            this.Scene.playBtnSound(BtnSounds.MainClick);
            Debug.Log("pagePre2");
            // Jumps straight to the first page.
            startNum = 0;
            getRankdata();
        }
        private void pageNext2()
        {
            this.Scene.playBtnSound(BtnSounds.MainClick);
            Debug.Log("pageNext2");
            // Start of the last page: with 120 rows maxPageNum is 3, giving offset 2 * 50 = 100.
            startNum = (maxPageNum - 1) * pageSize;
            getRankdata();
        }



        public void RankBtnClick1()
        {
            // Returns without a sound when the main board is already selected.
            if (selectBtnIndex == 1) return;
            this.Scene.playBtnSound(BtnSounds.MainClick);
            // Hides the sub-button row and swaps the labels and sprites of the two main buttons so
            // that button 1 looks selected.
            RankBtnChild.SetActive(false);
            RankBtn1.transform.Find("nameText").gameObject.SetActive(true);
            RankBtn1.transform.Find("nameText2").gameObject.SetActive(false);
            RankBtn2.transform.Find("nameText").gameObject.SetActive(false);
            RankBtn2.transform.Find("nameText2").gameObject.SetActive(true);
            RankBtn1.transform.GetChild(0).GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_asset", "RankBigBtn1");
            RankBtn1.transform.GetChild(1).GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_asset", "RankBigBtn1");
            RankBtn2.transform.GetChild(0).GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_asset", "RankBigBtn2");
            RankBtn2.transform.GetChild(1).GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_asset", "RankBigBtn2");
            selectBtnIndex = 1;
            startNum = 0;
            getRankdata();
        }
        public void RankBtnClick2()
        {
            this.Scene.playBtnSound(BtnSounds.MainClick);
            // Acts only while the sub-button row is hidden; once it is open, further clicks just
            // play the sound.
            if (RankBtnChild.active == false)
            {
                RankBtnChild.SetActive(true);
                // Selects the first sub-board (mode 2) and requests its data; childBtnClick
                // ignores this if mode 2 is already active.
                childBtnClick(1);
                RankBtn1.transform.Find("nameText").gameObject.SetActive(false);
                RankBtn1.transform.Find("nameText2").gameObject.SetActive(true);
                RankBtn2.transform.Find("nameText").gameObject.SetActive(true);
                RankBtn2.transform.Find("nameText2").gameObject.SetActive(false);

                RankBtn2.transform.GetChild(0).GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_asset", "RankBigBtn1");
                RankBtn2.transform.GetChild(1).GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_asset", "RankBigBtn1");
                RankBtn1.transform.GetChild(0).GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_asset", "RankBigBtn2");
                RankBtn1.transform.GetChild(1).GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_asset", "RankBigBtn2");
            }
        }
        /// <summary>
        /// Selects sub-board curIndex (1 to 3), which is mode curIndex + 1, and restarts from
        /// offset 0; clicking the active one does nothing.
        /// </summary>
        private void childBtnClick(int curIndex)
        {
            if (selectBtnIndex == curIndex + 1) return;
            this.Scene.playBtnSound(BtnSounds.Tab);
            // The chosen sub-button gets its image, white text and size 32; the other two are
            // greyed at size 30.
            for (int i = 1; i < 4; i++)
            {
                BtnImage[i].gameObject.SetActive(curIndex == i);
                BtnText[i].color = curIndex == i ? btnWhite : btnGray;
                BtnText[i].fontSize = curIndex == i ? 32 : 30;
            }
            selectBtnIndex = curIndex + 1;
            startNum = 0;
            getRankdata();
        }
        /// <summary>
        /// Sets the unselected look on tabs 1 to 3 only; tab 4's look is set by the TabClick call
        /// in Start.
        /// </summary>
        private void TabClear()
        {
            TabBtn[1].transform.GetChild(0).gameObject.SetActive(false);
            TabBtn[1].transform.GetChild(1).gameObject.SetActive(true);
            TabBtn[2].transform.GetChild(0).gameObject.SetActive(false);
            TabBtn[2].transform.GetChild(1).gameObject.SetActive(true);
            TabBtn[3].transform.GetChild(0).gameObject.SetActive(false);
            TabBtn[3].transform.GetChild(1).gameObject.SetActive(true);
        }
        private void TabClick(int TabIndex)
        {
            // The tab sound plays even when the current tab is clicked again, because it comes
            // before the early return.
            this.Scene.playBtnSound(BtnSounds.Tab);
            if (TabIndex == selectTabIndex) return;
            // Turns the old tab's selected look off and the new one's on, then restarts from the
            // first row.
            TabBtn[selectTabIndex].transform.GetChild(0).gameObject.SetActive(false);
            TabBtn[selectTabIndex].transform.GetChild(1).gameObject.SetActive(true);
            selectTabIndex = TabIndex;
            TabBtn[selectTabIndex].transform.GetChild(0).gameObject.SetActive(true);
            TabBtn[selectTabIndex].transform.GetChild(1).gameObject.SetActive(false);
            startNum = 0;
            getRankdata();
        }

        private void getRankdata()
        {
            // Old rows are destroyed and the stored list cleared before the new request, so
            // anything drawn before the new list reply comes from an empty list rather than the
            // old page.
            clearRolesItems();
            rankDataList.Clear();
            // The rule text is a localized format string filled per tab with a localized name, a
            // number and a second localized string; tab 4 passes an empty first argument.
            String RuleText = getStr(2050);
            switch (selectTabIndex)
            {
                case 1: RankRuleText.text = string.Format(RuleText, getStr(544), 10, getStr(324)); break;
                case 2: RankRuleText.text = string.Format(RuleText, getStr(2051), 25, getStr(371)); break;
                case 3: RankRuleText.text = string.Format(RuleText, getStr(740), 25, getStr(368)); break;
                case 4: RankRuleText.text = string.Format(RuleText, "", 25, getStr(370)); break;
            }

            Debug.Log("getRankdata$$$ "+selectBtnIndex+" / "+selectTabIndex);
            // Each mode sends the same pair of calls: a page request with offset and tab, and
            // getMyRank with the matching RankType and tab. Their replies arrive later through
            // eventHandler.
            if (selectBtnIndex == 1)
            {
                // Score column header: localized text for modes 1, 3 and 4, and a literal "GP" for
                // mode 2.
                ScoreText.text = getStr(574);
                ArrayList paramList = new ArrayList();
                paramList.Add(startNum);
                paramList.Add(selectTabIndex);
                LobbyManager.Instance.callRemote("rankRaceIntegral", paramList);

                ArrayList paramList2 = new ArrayList();
                paramList2.Add(RankType.RACE_INTEGRAL);
                paramList2.Add(selectTabIndex);
                LobbyManager.Instance.callRemote("getMyRank", paramList2);
            }
            if (selectBtnIndex == 2)
            {
                ScoreText.text = "GP";
                ArrayList paramList = new ArrayList();
                paramList.Add(startNum);
                paramList.Add(selectTabIndex);
                LobbyManager.Instance.callRemote("rankFreeGp", paramList);
                ArrayList paramList2 = new ArrayList();
                paramList2.Add(RankType.FREE_GP);
                paramList2.Add(selectTabIndex);
                LobbyManager.Instance.callRemote("getMyRank", paramList2);
            }
            if (selectBtnIndex == 3)
            {
                ScoreText.text = getStr(358);
                ArrayList paramList = new ArrayList();
                paramList.Add(startNum);
                paramList.Add(selectTabIndex);
                LobbyManager.Instance.callRemote("rankFreeExp", paramList);

                ArrayList paramList2 = new ArrayList();
                paramList2.Add(RankType.FREE_EXP);
                paramList2.Add(selectTabIndex);
                LobbyManager.Instance.callRemote("getMyRank", paramList2);
            }

            if (selectBtnIndex == 4)
            {
                ScoreText.text = getStr(2052);
                ArrayList paramList = new ArrayList();
                paramList.Add(startNum);
                paramList.Add(selectTabIndex);
                LobbyManager.Instance.callRemote("rankFreeHeadkill", paramList);

                ArrayList paramList2 = new ArrayList();
                paramList2.Add(RankType.FREE_HEAD_KILL);
                paramList2.Add(selectTabIndex);
                LobbyManager.Instance.callRemote("getMyRank", paramList2);
            }
        }

        /// <summary>
        /// Routes reply events by name. The four list replies share setRankData, so the rows shown
        /// come from whichever list reply was handled last.
        /// </summary>
        private void eventHandler(string name, object args)
        {
            if (name == "callbackGetMyRank")
            {
                setMyRank(args as APC);
            }
            if (name == "callbackRankFreeExp")
            {
                setRankData(args as APC);
            }
            if (name == "callbackRankFreeHeadkill")
            {
                setRankData(args as APC);
            }
            if (name == "callbackRankFreeGp")
            {
                setRankData(args as APC);
            }
            if (name == "callbackRankRaceIntegral")
            {
                setRankData(args as APC);
            }
        }
        /// <summary>
        /// Expects parameter 0 to be an ArrayList of ClientRankBean, parameter 2 the total row
        /// count and parameter 3 the offset of the first row. It only stores the data; drawing
        /// happens when setMyRank calls refreshRollRect.
        /// </summary>
        private void setRankData(APC _apc)
        {
            rankDataList.Clear();
            foreach (ClientRankBean clientRank in (_apc.parameters[0] as ArrayList))
            {
                rankDataList.Add(clientRank);
            }


            int pageNum = Convert.ToInt32(_apc.parameters[1]);
            totalCount = Convert.ToInt32(_apc.parameters[2]);
            // Taking the offset from the reply keeps page numbers in line with the rows actually
            // returned.
            startNum = Convert.ToInt32(_apc.parameters[3]);
        }

        /// <summary>
        /// Reads parameter 2 as the player's rank and parameter 3 as a fraction; a rank of 0 shows
        /// a localized placeholder instead of a number.
        /// </summary>
        private void setMyRank(APC _apc)
        {
            int value = Convert.ToInt32(_apc.parameters[0]);
            int rankInTeam = Convert.ToInt32(_apc.parameters[1]);
            int rank = Convert.ToInt32(_apc.parameters[2]);
            double percent = Convert.ToDouble(_apc.parameters[3]);
            MyRank.text = rank == 0 ? getStr(582) : rank.ToString();
            // The percent format multiplies by 100, so 0.1234 becomes "12.34%". The result is then
            // wrapped in a green color tag and placed into a localized sentence.
            string percentStr = string.Format("{0:0.00%}", percent);
            MyRankPercent.text = String.Format(getStr(2047), "<color=#2eff69>"+percentStr+"</color>");
            // This reply is what triggers the page redraw, using whatever setRankData last stored.
            refreshRollRect();
        }


        /// <summary>
        /// Runs every frame, but drawArrow does work only when the grid has moved.
        /// </summary>
        public void Update()
        {
            drawArrow();
        }
        private void drawArrow()
        {
            // Gt is the grid's y minus half the viewport height. refreshRollRect places the grid
            // at half that height, so Gt is 0 at the top and grows as the list is scrolled down.
            float Gt = rankgrid.transform.localPosition.y - ((RectTransform)rankgrid.transform.parent).GetComponent<RectTransform>().sizeDelta.y / 2f;
            if (TgridY != Gt)
            {
                TgridY = Gt;
                // Example: a viewport 600 high with 50 rows of 58 each. At the top Gt is 0, so the
                // up arrow is hidden, and the down arrow shows while Gt stays below 2900 - 600 =
                // 2300.
                upArrow.gameObject.SetActive(Gt>67);
                downArrow.gameObject.SetActive(Gt < rankDataList.Count * 58 - ((RectTransform)rankgrid.transform.parent).GetComponent<RectTransform>().sizeDelta.y);
            }
        }
        public void refreshRollRect()
        {
            
            // With no rows, the page label is blanked and all four paging buttons hidden, but the
            // row list below is still rebuilt.
            if (totalCount == 0)
            {
                PageText.text = "";
                pageL.gameObject.SetActive(false);
                pageL2.gameObject.SetActive(false);
                pageR.gameObject.SetActive(false);
                pageR2.gameObject.SetActive(false);
            }
            else
            {
                // Ceiling division: 120 rows give 120 / 50 = 2 full pages plus 1 for the
                // remainder, so 3, while 100 rows give exactly 2.
                maxPageNum = Mathf.FloorToInt(totalCount / pageSize) + (totalCount % pageSize == 0 ? 0 : 1);
                // Offset 100 gives page 100 / 50 + 1 = 3.
                curPageNum = Mathf.FloorToInt(startNum / pageSize)+1;

                PageText.text = curPageNum + "/" + maxPageNum;
                pageL.gameObject.SetActive(true);
                pageL2.gameObject.SetActive(true);
                pageR.gameObject.SetActive(true);
                pageR2.gameObject.SetActive(true);
                // On the first page, both left buttons get their inactive sprite and their Button
                // components are disabled so they stop taking clicks; the right pair is handled
                // the same way on the last page.
                if (curPageNum > 1)
                {
                    pageL.transform.GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_rank", "pageArrow_L11", "pageArrow");
                    pageL2.transform.GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_rank", "pageArrow_L21", "pageArrow");
                    pageL.enabled = true;
                    pageL2.enabled = true;
                }
                else
                {
                    pageL.transform.GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_rank", "pageArrow_L12", "pageArrow");
                    pageL2.transform.GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_rank", "pageArrow_L22", "pageArrow");
                    pageL.enabled = false;
                    pageL2.enabled = false;
                }
                if (curPageNum < maxPageNum)
                {
                    pageR.transform.GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_rank", "pageArrow_R11", "pageArrow");
                    pageR2.transform.GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_rank", "pageArrow_R21", "pageArrow");
                    pageR.enabled = true;
                    pageR2.enabled = true;
                }
                else
                {
                    pageR.transform.GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_rank", "pageArrow_R12", "pageArrow");
                    pageR2.transform.GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_rank", "pageArrow_R22", "pageArrow");
                    pageR.enabled = false;
                    pageR2.enabled = false;
                }
            }

            clearRolesItems();
            int i = 1;
            int itemHeight = 58;

            // Height is the row count times 58, the same row height drawArrow uses for the down
            // arrow.
            rankgrid.GetComponent<RectTransform>().sizeDelta = new Vector2(864, rankDataList.Count*itemHeight);
            // The template is activated only so its clones start active; it is hidden again after
            // the loop.
            rankItem.SetActive(true);

            // Collects the change-arrow images and their sprite names for this redraw; LoadSprites
            // fills them after the loop.
            compareImage = new Dictionary<Image, string>();

            foreach (ClientRankBean clientRank in rankDataList)
            {
                GameObject rolesItem = Instantiate(rankItem);

                // Default text color. Ranks 1 to 3 replace it, show a badge sprite at native size
                // and clear the number text.
                string color = "CCCCCCFF";

                if (clientRank.curRank == 1)
                {
                    rolesItem.transform.Find("IndexImg").gameObject.SetActive(true);
                    rolesItem.transform.Find("IndexImg").GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_rank", "RankSet_1", "RankSet");
                    rolesItem.transform.Find("IndexImg").GetComponent<Image>().SetNativeSize();
                    rolesItem.transform.Find("indexId").GetComponent<Text>().text = "";
                    color = "F81616FF";
                }
                else if (clientRank.curRank == 2)
                {
                    rolesItem.transform.Find("IndexImg").gameObject.SetActive(true);
                    rolesItem.transform.Find("IndexImg").GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_rank", "RankSet_2", "RankSet");
                    rolesItem.transform.Find("IndexImg").GetComponent<Image>().SetNativeSize();
                    rolesItem.transform.Find("indexId").GetComponent<Text>().text = "";
                    color = "E8C524FF";
                }
                else if (clientRank.curRank == 3)
                {
                    rolesItem.transform.Find("IndexImg").gameObject.SetActive(true);
                    rolesItem.transform.Find("IndexImg").GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_rank", "RankSet_3", "RankSet");
                    rolesItem.transform.Find("IndexImg").GetComponent<Image>().SetNativeSize();
                    rolesItem.transform.Find("indexId").GetComponent<Text>().text = "";
                    color = "25AEFDFF";
                }
                else
                {
                    rolesItem.transform.Find("IndexImg").gameObject.SetActive(false);
                    rolesItem.transform.Find("indexId").GetComponent<Text>().text = clientRank.curRank.ToString();
                }
                rolesItem.transform.Find("CharNameTxt").GetComponent<Text>().text = "<color=#" + color + ">" + clientRank.charName + "</color>"; ;
                rolesItem.transform.Find("Team").GetComponent<Text>().text = "<color=#" + color + ">" + (clientRank.teamName == ""? getStr(1950) : clientRank.teamName) + "</color>"; ;
                rolesItem.transform.Find("score").GetComponent<Text>().text = "<color=#" + color + ">" + clientRank.number + "</color>"; ;

                // A last rank of 0 marks an entry with no previous rank, shown with the new marker
                // instead of a change arrow.
                if (clientRank.lastRank == 0)
                {
                    rolesItem.transform.Find("NewImage").gameObject.SetActive(true);
                    rolesItem.transform.Find("rankChange").gameObject.SetActive(false);
                }
                else
                {
                    rolesItem.transform.Find("NewImage").gameObject.SetActive(false);
                    rolesItem.transform.Find("rankChange").gameObject.SetActive(true);
                    // Lower numbers are better ranks, so lastRank 10 and curRank 7 give change 3,
                    // shown in green with the up arrow. A negative change is shown as its positive
                    // size in red with the down arrow.
                    int change = clientRank.lastRank - clientRank.curRank;
                    if (change > 0)
                    {
                        rolesItem.transform.Find("rankChange/rankChangeTxt").GetComponent<Text>().text = "<color=#00ff00ff>" + change + getStr(2053)+"</color>";
                        compareImage.Add(rolesItem.transform.Find("rankChange/changeImg").GetComponent<Image>(), "arrup");
                    }
                    else if (change == 0)
                    {
                        rolesItem.transform.Find("rankChange/rankChangeTxt").GetComponent<Text>().text = "";
                        compareImage.Add(rolesItem.transform.Find("rankChange/changeImg").GetComponent<Image>(), "arrequip");
                    }
                    else
                    {
                        rolesItem.transform.Find("rankChange/rankChangeTxt").GetComponent<Text>().text = "<color=#ff0000ff>"+(-change) + "名</color>";
                        rolesItem.transform.Find("rankChange/rankChangeTxt").GetComponent<Text>().text = "<color=#ff0000ff>" + (-change) + getStr(2053)+"</color>";
                        compareImage.Add(rolesItem.transform.Find("rankChange/changeImg").GetComponent<Image>(), "arrdown");
                    }
                }

                // Marks the player's own row by comparing the entry's id with the logged-in user
                // id.
                if (clientRank.charId == LobbyManager.Instance.userInfo.userId)
                    rolesItem.transform.Find("myself").gameObject.SetActive(true);
                else
                    rolesItem.transform.Find("myself").gameObject.SetActive(false);


                // i counts rows from 1, so rows 2, 4 and so on get the alternate background.
                rolesItem.transform.Find("kingItemBg").gameObject.SetActive((i) % 2 == 0);
                rolesItems.Add(rolesItem);
                rolesItem.transform.SetParent(rankgrid.transform);
                // Position and scale are reset after reparenting so each clone keeps the
                // template's size under the grid.
                rolesItem.transform.localPosition = Vector3.zero;
                rolesItem.transform.localScale = Vector3.one;
                rolesItem.name = "roleItem" + i;
                i++;
            }
            // The change-arrow sprites come from a second bundle that may have to be loaded first,
            // so they are set asynchronously.
            StartCoroutine(LoadSprites("Scenes/scene_lobby_asset", compareImage));

            rankItem.SetActive(false);
            float h=((RectTransform)rankgrid.transform.parent).GetComponent<RectTransform>().sizeDelta.y;
            // Moves the grid back to the top, which brings drawArrow's offset back to 0.
            rankgrid.transform.localPosition = new Vector3(0,h / 2f, 0);
        }

        /// <summary>
        /// Replaced by a new dictionary on each redraw; a LoadSprites run still in progress keeps
        /// the dictionary it was given.
        /// </summary>
        Dictionary<Image, string> compareImage;
        /// <summary>
        /// If the bundle is not loaded, its name is recorded so OnDestroy unloads it, and the
        /// coroutine waits for the load. A later call that finds the name already recorded while
        /// the bundle is still missing ends without setting any sprites.
        /// </summary>
        IEnumerator LoadSprites(string bundleName, Dictionary<Image, string> ImageAndSprites)
        {
            AssetBundle bundle = AssetManager.GetBundle(bundleName);
            if (bundle == null)
            {
                if(newBundleList==null)
                    newBundleList = new List<string>();
                if (newBundleList.Contains(bundleName)) yield break;
                newBundleList.Add(bundleName);
                Debug.Log("StartCoroutine(LoadSprites**, ModelNames)); "+ bundleName);
                yield return StartCoroutine(AssetManager.LoadBundle(bundleName, ThreadPriority.High));
                bundle = AssetManager.GetBundle(bundleName);

            }
            foreach (KeyValuePair<Image,string> ua in ImageAndSprites)
            {
                // Unity objects destroyed by clearRolesItems compare equal to null, so rows
                // removed during the load are skipped.
                if (ua.Key != null)
                {
                    ua.Key.sprite = bundle.LoadAsset<Sprite>(ua.Value);
                    // Each image takes its sprite's own pixel size.
                    ua.Key.SetNativeSize();
                }
            }
        }
        private List<string> newBundleList;

        public void selectRoleItem(int id)
        {


        }

        /// <summary>
        /// Destroys every cloned row and empties the list; the inactive template is not in this
        /// list and survives.
        /// </summary>
        public void clearRolesItems()
        {
            foreach (GameObject go in rolesItems)
            {
                Destroy(go);
            }
            rolesItems.Clear();
        }
        /// <summary>
        /// Runs after Awake. It resets the tab looks, then opens tab 4, which also sends the first
        /// requests for the main board.
        /// </summary>
        public void Start()
        {
            TabClear();
            TabClick(4);
            this.Scene.OpenCharCamare();
            this.Scene.PlayTopUIOpenAni();
        }
        public void OnDestroy()
        {
            AssetManager.UnloadBundle("Scenes/scene_lobby_rank", true);



            if (newBundleList != null)
            {
                for (int i = 0; i < newBundleList.Count; i++)
                    AssetManager.UnloadBundle(newBundleList[i], true);
            }

            // Closes the loading indicator that onExitButtonClick opens before leaving the screen.
            CommonManager.Instance.closeLoading();

            // Without this, later reply events would still call into this destroyed component.
            EventManager.Instance.Event -= eventHandler;

            TopRank.gameObject.SetActive(false);
            topRight.gameObject.SetActive(true);
        }
        private void onExitButtonClick()
        {
            this.Scene.playBtnSound(BtnSounds.Back);

            // Switches the lobby back to its idle state and shows a loading indicator, which
            // OnDestroy closes.
            this.Scene.GotoUISync(LobbyState.Idle, 0, false);
            CommonManager.Instance.openLoading(10);
        }


    }
}
