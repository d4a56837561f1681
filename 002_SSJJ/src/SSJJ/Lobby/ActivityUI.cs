/*
 * Runs the lobby window that lists announcements and activities. Awake caches widgets, copies and
 * filters the board list and subscribes eventHandler; Start then builds the left-hand list once,
 * through showAnnouce and initList. Rows are laid out as boards first, then active activity
 * groups, then groups already finished, then one gift-code row, and selectID indexes that combined
 * order. Selecting a board shows its text or raises a web-view event. Selecting an activity runs
 * LoadActivityAsync, which loads the group's asset bundle, instantiates its panel, attaches a
 * behaviour chosen by group type and caches the panel by group id. Server replies come back
 * through EventManager into eventHandler, and every bundle cached here is unloaded in OnDestroy.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using SSJJ.Manager;
using SSJJ.Data;
using SSJJ.Model;
using SSJJ.Lobby;
using System.Text.RegularExpressions;
using System.Text;
using SSJJ.UI;
using SSJJ.Sound;

namespace SSJJ.Lobby
{
	public class ActivityUI : MonoBehaviour {

		/// <summary>
		/// Lobby scene that owns this window. It must be assigned before Start, which calls closeBG
		/// on it, and the exit button and the join-room event also route navigation through it.
		/// </summary>
		public LobbyScene Scene;

		private Button exitBtn;

		private int[] type = null;
		private int[] tid = null;
		private int[] num = null;
		private int[] time = null;
		private int Mouth;

		private GameObject blurBG;
		private GameObject[] panels;
		private RectTransform allList;
		private GameObject AnnounceItem;
		/// <summary>
		/// Index into itemList of the highlighted row. Values below BoardList.Count pick a board,
		/// the last index is the gift-code row, and anything between picks an activity row through
		/// realShow.
		/// </summary>
		private int selectID;
		private Button closeBtn;
		/// <summary>
		/// Copy of Loader.BoardManager.Boards with type-2 entries removed in AnnounceAwake. Its
		/// count is the offset at which activity rows start in itemList, so it must not change
		/// after initList.
		/// </summary>
		private List<Loader.Model.Board> BoardList;
		/// <summary>
		/// Row objects in display order. Once it is non-null, showAnnouce does nothing, so the list
		/// is built only once per window.
		/// </summary>
		private List<GameObject> itemList;
		private Text title;
		private Text description;
		private Image dividline;
		private Image details;
		private Sprite bg;
		private GameObject ActivityParent;
		private GameObject LoadingObj;
		private GameObject currentObj;
		private GameObject Details;
		private GameObject GiftBag;
		private Button ensureBtn;
		private Button cancelBtn;
		/// <summary>
		/// Activity templates keyed by activity id, filled in initList. ProcessCallback reads an
		/// activity's type from here.
		/// </summary>
		private Dictionary<int, TplActivity> ActivityInfo;
		private List<int> ActiveList;
		/// <summary>
		/// Groups that can appear in the list. initList removes hidden and finished groups and then
		/// appends the finished ones at the end, and the positions in the resulting list are what
		/// realShow stores.
		/// </summary>
		private List<TplActivityList> showActivityList;
		/// <summary>
		/// Instantiated panels keyed by group id. Reopening a group reactivates its panel instead
		/// of loading it again. LoadActivityAsync creates the dictionary the first time a panel is
		/// needed.
		/// </summary>
		private Dictionary<int, GameObject> ActivityPanels;
		private RectTransform webviewRT;
		private Button CloneButton;
		private int frameCount = 0;

		private string getStr(int id)
		{
			return Loader.LanguageManager.GetString(id);
		}
		
		/// <summary>
		/// Linear search for a group id in showActivityList, returning -1 when it is absent. A -1
		/// never equals a realShow entry, so refresh then falls through to the board view.
		/// </summary>
		private int getActListIndex(int id)
		{
			for(int i=0;i<showActivityList.Count;i++)
			{
				if(id == showActivityList[i].id)
					return i;
			}
			return -1;
		}
		
		/// <summary>
		/// Asks the proxy for the active activity list, caches the close button and the
		/// announcement panel, and copies the group templates. AnnounceAwake must run here, before
		/// Start, because initList depends on the widgets and BoardList it prepares. The
		/// readiness-check coroutine is started only while activityOKcheckTimes is zero.
		/// </summary>
		public void Awake()
		{
			LobbyManager.Instance.activityProxy.getActiveActivityList();

            activityProxy = LobbyManager.Instance.activityProxy;
			exitBtn = Loader.ObjectUtility.FindComponent<Button>("CloseAct1");
			exitBtn.image.SetNativeSize();
			exitBtn.onClick.AddListener(onExitButtonClick);

			panels = new GameObject[4];
			panels[0] = Loader.ObjectUtility.FindObject("AnnouncePanel");
			webviewRT = panels[0].transform.FindChild("details").GetComponent<RectTransform>();
			
			panels[3] = Loader.ObjectUtility.FindObject("noticePanel");

            //活动相关初始化数据
			showActivityList = new List<TplActivityList>(TplManager.Instance.getActivityList().ToArray());

            AnnounceAwake();

            // Paired with the unsubscription in OnDestroy; without that, a destroyed window would
            // keep receiving events.
            EventManager.Instance.Event += eventHandler;
            if (LobbyManager.Instance.activityProxy.activityOKcheckTimes == 0)
                StartCoroutine(ActivityProxy.checkActivitiesIsOK());
        }

        public void init(int[] para)
        {
        }
        
        /// <summary>
        /// Closes the scene background, records the server month in Mouth, and builds the list. At
        /// this point Scene and the widgets from Awake must already be set.
        /// </summary>
        public void Start() {
			Scene.closeBG();
			DateTime serverTime = LobbyTimeManager.Instance.getServerTime();
			Mouth = serverTime.Month;
			refreshall();
		}
		
		private void refreshall(){
			showAnnouce();
		}
		
		/// <summary>
		/// Spins the loading icon each frame while ActLoading is set.
		/// </summary>
		public void Update(){
			hereUpdate();
		}
		
		/// <summary>
		/// With signFlag equal to 1 the button goes straight to the Welfare state. Otherwise it
		/// plays the back sound, shows the global loading screen, moves to Idle after a 0.1 delay
		/// and closes any open web view.
		/// </summary>
		private void onExitButtonClick()
		{
			if(LobbyManager.Instance.signFlag == 1)
			{
				Scene.GotoUISync(LobbyState.Welfare);
			}
			else
			{
				Scene.playBtnSound(BtnSounds.Back);
				CommonManager.Instance.openLoading();

				Scene.GotoUISync(LobbyState.Idle, 0.1f);	

				WebViewManager.Instance.Close();
			}
		}
		public StringBuilder sbReward = new StringBuilder(); //活动中抽奖结果

		/// <summary>
		/// Appends one reward's display text to sbReward. A type-3 item whose stuff template has
		/// type 4 adds nothing. The name comes from the weapon, avatar or stuff table according to
		/// storage.type. Weapons, avatars and stuff items with useType 2 also get a bracketed term.
		/// For example, a weapon with time 0 becomes the name, then "(", language string 453 and ")
		/// ".
		/// </summary>
		private void addstorage(StorageBean storage){
			//说明是亡语武器，不应该有什么亡语描述
			if(storage.type == 3 && TplManager.Instance.getShopStuffItem()[storage.tid].type == 4)
				return;  

			TplShopStuffItem shopSutffItem = null;
			
			if(storage.type == 1)
			{
				name = TplManager.Instance.getShopWeapon()[storage.tid].name;
			}
			else if(storage.type == 2)
			{
				name = TplManager.Instance.getShopAvatar()[storage.tid].name;
			}
			else if(storage.type == 3)
			{
				shopSutffItem = TplManager.Instance.getShopStuffItem()[storage.tid];
				name = shopSutffItem.name;
			}
			
			sbReward.Append(name);
			
			// For type 3, shopSutffItem was assigned in the branch above. For other types the
			// first test is already true, so the item is never read.
			if(storage.type != 3 || shopSutffItem.useType == 2)
			{
				sbReward.Append('(');
				if(storage.time == 0)
				{
					sbReward.Append(Loader.LanguageManager.GetString(453));
				}
				else
					sbReward.Append(StorageProxy.getValidityPeriod(storage.expiredTime));
				sbReward.Append(") ");
			}
		}

		/// <summary>
		/// Trims the typed code, and an empty code is rejected locally with string 2142. Otherwise
		/// the code is sent as the single argument of exchangePack, and the answer arrives later as
		/// the callbackExchangePack event.
		/// </summary>
		private void exchangePack()
		{
			InputField inputField = Loader.ObjectUtility.FindComponent<InputField>("InputField");

			string giftCode = inputField.text.Trim();
			if(giftCode == "")
			{
				CommonManager.Instance.openNotify(getStr(2142), 6);
				return;
			}

			ArrayList arr = new ArrayList();
			arr.Add(giftCode);//礼包码
			LobbyManager.Instance.callRemote("exchangePack",arr);
		}

		private void cancelPack()
		{
			InputField inputField = Loader.ObjectUtility.FindComponent<InputField>("InputField");
			inputField.text = "";
		}
		
		/// <summary>
		/// Unloads every bundle that LoadActivityAsync cached, passing true to UnloadBundle. It
		/// also saves PlayerPrefs, which holds the hasFinish flags read by initList, detaches the
		/// event handler and closes the global loading screen.
		/// </summary>
		public void OnDestroy()
		{
			foreach (KeyValuePair<string, AssetBundle> pair in activitybundleList)
			{
				Loader.AssetManager.UnloadBundle(pair.Key, true);
			}
			PlayerPrefs.Save ();
			EventManager.Instance.Event -= eventHandler;
			CommonManager.Instance.closeLoading();
		}

        /// <summary>
        /// Finds the first group whose activity list holds the id, then the row named after that
        /// group's id, and updates that row's child 3 from ActivityListIsOK. For example, an
        /// activity inside group 12 updates the row named "12". If no group holds the id, flag
        /// stays false and the row loop never runs.
        /// </summary>
        private void refreshRedpoint(int activityid)
        {
            TplActivityList tal = null;
            bool flag = false;
            for (int i = 0; i < showActivityList.Count; i++)
            {
                tal = showActivityList[i];
                if (tal.activity.Contains(activityid))
                {
                    flag = true;
                    break;
                }
            }
            for (int i = 0; flag && i < allList.childCount; i++)
            {
                if (allList.GetChild(i).name == tal.id.ToString())
                {
					allList.GetChild(i).GetChild(3).gameObject.SetActive(activityProxy.ActivityListIsOK(tal));
                    break;
                }
            }
        }

        /// <summary>
        /// Groups that initList judged finished. They are drawn after the active rows and then
        /// appended to showActivityList.
        /// </summary>
        private List<TplActivityList> finishedShowActivityList = new List<TplActivityList>();

        /// <summary>
        /// Loaded bundles keyed by bundle path. They are reused across panels and released in
        /// OnDestroy.
        /// </summary>
        private Dictionary<string, AssetBundle> activitybundleList = new Dictionary<string, AssetBundle>();

        #region 活动通用

        /// <summary>
        /// Dispatches lobby events by name. Each branch casts args to the shape the sender uses: an
        /// int for RefreshActivity, and an ArrayList for the reward and gift-code replies.
        /// </summary>
        private void eventHandler(string name, object args)
        {
            if (name == "RefreshActivity")//活动数量变化
            {
                int id = (int)args;
                refreshRedpoint(id);
            }
            else if (name == "onGetActReward")
            {
                ArrayList arr = args as ArrayList;
                int ret = (int)arr[0]; //返回代码 0表示系统错误 1表示正确 2无法领取
                string itemString = arr[1] as string; //领取到的itemIds
                int activityId = (int)arr[2];
                ProcessCallback(ret, itemString, activityId);
            }
            else if (name.Equals("callBackJoinRoom"))
            {
                // Entering a room from here switches the lobby state, clears the scene's goto flag
                // and removes the loading screen that exit or join flows opened.
                LobbyManager.Instance.State = LobbyState.InRoom;
                Scene.setGotoScene(false);
                CommonManager.Instance.closeLoading();
            }
            else if (name.Equals("addStorageInfo"))
            {
                return;
            }
            else if (name.Equals("callbackExchangePack"))
            {
                //0:无此礼品码
                //1:兑换成功
                //2:礼品码已被使用
                //-1:不是QQ的活动目标对象-不能领取QQ礼包
                //-2:VIP目标人群不符
                //-3:VIP3目标人群不符
                //-4:VIP5目标人群不符
                //-5:金钱大于200w的目标人群不符
                //-6:金钱大于20w的目标人群不符
                //-7:砖石大于250个的目标人群不符
                //-8:砖石大于25个的目标人群不符
                //-9:历史充值人群不符
                //-10:未充值人群不符
                //-11:兑换数量过多，请稍等
                ArrayList list = args as ArrayList;
                int ret = (int)list[0];
                string itemString = list[1] as string;
                string strMsg;
                // Each failure code shows its own language string through openNotify with 6. Code
                // 0 reuses string 2142, the same one exchangePack shows for an empty code. Only
                // code 1 passes itemString on to the new-pack panel, and unknown codes are only
                // logged.
                switch(ret)
                {
                    case 0:
                        strMsg = getStr(2142);
                        CommonManager.Instance.openNotify(strMsg, 6);
                        break;
                    case 1:
                        LobbyManager.Instance.Scene.showGetNewPackPanel(itemString);
                        break;
                    case 2:
                        strMsg = getStr(2143);
                        CommonManager.Instance.openNotify(strMsg, 6);
                        break;
                    case -1:
                        strMsg = getStr(2144);
                        CommonManager.Instance.openNotify(strMsg, 6);
                        break;
                    case -2:
                        strMsg = getStr(2145);
                        CommonManager.Instance.openNotify(strMsg, 6);
                        break;
                    case -3:
                        strMsg = getStr(2146);
                        CommonManager.Instance.openNotify(strMsg, 6);
                        break;
                    case -4:
                        strMsg = getStr(2147);
                        CommonManager.Instance.openNotify(strMsg, 6);
                        break;
                    case -5:
                        strMsg = getStr(2148);
                        CommonManager.Instance.openNotify(strMsg, 6);
                        break;
                    case -6:
                        strMsg = getStr(2149);
                        CommonManager.Instance.openNotify(strMsg, 6);
                        break;
                    case -7:
                        strMsg = getStr(2150);
                        CommonManager.Instance.openNotify(strMsg, 6);
                        break;
                    case -8:
                        strMsg = getStr(2151);
                        CommonManager.Instance.openNotify(strMsg, 6);
                        break;
                    case -9:
                        strMsg = getStr(2152);
                        CommonManager.Instance.openNotify(strMsg, 6);
                        break;
                    case -10:
                        strMsg = getStr(2153);
                        CommonManager.Instance.openNotify(strMsg, 6);
                        break;
                    case -11:
                        strMsg = getStr(2154);
                        CommonManager.Instance.openNotify(strMsg, 6);
                        break;
                    default:
                        Debug.Log("没有此状态码。");
                        break;
                }
            }
        }
        #endregion
        #region 公告
        /// <summary>
        /// Hides the row template (first child of allList) so that only copies show. It copies the
        /// boards without type 2, and finds the title, description, divider and detail image
        /// relative to each other. It wires the gift-code buttons and hides the activity and
        /// gift-code areas. Finally it builds the transparent CloneButton over the detail panel.
        /// </summary>
        public void AnnounceAwake()
		{
			allList = Loader.ObjectUtility.FindComponent<RectTransform>("allList");

			AnnounceItem = allList.GetChild(0).gameObject;
			AnnounceItem.SetActive(false);
			selectID = 0;
			
			if(Loader.BoardManager.Boards!=null)
				BoardList = new List<Loader.Model.Board>(Loader.BoardManager.Boards);
			else
				BoardList = new List<Loader.Model.Board>();
			// Walks backwards so that RemoveAt does not shift an unchecked entry into the index
			// just visited.
			for(int i = BoardList.Count-1; i >= 0;i--){
				if(BoardList[i].type == 2){
					BoardList.RemoveAt(i);
				}
			}
			
			// The title is searched under the grandparent of allList. Details is the title's
			// parent, and its original sprite is kept in bg so refresh can restore it for text
			// boards.
			title = Loader.ObjectUtility.FindComponentInChild<Text>(allList.transform.parent.parent, "dtitle");
			
			Details = title.transform.parent.gameObject;
			details = Details.GetComponent<Image>();
			bg = details.sprite;

            GiftBag = Loader.ObjectUtility.FindObject("GiftBag");
            ensureBtn = Loader.ObjectUtility.FindComponent<Button>("ensureButton");
            ensureBtn.onClick.AddListener(exchangePack);
            cancelBtn = Loader.ObjectUtility.FindComponent<Button>("cancelButton");
            cancelBtn.onClick.AddListener(cancelPack);

            description = Loader.ObjectUtility.FindComponentInChild<Text>(title.transform.parent, "Text");
			dividline = Loader.ObjectUtility.FindComponentInChild<Image>(title.transform.parent, "dividline");

            ActivityParent = Loader.ObjectUtility.FindObject("ActivityParent");
            LoadingObj = ActivityParent.transform.Find("Loading").gameObject;

            ActivityParent.SetActive(false);
            GiftBag.SetActive(false);

			// Copies the second child of the first child, makes it a fully transparent 200 by 60
			// button at y -241 inside Details, and sends clicks to the Artifact state. refresh
			// shows it only for two specific board names.
			var clone = transform.GetChild(0).GetChild(1).gameObject;
			GameObject copy=(GameObject)Instantiate(clone);
			CloneButton = copy.AddComponent<Button>();
			copy.transform.SetParent(Details.transform);
			var img = copy.GetComponent<Image>();
			img.color = Color.clear;
			CloneButton.targetGraphic=img;
			CloneButton.onClick.AddListener(gotoArtifact);
			img.rectTransform.sizeDelta=new Vector2(200, 60);
			img.rectTransform.anchoredPosition3D=new Vector3(0, -241, 0);
			img.rectTransform.localScale=Vector3.one;
		}
		
		public void showAnnouce()
		{
			if(itemList!=null)
				return;
			initList();
		}

		private void gotoArtifact()
		{
			LobbyManager.Instance.Scene.GotoUISync(LobbyState.Artifact);
		}
		
		/// <summary>
		/// For each activity row in display order, the index of its group in showActivityList. The
		/// row at itemList index BoardList.Count + k uses realShow[k]; the gift-code row has no
		/// entry.
		/// </summary>
		private List<int> realShow;
		
		/// <summary>
		/// Builds every row. Groups are filtered in two passes: the first moves finished groups
		/// aside and the second draws active ones. Finished rows and the gift-code row are added
		/// last. The method then sizes the content, wires clicks and shows the first selection.
		/// </summary>
		private void initList()
		{
			itemList = new List<GameObject>();
			AnnounceItem.SetActive(true);

			// Row i sits at y = -(100 * i + 8); the third row, for example, sits at -208.
			int itemHeight = 100;
			int allListAddY = 8;
			realShow = new List<int>();
			ActiveList = new List<int>(LobbyManager.Instance.activityProxy.activeActivity.ToArray());

            List<TplActivityList> removeActList = new List<TplActivityList>();
			for(int i=0;i<showActivityList.Count;i++){
				TplActivityList tplAct=showActivityList[i];

				// A type-20 group is dropped when the pay switch for the lobby is off, or when
				// both of its first two activities have been joined. A type-54 group is dropped
				// when every activity in it has a nonzero join count, and an empty activity list
				// also counts as that.
				if (tplAct.type == 20)
				{
					if (!Loader.OnlineConfigManager.GetBool("pay", "lobby")
						 || (activityProxy.JoinActivityTimes(tplAct.activity[0]) > 0 && activityProxy.JoinActivityTimes(tplAct.activity[1]) > 0)
						)
					{
						removeActList.Add(tplAct);
					}
				}

				if (tplAct.type == 54)
				{
					bool flag = true;
					for(int j = 0; j < tplAct.activity.Count; ++j)
					{
						if(activityProxy.JoinActivityTimes(tplAct.activity[j]) == 0)
							flag = false;
					}
					if(flag)removeActList.Add(tplAct);
				}
            }

            // Removal happens after the scan, so that showActivityList is not changed while it is
            // being indexed.
            for (int i=0;i<removeActList.Count;i++)
            {
                TplActivityList removeAct = removeActList[i];
                showActivityList.Remove(removeAct);
            }

            for (int i=0; i<BoardList.Count; i++)
			{
				GameObject ann = Instantiate(AnnounceItem);
				itemList.Add(ann);
				ann.transform.SetParent(allList);
				Transform trans = ann.transform;
				RectTransform rt = ann.GetComponent<RectTransform>();
				trans.localScale = Vector3.one;
				rt.anchoredPosition3D = new Vector3(0, -itemHeight*i-allListAddY, 0);
				ann.name = "Item"+i;

                // Children 1 and 2 are toggled by board type, and child 4 holds the label.
                trans.GetChild(1).gameObject.SetActive(BoardList[i].type == 2);
                trans.GetChild(2).gameObject.SetActive(BoardList[i].type == 1);
                trans.GetChild(4).GetComponent<Text>().text = BoardList[i].name;
            }

            ActivityInfo = TplManager.Instance.getActivityInfo();

            // First pass. The index is offset by the board count, and the bound is re-read every
            // iteration because the list shrinks. Group 32, inactive groups and groups not
            // scheduled for today are left in place. Finished groups are moved out, and i is
            // decremented so the element that slid into the same slot is checked next.
            int boardListCount = BoardList.Count;
            for (int i=boardListCount; i<showActivityList.Count+boardListCount; i++)
			{
				TplActivityList act = showActivityList[i-boardListCount];
                if (act.id == 32)
                    continue;

                //first reason
                if (!activityProxy.ActivityisActive(act))
					continue;
				//second reason
				if(act.show[0]!=0)
				{
					DateTime serverTime = LobbyTimeManager.Instance.getServerTime();

					bool includeFlag =false;
					for(int j=0;j<act.show.Count;j++)
						if(serverTime.Day == act.show[j])
						{	includeFlag=true; break;}
					if(!includeFlag)
						continue;
				}

				//third reason
				if(((LobbyManager.Instance.userInfo.activityIds.Contains("640-1") || PlayerPrefs.GetInt("hasFinish27") == 1) && act.id == 27)
                    ||  ((LobbyManager.Instance.userInfo.activityIds.Contains("641-1") && LobbyManager.Instance.userInfo.activityIds.Contains("642-1"))
                        || (PlayerPrefs.GetInt("hasFinish28A") == 1 && PlayerPrefs.GetInt("hasFinish28B") == 1)) && act.id == 28
                    || (LobbyManager.Instance.userInfo.activityIds.Contains("643-1")  || PlayerPrefs.GetInt("hasFinish29") == 1) && act.id == 29
                    || (LobbyManager.Instance.userInfo.activityIds.Contains("644-1") || PlayerPrefs.GetInt("hasFinish29") == 1) && act.id == 30
					|| (LobbyManager.Instance.userInfo.activityIds.Contains("645-1") || PlayerPrefs.GetInt("hasFinish29") == 1) && act.id == 31
                )
                {
					TplActivityList finishedAct = act;
                    finishedShowActivityList.Add(finishedAct);
					showActivityList.Remove(act);
					i--;
				}
			}

            // Second pass, over what remains. Inactive groups and groups not scheduled for today
            // are skipped again, and the rest get rows with their red point taken from
            // ActivityListIsOK.
            for (int i=boardListCount; i<showActivityList.Count+boardListCount; i++)
			{
				TplActivityList act = showActivityList[i-boardListCount];

                //first reason
                if (!activityProxy.ActivityisActive(act))
					continue;
				//second reason
				if(act.show[0]!=0)
				{
					DateTime serverTime = LobbyTimeManager.Instance.getServerTime();
					
					bool includeFlag =false;
					for(int j=0;j<act.show.Count;j++)
						if(serverTime.Day == act.show[j])
						{	includeFlag=true; break;}
					if(!includeFlag)
						continue;
				}

				//魔龙勇士
				if (act.type == 19)
				{
					int times = activityProxy.JoinActivityTimes(act.activity[0]);
					if (times >= 7) continue;
					if (LobbyManager.Instance.hasM4A1Zhanyi() && times >= 6) continue;
					if (LobbyManager.Instance.activityProxy.firstLoginPacks != null 
						&& LobbyManager.Instance.activityProxy.firstLoginPacks.Count >= 6
						&& (LobbyManager.Instance.activityProxy.firstLoginPacks.Count == 7 || LobbyManager.Instance.hasM4A1Zhanyi())
						)
						continue;
				}


				GameObject ann = Instantiate(AnnounceItem);
				itemList.Add(ann);
				ann.transform.SetParent(allList);
				Transform trans = ann.transform;
				RectTransform rt = ann.GetComponent<RectTransform>();
				trans.localScale = Vector3.one;
				// The position comes from itemList.Count, not from i, so skipped groups leave no
				// gaps. The name is the group id, which refreshRedpoint later matches.
				rt.anchoredPosition3D = new Vector3(0, -itemHeight*(itemList.Count-1)-allListAddY, 0);
				ann.name = act.id.ToString();
				trans.GetChild(2).gameObject.SetActive(false);
				trans.GetChild(1).gameObject.SetActive(true);

                trans.GetChild(3).gameObject.SetActive(activityProxy.ActivityListIsOK(act));

				
				trans.GetChild(4).GetComponent<Text>().text =act.name;
				// Stored as a position in showActivityList. The row's position in itemList differs
				// whenever groups were skipped.
				realShow.Add(i-boardListCount);
				if(act.id == 32)
                    trans.GetChild(4).GetComponent<Text>().text = "老用户礼包";
				
			}
			
			
			// A finished row stores showActivityList.Count + i. That index only becomes valid once
			// the next loop appends the finished groups in the same order.
			for(int i=0;i<finishedShowActivityList.Count;i++)
			{
				TplActivityList act=finishedShowActivityList[i];
				GameObject ann = Instantiate(AnnounceItem);
				itemList.Add(ann);
				ann.transform.SetParent(allList);
				Transform trans = ann.transform;
				RectTransform rt = ann.GetComponent<RectTransform>();
				trans.localScale = Vector3.one;
				rt.anchoredPosition3D = new Vector3(0, -itemHeight*(itemList.Count-1)-allListAddY, 0);
				ann.name = act.id.ToString();
				trans.GetChild(2).gameObject.SetActive(false);
				trans.GetChild(1).gameObject.SetActive(true);
				
				
				trans.GetChild(4).GetComponent<Text>().text =act.name;
				realShow.Add(showActivityList.Count+i);
			}
			
			for(int i=0;i<finishedShowActivityList.Count;i++)
			{
				showActivityList.Add(finishedShowActivityList[i]);
			}
			
			//推广码
			{
				GameObject ann = Instantiate(AnnounceItem);
				itemList.Add(ann);
				ann.transform.SetParent(allList);
				Transform trans = ann.transform;
				RectTransform rt = ann.GetComponent<RectTransform>();
				trans.localScale = Vector3.one;
				rt.anchoredPosition3D = new Vector3(0, -itemHeight*(itemList.Count-1)-allListAddY, 0);
				ann.name = "Item"+0;
				trans.GetChild(1).gameObject.SetActive(true);
				trans.GetChild(2).gameObject.SetActive(false);
                trans.GetChild(3).gameObject.SetActive(false);
                trans.GetChild(4).GetComponent<Text>().text = getStr(2135);
			}
			
			// The height is the larger of rows * 100 + 8 and 570. Four rows give 408, so 570 is
			// used; seven rows give 708.
			allList.sizeDelta = new Vector2(396f,itemList.Count*itemHeight+allListAddY>570?itemList.Count*itemHeight + allListAddY:570);

            setListener();
			
			AnnounceItem.SetActive(false);
			
			selectID = 0;
			
			refresh();
		}
		
		/// <summary>
		/// Copies i into itemIDX so that each lambda keeps its own row index, since every closure
		/// in a for loop shares the one loop variable. Board rows refresh the detail view. The last
		/// row shows the gift-code form and is visible only while the gift_code switch for the
		/// lobby is on. Activity rows ignore clicks while isLoadindNow is set.
		/// </summary>
		private void setListener()
		{
			for(int i=0;i<itemList.Count;i++)
			{
				int itemIDX = i;
				Button btn = itemList[i].GetComponent<Button>();
                if (i < BoardList.Count)
                {
                    btn.onClick.AddListener(() => { selectID = itemIDX; refresh(); });
                }
                else if (i == itemList.Count - 1)
                {
                    btn.gameObject.SetActive(Loader.OnlineConfigManager.GetBool("gift_code", "lobby"));
                    btn.onClick.AddListener(() =>
                    {
                        selectID = itemIDX;
                        setBtnColor();
                        openGiftBag();
                    });
                }
                else
                    btn.onClick.AddListener(() => { if(isLoadindNow) return; selectID = itemIDX; setBtnColor(); openActivity(); });
            }
		}

        private void openGiftBag()
        {
            Details.SetActive(false);
            ActivityParent.SetActive(false);
            GiftBag.SetActive(true);
        }
		
		/// <summary>
		/// The first two children of each row's first child show for unselected rows, and the other
		/// two show for the selected row. The label gets a Gradient if it has none: a brown pair of
		/// colours when selected, a single blue colour otherwise. The component is then switched
		/// off and on again.
		/// </summary>
		private void setBtnColor()
		{
			for(int i=0;i<itemList.Count;i++)
			{
				Transform btnTrans = itemList[i].transform.GetChild(0);
				btnTrans.GetChild(0).gameObject.SetActive(i!=selectID);
				btnTrans.GetChild(1).gameObject.SetActive(i!=selectID);
				btnTrans.GetChild(2).gameObject.SetActive(i==selectID);
				btnTrans.GetChild(3).gameObject.SetActive(i==selectID);

				SSJJ.UI.Gradient gradient = itemList[i].transform.GetChild(4).GetComponent<SSJJ.UI.Gradient>();

				if (gradient == null)
				{
                    gradient = itemList[i].transform.GetChild(4).gameObject.AddComponent<SSJJ.UI.Gradient>();
				}

                if (i == selectID)
                {
                    gradient.topColor = new Color(97.0f / 255.0f, 37.0f / 255.0f, 0);
                    gradient.bottomColor = new Color(149.0f / 255.0f, 94.0f / 255.0f, 40.0f / 255.0f);
                }
                else
                {
                    gradient.topColor = new Color(23.0f / 255.0f, 63.0f / 255.0f, 102.0f / 255.0f);
                    gradient.bottomColor = gradient.topColor;
                }

				gradient.enabled = false;
				gradient.enabled = true;
			}
        }

		/// <summary>
		/// Resets the view to the detail panel and hides the activity area, gift-code form and
		/// clone button. It then applies any preselection the proxy holds. After that it shows the
		/// selected board as a web page or as text, or opens the first activity when there are no
		/// boards.
		/// </summary>
		private void refresh() {

            setBtnColor();

            Details.SetActive(true);
            ActivityParent.SetActive(false);
            GiftBag.SetActive(false);
            CloneButton.gameObject.SetActive(false);

			if (LobbyManager.Instance.activityProxy.UIFirstShowType == 1)
			{
				//打开只有一个分类的情况 ，外部点击专有 任务福利 公告 客服按钮
				for (int i = 0; i < BoardList.Count; i++)
				{
					if(BoardList[i].id == LobbyManager.Instance.activityProxy.UIFirstShow)
					{
						selectID = i;
						break;
					}
				}
				// Both preselection branches reset the type to -1, so the preselection applies
				// only to the first refresh after it was set.
				LobbyManager.Instance.activityProxy.UIFirstShowType = -1;
			}
			else if (LobbyManager.Instance.activityProxy.UIFirstShowType == 2)
			{
				LobbyManager.Instance.activityProxy.UIFirstShowType = -1;
				//打开直接就是跳到这个活动上
				int id = LobbyManager.Instance.activityProxy.UIFirstShow;
				int idx = getActListIndex(id);
				int idx2 = -1;

				for (int i = 0; i < realShow.Count; i++)
				{
					if (idx == realShow[i]) idx2 = i;
				}
				if (idx2 >= 0)
				{
					// Converts the position in realShow back into a row index. With 3 boards and a
					// match at position 2, selectID becomes 5.
					selectID = BoardList.Count + idx2;
					setBtnColor();
					openActivity();
					return;
				}
			}

            if (BoardList.Count > 0)
            {
                // Reached with a board index in selectID. IsUrl decides between handing the
                // address to the web view through refreshAnnouncement and laying out plain text.
                string url = BoardList[selectID].description;
                bool isUrl = IsUrl(url);
                if(isUrl)
                {
					title.enabled = false;
					dividline.enabled = false;
					description.enabled = false;

					EventManager.Instance.RaiseEvent("refreshAnnouncement", url); // webview

					if (BoardList[selectID].name == "魔龙骑士神器降临" || BoardList[selectID].name == "魔龙炎魔贺新春")
					{
						CloneButton.gameObject.SetActive(true);
					}
                }else
                {
                    details.sprite = bg;
                    title.enabled = true;
                    dividline.enabled = true;
                    description.enabled = true;

                    title.text = BoardList[selectID].title;
                    description.text = BoardList[selectID].description;
                    //调整容器高度
                    TextGenerationSettings settings = description.GetGenerationSettings(new Vector2(536,475));
                    TextGenerator txtGenerator = new TextGenerator();
                    float height = txtGenerator.GetPreferredHeight(description.text,settings);
                    description.rectTransform.sizeDelta = new Vector2(536, height / settings.scaleFactor);
                    description.rectTransform.anchoredPosition3D = new Vector3(0, 2, 0);
                    description.transform.parent.GetComponent<ScrollRect>().StopMovement();
                }
                setBtnColor();
            }
            else
            {
                selectID = 0;
                setBtnColor();
                openActivity();
            }
        }


		public static bool IsUrl(string url)
		{
			return Regex.IsMatch(url, @"^(((file|gopher|news|nntp|telnet|http|ftp|https|ftps|sftp)://)|(www\.))+(([a-zA-Z0-9\._-]+\.[a-zA-Z]{2,6})|([0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}))(/[a-zA-Z0-9\&%_\./-~-]*)?", RegexOptions.IgnoreCase);
		}

		/// <summary>
		/// Set by openLoading and cleared by closeLoading; hereUpdate spins the icon only while it
		/// is set.
		/// </summary>
		private bool ActLoading = false;

        #endregion
        #region 活动公共函数
        void openLoading()
        {
            LoadingObj.SetActive(true);
            ActLoading = true;
        }

        void closeLoading()
        {
            LoadingObj.SetActive(false);
            ActLoading = false;
        }

        /// <summary>
        /// Guards activity-row clicks so that a second panel load cannot start while one is
        /// running.
        /// </summary>
        private bool isLoadindNow = false;

        /// <summary>
        /// Turns the loading icon 450 degrees per second around the negative z axis, scaled by
        /// frame time.
        /// </summary>
        public void hereUpdate()
		{
            if (ActLoading)
                LoadingObj.transform.Rotate(Vector3.back * Time.deltaTime * 450);
        }

        ActivityProxy activityProxy;
        AssetBundle actBundle;

        /// <summary>
        /// Shows the activity area with its spinner and starts loading the group for the selected
        /// row. selectID must be at least BoardList.Count so that the realShow lookup is in range.
        /// </summary>
        public void openActivity()
        {
            Details.SetActive(false);
            ActivityParent.SetActive(true);
            GiftBag.SetActive(false);

            openLoading();
            isLoadindNow = true;
            loadAct = StartCoroutine(LoadActivityAsync(realShow[selectID - BoardList.Count]));
        }

        private Coroutine loadAct;
        /// <summary>
        /// First sends type-specific data requests, even when the panel is cached. It hides the
        /// current panel, reuses a cached one when present, and otherwise fetches or loads the
        /// group's bundle. It instantiates the panel asset, caches it, waits a frame, and parents
        /// it under ActivityParent at the origin with unit scale. It then adds a behaviour picked
        /// by group type and clears the loading state after one more frame.
        /// </summary>
        private IEnumerator LoadActivityAsync(int actidIndex)
        {
            TplActivityList act = showActivityList[actidIndex];
            if (act.type == 18)
            {
                activityProxy.getEveryDayMissionInfo(act);
            }else if (act.type == 19)
            {
                ArrayList arr = new ArrayList();
                arr.Add(act.activity[0]);
                LobbyManager.Instance.callRemote("getActInfo", arr);
            } else if (act.type == 16)
            {
                ArrayList arr = new ArrayList();
                arr.Add(new ArrayList(act.activity));
                LobbyManager.Instance.callRemote("getGatherFriendBeanByActivityIdArr", arr);
            }else if (act.type == 9)
            {
                // Sends one getActInfo request for each activity in the group, reusing the same
                // argument list.
                ArrayList arr = new ArrayList();
                for (int j=0; j<act.activity.Count; ++j)
                {
                    arr.Clear();
                    arr.Add(act.activity[j]);
                    LobbyManager.Instance.callRemote("getActInfo", arr);
                }
            }


            int actId = act.id;

            // A null currentObj means no panel has been shown yet, so the dictionary is created at
            // that point.
            if (currentObj != null)
                currentObj.SetActive(false);
            else
                ActivityPanels = new Dictionary<int, GameObject>();
            if (ActivityPanels.ContainsKey(actId))
            {
                currentObj = ActivityPanels[actId];
                currentObj.SetActive(true);
                closeLoading();
                isLoadindNow = false;
                yield break;
            }
            if (activitybundleList.ContainsKey(act.bundle))
            {
                actBundle = activitybundleList[act.bundle];
            }
            else
            {

                actBundle = Loader.AssetManager.GetBundle(act.bundle);
                if (actBundle == null)
                {
                    // This one bundle path first makes sure scene_lobby_activityitems is loaded
                    // before the bundle itself.
                    if (act.bundle == "Scenes/scene_lobby_activity_20170116")
                    {
                        var bundle = Loader.AssetManager.GetBundle("Scenes/scene_lobby_activityitems");
                        if (bundle == null)
                        {
                            yield return StartCoroutine(Loader.AssetManager.LoadBundle("Scenes/scene_lobby_activityitems"));
                        }
                    }

                    yield return StartCoroutine(Loader.AssetManager.LoadBundle(act.bundle));
                    actBundle = Loader.AssetManager.GetBundle(act.bundle);
                }
                activitybundleList[act.bundle] = actBundle;
            }
            string asset = "";
            // An empty asset name defaults to "act" plus the group id; group 27, for example, uses
            // "act27".
            if (act.asset == "")
                asset = "act" + actId;
            else
                asset = act.asset;

            GameObject obj = null;
            // Type 60 ignores act.bundle and takes the "onSell" prefab from
            // Scenes/scene_lobby_activity, which must already be loaded because only GetBundle is
            // called.
            if (act.type == 60)
            {
                AssetBundle bundle = Loader.AssetManager.GetBundle ("Scenes/scene_lobby_activity");
				obj = GameObject.Instantiate(bundle.LoadAsset("onSell")) as GameObject;
			}
			else
				obj = GameObject.Instantiate(Loader.AssetManager.GetGameObject(act.bundle, asset)) as GameObject;
            // A failed instantiation clears both loading flags and returns without caching, so the
            // next click tries again.
            if (obj == null)
            {
                closeLoading();
                isLoadindNow = false;
                yield break;
            }

            currentObj = obj;

            ActivityPanels[actId] = obj;
            yield return null;
            
            RectTransform rt = obj.transform as RectTransform;
            rt.SetParent(ActivityParent.transform);            
            rt.localPosition = Vector3.zero;
            rt.localScale = Vector3.one;

            if (act.type == 18)//每日任务
            {
                DateTime OpenDay = LobbyTimeManager.Instance.getServerTime();
                // Each behaviour type is looked up by name in the SSJJ assembly through
                // Loader.AssemblyManager and added to the panel. Every behaviour gets ActID, and
                // some also get dates, this window or an activity id.
                System.Type typea = Loader.AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Lobby.ActivityType18");
                ActivityType18 typ = obj.AddComponent(typea) as ActivityType18;
                typ.ActID = actId;
                typ.OpenDay = OpenDay;
                typ.activityUI = this;
            }else if (act.type == 19)//魔龙勇士
            {
                // OpenDay is measured from midnight of the registration day to the server time.
                // Registering at 20:00 and opening three days later at 09:00 gives 3 days 9 hours.
                DateTime GameDay = LobbyTimeManager.Instance.long2DateTime(LobbyManager.Instance.userInfo.regTime);
                DateTime RegDay = new DateTime(GameDay.Year, GameDay.Month, GameDay.Day);
                TimeSpan ts = LobbyTimeManager.Instance.getServerTime() - RegDay;
                System.Type typea = Loader.AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Lobby.ActivityType19");
                ActivityType19 typ = obj.AddComponent(typea) as ActivityType19;
                typ.ActID = actId;
                typ.OpenDay = ts;
                typ.regday = RegDay;
            }else if (act.type == 16)//聚集镖客
            {
                System.Type typea = Loader.AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Lobby.ActivityType16");
                ActivityType16 typ = obj.AddComponent(typea) as ActivityType16;
                typ.ActID = actId;
                typ.activityUI = this;
            }else if (act.type == 9)//锤子
            {
                System.Type typea = Loader.AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Lobby.ActivityType9");
                ActivityType9 typ = obj.AddComponent(typea) as ActivityType9;
                typ.ActID = actId;
            }
            else if (act.type == 20)//30元限时破盾一次性大礼包
            {
                System.Type typea = Loader.AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Lobby.FirstPayGift");
                FirstPayGift typ = obj.AddComponent(typea) as FirstPayGift;
                typ.ActID = actId;
            }
            else if (act.type == 21)//30元第一次充值礼包
            {
                System.Type typea = Loader.AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Lobby.ActivityType26");
                ActivityType26 typ = obj.AddComponent(typea) as ActivityType26;
                typ.ActID = actId;
            }
            else if (act.type == 22)
            {
                System.Type typea = Loader.AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Lobby.ActivityType27");
                ActivityType27 typ = obj.AddComponent(typea) as ActivityType27;
                typ.ActID = actId;
            }
            else if (act.type == 23)
            {
                System.Type typea = Loader.AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Lobby.ActivityType28");
                ActivityType28 typ = obj.AddComponent(typea) as ActivityType28;
                typ.ActID = actId;
            }
            else if (act.type == 8)
            {
                System.Type typea = Loader.AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Lobby.ActivityType29");
                ActivityType29 typ = obj.AddComponent(typea) as ActivityType29;
                typ.ActID = actId;
                // currentActivityId must be set before inited is called.
                typ.currentActivityId = act.activity[0];
                typ.inited();
            }
            else if (act.type == 50)
            {
                System.Type typea = Loader.AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Lobby.ActivityWeaponSell");
                ActivityWeaponSell typ = obj.AddComponent(typea) as ActivityWeaponSell;
                typ.ActID = actId;
            }
            else if (act.type == 51)
            {
                System.Type typea = Loader.AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Lobby.EverydayPayGift");
                EverydayPayGift typ = obj.AddComponent(typea) as EverydayPayGift;
                typ.ActID = actId;
            }
            else if (act.type == 45)
            {
                // Type 45 sends getMultipleActInfo with 33 and a list holding the first activity
                // id. It also sends getBuyTimesActInfo with the second activity id.
                ArrayList arr = new ArrayList();
                arr.Add(33);
                ArrayList currArr = new ArrayList();
                currArr.Add(act.activity[0]);
                arr.Add(currArr);
                ArrayList arr1 = new ArrayList();
                arr1.Add(act.activity[1]);
                LobbyManager.Instance.callRemote("getMultipleActInfo", arr);
                LobbyManager.Instance.callRemote("getBuyTimesActInfo", arr1);
                System.Type typea = Loader.AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Lobby.ActivitySandanHero");
                ActivitySandanHero typ = obj.AddComponent(typea) as ActivitySandanHero;
                typ.ActID = actId;
            }
            else if (act.type == 52)
            {
                System.Type typea = Loader.AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Lobby.FirstPayGiftNewTime");
                FirstPayGiftNewTime typ = obj.AddComponent(typea) as FirstPayGiftNewTime;
                typ.ActID = actId;
            }
            else if (act.type == 53)
            {
                System.Type typea = Loader.AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Lobby.MoneyUpActivity");
                MoneyUpActivity typ = obj.AddComponent(typea) as MoneyUpActivity;
                typ.ActID = actId;
            }
			else if (act.type == 54)
			{
				System.Type typea = Loader.AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Lobby.LevelFund");
				LevelFund typ = obj.AddComponent(typea) as LevelFund;
				typ.ActID = actId;
			}
			else if (act.type == 60)
			{
				System.Type typea = Loader.AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Lobby.ActivitySell");
				ActivitySell typ = obj.AddComponent(typea) as ActivitySell;
				typ.ActID = actId;
			}
			yield return null;
            
            closeLoading();
            isLoadindNow = false;
        }

		/// <summary>
		/// Handles the reward reply for one activity. Code 1 shows the new-pack panel with the item
		/// string and resets sbReward. This is skipped for groups of type 52 or 53, for activity
		/// 760 and for an empty item string. Code 0 pops a system-error message, and any other code
		/// does nothing. The activity id must exist in ActivityInfo.
		/// </summary>
		private void ProcessCallback(int ret, string itemString, int activityId)
		{
            var type = ActivityInfo[activityId].type;
            Debug.Log(ret + " " + itemString + " " + activityId);
            if (ret == 1)
			{
                //有些活动不弹界面

                if (type != 52 &&
                    type != 53 &&
                    activityId != 760)
                {
                    if (string.IsNullOrEmpty(itemString))
                        return;
                    LobbyManager.Instance.Scene.showGetNewPackPanel(itemString);
                    sbReward = new StringBuilder();
				}
			}
			else if (ret == 0)
			{
				CommonManager.Instance.popWordY("活动系统错误", -100);
			}
        }



        /// <summary>
        /// Logs the address at error level and opens it in the shared web view. CloseUniWebView
        /// closes that same view, as the exit button does.
        /// </summary>
        public void StartUniWebView(string url)
        {
            Debug.LogError("url is " + url);
            WebViewManager.Instance.OpenUrl(url);
        }

        public void CloseUniWebView()
        {
            Debug.LogError("close uniwebview");
            WebViewManager.Instance.Close();
        }
        #endregion
    }
}
