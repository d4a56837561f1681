/*
 * Drives the lobby's team panel: it shows team and member stats, runs a scrolling member list, and
 * hosts three sub-panels for team details, rule explanations and inviting players. Awake caches
 * every widget by fixed child paths, wires the buttons and subscribes eventHandler to
 * EventManager, and OnDestroy undoes that subscription. Data comes in through events.
 * "team_getInfo2UI" sends three teamProxy requests under a loading overlay, and the "team_show…"
 * events then copy teamProxy's beans into the widgets. ShowTeamInfo and ShowTeamUserInfo cache
 * clientTeamBean and clientTeamUserBean, which the detail panel, the notice editor and the edit
 * handlers read later. Player search and invites go out through LobbyManager.callRemote.
 */
using System;
using System.Collections;
using System.Text;
using common.net;
using Loader;
using SSJJ.Manager;
using SSJJ.Model;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace SSJJ.Lobby
{
    /// <summary>
    /// Attached to the panel root, which must have children named Main, TeamDetail, Explain and
    /// Invite, because Awake looks them up by those exact paths.
    /// </summary>
    public class TeamUI : MonoBehaviour
    {
        #region UI组件

        /// <summary>
        /// The "Main" child, which holds both TeamInfoPanel and MemberListPanel.
        /// </summary>
        private Transform mainTransform;

        private GameObject teamDetail; //帮派详情
        private GameObject explain; //帮派说明
        private GameObject invite; //邀请玩家

        //TeamInfoPanel
        private Image rankIcon; //排名图标
        private Text rankName; //排名名称

        private Text teamName; //帮派名字
        private Text ranking; //帮派世界排名
        private Text captianName; //帮派首领名字

        private Text pointText; //帮派积累值
        /// <summary>
        /// Its fillAmount is set in ShowTeamInfo to the team's teamExp divided by the upper limit
        /// for the team's rank.
        /// </summary>
        private Image pointBar;

        private Text prestigeText; //帮派威望
        /// <summary>
        /// Its fillAmount is set in ShowTeamUserInfo to the member's own teamExp divided by the
        /// limit for the member's rank.
        /// </summary>
        private Image prestigeBar;

        /// <summary>
        /// The placeholder always shows the current notice; ShowNotice makes typed text visible and
        /// submittable only when jobFlag is 1.
        /// </summary>
        private InputField noticeInputField; //帮派公告

        //MemberListPanel
        private Text onlineInfo;

        /// <summary>
        /// Content transform of the member scroll view. Its children are the reusable row pool that
        /// ShowTeamMemberInfo positions and fills.
        /// </summary>
        private Transform memberListFrame;
        /// <summary>
        /// The first row under the content, which is both pool slot 0 and the template cloned when
        /// the pool needs another row.
        /// </summary>
        private GameObject memberItem;

        //Button
        private Button rankingButton; //打开帮派排行按钮
        private Button detailButton; //打开帮派详情
        private Button explainButton; //打开帮派玩法说明
        private Button inviteButton; //打开邀请玩家按钮
        private Button memberButton; //打开帮派成员按钮


        /// <summary>
        /// Shared model taken from LobbyManager. It holds the beans, the member list and the
        /// dropdown option lists, and it sends the team requests.
        /// </summary>
        private TeamProxy teamProxy;

        //邀请加入帮派界面
        private Button closeInviteButton;
        private InputField findPlayerInputField;
        /// <summary>
        /// Five fixed result rows in the invite panel; search results fill them in order from slot
        /// 0.
        /// </summary>
        private GameObject[] playerItems = new GameObject[5];
        /// <summary>
        /// Yellow marks an invite button that can still be pressed; blue marks a player who has
        /// already been invited.
        /// </summary>
        private Sprite buttonYellowSprite2;
        private Sprite buttonBlueSprite2;

        //帮派玩法说明
        private Button expandButton;
        private Button postButton;
        private Button prestigeButton;
        private Button scoreButton;

        private Text expandRuleText;
        private Text postRuleText;
        private Text prestigeRuleText;
        private Text scoreRuleText;
        private Button closeButton;

        /// <summary>
        /// In the explain panel, yellow marks the selected tab and blue marks the others.
        /// </summary>
        private Sprite yellowButtonSprite;
        private Sprite blueButtonSprite;


        //帮派详情
        private Image detailRankIcon; //排名图标
        private Text detailRankName; //排名名称

        /// <summary>
        /// Read-only name label. Only one of it and nameInputField is visible, depending on jobFlag
        /// in ShowTeamDetail.
        /// </summary>
        private Text teamNameText;
        private InputField nameInputField;
        private Button changeNameButton;
        private Text score;
        private Text captain;
        private Text size;
        private Text rankingtText;
        private Text createTime;
        private Text limitText;
        /// <summary>
        /// Its options come from teamProxy.levelLimitList. Its value is an index into that list,
        /// the same index stored in clientTeamBean.limit.
        /// </summary>
        private Dropdown limitDropdown;
        private Text modeText;
        private Dropdown modeDropdown;
        private InputField declarationInputField;
        private Button declarationButton;
        #endregion

        /// <summary>
        /// Cached in ShowTeamInfo; it stays null until "team_showTeamInfo" has been handled, and
        /// most show and edit paths read it.
        /// </summary>
        private ClientTeamBean clientTeamBean;
        /// <summary>
        /// Cached in ShowTeamUserInfo; its jobFlag decides which edit controls ShowTeamDetail
        /// reveals.
        /// </summary>
        private ClientTeamUserBean clientTeamUserBean;
        /// <summary>
        /// Looks up localized UI text by its numeric id through LanguageManager.
        /// </summary>
        private string getString(int id)
        {
            return LanguageManager.GetString(id);
        }
        /// <summary>
        /// Wraps text in a Unity rich-text colour tag, with the hex colour given without '#'. For
        /// example, ("5", "00ff00") gives "&lt;color=#00ff00&gt;5&lt;/color&gt;".
        /// </summary>
        private string richText_color(string text, string color)
        {
            text = "<color=#" + color + ">" + text + "</color>";
            return text;
        }
        /// <summary>
        /// Each lookup below uses a hard-coded child path. FindChild gives null for a renamed or
        /// moved child, so the GetComponent or gameObject call on it throws.
        /// </summary>
        void Awake()
        {
            teamProxy = LobbyManager.Instance.teamProxy;
            mainTransform = transform.FindChild("Main");
            teamDetail = transform.FindChild("TeamDetail").gameObject;
            // The three sub-panels start hidden, and each is shown by its own button.
            teamDetail.SetActive(false);

            explain = transform.FindChild("Explain").gameObject;
            explain.SetActive(false);

            invite = transform.FindChild("Invite").gameObject;
            invite.SetActive(false);

            Transform infoTF = mainTransform.FindChild("TeamInfoPanel");
            rankIcon = infoTF.FindChild("Icon/Image").GetComponent<Image>();
            rankName = infoTF.FindChild("Icon/Text").GetComponent<Text>();
            teamName = infoTF.FindChild("Name/Text").GetComponent<Text>();
            ranking = infoTF.FindChild("Ranking/Text").GetComponent<Text>();
            captianName = infoTF.FindChild("Captian/Text").GetComponent<Text>();
            pointText = infoTF.FindChild("AccumulatePoints/Text").GetComponent<Text>();
            pointBar = infoTF.FindChild("AccumulatePoints/Bar/Image").GetComponent<Image>();
            prestigeText = infoTF.FindChild("Prestige/Text").GetComponent<Text>();
            prestigeBar = infoTF.FindChild("Prestige/Bar/Image").GetComponent<Image>();
            noticeInputField = infoTF.FindChild("Notice/InputField").GetComponent<InputField>();

            Transform listTF = mainTransform.FindChild("MemberListPanel");

            // Takes Scroll View, then its first child (the viewport), then that one's first child
            // (the content), so the sibling order in the prefab matters.
            memberListFrame = listTF.FindChild("Scroll View").GetChild(0).GetChild(0);
            // Every scroll movement calls onWeaponScroll. That redraws rows only when the top
            // visible row index changes.
            listTF.FindChild("Scroll View").GetComponent<ScrollRect>().onValueChanged.AddListener(onWeaponScroll);

            memberItem = memberListFrame.GetChild(0).gameObject;

            onlineInfo = listTF.FindChild("OnlineInfo/Text").GetComponent<Text>();

            detailButton = infoTF.FindChild("DetailButton").GetComponent<Button>();
            // The detail panel is refreshed from the cached beans each time it opens, so its texts
            // and dropdowns match the latest data.
            detailButton.onClick.AddListener(() =>
            {
                ShowTeamDetail();
                teamDetail.SetActive(true);
            });
            InitTeamDetail();

            explainButton = infoTF.FindChild("ExplainButton").GetComponent<Button>();
            explainButton.onClick.AddListener(() =>
            {
                ShowExplainButton();
                explain.SetActive(true);
            });
            InitExplain();

            inviteButton = listTF.FindChild("InviteButton").GetComponent<Button>();
            inviteButton.onClick.AddListener(() =>
            {
                // Asks the server for players who are not in a team before the invite panel is
                // shown. The reply arrives as the "team_showInvitePlayerInfo" event.
                GetPlayersInfo4Invite();
                invite.SetActive(true);
            });
            InitInvite();

            rankingButton = infoTF.FindChild("RankingButton").GetComponent<Button>();
            rankingButton.onClick.AddListener(() =>
            {
                // Nothing opens here: the target view name is stored on teamProxy, and the
                // "team_switchUI" event is raised for whatever listens to it.
                teamProxy.CurrentUI = "TeamRankingUI";
                EventManager.Instance.RaiseEvent("team_switchUI");
            });
            memberButton = listTF.FindChild("MemberButton").GetComponent<Button>();
            memberButton.onClick.AddListener(() =>
            {
                teamProxy.CurrentUI = "TeamMembersUI";
                EventManager.Instance.RaiseEvent("team_switchUI");
            });
            // Paired with the unsubscribe in OnDestroy, so the handler does not outlive this
            // component.
            EventManager.Instance.Event += eventHandler;
        }

        #region 邀请界面
        /// <summary>
        /// Wires the invite panel. A search runs only if teamProxy.PlayerNameCheck accepts the
        /// typed name, and the change button asks for a fresh list again.
        /// </summary>
        private void InitInvite()
        {
            Transform inviteTF = invite.transform.FindChild("Panel");
            closeInviteButton = inviteTF.FindChild("CloseButton").GetComponent<Button>();
            closeInviteButton.onClick.AddListener(() => invite.SetActive(false));

            findPlayerInputField = inviteTF.FindChild("FindPlayer/InputField").GetComponent<InputField>();
            Button button = inviteTF.FindChild("FindPlayer/Button").GetComponent<Button>();
            button.onClick.AddListener(() =>
            {
                if (!teamProxy.PlayerNameCheck(findPlayerInputField.text))
                {
                    return;
                }
                FindPlayerByName(findPlayerInputField.text);
            });

            Button refreshButton = inviteTF.FindChild("ChangeButton").GetComponent<Button>();
            refreshButton.onClick.AddListener(GetPlayersInfo4Invite);

            // Binds slot i to the i-th child of PlayerInfoList/List, so that list needs at least
            // five children.
            for (int i = 0; i < playerItems.Length; i++)
            {
                playerItems[i] = inviteTF.FindChild("PlayerInfoList/List").GetChild(i).gameObject;
                playerItems[i].SetActive(false);
            }

            buttonYellowSprite2 = AssetManager.GetSprite("Scenes/scene_lobby_asset", "buttonYellow");
            buttonBlueSprite2 = AssetManager.GetSprite("Scenes/scene_lobby_asset", "buttonBlue");
        }

        /// <summary>
        /// Sends the typed name as the only argument of the "getCharNotinTeamByName" request.
        /// </summary>
        private void FindPlayerByName(string name)
        {
            System.Collections.ArrayList array = new System.Collections.ArrayList();
            array.Add(name);
            LobbyManager.Instance.callRemote("getCharNotinTeamByName", array);
        }

        private void GetPlayersInfo4Invite()
        {
            // The general "not in a team" request takes no arguments, so null is passed.
            LobbyManager.Instance.callRemote("getCharNotinTeam", null);
        }

        /// <summary>
        /// All five slots are hidden first so rows from an earlier search disappear. A null list
        /// leaves them all hidden, and each entry must be a TeamSearchUserBean, placed at index 0,
        /// 1, 2 and so on.
        /// </summary>
        private void ShowPlayerInfo(ArrayList xx)
        {
            foreach (var go in playerItems)
            {
                go.SetActive(false);
            }

            int index = 0;
            if (xx == null) { return; }
            foreach (TeamSearchUserBean bean in xx)
            {
                DrawPlayerInfoItem(bean, index);
                index++;
            }
        }
        /// <summary>
        /// 玩家信息
        /// </summary>
        /// <param name="bean"></param>
        /// <param name="index"></param>
        private void DrawPlayerInfoItem(TeamSearchUserBean bean, int index)
        {
            GameObject obj = playerItems[index];

            obj.transform.FindChild("NameText").GetComponent<Text>().text = bean.playerName;
            obj.transform.FindChild("LevelText").GetComponent<Text>().text = richText_color(getString(3633), "BED7EEFF") + bean.lv;
           
            // Slots are reused across searches, so the button is reset to yellow, enabled and
            // relabelled. Otherwise a slot marked "invited" earlier would stay blue and locked for
            // a new player.
            Button button = obj.GetComponentInChildren<Button>();
            button.image.sprite = buttonYellowSprite2;
            button.GetComponentInChildren<Text>().text = getString(3605);// "邀请";
            button.enabled = true;
            // Clears handlers from earlier draws of this slot. Without this, one click would also
            // invite every player this slot showed before.
            button.onClick.RemoveAllListeners();
            // The click sends the invite for the captured bean and marks the button at once,
            // without waiting for a server reply.
            button.onClick.AddListener(() =>
            {
                InvitePlayer(bean.characterId);
                DrawButton(button);
            });
            obj.SetActive(true);
        }

        /// <summary>
        /// Sends the character id as the only argument of "inviteJoinTeam".
        /// </summary>
        private void InvitePlayer(int charId)
        {
            System.Collections.ArrayList array = new System.Collections.ArrayList();
            array.Add(charId);
            LobbyManager.Instance.callRemote("inviteJoinTeam", array);
        }

        /// <summary>
        /// Switches the button to the blue "invited" look. Disabling the Button component blocks
        /// further clicks until DrawPlayerInfoItem redraws the slot.
        /// </summary>
        private void DrawButton(Button button)
        {
            button.image.sprite = buttonBlueSprite2;
            button.GetComponentInChildren<Text>().text = getString(3634); ;// "已邀请";
            button.enabled = false;
        }
        #endregion

        #region 帮派说明

        /// <summary>
        /// All four tab buttons route to Click with their own GameObject. The last call selects the
        /// Expand tab so the panel first shows that text.
        /// </summary>
        private void InitExplain()
        {
            Transform explainTF = explain.transform.FindChild("Panel");
            expandButton = explainTF.FindChild("ExpandButton").GetComponent<Button>();
            expandButton.onClick.AddListener(() => Click(expandButton.gameObject));
            postButton = explainTF.FindChild("PostButton").GetComponent<Button>();
            postButton.onClick.AddListener(() => Click(postButton.gameObject));
            prestigeButton = explainTF.FindChild("PrestigeButton").GetComponent<Button>();
            prestigeButton.onClick.AddListener(() => Click(prestigeButton.gameObject));
            scoreButton = explainTF.FindChild("ScoreButton").GetComponent<Button>();
            scoreButton.onClick.AddListener(() => Click(scoreButton.gameObject));

            expandRuleText = explainTF.FindChild("Board/ExpandText").GetComponent<Text>();
            postRuleText = explainTF.FindChild("Board/PostText").GetComponent<Text>();
            prestigeRuleText = explainTF.FindChild("Board/PrestigeText").GetComponent<Text>();
            scoreRuleText = explainTF.FindChild("Board/ScoreText").GetComponent<Text>();
            closeButton = explainTF.FindChild("CloseButton").GetComponent<Button>();
            closeButton.onClick.AddListener(() => explain.SetActive(false));
            yellowButtonSprite = AssetManager.GetSprite("Scenes/scene_common_asset", "buttonyellow3");
            blueButtonSprite = AssetManager.GetSprite("Scenes/scene_common_asset", "buttonblue3");
            Click(expandButton.gameObject);

        }

        /// <summary>
        /// First resets all four tabs to blue and hides all four texts, then highlights one tab
        /// chosen by GameObject name. The case strings must match the hierarchy names used in
        /// InitExplain; an unmatched name leaves every text hidden.
        /// </summary>
        void Click(GameObject go)
        {
            expandButton.image.sprite = blueButtonSprite;
            postButton.image.sprite = blueButtonSprite;
            prestigeButton.image.sprite = blueButtonSprite;
            scoreButton.image.sprite = blueButtonSprite;

            expandRuleText.gameObject.SetActive(false);
            postRuleText.gameObject.SetActive(false);
            prestigeRuleText.gameObject.SetActive(false);
            scoreRuleText.gameObject.SetActive(false);

            switch (go.name)
            {
                case "ExpandButton":
                    expandButton.image.sprite = yellowButtonSprite;
                    expandRuleText.gameObject.SetActive(true);
                    break;
                case "PostButton":
                    postButton.image.sprite = yellowButtonSprite;
                    postRuleText.gameObject.SetActive(true);
                    break;
                case "PrestigeButton":
                    prestigeButton.image.sprite = yellowButtonSprite;
                    prestigeRuleText.gameObject.SetActive(true);
                    break;
                case "ScoreButton":
                    scoreButton.image.sprite = yellowButtonSprite;
                    scoreRuleText.gameObject.SetActive(true);
                    break;
            }
        }

        private void ShowExplainButton()
        {
        }
        #endregion

        #region TeamDetail

        /// <summary>
        /// The name and declaration inputs only stage their text in teamProxy.teamName and
        /// teamProxy.declaration when editing ends. The buttons then read and validate that staged
        /// value.
        /// </summary>
        private void InitTeamDetail()
        {
            Transform detailTF = teamDetail.transform.FindChild("Panel");
            detailRankIcon = detailTF.FindChild("Icon/Image").GetComponent<Image>();
            detailRankName = detailTF.FindChild("Icon/Text").GetComponent<Text>();

            teamNameText = detailTF.FindChild("Name/Text").GetComponent<Text>();
            nameInputField = detailTF.FindChild("Name/InputField").GetComponent<InputField>();
            nameInputField.onEndEdit.AddListener((string s) =>
            {
                teamProxy.teamName = s;
            });
            changeNameButton = detailTF.FindChild("Name/Button").GetComponent<Button>();
            // The staged name is handled in four ways. An empty name restores the placeholder. An
            // unchanged name or one rejected by TeamNameCheck does nothing. Any other name needs
            // at least 150 money: with 149 only a notice appears, and with 150 or more a confirm
            // dialog opens, whose OK sends ChangeTeamName and closes it.
            changeNameButton.onClick.AddListener(() =>
            {
                string s = teamProxy.teamName;
                if (s == "")
                {
                    nameInputField.placeholder.GetComponent<Text>().text = clientTeamBean.name;
                }
                else if (s == clientTeamBean.name)
                {
                    return;
                }
                else if (!teamProxy.TeamNameCheck(s))
                {
                    return;
                }
                else
                {
                    if (LobbyManager.Instance.userInfo.money < 150)
                    {
                        CommonManager.Instance.openNotify(getString(3635));//"没有钻石不能修改名字");
                    }
                    else
                    {
                        CommonManager.Instance.open2ButtonPanel(getString(3636)/*"自定义帮派名需要消耗150钻石\n确定消费？"*/, getString(1747)/*"确定"*/, getString(316)/*"取消"*/, () =>
                        {
                            teamProxy.ChangeTeamName(s);
                            close2ButtonPanel();
                        }, close2ButtonPanel);
                    }
                }
            });

            score = detailTF.FindChild("Score/Text").GetComponent<Text>();
            captain = detailTF.FindChild("Captain/Text").GetComponent<Text>();
            size = detailTF.FindChild("Size/Text").GetComponent<Text>();
            rankingtText = detailTF.FindChild("Ranking/Text").GetComponent<Text>();
            createTime = detailTF.FindChild("CreateTime/Text").GetComponent<Text>();

            limitText = detailTF.FindChild("LevelLimit/Text").GetComponent<Text>();
            limitDropdown = detailTF.FindChild("LevelLimit/Dropdown").GetComponent<Dropdown>();

            modeText = detailTF.FindChild("AuditingMode/Text").GetComponent<Text>();
            modeDropdown = detailTF.FindChild("AuditingMode/Dropdown").GetComponent<Dropdown>();

            declarationInputField = detailTF.FindChild("Declaration/InputField").GetComponent<InputField>();
            declarationInputField.onEndEdit.AddListener((string s) =>
            {
                teamProxy.declaration = s;
            });
            declarationButton = detailTF.FindChild("Declaration/Button").GetComponent<Button>();
            // An empty declaration restores the placeholder. An unchanged one, or one failing
            // CheckDeclaration, restores the placeholder and clears the input. Anything else is
            // sent through ChangeTeamDeclaration, and success comes back as
            // "team_changeTeamDeclaration".
            declarationButton.onClick.AddListener(() =>
            {
                string s = teamProxy.declaration;
                if (s == "")
                {
                    declarationInputField.placeholder.GetComponent<Text>().text = clientTeamBean.declaration;
                }
                else if (s == clientTeamBean.declaration)
                {
                    declarationInputField.placeholder.GetComponent<Text>().text = clientTeamBean.declaration;
                    declarationInputField.text = "";
                }
                else if (!teamProxy.CheckDeclaration(s))
                {
                    declarationInputField.placeholder.GetComponent<Text>().text = clientTeamBean.declaration;
                    declarationInputField.text = "";
                }
                else teamProxy.ChangeTeamDeclaration(s);
            });

            detailTF.FindChild("ExitButton").GetComponent<Button>().onClick.AddListener(() => teamDetail.SetActive(false));
        }
        /// <summary>
        /// A named method, so it can serve both as the cancel callback and as the close step after
        /// confirming.
        /// </summary>
        void close2ButtonPanel()
        {
            CommonManager.Instance.close2ButtonPanel();
        }
        /// <summary>
        /// The dropdown options are rebuilt on each open, and their listeners are replaced so each
        /// dropdown keeps exactly one. A change sends both current values to ChangeTeamInfo, so the
        /// other setting is resent unchanged.
        /// </summary>
        void ShowTeamDetail()
        {
            limitDropdown.ClearOptions();
            limitDropdown.AddOptions(teamProxy.levelLimitList);
            limitDropdown.value = clientTeamBean.limit;
            limitDropdown.onValueChanged.RemoveAllListeners();
            limitDropdown.onValueChanged.AddListener((int value) =>
            {
                teamProxy.ChangeTeamInfo(value, modeDropdown.value);
            });

            modeDropdown.ClearOptions();
            modeDropdown.AddOptions(teamProxy.auditingModeList);
            modeDropdown.value = clientTeamBean.mode;
            modeDropdown.onValueChanged.RemoveAllListeners();
            modeDropdown.onValueChanged.AddListener((int value) =>
            {
                teamProxy.ChangeTeamInfo(limitDropdown.value, value);
            });

            // The same rank lookup as ShowTeamInfo, used here for the detail panel's icon and
            // title.
            int rank = teamProxy.GetTeanRank();
            detailRankIcon.sprite = teamProxy.GetTeamRankIconSprite(rank);
            detailRankName.text = teamProxy.GetTeamRankName(rank);

            teamNameText.text = clientTeamBean.name;
            score.text = clientTeamBean.teamExp.ToString();
            captain.text = clientTeamBean.leaderName;
            size.text = clientTeamBean.mNumber + "/" + clientTeamBean.mNumberLimit;
            // The dateline is passed to teamProxy.GetTime as a string, and the result is shown as
            // year, month and day, each followed by its localized suffix.
            DateTime t = teamProxy.GetTime(clientTeamBean.dateline.ToString());
            createTime.text = t.Year + getString(546)/*"年"*/ + t.Month + getString(368)/* "月"*/ + t.Day + getString(324)/*"日"*/;
            rankingtText.text = clientTeamBean.rank.ToString();
            // limit and mode are used as indices into the same lists that fed the dropdowns, so
            // they must fall within those lists.
            limitText.text = teamProxy.levelLimitList[clientTeamBean.limit];
            modeText.text = teamProxy.auditingModeList[clientTeamBean.mode];
            declarationInputField.placeholder.GetComponent<Text>().text = clientTeamBean.declaration;


            // Starts from the read-only layout. jobFlag 1 then gets name, limit, mode and
            // declaration editing. jobFlag 3 gets all of those except the name. Every other
            // jobFlag stays read-only.
            teamNameText.gameObject.SetActive(true);
            limitText.gameObject.SetActive(true);
            modeText.gameObject.SetActive(true);
            nameInputField.gameObject.SetActive(false);
            changeNameButton.gameObject.SetActive(false);
            limitDropdown.gameObject.SetActive(false);
            modeDropdown.gameObject.SetActive(false);
            // The declaration input stays active even when read-only. Disabling only its text
            // component hides typed text, while the placeholder still shows the current
            // declaration.
            declarationInputField.textComponent.enabled = false;
            declarationButton.gameObject.SetActive(false);
            if (clientTeamUserBean.jobFlag == 1)
            {
                teamNameText.gameObject.SetActive(false);
                limitText.gameObject.SetActive(false);
                modeText.gameObject.SetActive(false);
                nameInputField.gameObject.SetActive(true);
                nameInputField.placeholder.GetComponent<Text>().text = clientTeamBean.name;
                changeNameButton.gameObject.SetActive(true);
                limitDropdown.gameObject.SetActive(true);
                limitDropdown.value = clientTeamBean.limit;
                modeDropdown.gameObject.SetActive(true);
                modeDropdown.value = clientTeamBean.mode;
                declarationInputField.textComponent.enabled = true;
                declarationButton.gameObject.SetActive(true);
            }
            else if (clientTeamUserBean.jobFlag == 3)
            {
                limitText.gameObject.SetActive(false);
                modeText.gameObject.SetActive(false);
                limitDropdown.gameObject.SetActive(true);
                limitDropdown.value = clientTeamBean.limit;
                modeDropdown.gameObject.SetActive(true);
                modeDropdown.value = clientTeamBean.mode;
                declarationInputField.textComponent.enabled = true;
                declarationButton.gameObject.SetActive(true);
            }
        }
        #endregion

        /// <summary>
        /// One handler for all EventManager events, filtered by name. "team_getInfo2UI" opens the
        /// loading overlay, passing 5f, and sends three requests. Each of the three "team_show…"
        /// replies closes the overlay.
        /// </summary>
        private void eventHandler(string name, object args)
        {
            if (name == "team_getInfo2UI")
            {
                CommonManager.Instance.openLoading(5f);
                teamProxy.GetTeamInfo();
                teamProxy.GetTeamUserInfo();
                teamProxy.GetTeamMember();
            }
            else if (name == "team_showTeamInfo")
            {
                ShowTeamInfo();
                CommonManager.Instance.closeLoading();
            }
            else if (name == "team_showTeamUserInfo")
            {
                ShowTeamUserInfo();
                CommonManager.Instance.closeLoading();
            }
            else if (name == "team_showTeamMemberInfo")
            {
                // force is true here, so every visible row is redrawn even if its name already
                // matches a member id, and online counts are refreshed too.
                ShowTeamMemberInfo(true);
                ShowOnlineInfo();
                CommonManager.Instance.closeLoading();
            }
            else if (name == "team_changeNotice")
            {
                ShowNotice();
            }
            else if (name == "team_changeTeamName")
            {
                // After a rename, the placeholder shows the name read from clientTeamBean, and the
                // typed text is cleared.
                nameInputField.placeholder.GetComponent<Text>().text = clientTeamBean.name;
                nameInputField.text = "";
                CommonManager.Instance.openNotify(getString(3637) + clientTeamBean.name);//"成功修改帮派名称为 " + clientTeamBean.name);
            }
            else if (name == "team_changeTeamDeclaration")
            {
                declarationInputField.placeholder.GetComponent<Text>().text = clientTeamBean.declaration;
                declarationInputField.text = "";
                CommonManager.Instance.openNotify(getString(3638) /*"成功修改帮派宣言"*/);
            }
            else if (name == "team_showInvitePlayerInfo")
            {
                // args must be an APC whose first parameter is the ArrayList of TeamSearchUserBean
                // results; ShowPlayerInfo then fills the invite rows.
                APC apc = args as APC;
                ArrayList xx = apc.parameters[0] as ArrayList;
                ShowPlayerInfo(xx);
            }
        }

        /// <summary>
        /// Counts members whose status is 1 as online. The total comes from
        /// teamProxy.clientTeamBean.mNumber, not from the list length. For example, 3 online of 10
        /// gives the label plus "&lt;color=#00ff00&gt;3&lt;/color&gt;/10".
        /// </summary>
        private void ShowOnlineInfo()
        {
            int count = 0;
            foreach (ClientTeamUserBean bean in teamProxy.teamMemberList)
            {
                if (bean.status == 1)
                {
                    count++;
                }
            }
            onlineInfo.text = getString(3639) + richText_color(count.ToString(), "00ff00") + "/" + teamProxy.clientTeamBean.mNumber;
        }
        /// <summary>
        /// para1 shifts every row's y position and para2 adjusts the content height; both are
        /// public so they can be tuned in the Inspector.
        /// </summary>
        public float para1 = -50;
        public float para2 = -100;
        float offsetX = 660;
        /// <summary>
        /// Row height in pixels, used both to turn scroll position into a row index and to space
        /// the rows.
        /// </summary>
        float offsetY = 100;
        /// <summary>
        /// Starts at -100 so the first unforced call always differs from any real row index and
        /// draws.
        /// </summary>
        int lastRowIndex = -100;
        
        void onWeaponScroll(Vector2 value)
        {
            ShowTeamMemberInfo();
        }

        /// <summary>
        /// Content y divided by 100 gives the first visible row. For example, y=250 gives rowIndex
        /// 2, so members 2 to 7 (six rows) are drawn. Member index i uses pool slot i % 7, so
        /// member 9 reuses slot 2. Each row is placed at y = i * -100 + para1: index 3 gives -350
        /// with para1 at -50.
        /// </summary>
        private void ShowTeamMemberInfo(bool force = false)
        {
            int childCount = 0;
            float pstY = memberListFrame.GetRectTransform().anchoredPosition3D.y;
            int rowIndex = (int)(pstY / offsetY);
            if(rowIndex != lastRowIndex || force) { lastRowIndex = rowIndex; }
            else { return; }

            foreach (ClientTeamUserBean bean in teamProxy.teamMemberList)
            {
                childCount++;
                int index = childCount - 1;
                int rowIndex2 = (childCount - 1) % 7;
                if (index < rowIndex || index > rowIndex + 5) { continue; }
                GameObject go = null;
                Transform t = null;
                if (memberListFrame.childCount > rowIndex2)
                {
                    t = memberListFrame.GetChild(rowIndex2);
                    go = t.gameObject;
                    go.SetActive(true);
                }
                else
                {
                    go = Instantiate(memberItem.gameObject);
                    t = go.transform;
                    t.SetParent(memberListFrame);
                    t.localScale = Vector3.one;
                    t.gameObject.SetActive(true);
                }


                t.GetRectTransform().anchoredPosition3D = new Vector3(338f, (childCount - 1) * -offsetY + para1);
                // A slot already named with this member's id already shows that member, so it is
                // only repositioned unless force is set.
                if (go.name == bean.id.ToString() && !force) { continue; }
                go.name = bean.id.ToString();

                DrawMemberInfo(go, bean);
            }
            // Height is (count + 1) * 100 + para2. With 10 members and para2 at -100 this gives
            // 1000, so the scroll range covers every member.
            memberListFrame.GetRectTransform().sizeDelta = new Vector3(676f, (childCount + 1) * offsetY + para2);

            // Pool children at or beyond the member count are hidden and moved far away, so they
            // cannot show inside the viewport.
            for (int i = childCount; i < memberListFrame.childCount; i++)
            {
                memberListFrame.GetChild(i).gameObject.SetActive(false);
                memberListFrame.GetChild(i).transform.localPosition = Vector3.one * 10000;
            }
        }
        /// <summary>
        /// Fills a row through fixed child names: avatar, job title from jobFlag, name, and level
        /// and prestige each after a coloured localized label.
        /// </summary>
        private void DrawMemberInfo(GameObject go, ClientTeamUserBean bean)
        {
            go.transform.FindChild("Icon/Image").GetComponent<Image>().sprite = teamProxy.GetAvatarSpriteById(bean.avatarId);
            go.transform.FindChild("Title").GetComponent<Text>().text = teamProxy.GetJobByUserFlag(bean.jobFlag);
            go.transform.FindChild("Name").GetComponent<Text>().text = bean.playerName;
            go.transform.FindChild("Level").GetComponent<Text>().text = richText_color(getString(3633), "A8CCE4FF") + bean.lv;
            go.transform.FindChild("Prestige").GetComponent<Text>().text = richText_color(getString(3640), "A8CCE4FF") + bean.teamExp;
        }
        /// <summary>
        /// The text reads "rankName exp/limit", and the bar fill is exp divided by limit; the float
        /// cast keeps 30/120 from truncating to 0, giving 0.25. ShowNotice reads clientTeamBean, so
        /// "team_showTeamInfo" must come first. jobFlag above 4 hides the invite button, and lower
        /// values show it.
        /// </summary>
        private void ShowTeamUserInfo()
        {
            clientTeamUserBean = teamProxy.clientTeamUserBean;
            int rank = teamProxy.GetTeanUserRank();
            prestigeText.text = teamProxy.GetTeamUserRankName(rank) + " " + clientTeamUserBean.teamExp + "/" + teamProxy.GetPointUpLimitByUserRank(rank);
            prestigeBar.fillAmount = (float)clientTeamUserBean.teamExp / teamProxy.GetPointUpLimitByUserRank(rank);
            ShowNotice();
            if (clientTeamUserBean.jobFlag > 4)
            {
                inviteButton.gameObject.SetActive(false);
            }
            else
            {
                inviteButton.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Copies the team bean into the info panel. As with prestige, the float cast makes the
        /// fill a fraction, for example 500 of 1000 gives 0.5.
        /// </summary>
        private void ShowTeamInfo()
        {
            clientTeamBean = teamProxy.clientTeamBean;
            int rank = teamProxy.GetTeanRank();
            rankIcon.sprite = teamProxy.GetTeamRankIconSprite(rank);
            rankName.text = teamProxy.GetTeamRankName(rank);
            teamName.text = clientTeamBean.name;
            ranking.text = clientTeamBean.rank.ToString();
            captianName.text = clientTeamBean.leaderName;
            pointText.text = clientTeamBean.teamExp + "/" + teamProxy.GetPointUpLimitByRank(rank);
            pointBar.fillAmount = (float)clientTeamBean.teamExp / teamProxy.GetPointUpLimitByRank(rank);
        }

        /// <summary>
        /// Called again on "team_changeNotice". The onEndEdit listeners are replaced each time, so
        /// repeated calls do not stack extra submissions.
        /// </summary>
        private void ShowNotice()
        {
            noticeInputField.placeholder.GetComponent<Text>().text = clientTeamBean.notice;
            if (teamProxy.clientTeamUserBean.jobFlag == 1)
            {
                noticeInputField.textComponent.enabled = true;
                noticeInputField.onEndEdit.RemoveAllListeners();
                noticeInputField.onEndEdit.AddListener((string s) =>
                {
                    // An empty edit restores the placeholder. An unchanged notice, or one over the
                    // CheckNotice length, is ignored. Anything else is sent through ChangeNotice.
                    if (s == "") { noticeInputField.placeholder.GetComponent<Text>().text = clientTeamBean.notice; }
                    else if (s == clientTeamBean.notice) { return; }
                    else if (!CheckNotice(s)) { return; }
                    else
                    {
                        teamProxy.ChangeNotice(noticeInputField.text);
                    }
                });
            }
            else
            {
                noticeInputField.textComponent.enabled = false;
            }
        }

        /// <summary>
        /// Counts a character as 1 if it encodes to one byte in Encoding.Default, otherwise as 2,
        /// and fails as soon as the total passes 100. So 100 single-byte characters pass, 50
        /// two-byte characters (100) pass, and 51 (102) fail; the width depends on the platform's
        /// default encoding.
        /// </summary>
        private bool CheckNotice(string notice)
        {
            int count = 0;
            foreach (var s in notice)
            {
                var word = s.ToString();
                if (word.Length == Encoding.Default.GetByteCount(word))
                {
                    count++;
                }
                else
                {
                    count += 2;
                }
                if (count > 100)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Sets the scene's AutoPopLvUp back to true and unsubscribes the handler. It also closes
        /// the loading overlay in case a request opened it and no reply has closed it.
        /// </summary>
        private void OnDestroy()
        {
            LobbyManager.Instance.Scene.AutoPopLvUp = true;
            EventManager.Instance.Event -= eventHandler;
            CommonManager.Instance.closeLoading();
        }
    }
}
