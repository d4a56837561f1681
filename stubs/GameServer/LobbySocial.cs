// Stand-in for the game's lobby server, the social screens' side (friends, private chat, mail, ranks, teams):
// it keeps, for the run, a few other players, each character's friends and mails, the teams, and answers the
// screens' calls from them, with the beans their handlers (SSJJ/Packet/Handler) read. The other players are
// the server's own: they accept a friend request at once and a team lets anyone join without an audit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using SSJJ.Packet.AmfData;

namespace GameServer
{
    /// <summary>bean.CommonCharInfo: a player as the friend list and the search show it.</summary>
    public class CommonCharInfoData
    {
        public int characterId;
        public string characterName = "";
        public int lv = 1;
        public int teamId;
        public string teamName = "";
        public bool isOnline;
        public bool inGameServer;
        public long logoutTime;
        public long dateline;
        public int notReadChatNum;
    }

    /// <summary>bean.OnlineCharBaseInfo: a recommended player.</summary>
    public class OnlineCharBaseInfoData
    {
        public int cid;
        public string charName = "";
        public int lv;
        public int priority;
    }

    /// <summary>bean.ClientChatMessageBean: one line of a private chat.</summary>
    public class ChatMessageBeanData
    {
        public string sendCharName = "";
        public string content = "";
        public string dateline = "";
    }

    /// <summary>bean.MailBean: content is JSON ({"content":..., and "gold"/"gp"/"money" for an attachment}).</summary>
    public class MailBeanData
    {
        public long id;
        public int charId;
        public int fromCharId;
        public string fromer = "";
        public int type;
        public string title = "";
        public string content = "";
        public int readFlag;
        public long dateline;
        public int mailPackId;
        public int receivePackFlag;
        public string giftContent = "";
    }

    /// <summary>bean.ClientRankBean: one row of a ranking.</summary>
    public class RankBeanData
    {
        public int did;
        public int charId;
        public string country = "";
        public string charName = "";
        public int lv;
        public string teamName = "";
        public int number;
        public int curRank;
        public int lastRank;
        public int allNumber;
        public int userTotal;
    }

    /// <summary>bean.ClientTeamRankBean: a team as the team list and the team ranking show it (by team exp).</summary>
    public class TeamRankBeanData
    {
        public int teamId;
        public string name = "";
        public string leaderName = "";
        public long teamExp;
        public int teamLv;
        public int mNumber;
        public int mNumberLimit;
        public string declaration = "";
    }

    /// <summary>bean.ClientTeamBean: the team's page.</summary>
    public class TeamBeanData
    {
        public int teamId;
        public string name = "";
        public int createCharId;
        public int leaderCharId;
        public string leaderName = "";
        public int mNumber;
        public int mNumberLimit;
        public long teamExp;
        public int teamLv;
        public string declaration = "";
        public string notice = "";
        public string homepage = "";
        public string qq = "";
        public string yy = "";
        public int rank;
        public int battleEndNum;
        public int winNum;
        public int failNum;
        public long dateline;
        public int limit;
        public int mode;
    }

    /// <summary>bean.ClientTeamUserBean: one member of a team (jobFlag 1 is the leader).</summary>
    public class TeamUserBeanData
    {
        public int id;
        public int teamId;
        public int charId;
        public string playerName = "";
        public int lv = 1;
        public long teamExp;
        public int teamLv;
        public int jobFlag;
        public long dateline;
        public int status;
        public long logoutTime;
        public int avatarId;
    }

    /// <summary>The players, friends, chats, mails and teams the lobby server keeps for the run.</summary>
    public class SocialState
    {
        public static readonly SocialState World = new SocialState();

        public class Player
        {
            public int Id;
            public string Name;
            public int Lv = 1;
            public bool Online;
            public int TeamId;
            public int HeadKill, Integral;
            /// <summary>The balances: a character's are its wallet, which the shop and the hall take from too.</summary>
            public LobbyShop.Wallet Wallet = new LobbyShop.Wallet();
            public int Gold { get { return Wallet.Gold; } set { Wallet.Gold = value; } }
            public int Gp { get { return Wallet.GP; } set { Wallet.GP = value; } }
            public int Money { get { return Wallet.Money; } set { Wallet.Money = value; } }
            public int Exp { get { return Wallet.Exp; } set { Wallet.Exp = value; } }
        }

