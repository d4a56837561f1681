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
        static string RunHall(string input, int seconds = 90, string announce = null, Func<string, string> then = null)
        {
            using (var run = new PlayerRun())
            {
                run.PlayerPrefs("{\"PlayCG\":1,\"NewBieGuideOver\":1}");
                if (announce != null) run.Env["GAMESERVER_ANNOUNCE"] = announce;
                bool started = false;
                return run.Run(line =>
                {
                    if (line.StartsWith("[Player] scene Login")) return "wait 3\ntype nameText tester\nclick OKBtn";
                    if (line.Contains("answer callBackLoginSuccess")) return "wait 2\ntype CreateNameText hero1\nclick CreateOK";
                    // the hall's UI starts again each time the hall comes back: the input answers its first start
                    if (line.StartsWith("LobbySceneUI come") && !started) { started = true; return then == null ? input + "\nquit" : input; }
                    return then == null ? null : then(line);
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

        /// <summary>What the first `show` after the marker printed.</summary>
        static string Shown(string log, string marker)
        {
            int at = log.IndexOf(marker, StringComparison.Ordinal);
            Assert.True(at >= 0, "missing: " + marker + "\n" + log);
            int start = log.IndexOf("[Player] scene ", at, StringComparison.Ordinal);
            Assert.True(start >= 0, "no show after: " + marker + "\n" + log);
            int end = log.IndexOf("[Player] ", start + 1, StringComparison.Ordinal);
            return end < 0 ? log.Substring(start) : log.Substring(start, end - start);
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
        /// 200 on an even one) and the 10 gold, 100 GP and 100 exp of every signed day (to the 1000 gold and GP that a
        /// new character has), and the screen shows the day counted and the rewards; the day's welfare tab shows what
        /// was earned; re-signing is off (nothing missed, under an hour online); exitBtn brings the hall back.
        /// </summary>
        [Fact]
        public void HallOpensWithWelfareSigningInCountsTheDayAndExitBringsTheHallBack()
        {
            var log = RunHall("wait 4\nshow\nclick signBtn\nwait 2\nshow\nclick reSignBtn\nclick DayWelfare\nwait 2\nshow\nclick exitBtn\nwait 3\nshow");
            // the day the server signed (around midnight, not the test's start day): gold on an odd day, GP on an even one
            bool odd = !log.Contains("GP  x  200");
            int at = InOrder(log, 0, "LobbySceneUI come", "[Player] scene",
                "WelfareUI", "累计签到 : <color=#c8e1ff>0天", "SignIn [button]", "signBtn [button]");
            string wallet = odd ? "GoldText text=\"1020\"" : "GoldText text=\"1010\"";
            at = InOrder(log, at, "call signInPerDay", "answer onSignInByDay", "answer onChangeExp", "[Player] scene", wallet,
                odd ? "GPText text=\"1100\"" : "GPText text=\"1300\"", "newBuyConfirmPanel(Clone)", odd ? "金币  x  10" : "GP  x  200",
                "金币  x  10", "GP  x  100", "经验  x  100", "累计签到 : <color=#c8e1ff>1天", "补签次数 : <color=#e51417>0/0");
            // a make-up needs an hour online and a missed day since the service began: the button stays off
            Assert.DoesNotContain("reSignInOncePerDay", log);
            at = InOrder(log, at, "answer onGetDayWelfareInfo", "[Player] scene",
                "累计获得:</color><color=#33fa1e>" + (odd ? 20 : 10));
            at = InOrder(log, at, "[Player] click exitBtn", "[Player] scene", "LobbyUI", "charName text=\"hero1\"",
                "charLv text=\"Lv :1\"", wallet);
            NoExceptionInTheLobby(log);
        }

        /// <summary>
        /// Job 1's welfare on a later login: the hall opens the welfare screen while today is not signed
        /// (LobbyManager.CheckSignIn, signFlag 1); once signed, the same character logging in again the same day
        /// (settings' QuitButton back to the login, the server keeping the day) gets the hall without it.
        /// </summary>
        [Fact]
        public void ASignedDayOpensTheHallWithoutWelfareOnTheNextLogin()
        {
            int lobbies = 0;
            var log = RunHall("wait 4\nclick signBtn\nwait 2\nclick exitBtn\nwait 3\nclick SettingBtn\nwait 2\nclick QuitButton", 120, null, line =>
            {
                if (line.StartsWith("[Player] scene Lobby")) lobbies++;
                return lobbies == 2 && line.StartsWith("LobbySceneUI come") ? "wait 4\nshow\nquit" : null;
            });
            int again = InOrder(log, 0, "answer onSignInByDay", "[Player] click LobbySettingCanvas(Clone)/QuitButton",
                "[Player] scene Login", "answer callBackLoginSuccess", "[Player] scene Lobby");
            var hall = Shown(log.Substring(again), "LobbySceneUI come");
            Assert.Contains("charName text=\"hero1\"", hall);
            Assert.DoesNotContain("WelfareUI", hall);
            // none from the quit on: the Loading scene on the way to the login reads no battle map
            int quit = log.IndexOf("[Player] click LobbySettingCanvas(Clone)/QuitButton", StringComparison.Ordinal);
            Assert.True(log.IndexOf("[Exception]", quit, StringComparison.Ordinal) < 0, log.Substring(quit));
        }

        /// <summary>
        /// Jobs 3 and 4: the settings screen opens from the hall, a changed setting (the picture quality) is kept and
        /// shows again on the next open, and closing it returns to the hall; the user info opens from CharacterBtn
        /// with the player's name and battle report as the server sent them, and closes back to the hall; so does the
        /// information screen (InformationBtn).
        /// </summary>
        [Fact]
        public void SettingsKeepAChangeAndUserInfoShowsThePlayer()
        {
            var log = RunHall("wait 4\nclick exitBtn\nwait 3\nclick SettingBtn\nwait 2\nshow\nclick LowQuality\nclick CloseButton\nwait 1\nshow\n" +
                "click SettingBtn\nwait 2\nshow\nclick CloseButton\nclick CharacterBtn\nwait 3\nshow\nclick closeBtnAn\nwait 2\nshow\n" +
                "click InformationBtn\nwait 3\nshow\nclick ExitBtn\nwait 3\nshow");
            var first = Shown(log, "[Player] click LobbyUI/SettingBtn");
            Assert.Contains("LobbySettingCanvas(Clone)", first);
            Assert.Contains("HighQuality [toggle on]", first);
            var closed = Shown(log, "[Player] click LobbySettingCanvas(Clone)/CloseButton");
            Assert.DoesNotContain("LobbySettingCanvas(Clone)", closed);
            Assert.Contains("charName text=\"hero1\"", closed);
            int again = log.IndexOf("[Player] click LobbyUI/SettingBtn", log.IndexOf("CloseButton", StringComparison.Ordinal), StringComparison.Ordinal);
            var reopened = Shown(log.Substring(again), "[Player] click");
            Assert.Contains("LobbySettingCanvas(Clone)", reopened);
            Assert.Contains("LowQuality [toggle on]", reopened);
            Assert.Contains("HighQuality [toggle off]", reopened);

            // the start-up load asks for the battle report once, the button once more
            Assert.Equal(2, log.Split("call showCharacterBattleReport").Length - 1);
            var info = Shown(log, "[Player] click LobbyUI/CharacterBtn");
            InOrder(info, 0, "UserInfoUI(Clone)", "UserName text=\"hero1\"", "raceNum text=\"0\"", "killAndDead text=\"0/0\"");
            var back = Shown(log, "click UserInfoUI(Clone)/closeBtnAn");
            Assert.DoesNotContain("UserInfoUI(Clone)", back);
            Assert.Contains("charName text=\"hero1\"", back);
            InOrder(Shown(log, "[Player] click InformationBtn"), 0, "InformationUI", "ButtonList", "活动", "新闻", "公告", "攻略");
            var left = Shown(log, "OperationButtom/ExitBtn");
            Assert.DoesNotContain("InformationUI", left);
            Assert.Contains("charName text=\"hero1\"", left);
            NoExceptionInTheLobby(log);
        }

        /// <summary>
        /// Jobs 5 and 6: an empty message is not sent; a typed message goes to the server (createMessage) and comes back
        /// as its broadcast into the chat list; the server's announcement list (getAnnounceList, here set by
        /// GAMESERVER_ANNOUNCE) scrolls in the hall, and ActivityBtn opens the announcement screen.
        /// </summary>
        [Fact]
        public void TalkSendsToTheServerAndAnnouncementsShow()
        {
            bool closed = false;
            var log = RunHall("wait 4\nclick exitBtn\nwait 3\nclick TalkBtn\nwait 2\nclick sendBtn\nwait 1\ntype InputField hello all\nclick sendBtn\nwait 2\nshow\n" +
                "click tcloseBtn", 90, "test announcement", line =>
                {
                    // the hall scrolls its announcements one at a time, every 12 seconds: shown while one scrolls
                    if (line.Contains("tcloseBtn")) closed = true;
                    return closed && line.StartsWith("kai=") && line.EndsWith("test announcement") ? "wait 1\nshow\nclick ActivityBtn\nwait 3\nshow\nquit" : null;
                });
            InOrder(log, 0, "call getAnnounceList", "answer callBackGetAnnounceList", "[Player] click LobbyUI/TalkBtn",
                "[Player] click CommonUI/popRoot/Child0/bottomBG/sendBtn", "[Player] typed into");
            int typed = log.IndexOf("[Player] typed into", StringComparison.Ordinal);
            Assert.DoesNotContain("createMessage", log.Substring(0, typed));
            InOrder(log, typed, "call createMessage", "answer callBackAddMessage");
            var talk = Shown(log, "answer callBackAddMessage");
            InOrder(talk, 0, "talkItem(Clone)", "hero1：hello all");
            Assert.Contains("BroadCastText text=\"test announcement\"", Shown(log, "[Player] click CommonUI/popRoot/Child0/tcloseBtn"));
            var activity = Shown(log, "[Player] click LobbyUI/ActivityBtn");
            InOrder(activity, 0, "ActivityUI(Clone)", "AnnouncePanel");
            NoExceptionInTheLobby(log);
        }
    }
}
