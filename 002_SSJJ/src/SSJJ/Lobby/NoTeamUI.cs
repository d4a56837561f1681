/*
 * Shows the lobby team screen for a player who has no team: a paged list of teams in five row
 * slots, with search and join buttons, plus a create-team panel. Awake wires each button either to
 * a remote call through LobbyManager or to a paging request on the TeamProxy, and subscribes
 * eventHandler to EventManager. Results come back as named events that redraw the list or report
 * an outcome. Every team_showTeamList reply overwrites teamListSize and pageStart, and the page
 * buttons work out their next offset from those two values. A join request stores its button and
 * team id so that the later reply can mark that button.
 */
using UnityEngine;
using System.Collections;
using SSJJ.Manager;
using UnityEngine.UI;
using SSJJ.Model;
using System;
using common.net;
using Loader;
using LitJson;

namespace SSJJ.Lobby
{

    //PVP无战队状态下的战队UI
    public class NoTeamUI : MonoBehaviour
    {
        private string getString(int id)
        {
            return LanguageManager.GetString(id);
        }

        /// <summary>
        /// Five fixed row slots that every page reuses; the page arithmetic below steps by the same
        /// five.
        /// </summary>
        private GameObject[] teams = new GameObject[5];
        private GameObject createTeam;

        private UnityEngine.UI.Button createTeamButton;
        private UnityEngine.UI.Button closeButton;
        private InputField teamNameField;
        private Dropdown levelLimtDropdown;
        private Dropdown auditingModeDropdown;
        private InputField teamDeclarationField;
        private UnityEngine.UI.Button createButton;

        /// <summary>
        /// Text of the last search. Every page button resends it, so paging stays inside the search
        /// results.
        /// </summary>
        private string findText = "";
        private InputField findInputField;
        private UnityEngine.UI.Button findButton;

        private string bundleName = "Scenes/scene_lobby_team";

        private GameObject teamListGo;
        private Text pageText;

        private Transform mainTransform;

        private TeamProxy teamProxy;

        /// <summary>
        /// Total team count and the offset of the first shown row, both replaced from the server
        /// reply in eventHandler.
        /// </summary>
        private int teamListSize = 0;
        private int pageStart = 0;



