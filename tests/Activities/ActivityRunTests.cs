using Tests.Start;
using Xunit;
using static Tests.Start.LogAssert;

namespace Tests.Activities
{
    /// <summary>
    /// Jobs from the start command, in the lobby hall of a returning player (its welfare screen closed):
    /// the daily tasks, the masteries, the activities and the pay gifts, each opened from its button and used.
    /// </summary>
    [Collection("Activity runs")]
    public class ActivityRunTests
    {
        /// <summary>Logs a returning player in (of the given level), closes the welfare screen and types the given lines in the hall.</summary>
        static string InTheHall(string lines, double seconds = 90, int level = 1)
        {
            using (var run = new PlayerRun())
            {
                run.PlayerPrefs("{\"PlayCG\":1,\"NewBieGuideOver\":1}");
                run.Env["GAMESERVER_PLAYER_LEVEL"] = level.ToString();
                bool done = false;
                return run.Run(line =>
                {
                    if (line.StartsWith("[Player] scene Login")) return "wait 3\ntype nameText tester\nclick OKBtn";
                    if (line.Contains("answer callBackLoginSuccess")) return "wait 2\ntype CreateNameText hero1\nclick CreateOK";
                    // from level 10 the activities open over the welfare screen, and the hall's UI starts once both are closed
                    if (line.StartsWith(level < 10 ? "LobbySceneUI come" : "[Player] scene Lobby") && !done)
                    {
                        done = true;
                        return (level < 10 ? "wait 5\n" : "wait 8\nclick CloseAct1\nwait 2\n") + "click exitBtn\nwait 2\n" + lines + "\nquit";
                    }
                    return null;
                }, seconds);
            }
        }

        /// <summary>No exception in the log once the hall is reached.</summary>
        static void NoException(string log)
        {
            int at = log.IndexOf("[Exception]", log.IndexOf("[Player] click exitBtn"), System.StringComparison.Ordinal);
            Assert.True(at < 0, at < 0 ? "" : log.Substring(at, System.Math.Min(1500, log.Length - at)));
        }

        [Fact]
        public void DailyTasksShowTheirProgressAndAFinishedOneAndItsBoxAreClaimed()
        {
            var log = InTheHall("click TaskBtn\nwait 2\nshow\nclick taskItem1/getReward\nwait 1\nclick taskbox1\nwait 1\nshow\n" +
                "click CloseAct1\nwait 2\nclick MasteryBtn\nwait 2\nshow");
            AssertInOrder(log, "call getDailyTaskInfo", "TaskUI(Clone)", "taskscoreText text=\"<color=#06f611>0</color> / 100\"",
                "TaskDes text=\"每日登录: 今天登录游戏\"", "进度(已完成)", "getReward [button]", "进度:0/3",
                "call getDailyTaskGiftById", "answer onChangeGp", "answer onChangeExp", "call getDailyTreasureGiftById",
                "answer onAddStorage", "answer onChangeGp", "notifyText text=\"获得奖励：\n武器：步枪(24小时)  gp*1500",
                "taskscoreText text=\"<color=#06f611>20</color> / 100\"", "finishedBtn [button]", "GpText text=\"100\"");
            // the task's 100 GP and the box's 1500 reach the hall; below level 5 no skill may be learned
            AssertInOrder(log, "[Player] click LobbyUI/MasteryBtn", "GPText text=\"2600\"", "MasteryUI", "Name text=\"步枪伤害\"",
                "Lv text=\"等级：0/5\"", "MasteryNum text=\"下一级：+2%\"");
            Assert.DoesNotContain("yellowBtn [button]", log);
            NoException(log);
        }

        /// <summary>At level 10 the mastery guide's free 30000 GP and a skill learned for its table's 100 GP reach
        /// the wallet, the screen showing the skill's new level; a skill of level 15 offers no learning.</summary>
        [Fact]
        public void MasteryGivesTheFreeGPAndASkillIsLearnedForItsPriceFromItsLevel()
        {
            var log = InTheHall("click MasteryBtn\nwait 3\nclick CommonGuideUI(Clone)/Child0\n" +
                "wait 2\nclick yellowBtn\nwait 2\nshow\nclick 6\nwait 1\nshow", 90, 10);
            AssertInOrder(log, "ret=0    id=100    lv=1", "ret=0    id=1    lv=1", "GPText text=\"30900\"", "Lv text=\"等级：1/5\"",
                "GPNumber text=\"200\"", "[Player] click MasteryUI/Child0/Items/Child0/6", "Lv text=\"等级：0/5\"");
            Assert.DoesNotContain("yellowBtn [button]", log.Substring(log.IndexOf("Items/Child0/6", System.StringComparison.Ordinal)));
            NoException(log);
        }

