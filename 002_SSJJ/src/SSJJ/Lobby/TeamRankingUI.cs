/*
 * Drives a paged team ranking list of five rows and a team detail popup. Awake binds the row slots
 * and page buttons. Each page button only computes a new zero-based start index and asks the team
 * proxy to turn the page. The list is redrawn when eventHandler receives "team_showTeamList",
 * which also overwrites teamListSize and pageStart with the values the event carries. Clicking a
 * row sends a remote "getTeamInfoByTeamId" call, and a "team_showTeamInfoByTeamId" event fills and
 * opens the detail popup. Every page calculation writes the page size of five as a literal, so it
 * must stay equal to the teams array length.
 */
using DG.Tweening;
using Loader;
using SSJJ.Data;
using SSJJ.Manager;
using SSJJ.Model;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using LitJson;

namespace SSJJ.Lobby
{
    public class TeamRankingUI : MonoBehaviour
    {
        /// <summary>
        /// 默认显示多少个团队
        /// </summary>
        GameObject[] teams = new GameObject[5];
        /// <summary>
        /// 团队总数
        /// </summary>
        int teamListSize = 0;
        /// <summary>
        /// 当前页起始索引
        /// </summary>
        int pageStart = 0;
        /// <summary>
        /// The "Main" child, under which the row list, the page controls and the own-team button
        /// are looked up.
        /// </summary>
        Transform mainTransform;
        GameObject teamDetail;
        /// <summary>
        /// Shows the current and total page, separated by a slash.
        /// </summary>
        Text pageText;
        /// <summary>
        /// 团队数据
        /// </summary>
        TeamProxy teamProxy;
        /// <summary>
        /// 团队详细信息
        /// </summary>
        Image detailRankIcon;
        Text detailRankName;
        Text teamNameText;
        Text score;
        Text captain;
        Text size;
        Text rankingtText;
        Text createTime;
        Text limitText;
        Text modeText;
        Text descText;


        string getString(int id)
        {
            return LanguageManager.GetString(id);
        }

        /// <summary>
        /// The color is hex without the leading '#'. For example, ("abc", "ff0000") gives
        /// "&lt;color=#ff0000&gt;abc&lt;/color&gt;".
        /// </summary>
        string richText_color(string text,string color)
        {
            
            //change text color
            text = "<color=#" + color + ">" + text + "</color>";
            return text;
        }


        void Awake()
        {
            // Every handler and button below goes through this proxy, so LobbyManager must already
            // hold it when Awake runs.
            teamProxy = LobbyManager.Instance.teamProxy;
            mainTransform = transform.FindChild("Main");
            teamDetail = transform.FindChild("TeamDetail").gameObject;
            // The popup stays hidden until a team's details arrive through an event.
            teamDetail.SetActive(false);
            Transform ss = mainTransform.FindChild("TeamsInfoList").FindChild("List");
            // The slots are the first five children of "List", so it needs at least five children
            // or GetChild fails.
            for (int i = 0; i < teams.Length; i++)
            {
                teams[i] = ss.GetChild(i).gameObject;
                // Makes sure each row has a Button, so DrawTeamItem can later attach its click
                // listener.
                Button b = teams[i].GetComponent<Button>() ?? teams[i].AddComponent<Button>();
                b.onClick.RemoveAllListeners();
                // The row image must take raycasts, or clicks never reach the row's Button.
                teams[i].GetComponent<UnityEngine.UI.Image>().raycastTarget = true;
                // Rows stay hidden until a page of data is drawn.
                teams[i].SetActive(false);
            }

            pageText = mainTransform.FindChild("Page").FindChild("pagetext").GetComponentInChildren<Text>();
            pageText.text = "0/0";

            //NextPage
            mainTransform.FindChild("Page").FindChild("NextPage").GetComponentInChildren<Button>().onClick.AddListener(() =>
            {
                // For example, with 12 teams and pageStart 5, 5 + 5 < 12, so the start moves to
                // 10.
                if (teamListSize < 5)
                {
                    pageStart = 0;
                }
                else if (pageStart + 5 >= teamListSize)
                {
                    // Clamps to the start of the last page. For example, with 12 teams and
                    // pageStart 10, 10 + 5 >= 12, so it stays at ((12 - 1) / 5) * 5 = 10.
                    pageStart = ((teamListSize - 1) / 5) * 5;
                }
                else
                {
                    pageStart += 5;
                }
                // Only requests the page; the list and pageStart change when "team_showTeamList"
                // arrives.
                teamProxy.PageTurning(pageStart);
            });
            //LastPage
            mainTransform.FindChild("Page").FindChild("LastPage").GetComponentInChildren<Button>().onClick.AddListener(() =>
            {
                // For example, 10 becomes 5, and 3 becomes 0 rather than going negative.
                if (pageStart < 5)
                {
                    pageStart = 0;
                }
                else
                {
                    pageStart -= 5;
                }
                teamProxy.PageTurning(pageStart);
            });
            //FirstPage
            mainTransform.FindChild("Page").FindChild("FirstPage").GetComponentInChildren<Button>().onClick.AddListener(() =>
            {
                pageStart = 0;
                teamProxy.PageTurning(pageStart);
            });
            //FinalPage
            mainTransform.FindChild("Page").FindChild("FinalPage").GetComponentInChildren<Button>().onClick.AddListener(() =>
            {
                // For example, 10 teams take the second branch: 10 - 0 - 5 = 5. 12 teams take the
                // third: 12 - 2 = 10. Exactly 5 teams also take the second branch and give 0.
                if (teamListSize < 5)
                {
                    pageStart = 0;
                }
                else if (teamListSize % 5 == 0)
                {
                    pageStart = teamListSize - (teamListSize % 5) - 5;
                }
                else
                {
                    pageStart = teamListSize - (teamListSize % 5);
                }
                teamProxy.PageTurning(pageStart);
            });
            //"OurTeamRankingButton"
            mainTransform.FindChild("OurTeamRankingButton").GetComponentInChildren<Button>().onClick.AddListener(() =>
            {
                int rank = teamProxy.clientTeamBean.rank;
                // The rank is 1-based, so ranks 1 to 5 fall on the first page.
                if (rank <= 5)
                {
                    pageStart = 0;
                }
                else if (teamListSize % 5 == 0)
                {
                    pageStart = ((teamProxy.clientTeamBean.rank - 1) / 5) * 5;
                }
                else
                {
                    // For example, rank 7 gives ((7 - 1) / 5) * 5 = 5.
                    pageStart = ((teamProxy.clientTeamBean.rank - 1) / 5) * 5;
                }
                teamProxy.PageTurning(pageStart);
            });

            InitTeamDetail();
            // Balanced by the unsubscription in OnDestroy.
            EventManager.Instance.Event += new EventDelegate(eventHandler);
        }


