using Tests.Start;
using Xunit;

namespace Tests.Pve
{
    /// <summary>
    /// Job: the bounty mode (race type 27) as the program enters a battle: the login screen's Server4Button, the
    /// Map's LoginButton2 (the local test server at 127.0.0.1:9000), the Battle scene with the mode's panel
    /// (BountyExplodeUI from scene_battle_bountyexplode, carrying BattleSceneUI_BountyExplode) to "start game".
    /// </summary>
    [Collection("BountyRunTests runs")]
    public class BountyRunTests
    {
        [Fact]
        public void BountyBattle_ReachesStartGame_WithItsPanel()
        {
            using (var run = new PlayerRun())
            {
                run.Env["GAMESERVER_BATTLE_PORT"] = "9000";
                run.Env["GAMESERVER_LOBBY_PORT"] = "0";
                run.Env["GAMESERVER_ROOM_PORT"] = "0";
                run.Env["GAMESERVER_RACE_TYPE"] = "27";
                var log = run.Run(line =>
                {
                    if (line.StartsWith("[Player] scene Login")) return "wait 4\nclick Server4Button";
                    if (line.StartsWith("[Player] scene Map")) return "wait 2\nclick LoginButton2";
                    if (line == "start game") return "wait 1\nshow\nquit";
                    return null;
                }, 70);
                int at = 0;
                foreach (var part in new[] { "loading to scene : Battle", "asset bundle Scenes/scene_battle_bountyexplode loaded",
                    "[Player] scene Battle (Additive)", "start game", "    BountyExplodeUI", "MoneyAmount1 text=", "GiveMeGun [button]" })
                {
                    int i = log.IndexOf(part, at, System.StringComparison.Ordinal);
                    Assert.True(i >= 0, "missing after position " + at + ": " + part + "\n" + log);
                    at = i + part.Length;
                }
                Assert.DoesNotContain("[Exception]", log.Substring(log.IndexOf("[Player] scene Battle (Additive)")));
            }
        }
    }
}
