using Tests.Start;
using Xunit;

namespace Tests.Pve
{
    /// <summary>
    /// Job: the Map scene and the newbie tutorial scene under the Player, entered as the program's own code enters
    /// them: the login screen's Server4Button (LoginScene.onServer4Button: Loading → Map), then the Map's first
    /// button (MapSceneUI.onLoginButtonClick: NewBieLoading → NewBieScen2, whose scene object "NewBieScene" is built).
    /// </summary>
    [Collection("Map and tutorial runs")]
    public class MapNewBieRunTests
    {
        static int FreePort()
        {
            var l = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            l.Start();
            int port = ((System.Net.IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        [Fact]
        public void LoginToMapToTheTutorialScene()
        {
            using (var run = new PlayerRun())
            {
                run.PlayerPrefs("{\"PlayCG\":1}");
                // These scenes call no lobby, room or battle server: theirs listen on ports of the system's choosing.
                run.Env["GAMESERVER_LOBBY_PORT"] = "0";
                run.Env["GAMESERVER_ROOM_PORT"] = "0";
                run.Env["GAMESERVER_BATTLE_PORT"] = FreePort().ToString();
                var log = run.Run(line =>
                {
                    if (line.StartsWith("[Player] scene Login")) return "wait 3\nclick Server4Button";
                    if (line.StartsWith("[Player] scene Map (Additive)")) return "wait 1\nshow\nclick LoginButton";
                    if (line.StartsWith("[Player] scene NewBieScen2")) return "wait 1\nshow\nquit";
                    return null;
                }, 60);
                int at = 0;
                foreach (var part in new[] { "[Player] scene Loading", "[Player] scene Map (Additive), script SSJJ.Map.MapScene",
                    "MapUI(Clone)", "LoginButton [button]", "[Player] click LoginButton", "[Player] scene NewBieLoading",
                    "[Player] scene NewBieScen2 (Additive)", "for SSJJ.Battle.NewBieScene", "\n  NewBieScene" })
                {
                    int i = log.IndexOf(part, at, System.StringComparison.Ordinal);
                    Assert.True(i >= 0, "missing after position " + at + ": " + part + "\n" + log);
                    at = i + part.Length;
                }
            }
        }
    }
}
