using Tests.Start;
using Xunit;

namespace Tests.Pve
{
    /// <summary>
    /// Job: the training level (PveScene) from the start command. Below app version 1.3.5 the hall hides its training
    /// field button, so a returning player goes there from the day's welfare: its PVE gold row leads to TrainFieldUI,
    /// whose chapter and levels come from the pve tables and the level goals from the stand-in lobby server; the enter
    /// button loads PveScene (map 99), its monsters spawn and the client shoots; at the level's time limit it ends,
    /// the server records its goals, the result shows, ExitGame goes back to the lobby's training field, whose
    /// reward list holds the chapter's star rewards from the tables; the hall comes back by its exit.
    /// </summary>
    [Collection("TrainFieldRunTests runs")]
    public class TrainFieldRunTests
    {
        [Fact]
        public void WelfareLeadsToTheTrainingFieldWhoseLevelIsPlayedToItsEndAndBackToTheLobby()
        {
            using (var run = new PlayerRun())
            {
                run.PlayerPrefs("{\"PlayCG\":1,\"NewBieGuideOver\":1}");
                bool hall = false, level = false, exited = false;
                var log = run.Run(line =>
                {
                    if (line.StartsWith("[Player] scene Login")) return "wait 3\ntype nameText tester\nclick OKBtn";
                    if (line.Contains("answer callBackLoginSuccess")) return "wait 2\ntype CreateNameText hero1\nclick CreateOK";
                    if (line.StartsWith("LobbySceneUI come") && !hall) { hall = true; return "wait 3\nclick DayWelfare\nwait 1\nclick pvegetgold/ItemButton\nwait 3\nshow\nclick EnterLevel"; }
                    if (line.StartsWith("[Player] scene PveScene") && !level) { level = true; return "wait 8\nkey Mouse0 20\nwait 4\nshow"; }
                    if (line.Contains("answer onPVELeaveBattle")) return "wait 2\nshow\nclick ExitGame";
                    if (line.StartsWith("[Player] click ExitGame") && !exited) { exited = true; return "wait 10\nclick RewardBtn\nwait 1\nshow\nclick CloseRewardUIBtn\nclick exitBtn\nwait 3\nshow\nquit"; }
                    return null;
                }, 150);
                int at = 0;
                foreach (var part in new[] { "pvegetgold/ItemButton", "call getUserPVELevelStar", "\n  TrainFieldUI",
                    "SelectLevel1Btn [button]", "Title text=\"训练 1-11\"", "RateGunText text=\"AK47专精\"", "Target text=\"击杀5个\"",
                    "IsFinish text=\"(未完成)\"", "Text text=\"第一章\"", "[Player] click CommonGuideUI(Clone)/EnterLevel",
                    "[Player] scene PveScene", "PVE level 1 started", "TrainingUIMgr", "\n  petrified",
                    "\"shotTimes\":\"", "PVE level 1 ended", "answer onPVELeaveBattle", "TrainingMissionSuccess",
                    "[Player] click ExitGame", "[Player] scene Lobby", "call getUserPVELevelStar",
                    "ShowRightGotStarTitle text=\"第一章进度:\"", "RewardItemStar text=\"2x\"", "Text text=\"未达成\"",
                    "Name text=\"金币\"", "RewardItemStar text=\"26x\"", "exitBtn", "\n  LobbyUI", "charName text=\"hero1\"" })
                {
                    int i = log.IndexOf(part, at, System.StringComparison.Ordinal);
                    Assert.True(i >= 0, "missing after position " + at + ": " + part + "\n" + log);
                    at = i + part.Length;
                }
                // the client fired: the level's statistics count its shots
                Assert.DoesNotContain("\"shotTimes\":\"0\"", log);
                // From the welfare's row on (the hall's own loading is not checked here).
                Assert.DoesNotContain("[Exception]", log.Substring(log.IndexOf("pvegetgold/ItemButton", System.StringComparison.Ordinal)));
            }
        }
    }
}
