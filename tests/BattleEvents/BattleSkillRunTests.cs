using Tests.Start;
using Xunit;

namespace Tests.BattleEvents
{
    /// <summary>
    /// Job: the PVE skill tree (skillTreeList, showPlayerSkillList, PlayerSkillAdditional). In a PVE room's battle of
    /// two monsters, a kill earns the PVE money; key P opens the tree on its slot 0 (身轻如燕), keypad Enter learns it
    /// (its cost taken, the tree, the learned skills and the speed bonus sent); slot 1 (破釜沉舟) costs more than what
    /// is left and is refused.
    /// </summary>
    [Collection("BattleSkillRunTests runs")]
    public class BattleSkillRunTests
    {
        [Fact]
        public void AKillsMoneyLearnsASkillOfThePveTree()
        {
            using (var run = new PlayerRun())
            {
                run.PlayerPrefs("{\"PlayCG\":1,\"NewBieGuideOver\":1}");
                run.Env["GAMESERVER_PVE_MONSTERS"] = "2";
                bool hall = false, joined = false;
                var log = run.Run(line =>
                {
                    if (line.StartsWith("[Player] scene Login")) return "wait 3\ntype nameText tester\nclick OKBtn";
                    if (line.Contains("answer callBackLoginSuccess")) return "wait 2\ntype CreateNameText hero1\nclick CreateOK";
                    if (line.StartsWith("LobbySceneUI come") && !hall) { hall = true; return "wait 6\nclick exitBtn\nwait 2\nclick PveBtn\nwait 3\nclick CreateRoomBtn\nwait 1\nclick AlertBg/Cancel"; }
                    if (line.Contains("[GameServer.Room] answer callBackJoinRoom") && !joined) { joined = true; return "wait 2\nclick RoomStartGameBtn"; }
                    if (line.StartsWith("[Player] scene Battle")) return "wait 4\nkey Mouse0 15";
                    if (line.Contains("pve money 300")) return "wait 1\nkey P\nwait 1\nshow\nkey KeypadEnter\nwait 1";
                    if (line.Contains("skill: GENERAL_M learned")) return "wait 1\nshow\nkey Keypad1\nwait 1\nkey KeypadEnter";
                    if (line.Contains("skill: GENERAL_L refused")) return "wait 1\nshow\nquit";
                    return null;
                }, 150);
                int at = 0;
                foreach (var part in new[] { "[Player] scene Battle", "hero1 kills enemy1", "pve money 300",
                    "\n  SkillPanel", "SkillNeedLevelText text=\"1\"", "SkillNeedMoneyText text=\"200\"",
                    "skill: GENERAL_M learned to level 1 for 200, money 100", "Gold_Text text=\"100\"", "SkillLevel text=\"身轻如燕 1级\"",
                    "SkillEffectText text=\"移动速度+30\"", "SkillNeedLevelText text=\"2\"", "SkillNeedMoneyText text=\"400\"",
                    "skill: GENERAL_L refused, money 100 < 500", "Gold_Text text=\"100\"", "SkillLevel text=\"破釜沉舟\"", "SkillNeedMoneyText text=\"500\"" })
                {
                    int i = log.IndexOf(part, at, System.StringComparison.Ordinal);
                    Assert.True(i >= 0, "missing after position " + at + ": " + part + "\n" + log);
                    at = i + part.Length;
                }
                Assert.DoesNotContain("[Exception]", log.Substring(log.IndexOf("[Player] scene Battle", System.StringComparison.Ordinal)));
            }
        }
    }
}