        void Awake()
        {
            teamProxy = LobbyManager.Instance.teamProxy;

            // All lookups below are relative to this first child. If a name does not match,
            // FindChild returns null and the next member access throws.
            mainTransform = transform.GetChild(0);

            //创建战队界面
            createTeam = mainTransform.FindChild("CreateTeam").gameObject;
            createTeam.SetActive(false);

            //创建战队按钮
            createTeamButton = mainTransform.FindChild("CreateTeamButton").GetComponent<UnityEngine.UI.Button>();
            createTeamButton.onClick.AddListener(() => createTeam.SetActive(true));


            //搜索战队用到的自建字符串
            findInputField = mainTransform.FindChild("FindTeam").FindChild("InputField").GetComponent<InputField>();

            findButton = mainTransform.FindChild("FindTeam").GetComponentInChildren<UnityEngine.UI.Button>();
            findButton.onClick.AddListener(() =>
            {
                findText = findInputField.text;
                // A new search always restarts from offset 0.
                teamProxy.PageTurning(0, findText);
            });



            Transform teamsPar = mainTransform.FindChild("TeamsInfoList").FindChild("List");
            // The List object needs at least five children or GetChild throws; rows stay hidden
            // until data arrives.
            for (int i = 0; i < teams.Length; i++)
            {
                teams[i] = teamsPar.GetChild(i).gameObject;
                teams[i].SetActive(false);
            }

            //页数目
            pageText = mainTransform.FindChild("Page").FindChild("pagetext").GetComponentInChildren<Text>();
            pageText.text = "0/0";

            //下一页按钮
            mainTransform.FindChild("Page").FindChild("NextPage").GetComponentInChildren<UnityEngine.UI.Button>().onClick.AddListener(() =>
            {
                // With fewer than five teams everything fits on one page, so the offset stays 0.
                if (teamListSize < 5)
                {
                    pageStart = 0;
                }
                else if((pageStart + 5) >= teamListSize)
                {
                    // Past the end, this jumps to the start of the last partial page. Example:
                    // with 23 teams it goes to 20. When the size is a multiple of five this stays
                    // on the last full page, for example 15 with 20 teams.
                    pageStart = (teamListSize - 1) - ((teamListSize - 1) % 5);
                }
                else
                {
                    pageStart = pageStart + 5;
                }
                teamProxy.PageTurning(pageStart, findText);
            });

            //上一页按钮
            mainTransform.FindChild("Page").FindChild("LastPage").GetComponentInChildren<UnityEngine.UI.Button>().onClick.AddListener(() =>
            {
                // Clamps to 0 instead of going negative, so offset 3 gives 0 and offset 10 gives
                // 5.
                if (pageStart < 5)
                {
                    pageStart = 0;
                }
                else
                {
                    pageStart = pageStart - 5;
                }
                teamProxy.PageTurning(pageStart, findText);
            });

            //首页按钮
            mainTransform.FindChild("Page").FindChild("FirstPage").GetComponentInChildren<UnityEngine.UI.Button>().onClick.AddListener(() =>
            {
                pageStart = 0;
                teamProxy.PageTurning(pageStart, findText);
            });

            //尾页按钮
            mainTransform.FindChild("Page").FindChild("FinalPage").GetComponentInChildren<UnityEngine.UI.Button>().onClick.AddListener(() =>
            {
                if (teamListSize < 5)
                {
                    pageStart = 0;
                }
                else
                {
                    // Gives the same offsets as the end case of the next-page button: 20 teams
                    // gives 15, 23 teams gives 20 and 5 teams gives 0.
                    if (teamListSize % 5 == 0)
                    {
                        pageStart = teamListSize - (teamListSize % 5) - 5;
                    }
                    else
                    {
                        pageStart = teamListSize - (teamListSize % 5);
                    }

                }
                teamProxy.PageTurning(pageStart, findText);
            });


            closeButton = createTeam.transform.FindChild("Panel/CloseButton").GetComponent<UnityEngine.UI.Button>();
            // Clears any listeners already on the button so that each click fires only the one
            // added here.
            closeButton.onClick.RemoveAllListeners();
            closeButton.onClick.AddListener(() => createTeam.SetActive(false));

            teamNameField = createTeam.transform.FindChild("Panel/TeamName").GetComponentInChildren<InputField>();
            levelLimtDropdown = createTeam.transform.FindChild("Panel/LevelLimit").GetComponentInChildren<Dropdown>();
            auditingModeDropdown = createTeam.transform.FindChild("Panel/AuditingMode").GetComponentInChildren<Dropdown>();
            teamDeclarationField = createTeam.transform.FindChild("Panel/TeamDeclaration").GetComponentInChildren<InputField>();

            levelLimtDropdown.ClearOptions();
            // Only the selected index is sent in createTeamClick, so the order of these proxy
            // lists defines what each number means.
            levelLimtDropdown.AddOptions(teamProxy.levelLimitList);
            auditingModeDropdown.ClearOptions();
            auditingModeDropdown.AddOptions(teamProxy.auditingModeList);

            createButton = createTeam.transform.FindChild("Panel/CreateButton").GetComponent<UnityEngine.UI.Button>();
            createButton.onClick.RemoveAllListeners();
            createButton.onClick.AddListener(() =>
            {
                if (CheckInput())
                {
                    // Local checks need level 10 and 50000 gp; if either fails a notice is shown
                    // and no request is sent.
                    if (LobbyManager.Instance.userInfo.lv < 10)
                    {
                        CommonManager.Instance.openNotify(getString(3624));
                    }
                    else if (LobbyManager.Instance.userInfo.gp < 50000)
                    {
                        CommonManager.Instance.openNotify(getString(3625));
                    }
                    else
                        createTeamClick();
                }
            });

            // Paired with the unsubscribe in OnDestroy; without it, replies from the server never
            // reach this screen.
            EventManager.Instance.Event += eventHandler;
        }


