using Tests.Start;
using Xunit;

namespace Tests.Core
{
    /// <summary>
    /// Job: the login flow from the start command, on the PC channel (config.xml channel_id 1000): the account typed,
    /// OK → status and server list, /app/login, the lobby connection, syncServerTime, login, callBackLoginSuccess;
    /// a new player names the character (checkPlayerName, createCharacter) and goes to the tutorial scene.
    /// </summary>
    [Collection("Login runs")]
    public class LoginRunTests
    {
        [Fact]
        public void NewPlayerLogsInCreatesACharacterAndGoesToTheTutorial()
        {
            using (var run = new PlayerRun())
            {
                run.PlayerPrefs("{\"PlayCG\":1}");
                var log = run.Run(line =>
                {
                    if (line.StartsWith("[Player] scene Login")) return "wait 3\ntype nameText tester\nclick OKBtn";
                    if (line.Contains("answer callBackLoginSuccess")) return "wait 2\ntype CreateNameInputField hero1\nclick CreateOK";
                    if (line.StartsWith("loading to scene : NewBieScen2")) return "quit";
                    return null;
                }, 60);
                int at = 0;
                foreach (var part in new[] { "POST /app/login", "call syncServerTime", "call login", "answer callBackLoginSuccess",
                    "call checkPlayerName", "call createCharacter", "answer callBackCreateCharacter", "loading to scene : NewBieScen2" })
                {
                    int i = log.IndexOf(part, at, System.StringComparison.Ordinal);
                    Assert.True(i >= 0, "missing after position " + at + ": " + part + "\n" + log);
                    at = i + part.Length;
                }
            }
        }
    }
}