        [Fact]
        public void PayGiftsOpenWithTheirDataPayingStaysUnpaidAndAReachedFundStepIsClaimed()
        {
            const string reopen = "click CloseAct1\nwait 2\nclick ActivityBtn\nwait 2\n";
            var log = InTheHall("click ActivityBtn\nwait 2\nclick 120\nwait 1\nclick act120(Clone)/act0/buyButton\nwait 1\n" +
                "click recharge_btn_0\nwait 1\nshow\nclick recharge_close_btn\n" + reopen + "click 152\nwait 1\nshow\n" +
                reopen + "click 151\nwait 1\nshow\n" + reopen + "click 154\nwait 1\nclick act154(Clone)/buyButton\nwait 1\n" +
                "click act154(Clone)/rewards/Child0/Child0/Child0/button\nwait 1\nshow");
            AssertInOrder(log, "call getAvilableActivityList", "allList/120", "gotoRecharge ==0", "payment of 6 for product 1001 : unpaid",
                "{\"code\":1,\"msg\":\"未支付\"}", "获取订单号失败，请联系管理员!", "Progress text=\"任意充值即可获得（<color=red>未达成</color>）\"",
                "当前进度<color=#23FF1CFF>0/30</color>");
            AssertInOrder(log, "allList/152", "downBG", "produce01", "Text text=\"3天\"", "middleBG", "天23小时");
            AssertInOrder(log, "allList/151", "actInfo.pool 0每日充值礼包", "Hour text=\"", "后重置\"");
            AssertInOrder(log, "allList/154", "call getActReward", "ProcessNewData :1",
                "call getActReward", "ProcessNewData :1", "Child0 text=\"已购买\"", "description text=\"1级可领取\"", "Child0 text=\"已领取\"",
                "description text=\"10级可领取\"", "Child0 text=\"未达成\"", "<color=#F6F665FF>700/3000金币</color>");
            NoException(log);
        }

        /// <summary>At level 10 the lobby opens with the activities: the level fund joined and both its steps claimed give
        /// the gold its panel shows (600, 100, 200), which the hall's gold shows once the screens are closed.</summary>
        [Fact]
        public void AtLevelTenTheFundsStepsAreClaimedAndTheirGoldReachesTheHall()
        {
            using (var run = new PlayerRun())
            {
                run.PlayerPrefs("{\"PlayCG\":1,\"NewBieGuideOver\":1}");
                run.Env["GAMESERVER_PLAYER_LEVEL"] = "10";
                const string fund = "act154(Clone)/";
                bool lobby = false, closed = false;
                var log = run.Run(line =>
                {
                    if (line.StartsWith("[Player] scene Login")) return "wait 3\ntype nameText tester\nclick OKBtn";
                    if (line.Contains("answer callBackLoginSuccess")) return "wait 2\ntype CreateNameText hero1\nclick CreateOK";
                    if (line.StartsWith("[Player] scene Lobby") && !lobby)
                    {
                        lobby = true;
                        return "wait 8\nclick 154\nwait 2\nclick " + fund + "buyButton\nwait 1\nclick " + fund + "rewards/Child0/Child0/Child0/button\nwait 1\n" +
                            "click " + fund + "rewards/Child0/Child0/Child1/button\nwait 1\nshow\nclick CloseAct1\nwait 6\nclick exitBtn";
                    }
                    if (line.StartsWith("LobbySceneUI come") && lobby && !closed) { closed = true; return "wait 2\nshow\nquit"; }
                    return null;
                }, 90);
                AssertInOrder(log, "allList/154", "call getActReward", "ProcessNewData :1", "call getActReward", "ProcessNewData :1",
                    "call getActReward", "ProcessNewData :1", "description text=\"10级可领取\"", "Child0 text=\"已领取\"",
                    "<color=#F6F665FF>900/3000金币</color>", "[Player] click exitBtn", "GoldText text=\"1900\"");
            }
        }

        /// <summary>The activity screen opened a second time finds its own list and buttons: it shows the list once and opens a panel.</summary>
        [Fact]
        public void TheActivityScreenOpenedAgainShowsItsListOnceAndOpensAPanel()
        {
            var log = InTheHall("click ActivityBtn\nwait 2\nclick CloseAct1\nwait 2\nclick ActivityBtn\nwait 2\nshow\nclick 154\nwait 1\nshow");
            AssertInOrder(log, "[Player] click CloseAct1", "[Player] click LobbyUI/ActivityBtn", "call getAvilableActivityList", "allList/154", "act154(Clone)");
            int again = log.LastIndexOf("[Player] click LobbyUI/ActivityBtn", System.StringComparison.Ordinal);
            var list = log.Substring(again, log.IndexOf("allList/154", again, System.StringComparison.Ordinal) - again);
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(list, " 154 \\[button\\]"));
            Assert.DoesNotContain("Coroutine couldn't be started", log);
            NoException(log);
        }

        [Fact]
        public void EachActivityTypeOpensWithItsDataAndATakenRewardIsShown()
        {
            var groups = new[] { "121", "122", "123", "108", "150", "160", "145", "153", "118", "116", "109", "119" };
            string lines = "click ActivityBtn\nwait 2\n";
            foreach (var g in groups)
                lines += "click " + g + "\nwait 1\nshow\n" + (g == "119" ? "click act119(Clone)/Child0/Child3/Child3\nwait 1\nshow" : "click CloseAct1\nwait 2\nclick ActivityBtn\nwait 2\n");
            var log = InTheHall(lines, 150);
            var parts = new System.Collections.Generic.List<string>();
            // a sale (type 60) shows the activity pack's "onSell" page, the others their "act" + id page
            foreach (var g in groups) { parts.Add("allList/" + g); parts.Add(g == "160" ? "onSell(Clone)" : "act" + g + "(Clone)"); }
            AssertInOrder(log, parts.ToArray());
            AssertInOrder(log, "allList/118", "TextAct1 text=\"0 / 3\"", "allList/119", "Child0 text=\"领取\"", "call getActReward",
                "ProcessNewData :1 1-5-1-259200", "goodsInfo text=\"步枪 3天\"");
            NoException(log);
        }
    }
}
