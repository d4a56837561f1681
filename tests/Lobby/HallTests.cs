using System.Collections;
using SSJJ.Manager;
using SSJJ.Model;
using Xunit;

namespace Tests.Lobby
{
    /// <summary>The rules the hall's talk and announcements rest on.</summary>
    public class HallTests
    {
        /// <summary>A chat message goes to the server as XML and comes back from it as the same message: sender,
        /// type and text survive (escaped), and only a whisper carries its addressee's id.</summary>
        [Fact]
        public void ChatMessageXmlKeepsSenderTypeAndTextAndOnlyAWhisperItsAddressee()
        {
            var sent = new Message { type = "current", fromCid = 10001, fromUser = "hero 1", toUser = "", content = "hello & all" };
            var back = new Message(sent.toXML());
            Assert.Equal("hero 1", back.fromUser);
            Assert.Equal("current", back.type);
            Assert.Equal(10001, back.fromCid);
            Assert.Equal("hello & all", back.getContent(false));
            Assert.DoesNotContain("toCid", sent.toXML());

            var whisper = new Message { type = "personal", fromCid = 10001, fromUser = "hero1", toCid = 10002, toUser = "hero2", content = "hi" };
            var got = new Message(whisper.toXML());
            Assert.Equal(10002, got.toCid);
            Assert.Equal("hero2", got.toUser);
            Assert.Equal("hi", got.getContent(false));
        }

        /// <summary>A chat text with a quote or a backslash comes back from the message's XML as it was typed.</summary>
        [Fact]
        public void ChatTextWithAQuoteOrBackslashComesBackAsTyped()
        {
            var sent = new Message { type = "current", fromCid = 10001, fromUser = "hero1", toUser = "", content = "say \"hi\" to C:\\game" };
            var back = new Message(sent.toXML());
            Assert.Equal("say \"hi\" to C:\\game", back.getContent(false));
        }

        /// <summary>Losing exp that leaves the player at or above the current level's threshold (tpl_exp: level 5 from
        /// 4000) keeps the level; falling below it goes down to the level the exp reaches.</summary>
        [Fact]
        public void LosingExpKeepsTheLevelWhileItsThresholdIsStillReached()
        {
            Run(Loader.FileManager.LoadStreamAssetsListFile());
            Run(Loader.AssetManager.LoadBundle("Scenes/scene_lobby_data"));
            var saved = LobbyManager.Instance.userInfo;
            try
            {
                LobbyManager.Instance.userInfo = new UserInfo { lv = 5, exp = 4500 };
                LobbyManager.Instance.addexp(-100);
                Assert.Equal(5, LobbyManager.Instance.userInfo.lv);
                Assert.Equal(4400, LobbyManager.Instance.userInfo.exp);

                LobbyManager.Instance.addexp(-1500);
                Assert.Equal(3, LobbyManager.Instance.userInfo.lv);
            }
            finally
            {
                LobbyManager.Instance.userInfo = saved;
            }
        }

        /// <summary>Runs a coroutine of the program on the frame loop until it ends.</summary>
        static void Run(IEnumerator routine)
        {
            bool done = false;
            SSJJ.Util.MonoSingleton<SSJJ.Util.CoroutineTaskManager>.Instance.StartCoroutine(Then(routine, () => done = true));
            var w = System.Diagnostics.Stopwatch.StartNew();
            while (!done && w.ElapsedMilliseconds < 5000) UnityEngine.EngineLoop.Frame(0.02f);
        }

        static IEnumerator Then(IEnumerator routine, System.Action after)
        {
            yield return SSJJ.Util.MonoSingleton<SSJJ.Util.CoroutineTaskManager>.Instance.StartCoroutine(routine);
            after();
        }

        /// <summary>Announcements whose end (in milliseconds) has passed are dropped before they are played; the
        /// others stay.</summary>
        [Fact]
        public void EndedAnnouncementsAreDroppedAndTheOthersKept()
        {
            double now = LobbyTimeManager.Instance.ToTimestampDouble(LobbyTimeManager.Instance.getServerTime());
            AnnounceManager.Instance.setAnnounceList(new ArrayList
            {
                new AnnounceInfo { id = 1, content = "ended", endTime = (long)now - 1000 },
                new AnnounceInfo { id = 2, content = "running", endTime = (long)now + 3600 * 1000 },
                new AnnounceInfo { id = 3, content = "ended in seconds", endTime = (long)(now / 1000) + 3600 },
            });
            AnnounceManager.Instance.deleteInvalidAnnounces();
            Assert.Equal(1, AnnounceManager.Instance.getAnnounceLen());
            AnnounceManager.Instance.setAnnounceList(new ArrayList());
        }
    }
}
