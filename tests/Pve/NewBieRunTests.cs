using Tests.Start;
using Xunit;

namespace Tests.Pve
{
    /// <summary>
    /// Job: the tutorial from the start command. A new player creates a character and goes into the tutorial scene
    /// (NewBieScen2); leaving the loading screen starts the guide, whose steps go on by the player's input: a click
    /// (look around), the forward key (walk), the rifle raised and reloaded, a click (aim), then the first zombie
    /// falls and the fire guide shows.
    /// </summary>
    [Collection("NewBieRunTests runs")]
    public class NewBieRunTests
    {
        [Fact]
        public void NewPlayerGoesThroughTheTutorialsStepsByInput()
        {
            using (var run = new PlayerRun())
            {
                run.PlayerPrefs("{\"PlayCG\":1}");
                var log = run.Run(line =>
                {
                    if (line.StartsWith("[Player] scene Login")) return "wait 3\ntype nameText tester\nclick OKBtn";
                    if (line.Contains("answer callBackLoginSuccess")) return "wait 2\ntype CreateNameText hero1\nclick CreateOK";
                    if (line.StartsWith("[Player] scene NewBieScen2")) return "wait 3\ntouch\nwait 2\ntouch\nwait 3\ntouch";
                    if (line == "NewBieGuide step 1") return "wait 1\nkey Mouse0 2";
                    if (line == "NewBieGuide step 2") return "wait 1\nkey W 10";
                    if (line == "NewBieGuide step 5") return "wait 1\nkey Mouse0 2";
                    if (line == "NewBieGuide step 6") return "wait 3\nshow\nquit";
                    return null;
                }, 120);
                int at = 0;
                foreach (var part in new[] { "loading to scene : NewBieScen2", "[Player] scene NewBieScen2 (Additive)",
                    "NewBieGuide step 1", "NewBieGuide step 2", "NewBieGuide step 4", "NewBieGuide step 5", "NewBieGuide step 6",
                    "VoiceText text=\"开火，消灭它！\"", "\n  Step6Zombie" })
                {
                    int i = log.IndexOf(part, at, System.StringComparison.Ordinal);
                    Assert.True(i >= 0, "missing after position " + at + ": " + part + "\n" + log);
                    at = i + part.Length;
                }
                Assert.DoesNotContain("[Exception]", log);
                Assert.DoesNotContain("loading to scene : Lobby", log);
            }
        }
    }
}
