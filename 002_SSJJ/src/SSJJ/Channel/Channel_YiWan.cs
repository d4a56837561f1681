/*
 * Adapts the shared Channel base to one SDK channel by turning game events into JSON messages for
 * the SDK, and SDK callbacks into game actions. Login forwards the server id and nickname to the
 * SDK. When the SDK answers through OnSDKLoginSuccess, the openId, token and sign are packed into
 * ChannelUserToken, and AppLogin continues the login. After the game login, OnLoginSucc reports
 * role data to the SDK. A failed SDK login and an account switch both end in OnSwitchAccount,
 * which drops the connections held by the loaded scene and loads the Login scene.
 */
using System;
using LitJson;
using SSJJ.Manager;
using UnityEngine;

namespace SSJJ.Channel
{
    public class Channel_YiWan : Channel
    {
        public Login.LoginScene loginScene = null;
        /// <summary>
        /// Sets the inherited per-channel settings: channel id 22, with the rolling board and exit
        /// window enabled and swtichAccountNeedBackToLoginScene off.
        /// </summary>
        public Channel_YiWan()
        {
            Debug.LogError("正在创建渠道！");
            ChannelID = 22;
            ShowRollingBoard = true;
            hasExitWindow = true;
            swtichAccountNeedBackToLoginScene = false;
        }

        override public void Login(int serverID, string account = null, string ChannelUserNickNameStr = null)
        {
            // The base call receives null instead of the nickname, so the nickname reaches only
            // the SDK message built below. Account is assigned explicitly after the base call.
            base.Login(serverID, account, null);
            base.Account = account;
            Debug.LogError("Login");
            JsonData data = new JsonData();
            data["serverId"] = serverID;
            data["nickName"] = ChannelUserNickNameStr;
            // The SDK receives serverId and nickName as one JSON string under the message name
            // Login.
            SendSDKMessage("Login", data.ToJson());
        }

        override public void OnLoginSucc(bool isCreateChar = false)
        {
            // The base handler always receives false; the real isCreateChar value goes only to the
            // SDK, in the isCreate field.
            base.OnLoginSucc(false);
            
            JsonData data = new JsonData();
            data["isCreate"] = isCreateChar;
            data["serverId"] = GameServerID;
            // serverName is the server id joined with a fixed suffix, so server 5 becomes "5"
            // followed by that suffix.
            data["serverName"] = GameServerID + "服";
            // Reads the lobby's userInfo, so LobbyManager.Instance.userInfo must already be set; a
            // null userInfo throws here before anything is sent.
            data["roleId"] = LobbyManager.Instance.userInfo.userId;
            data["roleName"] = LobbyManager.Instance.userInfo.playerName;
            data["roleLevel"] = LobbyManager.Instance.userInfo.lv;
            SendSDKMessage("CollectInfo", data.ToJson());
        }

        public override void OnSDKLoginSuccess(string data)
        {
            base.OnSDKLoginSuccess(data);
            Debug.Log("OnSDKLoginSuccess==YiWan==");
            JsonData jsonData = JsonMapper.ToObject(data);
            JsonData tokenData = new JsonData();
            // Each missing key falls back to an empty string, so a reply without openId still
            // yields a token object with an empty openid.
            ChannelUserNickName = jsonData.Keys.Contains("nick") ? jsonData["nick"].ToString() : "";
            Debug.LogError("ChannelUserNickName===" + ChannelUserNickName);
            // openid, token and sign are kept as JsonData so they can be stored in tokenData;
            // ChannelUserID takes the string form of openid.
            JsonData openid = jsonData.Keys.Contains("openId") ? jsonData["openId"].ToString() : "";
            JsonData token = jsonData.Keys.Contains("token") ? jsonData["token"].ToString() : "";
            JsonData sign = jsonData.Keys.Contains("sign") ? jsonData["sign"].ToString() : "";
            tokenData["openid"] = openid;
            tokenData["token"] = token;
            tokenData["sign"] = sign;
            ChannelUserID = openid.ToString();
            Debug.LogError("ChannelUserID===" + ChannelUserID);
            // ChannelUserToken becomes a JSON object string such as
            // {"openid":"abc","token":"t","sign":"s"}. The log only shows whether the token is
            // empty or masked.
            ChannelUserToken = tokenData.ToJson();
            Debug.LogError("ChannelUserToken===" + (string.IsNullOrEmpty(ChannelUserToken) ? "" : "******"));
            // AppLogin is called last, after ChannelUserNickName, ChannelUserID and
            // ChannelUserToken have all been set.
            AppLogin();
        }

