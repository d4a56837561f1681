/*
 * Runs a team panel with two tabs: the member list and the list of applications to join. Awake
 * finds the UI children by name, wires the buttons and subscribes eventHandler to EventManager;
 * OnDestroy removes that subscription. User actions send remote calls through
 * LobbyManager.callRemote, and the server's answers return as named events to eventHandler, which
 * updates teamProxy's data and redraws. Both lists draw only about eight rows around the scroll
 * offset into a few reused child slots. currentUserBean is set when a member's action menu opens,
 * and the job, kick and leader handlers later act on it.
 */
using UnityEngine;
using UnityEngine.Events;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using SSJJ;
using SSJJ.Model;
using SSJJ.Utility;
using SSJJ.Manager;

using Loader;
using common.net;

using SSJJ.Sound;


namespace SSJJ.Lobby
{

     public  class TeamMembersUI : MonoBehaviour
    {

        /// <summary>
        /// World-space y of the member scroll view, read once in Awake. DrawMemberInfo compares a
        /// row button's y with it to decide where to place the action board.
        /// </summary>
        float svY = 0f;
        Transform mainTransform;
        GameObject memberPanel;
        GameObject applyPanel;
        GameObject expandTeam;
        Button memberButton;
        Button applyButton;
        Text onlineText;
        //memberlist
        Transform memberListFrame;
        /// <summary>
        /// Template row. It is the first child of the member content, so it also serves as list
        /// slot 0 and is cloned when more slots are needed.
        /// </summary>
        GameObject memberItem;
        Button exitTeamButton;
        Button expandButton;
        /// <summary>
        /// Full-size overlay holding the action board. A click on the overlay hides it, and SetMenu
        /// shows it.
        /// </summary>
        GameObject menu;
        Transform broad;
        Button job1Button;
        Button job3Button;
        Button job4Button;
        Button job6Button;
        Button expelButton;

        //applylist
        Transform applyListFrame;
        GameObject applyItem;
        Button allAgreeButton;
        Button allRefuseButton;

        /// <summary>
        /// Shared team state from LobbyManager: clientTeamBean (team size and limit),
        /// clientTeamUserBean (the local player) and teamMemberList. Some reply handlers edit these
        /// objects directly.
        /// </summary>
        TeamProxy teamProxy;
        Text sizeText;
        Dropdown memberDropdown;
        Text costText;
        /// <summary>
        /// Returns the localized text for a numeric string id.
        /// </summary>
        string getString(int id)
        {
            return Loader.LanguageManager.GetString(id);
        }

        /// <summary>
        /// Sprites for the two tab buttons, swapped by HighLightButton and CommonButton. They must
        /// be loaded before the first SwitchPanel call.
        /// </summary>
        Sprite selectedSprite;
        Sprite commonSprite;

        /// <summary>
        /// Member whose action menu was opened last, and the Title text of that member's row.
        /// SetJob, KickOutTeam and the changePosition, kickOutTeam and changeTeamleader replies all
        /// read currentUserBean, so the prestige button must set it before any of them runs.
        /// </summary>
        ClientTeamUserBean currentUserBean;
        Text currentUserJobText;


        /// <summary>
        /// Local copy of pending applications. The team_getApplyList reply fills it, a successful
        /// single approval or refusal removes one entry, and the bulk buttons clear it.
        /// </summary>
        List<TeamApplyBean> applyList = new List<TeamApplyBean>();
        /// <summary>
        /// Application id mapped to the status sent (0 refuse, 1 agree). team_allowJoinTeam replies
        /// whose id is not a key here are ignored.
        /// </summary>
        Dictionary<int, int> handleApplyDictionary = new Dictionary<int, int>();

        /// <summary>
        /// First visible row drawn last time in the apply list. It starts at -100, which differs
        /// from the row index of an unscrolled list (0), so the first unforced call still draws.
        /// </summary>
        int lastRowIndex2 = -100;//处于一开始所在的行
        /// <summary>
        /// Set once the player has left the team. The disband handler checks it so that
        /// team_switchUI is raised only once.
        /// </summary>
        private bool isDisbandTeam = false;
        /// <summary>
        /// Wraps text in a Unity rich-text color tag. The color is hex without '#'; for example
        /// ("5", "41DD63FF") returns "&lt;color=#41DD63FF&gt;5&lt;/color&gt;".
        /// </summary>
        string richText_color(string text, string color)
        {
            text = "<color=#" + color + ">" + text + "</color>";
            return text;
        }

        /// <summary>
        /// Public tuning values: para1 is added to each row's y position and para2 to the height of
        /// the list content.
        /// </summary>
        public float para1 = -45;
        public float para2 = -70;
        private float offsetX = 985f;
        /// <summary>
        /// Row height in pixels. It is used both to turn the scroll offset into a row index and to
        /// space the rows.
        /// </summary>
        private float offsetY = 80f;

