/*
 * Runs the start and login screens as a player would. Each test opens a PlayerRun, seeds its
 * PlayerPrefs and sometimes environment variables for the server, then calls Run with a callback.
 * The callback sees each log line and answers either with a script of commands (wait, type, click,
 * show, quit) or with null to do nothing. The finished log is checked with AssertInOrder, and some
 * tests also read the files the run left in run.Data. A `show` command writes the UI tree into the
 * log, which is how the screens' texts and inputs become assertable.
 */
using System;
using System.IO;
using Tests.Start;
using Xunit;

namespace Tests.Login
{
    /// <summary>
    /// Jobs of the start and login screens, each from the start command as a player drives it: the update message,
    /// the character's name, the server choice, the language, the account panel and ClearButton, the anti-addiction
    /// form, the wait queue, the activation code and the test buttons.
    /// </summary>
    [Collection("Login job runs")]
    public class LoginJobsRunTests
    {
        /// <summary>
        /// Prefs of a player who has seen the opening movie and finished the tutorial on this
        /// machine. Tests that seed only PlayCG play a player without the tutorial flag.
        /// </summary>
        const string Returning = "{\"PlayCG\":1,\"NewBieGuideOver\":1}";
        /// <summary>
        /// Waits two seconds, types the account name into nameText and presses OKBtn. The newlines
        /// separate commands, which the run carries out one after another.
        /// </summary>
        const string LogIn = "wait 2\ntype nameText tester\nclick OKBtn";
        /// <summary>The scene's load (a `show` of it starts "[Player] scene Login,").</summary>
        const string LoginScene = "[Player] scene Login (";

        /// <summary>The parts in this order, with no exception in the log up to the last of them.</summary>
        static void AssertInOrder(string log, params string[] parts)
        {
            // at moves past the end of each match, so every part has to appear after the one
            // before it. For example, parts "A","B" fail on a log of "BA".
            int at = 0;
            foreach (var part in parts)
            {
                int i = log.IndexOf(part, at, StringComparison.Ordinal);
                Assert.True(i >= 0, "missing after position " + at + ": " + part + "\n" + log);
                at = i + part.Length;
            }
            // Only the log up to the end of the last matched part is checked for exceptions, so
            // anything logged after it (such as while quitting) does not fail the test.
            Assert.DoesNotContain("[Exception]", log.Substring(0, at));
        }

        [Fact]
        public void UpdateMessageShowsWhileTheUpdateDownloadsAndTheStartGoesOnToLogin()
        {
            using (var run = new PlayerRun())
            {
                // This is a player without the tutorial flag. The two variables make the update
                // check offer version 1.0.1 along with the message to display.
                run.PlayerPrefs("{\"PlayCG\":1}");
                run.Env["GAMESERVER_VERSION"] = "1.0.1";
                run.Env["GAMESERVER_STATUS_MSG"] = "新版本：修正了若干问题";
                // The `show` after the update check puts the update panel and its message into the
                // log, and quit ends the run once the Login scene loads.
                var log = run.Run(line => line == "check update complete" ? "show" : line.StartsWith(LoginScene) ? "quit" : null);
                // The pack download has to finish before the Login scene appears, so the start
                // goes on only after the update.
                AssertInOrder(log, "app status code : 2", "check update complete", "UpdatePanel", "UpdateInfoText text=\"新版本：修正了若干问题\"",
                    "pack_1.0.1.zip success", "[Player] scene Login");
            }
        }

