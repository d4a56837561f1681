/*
 * Builds and runs the lobby's post-battle result screen. battleEnd reads the current battle report
 * from LobbyManager, copies the player reports and, for race types 9 and 34, reorders them;
 * showBattleResult then clones one template row per player into a grid and highlights the local
 * player. For the local player's row, setAddIcon fills the bonus breakdown and sets timeText,
 * which goes into the mode label once all rows are built. When the report's switch is on and it
 * carries goods, a second panel lists them two per row, the local player's first. Update toggles
 * the scroll arrows, and QuitGame destroys the screen.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Loader;
using SSJJ.Battle;
using SSJJ.Login;
using SSJJ.Manager;
using SSJJ.Model;
using UnityEngine;
using UnityEngine.UI;

namespace SSJJ.Lobby
{
    public class BattleResultUI_BIO : MonoBehaviour
    {
        /// <summary>
        /// Text color and font size for the local player's row; the gray color and size 26 below
        /// are used for every other row.
        /// </summary>
        Color yellow = new Color(255/255f, 210/255f, 0/255f);
        Color gray = new Color(223/255f, 223/255f, 223/255f);
        int fontsize28 = 28;
        int fontsize26 = 26;
        
        public LobbyScene Scene;
        private GameObject BattleResult;
        private Button resultOkBtn;
        private Button upArrow;
        private Button downArrow;
        private GameObject Result_BIO_grid;
        private GameObject resultListItem;
        /// <summary>
        /// Last grid offset seen by drawArrow; arrow visibility is recomputed only when the
        /// measured offset differs from this cached value.
        /// </summary>
        private float BggridY = -10f;
        private List<GameObject> userReportItems;
        private GameObject AddIcon;
        
         /// <summary>
         /// Player reports in display order, filled and possibly re-sorted by battleEnd before
         /// showBattleResult reads them.
         /// </summary>
         public IList<ClientUserReport> userReport = new List<ClientUserReport>();
         
        private System.DateTime endTime;
        private long MyEntityId;
        private string MyName;
        public IList<HeavenGoodsBean> heavenGoods= new List<HeavenGoodsBean> ();

        private GameObject HeavenArtifactPanel;
        private Button closeHeavenArtifactPanelBtn;
        /// <summary>
        /// Fixed 32 goods slots, found by the names Artifact1 to Artifact32 in Awake and filled in
        /// order by battleEnd.
        /// </summary>
        private GameObject[] ArtifactItems = new GameObject[32];
        /// <summary>
        /// Maps a player key (characterId plus dId times 100000000) to the honor icon string last
        /// drawn for it.
        /// </summary>
        Hashtable killInfoTable = new Hashtable();
        private Text modelNameText;
        private GameObject resultTitle;
        private GameObject resultTitleRace;
        private GameObject resultTitlePerson;
        private GameObject resultTitleRobChiken;
        private int raceType;
        private bool RaceBattleType = false;
        /// <summary>
        /// Duration label set by setAddIcon while rows are built; it stays empty unless a row
        /// matches the local player.
        /// </summary>
        private string timeText = "";
        /// <summary>
        /// Names of players whose report has hasHeroWeapon set, collected by showBattleResult and
        /// read by setAddIcon.
        /// </summary>
        private ArrayList names = new ArrayList();
        private bool teammateHasHeroWeapon;
        
        private string getStr(int id){
            return LanguageManager.GetString(id);
        }

        /// <summary>
        /// Caches the UI references and wires the buttons. It has to run before battleEnd, which
        /// uses BattleResult, the grid, the titles and the goods panel.
        /// </summary>
        public void Awake()
        {
            BattleResult = gameObject;

            // Buttons, the bonus panel and the mode label are found by path under this node; the
            // grid, list template and titles are found by name through ObjectUtility.
            Transform t = BattleResult.transform.Find("BattleResult/resultBg");

            resultOkBtn = t.Find("resultOkBtn").GetComponent<Button>();
            upArrow = t.Find("upArrow").GetComponent<Button>();
            downArrow = t.Find("downArrow").GetComponent<Button>();

            upArrow.onClick.AddListener(moveup);
            downArrow.onClick.AddListener(movedown);

            resultOkBtn.onClick.AddListener(QuitGame);

            AddIcon = t.Find("ResultBg/bg/right/AddIcon").gameObject;
            modelNameText = t.Find("ResultBg/ModelDes/modelNameText").GetComponent<Text>();

            Result_BIO_grid = ObjectUtility.FindObject("Result_BIO_grid");
            resultListItem = ObjectUtility.FindObject("resultListItem");
            userReportItems = new List<GameObject>();
            
            resultTitle = ObjectUtility.FindObject("resultTitle_BIO");
            resultTitleRace = ObjectUtility.FindObject("resultTitleRace");
            resultTitlePerson = ObjectUtility.FindObject("resultTitlePerson");
            resultTitleRobChiken = ObjectUtility.FindObject("resultTitleRobChiken");

            //天降神器相关
            HeavenArtifactPanel = transform.Find("HeavenArtifact").gameObject;
            for (int i = 0; i < ArtifactItems.Length; i++)
            {
                ArtifactItems[i] = ObjectUtility.FindObject("Artifact" + (i + 1));
            }

            // The goods panel starts hidden and is only shown by battleEnd when the report carries
            // at least one entry.
            HeavenArtifactPanel.SetActive(false);
            closeHeavenArtifactPanelBtn = ObjectUtility.FindComponentInChild<Button>(HeavenArtifactPanel.transform, "CloseHeavenButton");
            closeHeavenArtifactPanelBtn.onClick.AddListener(closeHeavenArtifactPanel);
        }

        /// <summary>
        /// Unloads the bundle that setAddIcon and DrawHornorIcons load their sprites from, so the
        /// screen's sprites are released with it.
        /// </summary>
        public void OnDestroy()
        {
            AssetManager.UnloadBundle("Scenes/scene_lobby_battle_result", true);
        }
        
        private void eventHandler(string name, object args){
        }
        
        /// <summary>
        /// Bound to the OK button. It clears the in-game flag, restores the lobby background and
        /// top-UI animation only while a room is still open, then destroys this object, which runs
        /// OnDestroy.
        /// </summary>
        public void QuitGame()
        {
            LoginManager.isInGameing = false;
            if (LobbyManager.Instance.RoomInfo != null)
            {
                Scene.openBG(true);
                Scene.PlayTopUIOpenAni();
            }
            GameObject.Destroy(gameObject);
        }

        private void battleEndTimerSet()
        {
            endTime = System.DateTime.Now;
        }

        private void checkEndTime()
        {
        }

        /// <summary>
        /// Entry point once the battle report is available. It shows the screen, copies the
        /// report's player list into userReport and sorts it, reads the local player's id and name
        /// before showBattleResult needs them for highlighting, and then builds the optional goods
        /// panel.
        /// </summary>
        public void battleEnd()
        {
            // stat
            AnalyzeManager.SendStatEvent(40);
            BattleResult.SetActive(true);
            var report = LobbyManager.Instance.curBattleReport;
            raceType = report.roomData.raceType; 
            // The reports are appended to userReport, so for race types other than 9 and 34 the
            // list keeps the report's order.
            foreach (ClientUserReport rep in report.userReportList){
                userReport.Add(rep);
            }
            // Bubble sort on an array copy: each pass swaps neighbours when the comparer returns
            // true, which moves larger values forward. With kill counts 2,5,3, the first pass
            // swaps 2 and 5, then 2 and 3, giving 5,3,2. Race type 34 compares totalChickenNum,
            // type 9 compares killNum.
            if (raceType == 9 || raceType == 34){
                ClientUserReport[] array_report = userReport.ToArray();
                var len = array_report.Length;
                for (int i = 0; i < len; i++)
                    for (int j = 0; j < len - i - 1; j++)
                    {
                        if (raceType == 34){
                            if (CompareChiken(array_report[j], array_report[j+1]))
                                Swap(ref array_report[j], ref array_report[j+1]);
                        }
                        else{
                            if (Compare(array_report[j], array_report[j+1])) 
                                Swap(ref array_report[j], ref array_report[j+1]);
                        }
                    }
                    // The sorted array replaces userReport; row numbers in showBattleResult follow
                    // this order.
                    userReport.Clear();
                    userReport = array_report.ToList();
            }
            MyEntityId = LobbyManager.Instance.userInfo.characterId;
            MyName = LobbyManager.Instance.userInfo.playerName;
            // Must run after the sort and after MyEntityId and MyName are set, because the rows
            // are numbered and highlighted as they are built.
            showBattleResult();
            Scene.closeBG();

            //天降神器相关
            bool heavenArtifactSwitch = report.heavenArtifactSwitch; //热更，天降神器功能开关
            // When the switch is off, or the list is empty, the goods panel stays hidden as Awake
            // left it and the method ends here.
            if (heavenArtifactSwitch){
                foreach (HeavenGoodsBean rep in report.heavenGoodsBeansList){
                    
                    heavenGoods.Add(rep);
                } 
                
                var len = heavenGoods.Count;
                if (len != 0){
                    HeavenArtifactPanel.SetActive(true);  
                }
                else{
                    return;
                }
                
                var MyCharId = LobbyManager.Instance.userInfo.characterId;
                IList<HeavenGoodsBean> tempData = new List<HeavenGoodsBean>();
                HeavenGoodsBean havenGoodsBean = null;
                bool hasielded = false;
                // Collects every entry owned by the local character so they can be moved to the
                // front.
                for (int i = 0; i < len; i++)
                {
                    
                    if (heavenGoods[i].charId == MyCharId)
                    {
                        havenGoodsBean = heavenGoods[i];
                        tempData.Add(havenGoodsBean);
                        hasielded = true;
                    }

                }

                // Removing the owned entries and then inserting each at index 0 puts them first in
                // reversed order. Example: A,M1,B,M2 becomes A,B after removal, then M1,A,B, then
                // M2,M1,A,B. The count len is unchanged by the move.
                for (int i = 0; i < tempData.Count; i++)
                {
                    heavenGoods.Remove(tempData[i]);
                }
                for (int i = 0; i < tempData.Count; i++)
                {
                    heavenGoods.Insert(0, tempData[i]);
                }

                Debug.Log("排序后的天降神器---------------------------------");

                for (int i = 0; i < len; i++)
                {
                    Debug.Log("charId" + heavenGoods[i].charId);
                    Debug.Log("charName" + heavenGoods[i].charName);
                    Debug.Log("duration" + heavenGoods[i].duration);
                    Debug.Log("dId" + heavenGoods[i].dId);
                    Debug.Log("num" + heavenGoods[i].num);
                    Debug.Log("ratio" + heavenGoods[i].ratio);
                    Debug.Log("tid" + heavenGoods[i].tid);
                    Debug.Log("type" + heavenGoods[i].type);
                    Debug.Log("-------------------分割线--------------------");
                    
                }
                
                Debug.Log("天将神器数量----------"+ len);

                var ArtifactContent = ObjectUtility.FindObjectInChild(HeavenArtifactPanel.transform, "Content");
                // Two goods per row, so row_num is len rounded up to even, halved. With len 5: res
                // 1, 5/2 is 2, so 3 rows and a content height of 3 x 161 = 483.
                var res = len % 2;
                int row_num = res + len/2;
                Debug.Log("滚动面板行数-------------" + row_num + "---" + res);
                float row_width = ArtifactContent.GetComponent<RectTransform>().sizeDelta.x;
                float row_height = 161f;
                // Hides the unused slots, addressed as row i/2 and column i%2 under Content; with
                // len 5, slot 5 is row 2, column 1, and slots 6 to 31 follow.
                for (int i = len; i < 32; i++)
                {
                    var ArtifactItem1 = ArtifactContent.transform.GetChild(i/2).GetChild(i%2).gameObject;
                    ArtifactItem1.SetActive(false);
                }
                // Resizes the scroll content to exactly the filled rows so it scrolls no further
                // than the last row.
                ArtifactContent.GetComponent<RectTransform>().sizeDelta = new Vector2(row_width, row_height * row_num); 
                // Slot i shows the i-th entry after the reordering, so the local player's goods
                // land in the first slots.
                for (int i = 0; i < len; i++)
                {
                    var ArtifactItemGoodImg = ObjectUtility.FindComponentInChild<Image>(ArtifactItems[i].transform, "ArtifactItemGood");
                    ArtifactItemGoodImg.sprite = SpriteProvider.getSprite(heavenGoods[i].type, heavenGoods[i].tid, 0);

                    var PlayerName = ObjectUtility.FindComponentInChild<Text>(ArtifactItems[i].transform, "Text");
                    PlayerName.text = heavenGoods[i].charName;
                    var ArtifactName = ObjectUtility.FindComponentInChild<Text>(ArtifactItems[i].transform, "ArtifactName");
                    var tplShopBase = TplManager.Instance.getBaseInfoByTypeAndTid(heavenGoods[i].type, heavenGoods[i].tid);
                    ArtifactName.text = tplShopBase.name;
                    // Type 1 entries are also looked up as shop weapons so the name text is
                    // colored by the weapon's codeName.
                    if (heavenGoods[i].type == 1)
                    {
                        TplShopWeaponItem weapon_shop = TplManager.Instance.getShopWeapon()[heavenGoods[i].tid];
                        SSJJ.UI.WeaponNameColor.SetColorName(ArtifactName.gameObject, weapon_shop.codeName);
                    } 
                    var ArtifactTime = ObjectUtility.FindComponentInChild<Text>(ArtifactItems[i].transform, "ArtifactTime");
                    ArtifactTime.text = heavenGoods[i].getTimeFormat();

                    // Marks the local player's own goods: the owner name is replaced by localized
                    // string 2617 in a colored tag, the name background is recolored and the
                    // BeSelected marker is shown.
                    if (heavenGoods[i].charId == MyCharId)
                    {
                        var BeSelectedFlag = ObjectUtility.FindObjectInChild(ArtifactItems[i].transform, "BeSelected");
                        PlayerName.text = "<color=#ffe640>" + getStr(2617) + "</color>";
                        var PlayerNameBg = ObjectUtility.FindComponentInChild<Image>(ArtifactItems[i].transform, "PlayerNameBG");
                        PlayerNameBg.color = new UnityEngine.Color(255, 221, 00);
                        BeSelectedFlag.SetActive(true);
                    }
                                 
                }

            }
        }
        private void closeHeavenArtifactPanel()
        {
            HeavenArtifactPanel.SetActive(false);
        }

        /// <summary>
        /// Destroys every row cloned by a previous showBattleResult and empties the list, so rows
        /// are not stacked twice.
        /// </summary>
        private void clearReportItems()
        {
            foreach (GameObject item in userReportItems)
                Object.Destroy(item);
            userReportItems.Clear();
        }

        /// <summary>
        /// Chooses the title layout and mode name from the report type and race type, collects
        /// players with hero weapons, then clones resultListItem once per report into the grid. It
        /// also sizes the grid and writes the mode label with timeText. The template is enabled
        /// only while cloning and hidden again afterwards.
        /// </summary>
        private void showBattleResult()
        {
            string modeName = "";
            // Report type 1 uses the race layout and sets RaceBattleType, which switches the row
            // columns to performance and kill/death/assist values. Race types not listed below
            // keep an empty mode name and leave the titles as they were.
            if (LobbyManager.Instance.curBattleReport.type == 1)
            { // 种族
                RaceBattleType = true;
                modeName = getStr(393);
                resultTitle.SetActive(false);
                resultTitleRace.SetActive(true);
                resultTitlePerson.SetActive(false);
                resultTitleRobChiken.SetActive(false);
            }
            else
            {
                if (raceType == 5)
                {
                    RaceBattleType = false;
                    modeName = LobbyManager.Instance.refreshSubGameMode(LobbyManager.Instance.curBattleReport.roomData.raceType,LobbyManager.Instance.curBattleReport.roomData.subRaceType);
                    resultTitle.SetActive(false);
                    resultTitleRace.SetActive(false);
                    resultTitlePerson.SetActive(true);
                    resultTitleRobChiken.SetActive(false);
                }
                else if (raceType == 9)
                {
                    RaceBattleType = false;
                    modeName = getStr(141);
                    resultTitle.SetActive(false);
                    resultTitleRace.SetActive(false);
                    resultTitlePerson.SetActive(true);
                    resultTitleRobChiken.SetActive(false);
                }
                else if (raceType == 6 || raceType == 7 || raceType == 14 || raceType == 17 || raceType == 16 || raceType == 20)
                {
                    RaceBattleType = false;
                    modeName = LobbyManager.Instance.refreshSubGameMode(LobbyManager.Instance.curBattleReport.roomData.raceType,LobbyManager.Instance.curBattleReport.roomData.subRaceType);
                    resultTitle.SetActive(true);
                    resultTitleRace.SetActive(false);
                    resultTitlePerson.SetActive(false);
                    resultTitleRobChiken.SetActive(false);
                }
                else if (raceType == 34)
                {
                    modeName = getStr(3547);
                    resultTitle.SetActive(false);
                    resultTitleRace.SetActive(false);
                    resultTitlePerson.SetActive(false);
                    resultTitleRobChiken.SetActive(true);
                }
            }

            // Any report with hasHeroWeapon sets teammateHasHeroWeapon, and its name is added to
            // names; setAddIcon later uses both to decide on the shared hero weapon bonus.
            teammateHasHeroWeapon = false;
            foreach (ClientUserReport one in userReport)
            {
                if (one.hasHeroWeapon)
                {
                    teammateHasHeroWeapon = true;
                    names.Add(one.playerName);
                    Debug.LogError(one.playerName);
                }
            }
            
            clearReportItems();
            resultListItem.SetActive(true);
            int num = 1;

            foreach (ClientUserReport one in userReport)
            {
                GameObject reportItem = GameObject.Instantiate(resultListItem);
                userReportItems.Add(reportItem);
                reportItem.transform.SetParent(Result_BIO_grid.transform);
                reportItem.transform.localScale = Vector3.one;
                reportItem.name = "reportItem" + num;
                reportItem.transform.Find("resultlistOrder").GetComponent<Text>().text = num.ToString();
                reportItem.transform.Find("resultcharName").GetComponent<Text>().text = one.playerName;
                long exp = one.getTotalExp();

                reportItem.transform.Find("exp").GetComponent<Text>().text = exp.ToString();
                if (RaceBattleType)
                {
                    // Shows personalPerf times 100 as a whole number, for example 0.87 shows as
                    // 87, and kills/deaths/assists joined by slashes.
                    reportItem.transform.Find("resultScore").GetComponent<Text>().text = System.Convert.ToInt16(one.personalPerf * 100).ToString();
                    reportItem.transform.Find("resultBeKill").GetComponent<Text>().text = one.killNum.ToString() + "/" + one.beKillNum.ToString() + "/" + one.assistsNum.ToString();
                }
                else
                {
                    // Column meanings depend on the race type: types 5 and 9 put beKillNum in the
                    // score column and killNum in the second column, type 34 shows totalChickenNum
                    // and kills/deaths, and the rest show score and aliveNum.
                    if (raceType == 5 || raceType == 9)
                    {
                        reportItem.transform.Find("resultScore").GetComponent<Text>().text = one.beKillNum.ToString();
                        reportItem.transform.Find("resultBeKill").GetComponent<Text>().text = one.killNum.ToString();
                    }
                    else if (raceType == 34){
                        reportItem.transform.Find("resultScore").GetComponent<Text>().text = one.totalChickenNum.ToString();
                        reportItem.transform.Find("resultBeKill").GetComponent<Text>().text = one.killNum.ToString() + "/" + one.beKillNum.ToString();
                    }
                    else
                    {
                        reportItem.transform.Find("resultScore").GetComponent<Text>().text = one.score.ToString();
                        reportItem.transform.Find("resultBeKill").GetComponent<Text>().text = one.aliveNum.ToString();
                    }
                }
                // Combines dId and characterId into one key, dId scaled by 100000000. Honor icons
                // are drawn only when the key is new or its stored honor string differs, and the
                // table then stores the new string.
                long userKey = one.characterId + one.dId*100000000;
                if (userKey > 0)
                {
                    string hornorIcon = LobbyManager.Instance.GetPlayerHornorIcon(one.title);
                    if (killInfoTable[userKey] != null && killInfoTable[userKey].Equals(hornorIcon))
                    {
                    }
                    else
                    {
                        killInfoTable[userKey] = hornorIcon;
                        Image[] icons = new Image[] { reportItem.transform.Find("honorary/resultAce1").GetComponent<Image>() ,
                            reportItem.transform.Find("honorary/resultAce2").GetComponent<Image>(),
                            reportItem.transform.Find("honorary/resultAce3").GetComponent<Image>()  };
                        DrawHornorIcons(icons, hornorIcon);
                    }
                }
                // Odd rows (1, 3, 5...) hide their background so the rows alternate.
                if (num % 2 == 1)
                    reportItem.transform.Find("itemBg").gameObject.SetActive(false);

                // The local player is matched on both character id and name. Their row gets the
                // yellow, larger style and also fills the total exp and gp labels and the bonus
                // breakdown.
                if (MyEntityId == one.characterId && MyName.Equals(one.playerName))
                {
                    reportItem.transform.Find("resultlistOrder").GetComponent<Text>().color = yellow;
                    reportItem.transform.Find("resultcharName").GetComponent<Text>().color = yellow;
                    reportItem.transform.Find("resultScore").GetComponent<Text>().color = yellow;
                    reportItem.transform.Find("resultBeKill").GetComponent<Text>().color = yellow;
                    reportItem.transform.Find("exp").GetComponent<Text>().color = yellow;

                    reportItem.transform.Find("exp").GetComponent<Text>().fontSize = fontsize28;
                    reportItem.transform.Find("resultBeKill").GetComponent<Text>().fontSize = fontsize28;
                    reportItem.transform.Find("resultScore").GetComponent<Text>().fontSize = fontsize28;
                    reportItem.transform.Find("resultcharName").GetComponent<Text>().fontSize = fontsize28;
                    reportItem.transform.Find("resultlistOrder").GetComponent<Text>().fontSize = fontsize28;

                    GameObject expGO = ObjectUtility.FindObjectInChild(BattleResult.transform, "expText");
                    if(expGO != null)
                        expGO.transform.GetComponent<Text>().text = '+' + one.getTotalExp().ToString();
                    GameObject gpGO = ObjectUtility.FindObjectInChild(BattleResult.transform, "gpText");
                    if(gpGO != null)
                        gpGO.transform.GetComponent<Text>().text = '+' +one.getTotalGp().ToString();

                    setAddIcon(one);
                }
                else
                {
                    reportItem.transform.Find("resultlistOrder").GetComponent<Text>().color = gray;
                    reportItem.transform.Find("resultcharName").GetComponent<Text>().color = gray;
                    reportItem.transform.Find("resultScore").GetComponent<Text>().color = gray;
                    reportItem.transform.Find("resultBeKill").GetComponent<Text>().color = gray;
                    reportItem.transform.Find("exp").GetComponent<Text>().color = gray;
                    reportItem.transform.Find("exp").GetComponent<Text>().fontSize = fontsize26;
                    reportItem.transform.Find("resultBeKill").GetComponent<Text>().fontSize = fontsize26;
                    reportItem.transform.Find("resultScore").GetComponent<Text>().fontSize = fontsize26;
                    reportItem.transform.Find("resultcharName").GetComponent<Text>().fontSize = fontsize26;
                    reportItem.transform.Find("resultlistOrder").GetComponent<Text>().fontSize = fontsize26;
                }

                num++;
            }
            
            
            // Hiding the template again after cloning keeps it out of view in the grid.
            resultListItem.SetActive(false);

            // Grid height is 43 units per row, which drawArrow and movedown read to decide how far
            // the list can scroll.
            Result_BIO_grid.GetComponent<RectTransform>().sizeDelta = new Vector2(1052f, userReportItems.Count * 43);

            // Built after the loop because timeText is only set inside setAddIcon for the local
            // player's row.
            modelNameText.text = "<color=#42ff00>" + modeName + "</color>" + "<color=#dddddd>/" + timeText + "</color>";
        }

        /// <summary>
        /// Fills the bonus breakdown for the local player's report. It counts hero weapons in the
        /// bag, derives the permanent-gun and hero weapon percentages, chooses bright or dimmed
        /// sprites for each bonus, and writes the percentages and the duration label.
        /// </summary>
        private void setAddIcon(ClientUserReport one){
            float addNum = 0;
            // Each bag entry's masterWeapon id is looked up as a string key in storageMap; when a
            // storage bean exists and its shop template has heroWeapon set to 1, one is added to
            // addNum.
            for(int i = 0; i < LobbyManager.Instance.userInfo.bagBeanVec.Count; i++)
            {
                BagBean bb = LobbyManager.Instance.userInfo.bagBeanVec[i] as BagBean;
                StorageBean db = LobbyManager.Instance.userInfo.storageMap[bb.masterWeapon.ToString()] as StorageBean;
                if (db != null)
                {
                    TplShopWeaponItem tw = TplManager.Instance.getShopWeapon()[db.tid];
                    if (tw.heroWeapon == 1)
                    {//检查一下这用是不是英雄武器
                        addNum++;
                    }
                }
            }
            
            // The bag's hero weapon count is subtracted from the report ratio and negative results
            // become zero.
            float expNum = one.heroWeaponAddExpRatio - addNum;
            if(expNum < 0 || expNum == 0.3){
                expNum = 0f;
            }
            float gpNum = one.heroWeaponAddGpRatio - addNum;
            if(gpNum < 0 || gpNum == 0.3)
                gpNum = 0f;
                
            // Values within 0.001 of 0, 0.1, 0.4 or 1.0 are kept; any other value loses 0.3.
            // Example: 0.7 becomes 0.4, while 0.4 stays 0.4.
            if ( !(  Mathf.Abs(expNum - 0f) <= 0.001 || Mathf.Abs(expNum - 0.1f) <= 0.001 || Mathf.Abs(expNum - 0.4f) <= 0.001 || Mathf.Abs(expNum - 1.0f) <= 0.001) )
                expNum -= 0.3f;
            if ( !( Mathf.Abs(gpNum - 0f) <= 0.001 || Mathf.Abs(gpNum - 0.1f) <= 0.001 || Mathf.Abs(gpNum - 0.4f) <= 0.001 || Mathf.Abs(gpNum - 1.0f) <= 0.001) )
                gpNum -= 0.3f;
            // Only the gp value is clamped to zero again after the 0.3 step.
            if(gpNum < 0)
                gpNum = 0f;
            // Adds 0.3 when some listed hero weapon holder is not this player: either this player
            // is not in names, or names holds at least one other entry besides theirs.
            if ((!names.Contains(one.playerName) && teammateHasHeroWeapon) || 
                (names.Contains(one.playerName) && teammateHasHeroWeapon && names.Count > 1))
            {
                addNum += 0.3f;
            }
            // Each bonus icon shows its bright sprite when the bonus is positive and the variant
            // ending in 2 otherwise; child indices 2 and 5 are left unchanged.
            AddIcon.transform.GetChild(0).GetComponent<Image>().sprite = 
                    AssetManager.GetSprite("Scenes/scene_lobby_battle_result",one.battleAddGpRatio > 0.0f ? "Ratio":"Ratio2");
            AddIcon.transform.GetChild(1).GetComponent<Image>().sprite = 
                    AssetManager.GetSprite("Scenes/scene_lobby_battle_result",one.decorationAddGp > 0 ? "decoration":"decoration2");
            AddIcon.transform.GetChild(3).GetComponent<Image>().sprite = 
                    AssetManager.GetSprite("Scenes/scene_lobby_battle_result",one.battleAddExpRatio > 0.0f ? "Ratio":"Ratio2");
            AddIcon.transform.GetChild(4).GetComponent<Image>().sprite = 
                    AssetManager.GetSprite("Scenes/scene_lobby_battle_result",one.decorationAddExp > 0 ? "decoration":"decoration2");
            AddIcon.transform.GetChild(6).GetComponent<Image>().sprite = 
                    AssetManager.GetSprite("Scenes/scene_lobby_battle_result",expNum > 0f ? "perpetualGuns":"perpetualGuns2");
            AddIcon.transform.GetChild(7).GetComponent<Image>().sprite = 
                    AssetManager.GetSprite("Scenes/scene_lobby_battle_result",gpNum > 0f ? "perpetualGuns":"perpetualGuns2");
            AddIcon.transform.GetChild(8).GetComponent<Image>().sprite = 
                    AssetManager.GetSprite("Scenes/scene_lobby_battle_result",addNum > 0f ? "heroWeapon":"heroWeapon2");
            AddIcon.transform.GetChild(9).GetComponent<Image>().sprite = 
                    AssetManager.GetSprite("Scenes/scene_lobby_battle_result",addNum > 0f ? "heroWeapon":"heroWeapon2");
            // The percent format multiplies by 100 with no decimals, so 0.4 prints as +40%.
            AddIcon.transform.Find("battleAddGpRatio").GetComponent<Text>().text = string.Format("+{0:0%}",one.battleAddGpRatio);
            AddIcon.transform.Find("battleAddExpRatio").GetComponent<Text>().text = string.Format("+{0:0%}",one.battleAddExpRatio);
            AddIcon.transform.Find("baseGp").GetComponent<Text>().text = string.Format("+{0}",one.baseGp);
            AddIcon.transform.Find("baseExp").GetComponent<Text>().text = string.Format("+{0}",one.baseExp);
            AddIcon.transform.Find("decorationAddExp").GetComponent<Text>().text = string.Format("+{0:0%}",one.decorationAddExpRatio);
            AddIcon.transform.Find("decorationAddGp").GetComponent<Text>().text = string.Format("+{0:0%}",one.decorationAddGpRatio);
            AddIcon.transform.Find("perpetualGunsExp").GetComponent<Text>().text = string.Format("+{0:0%}",expNum);
            AddIcon.transform.Find("perpetualGunsGp").GetComponent<Text>().text = string.Format("+{0:0%}",gpNum);
            AddIcon.transform.Find("heroGunsExp").GetComponent<Text>().text = string.Format("+{0:0%}",addNum);
            AddIcon.transform.Find("heroGunsGp").GetComponent<Text>().text = string.Format("+{0:0%}",addNum);
            
            // Duration divided by 60, printed with no decimals and followed by localized string
            // 125; a duration of 600 gives 10.
            timeText = string.Format("{0:0}{1}",one.duration / 60,LanguageManager.GetString(125));
        }

        /// <summary>
        /// Fills up to three honor slots from a comma-separated list of sprite names. Slot i is
        /// shown, trimmed, sized to its sprite and labelled with LobbyManager.honorList[i] when the
        /// i-th piece exists and is not empty; otherwise it is hidden. For the list "x, y", slots 0
        /// and 1 show x and y and slot 2 is hidden.
        /// </summary>
        public static void DrawHornorIcons(Image[] images, string honors)
        {
            string localFile = "Scenes/scene_lobby_battle_result";
            string[] splits = honors.Split(',');
            for (int i = 0; i < 3; i++)
            {
                if (splits.Length - 1 >= i && !string.IsNullOrEmpty(splits[i]))
                {
                    images[i].sprite = AssetManager.GetSprite(localFile, splits[i].Trim());
                    GameObjectExt.AddText(images[i].gameObject, LobbyManager.honorList[i]);
                    images[i].gameObject.SetActive(true);
                    images[i].SetNativeSize();
                }
                else images[i].gameObject.SetActive(false);
            }

        }
        /// <summary>
        /// Runs each frame while the result screen is visible, so the arrows follow any scrolling
        /// of the grid.
        /// </summary>
        public void Update()
        {
            if( BattleResult.activeSelf )
                drawArrow();
        }
        
        /// <summary>
        /// Measures the grid offset as its local y minus half the parent's height. The up arrow
        /// shows once the offset exceeds 40; the down arrow shows when the grid is at least as tall
        /// as its parent and the offset is below 44 per row minus the parent height minus 40.
        /// </summary>
        private void drawArrow()
        {
            float halfBGH = Result_BIO_grid.transform.parent.GetComponent<RectTransform>().sizeDelta.y / 2;
            float gridY = Result_BIO_grid.transform.localPosition.y - halfBGH;
            float height = Result_BIO_grid.transform.GetComponent<RectTransform>().sizeDelta.y;
            if(BggridY != gridY){
                Debug.Log("drawArrow : " + BggridY);
                BggridY = gridY;
                upArrow.gameObject.SetActive(gridY > 40);
                downArrow.gameObject.SetActive(height >= halfBGH * 2 && gridY < 44 * userReportItems.Count - halfBGH * 2 - 40);
            }
        }

        /// <summary>
        /// Jumps the grid straight to a position based on its own height, and moveup jumps back to
        /// a fixed y; neither scrolls gradually.
        /// </summary>
        private void movedown()
        {
            Result_BIO_grid.transform.localPosition = new Vector3(0, Result_BIO_grid.transform.GetComponent<RectTransform>().sizeDelta.y -211.875f, 0);
        }

        private void moveup()
        {
            Result_BIO_grid.transform.localPosition = new Vector3(0, 211.875f, 0);
        }

        // From BIG to SMALL
        public bool Compare(ClientUserReport date1, ClientUserReport date2)
        {
            return date1.killNum < date2.killNum;
        }
        /// <summary>
        /// Same rule as Compare but on totalChickenNum, used for race type 34.
        /// </summary>
        public bool CompareChiken(ClientUserReport date1, ClientUserReport date2)
        {
            return date1.totalChickenNum < date2.totalChickenNum;
        }
        /// <summary>
        /// Swaps the two array slots in place through ref parameters, which the bubble sort needs
        /// to reorder its array.
        /// </summary>
        public void Swap(ref ClientUserReport value1, ref ClientUserReport value2)
        {
            ClientUserReport temp = value1;
            value1 = value2;
            value2 = temp;
        }
    }

}