        /// <summary>
        /// Every child is found by its path or name, so renaming objects in the hierarchy breaks
        /// this lookup. teamProxy is read first because the listeners and the final SwitchPanel
        /// call use it.
        /// </summary>
        void Awake()
        {
            teamProxy = LobbyManager.Instance.teamProxy;
            mainTransform = transform.FindChild("Main");
            memberPanel = mainTransform.FindChild("MemberPanel").gameObject;
            applyPanel = mainTransform.FindChild("ApplyPanel").gameObject;
            expandTeam = mainTransform.FindChild("ExpandTeam").gameObject;
            // The expand dialog's listeners are wired while it is still active, and then the
            // dialog is hidden until the expand button opens it.
            InitExpandTeam();

            expandTeam.SetActive(false);

            memberButton = mainTransform.FindChild("MemberListButton").GetComponent<Button>();
            memberButton.onClick.AddListener(() => SwitchPanel(memberButton.gameObject));

            applyButton = mainTransform.FindChild("ApplyListButton").GetComponent<Button>();
            applyButton.onClick.AddListener(() => SwitchPanel(applyButton.gameObject));

            onlineText = mainTransform.FindChild("OnlineInfo").GetComponent<Text>();


            #region memberInfo

            // Content transform of the member scroll view (first child of its first child). The
            // list code reads its anchored y as the scroll offset.
            memberListFrame = memberPanel.transform.FindChild("Scroll View").GetChild(0).GetChild(0);
            memberPanel.transform.FindChild("Scroll View").GetComponent<ScrollRect>().onValueChanged.AddListener(this.onMemberScroll);
            svY = memberPanel.transform.FindChild("Scroll View").transform.position.y;


            memberItem = memberListFrame.GetChild(0).gameObject;

            exitTeamButton = memberPanel.transform.FindChild("ExitTeamButton").GetComponent<Button>();

            expandButton = memberPanel.transform.FindChild("ExpandButton").GetComponent<Button>();
            // 500 is the team size cap. At or above it, the click only shows a notice and the
            // expand dialog stays closed.
            expandButton.onClick.AddListener(() =>
            {
                if (teamProxy.clientTeamBean.mNumberLimit >= 500)
                {

                    CommonManager.Instance.openNotify(getString(3641));
                    return;
                }
                expandTeam.SetActive(true);
                ShowExpandTeam();
            }
            );

            #region menu
            menu = memberPanel.transform.FindChild("Menu").gameObject;
            menu.SetActive(false);
            // A click anywhere on the overlay closes the menu without taking any action.
            UGUIEventListener.Get(menu).onClick = (go) =>
            {
                menu.SetActive(false);
            };

            broad = menu.transform.GetChild(0);
            job1Button = broad.FindChild("Button0").GetComponent<Button>();
            // Making someone flag 1 asks for confirmation first. Buttons 1 to 3 set flags 3, 4 and
            // 6 at once.
            job1Button.onClick.AddListener(() =>
            {
                string str = getString(3642);
                CommonManager.Instance.open2ButtonPanel(str, getString(1747), getString(316), () =>
                {
                    SetJob(currentUserBean.charId, 1);
                    close2ButtonPanel();
                },
                () => close2ButtonPanel());
            }
            );
            job3Button = broad.FindChild("Button1").GetComponent<Button>();
            job3Button.onClick.AddListener(() => SetJob(currentUserBean.charId, 3));
            job4Button = broad.FindChild("Button2").GetComponent<Button>();
            job4Button.onClick.AddListener(() => SetJob(currentUserBean.charId, 4));
            job6Button = broad.FindChild("Button3").GetComponent<Button>();
            job6Button.onClick.AddListener(() => SetJob(currentUserBean.charId, 6));
            expelButton = broad.FindChild("Button4").GetComponent<Button>();
            // The menu is hidden before the confirmation dialog opens. KickOutTeam runs only on
            // confirm.
            expelButton.onClick.AddListener(() =>
            {
                menu.SetActive(false);
                string str = getString(3643);
                CommonManager.Instance.open2ButtonPanel(str, getString(1747), getString(316), () =>
                {
                    KickOutTeam(currentUserBean.charId);
                    close2ButtonPanel();
                },
                () => close2ButtonPanel());

            }
            );
            #endregion

            #endregion

            #region applyInfo

            applyListFrame = applyPanel.transform.FindChild("Scroll View").GetChild(0).GetChild(0);
            applyPanel.transform.FindChild("Scroll View").GetComponent<ScrollRect>().onValueChanged.AddListener(this.onApplyScroll);

            applyItem = applyListFrame.GetChild(0).gameObject;
            applyItem.SetActive(false);

            allAgreeButton = applyPanel.transform.FindChild("AllAgreeButton").GetComponent<Button>();
            // Sends the bulk decision (1 agree, 0 refuse). The local list is then cleared without
            // waiting for the reply and redrawn with force, which hides every row.
            allAgreeButton.onClick.AddListener(() =>
             {
                 allowAllJoinTeam(1);
                 applyList.Clear();
                 ShowApplyList(true);
             }
            );
            allRefuseButton = applyPanel.transform.FindChild("AllRefuseButton").GetComponent<Button>();
            allRefuseButton.onClick.AddListener(() =>
            {
                allowAllJoinTeam(0);
                applyList.Clear();
                ShowApplyList(true);
            }
            );

            selectedSprite = AssetManager.GetSprite("Scenes/scene_lobby_asset", "secondbutton_selected");
            commonSprite = AssetManager.GetSprite("Scenes/scene_lobby_asset", "secondbutton_common");

            #endregion

            // Opens the member tab by default, which also draws the member list.
            SwitchPanel(memberButton.gameObject);

            ShowOnlineInfo();
            // Matched by the unsubscribe in OnDestroy, so the handler does not outlive the panel.
            EventManager.Instance.Event += eventHandler;
        }


        /// <summary>
        /// Sends one status value for all pending applications.
        /// </summary>
        void allowAllJoinTeam(int status)
        {
            ArrayList aList = new ArrayList();
            aList.Add(status);
            LobbyManager.Instance.callRemote("allowAllJoinTeam", aList);
        }




        private void close2ButtonPanel()
        {
            CommonManager.Instance.close2ButtonPanel();
        }