        [Fact]
        public void CharacterNameErrorsShowReadablyAndTheRandomNameFillsTheFieldAndIsCreated()
        {
            using (var run = new PlayerRun())
            {
                run.PlayerPrefs("{\"PlayCG\":1}");
                var log = run.Run(line =>
                {
                    if (line.StartsWith(LoginScene)) return LogIn;
                    // Tries an empty name, a name with '#' and a name with a blocked word, each
                    // followed by a show so the red error text is logged. The random button then
                    // fills the field, and that name is submitted.
                    if (line.Contains("answer callBackLoginSuccess"))
                        return "wait 1\ntype CreateNameInputField \ntype CreateNameText \nclick CreateOK\nwait 0.3\nshow\n" +
                            "type CreateNameInputField ab#c\ntype CreateNameText ab#c\nclick CreateOK\nwait 2\nshow\n" +
                            "type CreateNameInputField xbadword\ntype CreateNameText xbadword\nclick CreateOK\nwait 2\nshow\n" +
                            "click randomBtn\nwait 0.5\nshow\nclick CreateOK";
                    if (line.Contains("answer callBackCreateCharacter")) return "quit";
                    return null;
                }, 60);
                // The random name from onRandomPlayerName must show in the input field and then
                // pass through both checkPlayerName and createCharacter unchanged.
                AssertInOrder(log, "answer callBackLoginSuccess", "text=\"<color=red>名字不能为空</color>\"",
                    "text=\"<color=red>名字含有非法字符</color>\"", "text=\"<color=red>名字含有敏感词</color>\"",
                    "answer onRandomPlayerName", "CreateNameInputField [input \"玩家0001\"]",
                    "checkPlayerName name=玩家0001", "createCharacter name=玩家0001", "answer callBackCreateCharacter");
            }
        }

        [Fact]
        public void ServerListComesFromTheStatusAndThePickedServerIsLoggedInto()
        {
            using (var run = new PlayerRun())
            {
                run.PlayerPrefs(Returning);
                var log = run.Run(line =>
                {
                    // Opens the server list, logs it, picks item_1 (the second entry), logs the
                    // selection and then logs in.
                    if (line.StartsWith(LoginScene)) return "wait 2\nclick ServerBtn\nwait 0.3\nshow\nclick item_1\nwait 0.3\nshow\n" + LogIn;
                    if (line.Contains("answer callBackLoginSuccess")) return "quit";
                    return null;
                });
                // Picking item_1 sends server=2 in the login request and globalServerID 1, so the
                // list index here starts from 0 and the server number from 1.
                AssertInOrder(log, "SelectServerPanel", "item_0 [button]", "server_name_text text=\"本地服务器\"", "item_1 [button]",
                    "server_name_text text=\"本地二服\"", "click SelectServerPanel/item_1", "ServerName_text text=\"本地二服\"",
                    "globalServerID==001==1", "/app/login?", "&server=2&", "answer callBackLoginSuccess");
                // The picked server is saved in user_data.xml under ServerID_hide, which lets a
                // later start find it.
                Assert.Contains("key=\"ServerID_hide\" value=\"2\"", File.ReadAllText(Path.Combine(run.Data, "user_data.xml")));
            }
        }

        [Fact]
        public void LanguageChoiceIsKeptAndTheTextsAreInThatLanguage()
        {
            using (var run = new PlayerRun())
            {
                run.PlayerPrefs(Returning);
                var log = run.Run(line =>
                {
                    // The language is picked before login, so the empty-name attempt after login
                    // must show its error in English.
                    if (line.StartsWith(LoginScene)) return "wait 2\nclick Language0\n" + LogIn;
                    if (line.Contains("answer callBackLoginSuccess"))
                        return "wait 1\ntype CreateNameInputField \ntype CreateNameText \nclick CreateOK\nwait 0.3\nshow\nquit";
                    return null;
                });
                AssertInOrder(log, "click Language0", "Language/language_eng.json", "text=\"<color=red>The name cannot be empty</color>\"");
                // The choice is stored in PlayerPrefs.json as "eng".
                Assert.Contains("\"Language\":\"eng\"", File.ReadAllText(Path.Combine(run.Data, "PlayerPrefs.json")));
                // A second run on the same data folder loads the English file before the Login
                // scene, and the OK button reads "OK". This shows that the choice survives a
                // restart.
                log = run.Run(line => line.StartsWith(LoginScene) ? "wait 1\nshow\nquit" : null);
                AssertInOrder(log, "Language/language_eng.json", "[Player] scene Login,", "OKBtn [button]\n    Text text=\"OK\"");
            }
        }

