/*
 * Shows a paged leaderboard screen in the lobby: either a country table or one of three player
 * tables, with each player table filtered by one of two tabs. Clicks on the category buttons, tabs
 * and page arrows set selectBtnIndex, selectTabIndex and startNum, and then getRankdata sends a
 * list request and a my-rank request through LobbyManager. Replies come back through the
 * EventManager event. setRankData only stores the rows and paging totals, and setMyRank shows the
 * player's own rank and then calls refreshRollRect, which rebuilds the rows and page arrows from
 * that stored data. Awake wires the UI before Start opens the first player table.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using Loader;
using SSJJ.Manager;
using SSJJ.Sound;
using SSJJ.Model;
using common.net;
using DG.Tweening;

namespace SSJJ.Lobby
{
    /// <summary>
    /// Lives for as long as the rank screen is shown. It subscribes to the global event in Awake
    /// and unsubscribes in OnDestroy, so a leftover handler never points at a destroyed screen.
    /// </summary>
    public class CountryRankUI : MonoBehaviour
    {
        public LobbyScene Scene;
        private Button exitBtn;

        private Button RankBtn1;
		private Button RankBtn2;
		private GameObject RankBtnChild;
		private Button RankBtn3;
		private Button RankBtn4;
		private Button RankBtn5;
		private Text ScoreText;
		private GameObject CountryTitle;
		private GameObject TextTitle;
		private Image upArrow;
		private Image downArrow;
		private List<GameObject> rolesItems;
		private GameObject rolesList;
		private GameObject rankItem;
		private GameObject CountryItem;
		private GameObject rankgrid;
		private Button pageL;
		private Button pageR;
		private Button pageL2;
		private Button pageR2;
		private Text PageText;
		private Text MyRank;
		private Text MyRankPercent;
		private Transform TopRank;
		private Transform topRight;
		/// <summary>
		/// Slots 1 to 3 belong to RankBtn3, RankBtn4 and RankBtn5, matching the curIndex that
		/// childBtnClick receives. Slot 0 is never filled.
		/// </summary>
		private Image[] BtnImage = new Image[4];
		private Text[] BtnText = new Text[4];
		/// <summary>
		/// 1 means the country table, and 2, 3 and 4 mean the three player tables (childBtnClick
		/// stores curIndex + 1). It starts at 0, so the first childBtnClick from Start is never
		/// skipped as a repeat.
		/// </summary>
		private int selectBtnIndex = 0;
		private Color btnGray = new Color(((float)150)/((float)255), ((float)150)/((float)255), ((float)150)/((float)255));
		private Color btnWhite = Color.white;
		/// <summary>
		/// Only slots 1 and 2 are filled, by the two tab buttons. selectTabIndex starts at 1 to
		/// match the look that TabClear sets in Start.
		/// </summary>
		private Image[] TabBtn = new Image[3];
		private int selectTabIndex = 1;
		/// <summary>
		/// Holds either CountryRankBean or ClientRankBean items, never a mix, because setRankData
		/// fills the whole list from one reply.
		/// </summary>
		private ArrayList rankDataList = new ArrayList();
		/// <summary>
		/// curPageNum is 1-based and maxPageNum is a count of pages. Both are set only by
		/// refreshRollRect, so the page buttons use the values from the last drawn reply.
		/// </summary>
		private int curPageNum = 0;
		private int maxPageNum = 0;
		/// <summary>
		/// 0-based row offset sent with the next list request. The reply overwrites it with the
		/// offset the server actually used.
		/// </summary>
		private int startNum = 0;
		private int totalCount = 0;
		private int pageSize = 50;
		/// <summary>
		/// Maps each rank-change arrow image to a sprite name. It is filled while the rows are
		/// built and handed to LoadSprites, because those sprites come from a separate bundle.
		/// </summary>
		private Dictionary<Image,string> compareImage;
		/// <summary>
		/// Bundles that LoadSprites had to load itself. OnDestroy unloads exactly these.
		/// </summary>
		private List<string> newBundleList;

		private string getStr( int id)
		{
			return LanguageManager.GetString(id);
		}

		/// <summary>
		/// Finds every widget by name and attaches the click handlers. Any lookup that finds
		/// nothing makes a later line throw, so the scene must contain all of these names.
		/// </summary>
		public void Awake()
		{
			exitBtn = ObjectUtility.FindComponent<Button>("exitBtn");
			// Clearing the listeners first keeps a second handler from stacking up on a button
			// that the handler is attached to again.
			exitBtn.onClick.RemoveAllListeners();
			exitBtn.onClick.AddListener(onExitButtonClick);
			
			GameObject TopUIPanel = ObjectUtility.FindObject("TopUIPanel");
			// Shows the fifth child of the shared top panel and hides its Topright part while this
			// screen is open. OnDestroy reverses both changes.
			TopRank =  TopUIPanel.transform.GetChild(4);
			TopRank.gameObject.SetActive(true);
			topRight =  TopUIPanel.transform.Find("Topright");
			if (topRight != null)
				topRight.gameObject.SetActive(false);
			
			SSJJ.Manager.LobbyManager.Instance.Scene.setTopTitle("","");
			
			// i runs over 1 and 2 only. IndexId copies i so that each lambda keeps its own tab
			// number, not the shared loop variable, which ends at 3.
			for(int i =1; i<3; i++){
				
				TabBtn[i] = ObjectUtility.FindComponent<Image>("rankSet" +  i);
				int IndexId = i;
				TabBtn[i].gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
				TabBtn[i].gameObject.GetComponent<Button>().onClick.AddListener(()=>{TabClick(IndexId);});
			}
			
			ScoreText = ObjectUtility.FindComponent<Text>("ScoreText");
			CountryTitle = ObjectUtility.FindObject("CountryTitle");
			TextTitle = ObjectUtility.FindObject("TextTitle");
			
			RankBtnChild = ObjectUtility.FindObject("RankBtnChild");
			
			RankBtn1 = ObjectUtility.FindComponent<Button>("RankBtn1");
			RankBtn2 = ObjectUtility.FindComponent<Button>("RankBtn2");
			RankBtn3 = ObjectUtility.FindComponent<Button>("RankBtn3");
			RankBtn4 = ObjectUtility.FindComponent<Button>("RankBtn4");
			RankBtn5 = ObjectUtility.FindComponent<Button>("RankBtn5");
			
			// Each sub-button needs a child named Image and a child named Text. Its highlight
			// image and label colour are toggled by childBtnClick.
			BtnImage[1] = RankBtn3.transform.FindChild("Image").transform.GetComponent<Image>();
			BtnImage[2] = RankBtn4.transform.FindChild("Image").transform.GetComponent<Image>();
			BtnImage[3] = RankBtn5.transform.FindChild("Image").transform.GetComponent<Image>();
			
			BtnText[1] = RankBtn3.transform.FindChild("Text").transform.GetComponent<Text>();
			BtnText[2] = RankBtn4.transform.FindChild("Text").transform.GetComponent<Text>();
			BtnText[3] = RankBtn5.transform.FindChild("Text").transform.GetComponent<Text>();
			
			RankBtn1.onClick.AddListener(RankBtnClick1);
			RankBtn2.onClick.AddListener(RankBtnClick2);
			RankBtn3.onClick.AddListener(()=>{childBtnClick(1);});
			RankBtn4.onClick.AddListener(()=>{childBtnClick(2);});
			RankBtn5.onClick.AddListener(()=>{childBtnClick(3);});
			// The three sub-buttons stay hidden until RankBtnClick2 shows them.
			RankBtnChild.gameObject.SetActive(false);

			PageText = ObjectUtility.FindComponent<Text>("PageText");
			MyRank = ObjectUtility.FindComponent<Text>("MyRank");
			MyRankPercent = ObjectUtility.FindComponent<Text>("MyRankPercent");
			
			rankgrid = ObjectUtility.FindObject("rankgrid");
			rankItem = rankgrid.transform.FindChild("rankItem").gameObject;
			rankItem.SetActive(false);
			
			CountryItem = rankgrid.transform.FindChild("CountryItem").gameObject;
			CountryItem.SetActive(false);
			
			rolesItems = new List<GameObject>();
			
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
			// The handler is removed in OnDestroy with an equal delegate. Delegates on the same
			// target and method compare equal, so the -= matches this +=.
			EventManager.Instance.Event += new EventDelegate(eventHandler);
		}
		
		

		
		private void pagePre()
		{
			Scene.playBtnSound(BtnSounds.MainClick);
			Debug.Log("pagePre");
			// Converts the 1-based current page to the 0-based offset of the page before it. For
			// example, on page 3 with pageSize 50, (3 - 2) * 50 = 50, which is the first row of
			// page 2.
			startNum = (curPageNum-2) * pageSize;
			getRankdata();
		}
		
		private void pageNext()
		{
			Scene.playBtnSound(BtnSounds.MainClick);
			Debug.Log("pageNext");
			// The 0-based offset of the next page is curPageNum * pageSize. For example, on page 3
			// this gives 150, the first row of page 4.
			startNum = (curPageNum)*pageSize;
			getRankdata();
		}
		
		private void pagePre2()
		{
			Scene.playBtnSound(BtnSounds.MainClick);
			Debug.Log("pagePre2");
			startNum =  0;
			getRankdata();
		}
		private void pageNext2()
		{
			Scene.playBtnSound(BtnSounds.MainClick);
			Debug.Log("pageNext2");
			// Offset of the first row of the last page. For example, with maxPageNum 3 this gives
			// (3 - 1) * 50 = 100.
			startNum =  (maxPageNum-1)*pageSize;
			getRankdata();
		}

		
		public void RankBtnClick1()
		{
			 // Clicking the country button again while it is already selected does nothing, and no
			 // sound plays.
			 if(selectBtnIndex ==1 ){
				return;
			}
			Scene.playBtnSound(BtnSounds.MainClick);
			
			RankBtnChild.SetActive(false);
			RankBtn1.transform.Find("nameText").gameObject.SetActive(true);
			RankBtn1.transform.Find("nameText2").gameObject.SetActive(false);
			RankBtn2.transform.Find("nameText").gameObject.SetActive(false);
			RankBtn2.transform.Find("nameText2").gameObject.SetActive(true);
			
			RankBtn1.transform.GetChild(0).GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_asset", "RankBigBtn1", null);
			RankBtn1.transform.GetChild(1).GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_asset", "RankBigBtn1", null);
			
			RankBtn2.transform.GetChild(0).GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_asset", "RankBigBtn2", null);
			RankBtn2.transform.GetChild(1).GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_asset", "RankBigBtn2", null);
				
			// Selecting the country table resets to the first page. The tab does not change, and
			// getRankdata ignores it for the country list.
			selectBtnIndex = 1;
			this.startNum = 0;
			getRankdata();
		}
		
		public void RankBtnClick2()
		{
			Scene.playBtnSound(BtnSounds.MainClick);

			// The player tables open only when the sub-button row is hidden. A click while it is
			// shown only plays the sound.
			if(RankBtnChild.active == false){
				
				RankBtnChild.SetActive(true);
				
				// Runs before the sprite swap and selects the first player table. It returns early
				// only if that table is already selected, which cannot happen while the row is
				// hidden.
				childBtnClick(1);
				
				RankBtn1.transform.Find("nameText").gameObject.SetActive(false);
				RankBtn1.transform.Find("nameText2").gameObject.SetActive(true);
				RankBtn2.transform.Find("nameText").gameObject.SetActive(true);
				RankBtn2.transform.Find("nameText2").gameObject.SetActive(false);
				
				RankBtn2.transform.GetChild(0).GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_asset", "RankBigBtn1", null);
				RankBtn2.transform.GetChild(1).GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_asset", "RankBigBtn1", null);
				
				RankBtn1.transform.GetChild(0).GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_asset", "RankBigBtn2", null);
				RankBtn1.transform.GetChild(1).GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_asset", "RankBigBtn2", null);
				
			}
			
		}
		
		private void childBtnClick( int curIndex)
		{
		  // curIndex + 1 is the selectBtnIndex of this table, so clicking the table that is
		  // already shown does nothing.
		  if(selectBtnIndex == curIndex+1){
				return;
			}
			Scene.playBtnSound(BtnSounds.Tab);
			
		    // Highlights only the chosen sub-button: its image is shown and its text is white at
		    // size 32. The other two are gray at size 30.
		    for(int i=1; i<4; i++){
				BtnImage[i].gameObject.SetActive(curIndex ==i);
				BtnText[i].color = curIndex ==i?btnWhite:btnGray;
				BtnText[i].fontSize = curIndex ==i?32:30;
			}
			selectBtnIndex = curIndex+1;
			this.startNum = 0;
			getRankdata();
		}
		
		
		/// <summary>
		/// Child 0 of a tab is its selected look and child 1 its normal look. This marks tab 1
		/// selected and tab 2 normal.
		/// </summary>
		private void TabClear()
		{
			TabBtn[1].transform.GetChild(0).gameObject.SetActive(true);
			TabBtn[1].transform.GetChild(1).gameObject.SetActive(false);
			TabBtn[2].transform.GetChild(0).gameObject.SetActive(false);
			TabBtn[2].transform.GetChild(1).gameObject.SetActive(true);
		}
		
		
		private void TabClick( int TabIndex)
		{
			Scene.playBtnSound(BtnSounds.Tab);
			
			// The tab sound plays even when the click is ignored because the tab is already
			// selected.
			if(TabIndex == selectTabIndex){
				return;
			}
			
			TabBtn[selectTabIndex].transform.GetChild(0).gameObject.SetActive(false);
			TabBtn[selectTabIndex].transform.GetChild(1).gameObject.SetActive(true);
			
			selectTabIndex = TabIndex;
			TabBtn[selectTabIndex].transform.GetChild(0).gameObject.SetActive(true);
			TabBtn[selectTabIndex].transform.GetChild(1).gameObject.SetActive(false);
			this.startNum = 0;
			// The country list request carries no tab, so a tab change on the country table is
			// only stored and takes effect on the next player-table request.
			if(selectBtnIndex !=1){
				getRankdata();
			}
		}
		
		/// <summary>
		/// Clears the old rows at once and sends two requests whose replies arrive later as events.
		/// A selectBtnIndex outside 1 to 4 only switches the title objects.
		/// </summary>
		private void getRankdata()
		{
			clearRolesItems();
			rankDataList.Clear();
			Debug.Log("getRankdata$$$ "+selectBtnIndex+" / "+selectTabIndex);
			// The country table shows CountryTitle, and every other value shows TextTitle.
			if( selectBtnIndex == 1)
			{
				CountryTitle.SetActive(true);
				TextTitle.SetActive(false);
				
				ArrayList pLis = new ArrayList();
				// The country list request carries only the row offset. The player lists below
				// also carry the tab.
				pLis.Add(startNum);
				LobbyManager.Instance.callRemoteRoom("rankFreeCountryWinPer", pLis);
				
				ArrayList ailis = new ArrayList();
				ailis.Add(selectBtnIndex);
				ailis.Add(selectTabIndex);
				// The my-rank reply is the one that triggers the redraw, through setMyRank and
				// refreshRollRect. The list reply must therefore already be stored when it
				// arrives.
				LobbyManager.Instance.callRemoteRoom("getMyRank", ailis);
				
			}else{
				CountryTitle.SetActive(false);
				TextTitle.SetActive(true);
			}
			
			if( selectBtnIndex == 2)
			{
				ScoreText.text = getStr(2269);
				
				ArrayList pLis = new ArrayList();
				pLis.Add(startNum);
				pLis.Add(selectTabIndex);
				LobbyManager.Instance.callRemoteRoom("rankFreeCountryScore", pLis);
				
				ArrayList ailis = new ArrayList();
				ailis.Add(selectBtnIndex);
				ailis.Add(selectTabIndex);
				LobbyManager.Instance.callRemoteRoom("getMyRank", ailis);
				
			}
			if( selectBtnIndex == 3)
			{
				ScoreText.text = getStr(2271);
				
				ArrayList pLis = new ArrayList();
				pLis.Add(startNum);
				pLis.Add(selectTabIndex);
				LobbyManager.Instance.callRemoteRoom("rankFreeWinnum", pLis);
				
				ArrayList ailis = new ArrayList();
				ailis.Add(selectBtnIndex);
				ailis.Add(selectTabIndex);
				LobbyManager.Instance.callRemoteRoom("getMyRank", ailis);
				
			}
			if( selectBtnIndex == 4)
			{
				ScoreText.text = "K/D";
				
				ArrayList pLis = new ArrayList();
				pLis.Add(startNum);
				pLis.Add(selectTabIndex);	
				LobbyManager.Instance.callRemoteRoom("rankFreeKD", pLis);
				
				ArrayList ailis = new ArrayList();
				ailis.Add(selectBtnIndex);
				ailis.Add(selectTabIndex);
				LobbyManager.Instance.callRemoteRoom("getMyRank", ailis);
				
			}
		}
		
		/// <summary>
		/// Routes the server replies. Only the my-rank reply leads to drawing, and the four list
		/// replies only refresh rankDataList and the paging totals.
		/// </summary>
		private void eventHandler( string name, object args)
		{
			if(name =="callbackGetMyRank"){
				setMyRank(args as APC);
			}else if(name =="callbackRankFreeWinnum"){
				setRankData(args as APC);
			}else if(name =="callbackRankFreeKD"){
				setRankData(args as APC);
			}
			if(name =="callbackRankFreeCountryScore"){
				setRankData(args as APC);
			}
			else if(name =="callbackRankFreeCountryWinPer"){
				setRankData(args as APC);
			}
		}
		
		/// <summary>
		/// Expects parameters[0] to be an ArrayList of beans, [2] the total row count and [3] the
		/// start offset. A null list throws in foreach, and an element of the other bean type
		/// throws on the cast.
		/// </summary>
		private void setRankData( APC _apc)
		{
			this.rankDataList.Clear();
			// parameters[1] tells which bean type the list holds. Type 3 means country rows. Each
			// value must fit in a 32-bit integer, or Convert.ToInt32 throws.
			int type = System.Convert.ToInt32(_apc.parameters[1]);
			this.totalCount = System.Convert.ToInt32(_apc.parameters[2]);
			this.startNum = System.Convert.ToInt32(_apc.parameters[3]);
			if(type == 3){
				foreach(CountryRankBean bean in (_apc.parameters[0] as ArrayList)){
					rankDataList.Add(bean);
				}
			}else{
				foreach(ClientRankBean bean in (_apc.parameters[0] as ArrayList)){
					rankDataList.Add(bean);
				}
			}
		}
		
		/// <summary>
		/// Expects parameters[1] to be the table kind used by refreshRollRect, [2] the 1-based rank
		/// with 0 for unranked, and [3] a fraction such as 0.1234.
		/// </summary>
		private void setMyRank( APC _apc)
		{
			// This value is read but not used afterwards. It must still fit in a 16-bit integer,
			// or the conversion throws.
			int type = System.Convert.ToInt16(_apc.parameters[0]);
			int viewIndex = System.Convert.ToInt32(_apc.parameters[1]);
			int curRank = System.Convert.ToInt32(_apc.parameters[2]);
			double myrank = System.Convert.ToDouble(_apc.parameters[3]);
			// A rank of 0 shows localized text 582 in place of a number.
			MyRank.text = (curRank==0)?getStr(582):curRank.ToString();
		
			// The percent format multiplies by 100 and keeps two decimals. For example, 0.1234
			// becomes "12.34%", which is then wrapped in a green rich-text tag and inserted into
			// localized format 2047.
			string myrankStr = string.Format("{0:0.00%}", myrank);
			MyRankPercent.text = string.Format(getStr(2047),@"<color=#2eff69>"+myrankStr+@"</color>");
			
			// viewIndex must match the bean type stored by setRankData: 3 for country beans, any
			// other value for player beans. Otherwise the loops in refreshRollRect throw on the
			// cast.
			refreshRollRect(viewIndex); 
		}

		/// <summary>
		/// Runs every frame, but drawArrow returns early unless the grid has moved.
		/// </summary>
		public void Update()
		{
			drawArrow();
		}
		
		/// <summary>
		/// Last grid position that drawArrow handled. It starts at -10, so the first frame usually
		/// sets the arrows.
		/// </summary>
		private float TgridY = -10;
		private void drawArrow()
		{   

			// gridY is the grid's local y minus half the viewport height. Because refreshRollRect
			// puts the grid at half the viewport height, gridY is 0 at the top and grows as the
			// list scrolls down.
			float gridY = rankgrid.transform.localPosition.y-rankgrid.transform.parent.GetComponent<RectTransform>().sizeDelta.y/2;
			if(TgridY == gridY){
				return;
			}
			TgridY = gridY;

			// The up arrow shows once the list has scrolled more than 67 units from the top.
			upArrow.gameObject.SetActive(gridY>((float)67));
			// The down arrow shows while rows remain below the view. For example, 50 rows of 58
			// units in a 500-unit viewport show it while gridY < 2900 - 500 = 2400.
			downArrow.gameObject.SetActive(gridY<rankDataList.Count*58-rankgrid.transform.parent.GetComponent<RectTransform>().sizeDelta.y);
		}
		
		
		/// <summary>
		/// type selects the row layout: 3 builds country rows, 1 builds player rows with the login
		/// rank fields, and any other value builds player rows with the plain rank fields.
		/// </summary>
		public void refreshRollRect( int type)
		{
			
			// With no rows, the page text is cleared and all four page arrows are hidden.
			if(totalCount == 0){
				PageText.text = "";
				pageL.gameObject.SetActive(false);
				pageL2.gameObject.SetActive(false);
				pageR.gameObject.SetActive(false);
				pageR2.gameObject.SetActive(false);
			}else{
				// totalCount / pageSize is integer division, so this is a rounded-up page count.
				// For example, 120 rows give 2 + 1 = 3 pages, and 100 rows give exactly 2.
				maxPageNum = Mathf.FloorToInt(totalCount/pageSize)+((totalCount%pageSize==0)?0:1);
				// Turns the 0-based row offset into a 1-based page. For example, startNum 100
				// gives 100 / 50 + 1 = 3.
				curPageNum = Mathf.FloorToInt(startNum/pageSize)+1;
				PageText.text = curPageNum+"/"+maxPageNum;
				pageL.gameObject.SetActive(true);
				pageL2.gameObject.SetActive(true);
				pageR.gameObject.SetActive(true);
				pageR2.gameObject.SetActive(true);
				
				if(curPageNum<=1){
					pageL.transform.GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_rank", "pageArrow_L12", "pageArrow");
					pageL2.transform.GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_rank", "pageArrow_L22", "pageArrow");
					// On the first page both left arrows get their dimmed sprites, and the Button
					// component is disabled so that clicks do nothing.
					pageL.enabled = false;
					pageL2.enabled = false;
				}else{
					pageL.transform.GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_rank", "pageArrow_L11", "pageArrow");
					pageL2.transform.GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_rank", "pageArrow_L21", "pageArrow");
					pageL.enabled = true;
					pageL2.enabled = true;
				}
				// On the last page both right arrows are dimmed and disabled the same way. When
				// there is only one page, all four arrows are disabled.
				if(curPageNum>=maxPageNum){
					pageR.transform.GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_rank", "pageArrow_R12", "pageArrow");
					pageR2.transform.GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_rank", "pageArrow_R22", "pageArrow");
					pageR.enabled = false;
					pageR2.enabled = false;
				}else{
					pageR.transform.GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_rank", "pageArrow_R11", "pageArrow");
					pageR2.transform.GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_rank", "pageArrow_R21", "pageArrow");
					pageR.enabled = true;
					pageR2.enabled = true;
				}
			}

			// Removes any rows already shown, so a reply never adds to old rows.
			clearRolesItems();
			
			int itemindex = 1;
			int itemHeight = 58;
			// The grid is 864 wide and 58 per row tall. For example, 50 rows give a height of
			// 2900, which drawArrow also relies on.
			rankgrid.GetComponent<RectTransform>().sizeDelta = new Vector2(864, (rankDataList.Count)*itemHeight);
			
			compareImage = new Dictionary<Image, string>();
			// Light gray colour used for the score text. Rows ranked 1, 2 and 3 set their own
			// colours below.
			string _nameColor = @"CCCCCCFF";
			if(type == 3){
				foreach(CountryRankBean rankVo in rankDataList){
					
					GameObject rankItem = GameObject.Instantiate(CountryItem) as GameObject;
					rankItem.SetActive(true);
					
					// Ranks 1 to 3 show a medal sprite in place of the number and set the score
					// colour. Any other rank shows its number.
					if(rankVo.curRank == 1){
						rankItem.transform.Find("IndexImg").gameObject.SetActive(true);
						rankItem.transform.Find("IndexImg").GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_rank", "RankSet_1", "RankSet");
						rankItem.transform.Find("IndexImg").GetComponent<Image>().SetNativeSize();
						rankItem.transform.Find("indexId").GetComponent<Text>().text = "";
						_nameColor = @"F81616FF";
					}else if(rankVo.curRank == 2){
						rankItem.transform.Find("IndexImg").gameObject.SetActive(true);
						rankItem.transform.Find("IndexImg").GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_rank", "RankSet_2", "RankSet");
						rankItem.transform.Find("IndexImg").GetComponent<Image>().SetNativeSize();
						rankItem.transform.Find("indexId").GetComponent<Text>().text = "";
						_nameColor = @"E8C524FF";
					}else if(rankVo.curRank == 3){
						rankItem.transform.Find("IndexImg").gameObject.SetActive(true);
						rankItem.transform.Find("IndexImg").GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_rank", "RankSet_3", "RankSet");
						rankItem.transform.Find("IndexImg").GetComponent<Image>().SetNativeSize();
						rankItem.transform.Find("indexId").GetComponent<Text>().text = "";
						_nameColor = @"25AEFDFF";
					}else{
						rankItem.transform.Find("IndexImg").gameObject.SetActive(false);
						rankItem.transform.Find("indexId").GetComponent<Text>().text = rankVo.curRank.ToString();
					}
					
					// A last rank of 0 marks the row as new, so no rank change is shown.
					if(rankVo.lastRank == 0){
						rankItem.transform.Find("NewImage").gameObject.SetActive(true);
						rankItem.transform.Find("rankChange").gameObject.SetActive(false);
					}else{
						rankItem.transform.Find("NewImage").gameObject.SetActive(false);
						rankItem.transform.Find("rankChange").gameObject.SetActive(true);
						// Previous rank minus current rank, so a positive value means the row
						// moved up. For example, 10 to 7 gives 3, shown in green with an up arrow.
						// Moving from 7 to 10 gives -3, shown as 3 in red with a down arrow.
						int rankVal = rankVo.lastRank - rankVo.curRank;
						if(rankVal>0){
							rankItem.transform.Find("rankChange/rankChangeTxt").GetComponent<Text>().text = @"<color=#00ff00ff>"+rankVal+getStr(2053)+@"</color>";
							compareImage.Add(rankItem.transform.Find("rankChange/changeImg").GetComponent<Image>(), "arrup");
						}else if(rankVal == 0){
							rankItem.transform.Find("rankChange/rankChangeTxt").GetComponent<Text>().text = @"";
							compareImage.Add(rankItem.transform.Find("rankChange/changeImg").GetComponent<Image>(), "arrequip");
						}else{
							rankItem.transform.Find("rankChange/rankChangeTxt").GetComponent<Text>().text = @"<color=#ff0000ff>"+(-rankVal)+getStr(2053)+@"</color>";
							compareImage.Add(rankItem.transform.Find("rankChange/changeImg").GetComponent<Image>(), "arrdown");
						}
						
					}
					
					// The flag sprite name is built from the country field. GetSprite is passed
					// null here, where the rank sprites above pass a third name.
					rankItem.transform.Find("CountryImg").GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_country", "countryIcon_"+rankVo.country, null);
					
					string charName = Constant.getCountryStr(rankVo.country);
					rankItem.transform.Find("CountryNameTxt").GetComponent<Text>().text =charName;
					
					// winPer is scaled by 10000. For example, 6543 becomes 0.6543 and shows as
					// "65.43%".
					rankItem.transform.Find("score").GetComponent<Text>().text = @"<color=#"+_nameColor+">"+string.Format("{0:0.00%}", rankVo.winPer/10000d)+@"</color>";
					
					// A country row is marked as the player's own when its did matches the login
					// id.
					if(rankVo.did == LobbyManager.Instance.userInfo.loginId){
						rankItem.transform.Find("myself").gameObject.SetActive(true);
					}else{
						rankItem.transform.Find("myself").gameObject.SetActive(false);
					}
					
					// Every second row, counted from 1, shows a background strip, which gives
					// alternating row shading.
					rankItem.transform.Find("kingItemBg").gameObject.SetActive( itemindex%2 == 0);
					
					rolesItems.Add(rankItem);
					// SetParent keeps the world position by default, so the local position and
					// scale are reset to zero and one afterwards.
					rankItem.transform.SetParent(rankgrid.transform);
					rankItem.transform.localPosition = Vector3.zero;
					rankItem.transform.localScale = Vector3.one;
					rankItem.name = "roleItem" + itemindex;
					itemindex++;
					
				}
			}else{
				// Player rows are reparented before they are filled. Their local position and
				// scale are reset at the end of the loop body.
				foreach(ClientRankBean rankVo in rankDataList){
					
					GameObject rankItem = GameObject.Instantiate(this.rankItem) as GameObject;
					rolesItems.Add(rankItem);
				
					rankItem.transform.SetParent(rankgrid.transform);
					rankItem.SetActive(true);
					
					// Type 1 reads curRankLogin and lastRankLogin, and all other player tables
					// read curRank and lastRank. The medal, new-row and up/down rules are
					// otherwise the same as for country rows.
					if(type == 1){
						if(rankVo.curRankLogin == 1){
							rankItem.transform.Find("IndexImg").gameObject.SetActive(true);
							rankItem.transform.Find("IndexImg").GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_rank", "RankSet_1", "RankSet");
							rankItem.transform.Find("IndexImg").GetComponent<Image>().SetNativeSize();
							rankItem.transform.Find("indexId").GetComponent<Text>().text = "";
							_nameColor = @"F81616FF";
						}else if(rankVo.curRankLogin == 2){
							rankItem.transform.Find("IndexImg").gameObject.SetActive(true);
							rankItem.transform.Find("IndexImg").GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_rank", "RankSet_2", "RankSet");
							rankItem.transform.Find("IndexImg").GetComponent<Image>().SetNativeSize();
							rankItem.transform.Find("indexId").GetComponent<Text>().text = "";
							_nameColor = @"E8C524FF";
						}else if(rankVo.curRankLogin == 3){
							rankItem.transform.Find("IndexImg").gameObject.SetActive(true);
							rankItem.transform.Find("IndexImg").GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_rank", "RankSet_3", "RankSet");
							rankItem.transform.Find("IndexImg").GetComponent<Image>().SetNativeSize();
							rankItem.transform.Find("indexId").GetComponent<Text>().text = "";
							_nameColor = @"25AEFDFF";
						}else{
							rankItem.transform.Find("IndexImg").gameObject.SetActive(false);
							rankItem.transform.Find("indexId").GetComponent<Text>().text = rankVo.curRankLogin.ToString();
						}
						
						if(rankVo.lastRankLogin == 0){
							rankItem.transform.Find("NewImage").gameObject.SetActive(true);
							rankItem.transform.Find("rankChange").gameObject.SetActive(false);
						}else{
							rankItem.transform.Find("NewImage").gameObject.SetActive(false);
							rankItem.transform.Find("rankChange").gameObject.SetActive(true);
							int rankVal = rankVo.lastRankLogin - rankVo.curRankLogin;
							
							if(rankVal>0){
								rankItem.transform.Find("rankChange/rankChangeTxt").GetComponent<Text>().text = @"<color=#00ff00ff>"+rankVal+getStr(2053)+@"</color>";
								compareImage.Add(rankItem.transform.Find("rankChange/changeImg").GetComponent<Image>(), "arrup");
							}else if(rankVal == 0){
								rankItem.transform.Find("rankChange/rankChangeTxt").GetComponent<Text>().text = @"";
								compareImage.Add(rankItem.transform.Find("rankChange/changeImg").GetComponent<Image>(), "arrequip");
							}else{
								rankItem.transform.Find("rankChange/rankChangeTxt").GetComponent<Text>().text = @"<color=#ff0000ff>"+(-rankVal)+getStr(2053)+@"</color>";
								compareImage.Add(rankItem.transform.Find("rankChange/changeImg").GetComponent<Image>(), "arrdown");

							}
						}
						
					}else{
						if(rankVo.curRank == 1){
							rankItem.transform.Find("IndexImg").gameObject.SetActive(true);
							rankItem.transform.Find("IndexImg").GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_rank", "RankSet_1", "RankSet");
							rankItem.transform.Find("IndexImg").GetComponent<Image>().SetNativeSize();
							rankItem.transform.Find("indexId").GetComponent<Text>().text = "";
							_nameColor = @"F81616FF";
						}else if(rankVo.curRank == 2){
							rankItem.transform.Find("IndexImg").gameObject.SetActive(true);
							rankItem.transform.Find("IndexImg").GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_rank", "RankSet_2", "RankSet");
							rankItem.transform.Find("IndexImg").GetComponent<Image>().SetNativeSize();
							rankItem.transform.Find("indexId").GetComponent<Text>().text = "";
							_nameColor = @"E8C524FF";
						}else if(rankVo.curRank == 3){
							rankItem.transform.Find("IndexImg").gameObject.SetActive(true);
							rankItem.transform.Find("IndexImg").GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_rank", "RankSet_3", "RankSet");
							rankItem.transform.Find("IndexImg").GetComponent<Image>().SetNativeSize();
							rankItem.transform.Find("indexId").GetComponent<Text>().text = "";
							_nameColor = @"25AEFDFF";
						}else{
							rankItem.transform.Find("IndexImg").gameObject.SetActive(false);
							rankItem.transform.Find("indexId").GetComponent<Text>().text = rankVo.curRank.ToString();
						}
						
						if(rankVo.lastRank == 0){
							rankItem.transform.Find("NewImage").gameObject.SetActive(true);
							rankItem.transform.Find("rankChange").gameObject.SetActive(false);
						}else{
							rankItem.transform.Find("NewImage").gameObject.SetActive(false);
							rankItem.transform.Find("rankChange").gameObject.SetActive(true);
							int rankVal = rankVo.lastRank - rankVo.curRank;
							
							if(rankVal>0){
								rankItem.transform.Find("rankChange/rankChangeTxt").GetComponent<Text>().text = @"<color=#00ff00ff>"+rankVal+getStr(2053)+@"</color>";
								compareImage.Add(rankItem.transform.Find("rankChange/changeImg").GetComponent<Image>(), "arrup");
							}else if(rankVal == 0){
								rankItem.transform.Find("rankChange/rankChangeTxt").GetComponent<Text>().text = @"";
								compareImage.Add(rankItem.transform.Find("rankChange/changeImg").GetComponent<Image>(), "arrequip");
							}else{
								rankItem.transform.Find("rankChange/rankChangeTxt").GetComponent<Text>().text = @"<color=#ff0000ff>"+(-rankVal)+getStr(2053)+@"</color>";
								compareImage.Add(rankItem.transform.Find("rankChange/changeImg").GetComponent<Image>(), "arrdown");
							}
						}
					}
					
					// The flag comes from Constant.getCountryName applied to the player's did, not
					// from a country field on the bean.
					rankItem.transform.Find("CountryImg").GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_country", "countryIcon_"+Constant.getCountryName(rankVo.did), null);
					
					
					string charName = rankVo.charName;
					rankItem.transform.Find("CharNameTxt").GetComponent<Text>().text =@"<color=#"+_nameColor+">"+charName+@"</color>";
				
					// An empty team name shows localized text 1950.
					string teamName = rankVo.teamName==""? getStr(1950) : rankVo.teamName;
					rankItem.transform.Find("Team").GetComponent<Text>().text =@"<color=#"+_nameColor+">"+teamName+@"</color>";
					
					// The K/D table stores its value times 100. For example, 153 shows as "1.53",
					// while the other tables show the raw integer.
					if(selectBtnIndex == 4){
						string levelName = string.Format("{0:0.00}", (rankVo.number/100d));
						rankItem.transform.Find("score").GetComponent<Text>().text = @"<color=#"+_nameColor+">"+levelName+@"</color>";
					}else{
						string levelName = rankVo.number.ToString();
						rankItem.transform.Find("score").GetComponent<Text>().text = @"<color=#"+_nameColor+">"+levelName+@"</color>";
					}
					
					// A player row is marked as the player's own only when both the character id
					// and the login id match the current user.
					if(rankVo.charId == LobbyManager.Instance.userInfo.characterId && rankVo.did == LobbyManager.Instance.userInfo.loginId){
						rankItem.transform.Find("myself").gameObject.SetActive(true);
					}else{
						rankItem.transform.Find("myself").gameObject.SetActive(false);
					}
					
					rankItem.transform.Find("kingItemBg").gameObject.SetActive( itemindex%2 == 0);
					
					rankItem.transform.localPosition = Vector3.zero;
					rankItem.transform.localScale = Vector3.one;
					rankItem.name = "roleItem" + itemindex;
					itemindex++;
				}
			}
			
			// The arrow sprites come from another bundle, so they are assigned by a coroutine
			// after the rows exist.
			StartCoroutine(LoadSprites("Scenes/scene_lobby_asset", compareImage));

			// Puts the grid at half the viewport height, which scrolls the list back to its top
			// row.
			float rh = rankgrid.transform.parent.GetComponent<RectTransform>().sizeDelta.y;
			rankgrid.transform.localPosition = new Vector3(0,rh/2,0);
		}
		
		
		/// <summary>
		/// Loads the bundle if it is not already available, then puts the named sprite on each
		/// image and resizes the image to its native size.
		/// </summary>
		private IEnumerator LoadSprites( string bundleName, Dictionary<Image,string> ImageAndSprites)
		{
			AssetBundle texture = AssetManager.GetBundle(bundleName);
			if(texture == null)
			{
				// The first coroutine that has to load a given bundle records it for OnDestroy. A
				// later call that finds the name already recorded and the bundle still unavailable
				// exits without setting any sprites.
				if(newBundleList == null)newBundleList = new List<string>();
				if(newBundleList.Contains(bundleName))yield break;
				newBundleList.Add(bundleName);

				Debug.Log("StartCoroutine(LoadSprites**, ModelNames)); "+bundleName);
				// Waits until the bundle has loaded, then looks it up again.
				yield return StartCoroutine(AssetManager.LoadBundle(bundleName, UnityEngine.ThreadPriority.High));
				texture = AssetManager.GetBundle(bundleName);
			}

			foreach(KeyValuePair<Image, string> ui in ImageAndSprites)
			{
				// Unity treats destroyed objects as null here, so rows removed by clearRolesItems
				// during the load are skipped.
				if(ui.Key != null)
				{
					ui.Key.sprite = texture.LoadAsset<Sprite>(ui.Value);
					ui.Key.SetNativeSize();
				}
			}
		}
		
		
		/// <summary>
		/// Destroy takes effect at the end of the frame, but the list is emptied at once, so the
		/// next build starts from no rows.
		/// </summary>
		public void clearRolesItems()
		{
			foreach(GameObject go in rolesItems)
			{
				Destroy(go);
			}
			this.rolesItems.Clear();
		}

		/// <summary>
		/// Runs after Awake, so every widget is already found. RankBtnClick2 opens the first player
		/// table and sends the first requests.
		/// </summary>
		public void Start()
		{
			TabClear();
			RankBtnClick2();
			Scene.OpenCharCamare();
			Scene.PlayTopUIOpenAni(); 
		}
		
		/// <summary>
		/// Undoes what this screen set up: its bundles, the loading overlay, the event handler and
		/// the top-panel visibility changes made in Awake.
		/// </summary>
		public void OnDestroy()
		{
			AssetManager.UnloadBundle("Scenes/scene_lobby_rank", true);
			if(newBundleList != null)
			{
				// Unloads only the bundles that LoadSprites loaded itself.
				for(int i = 0; i < newBundleList.Count; i++) AssetManager.UnloadBundle(newBundleList[i], true);
			}

			CommonManager.Instance.closeLoading();
			EventManager.Instance.Event -= new EventDelegate(eventHandler);
			
			TopRank.gameObject.SetActive(false);
			if (topRight != null)
				topRight.gameObject.SetActive(true);
		}

		/// <summary>
		/// Switches to the country lobby and opens the loading overlay. OnDestroy closes that
		/// overlay when this screen is destroyed.
		/// </summary>
		private void onExitButtonClick()
		{
			Scene.playBtnSound( BtnSounds.Back);
			Scene.GotoUISync(LobbyState.CountryLobby, 0, false);
			CommonManager.Instance.openLoading(10);
		}
    }
}
