/*
 * Drives a returning player through login into the hall with scripted Player commands, then checks
 * that each social screen shows the server's answers and texts in order. RunInHall answers the log
 * lines of a PlayerRun with command scripts: the login, the character name, and, once the hall's
 * activity check starts, the test's own commands followed by quit. InOrder searches the returned
 * log from the player's first exitBtn click onward. It finds each expected part after the one
 * before it, and it fails on any exception logged after that click.
 */
using System;
using Tests.Start;
using Xunit;

namespace Tests.Lobby
{
    /// <summary>
    /// Jobs: the hall's friends, mail, rank and team screens, from the start command. A returning player reaches the
    /// hall (welfare screen closed with its exitBtn, or at level 10 the activity screen first), then uses the screen;
    /// the stand-in lobby server answers from the players, friends, mails and teams it keeps (stubs/GameServer/LobbySocial.cs).
    /// </summary>
    [Collection("SocialRunTests runs")]
    public class SocialRunTests
    {
        /// <summary>Logs in a returning player, opens the hall and types the commands; the run ends after them.</summary>
        static string RunInHall(string commands, int level = 1)
        {
            using (var run = new PlayerRun())
            {
                // These are the prefs LobbyRunTests uses for a player who has finished the
                // tutorial, so character creation leads to the hall and not to the tutorial scene.
                run.PlayerPrefs("{\"PlayCG\":1,\"NewBieGuideOver\":1}");
                if (level != 1) run.Env["GAMESERVER_PLAYER_LEVEL"] = level.ToString();
                // The flag lets the test's commands go out once, on the first activity check, even
                // if that line is logged again later.
                bool inHall = false;
                return run.Run(line =>
                {
                    if (line.StartsWith("[Player] scene Login")) return "wait 3\ntype nameText tester\nclick OKBtn";
                    if (line.Contains("answer callBackLoginSuccess")) return "wait 2\ntype CreateNameText hero1\nclick CreateOK";
                    if (!inHall && line.StartsWith("checkActivitiesIsOK start"))
                    {
                        inHall = true;
                        // The exitBtn click here closes the welfare screen and is the point
                        // InOrder starts from; a later exitBtn in the commands does not move that
                        // point, because IndexOf finds the first one.
                        return (level >= 10 ? "wait 4\nclick CloseAct1\nwait 2\nclick exitBtn" : "wait 5\nclick exitBtn") + "\nwait 1\n" + commands + "\nquit";
                    }
                    return null;
                }, 100);
            }
        }

        static void InOrder(string log, params string[] parts)
        {
            // Searching from the hall onward keeps login-screen lines from matching the expected
            // parts.
            int start = log.IndexOf("[Player] click exitBtn", StringComparison.Ordinal), at = start;
            Assert.True(at >= 0, "the hall was not reached\n" + log);
            foreach (var part in parts)
            {
                // Parts are matched as substrings, so a short part such as "Name" matches the next
                // line that contains it anywhere.
                int i = log.IndexOf(part, at, StringComparison.Ordinal);
                Assert.True(i >= 0, "missing after position " + at + ": " + part + "\n" + log);
                at = i + part.Length;
            }
            // Exceptions logged during login and loading, before the hall, are not checked.
            Assert.DoesNotContain("[Exception]", log.Substring(start));
        }

        [Fact]
        public void FriendsAreListedFoundAddedRemovedAndMessaged()
        {
            var log = RunInHall("click FriendsBtn\nwait 2\nshow\nclick addFriend\nwait 1\ntype inputName Bravo\nclick searchBtn\nwait 1\nshow\n" +
                "click hasUser/addFriend\nwait 1\nclick myFriend\nwait 1\nshow\nclick weaponItem1\nwait 0.5\nclick deleteBtn\nwait 1\nshow\n" +
                "click weaponItem0\nwait 0.5\nclick talkBtn\nwait 3\ntype InputField /Alpha hello friend\nclick sendBtn\nwait 1\nshow");
            // The friend count goes 1, 2, 1 of 200: Alpha is listed, Bravo is found and added,
            // then weaponItem1, the second row (Bravo), is deleted; the message typed as /Alpha
            // comes back as a line said to Alpha.
            InOrder(log, "friendsNumText text=\"好友数: <color=#EAA637FF>1/200</color>\"", "Name text=\"Alpha\"",
                "answer onSearchCharacterByName", "userName text=\"Bravo\"", "answer onAddFriend",
                "friendsNumText text=\"好友数: <color=#EAA637FF>2/200</color>\"", "Name text=\"Bravo\"",
                "answer onDeleteFriend", "friendsNumText text=\"好友数: <color=#EAA637FF>1/200</color>\"",
                "answer onGetMessageByFriendCid", "answer callBackAddMessage", "word1 text=\"<color=#de00ff>你对Alpha说：hello friend</color>\"");
        }