        /// <summary>
        /// Opens a 5-second loading overlay that the reply handler closes. Flag 1 sends
        /// changeTeamleader with the target id, and only when the local player holds flag 1. Any
        /// other flag sends changePosition with the id and the flag. The requested flag is kept in
        /// currentSetJobFlag so the team_changePosition reply can apply it locally.
        /// </summary>
        void SetJob(int cid, int jobFlag)
        {
            CommonManager.Instance.openLoading(5.0f);
            if (jobFlag == 1)
            {
                if (teamProxy.clientTeamUserBean.jobFlag == 1)
                {
                    ArrayList aList = new ArrayList();
                    aList.Add(cid);
                    LobbyManager.Instance.callRemote("changeTeamleader", aList);
                }
            }
            else
            {
                ArrayList aList = new ArrayList();
                aList.Add(cid);
                aList.Add(jobFlag);
                LobbyManager.Instance.callRemote("changePosition", aList);
            }

            currentSetJobFlag = jobFlag;
            menu.SetActive(false);
        }

        /// <summary>
        /// Flag last requested by SetJob. It is copied onto currentUserBean when
        /// team_changePosition returns 1.
        /// </summary>
        int currentSetJobFlag = 0;

        /// <summary>
        /// Sends kickOutTeam for the given character id. The answer arrives as team_kickOutTeam.
        /// </summary>
        void KickOutTeam(int cid)
        {
            CommonManager.Instance.openLoading(5.0f);
            ArrayList aList = new ArrayList();
            aList.Add(cid);
            LobbyManager.Instance.callRemote("kickOutTeam", aList);
        }

        /// <summary>
        /// Dropdown index 0 to 3 maps to adding 1, 10, 50 or 100 members. The cost label shows the
        /// same number followed by a localized unit.
        /// </summary>
        void InitExpandTeam()
        {

            expandTeam.transform.FindChild("Panel/CloseButton").GetComponent<Button>().onClick.AddListener(() => expandTeam.SetActive(false));
            sizeText = expandTeam.transform.FindChild("Panel/SizeText").GetComponent<Text>();
            memberDropdown = expandTeam.transform.FindChild("Panel/AddMember").GetComponentInChildren<Dropdown>();
            // The listener uses costText, which is assigned a few lines below. This works because
            // the listener runs only on later value changes.
            memberDropdown.onValueChanged.AddListener((int value) =>
            {
                string text = "";
                switch (value)
                {
                    case 0: text = "1"; break;
                    case 1: text = "10"; break;
                    case 2: text = "50"; break;
                    case 3: text = "100"; break;
                }
                costText.text = text + getString(2686);

            }
            );

            costText = expandTeam.transform.FindChild("Panel/Cost/Text").GetComponent<Text>();
            costText.text = 1 + getString(2686);

            // Maps the current index to a member count with the same table and asks teamProxy to
            // expand. The dialog stays open, and the team_extendTeam event refreshes it.
            expandTeam.transform.FindChild("Panel/ComfireButton").GetComponent<Button>().onClick.AddListener(() =>
                {
                    int member = 0;
                    switch (memberDropdown.value)
                    {
                        case 0: member = 1; break;
                        case 1: member = 10; break;
                        case 2: member = 50; break;
                        case 3: member = 100; break;
                    }
                    teamProxy.ExpandTeam(member);
                }
            );
            expandTeam.transform.FindChild("Panel/CancelButton").GetComponent<Button>().onClick.AddListener(() => expandTeam.SetActive(false));

        }

        /// <summary>
        /// sheng is the room left under the 500 cap, and each size is offered only if it fits.
        /// Because the options drop off from the large end, indices 0 to k still match the confirm
        /// button's table. Example: a limit of 460 gives sheng 40, so only "1人" and "10人" are
        /// listed, and index 1 means 10.
        /// </summary>
        void ShowExpandTeam()
        {
            int sheng = 500 - teamProxy.clientTeamBean.mNumberLimit;
            List<string> list = new List<string>();
            memberDropdown.ClearOptions();
            if (!(sheng < 1))
            {
                list.Add("1人");
            }
            if (!(sheng < 10))
            {
                list.Add("10人");
            }
            if (!(sheng < 50))
            {
                list.Add("50人");
            }
            if (!(sheng < 100))
            {
                list.Add("100人");
            }

            memberDropdown.AddOptions(list);
            // Label shows the current limit against the cap, for example "460/500" in the
            // highlight color.
            sizeText.text = getString(3644) + richText_color(teamProxy.clientTeamBean.mNumberLimit + "/500", "FDF881FF");
        }

        /// <summary>
        /// Resets both tabs to the common look and hides both panels, then picks the tab by the
        /// clicked object's name, which must be "MemberListButton" or "ApplyListButton". The member
        /// tab draws at once. The apply tab only requests the list, and drawing waits for the
        /// team_getApplyList reply.
        /// </summary>
        void SwitchPanel(GameObject go)
        {
            CommonButton(memberButton.gameObject);
            CommonButton(applyButton.gameObject);
            memberPanel.SetActive(false);
            applyPanel.SetActive(false);
            switch (go.name)
            {
                case "MemberListButton":
                    HighLightButton(memberButton.gameObject);
                    memberPanel.SetActive(true);
                    ShowTeamMemberPanel();
                    break;
                case "ApplyListButton":
                    HighLightButton(applyButton.gameObject);
                    applyPanel.SetActive(true);
                    GetApplyList();
                    break;
            }
        }




        /// <summary>
        /// TakeWhile counts the entries before the first match, which is the match's index.
        /// Example: ids [7, 9, 4] with id 9 give index 1.
        /// </summary>
        void removeApplyListById(int id)
        {
            int Index = applyList.TakeWhile(x => x.id != id).Count();
            applyList.RemoveAt(Index);
        }


