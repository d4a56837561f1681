// Stand-in for the game's lobby server, the hall's side: the welfare screen (monthly sign-in and its
// milestone packs, the day's welfare, the day's surprise weapon, the o'clock chests) and the player's
// currency, kept per character for the run and answered from it. The rewards are read from the tables
// the client ships (StreamingAssets/Scenes/scene_lobby_data), standing in for the server's own copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace GameServer
{
    /// <summary>bean.SignGiftStatusBean: the days counted for the milestone packs and which were taken.</summary>
    public class SignGiftStatusBeanData
    {
        public int awardDayCount;
        public int awardID;
        public bool dayThreeGift;
        public bool daySevenGift;
        public bool dayFourteenGift;
        public bool dayTwentyGift;
        public bool wholeSignGift;
    }

    /// <summary>bean.ClientSignInBean: this month's signed days (day of month) and make-ups.</summary>
    public class SignInBeanData
    {
        public int charId;
        public int totalCount;
        public int onlineTime;
        public ArrayList signInList = new ArrayList();
        public ArrayList reSignInList = new ArrayList();
        public SignGiftStatusBeanData signGiftStatusBean = new SignGiftStatusBeanData();
        public string username = "";
        public int lv = 1;
        public long StartServiceTime;
        public ArrayList mobileSignInList = new ArrayList();
        public ArrayList mobileReSignInList = new ArrayList();
    }

    /// <summary>bean.AnnounceInfo: one announcement the lobby scrolls (start and end in milliseconds, dateline in seconds).</summary>
    public class AnnounceInfoData
    {
        public long id;
        public int ttype;
        public string content = "";
        public int flag = 1;
        public long startTime;
        public long endTime;
        public string flaggm = "";
        public long dateline;
        public int roomChannelId;
        public int announceType;
        public int intervalTime;
    }

    /// <summary>One character's hall state for the run.</summary>
    public class Hall
    {
        /// <summary>Days signed for each milestone pack (the client's packday: 3, 7, 14, 20, 30).</summary>
        public static readonly int[] PackDays = { 3, 7, 14, 20, 30 };
        /// <summary>The o'clock chests' hours; each opens for one hour.</summary>
        public static readonly int[] ChestHours = { 12, 18, 20, 22 };
        public const int ChestGold = 15, ChestGp = 100, SurpriseMinutes = 15, ReSignMinutes = 60;
        /// <summary>What every signed day gives beside its own reward (SignInUI.showReword).</summary>
        public const int SignInGold = 10, SignInGp = 100, SignInExp = 100;

        /// <summary>The balances are the character's wallet, which the shop's buying also takes from.</summary>
        public LobbyShop.Wallet Wallet;
        public int Gold { get { return Wallet.Gold; } set { Wallet.Gold = value; } }
        public int Gp { get { return Wallet.GP; } set { Wallet.GP = value; } }
        public int Money { get { return Wallet.Money; } set { Wallet.Money = value; } }
        public int Month = -1;
        public readonly SignInBeanData SignIn = new SignInBeanData();
        public readonly Dictionary<string, int> GoldToday = new Dictionary<string, int>();
        public readonly HashSet<int> ChestsTaken = new HashSet<int>();
        public int SurpriseTaken;
        public DateTime Since = DateTime.Now;

        /// <summary>A new month starts a new sign-in card; a new day a new day's welfare.</summary>
        public void Roll(DateTime now)
        {
            int month = now.Year * 12 + now.Month;
            if (month != Month)
            {
                Month = month;
                SignIn.signInList.Clear();
                SignIn.reSignInList.Clear();
                SignIn.totalCount = 0;
                SignIn.signGiftStatusBean = new SignGiftStatusBeanData();
            }
            if (Since.Date != now.Date)
            {
                GoldToday.Clear();
                ChestsTaken.Clear();
                SurpriseTaken = 0;
                Since = now.Date;
            }
        }

        public int OnlineMinutes(DateTime now)
        {
            return (int)(now - Since).TotalMinutes;
        }

        /// <summary>The gold the welfare's sources have given in all.</summary>
        public int GoldEarned;

        public void AddGold(string source, int gold)
        {
            Gold += gold;
            GoldEarned += gold;
            int had;
            GoldToday.TryGetValue(source, out had);
            GoldToday[source] = had + gold;
        }

        /// <summary>The day's welfare: gold earned in total and today, and today's gold from each source.</summary>
        public string DayWelfare()
        {
            int today = 0;
            foreach (var g in GoldToday.Values) today += g;
            var parts = new List<string> { "total|" + GoldEarned, "today|" + today };
            foreach (var source in new[] { "signin", "headkilldiamond", "daytask", "treasurechest", "pvegetgold" })
            {
                int g;
                GoldToday.TryGetValue(source, out g);
                parts.Add(source + "|" + g);
            }
            return string.Join(",", parts);
        }

        /// <summary>Each chest: -1 not open yet, 0 open now, 1 taken, 2 missed.</summary>
        public string Chests(DateTime now)
        {
            var states = new List<string>();
            foreach (int h in ChestHours)
                states.Add(ChestsTaken.Contains(h) ? "1" : now.Hour < h ? "-1" : now.Hour == h ? "0" : "2");
            return string.Join(",", states);
        }

        public bool MilestoneTaken(int index)
        {
            var s = SignIn.signGiftStatusBean;
            switch (index)
            {
                case 1: return s.dayThreeGift;
                case 2: return s.daySevenGift;
                case 3: return s.dayFourteenGift;
                case 4: return s.dayTwentyGift;
                default: return s.wholeSignGift;
            }
        }

        public void TakeMilestone(int index)
        {
            var s = SignIn.signGiftStatusBean;
            switch (index)
            {
                case 1: s.dayThreeGift = true; break;
                case 2: s.daySevenGift = true; break;
                case 3: s.dayFourteenGift = true; break;
                case 4: s.dayTwentyGift = true; break;
                default: s.wholeSignGift = true; break;
            }
            s.awardID = index;
        }
    }

    public partial class LobbyServer
    {
        static readonly Dictionary<long, Hall> halls = new Dictionary<long, Hall>();
        /// <summary>When this stand-in service started: no day before it can be signed or made up.</summary>
        static readonly long serviceStart = DateTimeOffset.Now.ToUnixTimeSeconds();

        static readonly bool hallBeans = RegisterHallBeans();

        /// <summary>The announcements of this service: GAMESERVER_ANNOUNCE, texts separated by '|' (by default a
        /// welcome), each valid for a day from the service's start.</summary>
        static ArrayList Announcements()
        {
            var list = new ArrayList();
            var texts = Environment.GetEnvironmentVariable("GAMESERVER_ANNOUNCE") ?? "欢迎来到本地服务器";
            foreach (var text in texts.Split('|'))
                if (text.Length > 0)
                    list.Add(new AnnounceInfoData { id = list.Count + 1, content = text, endTime = (serviceStart + 86400) * 1000 });
            return list;
        }

        static bool RegisterHallBeans()
        {
            lock (SSJJ.Packet.AmfData.CAmf3Helper.classNameIndex)
            {
                SSJJ.Packet.AmfData.CAmf3Helper.sendClassNameIndex[typeof(SignInBeanData)] = "bean.ClientSignInBean";
                SSJJ.Packet.AmfData.CAmf3Helper.sendClassNameIndex[typeof(SignGiftStatusBeanData)] = "bean.SignGiftStatusBean";
                SSJJ.Packet.AmfData.CAmf3Helper.sendClassNameIndex[typeof(AnnounceInfoData)] = "bean.AnnounceInfo";
            }
            return true;
        }

        public static Hall HallOf(long characterId)
        {
            lock (halls)
            {
                Hall h;
                if (!halls.TryGetValue(characterId, out h)) halls[characterId] = h = new Hall { Wallet = LobbyShop.Shared.Of(characterId) };
                h.Roll(DateTime.Now);
                return h;
            }
        }

        /// <summary>The client's root: SSJJ_ROOT, else the folder above the program that holds SSJJ.sln.</summary>
        public static string ClientRoot()
        {
            var root = Environment.GetEnvironmentVariable("SSJJ_ROOT");
            for (var dir = new DirectoryInfo(AppContext.BaseDirectory); root == null && dir != null; dir = dir.Parent)
                if (File.Exists(Path.Combine(dir.FullName, "SSJJ.sln"))) root = dir.FullName;
            return root ?? ".";
        }

        /// <summary>A table of the client's data (rows of tag → text), as the server's copy of it.</summary>
        public static List<Dictionary<string, string>> Table(string name)
        {
            var rows = new List<Dictionary<string, string>>();
            var path = Path.Combine(ClientRoot(), "StreamingAssets", "Scenes", "scene_lobby_data", name);
            foreach (var item in XDocument.Load(path).Root.Elements("item"))
            {
                var row = new Dictionary<string, string>();
                foreach (var e in item.Elements()) row[e.Name.LocalName] = e.Value;
                rows.Add(row);
            }
            return rows;
        }

        /// <summary>The reward of a signed day (tpl_signinperday): gold (type 5), GP (6) or money (7).</summary>
        void GiveDayReward(Session session, Hall hall, int day)
        {
            foreach (var row in Table("tpl_signinperday.xml"))
            {
                if (row["id"] != day.ToString()) continue;
                int type = int.Parse(row["type"]), amount = int.Parse(row["itemID"]);
                if (type == 5) { hall.AddGold("signin", amount); Send(session, "onChangeGold", amount); }
                else if (type == 6) { hall.Gp += amount; Send(session, "onChangeGp", hall.Gp); }
                else if (type == 7) { hall.Money += amount; Send(session, "onChangeMoney", amount); }
                Send(session, "onShowGiftForEverySignIn", type + "-" + amount);
            }
            // and what SignInUI.showReword lists with every signed day: 10 gold, 100 GP, 100 exp
            hall.AddGold("signin", Hall.SignInGold);
            Send(session, "onChangeGold", Hall.SignInGold);
            GiveReward(session, 0, Hall.SignInGp, Hall.SignInExp);
        }

        /// <summary>The sessions in the hall: a chat message is broadcast to them.</summary>
        static readonly List<Session> hallSessions = new List<Session>();

        /// <summary>A chat message (the client's message XML) goes back to every session in the hall, the sender's
        /// too, as the server's broadcast; a whisper (type personal) to its sender and its addressee only.</summary>
        void Broadcast(Session from, string xml)
        {
            var to = XDocument.Parse(xml).Root;
            bool personal = (string)to.Attribute("type") == "personal";
            string toCid = (string)to.Attribute("toCid");
            Session[] all;
            lock (hallSessions) all = hallSessions.ToArray();
            foreach (var s in all)
            {
                if (personal && s != from && (s.Character == null || s.Character.Id.ToString() != toCid)) continue;
                try { Send(s, "callBackAddMessage", xml); }
                catch (IOException) { lock (hallSessions) hallSessions.Remove(s); }
                catch (ObjectDisposedException) { lock (hallSessions) hallSessions.Remove(s); }
            }
        }

        partial void HandleHall(Session session, string function, ArrayList args)
        {
            if (session.Character == null) return;
            lock (hallSessions) if (!hallSessions.Contains(session)) hallSessions.Add(session);
            if (function == "createMessage")
            {
                // An empty message is not passed on.
                var xml = Arg(args, 0) as string;
                if (!string.IsNullOrEmpty(xml)) Broadcast(session, xml);
                return;
            }
            var hall = HallOf(session.Character.Id);
            var now = DateTime.Now;
            var sign = hall.SignIn;
            lock (hall)
            {
                switch (function)
                {
                    case "getClientSignInBean":
                        sign.charId = (int)session.Character.Id;
                        sign.username = session.Account ?? "";
                        sign.onlineTime = hall.OnlineMinutes(now);
                        sign.StartServiceTime = serviceStart;
                        Send(session, "onGetClientSignInBean", 1, sign);
                        break;
                    case "signInPerDay":
                        // Today once: the day is marked, counted for the packs and its reward given.
                        if (sign.signInList.Contains(now.Day))
                        {
                            Send(session, "onSignInByDay", 0, "", now.Day);
                            break;
                        }
                        sign.signInList.Add(now.Day);
                        sign.totalCount++;
                        sign.signGiftStatusBean.awardDayCount++;
                        Send(session, "onSignInByDay", 1, "", now.Day);
                        GiveDayReward(session, hall, now.Day);
                        break;
                    case "reSignInOncePerDay":
                    {
                        // One make-up a day, after an hour online, for the latest day missed since the service began.
                        int missed = 0;
                        var start = DateTimeOffset.FromUnixTimeSeconds(serviceStart).LocalDateTime;
                        for (int d = now.Day - 1; d > 0 && missed == 0; d--)
                            if (!sign.signInList.Contains(d) && !sign.reSignInList.Contains(d) && (start.Year != now.Year || start.Month != now.Month || d >= start.Day))
                                missed = d;
                        if (missed == 0 || sign.reSignInList.Contains(now.Day) || hall.OnlineMinutes(now) < Hall.ReSignMinutes)
                        {
                            Send(session, "onResignInPerDay", 0, "", 0);
                            break;
                        }
                        sign.reSignInList.Add(now.Day);
                        sign.totalCount++;
                        sign.signGiftStatusBean.awardDayCount++;
                        Send(session, "onResignInPerDay", 1, "", now.Day);
                        GiveDayReward(session, hall, missed);
                        break;
                    }
                    case "getSignInReward":
                    {
                        int index = IntArg(args, 0);
                        if (index < 1 || index > 5 || hall.MilestoneTaken(index) || sign.signGiftStatusBean.awardDayCount < Hall.PackDays[index - 1])
                            break;
                        hall.TakeMilestone(index);
                        Send(session, "onUpdateSignInAddUpGiftStatus", sign.signGiftStatusBean, index);
                        break;
                    }
                    case "getAnnounceList":
                        Send(session, "callBackGetAnnounceList", Announcements());
                        break;
                    case "getDayWelfareInfo":
                        Send(session, "onGetDayWelfareInfo", hall.DayWelfare());
                        break;
                    case "getOclockChestsInfo":
                        Send(session, "onGetOclockChestsInfo", hall.Chests(now));
                        break;
                    case "receiveOclockChest":
                        // The chest open this hour, once: its gold and GP.
                        if (Array.IndexOf(Hall.ChestHours, now.Hour) < 0 || !hall.ChestsTaken.Add(now.Hour))
                        {
                            Send(session, "onGetOclockChest", "false");
                            break;
                        }
                        hall.AddGold("treasurechest", Hall.ChestGold);
                        hall.Gp += Hall.ChestGp;
                        Send(session, "onChangeGold", Hall.ChestGold);
                        Send(session, "onChangeGp", hall.Gp);
                        Send(session, "onGetOclockChest", "true");
                        break;
                    case "getDaySurpriseWeaopnListInfo":
                    {
                        // The surprise weapons are the shop's weapons (14 of them); one a day may be taken
                        // after 15 minutes online.
                        var list = new List<string>();
                        foreach (var row in Table("tpl_shop_weapon.xml"))
                            if (list.Count < 14) list.Add(row["id"] + "|" + (row["id"] == hall.SurpriseTaken.ToString() ? "1" : "0"));
                        Send(session, "onGetDaySurpriseWeaopnListInfo", string.Join(",", list), hall.SurpriseTaken == 0, hall.OnlineMinutes(now));
                        break;
                    }
                    case "receiveDaySurpriseWeaopn":
                    {
                        var weapons = Table("tpl_shop_weapon.xml");
                        if (hall.SurpriseTaken != 0 || hall.OnlineMinutes(now) < Hall.SurpriseMinutes || weapons.Count == 0)
                            break;
                        hall.SurpriseTaken = int.Parse(weapons[new Random().Next(Math.Min(14, weapons.Count))]["id"]);
                        Send(session, "onReceiveDaySurpriseWeaopn", hall.SurpriseTaken);
                        break;
                    }
                }
            }
        }

        partial void HandleHall(Session session, string function, ArrayList args);
    }
}
