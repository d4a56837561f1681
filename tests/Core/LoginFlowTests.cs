/*
 * Starts the in-process game server host on fixed ports, gets an account, time and sign from its
 * HTTP login endpoint, then drives the client's LobbyServer through time sync, login, name check
 * and character creation. Capture handlers, registered by answer name, hold the decoded APC. Each
 * step pumps Update until its capture is filled. The host is stopped in finally, so a failed
 * assert does not leave its ports bound.
 */
extern alias gs;
using System;
using System.Collections;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using SSJJ.Manager;
using SSJJ.Model;
using Xunit;

namespace Tests.Core
{
/// <summary>
/// Job: the login flow's server side - /app/login, the lobby connection, syncServerTime, login (bean.UserInfo
/// through the alias table), new player checkPlayerName and createCharacter - the client's LobbyServer against
/// the stand-in servers.
/// </summary>
public class LoginFlowTests
{
    /// <summary>
    /// Keeps the latest APC; it stays null until an answer arrives, which is what each Pump waits
    /// on.
    /// </summary>
    class Capture : SSJJ.Packet.TcpPacketHandler
    {
        public common.net.APC apc;
        public override void HandleTcpPacket(SSJJ.Packet.TcpPacket packet) { apc = packet.GetAPCData(); }
    }

    static void Pump(Func<bool> done, Action update)
    {
        var w = Stopwatch.StartNew();
        while (!done() && w.ElapsedMilliseconds < 5000) { update(); Thread.Sleep(10); }
    }

    [Fact]
    public void LoginFlowAgainstStandInServers()
    {
        // The ports are set before Start; the HTTP URL and the lobby Connect below use the same
        // numbers.
        gs::GameServer.HttpServer.Port = 38080;
        gs::GameServer.GameServerHost.LobbyPort = 38090;
        gs::GameServer.GameServerHost.RoomPort = 38091;
        gs::GameServer.GameServerHost.BattlePort = 38100;
        gs::GameServer.GameServerHost.Start();
        try
        {
            var json = new HttpClient().PostAsync("http://127.0.0.1:38080/app/login?id=e2e&name=e2e", new StringContent("")).Result.Content.ReadAsStringAsync().Result;
            var data = LitJson.JsonMapper.ToObject(json);
            string account = data["account"].ToString(), sign = data["sign"].ToString();

            var lobby = new SSJJ.Server.LobbyServer("LoginFlowTest");
            var login = new Capture(); var check = new Capture(); var create = new Capture();
            lobby.tcpPacketQueue.RegisterHandler("callBackLoginSuccess", login);
            lobby.tcpPacketQueue.RegisterHandler("callBackCheckPlayerName", check);
            lobby.tcpPacketQueue.RegisterHandler("callBackCreateCharacter", create);
            lobby.Connect("127.0.0.1", 38090);
            Pump(() => lobby.State == SSJJ.Server.LobbyServerState.Connected, lobby.Update);
            lobby.SendTcpData("syncServerTime", new ArrayList());
            // Waits until the server time's year is past 2000 and sysTime has moved off 20150728;
            // the assert fails if five seconds passed without that.
            Pump(() => LobbyTimeManager.Instance.getServerTime().Year > 2000 && LobbyManager.sysTime != 20150728, lobby.Update);
            Assert.NotEqual(20150728, LobbyManager.sysTime);
            // The account, time and sign come from the HTTP answer; sign is passed in two
            // positions.
            lobby.SendTcpData("login", new ArrayList { account, 1, data["time"].ToString(), sign, 1, "127.0.0.1", sign, "1", 0, "1.0" });
            Pump(() => login.apc != null, lobby.Update);
            var user = Assert.IsType<UserInfo>(login.apc.parameters[0]);
            // A new account has an empty player name and five bag entries, each decoded as a
            // BagBean.
            Assert.Equal("", user.playerName);
            Assert.Equal(5, user.bagBeanVec.Count);
            Assert.IsType<BagBean>(user.bagBeanVec[0]);
            lobby.SendTcpData("checkPlayerName", new ArrayList { "Neo", account, 0 });
            Pump(() => check.apc != null, lobby.Update);
            // 1 means the name is accepted; creating it then returns 1 and a UserInfo carrying
            // that name.
            Assert.Equal(1, (int)check.apc.parameters[0]);
            lobby.SendTcpData("createCharacter", new ArrayList { "Neo" });
            Pump(() => create.apc != null, lobby.Update);
            Assert.Equal(1, (int)create.apc.parameters[0]);
            Assert.Equal("Neo", ((UserInfo)create.apc.parameters[1]).playerName);
            lobby.Disconnect();
        }
        finally { gs::GameServer.GameServerHost.Stop(); }
    }
}
}