        /// <summary>
        /// 初始化团队详细信息
        /// </summary>
        void InitTeamDetail()
        {
            // All detail widgets are found by fixed paths under "Panel", so a renamed child makes
            // this lookup fail.
            Transform main = teamDetail.transform.FindChild("Panel");
            detailRankIcon = main.FindChild("Icon/Image").GetComponent<Image>();
            detailRankName = main.FindChild("Icon/Text").GetComponent<Text>();
            teamNameText = main.FindChild("Name/Text").GetComponent<Text>();
            score = main.FindChild("Score/Text").GetComponent<Text>();
            captain = main.FindChild("Captain/Text").GetComponent<Text>();
            size = main.FindChild("Size/Text").GetComponent<Text>();
            rankingtText = main.FindChild("Ranking/Text").GetComponent<Text>();
            createTime = main.FindChild("CreateTime/Text").GetComponent<Text>();
            limitText = main.FindChild("LevelLimit/Text").GetComponent<Text>();
            modeText = main.FindChild("AuditingMode/Text").GetComponent<Text>();
            descText = main.FindChild("Declaration/Text").GetComponent<Text>();

            //点击关闭teamDetail
            main.FindChild("ExitButton").GetComponent<Button>().onClick.AddListener(
                () => teamDetail.SetActive(false));
        }


        /// <summary>
        /// 显示团队详细信息
        /// </summary>
        /// <param name="clientTeamBean"></param>
        void ShowTeamDetail(ClientTeamBean clientTeamBean)
        {
            // The badge is the shown team's rank by its exp; GetTeanRank reads 0 as the player's own
            // team, so a team without exp is given rank 1 here.
            int _rank = clientTeamBean.teamExp > 0 ? teamProxy.GetTeanRank(clientTeamBean.teamExp) : 1;
            detailRankIcon.sprite = teamProxy.GetTeamRankIconSprite(_rank);
            detailRankName.text = teamProxy.GetTeamRankName(_rank);

            teamNameText.text = clientTeamBean.name;
            score.text = clientTeamBean.teamExp.ToString();
            captain.text = clientTeamBean.leaderName;
            size.text = clientTeamBean.mNumber + "/" + clientTeamBean.mNumberLimit;
            // The dateline is handed to GetTime as a string. The year, month and day are each
            // followed by a localized string looked up by id.
            DateTime time = teamProxy.GetTime(clientTeamBean.dateline.ToString());
            createTime.text = time.Year + getString(546) + time.Month + getString(368) + time.Day + getString(324);
            rankingtText.text = clientTeamBean.rank.ToString();
            // limit and mode are used directly as list indexes, so they must be within the lists'
            // ranges.
            limitText.text = teamProxy.levelLimitList[clientTeamBean.limit];
            modeText.text = teamProxy.auditingModeList[clientTeamBean.mode];
            descText.text = clientTeamBean.declaration;
            teamDetail.SetActive(true);
        }