        public class Team
        {
            public int Id;
            public string Name;
            public int LeaderId;
            public string Declaration = "";
            public int Limit = 30;
            public long Exp;
            public readonly List<int> Members = new List<int>();
        }

        public readonly object Gate = new object();
        public readonly Dictionary<int, Player> Players = new Dictionary<int, Player>();
        public readonly Dictionary<int, List<int>> Friends = new Dictionary<int, List<int>>();
        public readonly Dictionary<int, List<MailBeanData>> Mails = new Dictionary<int, List<MailBeanData>>();
        public readonly Dictionary<string, List<ChatMessageBeanData>> Chats = new Dictionary<string, List<ChatMessageBeanData>>();
        public readonly List<Team> Teams = new List<Team>();
        long nextMailId = 1;
        int nextTeamId = 1;

        public SocialState()
        {
            // The server's own players, online in the lobby, and their team.
            Add(new Player { Id = 20001, Name = "Alpha", Lv = 12, Online = true, Gp = 8000, Exp = 52000, HeadKill = 310, Integral = 1500 });
            Add(new Player { Id = 20002, Name = "Bravo", Lv = 8, Online = true, Gp = 3000, Exp = 21000, HeadKill = 95, Integral = 1100 });
            Add(new Player { Id = 20003, Name = "Charlie", Lv = 15, Online = true, Gp = 12000, Exp = 80000, HeadKill = 640, Integral = 1800 });
            CreateTeam(20001, "Wolves", "Friendly team, all welcome", true);
            Join(Teams[0].Id, 20002);
            Teams[0].Exp = 12000;
            CreateTeam(20003, "Falcons", "Snipers only", true);
            Teams[1].Exp = 5200;
        }

        void Add(Player p) { Players[p.Id] = p; Friends[p.Id] = new List<int>(); Mails[p.Id] = new List<MailBeanData>(); }

        /// <summary>The character as a player; a character new to the server gets a first friend and two mails.</summary>
        public Player Enter(int id, string name, int lv)
        {
            Player p;
            if (Players.TryGetValue(id, out p)) { p.Name = name; p.Online = true; return p; }
            p = new Player { Id = id, Name = name, Lv = lv, Online = true, Wallet = LobbyShop.Shared.Of(id) };
            Add(p);
            MakeFriends(id, 20001);
            SendMail(id, "Welcome", "{\"content\":\"Welcome to the lobby! Take the gift below.\",\"gold\":1000,\"gp\":50000}", true);
            SendMail(id, "Notice", "{\"content\":\"Friends, mails, ranks and teams are open.\"}", false);
            return p;
        }

        public void MakeFriends(int a, int b)
        {
            if (!Friends[a].Contains(b)) Friends[a].Add(b);
            if (!Friends[b].Contains(a)) Friends[b].Add(a);
        }

        public void Unfriend(int a, int b)
        {
            Friends[a].Remove(b);
            if (Friends.ContainsKey(b)) Friends[b].Remove(a);
        }

        /// <summary>A system mail; with an attachment its pack id is set and the currency goes in the content.</summary>
        public MailBeanData SendMail(int to, string title, string content, bool attachment)
        {
            var mail = new MailBeanData
            {
                id = nextMailId++, charId = to, type = 2, title = title, content = content,
                dateline = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), mailPackId = attachment ? 1 : 0,
            };
            Mails[to].Add(mail);
            return mail;
        }

        /// <summary>A currency amount in a mail's JSON content ("gold":1000), 0 when it has none.</summary>
        public static int Amount(string content, string key)
        {
            var m = Regex.Match(content ?? "", "\"" + key + "\"\\s*:\\s*(\\d+)");
            return m.Success ? int.Parse(m.Groups[1].Value) : 0;
        }

        public Player Find(string name)
        {
            return Players.Values.FirstOrDefault(p => p.Name == name);
        }

