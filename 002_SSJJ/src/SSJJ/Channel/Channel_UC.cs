/*
 * Links the game to a channel SDK with ID 6 through messages. Login only asks the SDK to log in.
 * OnSDKLoginSuccess keeps just the sid as the token and then calls AppLogin. After the game login,
 * OnLoginSucc reports server and character details to the SDK as a UCExtend message. Pay rebuilds
 * the payment JSON from selected keys plus the character name and ID, and sends it to the device.
 * Logout and account switch both disconnect the servers of the loaded scene and load the Login
 * scene through a coroutine on ChannelManager.CurrentScript.
 */
using UnityEngine;
using LitJson;
using SSJJ;

namespace SSJJ.Channel
{
    public class Channel_UC : Channel
    {
        public Channel_UC()
        {
            ChannelID = 6;
        }

        /// <summary>
        /// The nickname argument is ignored, and the user fields are filled later from the SDK
        /// reply.
        /// </summary>
        public override void Login(int serverID, string account = null, string ChannelUserNickName = null)
        {
            base.Login(serverID, account);

            this.Account = account;

            SendSDKMessage("Login", "");
        }

        public override void OnLoginSucc(bool isCreateChar=false)
        {

            string zoneIdStr = "";
            string ctimeStr = "";
            string serverNameStr = "";
            Loader.Model.Server globSer = null;
            // The server lookup runs only with a non-empty server list and a ChannelGlobalServerID
            // other than -1; that ID is then used directly as the array index.
            if (Loader.AppManager.Status != null && Loader.AppManager.Status.servers != null && Loader.AppManager.Status.servers.Length != 0 && ChannelGlobalServerID != -1)
            {
                globSer = Loader.AppManager.Status.servers[ChannelGlobalServerID];
                zoneIdStr = globSer.id.ToString();
                ctimeStr = globSer.sid.ToString();
                serverNameStr = globSer.name.ToString();
            }
            // An empty sid or name is only logged; the message is still sent with empty strings.
            if (ctimeStr.Length == 0 || serverNameStr.Length == 0)
                Debug.Log("on OnLoginSucc UC sid name is null : ");

            // uid comes from PlatformAccount, zoneId from ChannelGlobalServerID, and Ctime from
            // userInfo.regTime; values are pasted into the JSON text as they are.
            string json = "{\"uid\":\"" + PlatformAccount + "\",\"ServerName\":\"" + serverNameStr + "\",\"zoneId\":\"" + ChannelGlobalServerID
       + "\",\"PlayerName\":\"" + Manager.LobbyManager.Instance.userInfo.playerName + "\",\"lv\":\"" + Manager.LobbyManager.Instance.userInfo.lv + "\",\"Ctime\":\"" + Manager.LobbyManager.Instance.userInfo.regTime + "\"}";
            Debug.Log("on OnLoginSucc UC  : " + json);
            SendSDKMessage("UCExtend", json);
        }

        public override void OnSDKLoginSuccess(string data)
        {
            base.OnSDKLoginSuccess(data);

            JsonData json = JsonMapper.ToObject(data);
            // Only the token is filled: sid xyz gives {"sid":"xyz"}. ID, name and nickname are
            // blanked, so nothing from an earlier login remains.
            ChannelUserID = "";
            ChannelUserName = "";
            ChannelUserToken = json.Keys.Contains("sid") ? "{\"sid\":\"" + json["sid"].ToString() + "\"}" : "";
            ChannelUserNickName = "";

            AppLogin();
        }

