// Stand-in for the game's lobby server, the side of the daily tasks, masteries, activities and pay gifts:
// it keeps what each character claimed while the server runs and answers the screens' calls from it.
// The day's progress it knows of is the login (task 1); battles report none here. Nothing is paid.
// A claimed task, box or mastery gives the character its GP, exp and items (the mail's way, GiveReward).
using System.Collections;
using System.Collections.Generic;
using SSJJ.Packet.AmfData;

namespace GameServer
{
    /// <summary>bean.DailyTaskData: one of the day's tasks.</summary>
    public class DailyTaskDataBean
    {
        public int taskId;
        public int completeNums;
        public int isGetedReward;
        public int order;
    }

    /// <summary>bean.ClientDailyTaskBean: the day's score, the four boxes' claimed flags and the tasks.</summary>
    public class DailyTaskInfoBean
    {
        public int score;
        public bool firstTreasureGetFlag;
        public bool secondTreasureGetFlag;
        public bool thirdTreasureGetFlag;
        public bool fourthTreasureGetFlag;
        public ArrayList dailyTaskArr = new ArrayList();
    }

    /// <summary>bean.ClientEveryDayMissionBean: a daily mission's progress.</summary>
    public class EveryDayMissionBean
    {
        public int activityId;
        public int missionId;
        public int completeNum;
        public bool rewarded;
        public double infoDate;
    }

    /// <summary>What one character has done and claimed today.</summary>
    public class ActivityRecord
    {
        public readonly DailyTaskInfoBean Tasks = new DailyTaskInfoBean();
        public readonly bool[] Boxes = new bool[5];
        /// <summary>How often each activity's reward was taken.</summary>
        public readonly Dictionary<int, int> Joined = new Dictionary<int, int>();
        /// <summary>Mastery levels by skill id; "0" the resets, "100" the free GP taken.</summary>
        public readonly Hashtable Mastery = new Hashtable { { "0", 0 }, { "100", 0 } };
    }

    public partial class LobbyServer
    {
        /// <summary>The server's daily tasks: id → (times needed, score given). Task 1 is the day's login.</summary>
        static readonly Dictionary<int, int[]> DailyTasks = new Dictionary<int, int[]>
        {
            { 1, new[] { 1, 20 } }, { 2, new[] { 3, 20 } }, { 3, new[] { 1, 20 } },
        };
        /// <summary>The score each of the four boxes needs, and what it gives (type-id-count-seconds).</summary>
        static readonly int[] BoxScores = { 0, 20, 40, 60, 100 };
        static readonly string[] BoxRewards = { "", "1-5-1-86400", "1-5-1-86400", "1-5-1-172800", "1-5-1-259200" };

        /// <summary>The open activities: id → (type, level needed (minutes online for type 9), the activity it needs taken first).
        /// Types 20, 51 and 52 are pay gifts (a payment is never made here), 54 the level fund (free to
        /// join), 53 its steps; 739-745 the artifact pieces' login gift and online-time gifts.</summary>
        static readonly Dictionary<int, int[]> Activities = new Dictionary<int, int[]>
        {
            { 801, new[] { 20, 0, 0 } }, { 802, new[] { 20, 0, 0 } }, { 803, new[] { 52, 0, 0 } }, { 804, new[] { 51, 0, 0 } },
            { 805, new[] { 54, 0, 0 } }, { 806, new[] { 53, 1, 805 } }, { 807, new[] { 53, 10, 805 } },
            { 811, new[] { 21, 0, 0 } }, { 812, new[] { 22, 0, 0 } }, { 813, new[] { 23, 0, 0 } }, { 814, new[] { 23, 0, 0 } },
            { 815, new[] { 8, 0, 0 } }, { 816, new[] { 50, 0, 0 } }, { 817, new[] { 60, 0, 0 } }, { 818, new[] { 45, 0, 0 } },
            { 819, new[] { 45, 0, 0 } }, { 820, new[] { 53, 0, 0 } }, { 821, new[] { 18, 0, 0 } }, { 822, new[] { 19, 0, 0 } },
            { 823, new[] { 16, 0, 0 } }, { 824, new[] { 9, 0, 0 } }, { 825, new[] { 18, 0, 0 } }, { 826, new[] { 16, 0, 0 } },
            { 827, new[] { 16, 0, 0 } }, { 828, new[] { 16, 0, 0 } }, { 829, new[] { 9, 30, 0 } }, { 830, new[] { 9, 60, 0 } },
            { 739, new[] { 0, 0, 0 } }, { 740, new[] { 9, 10, 0 } }, { 741, new[] { 9, 20, 0 } }, { 742, new[] { 9, 30, 0 } },
            { 743, new[] { 9, 40, 0 } }, { 744, new[] { 9, 50, 0 } }, { 745, new[] { 9, 60, 0 } },
        };