        /// <summary>
        /// Dispatches on the event name. For server replies, args is an APC whose parameters[0]
        /// holds the result code, or the list in the case of getApplyList.
        /// </summary>
        void eventHandler(string name, object args)
        {
            if (name == "team_getApplyList")
            {
                CommonManager.Instance.openLoading(5.0f);

                // parameters[0] is an ArrayList, and each element is cast to TeamApplyBean as it
                // is copied.
                APC pkg = args as APC;
                ArrayList listStr = pkg.parameters[0] as ArrayList;

                applyList.Clear();
                foreach (TeamApplyBean bean in listStr)
                {
                    applyList.Add(bean);
                }

                ShowApplyPanel();

                CommonManager.Instance.closeLoading();
            }
            // Rebuilds the expand options and the online/size line after the limit changes, even
            // when the expand dialog is closed.
            if (name == "team_extendTeam")
            {
                ShowExpandTeam();
                ShowOnlineInfo();
            }
            // Answer to the getCommonCharInfo request sent by Chat. args is a character id, and
            // Chat is run again for it with an empty name.
            if (name == "callBackGetCommonCharInfo")
            {
                Chat((int)args, "");
            }

            // parameters[1] is matched against the handleApplyDictionary keys, which are
            // application ids recorded by DrawApplyItem. On code 1 the entry leaves both the list
            // and the dictionary and the list is redrawn. Other codes only show a message, and the
            // dictionary entry stays.
            if (name == "team_allowJoinTeam")
            {

                APC pkg = args as APC;
                int retCode = (int)pkg.parameters[0];
                int charId = (int)pkg.parameters[1];
                if (!handleApplyDictionary.ContainsKey(charId))
                {
                    return;
                }
                if (retCode == 1)
                {

                    removeApplyListById(charId);
                    handleApplyDictionary.Remove(charId);
                    ShowApplyList(true);
                }
                else
                {
                    CommonManager.Instance.openNotify(teamProxy.GetAgreeJoinTeamRetStrByCode(retCode));
                }
            }

            // On code 1 the requested flag is stored on the cached member, and the row's Title
            // text saved when the menu opened is updated. Other codes show the matching error
            // text.
            if (name == "team_changePosition")
            {
                CommonManager.Instance.closeLoading();
                APC pkg = args as APC;
                int retCode = (int)pkg.parameters[0];
                if (retCode == 1)
                {
                    currentUserBean.jobFlag = currentSetJobFlag;
                    currentUserJobText.text = teamProxy.GetJobByUserFlag(currentUserBean.jobFlag);

                    return;
                }

                CommonManager.Instance.openNotify(teamProxy.GetJobFlagRetStrByCode(retCode));

            }

            // On code 1 the cached member is removed from the shared member list, and the list is
            // redrawn with force so the remaining rows move up. Other codes are only logged.
            if (name == "team_kickOutTeam")
            {
                CommonManager.Instance.closeLoading();
                APC pkg = args as APC;
                int retCode = (int)pkg.parameters[0];

                if (retCode == 1)
                {
                    if (teamProxy.teamMemberList.Contains(currentUserBean))
                    {
                        teamProxy.teamMemberList.Remove(currentUserBean);
                        ShowTeamMemberInfo(true);
                    }


                    return;
                }
                Debug.LogError("======team_kickOutTeam=retCode=" + retCode);
            }

            // Code 1 switches to the no-team UI once, guarded by isDisbandTeam. Code -2 shows a
            // notice. Other codes do nothing beyond closing the loading overlay.
            if (name == "team_disbandTeam")
            {
                CommonManager.Instance.closeLoading();
                APC pkg = args as APC;
                int retCode = (int)pkg.parameters[0];
                if (retCode == 1)
                {
                    if (!isDisbandTeam)
                    {
                        isDisbandTeam = true;
                        teamProxy.CurrentUI = "NoTeamUI";
                        EventManager.Instance.RaiseEvent("team_switchUI", null);
                    }
                }
                else if (retCode == -2)
                {
                    CommonManager.Instance.openNotify(getString(3645));
                }
            }

            // Leaving also marks isDisbandTeam, so a later disband reply does not raise
            // team_switchUI a second time.
            if (name == "team_quitTeam")
            {
                CommonManager.Instance.closeLoading();

                APC pkg = args as APC;
                int retCode = (int)pkg.parameters[0];
                if (retCode == 1)
                {
                    isDisbandTeam = true;
                    teamProxy.CurrentUI = "NoTeamUI";
                    EventManager.Instance.RaiseEvent("team_switchUI", null);
                }
            }


            // Success here is code 2. The target member becomes flag 1 and the local player
            // becomes flag 6, both in clientTeamUserBean and in the local player's entry in
            // teamMemberList, found by charId. SwitchPanel then redraws the members and relabels
            // the exit button for the new role.
            if (name == "team_changeTeamleader")
            {
                CommonManager.Instance.closeLoading();
                APC pkg = args as APC;
                int retCode = (int)pkg.parameters[0];

                if (retCode == 2)
                {
                    currentUserBean.jobFlag = 1;
                    teamProxy.clientTeamUserBean.jobFlag = 6;
                    for (int i = 0; i < teamProxy.teamMemberList.Count; i++)
                    {
                        if (teamProxy.teamMemberList[i].charId == teamProxy.clientTeamUserBean.charId)
                        {
                            teamProxy.teamMemberList[i].jobFlag = 6;
                            break;
                        }
                    }
                    SwitchPanel(memberButton.gameObject);
                }
            }
        }