        void eventHandler(string name, object args)
        {
            // Reloads the ranking from the first page.
            if (name == "team_getInfo2UI")
            {
                teamProxy.PageTurning(0);
            }
            if (name == "team_showTeamList")
            {
                CommonManager.Instance.closeLoading();
                // The args are an ArrayList of the page's ClientTeamRankBean items, the total team
                // count and the start index of the page sent.
                ArrayList teamMessage = args as ArrayList;
                ArrayList list = teamMessage[0] as ArrayList;
                teamListSize = int.Parse(teamMessage[1].ToString()); //如 9=数量
                // Taking the start index from the event keeps the page buttons in step with the
                // page actually shown.
                pageStart = int.Parse(teamMessage[2].ToString()); //如5 = 当前index

                ShowNoTeamUI(list);
            }
            else if (name == "team_showTeamInfoByTeamId")
            {
                ShowTeamDetail(args as ClientTeamBean);
                CommonManager.Instance.closeLoading();
            }
        }


        void ShowNoTeamUI(ArrayList list)
        {
            CommonManager.Instance.openLoading(5f);
            ShowTeamList(list);
            // 页数显示
            pageText.text = teamProxy.PageType(pageStart + 1) + "/" + teamProxy.PageType(teamListSize);
            CommonManager.Instance.closeLoading();
        }


        /// <summary>
        /// 显示排行榜
        /// </summary>
        /// <param name="list"></param>
        void ShowTeamList(ArrayList list)
        {
            int i;
            // All slots are hidden first, so a short last page, for example with 2 teams, leaves
            // slots 2 to 4 hidden.
            for (i = 0; i < teams.Length; i++)
            {
                teams[i].SetActive(false);
            }
            int index = 0;
            foreach (ClientTeamRankBean cb in list)
            {
                DrawTeamItem(cb, index);
                index++;
            }
        }


        void DrawTeamItem(ClientTeamRankBean tb, int index)
        {
            // Items past the fifth have no slot and are skipped.
            if (teams.Length < index + 1)
            {
                return;
            }
            GameObject team = teams[index];
            Button btn = teams[index].GetComponent<Button>();
            // Rows are reused across pages, so old listeners are cleared before binding this team.
            // The lambda captures tb, so each row requests its own team id.
            btn.onClick.RemoveAllListeners();
            btn.onClick.AddListener(() =>
            {
                GetTeamInfoByTeamId(tb.teamId);
            });
            //排名
            int rank = index + pageStart + 1;
            // The shown rank comes from the slot position and the page start. For example,
            // pageStart 5 and index 2 give rank 8.
            Image img = team.transform.FindChild("Ranking/Image").GetComponent<Image>();
            img.enabled = false;
            Text rankText = team.transform.FindChild("Ranking/Text").GetComponent<Text>();
            rankText.enabled = false;

            // Ranks 1 to 3 get medal sprites from the proxy's bundle; every other rank is shown as
            // number text.
            if (rank == 1)
            {
                img.enabled = true;
                img.sprite = AssetManager.GetSprite(teamProxy.bundleName, "ranking_one");
            }
            else if (rank == 2)
            {
                img.enabled = true;
                img.sprite = AssetManager.GetSprite(teamProxy.bundleName, "ranking_two");
            }
            else if (rank == 3)
            {
                img.enabled = true;
                img.sprite = AssetManager.GetSprite(teamProxy.bundleName, "ranking_three");
            }
            else
            {
                rankText.enabled = true;
                rankText.text = rank.ToString();
            }

            //团队名字
            team.transform.FindChild("TeamNameText").GetComponent<Text>().text = tb.name;

            team.transform.FindChild("CaptainNameText").GetComponent<Text>().text = tb.leaderName;

            team.transform.FindChild("LevelText").GetComponent<Text>().text = tb.teamLv.ToString();

            team.transform.FindChild("ScoreText").GetComponent<Text>().text = tb.teamExp.ToString();

            team.transform.FindChild("SizeText").GetComponent<Text>().text = tb.mNumber + "/" + tb.mNumberLimit;

            team.SetActive(true);
        }


        /// <summary>
        /// 通过团队Id 获取 团队信息
        /// </summary>
        /// <param name="teamId"></param>
        void GetTeamInfoByTeamId(int teamId)
        {
            // The loading overlay opened here is closed when "team_showTeamInfoByTeamId" is
            // handled.
            CommonManager.Instance.openLoading(5f);
            ArrayList list = new ArrayList();
            list.Add(teamId);
            LobbyManager.Instance.callRemote("getTeamInfoByTeamId", list);
        }


        void OnDestroy()
        {
            LobbyManager.Instance.Scene.AutoPopLvUp = true;
            // Removal works because a new delegate with the same target and method compares equal
            // to the one added in Awake.
            EventManager.Instance.Event -= new EventDelegate(eventHandler);
            // Closes any loading overlay still open when the UI is destroyed.
            CommonManager.Instance.closeLoading();
        }
    }
}