        /// <summary>The gold joining the level fund gives, as its panel shows it (LevelFund.CallBackInfo).</summary>
        const int FundJoinGold = 600;

        static readonly Dictionary<long, ActivityRecord> records = new Dictionary<long, ActivityRecord>();
        static readonly bool activityBeans = RegisterActivityBeans();

        static bool RegisterActivityBeans()
        {
            lock (CAmf3Helper.classNameIndex)
            {
                CAmf3Helper.sendClassNameIndex[typeof(DailyTaskDataBean)] = "bean.DailyTaskData";
                CAmf3Helper.sendClassNameIndex[typeof(DailyTaskInfoBean)] = "bean.ClientDailyTaskBean";
                CAmf3Helper.sendClassNameIndex[typeof(EveryDayMissionBean)] = "bean.ClientEveryDayMissionBean";
            }
            return true;
        }

        /// <summary>The character's record; a new one has logged in today (task 1 done).</summary>
        static ActivityRecord Record(Session session)
        {
            long cid = session.Character != null ? session.Character.Id : 0;
            lock (records)
            {
                ActivityRecord r;
                if (!records.TryGetValue(cid, out r))
                {
                    r = new ActivityRecord();
                    int order = 0;
                    foreach (var t in DailyTasks)
                        r.Tasks.dailyTaskArr.Add(new DailyTaskDataBean { taskId = t.Key, order = order++, completeNums = t.Key == 1 ? 1 : 0 });
                    records[cid] = r;
                }
                return r;
            }
        }