        /// <summary>
        /// Draws the rows, then shows the bulk agree and refuse buttons only for a local player
        /// with flag 1 or 3.
        /// </summary>
        void ShowApplyPanel()
        {
            ShowApplyList(true);

            if (teamProxy.clientTeamUserBean.jobFlag == 1
                || teamProxy.clientTeamUserBean.jobFlag == 3)
            {
                allRefuseButton.gameObject.SetActive(true);
                allAgreeButton.gameObject.SetActive(true);
            }
            else
            {
                allRefuseButton.gameObject.SetActive(false);
                allAgreeButton.gameObject.SetActive(false);
            }

        }

        private void onApplyScroll(Vector2 value)
        {
            ShowApplyList();
        }

        /// <summary>
        /// Only rows near the scroll offset are drawn. rowIndex = content y / 80; for example, y
        /// 250 gives row 3, so entries 3 to 10 (eight rows) are placed. An entry's slot is its
        /// index mod 9, so nine children cycle as the view scrolls. Without force, the method
        /// returns early when the row index has not changed since the last call.
        /// </summary>
        void ShowApplyList(bool force = false)
        {
            int count = 0;
            float absX = (((RectTransform)applyListFrame).anchoredPosition3D).y;
            int rowIndex = (int)(absX / offsetY);
            if (rowIndex != lastRowIndex2 || force)
            {
                lastRowIndex2 = rowIndex;
            }
            else
            { return; }
            foreach (TeamApplyBean bean in applyList)
            {
                count++;
                int con = count - 1;
                int idx = (count - 1) % 9;
                // Skipped entries are still counted, so count ends equal to the list length and
                // sets the content height.
                if (con < rowIndex || con > rowIndex + 7)
                {
                    continue;
                }
                GameObject go = null;
                Transform tran = null;
                // Reuses the child at slot idx when it exists. Otherwise it clones the template
                // under the content at unit scale.
                if (applyListFrame.childCount > idx)
                {
                    tran = applyListFrame.GetChild(idx);
                    go = tran.gameObject;
                    go.SetActive(true);
                }
                else
                {
                    go = Instantiate(applyItem.gameObject) as GameObject;
                    tran = go.transform;
                    tran.SetParent(applyListFrame);
                    tran.localScale = Vector3.one;
                    tran.gameObject.SetActive(true);
                }
                ((RectTransform)tran).anchoredPosition3D = new Vector3(495f, (count - 1) * (-offsetY) + para1, 0);
                // The slot's name marks which entry it last showed. A slot already marked for this
                // entry is left as drawn unless forced. Otherwise it is renamed and redrawn.
                if (go.name == bean.ToString() && !force)
                    continue;

                go.name = bean.ToString();

                if (go.name == bean.id.ToString() && !force)
                    continue;
                go.name = bean.id.ToString();

                DrawApplyItem(go, bean);
            }

            ((RectTransform)applyListFrame).sizeDelta = new Vector3(990f, (count + 1) * (offsetY) + para2);
            // Children at index count and above are hidden and moved far off-screen. This only
            // hides anything when the list has fewer entries than there are slots.
            for (int j = count; j < applyListFrame.childCount; j++)
            {
                applyListFrame.GetChild(j).gameObject.SetActive(false);
                applyListFrame.GetChild(j).transform.localPosition = Vector3.one * 10000;
            }
        }