        [Fact]
        public void AccountPanelOffersTheLastAccountAndClearButtonClearsThePlayersFiles()
        {
            using (var run = new PlayerRun())
            {
                run.PlayerPrefs(Returning);
                // Seeds the last account as "lastone". With the input left empty, the panel shows
                // that account as the placeholder, and pressing OK logs in as it.
                File.WriteAllText(Path.Combine(run.Data, "user_data.xml"),
                    "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<user_data>\n  <group name=\"\">\n    <item key=\"username\" value=\"lastone\" />\n  </group>\n</user_data>");
                var log = run.Run(line =>
                {
                    if (line.StartsWith(LoginScene)) return "wait 2\nshow\nclick OKBtn";
                    // ClearButton is pressed after the login succeeds. After that, user_data.xml
                    // must be gone and PlayerPrefs.json either removed or without PlayCG.
                    if (line == "LoginSuccessHandler") return "wait 0.5\nclick ClearButton\nquit";
                    return null;
                });
                AssertInOrder(log, "LoginAccountPanel\n    InputField [input \"\"]\n      Placeholder text=\"lastone\"", "account==000lastone",
                    "/app/login?", "&id=lastone&", "username==lastone", "answer callBackLoginSuccess", "click ClearButton");
                Assert.False(File.Exists(Path.Combine(run.Data, "user_data.xml")));
                var prefs = Path.Combine(run.Data, "PlayerPrefs.json");
                Assert.True(!File.Exists(prefs) || !File.ReadAllText(prefs).Contains("PlayCG"));
            }
        }

        [Fact]
        public void AntiAddictionFormWhenTheServerAsksAndTheVerifiedLoginPasses()
        {
            using (var run = new PlayerRun())
            {
                run.PlayerPrefs(Returning);
                // With this flag the first login is answered with callBackFangChenMiNotice instead
                // of success.
                run.Env["GAMESERVER_FCM"] = "1";
                var log = run.Run(line =>
                {
                    if (line.StartsWith(LoginScene)) return LogIn;
                    // Opens the form and submits it empty, then logs the errors and the
                    // still-empty inputs. It then fills in the name and ID and submits again,
                    // which sends a new login.
                    if (line.Contains("funName callBackFangChenMiNotice"))
                        return "wait 0.3\nshow\nclick gotofcm\nwait 0.3\nclick fcm/gotofcm\nwait 0.3\nshow\n" +
                            "type nameInput 张三\ntype IDInput 11010519491231002X\nclick fcm/gotofcm";
                    if (line.Contains("answer callBackLoginSuccess")) return "wait 1\ntype CreateNameInputField hero1\ntype CreateNameText hero1\nclick CreateOK";
                    if (line.Contains("answer callbackFcm")) return "quit";
                    return null;
                }, 60);
                // "call login" is expected twice, once before the form and once after it. The fcm
                // call with two arguments comes only after the character has been created.
                AssertInOrder(log, "call login", "answer callBackFangChenMiNotice", "FcmUI", "noticeText text=\"您还处于不健康游戏时间",
                    "text=\"<color=red>姓名长度非法</color>\"", "nameInput [input \"\"]", "IDInput [input \"\"]",
                    "click FcmUI/fcm/gotofcm", "call login", "answer callBackLoginSuccess", "answer callBackCreateCharacter",
                    "call fcm (2 args)", "answer callbackFcm");
            }
        }

        [Fact]
        public void WaitQueueShowsThePlaceAndTheLoginPassesWhenItIsCalled()
        {
            using (var run = new PlayerRun())
            {
                run.PlayerPrefs(Returning);
                // With the wait queue on, the login is first answered with callBackEnterWaitQueue.
                // The show logs WaitUI with its time and place 1, and the login passes once
                // onCurrentCallNumber arrives.
                run.Env["GAMESERVER_WAIT_QUEUE"] = "1";
                var log = run.Run(line =>
                {
                    if (line.StartsWith(LoginScene)) return LogIn;
                    if (line.Contains("funName callBackEnterWaitQueue")) return "wait 1\nshow";
                    if (line.Contains("answer callBackLoginSuccess")) return "quit";
                    return null;
                });
                AssertInOrder(log, "answer callBackEnterWaitQueue", "WaitUI", "time text=\"", "/15秒\"", "num text=\"1\"", "quit [button]",
                    "call WaitQueueEnterNumber", "answer onCurrentCallNumber", "answer callBackLoginSuccess");
            }
        }