        public void createTeamClick()
        {
            // Remote arguments are the team name followed by one JSON string holding the limit,
            // the mode and the declaration.
            ArrayList list = new ArrayList();
            list.Add(teamNameField.text);
            JsonData data = new JsonData();
            // Dropdown.value is the index of the selected option, not its text.
            data["limit"] = levelLimtDropdown.value;
            data["mode"] = auditingModeDropdown.value;
            data["dec"] = teamDeclarationField.text;
            string json = data.ToJson();
            list.Add(json);

            // Returns nothing directly; the outcome arrives later as the team_onCreateTeam event.
            LobbyManager.Instance.callRemote("createTeam", list);
        }

        bool CheckInput()
        {
            string name = teamNameField.text;
            string dec = teamDeclarationField.text;
            // The declaration is checked only after the name passes; both checks must succeed.
            if (teamProxy.TeamNameCheck(name, true))
            {
                if (teamProxy.CheckDeclaration(dec))
                {
                    return true;
                }
            }
            return false;
        }

        private void eventHandler(string name, object args)
        {
            if (name == "team_getInfo2UI")
            {
                // Requests the first page with a null filter; the stored findText is left
                // unchanged.
                teamProxy.PageTurning(0, null);
            }else if(name == "team_showTeamList")
            {
                ArrayList retList = args as ArrayList;
                ArrayList list = retList[0] as ArrayList;
                // Reply layout: element 0 is the list of teams, element 1 the total count and
                // element 2 the offset the server used, which replaces the local one.
                teamListSize = int.Parse(retList[1].ToString());
                pageStart = int.Parse(retList[2].ToString());
                ShowNoTeamUI(list);
            }else if(name == "team_onCreateTeam")
            {
                APC info = args as APC;
                int ret = (int)info.parameters[0];
                // Code 1 means success: the panel closes, and the callback given to openNotify
                // switches to TeamUI by raising team_switchUI. Any other code is turned into a
                // message by the proxy.
                if (ret == 1)
                {
                    createTeam.SetActive(false);
                    CommonManager.Instance.openNotify(getString(3626),5,()=> {
                        teamProxy.CurrentUI = "TeamUI";
                        EventManager.Instance.RaiseEvent("team_switchUI", null);
                    });
                    
                    
                }else
                {
                    CommonManager.Instance.openNotify(teamProxy.GetCreateTeamRetStrByCode(ret));
                }
            }else if(name == "team_applyJoinTeam")
            {
                // Closes the loading overlay that applyJoinTeam opened.
                CommonManager.Instance.closeLoading();
                APC info = args as APC;
                int ret = (int)info.parameters[0];
                if (ret == 1)
                {
                    CommonManager.Instance.openNotify(getString(3627));
                    // Relies on currentButton and currentTeamId from the latest applyJoinTeam.
                    // Adding the id to the proxy list keeps this button disabled when rows are
                    // redrawn.
                    currentButton.image.sprite = AssetManager.GetSprite("Scenes/scene_lobby_asset", "buttonBlue");
                    currentButton.GetComponentInChildren<Text>().text = getString(3419);
                    currentButton.enabled = false;
                    teamProxy.alreadyApplyJoinTeamIdList.Add(currentTeamId);
                }else if(ret == 2)
                {
                    // Code 2 switches to TeamUI, in the same way as a successful create.
                    CommonManager.Instance.openNotify(getString(3628),5,()=> {
                        teamProxy.CurrentUI = "TeamUI";
                        EventManager.Instance.RaiseEvent("team_switchUI", null);
                    });
                }else if(ret == -7)
                {
                    // Only code -7 passes the third reply parameter to the message lookup; all
                    // other codes pass 0.
                    CommonManager.Instance.openNotify(teamProxy.GetApplyRetStrByCode(ret, (int)info.parameters[2]));
                }else
                {
                    CommonManager.Instance.openNotify(teamProxy.GetApplyRetStrByCode(ret, 0));
                }
            }
        }

        private void ShowNoTeamUI(ArrayList list)
        {
            CommonManager.Instance.openLoading(5f);
            ShowTeamList(list);
            // Shown as the page at pageStart+1 over the page for the total count, both formatted
            // by the proxy.
            pageText.text = teamProxy.PageType(pageStart+1) + "/" + teamProxy.PageType(teamListSize);
            CommonManager.Instance.closeLoading();
        }

