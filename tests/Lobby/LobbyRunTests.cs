using Tests.Start;
using Xunit;

namespace Tests.Lobby
{
    /// <summary>
    /// Job: the lobby opening after login and its screens, from the start command. A player who has been through
    /// the tutorial on this machine (PlayerPrefs NewBieGuideOver) goes from character creation to the Lobby scene
    /// (LoginScene callBackCreateCharacter → gotoNextScene), whose main UI comes up; on this first entry of the day
    /// the lobby opens its welfare screen on the sign-in tab (GotoUISync → JumpWithDelay → the state's UI).
    /// </summary>
    [Collection("Lobby runs")]
    public class LobbyRunTests
    {
        [Fact]
        public void ReturningPlayerReachesTheLobbyAndItsWelfareScreenOpens()
        {
            using (var run = new PlayerRun())
            {
                run.PlayerPrefs("{\"PlayCG\":1,\"NewBieGuideOver\":1}");
                var log = run.Run(line =>
                {
                    if (line.StartsWith("[Player] scene Login")) return "wait 3\ntype nameText tester\nclick OKBtn";
                    if (line.Contains("answer callBackLoginSuccess")) return "wait 2\ntype CreateNameInputField hero1\ntype CreateNameText hero1\nclick CreateOK";
                    if (line.StartsWith("LobbySceneUI come")) return "wait 6\nshow\nquit";
                    return null;
                }, 90);
                int at = 0;
                foreach (var part in new[] { "answer callBackCreateCharacter", "loading to scene : Lobby",
                    "[Player] scene Lobby (Additive)", "LobbySceneUI come", "WelfareUI", "DayWelfare [button]", "signBtn [button]" })
                {
                    int i = log.IndexOf(part, at, System.StringComparison.Ordinal);
                    Assert.True(i >= 0, "missing after position " + at + ": " + part + "\n" + log);
                    at = i + part.Length;
                }
                Assert.DoesNotContain("loading to scene : NewBieScen2", log);
            }
        }
    }
}