        /// <summary>
        /// The date comes from teamProxy.GetTime on the dateline text and is shown as year, month
        /// and day. The refuse and agree buttons appear only for a local player with flag 1 or 3.
        /// Their listeners are cleared first because slots are reused for other entries. Each click
        /// sends allowJoinTeam and records the application id, so that the matching reply is
        /// accepted by eventHandler.
        /// </summary>
        void DrawApplyItem(GameObject go, TeamApplyBean bean)
        {
            DateTime datetime = teamProxy.GetTime(bean.dateline.ToString());
            go.transform.FindChild("Time").GetComponent<Text>().text = string.Format("{0}年{1}月{2}日", datetime.Year, datetime.Month, datetime.Day);
            go.transform.FindChild("Name").GetComponent<Text>().text = bean.charName;
            go.transform.FindChild("Level").GetComponent<Text>().text = bean.lv.ToString();
            Button refuesButton = go.transform.FindChild("RefuseButton").GetComponent<Button>();
            Button agreeButton = go.transform.FindChild("AgreeButton").GetComponent<Button>();

            if (teamProxy.clientTeamUserBean.jobFlag == 1
                || teamProxy.clientTeamUserBean.jobFlag == 3)
            {
                refuesButton.gameObject.SetActive(true);
                agreeButton.gameObject.SetActive(true);

                refuesButton.onClick.RemoveAllListeners();
                refuesButton.onClick.AddListener(() =>
                {
                    AllowJoinTeam(bean.teamId, bean.id, 0);
                    handleApplyDictionary.Add(bean.id, 0);
                }
            );
                agreeButton.onClick.RemoveAllListeners();
                agreeButton.onClick.AddListener(() =>
                {
                    AllowJoinTeam(bean.teamId, bean.id, 1);
                    handleApplyDictionary.Add(bean.id, 1);
                }
               );
            }
            else
            {
                refuesButton.gameObject.SetActive(false);
                agreeButton.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Remote arguments, in order: team id, application id, status (0 refuse, 1 agree).
        /// </summary>
        void AllowJoinTeam(int teamId, int applyId, int status)
        {
            ArrayList aList = new ArrayList();
            aList.Add(teamId);
            aList.Add(applyId);
            aList.Add(status);

            LobbyManager.Instance.callRemote("allowJoinTeam", aList);
        }

        /// <summary>
        /// Requests the pending applications. The answer arrives as team_getApplyList.
        /// </summary>
        void GetApplyList()
        {
            LobbyManager.Instance.callRemote("getApplyList", null);
        }




        /// <summary>
        /// Redraws the member rows with force. The expand button turns grey at the 500 cap, but its
        /// click handler still runs and shows a notice. This runs on every switch to the member
        /// tab, so the exit button's listeners are cleared before one is added.
        /// </summary>
        void ShowTeamMemberPanel()
        {
            ShowTeamMemberInfo(true);
            if (teamProxy.clientTeamBean.mNumberLimit >= 500)
            {
                expandButton.image.sprite = AssetManager.GetSprite("Scenes/scene_common_asset", "BtnGrey");
            }
            else
            {
                expandButton.image.sprite = AssetManager.GetSprite("Scenes/scene_common_asset", "BtnYellow");
            }



            // A flag-1 player gets a disband flow, and everyone else gets a leave flow. Each flow
            // needs two confirmations before the remote call goes out, and the second dialog
            // replaces the first.
            if (teamProxy.clientTeamUserBean.jobFlag == 1)
            {
                exitTeamButton.GetComponentInChildren<Text>().text = getString(3646);
                exitTeamButton.onClick.RemoveAllListeners();
                exitTeamButton.onClick.AddListener(() =>
                {
                    string str1 = string.Format(getString(3647), teamProxy.clientTeamBean.name);
                    CommonManager.Instance.open2ButtonPanel(str1, getString(1747), getString(316), () =>
                    {
                        string str = getString(3648);
                        open2ButtonPanel(str, getString(1747), getString(316), () =>
                        {
                            CommonManager.Instance.openLoading(5.0f);
                            LobbyManager.Instance.callRemote("disbandTeam", null);
                            close2ButtonPanel();
                        }, close2ButtonPanel);
                    },
                    () => close2ButtonPanel());
                });
            }
            else
            {
                exitTeamButton.GetComponentInChildren<Text>().text = getString(3613);
                exitTeamButton.onClick.RemoveAllListeners();
                exitTeamButton.onClick.AddListener(() =>
                {
                    string str = string.Format(getString(3649));
                    CommonManager.Instance.open2ButtonPanel(str, getString(1747), getString(316), () =>
                    {
                        string str1 = getString(3650);
                        open2ButtonPanel(str1, getString(1747), getString(316), () =>
                        {
                            CommonManager.Instance.openLoading(5.0f);
                            LobbyManager.Instance.callRemote("quitTeam", null);
                            close2ButtonPanel();
                        }, close2ButtonPanel);
                    },
                    () => close2ButtonPanel());
                }
               );
            }
        }

        /// <summary>
        /// Passes straight through to CommonManager's two-button dialog.
        /// </summary>
        void open2ButtonPanel(string desc, string name1, string name2, UnityAction a1, UnityAction a2)
        {
            CommonManager.Instance.open2ButtonPanel(desc, name1, name2, a1, a2);
        }

        /// <summary>
        /// Counts members with status 1 and builds "label, online count/member count/limit". For
        /// example, 3 online out of 12 members with a limit of 50 shows "…3/12/50".
        /// </summary>
        void ShowOnlineInfo()
        {
            int total = 0;
            foreach (ClientTeamUserBean bean in teamProxy.teamMemberList)
            {
                if (bean.status == 1)
                {
                    total++;
                }
            }

            onlineText.text = richText_color(getString(3651), "BED7EEFF");
            onlineText.text += richText_color(total.ToString(), "41DD63FF");
            onlineText.text += "/" + teamProxy.clientTeamBean.mNumber + "/" + teamProxy.clientTeamBean.mNumberLimit;
        }

        /// <summary>
        /// Called on every scroll change. ShowTeamMemberInfo returns early unless the top row index
        /// has changed.
        /// </summary>
        private void onMemberScroll(Vector2 value)
        {
            ShowTeamMemberInfo();
        }



        /// <summary>
        /// Last first-visible row drawn in the member list. It starts at -100 for the same reason
        /// as lastRowIndex2.
        /// </summary>
        int lastRowIndex = -100;//处于一开始所在的行

        /// <summary>
        /// Uses the same windowed drawing as ShowApplyList (eight rows from rowIndex, nine reused
        /// slots, the same row height and offsets), here over teamProxy.teamMemberList.
        /// </summary>
        void ShowTeamMemberInfo(bool force = false)
        {
            int count = 0;
            float absX =   (((RectTransform)memberListFrame).anchoredPosition3D).y;
            int rowIndex = (int)(absX / offsetY);
            if (rowIndex != lastRowIndex || force)
            {
                lastRowIndex = rowIndex;
            }
            else
            { return; }

            foreach (ClientTeamUserBean bean in teamProxy.teamMemberList)
            {
                count++;
                int con = count - 1;
                int idx = (count - 1) % 9;
                if (con < rowIndex || con > rowIndex + 7)
                {
                    continue;
                }
                GameObject go = null;
                Transform tran = null;
                if (memberListFrame.childCount > idx)
                {
                    tran = memberListFrame.GetChild(idx);
                    go = tran.gameObject;
                    go.SetActive(true);
                }
                else
                {
                    go = Instantiate(memberItem.gameObject) as GameObject;
                    tran = go.transform;
                    tran.SetParent(memberListFrame);
                    tran.localScale = Vector3.one;
                    tran.gameObject.SetActive(true);
                }

                (tran as RectTransform).anchoredPosition3D = new Vector3(495f, (count - 1) * (-offsetY) + para1, 0);
                if (go.name == bean.ToString() && !force)
                    continue;
                go.name = bean.ToString();

                if (go.name == bean.id.ToString() && !force)
                    continue;
                go.name = bean.id.ToString();

                DrawMemberInfo(go, bean);
            }

            (memberListFrame as RectTransform).sizeDelta = new Vector3(990f, (count + 1) * (offsetY) + para2);
            for (int j = count; j < memberListFrame.childCount; j++)
            {
                memberListFrame.GetChild(j).gameObject.SetActive(false);
                memberListFrame.GetChild(j).transform.localPosition = Vector3.one * 10000;
            }
        }

        /// <summary>
        /// Status 1 shows the online text. Otherwise a logoutTime of 0 shows a fixed string, and
        /// any other value shows a relative time from ShowLogoutTime. Listeners are cleared before
        /// new ones are added because the row slots are reused.
        /// </summary>
        void DrawMemberInfo(GameObject go, ClientTeamUserBean bean)
        {
            go.transform.FindChild("Title").GetComponent<Text>().text = teamProxy.GetJobByUserFlag(bean.jobFlag);
            go.transform.FindChild("Name").GetComponent<Text>().text = bean.playerName;
            go.transform.FindChild("Level").GetComponent<Text>().text = bean.lv.ToString();
            go.transform.FindChild("Prestige").GetComponent<Text>().text = bean.teamExp.ToString();

            if (bean.status == 1)
            {
                go.transform.FindChild("Online").GetComponent<Text>().text = getString(761);
            }
            else
            {
                if (bean.logoutTime == 0)
                {
                    go.transform.FindChild("Online").GetComponent<Text>().text = getString(3919) + "ssss";
                }
                else
                {
                    go.transform.FindChild("Online").GetComponent<Text>().text = ShowLogoutTime(bean.logoutTime);
                }
            }
            Button chatBtn = go.transform.FindChild("ChatButton").GetComponent<Button>();
            chatBtn.onClick.RemoveAllListeners();
            chatBtn.onClick.AddListener(() => Chat(bean.charId, bean.playerName));

            Button prestigeButton = go.transform.FindChild("PrestigeButton").GetComponent<Button>();
            // The action button is hidden on the local player's own row, and shown only when the
            // local player holds flag 1 or 3.
            if (teamProxy.clientTeamUserBean.charId == bean.charId)
            {
                prestigeButton.gameObject.SetActive(false);
            }
           else if (teamProxy.clientTeamUserBean.jobFlag == 1
                     || teamProxy.clientTeamUserBean.jobFlag == 3)
            {
                prestigeButton.gameObject.SetActive(true);
                prestigeButton.onClick.RemoveAllListeners();
                // Stores the member and the row's Title text for later handlers. The board is
                // placed 24 px left of the button, and 32 px higher when the button is at or below
                // the scroll view's y. The menu is then built for the pair of flags.
                prestigeButton.onClick.AddListener(() =>
                {
                    currentUserBean = bean;
                    currentUserJobText = go.transform.FindChild("Title").GetComponent<Text>();
                    if (prestigeButton.transform.position.y > svY)
                    {
                        broad.transform.position = prestigeButton.transform.position + new Vector3(-24, 0, 0);
                    }
                    else
                    {
                        broad.transform.position = prestigeButton.transform.position + new Vector3(-24, 32, 0);
                    }

                    SetMenu(teamProxy.clientTeamUserBean.jobFlag, bean.jobFlag);
                }
                );
            }
            else {
                prestigeButton.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Starts by disabling and greying all five buttons; disabling the Button component stops
        /// its clicks. Each case then enables the allowed ones for the viewer and target flags. For
        /// a flag-1 viewer, every change except the target's current flag is enabled, plus expel.
        /// For a flag-3 viewer, targets with flag 4 can go to 6 and targets with flag 6 can go to
        /// 4, and both can be expelled. Flag-1 targets get nothing.
        /// </summary>
        void SetMenu(int selfJob, int jobFlag)
        {

            job1Button.enabled = false;
            job1Button.image.color = Color.gray;
            job3Button.enabled = false;
            job3Button.image.color = Color.gray;
            job4Button.enabled = false;
            job4Button.image.color = Color.gray;
            job6Button.enabled = false;
            job6Button.image.color = Color.gray;
            expelButton.enabled = false;
            expelButton.image.color = Color.gray;

            if (jobFlag == 1)
            {
                //会长無菜單設置
            }
            else if (jobFlag == 3)
            {
                //副会长
                if (selfJob == 1)
                {
                    job1Button.enabled = true;
                    job1Button.image.color = Color.white;
                    job4Button.enabled = true;
                    job4Button.image.color = Color.white;
                    job6Button.enabled = true;
                    job6Button.image.color = Color.white;
                    expelButton.enabled = true;
                    expelButton.image.color = Color.white;
                }
                else if (selfJob == 3)
                {
                }
            }
            else if (jobFlag == 4)
            {
                //精英
                if (selfJob == 1)
                {
                    job1Button.enabled = true;
                    job1Button.image.color = Color.white;
                    job3Button.enabled = true;
                    job3Button.image.color = Color.white;
                    job6Button.enabled = true;
                    job6Button.image.color = Color.white;
                    expelButton.enabled = true;
                    expelButton.image.color = Color.white;
                }
                else if (selfJob == 3)
                {
                    job6Button.enabled = true;
                    job6Button.image.color = Color.white;
                    expelButton.enabled = true;
                    expelButton.image.color = Color.white;
                }
            }
            else if (jobFlag == 6)
            {
                //成员
                if (selfJob == 1)
                {
                    job1Button.enabled = true;
                    job1Button.image.color = Color.white;
                    job3Button.enabled = true;
                    job3Button.image.color = Color.white;
                    job4Button.enabled = true;
                    job4Button.image.color = Color.white;
                    expelButton.enabled = true;
                    expelButton.image.color = Color.white;
                }
                else if (selfJob == 3)
                {
                    job4Button.enabled = true;
                    job4Button.image.color = Color.white;
                    expelButton.enabled = true;
                    expelButton.image.color = Color.white;
                }
            }
            menu.SetActive(true);
        }


        /// <summary>
        /// A friend opens chat directly. A cached temporary user sets the scene parameters with -1
        /// in place of the id and leaves for the lobby. Any other player is looked up by name, and
        /// callBackGetCommonCharInfo later calls Chat again with the id.
        /// </summary>
        void Chat(int cid, string name)
        {
            CommonCharInfo fbean = LobbyManager.Instance.friendProxy.getFriendByCid(cid);
            if (fbean != null)
            {//跳转到聊天

                talk2Friend(cid);
            }
            else
            {
                CommonCharInfo tbean = LobbyManager.Instance.friendProxy.getTempUserByCid(cid);

                if (tbean == null)
                {
                    LobbyManager.Instance.callRemoteParams("getCommonCharInfo", new object[] { name });
                }
                else
                {
                    int[] para = new int[] { 1, 3, -1 };
                    LobbyManager.Instance.talkProxy.talk2NowInfo = tbean;
                    LobbyManager.Instance.Scene.setGotoScenePara(para);
                    gotoLobby();
                }
            }
        }

        /// <summary>
        /// Same scene change as the temporary-user case, but the friend's id is passed in the third
        /// scene parameter.
        /// </summary>
        void talk2Friend(int cid)
        {
            int[] para = new int[] { 1, 3, cid };

            LobbyManager.Instance.talkProxy.talk2NowInfo = LobbyManager.Instance.friendProxy.getFriendByCid(cid);
            LobbyManager.Instance.Scene.setGotoScenePara(para);

            gotoLobby();
        }

        /// <summary>
        /// Plays the back sound, returns to the lobby idle state, and shows a 10-second loading
        /// overlay during the change.
        /// </summary>
        void gotoLobby()
        {
            LobbyManager.Instance.Scene.playBtnSound(BtnSounds.Back);

            LobbyManager.Instance.Scene.GotoUISync(LobbyState.Idle, 0.0f,false);
            CommonManager.Instance.openLoading(10.0f);
        }

        /// <summary>
        /// Time since logout is the server UTC time minus logoutTime, divided by 1000 into seconds.
        /// Zero or negative gives one fixed text. 604800 s (7 days) or more gives another text.
        /// Otherwise the largest non-zero unit is returned. For example, 90061 s is 1 day 1 h 1 min
        /// 1 s, which returns "1" plus the day suffix, and 3700 s returns the hour suffix with 1.
        /// </summary>
        string ShowLogoutTime(long logoutTime)
        {
            long baocunTime = SSJJ.Manager.LobbyTimeManager.Instance.getServerTimeUTCLong() - logoutTime;
            int shijiancha = (int)(baocunTime / 1000);
            if (shijiancha <= 0)
            {
                return getString(3919);
            }
            int pasttime = shijiancha;
            //declare the constants
            const int days = 86400;//the total seconds of one day
            const int hours = 3600;//the total seconds of one hour
            const int minutes = 60;//the total seconds of one minute
            if (pasttime >= 604800)
            {
                return getString(3652);
            }
            //calculate the days
            int totalDay = Convert.ToInt16(pasttime / days);
            //calculate the numbers of hours
            int totalHour = Convert.ToInt16(pasttime % days / hours);
            //calculate the numbers of minutes
            int totalMinute = Convert.ToInt16(pasttime % days % hours / minutes);
            //calculate the numbers of seconds
            int totalSecond = Convert.ToInt16(pasttime % 60);
            if (totalDay != 0)
            {
                return totalDay.ToString() + getString(3653);
            }
            if (totalHour != 0)
            {
                return totalHour.ToString() + getString(3655);
            }
            if (totalMinute != 0)
            {
                return totalMinute.ToString() + getString(3654);
            }
            if (totalSecond != 0)
            {
                return totalSecond.ToString() + getString(3656);
            }
            return getString(3652);
        }


        /// <summary>
        /// Each tab button needs a "decorate" child, an Image and an Outline in its children. The
        /// highlight turns all three on.
        /// </summary>
        void HighLightButton(GameObject go)
        {
            go.transform.FindChild("decorate").gameObject.SetActive(true);
            go.GetComponent<Image>().sprite = selectedSprite;
            go.GetComponentInChildren<Outline>().enabled = true;
        }

        void CommonButton(GameObject go)
        {
            go.transform.FindChild("decorate").gameObject.SetActive(false);
            go.GetComponent<Image>().sprite = commonSprite;
            go.GetComponentInChildren<Outline>().enabled = false;
        }

        /// <summary>
        /// Re-enables the scene's automatic level-up popup, unsubscribes from events, and closes
        /// any loading overlay still open from a request.
        /// </summary>
        void OnDestroy()
        {
            LobbyManager.Instance.Scene.AutoPopLvUp = true;
            EventManager.Instance.Event -= eventHandler;
            CommonManager.Instance.closeLoading();
        }
    }
}