        private void ShowTeamList(ArrayList list)
        {
            int i;
            // Hides every slot first, so a short last page leaves no stale rows from the previous
            // page.
            for (i = 0; i < teams.Length; i++)
            {
                teams[i].SetActive(false);
            }
            i = 0;
            // The foreach casts each element to ClientTeamRankBean; an element of any other type
            // throws InvalidCastException.
            foreach (ClientTeamRankBean tb in list)
            {
                DrawTeamItem(tb, i);
                i++;
            }
        }

        private void DrawTeamItem(ClientTeamRankBean tb, int index)
        {
            // Entries beyond the five slots are ignored.
            if (teams.Length < (index + 1))
            {
                return;
            }
            GameObject go = teams[index];
            //设置icon
            Image img = go.transform.FindChild("Icon/Image").GetComponent<Image>();

           
            string spriteName = "";
            //换成战队的等级图标
            switch (tb.getTeamRankByExp())
            {
                case 0:
                    spriteName = "team_01";
                    break;
                case 1:
                    spriteName = "team_02";
                    break;
                case 2:
                    spriteName = "team_03";
                    break;
                case 3:
                    spriteName = "team_04";
                    break;
                case 4:
                    spriteName = "team_05";
                    break;
                case 5:
                    spriteName = "team_06";
                    break;
            }
            img.sprite = AssetManager.GetSprite(bundleName, spriteName);

            //设置团队名称
            Text teamName = go.transform.FindChild("TeamNameText").GetComponent<Text>();
            teamName.text = tb.name;

            //设置队长名称
            Text captainName = go.transform.FindChild("CaptainNameText").GetComponent<Text>();
            captainName.text = getString(3591) + tb.leaderName;

            //设置战队描述
            Text descText = go.transform.FindChild("DescText").GetComponent<Text>();
            descText.text = getString(3629) + tb.declaration;

            Text sizeText = go.transform.FindChild("SizeText").GetComponent<Text>();
            sizeText.text = getString(3592) + tb.mNumber + "/" + tb.mNumberLimit;

            UnityEngine.UI.Button button = go.transform.FindChild("Button").GetComponent<UnityEngine.UI.Button>();
            // Slots are reused across pages, so listeners for the team shown before must go.
            button.onClick.RemoveAllListeners();

            // A team that is already in the applied list gets a disabled button and no click
            // listener.
            if (teamProxy.alreadyApplyJoinTeamIdList.Contains(tb.teamId))
            {
                button.image.sprite = AssetManager.GetSprite("Scenes/scene_lobby_asset", "buttonBlue");
                button.GetComponentInChildren<Text>().text = getString(3419);
                button.enabled = false;
            }else
            {
                button.image.sprite = AssetManager.GetSprite("Scenes/scene_lobby_asset", "buttonYellow");
                button.GetComponentInChildren<Text>().text = getString(3420);
                button.enabled = true;
                button.onClick.AddListener(() =>
                {
                    // The lambda captures this row's bean and button, so IsFull is evaluated when
                    // the button is clicked.
                    applyJoinTeam(tb.teamId, button, tb.IsFull());
                });
            }


            go.SetActive(true);
        }

        private void applyJoinTeam(int teamId, UnityEngine.UI.Button button, bool isFull)
        {
            // A full team is rejected first, then a player level below 5; only after both checks
            // is the request sent.
            if (isFull)
            {
                CommonManager.Instance.openNotify(getString(3630));
            }else
            {
                if (LobbyManager.Instance.userInfo.lv < 5)
                {
                    CommonManager.Instance.openNotify(getString(3631));
                }else
                {
                    // Only the most recent request is remembered; the reply handler reads these
                    // two fields.
                    currentButton = button;
                    currentTeamId = teamId;
                    CommonManager.Instance.openLoading(5f);
                    ArrayList args = new ArrayList();
                    args.Add(teamId);
                    LobbyManager.Instance.callRemote("applyJoinTeam", args);
                }
            }
        }

        private UnityEngine.UI.Button currentButton;
        private int currentTeamId = 0;

        void OnDestroy()
        {
            // Also closes any loading overlay left open by a request that is still pending.
            LobbyManager.Instance.Scene.AutoPopLvUp = true;
            EventManager.Instance.Event -= eventHandler;
            CommonManager.Instance.closeLoading();
        }

    }
}