        /// <summary>The chat between two players, the same list from either side.</summary>
        public List<ChatMessageBeanData> Chat(int a, int b)
        {
            string key = Math.Min(a, b) + ":" + Math.Max(a, b);
            List<ChatMessageBeanData> chat;
            if (!Chats.TryGetValue(key, out chat)) Chats[key] = chat = new List<ChatMessageBeanData>();
            return chat;
        }

        public Team TeamOf(int id)
        {
            Player p;
            return Players.TryGetValue(id, out p) ? Teams.FirstOrDefault(t => t.Id == p.TeamId) : null;
        }

        /// <summary>1 when made; the codes of GetCreateTeamRetStrByCode otherwise (-2 name taken, -3 in a team,
        /// -6 length, -11 not enough GP). Making a team costs 50000 GP.</summary>
        public int CreateTeam(int leader, string name, string declaration, bool free = false)
        {
            if (Players[leader].TeamId != 0) return -3;
            if (string.IsNullOrWhiteSpace(name) || name.Length > 12) return -6;
            if (Teams.Any(t => t.Name == name)) return -2;
            if (!free && Players[leader].Gp < 50000) return -11;
            if (!free) Players[leader].Gp -= 50000;
            var team = new Team { Id = nextTeamId++, Name = name, LeaderId = leader, Declaration = declaration ?? "" };
            Teams.Add(team);
            Join(team, leader);
            return 1;
        }

        /// <summary>2 when joined (no audit); -2 no such team, -3 already in one, -4 full.</summary>
        public int Join(int teamId, int id)
        {
            var team = Teams.FirstOrDefault(t => t.Id == teamId);
            if (team == null) return -2;
            if (Players[id].TeamId != 0) return -3;
            if (team.Members.Count >= team.Limit) return -4;
            Join(team, id);
            return 2;
        }

        void Join(Team team, int id)
        {
            team.Members.Add(id);
            Players[id].TeamId = team.Id;
        }

        /// <summary>Leaves the team; the last one out disbands it, a leader hands it to the next member.</summary>
        public int Quit(int id)
        {
            var team = TeamOf(id);
            if (team == null) return -1;
            team.Members.Remove(id);
            Players[id].TeamId = 0;
            if (team.Members.Count == 0) Teams.Remove(team);
            else if (team.LeaderId == id) team.LeaderId = team.Members[0];
            return 1;
        }

        /// <summary>The leader disbands the team: every member leaves it. 1 when done, -2 when not the leader.</summary>
        public int Disband(int id)
        {
            var team = TeamOf(id);
            if (team == null || team.LeaderId != id) return -2;
            foreach (var m in team.Members) Players[m].TeamId = 0;
            Teams.Remove(team);
            return 1;
        }

        /// <summary>A ranking's value of a player: 1 exp, 3 head kills, 4 GP, 5 race integral, 7 team's exp.</summary>
        public int Value(Player p, int type)
        {
            switch (type)
            {
                case 1: return p.Exp;
                case 3: return p.HeadKill;
                case 4: return p.Gp;
                case 5: return p.Integral;
                default: return 0;
            }
        }