        /// <summary>Answers the calls of these screens; false for a call that is not theirs.</summary>
        bool HandleActivities(Session session, string function, ArrayList args)
        {
            var r = Record(session);
            lock (r)
            {
                switch (function)
                {
                    case "getDailyTaskInfo":
                        Send(session, "onGetDailyTaskInfo", r.Tasks);
                        return true;
                    case "getDailyTaskGiftById":
                    {
                        int ok = ClaimTask(r, IntArg(args, 0));
                        // the task's GP and exp (tpl_taskperday), as its completion panel shows them
                        if (ok == 1)
                            foreach (var row in Table("tpl_taskperday.xml"))
                                if (row["id"] == IntArg(args, 0).ToString()) GiveReward(session, 0, int.Parse(row["GP"]), int.Parse(row["exp"]));
                        Send(session, "onGetDailyTaskGiftById", ok, IntArg(args, 0));
                        Send(session, "onUpdateDailyTaskInfo", r.Tasks);
                        return true;
                    }
                    case "getDailyTreasureGiftById":
                    {
                        int box = IntArg(args, 0);
                        int ok = ClaimBox(r, box);
                        if (ok == 1)
                        {
                            // the box's item goes to the storage, with the GP its claim notice names
                            var p = BoxRewards[box].Split('-'); // type-id-count-seconds
                            Send(session, "onAddStorage", LobbyShop.Shared.Give(session.Character.Id, int.Parse(p[0]), int.Parse(p[1]), int.Parse(p[2]),
                                int.Parse(p[3]) / 3600, System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()));
                            GiveReward(session, 0, BoxGp, 0);
                        }
                        Send(session, "onGetDailyTreasureGiftById", ok, ok == 1 ? BoxRewards[box] : "", box);
                        Send(session, "onUpdateDailyTaskInfo", r.Tasks);
                        return true;
                    }
                    case "getAvilableActivityList":
                    {
                        // id, start and end (seconds): open since yesterday, for a month.
                        long now = System.DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                        var list = new ArrayList();
                        foreach (var id in Activities.Keys)
                        {
                            list.Add(id);
                            list.Add((double)(now - 86400));
                            list.Add((double)(now + 30 * 86400));
                        }
                        Send(session, "onGetAvilableActivityList", list);
                        return true;
                    }
                    case "getActInfo":
                    {
                        int id = IntArg(args, 0);
                        int type = Activities.ContainsKey(id) ? Activities[id][0] : 0;
                        // A daily pay gift: today, and not taken (nothing was paid today).
                        if (type == 51)
                            Send(session, "onGetEverydayRechargeActInfo", id, System.DateTime.Now.ToString("yyyy-MM-dd"), false);
                        // The week's logins: today is the first day; its pack is taken once.
                        else if (type == 19)
                            Send(session, "onGetFirstLoginTimerActInfo", id, 1, (double)System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
                                r.Joined.ContainsKey(id) ? new ArrayList { 1 } : new ArrayList(), r.Joined.ContainsKey(id));
                        // An online-time award: taken or not, and today's online time (none counted here).
                        else if (type == 9)
                            Send(session, "ongetClientLogPackAwardBeanByActivityId", id, "", r.Joined.ContainsKey(id), 0);
                        return true;
                    }
                    case "getMultipleActInfo":
                    {
                        // 33: the online-time state of every activity (the client replaces its whole list with it):
                        // taken or not, and today's online time (none counted);
                        // 34: the daily missions of the activities asked for (no battle counted today).
                        var ids = Arg(args, 1) as ArrayList;
                        if (IntArg(args, 0) == 33)
                        {
                            var all = new ArrayList();
                            var taken = new Hashtable();
                            foreach (var id in Activities.Keys)
                            {
                                all.Add(id);
                                taken[id.ToString()] = r.Joined.ContainsKey(id);
                            }
                            Send(session, "onGetOnlineTimeActInfo", all, taken, 0);
                            return true;
                        }
                        if (IntArg(args, 0) != 34 || ids == null)
                            return true;
                        var missions = new ArrayList();
                        int mission = 1;
                        foreach (var id in ids)
                            missions.Add(new EveryDayMissionBean { activityId = System.Convert.ToInt32(id), missionId = mission++, rewarded = r.Joined.ContainsKey(System.Convert.ToInt32(id)) });
                        Send(session, "onGetEverydayMissionActInfo", missions);
                        return true;
                    }
                    case "getBuyTimesActInfo":
                        Send(session, "onGetBuyTimesActInfo", IntArg(args, 0), r.Joined.ContainsKey(IntArg(args, 0)) ? r.Joined[IntArg(args, 0)] : 0);
                        return true;
                    case "getGatherFriendBeanByActivityIdArr":
                    {
                        // Matches played with friends per activity: none yet.
                        var ids = Arg(args, 0) as ArrayList;
                        var counts = new List<string>();
                        foreach (var id in ids ?? new ArrayList())
                            counts.Add(id + "-0");
                        Send(session, "onGetGatherFriendBeanByActivityIdArr", string.Join("|", counts));
                        return true;
                    }
                    case "getActReward":
                    {
                        int id = IntArg(args, 0);
                        int ok = ClaimActivity(r, id, PlayerLevel);
                        // what was given (type-id-count-seconds): each activity's pack is weapon 5 for three days; the
                        // level fund gives gold, which the panel shows itself: 600 for joining (LevelFund), a step its price
                        bool fund = Activities.ContainsKey(id) && (Activities[id][0] == 53 || Activities[id][0] == 54);
                        if (ok == 1 && fund)
                        {
                            int gold = Activities[id][0] == 54 ? FundJoinGold : int.Parse(Table("tpl_activity.xml").Find(a => a["id"] == id.ToString())["price"]);
                            GiveReward(session, gold, 0, 0);
                        }
                        Send(session, "onGetActReward", ok, ok == 1 && !fund ? "1-5-1-259200" : "", id);
                        return true;
                    }
                    case "getMastery":
                        Send(session, "onGetMastery", new Hashtable(r.Mastery));
                        return true;
                    case "studyMastery":
                    {
                        // id 100 is the free GP, taken once; a skill's next level is paid in GP at its price
                        int id = IntArg(args, 0);
                        int price = id == 100 ? ((int)r.Mastery["100"] == 0 ? 0 : -1) : MasteryPrice(r, id, PlayerLevel);
                        if (price < 0 || LobbyShop.Shared.Of(session.Character.Id).GP < price)
                        {
                            Log("studyMastery " + id + " refused");
                            Send(session, "onStudyMastery", 1, id, 0);
                            return true;
                        }
                        int lv = (r.Mastery.ContainsKey(id.ToString()) ? (int)r.Mastery[id.ToString()] : 0) + 1;
                        r.Mastery[id.ToString()] = lv;
                        GiveReward(session, 0, id == 100 ? MasteryFreeGp : -price, 0);
                        Send(session, "onStudyMastery", 0, id, lv);
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>The GP a box gives with its item, as its claim notice says (TaskperdayUI.getBoxRewardTxt: gp*1500).</summary>
        const int BoxGp = 1500;
        /// <summary>The mastery's free GP, as its guide says (LobbyGuideManager: 这里是30000GP).</summary>
        const int MasteryFreeGp = 30000;

        /// <summary>The price of a skill's next level (tpl_mastery), or -1 while it may not be learned: below its level,
        /// at its most, before its prerequisite, or with no mastery point left (one a level from level 5, less those learned).</summary>
        static int MasteryPrice(ActivityRecord r, int id, int level)
        {
            int learned = 0;
            foreach (DictionaryEntry m in r.Mastery)
                if ((string)m.Key != "0" && (string)m.Key != "100") learned += (int)m.Value;
            foreach (var row in Table("tpl_mastery.xml"))
            {
                if (row["id"] != id.ToString()) continue;
                int had = r.Mastery.ContainsKey(row["id"]) ? (int)r.Mastery[row["id"]] : 0;
                bool pre = row["pre_id"] == "" || r.Mastery.ContainsKey(row["pre_id"]) && (int)r.Mastery[row["pre_id"]] > 0;
                if (level < int.Parse(row["needlv"]) || had >= int.Parse(row["maxnum"]) || !pre || level < 5 || level - learned < 1)
                    return -1;
                return int.Parse(row["price"].Split('|')[had]);
            }
            return -1;
        }

        /// <summary>Adds a reward to the character as a mail's attachment is: gold and GP to its wallet, exp to its
        /// player (which the exp ranking and the next login read), each told to the client.</summary>
        void GiveReward(Session session, int gold, int gp, int exp)
        {
            var w = SocialState.World;
            lock (w.Gate)
            {
                var me = w.Enter((int)session.Character.Id, session.Character.Name, PlayerLevel);
                if (gold != 0) { me.Gold += gold; Send(session, "onChangeGold", gold); }
                if (gp != 0) { me.Gp += gp; Send(session, "onChangeGp", me.Gp); }
                if (exp != 0) { me.Exp += exp; Send(session, "onChangeExp", (double)exp); }
            }
        }

        /// <summary>1 when the activity's reward is taken; 0 when it may not be yet: a pay gift (never paid
        /// here), a fund step before the fund is joined or below its level, or one taken already.</summary>
        /// The character's level is the login's (GAMESERVER_PLAYER_LEVEL).
        static int ClaimActivity(ActivityRecord r, int id, int level)
        {
            int[] a;
            if (!Activities.TryGetValue(id, out a) || r.Joined.ContainsKey(id) || a[0] == 20 || a[0] == 51 || a[0] == 52)
                return 0;
            // daily missions and friend matches need battles, which are not counted here
            if (a[0] == 18 || a[0] == 16)
                return 0;
            // an online-time award needs its minutes online (none counted here), the others their level
            if (a[2] != 0 && !r.Joined.ContainsKey(a[2]) || (a[0] == 9 ? 0 : level) < a[1])
                return 0;
            r.Joined[id] = 1;
            return 1;
        }

        /// <summary>1 when a finished task's reward is claimed (its score added), else 0.</summary>
        static int ClaimTask(ActivityRecord r, int taskId)
        {
            foreach (DailyTaskDataBean t in r.Tasks.dailyTaskArr)
            {
                if (t.taskId != taskId || t.isGetedReward > 0 || t.completeNums < DailyTasks[taskId][0])
                    continue;
                t.isGetedReward = 1;
                r.Tasks.score += DailyTasks[taskId][1];
                return 1;
            }
            return 0;
        }

        /// <summary>1 when the box's score is reached and it was not opened yet, else 0.</summary>
        static int ClaimBox(ActivityRecord r, int box)
        {
            if (box < 1 || box > 4 || r.Boxes[box] || r.Tasks.score < BoxScores[box])
                return 0;
            r.Boxes[box] = true;
            r.Tasks.firstTreasureGetFlag = r.Boxes[1];
            r.Tasks.secondTreasureGetFlag = r.Boxes[2];
            r.Tasks.thirdTreasureGetFlag = r.Boxes[3];
            r.Tasks.fourthTreasureGetFlag = r.Boxes[4];
            return 1;
        }
    }

}
