/*
 * Logs in through a channel SDK with ID 18. Login sends a Login message, and OnSDKLoginSuccess
 * reads uid, name, state and nickname from the reply before calling AppLogin. A failed SDK login
 * clears LoginMessage after the base handler. Logout adds nothing to the base handler. Account
 * switch disconnects the servers of the loaded scene, resets game state where needed, and loads
 * the Login scene in a coroutine on ChannelManager.CurrentScript.
 */
using UnityEngine;
using LitJson;
using SSJJ;

namespace SSJJ.Channel
{
    public class Channel_Vietnam : Channel
    {
        public Channel_Vietnam()
        {
            ChannelID = 18;
        }

        /// <summary>
        /// Neither the account nor the nickname argument is stored; the user fields come from the
        /// SDK reply.
        /// </summary>
        public override void Login(int serverID, string account = null, string ChannelUserNickName = null)
        {
            base.Login(serverID, account);

            SendSDKMessage("Login", "");
        }

        public override void OnSDKLoginSuccess(string data)
        {
            base.OnSDKLoginSuccess(data);

            JsonData json = JsonMapper.ToObject(data);
            // A missing key leaves the matching field as an empty string.
            ChannelUserID = json.Keys.Contains("uid") ? json["uid"].ToString() : "";
            ChannelUserName = json.Keys.Contains("name") ? json["name"].ToString() : "";
            // The token is wrapped as JSON: state s1 becomes {"state":"s1"}.
            ChannelUserToken = json.Keys.Contains("state") ? "{\"state\":\"" + json["state"].ToString() + "\"}" : "";
            ChannelUserNickName = json.Keys.Contains("nickname") ? json["nickname"].ToString() : "";
            // AppLogin runs only after all four user fields are set.
            AppLogin();
        }

        public override void OnSDKLoginFailed(string data)
        {
            base.OnSDKLoginFailed(data);
            // LoginMessage is cleared after the base failure handling.
            LoginMessage = null;
        }

        public override void OnLogout(string data)
        {
            base.OnLogout(data);
        }

        public override void OnSwitchAccount(string data)
        {
            base.OnSwitchAccount(data);
            // Cleanup depends on the loaded scene; other scene names only reach the base handler.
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
                // Controls are re-enabled and isInGameing cleared before the scene change.
                Manager.ControlManager.Instance.ControlEnabled = true;
                Manager.BattleGameManager.Instance.Server.Disconnect();
                SSJJ.Login.LoginManager.isInGameing = false;

                ChannelManager.CurrentScript.StartCoroutine(Loader.SceneManager.LoadingToScene("Login", Scene.SceneResource.LoginSceneBundleList, ChannelManager.CurrentScript, "Loading"));
            }

            // The guide and loading scenes reset lobby, room and battle connections as well as
            // control and game state.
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