        /// <summary>Every player in the ranking's order: higher value first, then lower id.</summary>
        public List<Player> Ranking(int type)
        {
            return Players.Values.OrderByDescending(p => Value(p, type)).ThenBy(p => p.Id).ToList();
        }
    }

    public partial class LobbyServer
    {
        static readonly bool socialBeans = RegisterSocialBeans();

        /// <summary>The level the stand-in gives a character (GAMESERVER_PLAYER_LEVEL, else 1).</summary>
        public static readonly int PlayerLevel = Env("GAMESERVER_PLAYER_LEVEL", 1);

        static bool RegisterSocialBeans()
        {
            lock (CAmf3Helper.classNameIndex)
            {
                CAmf3Helper.sendClassNameIndex[typeof(CommonCharInfoData)] = "bean.CommonCharInfo";
                CAmf3Helper.sendClassNameIndex[typeof(OnlineCharBaseInfoData)] = "bean.OnlineCharBaseInfo";
                CAmf3Helper.sendClassNameIndex[typeof(ChatMessageBeanData)] = "bean.ClientChatMessageBean";
                CAmf3Helper.sendClassNameIndex[typeof(MailBeanData)] = "bean.MailBean";
                CAmf3Helper.sendClassNameIndex[typeof(RankBeanData)] = "bean.ClientRankBean";
                CAmf3Helper.sendClassNameIndex[typeof(TeamRankBeanData)] = "bean.ClientTeamRankBean";
                CAmf3Helper.sendClassNameIndex[typeof(TeamBeanData)] = "bean.ClientTeamBean";
                CAmf3Helper.sendClassNameIndex[typeof(TeamUserBeanData)] = "bean.ClientTeamUserBean";
            }
            return true;
        }

        static CommonCharInfoData CharInfo(SocialState w, SocialState.Player p)
        {
            var team = w.TeamOf(p.Id);
            return new CommonCharInfoData
            {
                characterId = p.Id, characterName = p.Name, lv = p.Lv, isOnline = p.Online,
                teamId = team != null ? team.Id : 0, teamName = team != null ? team.Name : "",
            };
        }

        static TeamRankBeanData TeamRow(SocialState w, SocialState.Team t)
        {
            return new TeamRankBeanData
            {
                teamId = t.Id, name = t.Name, leaderName = w.Players[t.LeaderId].Name, teamExp = t.Exp,
                mNumber = t.Members.Count, mNumberLimit = t.Limit, declaration = t.Declaration,
            };
        }

        static TeamBeanData TeamPage(SocialState w, SocialState.Team t)
        {
            return new TeamBeanData
            {
                teamId = t.Id, name = t.Name, createCharId = t.LeaderId, leaderCharId = t.LeaderId,
                leaderName = w.Players[t.LeaderId].Name, mNumber = t.Members.Count, mNumberLimit = t.Limit,
                teamExp = t.Exp, declaration = t.Declaration, limit = 0, mode = 1,
                rank = w.Teams.OrderByDescending(x => x.Exp).ThenBy(x => x.Id).ToList().IndexOf(t) + 1,
            };
        }

        static TeamUserBeanData Member(SocialState w, SocialState.Team t, int id)
        {
            var p = w.Players[id];
            return new TeamUserBeanData
            {
                id = id, teamId = t.Id, charId = id, playerName = p.Name, lv = p.Lv,
                jobFlag = t.LeaderId == id ? 1 : 4, status = p.Online ? 1 : 0,
            };
        }

        static string Attribute(XmlElement e, string name)
        {
            return Uri.UnescapeDataString(e.GetAttribute(name).Replace('+', ' '));
        }

        /// <summary>Answers the social screens' calls; false for a call that is not theirs.</summary>
        bool HandleSocial(Session session, string function, ArrayList args)
        {
            if (session.Character == null)
                return false;
            var w = SocialState.World;
            int cid = (int)session.Character.Id;
            lock (w.Gate)
            {
                var me = w.Enter(cid, session.Character.Name, PlayerLevel);
                switch (function)
                {
                    // Friends.
                    case "showFriend":
                        Send(session, "onShowFriend", new ArrayList(w.Friends[cid].Select(f => CharInfo(w, w.Players[f])).ToList()));
                        return true;
                    case "getOnlineFriend":
                    {
                        var pairs = new ArrayList();
                        foreach (var f in w.Friends[cid])
                            if (w.Players[f].Online) { pairs.Add(f); pairs.Add(1); }
                        Send(session, "onGetOnlineFriend", pairs);
                        return true;
                    }
                    case "searchCharacterByName":
                    {
                        var found = w.Find(Arg(args, 0) as string);
                        if (found == null) Send(session, "onFriendMessage", 1);
                        else Send(session, "onSearchCharacterByName", CharInfo(w, found));
                        return true;
                    }
                    case "getCommonCharInfo":
                    {
                        var found = w.Find(Arg(args, 0) as string);
                        if (found != null) Send(session, "onSearchCharacterByName", CharInfo(w, found));
                        return true;
                    }
                    case "applyCreateFriend":
                    {
                        int other = IntArg(args, 0);
                        if (other == cid) Send(session, "onFriendMessage", 8);
                        else if (!w.Players.ContainsKey(other)) Send(session, "onFriendMessage", 1);
                        else if (w.Friends[cid].Contains(other)) Send(session, "onFriendMessage", 4);
                        else
                        {
                            w.MakeFriends(cid, other);
                            Send(session, "onAddFriend", CharInfo(w, w.Players[other]));
                        }
                        return true;
                    }
                    case "deleteFriend":
                    {
                        int other = IntArg(args, 0);
                        w.Unfriend(cid, other);
                        Send(session, "onDeleteFriend", other);
                        return true;
                    }
                    case "showRecommandFriendList":
                    case "refreshRecommandFriendList":
                    {
                        var list = new ArrayList();
                        foreach (var p in w.Players.Values)
                            if (p.Id != cid && p.Online && !w.Friends[cid].Contains(p.Id))
                                list.Add(new OnlineCharBaseInfoData { cid = p.Id, charName = p.Name, lv = p.Lv, priority = 7 });
                        Send(session, function == "showRecommandFriendList" ? "onShowRecommandFriend" : "onRefreshRecommandFriend", list);
                        return true;
                    }
                    case "getMessageByFriendCid":
                    {
                        int other = IntArg(args, 0);
                        Send(session, "onGetMessageByFriendCid", other, new ArrayList(w.Chat(cid, other)));
                        return true;
                    }
                    case "createMessage":
                    {
                        // The message as Message.toXML wrote it; a private one is kept in the two players' chat.
                        string xml = Arg(args, 0) as string ?? "";
                        var doc = new XmlDocument();
                        doc.LoadXml(xml);
                        var e = doc.DocumentElement;
                        int to;
                        if (Attribute(e, "type") == "personal" && int.TryParse(Attribute(e, "toCid"), out to))
                        {
                            var body = e.SelectSingleNode("body");
                            w.Chat(cid, to).Add(new ChatMessageBeanData
                            {
                                sendCharName = me.Name,
                                content = body != null ? Uri.UnescapeDataString(body.InnerText.Replace('+', ' ')) : "",
                                dateline = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds().ToString(),
                            });
                        }
                        Send(session, "callBackAddMessage", xml);
                        return true;
                    }

                    // Mail: the list, the read flag, the attachment, deleting.
                    case "getMailList":
                        Send(session, "callbackGetMailList", new ArrayList(w.Mails[cid]), IntArg(args, 0), 0);
                        return true;
                    case "getFriendMailList":
                        Send(session, "callbackGetFriendMailList", new ArrayList());
                        return true;
                    case "changeReadFlag":
                    {
                        var mail = w.Mails[cid].FirstOrDefault(m => m.id.ToString() == (Arg(args, 0) ?? "").ToString());
                        if (mail != null) mail.readFlag = 1;
                        Send(session, "onChangeReadFlag", Arg(args, 0));
                        return true;
                    }
                    case "getMailPackById":
                    case "getAllMailPacks":
                    {
                        foreach (var mail in w.Mails[cid])
                        {
                            if (mail.mailPackId == 0 || mail.receivePackFlag != 0) continue;
                            if (function == "getMailPackById" && mail.id.ToString() != (Arg(args, 0) ?? "").ToString()) continue;
                            mail.receivePackFlag = 1;
                            int gold = SocialState.Amount(mail.content, "gold"), gp = SocialState.Amount(mail.content, "gp"), money = SocialState.Amount(mail.content, "money");
                            if (gold > 0) { me.Gold += gold; Send(session, "onChangeGold", gold); }
                            if (gp > 0) { me.Gp += gp; Send(session, "onChangeGp", me.Gp); }
                            if (money > 0) { me.Money += money; Send(session, "onChangeMoney", money); }
                            Send(session, "onUpdateMail", mail);
                        }
                        Send(session, function == "getMailPackById" ? "callbackGetMailPackById" : "onGetAllMailPacks", Arg(args, 0) ?? "");
                        return true;
                    }
                    case "deleteMail":
                    {
                        string id = (Arg(args, 0) ?? "").ToString();
                        int removed = w.Mails[cid].RemoveAll(m => m.id.ToString() == id && (m.mailPackId == 0 || m.receivePackFlag != 0));
                        Send(session, "onDeleteMail", id, removed > 0 ? 0 : -1);
                        return true;
                    }

                    // Ranks: a page of ten rows from the start index, and the player's own place.
                    case "rankRaceIntegral":
                    case "rankFreeGp":
                    case "rankFreeExp":
                    case "rankFreeHeadkill":
                    {
                        int type = function == "rankRaceIntegral" ? 5 : function == "rankFreeGp" ? 4 : function == "rankFreeExp" ? 1 : 3;
                        int start = Math.Max(0, IntArg(args, 0));
                        var all = w.Ranking(type);
                        var rows = new ArrayList();
                        for (int i = start; i < Math.Min(all.Count, start + 10); i++)
                        {
                            var team = w.TeamOf(all[i].Id);
                            rows.Add(new RankBeanData
                            {
                                charId = all[i].Id, charName = all[i].Name, lv = all[i].Lv, teamName = team != null ? team.Name : "",
                                number = w.Value(all[i], type), curRank = i + 1, lastRank = i + 1, userTotal = all.Count,
                            });
                        }
                        Send(session, "callback" + char.ToUpperInvariant(function[0]) + function.Substring(1), rows, start / 10 + 1, all.Count, start);
                        return true;
                    }
                    case "getMyRank":
                    {
                        int type = IntArg(args, 0);
                        var all = w.Ranking(type);
                        int rank = all.FindIndex(p => p.Id == cid) + 1;
                        double beaten = all.Count > 1 ? (all.Count - rank) / (double)(all.Count - 1) : 1.0;
                        Send(session, "callbackGetMyRank", w.Value(me, type), 0, rank, beaten);
                        return true;
                    }

                    // Teams.
                    case "getUserExistTeamInfo":
                        Send(session, "onGetUserExistTeamInfo", me.TeamId != 0);
                        return true;
                    case "getTeamList":
                    case "getTeamListByName":
                    {
                        string name = function == "getTeamListByName" ? Arg(args, 0) as string ?? "" : "";
                        int start = Math.Max(0, IntArg(args, function == "getTeamListByName" ? 1 : 0));
                        var teams = w.Teams.Where(t => t.Name.Contains(name)).OrderByDescending(t => t.Exp).ThenBy(t => t.Id).ToList();
                        var rows = new ArrayList(teams.Skip(start).Take(5).Select(t => TeamRow(w, t)).ToList());
                        Send(session, "onGetTeamList", rows, teams.Count, start);
                        return true;
                    }
                    case "createTeam":
                    {
                        var dec = Regex.Match(Arg(args, 1) as string ?? "", "\"dec\"\\s*:\\s*\"([^\"]*)\"").Groups[1].Value;
                        int result = w.CreateTeam(cid, Arg(args, 0) as string, dec);
                        if (result == 1) Send(session, "onChangeGp", me.Gp);
                        Send(session, "onCreateTeam", result);
                        return true;
                    }
                    case "applyJoinTeam":
                        Send(session, "onApplyJoinTeam", w.Join(IntArg(args, 0), cid), IntArg(args, 0), 0);
                        return true;
                    case "getTeamInfoByTeamId":
                    {
                        var team = w.Teams.FirstOrDefault(t => t.Id == IntArg(args, 0));
                        if (team != null) Send(session, "onGetTeamInfoByTeamId", TeamPage(w, team));
                        return true;
                    }
                    case "getTeamInfo":
                    {
                        var team = w.TeamOf(cid);
                        if (team != null) Send(session, "onGetTeamInfo", TeamPage(w, team));
                        return true;
                    }
                    case "getTeamUserInfo":
                    {
                        var team = w.TeamOf(cid);
                        if (team != null) Send(session, "onGetTeamUserInfo", Member(w, team, cid));
                        return true;
                    }
                    case "getTeamMember":
                    {
                        var team = w.TeamOf(cid);
                        if (team != null) Send(session, "onGetTeamMember", new ArrayList(team.Members.Select(m => Member(w, team, m)).ToList()));
                        return true;
                    }
                    case "quitTeam":
                        Send(session, "onQuitTeam", w.Quit(cid));
                        return true;
                    case "disbandTeam":
                        Send(session, "onDisbandTeam", w.Disband(cid));
                        return true;
                }
            }
            return false;
        }
    }
}
