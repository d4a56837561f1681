extern alias gs;
using System;
using System.Collections;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using SSJJ.Manager;
using SSJJ.Model;
using Xunit;

namespace Tests.Lobby
{
    /// <summary>
    /// Job: the lobby opening after login - the client's staged start-up load (LobbyManager.callRemoteArray:
    /// sign-in, daily tasks, weapon unlocks, friends, then mail, reports, mastery and team) against the stand-in
    /// lobby server's answers, each handler of the client reading them and moving the load on to its end.
    /// </summary>
    public class LobbyStartupTests
    {
        /// <summary>Takes the logged-in user as the login scene's handler does, without the scene.</summary>
        class LoginCapture : SSJJ.Packet.TcpPacketHandler
        {
            public override void HandleTcpPacket(SSJJ.Packet.TcpPacket packet)
            {
                LobbyManager.Instance.userInfo = packet.GetAPCData().parameters[0] as UserInfo;
            }
        }

        static int freePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        static void Pump(Func<bool> done)
        {
            var w = Stopwatch.StartNew();
            while (!done() && w.ElapsedMilliseconds < 5000) { LobbyManager.Instance.Update(); Thread.Sleep(10); }
        }

        static string TaskTable([System.Runtime.CompilerServices.CallerFilePath] string here = null)
        {
            return System.IO.Path.Combine(System.IO.Path.GetDirectoryName(here), "..", "..", "StreamingAssets", "Scenes", "scene_lobby_data", "tpl_taskperday.xml");
        }

        [Fact]
        public void StartUpLoadRunsToItsEndOnTheLobbyAnswers()
        {
            var accounts = new gs::GameServer.LobbyState();
            string sign = accounts.Issue("lobbytest");
            var server = new gs::GameServer.LobbyServer("LobbyTest", freePort(), accounts);
            server.Start();
            var lobby = LobbyManager.Instance;
            try
            {
                SSJJ.Login.LoginManager.serverIp = "127.0.0.1";
                SSJJ.Login.LoginManager.serverPort = server.Port;
                lobby.Server.tcpPacketQueue.RegisterHandler("callBackLoginSuccess", new LoginCapture());
                lobby.ConnectLoginServer();
                Pump(() => lobby.Server.State == SSJJ.Server.LobbyServerState.Connected);
                lobby.callRemote("login", new ArrayList { "lobbytest", 1, "0", sign, 1, "127.0.0.1", sign, "1", 0, "1.0" });
                Pump(() => lobby.userInfo != null && lobby.userInfo.characterId != 0);
                long cid = lobby.userInfo.characterId;

                // Steps 1 to 4 of the load (step 0, the shop, needs the shop tables); each answer's
                // handler asks for the next step.
                // The daily tasks are sorted by their table, which the loading scene's data pack gives.
                var tasks = new Hashtable();
                foreach (var e in System.Xml.Linq.XElement.Load(TaskTable()).Elements("item"))
                    tasks[(int)e.Element("id")] = new Hashtable { { "ConditionValue", (string)e.Element("ConditionValue") } };
                lobby.tpDataList["taskperday"] = tasks;
                lobby.callRemoteArray();
                Pump(() => lobby.initDataState == 2);

                Assert.Equal(2, lobby.initDataState);
                var signIn = Assert.IsType<ClientSignInBean>(lobby.signInProxy.signinInfo);
                Assert.Equal((int)cid, signIn.charId);
                Assert.NotNull(lobby.CDTaskBean.dailyTaskArr);
                Assert.NotNull(lobby.friendProxy);
            }
            finally
            {
                lobby.tpDataList.Clear();
                lobby.Server.tcpPacketQueue.RegisterHandler("callBackLoginSuccess", new SSJJ.Packet.Handler.LoginSuccessHandler());
                lobby.Server.Disconnect();
                server.Stop();
            }
        }
    }
}
