using System;
using Tests.Start;
using Xunit;

namespace Tests.Lobby
{
    /// <summary>
    /// Jobs of the lobby hall, each from the start command as a player drives it (login, character, the hall).
    /// </summary>
    [Collection("Hall runs")]
    public class HallRunTests
    {
        /// <summary>Logs a returning player in, creates the character and answers the hall's start with the given input.</summary>
        static string RunHall(string input, int seconds = 90)
        {
            using (var run = new PlayerRun())
            {
                run.PlayerPrefs("{\"PlayCG\":1,\"NewBieGuideOver\":1}");
                return run.Run(line =>
                {
                    if (line.StartsWith("[Player] scene Login")) return "wait 3\ntype nameText tester\nclick OKBtn";
                    if (line.Contains("answer callBackLoginSuccess")) return "wait 2\ntype CreateNameText hero1\nclick CreateOK";
                    if (line.StartsWith("LobbySceneUI come")) return input + "\nquit";
                    return null;
                }, seconds);
            }
        }

        /// <summary>The parts are found in the log in this order; returns the position after the last.</summary>
        static int InOrder(string log, int at, params string[] parts)
        {
            foreach (var part in parts)
            {
                int i = log.IndexOf(part, at, StringComparison.Ordinal);
                Assert.True(i >= 0, "missing after position " + at + ": " + part + "\n" + log);
                at = i + part.Length;
            }
            return at;
        }

        /// <summary>No exception is logged once the Lobby scene is loaded.</summary>
        static void NoExceptionInTheLobby(string log)
        {
            int lobby = log.IndexOf("[Player] scene Lobby", StringComparison.Ordinal);
            Assert.True(lobby >= 0, log);
            Assert.True(log.IndexOf("[Exception]", lobby, StringComparison.Ordinal) < 0, log.Substring(lobby));
        }

        /// <summary>
        /// Jobs 1 and 2: the hall comes up with the login's data and the welfare screen over it on the day's first
        /// login; signing in today goes to the server, which marks the day and adds its gold (10 on an odd day, GP
        /// 200 on an even one, to the 1000 of each that a new character has), and the screen shows the day counted and the reward; the day's welfare tab shows
        /// what was earned; exitBtn brings the hall back.
        /// </summary>
        [Fact]
        public void HallOpensWithWelfareSigningInCountsTheDayAndExitBringsTheHallBack()
        {
            bool odd = DateTime.Now.Day % 2 == 1;
            var log = RunHall("wait 4\nshow\nclick signBtn\nwait 2\nshow\nclick DayWelfare\nwait 2\nshow\nclick exitBtn\nwait 3\nshow");
            int at = InOrder(log, 0, "LobbySceneUI come", "[Player] scene",
                "WelfareUI", "累计签到 : <color=#c8e1ff>0天", "SignIn [button]", "signBtn [button]");
            at = InOrder(log, at, "call signInPerDay", "answer onSignInByDay", "[Player] scene",
                odd ? "GoldText text=\"1010\"" : "GPText text=\"1200\"", "newBuyConfirmPanel(Clone)",
                odd ? "金币  x  10" : "GP  x  200", "累计签到 : <color=#c8e1ff>1天");
            at = InOrder(log, at, "answer onGetDayWelfareInfo", "[Player] scene",
                "累计获得:</color><color=#33fa1e>" + (odd ? 10 : 0));
            at = InOrder(log, at, "[Player] click exitBtn", "[Player] scene", "LobbyUI", "charName text=\"hero1\"",
                "charLv text=\"Lv :1\"", odd ? "GoldText text=\"1010\"" : "GPText text=\"1200\"");
            NoExceptionInTheLobby(log);
        }
    }
}
