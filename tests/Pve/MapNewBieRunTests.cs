using Tests.Start;
using Xunit;

namespace Tests.Pve
{
    /// <summary>
    /// Job: the Map scene and the newbie tutorial scene under the Player, entered as the program's own code enters
    /// them: the login screen's Server4Button (LoginScene.onServer4Button: Loading → Map), then the Map's first
    /// button (MapSceneUI.onLoginButtonClick: NewBieLoading → NewBieScen2 with scene id 1).
    /// </summary>
    [Collection("Start")]
    public class MapNewBieRunTests
    {
        [Fact]
        public void LoginToMapToTheTutorialScene()
        {
            using (var run = new PlayerRun())
            {
                run.PlayerPrefs("{\"PlayCG\":1}");
                var log = run.Run(line =>
                {
                    if (line.StartsWith("[Player] scene Login")) return "wait 3\nclick Server4Button";
                    if (line.StartsWith("[Player] scene Map (Additive)")) return "wait 1\nshow\nclick LoginButton";
                    if (line.StartsWith("[Player] scene NewBieScen2")) return "wait 1\nshow\nquit";
                    return null;
                }, 60);
                int at = 0;
                foreach (var part in new[] { "[Player] scene Loading", "[Player] scene Map (Additive), script SSJJ.Map.MapScene",
                    "MapUI(Clone)", "LoginButton [button]", "[Player] click LoginButton", "[Player] scene NewBieLoading",
                    "[Player] scene NewBieScen2 (Additive), script SSJJ.Battle.NewBieScene", "scene id : 1", "StandPoint1" })
                {
                    int i = log.IndexOf(part, at, System.StringComparison.Ordinal);
                    Assert.True(i >= 0, "missing after position " + at + ": " + part + "\n" + log);
                    at = i + part.Length;
                }
            }
        }
    }
}
