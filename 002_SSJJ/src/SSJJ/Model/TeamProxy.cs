/*
 * Holds the client's team state (the current team, the player's own member record, the sorted
 * member list and one page of team rankings) and sends team requests through
 * LobbyManager.Instance.callRemote. Each Change or Expand method stores the values it sends in a
 * field (declaration, limit, mode, notice, teamName, addNumber), and the matching Update method
 * later copies them into clientTeamBean and raises an event, so a Change call has to come before
 * its Update call. The rest maps experience points to rank tiers, maps server result codes to
 * localized messages, and checks names and declarations against a weighted length and the bad-word
 * filter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using UnityEngine;
using UnityEngine.UI;

using LitJson;

using Loader;

using SSJJ.UI;
using SSJJ.Data;
using SSJJ.Manager;

namespace SSJJ.Model
{
    public class TeamProxy
    {
        /// <summary>
        /// PageType divides a total count by this to get the number of ranking pages.
        /// </summary>
        public const int TEAM_RANK_PAGE_SIZE = 5; // 战队每页战队排名服务器下发的list数据数量
        public const string NO_TEAM_UI = "NoTeamUI";
        public const string TEAM_UI = "TeamUI";
        public const string TEAM_MEMBER_UI = "TeamMembersUI";
        public const string TEAM_RANKING_UI = "TeamRankingUI";

        public List<ClientTeamRankBean> teamList = new List<ClientTeamRankBean>(); // 战队当前页数据(根据翻页服务器下发)
        public List<int> alreadyApplyJoinTeamIdList = new List<int>();
        public ClientTeamBean clientTeamBean = null; // 当前战队信息
        public ClientTeamUserBean clientTeamUserBean = null; // 自己的战队成员信息（个人信息）
        /// <summary>
        /// InitMemberList fills this with the local player at index 0, followed by the other
        /// members in the order set by sort.
        /// </summary>
        public List<ClientTeamUserBean> teamMemberList = new List<ClientTeamUserBean>();

        // 两个管理界面可选项
        public List<string> auditingModeList;
        public List<string> levelLimitList;

        /// <summary>
        /// Builds the option lists for the two management dropdowns. levelLimitList gets five
        /// entries, 5 to 25 in steps of 5, each number joined to the localized level word, for
        /// example 5 plus the word for "级".
        /// </summary>
        public TeamProxy()
        {
            auditingModeList = new List<string>();
            auditingModeList.Add(getString(3657)); // 需要审核
            auditingModeList.Add(getString(3658)); // 无需审核
            levelLimitList = new List<string>();
            levelLimitList.Add(5 + getString(1875)); // 级
            levelLimitList.Add(10 + getString(1875));
            levelLimitList.Add(15 + getString(1875));
            levelLimitList.Add(20 + getString(1875));
            levelLimitList.Add(25 + getString(1875));
        }

        /// <summary>
        /// Shorthand for LanguageManager.GetString, so the text follows the current language.
        /// </summary>
        private string getString(int id)
        {
            return LanguageManager.GetString(id);
        }

        public string LastUI = "";
        public string CurrentUI = "";

        public string bundleName = "Scenes/scene_lobby_team";

        public void SetTeamList(ArrayList list)
        {

        }

        /// <summary>
        /// Rebuilds teamMemberList from a server list whose elements must all be
        /// ClientTeamUserBean, since the foreach casts each one. The entry whose charId equals the
        /// local character id is held aside, and if several match, the last one wins. The others
        /// are sorted and the held entry is put in front. If nothing matches, temp stays null and
        /// null is inserted at index 0.
        /// </summary>
        public void InitMemberList(ArrayList xx)
        {
            teamMemberList.Clear();
            ClientTeamUserBean temp = null;
            foreach (ClientTeamUserBean b in xx)
            {
                // Needs LobbyManager.Instance.userInfo to be set before this runs.
                if (b.charId == LobbyManager.Instance.userInfo.characterId)
                {
                    temp = b;
                }
                else
                {
                    teamMemberList.Add(b);
                }
            }
            teamMemberList.Sort(sort);
            // Inserted after sorting so the local player stays first whatever their status or job.
            teamMemberList.Insert(0, temp);
        }

        /// <summary>
        /// Comparison for List.Sort. Nulls come first, a higher status comes before a lower one,
        /// and at equal status a lower jobFlag comes first. For example, (status 2, jobFlag 3)
        /// sorts before (status 1, jobFlag 1), and (status 1, jobFlag 1) sorts before (status 1,
        /// jobFlag 2).
        /// </summary>
        static int sort(ClientTeamUserBean x, ClientTeamUserBean y)
        {
            if (x == null)
            {
                if (y == null)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            else
            {
                if (y == null)
                {
                    return 1;
                }
                else
                {
                    if (x.status > y.status)
                    {
                        return -1;
                    }
                    else if (x.status == y.status)
                    {
                        if (x.jobFlag < y.jobFlag)
                        {
                            return -1;
                        }
                        else if (x.jobFlag == y.jobFlag)
                        {
                            return 0;
                        }
                        else return 1;
                    }
                    else return 1;
                }
            }
        }

        /// <summary>
        /// Turns a decimal millisecond Unix timestamp into a local DateTime. Adding "0000"
        /// multiplies by 10,000, which turns milliseconds into 100-nanosecond TimeSpan ticks, so
        /// "1000" becomes 10,000,000 ticks, which is one second after the epoch. The epoch is
        /// shifted to local time before the span is added. A non-numeric string makes long.Parse
        /// throw.
        /// </summary>
        public DateTime GetTime(string timeStamp)
        {
            DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime
                (new System.DateTime(1970, 1, 1));

            long lTime = long.Parse(timeStamp + "0000");

            TimeSpan toNow = new System.TimeSpan(lTime);

            return dtStart.Add(toNow);
        }

        public Sprite GetAvatarSpriteById(int avatarId)
        {
            // The sprite name is "avatar_0" plus the id as written, so id 5 gives "avatar_05" and
            // id 12 gives "avatar_012". If the lookup returns null, it falls back to "avatar_001".
            Sprite sprite = AssetManager.GetSprite(bundleName, "avatar_0" + avatarId);
            if (sprite == null)
            {
                return AssetManager.GetSprite(bundleName, "avatar_001");
            }

            return sprite;
        }

        public string declaration = "";
        public int limit = 0;
        public int mode = 0;

        /// <summary>
        /// Keeps the team's current limit and mode and stores the new declaration as pending;
        /// UpdateTeamDeclaration applies it to clientTeamBean afterwards. clientTeamBean must not
        /// be null.
        /// </summary>
        public void ChangeTeamDeclaration(string declaration)
        {
            limit = clientTeamBean.limit;
            mode = clientTeamBean.mode;
            this.declaration = declaration;

            // The remote call takes four arguments: the first three go as empty strings and the
            // fourth is the JSON object with limit, mode and dec.
            ArrayList list = new ArrayList();
            list.Add("");
            list.Add("");
            list.Add("");
            JsonData data = new JsonData();
            data["limit"] = clientTeamBean.limit;
            data["mode"] = clientTeamBean.mode;
            data["dec"] = declaration;

            string strNotice = data.ToJson();
            list.Add(strNotice);
            LobbyManager.Instance.callRemote("changeTeamDeclaration", list);
        }

        /// <summary>
        /// Uses the same remote method as ChangeTeamDeclaration, so the server always receives all
        /// three values. Here the stored declaration is resent with the new limit and mode. If both
        /// values equal the current ones, nothing is stored or sent.
        /// </summary>
        public void ChangeTeamInfo(int limit, int mode)
        {
            if (limit == clientTeamBean.limit && mode == clientTeamBean.mode)
            {
                return;
            }
            this.limit = limit;
            this.mode = mode;
            this.declaration = clientTeamBean.declaration;

            ArrayList list = new ArrayList();
            list.Add("");
            list.Add("");
            list.Add("");
            JsonData data = new JsonData();
            data["limit"] = limit;
            data["mode"] = mode;
            data["dec"] = clientTeamBean.declaration;

            string strNotice = data.ToJson();
            list.Add(strNotice);
            LobbyManager.Instance.callRemote("changeTeamDeclaration", list);
        }

        /// <summary>
        /// Checks a declaration by weighted length. A character that encodes to exactly one byte in
        /// Encoding.Default counts 1 and any other character counts 2, and the check fails once the
        /// total passes 40, so 40 single-byte characters pass and 21 two-weight characters (42)
        /// fail. A length failure shows no notice, but the bad-word check that follows shows its
        /// own notice.
        /// </summary>
        public bool CheckDeclaration(string str)
        {
            int len = 0;
            foreach (var item in str)
            {
                string temp = item.ToString();
                if (temp.Length == Encoding.Default.GetByteCount(temp))
                {
                    len = len + 1;
                }
                else
                {
                    len = len + 2;
                }

                if (len > 40)
                {
                    return false;
                }
            }

            if (!HasNotDirtyWords(str))
            {
                return false;
            }

            return true;
        }

        public string notice = "";

        /// <summary>
        /// Stores the notice as pending and sends it; UpdateNotice copies it into clientTeamBean.
        /// </summary>
        public void ChangeNotice(string notice)
        {
            this.notice = notice;
            ArrayList list = new ArrayList();
            list.Add(notice);
            LobbyManager.Instance.callRemote("changeTeamNotice", list);
        }

        public string teamName = "";

        /// <summary>
        /// Stores the name as pending and sends it; UpdateTeamName copies it into clientTeamBean.
        /// </summary>
        public void ChangeTeamName(string name)
        {
            this.teamName = name;
            ArrayList list = new ArrayList();
            list.Add(name);
            LobbyManager.Instance.callRemote("changeTeamName", list);
        }

        /// <summary>
        /// Number of extra member slots last requested by ExpandTeam, added on by
        /// UpdateTeamNumberLimit.
        /// </summary>
        int addNumber = 0;
        public void ExpandTeam(int num)
        {
            addNumber = num;
            ArrayList list = new ArrayList();
            list.Add(num);
            LobbyManager.Instance.callRemote("extendTeam", list);
        }

        /// <summary>
        /// Requires clientTeamBean to be set. The event tells listeners to refresh the shown
        /// notice.
        /// </summary>
        public void UpdateNotice()
        {
            clientTeamBean.notice = notice;
            EventManager.Instance.RaiseEvent("team_changeNotice");
        }

        public void UpdateTeamName()
        {
            clientTeamBean.name = teamName;
            EventManager.Instance.RaiseEvent("team_changeTeamName");
        }

        public void UpdateTeamDeclaration()
        {
            clientTeamBean.declaration = declaration;
            clientTeamBean.limit = limit;
            clientTeamBean.mode = mode;
            EventManager.Instance.RaiseEvent("team_changeTeamDeclaration");
        }

        /// <summary>
        /// Adds the pending amount each time it is called, so it should run once per ExpandTeam.
        /// For example, with mNumberLimit 30, ExpandTeam(5) followed by this gives 35, and a second
        /// call without a new ExpandTeam gives 40.
        /// </summary>
        public void UpdateTeamNumberLimit()
        {
            clientTeamBean.mNumberLimit = clientTeamBean.mNumberLimit + addNumber;
            EventManager.Instance.RaiseEvent("team_extendTeam");
        }

        /// <summary>
        /// Maps job flags 1 to 6 to localized titles; any other flag gives an empty string.
        /// </summary>
        public string GetJobByUserFlag(int flag)
        {
            string job = "";
            switch (flag)
            {
                case 1:
                    job = getString(3203); // 队长
                    break;
                case 2:
                    job = getString(3204); // 副队长
                    break;
                case 3:
                    job = getString(3205); // 枪王
                    break;
                case 4:
                    job = getString(3206); // 之神
                    break;
                case 5:
                    job = getString(2923); // 战队
                    break;
                case 6:
                    job = getString(3207); // 副官
                    break;
            }

            return job;
        }

        /// <summary>
        /// The sprite name is "team_0" plus the rank, so rank 3 gives "team_03". There is no
        /// fallback sprite.
        /// </summary>
        public Sprite GetTeamRankIconSprite(int rank)
        {
            return AssetManager.GetSprite(this.bundleName, "team_0" + rank);
        }

        /// <summary>
        /// Tier names exist for ranks 1 to 6 and are followed by the localized suffix with id 573;
        /// any other rank returns the suffix alone.
        /// </summary>
        public string GetTeamRankName(int rank)
        {
            string teamRank = "";
            switch (rank)
            {
                case 1:
                    teamRank = getString(3659); // 铜牌
                    break;
                case 2:
                    teamRank = getString(1552); // 银牌
                    break;
                case 3:
                    teamRank = getString(444); // 金牌
                    break;
                case 4:
                    teamRank = getString(489); // 铂金
                    break;
                case 5:
                    teamRank = getString(3660); // 钻石
                    break;
                case 6:
                    teamRank = getString(646); // 王者
                    break;
            }

            return teamRank + getString(573);
        }

        /// <summary>
        /// Returns the exclusive upper bound that GetTeanRank uses for each tier, which is also the
        /// next tier's lower bound. Rank 6 has no upper bound and repeats the value of rank 5, and
        /// any unknown rank gives 0.
        /// </summary>
        public long GetPointUpLimitByRank(int rank)
        {
            long limit = 0;
            switch (rank)
            {
                case 1:
                    limit = 4500;
                    break;
                case 2:
                    limit = 250000;
                    break;
                case 3:
                    limit = 3000000;
                    break;
                case 4:
                    limit = 4500000;
                    break;
                case 5:
                    limit = 6800000;
                    break;
                case 6:
                    limit = 6800000;
                    break;
            }
            return limit;
        }

        /// <summary>
        /// A point value of 0 stands for "use the current team's teamExp", so an explicit 0 also
        /// reads clientTeamBean, which must not be null then. The tier edges are 4,500, 250,000,
        /// 3,000,000, 4,500,000 and 6,800,000; for example 250,000 gives 3 and 6,799,999 gives 5. A
        /// negative point value matches no branch and stays at 1.
        /// </summary>
        public int GetTeanRank(long point = 0)
        {
            int teamRankId = 1;
            if (point == 0)
            {
                point = clientTeamBean.teamExp;
            }
            if (point >= 0 && point < 4500)
            {
                teamRankId = 1;
            }
            else if (point >= 4500 && point < 250000)
            {
                teamRankId = 2;
            }
            else if (point >= 250000 && point < 3000000)
            {
                teamRankId = 3;
            }
            else if (point >= 3000000 && point < 4500000)
            {
                teamRankId = 4;
            }
            else if (point >= 4500000 && point < 6800000)
            {
                teamRankId = 5;
            }
            else if (point >= 6800000)
            {
                teamRankId = 6;
            }
            return teamRankId;
        }

        /// <summary>
        /// Maps member ranks 1 to 7 to localized titles; any other rank gives an empty string.
        /// </summary>
        public string GetTeamUserRankName(int rank)
        {
            string name = "";
            switch (rank)
            {
                case 1:
                    name = getString(3661); // 士兵
                    break;
                case 2:
                    name = getString(3662); // 中士
                    break;
                case 3:
                    name = getString(3663); // 军士
                    break;
                case 4:
                    name = getString(3664); // 骑士
                    break;
                case 5:
                    name = getString(3665); // 武士
                    break;
                case 6:
                    name = getString(3666); // 大将
                    break;
                case 7:
                    name = getString(3667); // 将军
                    break;
            }

            return name;
        }

        /// <summary>
        /// Returns the exclusive upper bounds that GetTeanUserRank uses for each tier. Rank 7 has
        /// no upper bound and repeats the 67,500 of rank 6, and any unknown rank gives 0.
        /// </summary>
        public long GetPointUpLimitByUserRank(int rank)
        {
            long limit = 0;
            switch (rank)
            {
                case 1:
                    limit = 1800;
                    break;
                case 2:
                    limit = 5400;
                    break;
                case 3:
                    limit = 10800;
                    break;
                case 4:
                    limit = 18900;
                    break;
                case 5:
                    limit = 32400;
                    break;
                case 6:
                    limit = 67500;
                    break;
                case 7:
                    limit = 67500;
                    break;
            }
            return limit;
        }

        /// <summary>
        /// Works like GetTeanRank but on the player's own member experience: 0 reads
        /// clientTeamUserBean.teamExp. The edges are 1,800, 5,400, 10,800, 18,900, 32,400 and
        /// 67,500; for example 10,800 gives 4 and 67,500 gives 7, and a negative value stays at 1.
        /// </summary>
        public int GetTeanUserRank(long point = 0)
        {
            int teamRankId = 1;
            if (point == 0)
            {
                point = clientTeamUserBean.teamExp;
            }

            if (point >= 0 && point < 1800)
            {
                teamRankId = 1;
            }
            else if (point >= 1800 && point < 5400)
            {
                teamRankId = 2;
            }
            else if (point >= 5400 && point < 10800)
            {
                teamRankId = 3;
            }
            else if (point >= 10800 && point < 18900)
            {
                teamRankId = 4;
            }
            else if (point >= 18900 && point < 32400)
            {
                teamRankId = 5;
            }
            else if (point >= 32400 && point < 67500)
            {
                teamRankId = 6;
            }
            else if (point >= 67500)
            {
                teamRankId = 7;
            }
            return teamRankId;
        }

        /// <summary>
        /// The fetch requests below all send a null argument list.
        /// </summary>
        public void GetTeamMember()
        {
            LobbyManager.Instance.callRemote("getTeamMember", null);
        }

        public void GetTeamInfo()
        {
            LobbyManager.Instance.callRemote("getTeamInfo", null);
        }

        public void GetTeamUserInfo()
        {
            LobbyManager.Instance.callRemote("getTeamUserInfo", null);
        }

        /// <summary>
        /// Counts the ranking pages, with at least one page. For example 0 gives 1, 5 gives 1, 6
        /// gives 2 and 11 gives 3.
        /// </summary>
        public int PageType(int number)
        {
            int PageCount = (int)Math.Ceiling(number / (TEAM_RANK_PAGE_SIZE * 1.0f));
            if (PageCount == 0)
            {
                return 1;
            }

            return PageCount;
        }

        /// <summary>
        /// With no search name, asks for the plain team list at the given start offset. Otherwise
        /// it searches by name through FindTeamByName, which checks the name first.
        /// </summary>
        public void PageTurning(int start, string teamName = null)
        {
            if (string.IsNullOrEmpty(teamName))
            {
                ArrayList list = new ArrayList();
                list.Add(start);
                LobbyManager.Instance.callRemote("getTeamList", list);
            }
            else
            {
                FindTeamByName(teamName, start);
            }
        }

        /// <summary>
        /// If the name fails TeamNameCheck, nothing is sent, since that check already showed its
        /// notice.
        /// </summary>
        public void FindTeamByName(string teamName, int start)
        {
            if (!TeamNameCheck(teamName))
            {
                return;
            }

            ArrayList list = new ArrayList();
            list.Add(teamName);
            list.Add(start);
            LobbyManager.Instance.callRemote("getTeamListByName", list);
        }

        /// <summary>
        /// An empty name fails without a notice. A filtered name containing '*' fails with the
        /// illegal-characters notice, and a weighted length over 16 fails with the too-long notice;
        /// for example 16 single-byte or 8 two-weight characters pass, but 9 two-weight characters
        /// fail.
        /// </summary>
        public bool PlayerNameCheck(string name)
        {
            if (name == "")
            {
                return false;
            }

            // 敏感词检查
            string str = BadWordManager.Instance.processSentenceLogic(name);
            foreach (var item in str)
            {
                if (item == '*')
                {
                    CommonManager.Instance.openNotify(getString(3668)); // 昵称含有非法字符,请更改
                    return false;
                }
            }

            int len = 0;
            foreach (var item in name)
            {
                string temp = item.ToString();
                if (temp.Length == Encoding.Default.GetByteCount(temp))
                {
                    len = len + 1;
                }
                else
                {
                    len = len + 2;
                }

                if (len > 16)
                {
                    CommonManager.Instance.openNotify(getString(3669)); // 昵称超过限定长度
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// When creating a team, an empty name shows a notice and fails. When searching, an empty
        /// name sends a request for the full list from offset 0, and then execution goes on to the
        /// checks below rather than returning. The length limit is 12 weighted units: 12
        /// single-byte or 6 two-weight characters.
        /// </summary>
        public bool TeamNameCheck(string teamName, bool isCreateTeam = false)
        {
            if (teamName == "")
            {
                if (isCreateTeam)
                {
                    CommonManager.Instance.openNotify(getString(3670)); // 战队名不能为空
                    return false;
                }
                else
                {
                    ArrayList list = new ArrayList();
                    list.Add(0); // 不传战队名，得到战队列表
                    LobbyManager.Instance.callRemote("getTeamList", list);
                }
            }

            if (!HasNotDirtyWords(teamName))
            {
                return false;
            }

            int len = 0;
            foreach (var item in teamName)
            {
                string temp = item.ToString();
                if (temp.Length == Encoding.Default.GetByteCount(temp))
                {
                    len = len + 1;
                }
                else
                {
                    len = len + 2;
                }

                if (len > 12)
                {
                    CommonManager.Instance.openNotify(getString(3671)); // 战队名超过限定长度
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The bad-word filter's output is scanned for '*', and any '*' counts as a hit. The
        /// illegal-characters notice is shown before returning false, so callers need not show
        /// their own.
        /// </summary>
        private bool HasNotDirtyWords(string s)
        {
            string str = BadWordManager.Instance.processSentenceLogic(s);
            foreach (var item in str)
            {
                if (item == '*')
                {
                    CommonManager.Instance.openNotify(getString(3668));  // 昵称含有非法字符,请更改
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Maps the negative codes from a join application to messages. For -7 the required level
        /// is formatted into the text, and any code not listed gives an empty string.
        /// </summary>
        public string GetApplyRetStrByCode(int code, int level = 0)
        {
            string retStr = "";

            switch (code)
            {
                case -1:
                    retStr = getString(3672); // 系统错误
                    break;
                case -2:
                    retStr = getString(3673); // 对方战队已解散
                    break;
                case -3:
                    retStr = getString(3674); // 您已加入战队
                    break;
                case -4:
                    retStr = getString(3675); // 战队人数已满
                    break;
                case -5:
                    retStr = getString(3676); // 申请人数已达上限
                    break;
                case -6:
                    retStr = getString(3677); // 运营模式错误
                    break;
                case -7:
                    retStr = string.Format(getString(3678), level); // 等级不足
                    break;
                case -10:
                    retStr = getString(2255); // 无效请求
                    break;
            }

            return retStr;
        }

        /// <summary>
        /// Maps team-creation result codes to messages. The same number can mean something
        /// different here than in the other mappers, so each kind of reply must use its own method.
        /// </summary>
        public string GetCreateTeamRetStrByCode(int code)
        {
            string retStr = "";

            switch (code)
            {
                case -1:
                    retStr = getString(3672); // 系统错误
                    break;
                case -2:
                    retStr = getString(3679); // 战队已经存在
                    break;
                case -3:
                    retStr = getString(3680); // 已经加入战队
                    break;
                case -4:
                    retStr = getString(3681); // 战队名称含有非法字符
                    break;
                case -5:
                    retStr = getString(3682); // 战队名称含有敏感词
                    break;
                case -6:
                    retStr = getString(3683); // 战队名称长度不符合要求
                    break;
                case -7:
                    retStr = getString(3684); // 战队公告含有非法字符
                    break;
                case -8:
                    retStr = getString(3685); // 战队公告含有敏感词
                    break;
                case -9:
                    retStr = getString(3686); // 战队公告长度不符合要求
                    break;
                case -10:
                    retStr = getString(2255); // 无效请求
                    break;
                case -11:
                    retStr = getString(3687); // 没有足够的点卷
                    break;
            }

            return retStr;
        }

        /// <summary>
        /// Maps job-assignment result codes to messages; any code not listed gives an empty string.
        /// </summary>
        public string GetJobFlagRetStrByCode(int code)
        {
            string retStr = "";

            switch (code)
            {
                case -1:
                    retStr = getString(2085); // 没有权限
                    break;
                case -2:
                    retStr = getString(3688); // 角色已存在
                    break;
                case -3:
                    retStr = getString(3689); // 队长只有0到1位
                    break;
                case -4:
                    retStr = getString(3690); // 副队长只有0到1位
                    break;
                case -5:
                    retStr = getString(3691); // 射击之神最多2位
                    break;
                case -10:
                    retStr = getString(2255); // 无效请求
                    break;
            }

            return retStr;
        }

        /// <summary>
        /// Maps result codes for accepting a join request to messages. Here -1 means the team was
        /// disbanded, while in GetApplyRetStrByCode -1 is a system error.
        /// </summary>
        public string GetAgreeJoinTeamRetStrByCode(int code)
        {
            string retStr = "";

            switch (code)
            {
                case -1:
                    retStr = getString(3673); // 对方战队已解散
                    break;
                case -2:
                    retStr = getString(3692); // 对方战队人数已达上限
                    break;
                case -3:
                    retStr = getString(2085); // 没有权限
                    break;
                case -4:
                    retStr = getString(3693); // 您已加入战队
                    break;
                case -5:
                    retStr = getString(3675); // 战队人数已满
                    break;
                case -6:
                    retStr = getString(3694); // 申请人数已达上限
                    break;
                case -10:
                    retStr = getString(2255); // 无效请求
                    break;
            }

            return retStr;
        }

        /// <summary>
        /// Unlike the other mappers, this one also maps the positive success codes 1 to 3, for
        /// disband, leave and member removal, besides the failure codes.
        /// </summary>
        public string GetChangeTeamleaderRetStrByCode(int code)
        {
            string retStr = "";

            switch (code)
            {
                case 1:
                    retStr = getString(3695); // 战队解散成功
                    break;
                case 2:
                    retStr = getString(3696); // 退出战队成功
                    break;
                case 3:
                    retStr = getString(3697); // 成功移除队员
                    break;
                case -1:
                    retStr = getString(2085); // 没有权限
                    break;
                case -2:
                    retStr = getString(3698); // 战队中有队员没有退出不能解散
                    break;
                case -3:
                    retStr = getString(3699); // 队长操作无效
                    break;
                case -4:
                    retStr = getString(3700); // 操作无效
                    break;
                case -10:
                    retStr = getString(2255); // 无效请求
                    break;
            }

            return retStr;
        }

        public void getUserExistTeamInfo()
        {
            LobbyManager.Instance.callRemote("getUserExistTeamInfo", null);
        }
    }
}