        public override void OnSDKLoginFailed(string data)
        {
            base.OnSDKLoginFailed(data);
            Debug.LogError(data);
            // The SDK's failure text is shown to the player as is. OnSwitchAccount is then called
            // with an empty string, which returns the Lobby, Battle, guide and Loading scenes to
            // Login.
            CommonManager.Instance.openNotify(data);
            OnSwitchAccount("");
        }

        public override void Pay(string data, string name_str = null)
        {
            base.Pay(data, name_str);
            // Adds only logging on top of the base payment call.
            Debug.LogError("益玩Pay");
        }

        public override void OnPayFailed(string data)
        {
            base.OnPayFailed(data);
            // Shows a fixed notice to the player; the raw SDK payload is only logged.
            CommonManager.Instance.openNotify("支付失败！");
            Debug.Log("++++++++++++++++++++++++++++++++" + data + "++++++++++++++++++++++++++++++++");
            Debug.LogError("益玩PayFailed");
        }

        public override void OnPaySuccess(string data)
        {
            base.OnPaySuccess(data);
            CommonManager.Instance.openNotify("支付成功！");
            Debug.Log("++++++++++++++++++++++++++++++++" + data + "++++++++++++++++++++++++++++++++");
            Debug.Log("益玩PaySuccess");
        }

        /// <summary>
        /// Cleanup depends on the loaded scene. Lobby closes both lobby connections and clears
        /// announcements. Battle re-enables controls, closes the battle connection and clears
        /// isInGameing. The guide and Loading scenes reset all of these. Each branch then starts
        /// the Login scene load as a coroutine on ChannelManager.CurrentScript. Any other scene
        /// name gets only the base call.
        /// </summary>
        public override void OnSwitchAccount(string data)
        {
            base.OnSwitchAccount(data);
            Debug.Log("益玩SwitchAccount");
            string levelName = Application.loadedLevelName;
            if (levelName == "Lobby")
            {
                LobbyManager.Instance.Server.Disconnect();
                LobbyManager.Instance.RoomServer.Disconnect();
                AnnounceManager.Instance.ClearAll();
                ChannelManager.CurrentScript.StartCoroutine(Loader.SceneManager.LoadingToScene("Login", SSJJ.Scene.SceneResource.LoginSceneBundleList, ChannelManager.CurrentScript, "Loading"));
            }
            if (levelName == "Battle")
            {
                ControlManager.Instance.ControlEnabled = true;
                BattleGameManager.Instance.Server.Disconnect();
                SSJJ.Login.LoginManager.isInGameing = false;
                ChannelManager.CurrentScript.StartCoroutine(Loader.SceneManager.LoadingToScene("Login", SSJJ.Scene.SceneResource.LoginSceneBundleList, ChannelManager.CurrentScript, "Loading"));
            }
            if (levelName == "NewBieGuide" || levelName == "NewBieLoading" || levelName == "Loading")
            {
                LobbyManager.Instance.Server.Disconnect();
                LobbyManager.Instance.RoomServer.Disconnect();
                BattleGameManager.Instance.Server.Disconnect();
                SSJJ.Login.LoginManager.isInGameing = false;
                ControlManager.Instance.ControlEnabled = true;
                BattleGameManager.Instance.Server.Disconnect();
                ChannelManager.CurrentScript.StartCoroutine(Loader.SceneManager.LoadingToScene("Login", SSJJ.Scene.SceneResource.LoginSceneBundleList, ChannelManager.CurrentScript, "Loading"));
            }

        }

        /// <summary>
        /// Forwards data to the SDK under the message name Quit and does not call base.Quit.
        /// </summary>
        public override void Quit(string data = "")
        {
            SendSDKMessage("Quit", data);
        }
    }
}