        public override void OnSDKLoginFailed(string data)
        {
            base.OnSDKLoginFailed(data);

            // LoginMessage is reset to null after the base failure handling.
            LoginMessage = null;
        }
        public override void Pay(string data, string name_str)
        {
            Debug.Log("Pay==dataUC==" + data);

            // Each known key becomes a ready "key":"value" fragment, or an empty string when the
            // key is absent.
            JsonData json = JsonMapper.ToObject(data);
            string amountStr = json.Keys.Contains("amount") ? "\"amount\":\"" + json["amount"].ToString() + "\"" : "";
            string accountIdStr = json.Keys.Contains("accountId") ? "\"accountId\":\"" + json["accountId"].ToString() + "\"" : "";
            string callbackInfoStr = json.Keys.Contains("callbackInfo") ? "\"callbackInfo\":\"" + json["callbackInfo"].ToString() + "\"" : "";
            string notifyUrlStr = json.Keys.Contains("notifyUrl") ? "\"notifyUrl\":\"" + json["notifyUrl"].ToString() + "\"" : "";
            string signStr = json.Keys.Contains("sign") ? "\"sign\":\"" + json["sign"].ToString() + "\"" : "";
            string priceStr = json.Keys.Contains("price") ? "\"price\":\"" + json["price"].ToString() + "\"" : "";
            string nameStr = json.Keys.Contains("name") ? "\"name\":\"" + json["name"].ToString() + "\"" : "";
            string payNoStr = json.Keys.Contains("pay_no") ? "\"pay_no\":\"" + json["pay_no"].ToString() + "\"" : "";
            string charNameStr = "\"charName\":\"" + SSJJ.Manager.LobbyManager.Instance.userInfo.playerName + "\"";
            // charId is appended without quotes, so it is a JSON number, while every other value
            // is a quoted string.
            string charIdStr = "\"charId\":" + SSJJ.Manager.LobbyManager.Instance.userInfo.characterId;
            data = "{" + amountStr + "," + accountIdStr + "," + callbackInfoStr + "," + notifyUrlStr + "," + signStr + "," + priceStr + "," + nameStr + "," + payNoStr + "," + charNameStr + "," + charIdStr + "}";

            Debug.Log("Pay==dataU2==" + data);
            // The rebuilt string goes to Loader.DeviceManager.Device.SendChannelMessage; name_str
            // does not affect the message.
            Loader.DeviceManager.Device.SendChannelMessage("Pay", data);
        }

        public override void OnPaySuccess(string data)
        {
            // Success is only logged, and the base handler is not called.
            Debug.Log("on channelUC pay success, data : " + data);
        }

        public override void OnLogout(string data)
        {
            base.OnLogout(data);
            // Cleanup depends on the loaded scene; any other scene gets nothing beyond the base
            // handler.
            string load_level = Application.loadedLevelName;
            if (load_level == "Lobby")
            {
                // Each server is checked for null before it is disconnected.
                if (Manager.LobbyManager.Instance.Server != null)
                    Manager.LobbyManager.Instance.Server.Disconnect();

                if (Manager.LobbyManager.Instance.RoomServer != null)
                    Manager.LobbyManager.Instance.RoomServer.Disconnect();

                // Announcements are cleared only when leaving the lobby.
                Manager.AnnounceManager.Instance.ClearAll();

                ChannelManager.CurrentScript.StartCoroutine(Loader.SceneManager.LoadingToScene("Login",
                             Scene.SceneResource.LoginSceneBundleList, ChannelManager.CurrentScript, "Loading"));
            }

            if (load_level == "Battle")
            {
                // Controls are re-enabled and isInGameing is cleared before the Login scene loads.
                Manager.ControlManager.Instance.ControlEnabled = true;
                if (Manager.BattleGameManager.Instance.Server != null)
                    Manager.BattleGameManager.Instance.Server.Disconnect();

                SSJJ.Login.LoginManager.isInGameing = false;

                ChannelManager.CurrentScript.StartCoroutine(Loader.SceneManager.LoadingToScene("Login", Scene.SceneResource.LoginSceneBundleList, ChannelManager.CurrentScript, "Loading"));
            }

            // The guide and loading scenes disconnect only the lobby and room servers.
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

        /// <summary>
        /// Same scene dispatch as logout, but the guide and loading scenes also disconnect the
        /// battle server and reset controls and isInGameing.
        /// </summary>
        public override void OnSwitchAccount(string data)
        {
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