        [Fact]
        public void NewPlayerInTheWaitQueueGoesToTheTutorial()
        {
            using (var run = new PlayerRun())
            {
                run.PlayerPrefs("{\"PlayCG\":1}");
                run.Env["GAMESERVER_WAIT_QUEUE"] = "1";
                // A player without the tutorial flag who waits in the queue is sent to NewBieScen2
                // rather than the lobby.
                var log = run.Run(line => line.StartsWith(LoginScene) ? LogIn : line.StartsWith("[Player] scene NewBieScen2") ? "quit" : null);
                AssertInOrder(log, "answer callBackEnterWaitQueue", "loading to scene : NewBieScen2", "[Player] scene NewBieScen2");
            }
        }

        [Fact]
        public void ActivationCodeFormOpensWhenTheServerAsksTheRefusalShowsAndClosingGoesBackToTheLogin()
        {
            using (var run = new PlayerRun())
            {
                run.PlayerPrefs(Returning);
                run.Env["GAMESERVER_ACTIVATION"] = "1";
                var log = run.Run(line =>
                {
                    if (line.StartsWith(LoginScene)) return LogIn;
                    // After the login the activation form is logged, and code ABCD1234 is typed
                    // and confirmed.
                    if (line.Contains("answer callBackLoginSuccess"))
                        return "wait 1\nshow\ntype ActivationCode/ActivationCodeNumber/InputField ABCD1234\nclick ConfirmBtn";
                    // The line beginning {"code":1 is the logged activation answer. The script
                    // logs the resulting tip, dismisses it, closes the form and logs the screen
                    // that remains.
                    if (line.StartsWith("{\"code\":1")) return "wait 0.3\nshow\nclick ComfirmBtn\nclick CloseBtn\nwait 0.5\nshow\nquit";
                    return null;
                });
                // The refusal has to show as a tip, and closing the form has to bring back
                // LoginPanel with its server list.
                AssertInOrder(log, "answer callBackLoginSuccess", "ActivationCodeUI", "Title text=\"激活游戏\"", "Placeholder text=\"请输入激活码\"",
                    "/app/activation?code=ABCD1234&", "activation code ABCD1234 : refused", "Tip\n", "Content text=\"激活失败\"",
                    "click ActivationCodeUI/CloseBtn", "LoginPanel\n    item_0");
                // A refused code must stop the run before any character is created.
                Assert.DoesNotContain("call createCharacter", log);
            }
        }

        /// <summary>TestButton (to the tutorial scene) is Tests.Battle.BattleRunTests' and Server4Button Tests.Pve.MapNewBieRunTests';
        /// Server1Button and Server3Button connect to fixed addresses that the code names, which no test calls.</summary>
        [Fact]
        public void TestButtonsGoWhereTheirHandlersGo()
        {
            using (var run = new PlayerRun())
            {
                run.PlayerPrefs(Returning);
                var log = run.Run(line =>
                {
                    // Plays the two movie buttons, then types an IP and tries Connectest and
                    // Server2Button, each expected to fail with a logged red error. Server5Button
                    // finally loads PassBattle.
                    if (line.StartsWith(LoginScene))
                        return "wait 2\nclick playButton\nclick playButton1\ntype nameText tester\ntype ServerIP 127.0.0.1\nclick Connectest\nwait 1.5\nshow\n" +
                            "wait 2\nclick Server2Button\nwait 1.5\nshow\nclick Server5Button";
                    if (line.StartsWith("[Player] scene PassBattle")) return "quit";
                    return null;
                });
                AssertInOrder(log, "PlayFullScreenMovie cg.mp4", "PlayFullScreenMovie 13M.mp4", "click Connectest", "text=\"<color=red>连接服务器失败</color>\"",
                    "click Server2Button", "text=\"<color=red>连接服务器失败</color>\"", "loading to scene : PassBattle");
                // Both connection attempts must appear in the log, each with its own port.
                Assert.Contains("Connect   127.0.0.1 10220", log);
                Assert.Contains("Connect   127.0.0.1 2000", log);
                Assert.Contains("[Player] scene PassBattle", log);
                // The typed IP is saved in PlayerPrefs as ServerIPinTest.
                Assert.Contains("\"ServerIPinTest\":\"127.0.0.1\"", File.ReadAllText(Path.Combine(run.Data, "PlayerPrefs.json")));
            }
        }
    }
}
