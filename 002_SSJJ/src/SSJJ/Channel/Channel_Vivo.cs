/*
 * Runs login for a channel SDK with ID 14 that has no exit window. Login stores the account and
 * sends a Login message. OnSDKLoginSuccess takes the access token and user account from the reply
 * before calling AppLogin, and a failure clears LoginMessage. Logout and account switch both
 * return the player to the Login scene through a coroutine on ChannelManager.CurrentScript. Before
 * that, they disconnect whichever lobby, room or battle servers belong to the loaded scene.
 */
using UnityEngine;
using LitJson;

namespace SSJJ.Channel
{
    /// <summary>
    ///For vivo
    /// </summary>
    public class Channel_Vivo : Channel
    {
        public Channel_Vivo()
        {
            // No exit window is used for this channel.
            hasExitWindow = false;
            ChannelID = 14;
        }

        public override void Login(int serverID, string account = null, string ChannelUserNickName = null)
        {
            base.Login(serverID, account);

            this.Account = account;
            // The account is logged before the SDK is asked to log in.
            Debug.Log("Account : " + Account);
            SendSDKMessage("Login", "");
        }

        public override void OnSDKLoginSuccess(string data)
        {
            base.OnSDKLoginSuccess(data);

            // The success marker is written at error level.
            Debug.LogError("LoginSuccess");
            JsonData json = JsonMapper.ToObject(data);
            // Only the token and name are set, from the keys accesstoken and UserAccount; ID and
            // nickname keep their earlier values. Example: accesstoken t1 gives {"state":"t1"}.
            ChannelUserToken = json.Keys.Contains("accesstoken") ? "{\"state\":\"" + json["accesstoken"].ToString() + "\"}" : "";
            ChannelUserName = json.Keys.Contains("UserAccount") ? json["UserAccount"].ToString() : "";
            AppLogin();
        }

        public override void OnSDKLoginFailed(string data)
        {
            // The failure marker is logged at error level before the base handler runs.
            Debug.LogError("LoginFailed");
            base.OnSDKLoginFailed(data);

            // LoginMessage is cleared after the base failure handling.
            LoginMessage = null;
        }

        public override void OnLogout(string data)
        {
            base.OnLogout(data);
            // Cleanup depends on the loaded scene; any other scene gets nothing beyond the base
            // handler.
            string load_level = Application.loadedLevelName;
            if (load_level == "Lobby")
            {
                // Each server is disconnected only when it is not null.
                if (Manager.LobbyManager.Instance.Server != null)
                    Manager.LobbyManager.Instance.Server.Disconnect();

                if (Manager.LobbyManager.Instance.RoomServer != null)
                    Manager.LobbyManager.Instance.RoomServer.Disconnect();

                // Announcements are cleared only on the lobby path.
                Manager.AnnounceManager.Instance.ClearAll();

                ChannelManager.CurrentScript.StartCoroutine(Loader.SceneManager.LoadingToScene("Login",
                             Scene.SceneResource.LoginSceneBundleList, ChannelManager.CurrentScript, "Loading"));
            }

            if (load_level == "Battle")
            {
                // Controls are re-enabled and isInGameing is cleared before leaving battle.
                Manager.ControlManager.Instance.ControlEnabled = true;
                if (Manager.BattleGameManager.Instance.Server != null)
                    Manager.BattleGameManager.Instance.Server.Disconnect();

                SSJJ.Login.LoginManager.isInGameing = false;

                ChannelManager.CurrentScript.StartCoroutine(Loader.SceneManager.LoadingToScene("Login", Scene.SceneResource.LoginSceneBundleList, ChannelManager.CurrentScript, "Loading"));
            }

            // The guide and loading scenes disconnect just the lobby and room servers.
            if (load_level == "NewBieGuide" || load_level == "NewBieLoading" || load_level == "Loading")
            {
                if (Manager.LobbyManager.Instance.Server != null)
                    Manager.LobbyManager.Instance.Server.Disconnect();

                if (Manager.LobbyManager.Instance.RoomServer != null)
                    Manager.LobbyManager.Instance.RoomServer.Disconnect();

                ChannelManager.CurrentScript.StartCoroutine(Loader.SceneManager.LoadingToScene("Login",
                              Scene.SceneResource.LoginSceneBundleList, ChannelManager.CurrentScript, "Loading"));
            }
        }

        public override void OnSwitchAccount(string data)
        {
            // Account switch uses the same scene dispatch, but its guide and loading path also
            // drops the battle server and resets controls and game state.
            base.OnSwitchAccount(data);
            string load_level = Application.loadedLevelName;
            if (load_level == "Lobby")
            {
                Manager.LobbyManager.Instance.Server.Disconnect();
                Manager.LobbyManager.Instance.RoomServer.Disconnect();
                Manager.AnnounceManager.Instance.ClearAll();
                ChannelManager.CurrentScript.StartCoroutine(Loader.SceneManager.LoadingToScene("Login",
                             Scene.SceneResource.LoginSceneBundleList, ChannelManager.CurrentScript, "Loading"));
            }

            if (load_level == "Battle")
            {
                Manager.ControlManager.Instance.ControlEnabled = true;
                Manager.BattleGameManager.Instance.Server.Disconnect();
                SSJJ.Login.LoginManager.isInGameing = false;

                ChannelManager.CurrentScript.StartCoroutine(Loader.SceneManager.LoadingToScene("Login", Scene.SceneResource.LoginSceneBundleList, ChannelManager.CurrentScript, "Loading"));
            }

            if (load_level == "NewBieGuide" || load_level == "NewBieLoading" || load_level == "Loading")
            {
                Manager.LobbyManager.Instance.Server.Disconnect();
                Manager.LobbyManager.Instance.RoomServer.Disconnect();
                Manager.BattleGameManager.Instance.Server.Disconnect();
                SSJJ.Login.LoginManager.isInGameing = false;
                Manager.ControlManager.Instance.ControlEnabled = true;
                Manager.BattleGameManager.Instance.Server.Disconnect();
                ChannelManager.CurrentScript.StartCoroutine(Loader.SceneManager.LoadingToScene("Login",
                              Scene.SceneResource.LoginSceneBundleList, ChannelManager.CurrentScript, "Loading"));
            }
        }

    }
}