        [Fact]
        public void MailIsCountedReadTakenAndDeleted()
        {
            var log = RunInHall("show\nclick MailBtn\nwait 2\nshow\nclick mail1/MailBG\nwait 0.5\nclick mail1/ReceiveBtn\nwait 1\nshow\n" +
                "click DeteleButton\nwait 1\nshow\nclick ExitBtn\nwait 2\nshow");
            // Two mails against a limit of 50. Opening one calls changeReadFlag, and taking its
            // attachment brings gold, GP and mail-update answers. Deleting it leaves 1/50, and the
            // hall's gold and GP texts are read after the mail screen closes.
            InOrder(log, "MailBtn [button]", "num text=\"2\"", "MailCountInfo text=\"2/50\"", "call changeReadFlag",
                "answer onChangeGold", "answer onChangeGp", "answer onUpdateMail", "Number text=\"50000\"",
                "answer onDeleteMail", "MailCountInfo text=\"1/50\"", "GoldText text=\"2000\"", "GPText text=\"51000\"");
        }

        [Fact]
        public void RankingsListThePlayersAndThePlayersOwnPlace()
        {
            var log = RunInHall("click RankBtn\nwait 3\nshow\nclick RankBtn2\nwait 2\nshow");
            InOrder(log, "answer callbackRankRaceIntegral", "answer callbackGetMyRank", "RankUI(Clone)", "MyRank text=\"4\"",
                "CharNameTxt text=\"<color=#F81616FF>Charlie</color>\"", "score text=\"<color=#F81616FF>1800</color>\"",
                "CharNameTxt text=\"<color=#CCCCCCFF>hero1</color>\"", "myself",
                "answer callbackRankFreeGp", "score text=\"<color=#F81616FF>12000</color>\"");
        }

        [Fact]
        public void ATeamIsRefusedABadNameMadeRankedDisbandedJoinedAndLeft()
        {
            // At level 10, the first mail's attachment is taken before the team screen opens. An
            // empty name, an over-long name and then Eagles are tried in turn. Leaving as captain
            // needs two confirms and disbands the team; then the first listed team is joined and
            // left.
            var log = RunInHall("click MailBtn\nwait 2\nclick mail1/ReceiveBtn\nwait 0.5\nclick ExitBtn\nwait 2\n" +
                "click TeamBtn\nwait 3\nclick CreateTeamButton\nwait 0.5\nclick CreateButton\nwait 0.5\nshow\nclick closeNotify\n" +
                "type TeamName TheLongestTeamName\nclick CreateButton\nwait 0.5\nshow\nclick closeNotify\n" +
                "type TeamName Eagles\nclick CreateButton\nwait 1\nclick closeNotify\nwait 2\nshow\nclick RankingButton\nwait 2\nshow\n" +
                "click exitBtn\nwait 1\nclick MemberButton\nwait 2\nclick ExitTeamButton\nwait 1\nclick notifyPanelTwoButton/left\n" +
                "wait 1\nclick notifyPanelTwoButton/left\nwait 2\nshow\n" +
                "click TeamsInfoList/List/Child0/Button\nwait 1\nclick closeNotify\nwait 2\nclick MemberButton\nwait 1\nclick MemberListButton\nwait 1\nshow\n" +
                "click ExitTeamButton\nwait 1\nclick notifyPanelTwoButton/left\nwait 1\nclick notifyPanelTwoButton/left\nwait 2\nshow", 10);
            InOrder(log, "answer onChangeGp", "answer onGetUserExistTeamInfo", "notifyText text=\"战队名不能为空\"", "NoTeamUI",
                "TeamNameText text=\"Wolves\"", "notifyText text=\"战队名超过限定长度\"",
                "call createTeam", "answer onCreateTeam", "answer onGetTeamMember", "TeamUI", "Name", "Text text=\"Eagles\"",
                "Captian", "Text text=\"hero1\"", "TeamRankingUI", "TeamNameText text=\"Wolves\"", "ScoreText text=\"12000\"",
                "TeamNameText text=\"Falcons\"", "TeamNameText text=\"Eagles\"", "SizeText text=\"1/30\"",
                "call disbandTeam", "answer onDisbandTeam", "NoTeamUI",
                "answer onApplyJoinTeam", "answer onGetTeamMember", "TeamMembersUI", "Name text=\"hero1\"", "Name text=\"Alpha\"",
                "Name text=\"Bravo\"", "answer onQuitTeam", "NoTeamUI", "TeamNameText text=\"Wolves\"", "SizeText text=\"人数：2/30\"");
            // The empty and over-long names are refused without a server call, so only the Eagles
            // attempt sends createTeam.
            Assert.Equal(1, System.Text.RegularExpressions.Regex.Matches(log, "call createTeam").Count);
        }

        [Fact]
        public void ARankedTeamsDetailShowsTheBadgeOfItsOwnExp()
        {
            // Child0, the first row of the ranking, is the row whose detail is opened.
            var log = RunInHall("click MailBtn\nwait 2\nclick mail1/ReceiveBtn\nwait 0.5\nclick ExitBtn\nwait 2\n" +
                "click TeamBtn\nwait 3\nclick CreateTeamButton\nwait 0.5\ntype TeamName Eagles\nclick CreateButton\nwait 1\n" +
                "click closeNotify\nwait 2\nclick RankingButton\nwait 2\nclick TeamsInfoList/List/Child0\nwait 2\nshow", 10);
            // Wolves (12000 exp) holds the second badge (银牌, not in the stand-in's language table), not the
            // first of the player's new team (0 exp).
            InOrder(log, "answer onCreateTeam", "TeamRankingUI", "answer onGetTeamInfoByTeamId", "TeamDetail",
                "Icon", "Text text=\"战队\"", "Text text=\"Wolves\"", "Text text=\"12000\"");
        }
    }
}
