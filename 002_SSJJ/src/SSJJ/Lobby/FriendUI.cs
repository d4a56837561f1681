/*
 * Drives a lobby friends screen with three tabs: the friend list, incoming friend applications,
 * and search plus recommendations for adding friends. Awake wires the buttons, panels and row
 * templates and subscribes eventHandler; Start shows the avatar, opens tab 1 and polls the server
 * for online friends every 8 seconds. Requests go out through LobbyManager.callRemote, and each
 * reply comes back as a named event that eventHandler routes to a redraw or popup. Rows are built
 * by cloning a hidden template per entry, and the clones are kept in lists so later redraws can
 * destroy or reuse them. Leaving goes through gotoLobby, and OnDestroy removes the event
 * subscription.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Loader;
using SSJJ.Manager;
using SSJJ.Model;
using SSJJ.Sound;
using SSJJ.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace SSJJ.Lobby
{
	public class FriendUI : MonoBehaviour
	{
		/// <summary>
		/// Resolves a localized string through LanguageManager by its numeric id.
		/// </summary>
		private string getStr(int id)
		{
			return LanguageManager.GetString(id);
		}

		/// <summary>
		/// Resolves every UI reference by hierarchy path, so renaming or reordering children in the
		/// prefab breaks these lookups. For each tab button, child 2 is the selected-state image
		/// and child 3 is the label, stored at indexes 1 to 3 of TabImg and TabText to match
		/// tabIndex.
		/// </summary>
		public void Awake()
		{
			Transform transform = base.transform.GetChild(0).Find("btns");
			this.TabBtn1 = transform.Find("myFriend").GetComponent<Button>();
			this.TabImg[1] = this.TabBtn1.transform.GetChild(2).GetComponent<Image>();
			this.TabText[1] = this.TabBtn1.transform.GetChild(3).GetComponent<Text>();
			this.TabBtn2 = transform.Find("applyBtn").GetComponent<Button>();
			this.TabImg[2] = this.TabBtn2.transform.GetChild(2).GetComponent<Image>();
			this.TabText[2] = this.TabBtn2.transform.GetChild(3).GetComponent<Text>();
			this.TabBtn3 = transform.Find("addFriend").GetComponent<Button>();
			this.TabImg[3] = this.TabBtn3.transform.GetChild(2).GetComponent<Image>();
			this.TabText[3] = this.TabBtn3.transform.GetChild(3).GetComponent<Text>();
			this.TabBtn1.onClick.AddListener(delegate()
			{
				this.tabIndex = 1;
				this.refreshall();
				this.Scene.playBtnSound(BtnSounds.Tab);
			});
			this.TabBtn2.onClick.AddListener(delegate()
			{
				this.tabIndex = 2;
				this.refreshall();
				this.Scene.playBtnSound(BtnSounds.Tab);
			});
			this.TabBtn3.onClick.AddListener(delegate()
			{
				this.tabIndex = 3;
				this.refreshall();
				this.Scene.playBtnSound(BtnSounds.Tab);
			});
			this.exitButton = ObjectUtility.FindComponent<Button>("exitBtn");
			// Clearing first leaves gotoLobby as the exit button's only listener, even if
			// listeners were attached to it before.
			this.exitButton.onClick.RemoveAllListeners();
			this.exitButton.onClick.AddListener(new UnityAction(this.gotoLobby));
			Transform transform2 = base.transform.GetChild(0);
			this.friendPanel = transform2.Find("myFriendsPanel");
			this.friendsNum = this.friendPanel.Find("friendsNumText").GetComponent<Text>();
			this.friendsList = this.friendPanel.Find("friendsScrollRect").GetComponent<ScrollRect>();
			this.showItem = this.friendsList.transform.GetChild(0).GetChild(0).gameObject;
			this.FriendMenu = this.friendPanel.Find("FriendMenu").gameObject;
			Button component = this.FriendMenu.transform.Find("talkBtn").GetComponent<Button>();
			// These menu buttons act on clickFriendCid, which showFriendMenu sets just before the
			// menu is shown.
			component.onClick.AddListener(delegate()
			{
				this.talk2Friend(this.clickFriendCid);
			});
			Button component2 = this.FriendMenu.transform.Find("followBtn").GetComponent<Button>();
			component2.onClick.AddListener(delegate()
			{
				this.followFriend(false);
			});
			Button component3 = this.FriendMenu.transform.Find("deleteBtn").GetComponent<Button>();
			component3.onClick.AddListener(delegate()
			{
				this.deleteFriend(this.clickFriendCid);
			});
			this.FriendMenu.SetActive(false);
			this.itemCanvasList = new List<GameObject>();
			Debug.Log("XXXXXXXXXXXXXXXXX 0");
			this.addFriendsPanel = transform2.Find("addFriendsPanel");
			this.inputName = this.addFriendsPanel.Find("inputName").GetComponent<InputField>();
			// Runs on end edit rather than on every keystroke, so the search button's mode changes
			// only when editing finishes.
			this.inputName.onEndEdit.AddListener(new UnityAction<string>(this.checkInput));
			this.searchBtn = this.addFriendsPanel.Find("searchBtn").GetComponent<Button>();
			this.searchBtn.onClick.AddListener(new UnityAction(this.searchBtnClick));
			this.SearchImg = this.searchBtn.transform.Find("search").GetComponent<Text>();
			this.ChangeListImg = this.searchBtn.transform.Find("others").GetComponent<Text>();
			this.searchResult = this.addFriendsPanel.Find("searchResult");
			this.addsearchF = this.searchResult.Find("hasUser/addFriend").GetComponent<Button>();
			this.talkSearch = this.searchResult.Find("hasUser/talkFriend").GetComponent<Button>();
			this.addsearchF.onClick.AddListener(new UnityAction(this.calladdFriend));
			this.titles = this.addFriendsPanel.Find("titles").gameObject;
			this.friendsadd = this.addFriendsPanel.Find("friendsScrollRect").gameObject;
			this.RecommendTitle = this.addFriendsPanel.Find("titles").gameObject;
			this.RecommendList = this.addFriendsPanel.Find("friendsScrollRect").gameObject;
			this.RecommendItem = this.RecommendList.transform.Find("listgroup/userinfo").gameObject;
			this.applyPanel = transform2.Find("applyPanel");
			this.applyScrollRect = this.applyPanel.Find("applyScrollRect/listgroup");
			this.applySample = this.applyScrollRect.Find("userinfo").gameObject;
			Debug.Log("XXXXXXXXXXXXXXXXX 1");
			Image favatarDrag = ObjectUtility.FindComponent<Image>("FAvatarDrag");
			// The drag handler type is looked up by name through AssemblyManager and added to the
			// avatar drag image at runtime. Press and drag then drive drag and spinfree.
			Type assemblyType = AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.UI.DragEventHandler");
			this.dragHandler = (favatarDrag.gameObject.AddComponent(assemblyType) as DragEventHandler);
			this.dragHandler.onPress.AddListener(new UnityAction(this.drag));
			this.dragHandler.OnDragEvent.AddListener(new UnityAction<Vector2>(this.spinfree));
			this.animator = transform2.GetComponent<Animator>();
			// Seeds the pending application count from the mail proxy; acceptFriendApply
			// decrements it.
			this.applyFriendsCount = LobbyManager.Instance.mailProxy.getFriendMail().Count;
			Debug.Log("XXXXXXXXXXXXXXXXX2");
			this.FriendApplyRedPoint();
			// Subscribed here and removed in OnDestroy; all server replies reach this screen
			// through this handler.
			EventManager.Instance.Event += this.eventHandler;
		}

		/// <summary>
		/// Sets up the 3D avatar view, opens tab 1 and starts polling online status. The first poll
		/// runs 0.5 s in and repeats every 8 s until the component is destroyed.
		/// </summary>
		public void Start()
		{
			this.Scene.OpenCharCamare();
			this.Scene.openAvatarDjd(true);
			this.Scene.check3DweaponView(false);
			this.Scene.OpenCharCamare();
			this.tabIndex = 1;
			this.refreshall();
			this.Scene.setTopTitle(this.getStr(377), "");
			base.InvokeRepeating("getOnlineFriend", 0.5f, 8f);
		}

		/// <summary>
		/// Closes the friend menu on the first touch end or mouse release after showFriendMenu has
		/// armed FriendMenuIsActive. The close is pushed back one frame, so the menu stays active
		/// for the rest of the frame in which the release happened.
		/// </summary>
		public void Update()
		{
			if (this.FriendMenuIsActive && ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended) || Input.GetMouseButtonUp(0)))
			{
				this.FriendMenuIsActive = false;
				base.StartCoroutine(this.delayOneFrameClose(this.FriendMenu));
			}
		}

		/// <summary>
		/// Waits one frame, then hides the object.
		/// </summary>
		private IEnumerator delayOneFrameClose(GameObject obj)
		{
			yield return null;
			obj.SetActive(false);
			yield break;
		}

		/// <summary>
		/// Opens the row menu for a friend and positions it against the tapped row. Rows above y
		/// 200 get the menu at the row's own height; lower rows get it raised by 105. For example,
		/// a row at y 150 puts the menu at y 255.
		/// </summary>
		private void showFriendMenu(int cid, RectTransform rect)
		{
			this.Scene.playBtnSound(BtnSounds.MainClick);
			this.FriendMenu.SetActive(true);
			this.clickFriendCid = cid;
			Vector3 position = rect.position;
			if (position.y > 200f)
			{
				this.FriendMenu.transform.position = new Vector3(this.FriendMenu.transform.position.x, position.y, this.FriendMenu.transform.position.z);
			}
			else
			{
				this.FriendMenu.transform.position = new Vector3(this.FriendMenu.transform.position.x, position.y + 105f, this.FriendMenu.transform.position.z);
			}
			// FriendMenuIsActive stays false for 0.1 s, so the release that opened the menu does
			// not close it straight away in Update.
			base.Invoke("FriendMenuIsActiveTrue", 0.1f);
			this.FriendMenuIsActive = false;
		}

		private void FriendMenuIsActiveTrue()
		{
			this.FriendMenuIsActive = true;
		}

		/// <summary>
		/// Shows only the panel for the current tab, then loads that tab's content. Tab 1 draws
		/// from cached friend data, tab 2 asks the server, and tab 3 sets up search and
		/// recommendations. Case 4 has no panel and draws nothing.
		/// </summary>
		private void refreshall()
		{
			this.showTab();
			this.friendPanel.gameObject.SetActive(this.tabIndex == 1);
			this.addFriendsPanel.gameObject.SetActive(this.tabIndex == 3);
			this.applyPanel.gameObject.SetActive(this.tabIndex == 2);
			switch (this.tabIndex)
			{
			case 1:
				this.drawFriends(true);
				return;
			case 2:
				this.getFriendMail();
				return;
			case 3:
				this.drawAddSearch();
				break;
			case 4:
				break;
			default:
				return;
			}
		}

		/// <summary>
		/// Hides the template and shows a 2 s loading overlay. The rows are drawn later by
		/// drawApplyPanel, when the updateFriendMail event arrives while tab 2 is open.
		/// </summary>
		private void getFriendMail()
		{
			this.applySample.SetActive(false);
			CommonManager.Instance.openLoading(2f);
			LobbyManager.Instance.callRemote("getFriendMailList", null);
		}

		/// <summary>
		/// Rebuilds one row per friend-application mail. The template is activated only while it is
		/// cloned, so the clones start active and the template stays hidden. The content height is
		/// 88 per row; for example, 4 mails give 352.
		/// </summary>
		private void drawApplyPanel()
		{
			List<MailBean> friendMail = LobbyManager.Instance.mailProxy.getFriendMail();
			this.cleaeApplyObjectList();
			this.applySample.SetActive(true);
			this.applySample.transform.Find("Team").gameObject.SetActive(false);
			this.applyScrollRect.GetComponent<RectTransform>().sizeDelta = new Vector2(607f, (float)(friendMail.Count * 88));
			int rowHeight = 88;
			for (int i = 0; i < friendMail.Count; i++)
			{
				GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.applySample);
				this.applyObjectList.Add(gameObject);
				RectTransform component = gameObject.GetComponent<RectTransform>();
				component.SetParent(this.applyScrollRect);
				component.localScale = Vector3.one;
				component.anchoredPosition3D = new Vector3(0f, -(float)i * rowHeight, 0f);
				MailBean mailBean = friendMail[i];
				// Takes the name from between the first "[" and the first "]" of the title. For
				// example, "x[Bob]y" gives start 1 and end 5, so Substring(2, 3) returns "Bob".
				int nameStart = mailBean.title.IndexOf("[");
				int nameEnd = mailBean.title.IndexOf("]");
				component.Find("Name").GetComponent<Text>().text = mailBean.title.Substring(nameStart + 1, nameEnd - nameStart - 1);
				component.Find("lvText").GetComponent<Text>().text = "Lv." + mailBean.content;
				Button component2 = component.Find("AcceptBtn").GetComponent<Button>();
				Button component3 = component.Find("RefuseBtn").GetComponent<Button>();
				// Copying the id into a local gives each row's closures their own mail id.
				long tempID = mailBean.id;
				component2.onClick.AddListener(delegate()
				{
					this.acceptFriendApply(tempID, true);
				});
				component3.onClick.AddListener(delegate()
				{
					this.acceptFriendApply(tempID, false);
				});
			}
			this.applySample.SetActive(false);
		}

		private void cleaeApplyObjectList()
		{
			foreach (GameObject gameObject in this.applyObjectList)
			{
				UnityEngine.Object.Destroy(gameObject);
			}
			this.applyObjectList.Clear();
		}

		/// <summary>
		/// Sends the agree or refuse decision for one mail and clears the rows. Any redraw comes
		/// from a later updateFriendMail event. The red point reflects whatever the mail proxy
		/// holds at this moment.
		/// </summary>
		private void acceptFriendApply(long mailID, bool isAgree)
		{
			ArrayList arrayList = new ArrayList();
			arrayList.Add(mailID);
			arrayList.Add(isAgree);
			LobbyManager.Instance.callRemote("agreeCreateFriend", arrayList);
			this.applyFriendsCount--;
			this.cleaeApplyObjectList();
			GameObject gameObject = TabBtn2.transform.Find("redPoint").gameObject;
			if (LobbyManager.Instance.mailProxy.getFriendMail().Count > 0)
			{
				gameObject.SetActive(true);
			}
			else
			{
				gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// Draws the friend list with online friends first. Passing create as false reuses the
		/// existing rows, but a change in friend count forces a rebuild, because the rows in
		/// itemCanvasList must match the keys one to one. friendsKeys keeps the display order for
		/// this pass.
		/// </summary>
		private void drawFriends(bool create = true)
		{
			this.showfriendsNum();
			Dictionary<int, CommonCharInfo> friendsList = LobbyManager.Instance.friendProxy.friendsList;
			int count = friendsList.Count;
			if (this.itemCanvasList.Count != count)
			{
				create = true;
			}
			// The two-pointer pass reorders keys in place. For example, [a off, b on, c off, d on]
			// swaps a and d to give [d, b, c, a]. front then reaches 2 and back reaches 1, so the
			// loop stops with both online keys at the front.
			this.friendsKeys = new List<int>(friendsList.Keys);
			int front = 0;
			int back = friendsList.Count - 1;
			while (true)
			{
				// front stops at the first offline key from the front.
				while (front < count && friendsList[this.friendsKeys[front]].isOnline)
				{
					front++;
				}
				// back stops at the last online key from the back. Once the pointers meet or
				// cross, the list is fully split.
				while (back >= 0 && !friendsList[this.friendsKeys[back]].isOnline)
				{
					back--;
				}
				if (front >= back)
				{
					break;
				}
				int value = this.friendsKeys[front];
				this.friendsKeys[front] = this.friendsKeys[back];
				this.friendsKeys[back] = value;
			}
			int rowHeight = 88;
			RectTransform component = this.friendsList.transform.GetChild(0).GetComponent<RectTransform>();
			if (create)
			{
				// Each row is 88 high, with a minimum of 458.6 so the view stays filled. For
				// example, 3 friends give 264, which is raised to 458.6; 10 friends give 880.
				float contentHeight = (float)(count * rowHeight);
				if (contentHeight < 458.6f)
				{
					contentHeight = 458.6f;
				}
				component.sizeDelta = new Vector2(1082f, contentHeight);
				this.deleteList();
			}
			this.showItem.SetActive(true);
			for (int i = 0; i < count; i++)
			{
				Button button = null;
				GameObject gameObject;
				if (create)
				{
					gameObject = UnityEngine.Object.Instantiate<GameObject>(this.showItem);
					this.itemCanvasList.Add(gameObject);
					gameObject.transform.SetParent(component);
					gameObject.name = "weaponItem" + i;
					button = gameObject.GetComponent<Button>();
				}
				else
				{
					gameObject = this.itemCanvasList[i];
					button = gameObject.GetComponent<Button>();
					// Reused rows still carry the click listener from the last pass, so it is
					// cleared before the new one is added below.
					button.onClick.RemoveAllListeners();
				}
				CommonCharInfo commonCharInfo = friendsList[this.friendsKeys[i]];
				// tmpRext and tempCid are declared inside the loop, so each row's click closure
				// captures its own row and friend.
				RectTransform tmpRext = gameObject.GetComponent<RectTransform>();
				tmpRext.localScale = Vector3.one;
				tmpRext.anchoredPosition3D = new Vector3(0f, -(float)i * rowHeight, 0f);
				int tempCid = commonCharInfo.characterId;
				button.onClick.AddListener(delegate()
				{
					this.showFriendMenu(tempCid, tmpRext);
				});
				Text component2 = tmpRext.Find("Name").GetComponent<Text>();
				if (commonCharInfo.isOnline)
				{
					tmpRext.Find("State").GetComponent<Text>().text = this.getStr(761);
					if (commonCharInfo.inGameServer)
					{
						tmpRext.Find("StateInfo").GetComponent<Text>().text = this.getStr(2261);
					}
					else
					{
						tmpRext.Find("StateInfo").GetComponent<Text>().text = this.getStr(2262);
					}
					component2.text = commonCharInfo.characterName;
					tmpRext.Find("lvText").GetComponent<Text>().text = "LV " + commonCharInfo.lv;
				}
				else
				{
					tmpRext.Find("State").GetComponent<Text>().text = "<color=#707070>" + this.getStr(2263) + "</color>";
					// A logout time of 0 gets a fixed "1" prefix on a localized string, instead of
					// the elapsed time from LobbyTimeManager.
					if (commonCharInfo.logoutTime == 0L)
					{
						tmpRext.Find("StateInfo").GetComponent<Text>().text = "1" + this.getStr(547);
					}
					else
					{
						tmpRext.Find("StateInfo").GetComponent<Text>().text = this.greyText(LobbyTimeManager.Instance.SpendTime(commonCharInfo.logoutTime));
					}
					component2.text = this.greyText(commonCharInfo.characterName);
					tmpRext.Find("lvText").GetComponent<Text>().text = this.greyText("LV " + commonCharInfo.lv);
				}
				if (commonCharInfo.teamId == 0)
				{
					// With no team, the team label is hidden and the name is moved to x -42.
					tmpRext.Find("Team").GetComponent<Text>().enabled = false;
					component2.rectTransform.anchoredPosition3D = new Vector3(-42f, 0f, 0f);
				}
				else
				{
					tmpRext.Find("Team").GetComponent<Text>().text = ((!commonCharInfo.isOnline) ? this.greyText(commonCharInfo.teamName) : commonCharInfo.teamName);
				}
			}
			this.showItem.SetActive(false);
		}

		/// <summary>
		/// Wraps text in a rich-text grey color tag, used for offline entries.
		/// </summary>
		private string greyText(string s)
		{
			return "<color=#707070>" + s + "</color>";
		}

		/// <summary>
		/// Destroys all friend rows and empties the list, so the next pass builds fresh clones.
		/// </summary>
		private void deleteList()
		{
			for (int i = 0; i < this.itemCanvasList.Count; i++)
			{
				UnityEngine.Object.Destroy(this.itemCanvasList[i]);
			}
			this.itemCanvasList.Clear();
		}

		/// <summary>
		/// When the scene's main-weapon check returns true, the weapon check dialog's Cancel button
		/// is rewired to hide the dialog and call actionTarget with true. The method then returns
		/// true, so the caller stops. Returns false when the check does not apply.
		/// </summary>
		private bool checkMainWeapon(Action<bool> actionTarget)
		{
			if (this.Scene.checkMainWeapon())
			{
				this.Scene.weaponCheckUI.transform.Find("AlertBg/Cancel").GetComponent<Button>().onClick.RemoveAllListeners();
				this.Scene.weaponCheckUI.transform.Find("AlertBg/Cancel").GetComponent<Button>().onClick.AddListener(delegate()
				{
					this.Scene.weaponCheckUI.SetActive(false);
					actionTarget(true);
				});
				return true;
			}
			return false;
		}

		/// <summary>
		/// Asks the server to follow the friend in clickFriendCid. The first call goes through
		/// checkMainWeapon. The Cancel path re-enters with true, which skips the check and sends
		/// the request.
		/// </summary>
		private void followFriend(bool checkCallback = false)
		{
			if (!checkCallback && this.checkMainWeapon(new Action<bool>(this.followFriend)))
			{
				return;
			}
			LobbyManager.Instance.callRemoteParams("followUser", new object[]
			{
				this.clickFriendCid
			});
		}

		/// <summary>
		/// para[0] is the channel id, and para[1] arrives as a double that is converted to the room
		/// id. A room id of 0 shows a popup instead of moving the player.
		/// </summary>
		private void onFollowUser(ArrayList para)
		{
			int channelID = (int)para[0];
			long roomID = (long)((double)para[1]);
			if (roomID == 0L)
			{
				CommonManager.Instance.popWordY(this.getStr(2264), -100f);
				return;
			}
			this.Scene.gotoChanelandRoom(channelID, roomID);
		}

		private void deleteFriend(int cid)
		{
			this.Scene.playBtnSound(BtnSounds.Close);
			LobbyManager.Instance.callRemoteParams("deleteFriend", new object[]
			{
				cid
			});
		}

		/// <summary>
		/// Stores the friend as the chat target and passes {1, 3, cid} to the scene before leaving
		/// for the lobby.
		/// </summary>
		private void talk2Friend(int cid)
		{
			int[] gotoPara = new int[]
			{
				1,
				3,
				cid
			};
			LobbyManager.Instance.talkProxy.talk2NowInfo = LobbyManager.Instance.friendProxy.getFriendByCid(cid);
			this.Scene.setGotoScenePara(gotoPara);
			this.gotoLobby();
		}

		/// <summary>
		/// Looks the chat target up in three places: an existing friend goes straight to
		/// talk2Friend(cid), a cached temporary user is used directly with -1 in place of the cid,
		/// and otherwise the character is fetched by name. The fetch reply,
		/// callBackGetCommonCharInfo, re-enters this method with the returned id and an empty name.
		/// </summary>
		private void talk2Friend(int cid, string name)
		{
			CommonCharInfo friendByCid = LobbyManager.Instance.friendProxy.getFriendByCid(cid);
			if (friendByCid != null)
			{
				this.talk2Friend(cid);
				return;
			}
			friendByCid = LobbyManager.Instance.friendProxy.getTempUserByCid(cid);
			if (friendByCid == null)
			{
				LobbyManager.Instance.callRemoteParams("getCommonCharInfo", new object[]
				{
					name
				});
				return;
			}
			int[] gotoPara = new int[]
			{
				1,
				3,
				-1
			};
			LobbyManager.Instance.talkProxy.talk2NowInfo = friendByCid;
			this.Scene.setGotoScenePara(gotoPara);
			this.gotoLobby();
		}

		/// <summary>
		/// Builds a label of the form "label: &lt;count&gt;/200" with the count in an orange color
		/// tag.
		/// </summary>
		private void showfriendsNum()
		{
			StringBuilder stringBuilder = new StringBuilder("");
			stringBuilder.Append(this.getStr(680));
			stringBuilder.Append(": <color=#EAA637FF>");
			stringBuilder.Append(LobbyManager.Instance.friendProxy.friendsList.Count.ToString());
			stringBuilder.Append("/200");
			stringBuilder.Append("</color>");
			this.friendsNum.text = stringBuilder.ToString();
		}

		/// <summary>
		/// Resets the add-friend tab to recommendation mode. SearchFriendResult is cleared, and the
		/// button shows the refresh label instead of search. The two recommendation sources are
		/// requested only while recommandList is null, so revisiting the tab reuses the list
		/// already received.
		/// </summary>
		private void drawAddSearch()
		{
			this.SearchFriendResult = null;
			this.SearchImg.enabled = false;
			this.ChangeListImg.enabled = true;
			if (this.recommandList == null)
			{
				LobbyManager.Instance.callRemote("showLogRecentBattleBean", null);
				LobbyManager.Instance.callRemote("showRecommandFriendList", null);
			}
			this.RecommendItem.SetActive(false);
			this.searchResult.gameObject.SetActive(false);
			this.titles.SetActive(true);
			this.friendsadd.SetActive(true);
		}

		/// <summary>
		/// SearchImg.enabled, set by checkInput, decides what the button does. In search mode the
		/// name is checked against existing friends, which gives a popup, then against cached
		/// temporary users, which are shown at once. Only then is the server asked; the reply
		/// arrives as onSearchCharacterByName. Otherwise the button asks for a fresh recommendation
		/// list.
		/// </summary>
		private void searchBtnClick()
		{
			this.Scene.playBtnSound(BtnSounds.MainClick);
			if (this.SearchImg.enabled)
			{
				string text = this.inputName.text;
				if (text == null || text.Length == 0)
				{
					return;
				}
				Debug.Log(text);
				CommonCharInfo friendByName = LobbyManager.Instance.friendProxy.getFriendByName(text);
				if (friendByName != null)
				{
					CommonManager.Instance.setPopWordYW(-100f, 600f);
					CommonManager.Instance.popWord(this.getStr(2265), "red", 2f);
				}
				else
				{
					friendByName = LobbyManager.Instance.friendProxy.getTempUserByName(text);
					if (friendByName != null)
					{
						this.showSearchResult(friendByName);
					}
					else
					{
						ArrayList arrayList = new ArrayList();
						arrayList.Add(text);
						CommonManager.Instance.openLoading(0.5f);
						LobbyManager.Instance.callRemote("searchCharacterByName", arrayList);
					}
				}
			}
			else
			{
				LobbyManager.Instance.callRemote("refreshRecommandFriendList", null);
				CommonManager.Instance.openLoading(0.5f);
			}
		}

		/// <summary>
		/// Switches the search button to search mode when the input is non-empty, and back to
		/// refresh mode when it is empty.
		/// </summary>
		private void checkInput(string s)
		{
			if (s.Length > 0)
			{
				this.SearchImg.enabled = true;
				this.ChangeListImg.enabled = false;
			}
			else
			{
				this.SearchImg.enabled = false;
				this.ChangeListImg.enabled = true;
			}
		}

		/// <summary>
		/// Shows either the found user or the not-found block, depending on whether cci is null. A
		/// found user is stored for calladdFriend and cached through addTempUser, so a later search
		/// or chat for the same user can be answered locally. The name sits at y 8 when a team line
		/// is shown and at y 0 without one.
		/// </summary>
		private void showSearchResult(CommonCharInfo cci)
		{
			this.searchResult.gameObject.SetActive(true);
			this.titles.SetActive(false);
			this.friendsadd.SetActive(false);
			RectTransform component = this.searchResult.Find("hasUser").GetComponent<RectTransform>();
			Transform transform = this.searchResult.Find("notExist");
			this.addsearchF.gameObject.SetActive(true);
			this.SearchFriendResult = cci;
			transform.gameObject.SetActive(cci == null);
			component.gameObject.SetActive(cci != null);
			if (cci == null)
			{
				return;
			}
			component.Find("lvText").GetComponent<Text>().text = "Lv." + cci.lv;
			component.Find("Team").GetComponent<Text>().text = cci.teamName;
			LobbyManager.Instance.friendProxy.addTempUser(cci);
			this.talkSearch.onClick.RemoveAllListeners();
			this.talkSearch.onClick.AddListener(delegate()
			{
				this.talk2Friend(cci.characterId, cci.characterName);
			});
			Text component2 = component.Find("userName").GetComponent<Text>();
			Vector3 anchoredPosition3D = component2.rectTransform.anchoredPosition3D;
			if (cci.teamId == 0)
			{
				component2.rectTransform.anchoredPosition3D = new Vector3(anchoredPosition3D.x, 0f, 0f);
			}
			else
			{
				component2.rectTransform.anchoredPosition3D = new Vector3(anchoredPosition3D.x, 8f, 0f);
			}
			component2.text = cci.characterName;
			if (cci.isOnline)
			{
				component.Find("State").GetComponent<Text>().text = "（" + this.getStr(761) + "）";
			}
			else
			{
				component.Find("State").GetComponent<Text>().text = "（" + this.getStr(2263) + "）";
			}
		}

		/// <summary>
		/// Sends a friend application for the last search result; it returns early when there is
		/// none.
		/// </summary>
		private void calladdFriend()
		{
			if (this.SearchFriendResult == null)
			{
				Debug.Log("添加错误的用户");
				return;
			}
			this.applyCreateFriend(this.SearchFriendResult.characterId, this.addsearchF.gameObject);
		}

		/// <summary>
		/// Sends the application and hides the button that sent it, so the same entry cannot be
		/// clicked again. The code-2 popup is shown right away, without waiting for a server reply.
		/// </summary>
		private void applyCreateFriend(int cid, GameObject btn = null)
		{
			this.Scene.playBtnSound(BtnSounds.MainClick);
			LobbyManager.Instance.callRemoteParams("applyCreateFriend", new object[]
			{
				cid
			});
			if (btn != null)
			{
				btn.SetActive(false);
			}
			this.addFriendError(2);
		}

		/// <summary>
		/// Merges recommendation replies into recommandList. Type 0 appends server recommendations.
		/// Type 2 replaces the list with a refreshed one. Type 1 converts recent-battle entries,
		/// skipping the player's own character and anyone already a friend, turning level 0 into 1
		/// and setting priority -1. Every call redraws the rows.
		/// </summary>
		private void addRecommandList(ArrayList para, int type)
		{
			if (this.recommandList == null || type == 2)
			{
				this.recommandList = new List<OnlineCharBaseInfo>();
			}
			if (type == 0 || type == 2)
			{
				for (int i = 0; i < para.Count; i++)
				{
					this.recommandList.Add(para[i] as OnlineCharBaseInfo);
				}
			}
			else if (type == 1)
			{
				long characterId = LobbyManager.Instance.userInfo.characterId;
				for (int j = 0; j < para.Count; j++)
				{
					ClientLogRecentBattleBean clientLogRecentBattleBean = para[j] as ClientLogRecentBattleBean;
					if (clientLogRecentBattleBean.charId != characterId)
					{
						if (LobbyManager.Instance.friendProxy.getFriendByCid(clientLogRecentBattleBean.charId) == null)
						{
							OnlineCharBaseInfo onlineCharBaseInfo = new OnlineCharBaseInfo();
							onlineCharBaseInfo.charName = clientLogRecentBattleBean.characterName;
							onlineCharBaseInfo.cid = clientLogRecentBattleBean.charId;
							if (clientLogRecentBattleBean.lv == 0)
							{
								onlineCharBaseInfo.lv = 1;
							}
							else
							{
								onlineCharBaseInfo.lv = clientLogRecentBattleBean.lv;
							}
							onlineCharBaseInfo.priority = -1;
							this.recommandList.Add(onlineCharBaseInfo);
						}
					}
				}
			}
			this.refreshRecommand();
		}

		/// <summary>
		/// Rebuilds the recommendation rows at 88 units each, with a minimum content height of 365.
		/// For example, 3 entries give 264, which is raised to 365; 5 entries give 440.
		/// </summary>
		private void refreshRecommand()
		{
			this.cleaeRecommandObjectList();
			this.RecommendItem.SetActive(true);
			RectTransform component = this.RecommendItem.transform.parent.GetComponent<RectTransform>();
			int rowHeight = 88;
			float contentHeight = 365f;
			if ((float)(rowHeight * this.recommandList.Count) > contentHeight)
			{
				contentHeight = (float)(rowHeight * this.recommandList.Count);
			}
			component.sizeDelta = new Vector2(607f, contentHeight);
			for (int i = 0; i < this.recommandList.Count; i++)
			{
				GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.RecommendItem);
				this.reObjectList.Add(gameObject);
				RectTransform component2 = gameObject.GetComponent<RectTransform>();
				component2.SetParent(component);
				component2.localScale = Vector3.one;
				component2.anchoredPosition3D = new Vector3(0f, -(float)i * rowHeight, 0f);
				OnlineCharBaseInfo onlineCharBaseInfo = this.recommandList[i];
				component2.Find("Name").GetComponent<Text>().text = onlineCharBaseInfo.charName;
				component2.Find("lvText").GetComponent<Text>().text = "Lv." + onlineCharBaseInfo.lv;
				// RecommendReason is indexed by priority plus one, so priority -1 from a
				// recent-battle entry picks index 0 and priority 7 picks index 8, the last entry.
				component2.Find("Reason").GetComponent<Text>().text = this.RecommendReason[onlineCharBaseInfo.priority + 1];
				Button addbtn = component2.Find("addBtn").GetComponent<Button>();
				Button component3 = component2.Find("talkBtn").GetComponent<Button>();
				int tempID = onlineCharBaseInfo.cid;
				string tempName = onlineCharBaseInfo.charName;
				addbtn.onClick.AddListener(delegate()
				{
					this.applyCreateFriend(tempID, addbtn.gameObject);
				});
				component3.onClick.AddListener(delegate()
				{
					this.talk2Friend(tempID, tempName);
				});
				// The press effect type is looked up by name and attached to both row buttons.
				Type assemblyType = AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.UI.PressDownEffect");
				addbtn.gameObject.AddComponent(assemblyType);
				component3.gameObject.AddComponent(assemblyType);
			}
			this.RecommendItem.SetActive(false);
		}

		private void drag()
		{
			this.Scene.drag();
		}

		/// <summary>
		/// Turns the avatar about Y by the opposite of the horizontal drag. For example, a yaw of
		/// 90 and a drag x of 10 give a yaw of 80.
		/// </summary>
		private void spinfree(Vector2 vc2)
		{
			float y = this.Scene.AvatarDjd.transform.rotation.eulerAngles.y;
			Quaternion rotation = Quaternion.Euler(0f, y - vc2.x, 0f);
			this.Scene.AvatarDjd.transform.rotation = rotation;
		}

		private void cleaeRecommandObjectList()
		{
			foreach (GameObject gameObject in this.reObjectList)
			{
				UnityEngine.Object.Destroy(gameObject);
			}
			this.reObjectList.Clear();
		}

		/// <summary>
		/// Updates tabs 1 to 3 only, because index 0 of TabImg and TabText is never filled. The
		/// selected tab shows its image and a white label; the others use a blue tint.
		/// </summary>
		private void showTab()
		{
			for (int i = 1; i <= 3; i++)
			{
				this.TabImg[i].enabled = (i == this.tabIndex);
				if (i == this.tabIndex)
				{
					this.TabText[i].color = new Color(1f, 1f, 1f);
				}
				else
				{
					this.TabText[i].color = new Color(0.45490196f, 0.6392157f, 0.8392157f);
				}
			}
		}

		/// <summary>
		/// Called by InvokeRepeating from Start; the reply arrives as onGetOnlineFriend.
		/// </summary>
		private void getOnlineFriend()
		{
			LobbyManager.Instance.callRemote("getOnlineFriend", null);
		}

		/// <summary>
		/// para is a flat list of pairs: cid, then state. Every friend is first marked offline,
		/// then each listed one is marked online, with state 2 meaning in a game server. For
		/// example, [101, 2, 205, 1] makes 101 online in a game server and 205 online outside one.
		/// The list is then redrawn, reusing rows when possible.
		/// </summary>
		private void changeFriendState(ArrayList para)
		{
			Dictionary<int, CommonCharInfo> friendsList = LobbyManager.Instance.friendProxy.friendsList;
			foreach (KeyValuePair<int, CommonCharInfo> keyValuePair in friendsList)
			{
				keyValuePair.Value.isOnline = false;
			}
			for (int i = 0; i < para.Count; i++)
			{
				int cid = (int)para[i];
				i++;
				int state = (int)para[i];
				if (state == 2)
				{
					friendsList[cid].inGameServer = true;
				}
				else
				{
					friendsList[cid].inGameServer = false;
				}
				friendsList[cid].isOnline = true;
			}
			this.drawFriends(false);
		}

		/// <summary>
		/// Shows the red popup for codes 1 to 8. Other codes show nothing, although the popup
		/// position is still set.
		/// </summary>
		private void addFriendError(int code)
		{
			CommonManager.Instance.setPopWordYW(-100f, 600f);
			switch (code)
			{
			case 1:
				CommonManager.Instance.popWord(FriendMessage.ERROR_MESSAGE, "red", 2f);
				return;
			case 2:
				CommonManager.Instance.popWord(FriendMessage.ERROR_ALREADY_SEND_APPLYA_MESSAGE, "red", 2f);
				return;
			case 3:
				CommonManager.Instance.popWord(FriendMessage.ERROR_BE_BLACK_MESSAGE, "red", 2f);
				return;
			case 4:
				CommonManager.Instance.popWord(FriendMessage.ERROR_ALREADY_FRIEND_MESSAGE, "red", 2f);
				return;
			case 5:
				CommonManager.Instance.popWord(FriendMessage.ERROR_MAX_FRIEND_MESSAGE, "red", 2f);
				return;
			case 6:
				CommonManager.Instance.popWord(FriendMessage.ERROR_MAX_BLACK_MESSAGE, "red", 2f);
				return;
			case 7:
				CommonManager.Instance.popWord(FriendMessage.ERROR_OTHER_MAX_FRIEND_MESSAGE, "red", 2f);
				return;
			case 8:
				CommonManager.Instance.popWord(FriendMessage.ERROR_ADD_MYSELF_MESSAGE, "red", 2f);
				return;
			default:
				return;
			}
		}

		/// <summary>
		/// Routes server and app events by name. updateFriendMail always refreshes the red point
		/// but redraws only while tab 2 is open, and FriendsListChange redraws only on tab 1.
		/// </summary>
		private void eventHandler(string name, object para)
		{
			if (name == "onSearchCharacterByName")
			{
				this.showSearchResult(para as CommonCharInfo);
				return;
			}
			if (name == "onGetOnlineFriend")
			{
				this.changeFriendState(para as ArrayList);
				return;
			}
			if (name == "onFriendMessage")
			{
				this.addFriendError((int)para);
				return;
			}
			if (name == "updateFriendMail")
			{
				this.FriendApplyRedPoint();
				if (this.tabIndex == 2)
				{
					CommonManager.Instance.closeLoading();
					this.drawApplyPanel();
					return;
				}
			}
			else
			{
				if (name == "FriendsListChange")
				{
					if (this.tabIndex == 1)
					{
						this.drawFriends(true);
						return;
					}
				}
				else
				{
					if (name == "onShowRecommandFriend")
					{
						this.addRecommandList(para as ArrayList, 0);
						return;
					}
					if (name == "onRefreshRecommandFriend")
					{
						this.addRecommandList(para as ArrayList, 2);
						return;
					}
					if (name == "onShowLogRecentBattleBean")
					{
						this.addRecommandList(para as ArrayList, 1);
						return;
					}
					if (name == "onFollowUser")
					{
						this.onFollowUser(para as ArrayList);
						return;
					}
					if (name == "callBackGetCommonCharInfo")
					{
						this.talk2Friend((int)para, "");
					}
				}
			}
		}

		private void talk2Someone()
		{
		}

		/// <summary>
		/// Plays the exit animation and sound, switches the scene to the Idle state, and shows a
		/// loading overlay of up to 10 s.
		/// </summary>
		private void gotoLobby()
		{
			this.animator.SetTrigger("exit");
			this.Scene.playBtnSound(BtnSounds.Back);
			this.Scene.GotoUISync(LobbyState.Idle, 0f, false);
			CommonManager.Instance.openLoading(10f);
		}

		/// <summary>
		/// Closes any loading overlay and removes the subscription made in Awake, so the event
		/// source stops calling into a destroyed component.
		/// </summary>
		public void OnDestroy()
		{
			CommonManager.Instance.closeLoading();
			EventManager.Instance.Event -= this.eventHandler;
		}

		/// <summary>
		/// Shows the red point on the applications tab while the mail proxy holds any friend mail.
		/// </summary>
		private void FriendApplyRedPoint()
		{
			Debug.Log("XXXXXXXXXXXXXXXXX4");
			GameObject gameObject = TabBtn2.transform.Find("redPoint").gameObject;
			Debug.Log("XXXXXXXXXXXXXXXXX5");
			if (LobbyManager.Instance.mailProxy.getFriendMail().Count > 0)
			{
				gameObject.SetActive(true);
			}
			else
			{
				gameObject.SetActive(false);
			}
			Debug.Log("XXXXXXXXXXXXXXXXX6");
		}

		public LobbyScene Scene;

		private Button exitButton;

		private GameObject baglist;

		private Button TabBtn1;

		private Button TabBtn2;

		private Button TabBtn3;

		private Button TabBtn4;

		/// <summary>
		/// 1 is the friend list, 2 is applications and 3 is add friend; refreshall reads it to pick
		/// the panel.
		/// </summary>
		private int tabIndex;

		private Image[] TabImg = new Image[4];

		private Text[] TabText = new Text[4];

		private Transform friendPanel;

		private Text friendsNum;

		private ScrollRect friendsList;

		private GameObject FriendMenu;

		private GameObject showItem;

		/// <summary>
		/// Friend ids in display order, online first; rebuilt on each drawFriends.
		/// </summary>
		private List<int> friendsKeys;

		/// <summary>
		/// Friend row clones, index-aligned with friendsKeys for reuse when create is false.
		/// </summary>
		private List<GameObject> itemCanvasList;

		private Transform addFriendsPanel;

		/// <summary>
		/// Null until the first recommendation reply arrives; drawAddSearch uses that to request
		/// recommendations only once.
		/// </summary>
		private List<OnlineCharBaseInfo> recommandList;

		private InputField inputName;

		private Button searchBtn;

		private Transform searchResult;

		private Text resultText;

		private Button addsearchF;

		private Button talkSearch;

		/// <summary>
		/// Its enabled state also serves as the search button's mode flag, which searchBtnClick
		/// reads.
		/// </summary>
		private Text SearchImg;

		private Text ChangeListImg;

		private GameObject RecommendTitle;

		private GameObject RecommendList;

		private GameObject RecommendItem;

		private Transform applyPanel;

		private Transform applyScrollRect;

		private GameObject applySample;

		private int applyFriendsCount = 0;

		private List<GameObject> applyObjectList = new List<GameObject>();

		private int addFriendState = 0;

		/// <summary>
		/// Indexed by priority plus one in refreshRecommand.
		/// </summary>
		private string[] RecommendReason = new string[]
		{
			"并肩作战",
			"成功救助",
			"治疗支持",
			"曾并肩战斗的战队战友",
			"联赛中组队战斗",
			"联赛中同阵营战斗",
			"曾共同奋战挑战模式",
			"军衔等级相同",
			"目前在线"
		};

		private List<GameObject> reObjectList = new List<GameObject>();

		public float speed = 300f;

		private GameObject titles;

		private GameObject friendsadd;

		private Animator animator;

		/// <summary>
		/// True only after the 0.1 s delay in showFriendMenu; Update reads it to close the menu.
		/// </summary>
		private bool FriendMenuIsActive;

		/// <summary>
		/// Set by showFriendMenu; read by the menu's talk, follow and delete actions.
		/// </summary>
		private int clickFriendCid;

		/// <summary>
		/// Set by showSearchResult and cleared by drawAddSearch; calladdFriend does nothing while
		/// it is null.
		/// </summary>
		private CommonCharInfo SearchFriendResult;

		private DragEventHandler dragHandler;
	}
}
