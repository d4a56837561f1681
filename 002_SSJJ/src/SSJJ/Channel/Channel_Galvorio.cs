/*
 * Links channel 12 to a native SDK and reports the player back to it after the game login. Login
 * sends a request to the SDK. OnSDKLoginSuccess copies the user id, name and auth flag and builds
 * a four-field token before calling AppLogin. OnSDKLoginFailed keeps the SDK's failure code in
 * LoginMessage. OnLoginSucc sends the player's name and level to the SDK unless isBind is set, and
 * OnSwitchAccount tears down the current scene's servers and loads the login scene.
 */
using System;
using UnityEngine;
using LitJson;
using SSJJ.Login;
using Loader;
using SSJJ.Manager;
using SSJJ.Scene;

namespace SSJJ.Channel
{
    public class Channel_Galvorio : Channel
    {
        /// <summary>
        /// When set, the next OnLoginSucc skips the GalvorioExtend message. The flag is cleared once
        /// it has been used.
        /// </summary>
        public bool isBind = false;

        public Channel_Galvorio()
            : base()
        {

            ChannelID = 12;                //华为
            hasExitWindow = false;
        }

        public override void Login(int serverID, string account = null, string ChannelUserNickName = null)
        {
            base.Login(serverID, account, null);        //调用父类（Channel）的Login函数

            Debug.Log("Unity==Channel==Login");

            this.Account = account;
            Debug.Log("Login Account:" + this.Account);
            SendSDKMessage("Login", "");
        }

        public override void OnSDKLoginSuccess(string data)
        {
            base.OnSDKLoginSuccess(data);
            JsonData jsonData = JsonMapper.ToObject(data);
            ChannelUserID = jsonData.Keys.Contains("userid") ? jsonData["userid"].ToString() : "";
            ChannelUserNickName = jsonData.Keys.Contains("username") ? jsonData["username"].ToString() : "";
            // The raw isauth value goes into ChannelUserInfo and is repeated inside the token
            // below.
            ChannelUserInfo = jsonData.Keys.Contains("isauth") ? jsonData["isauth"].ToString() : "";
            // The token is built only when "data" is present. Otherwise it is an empty string. For
            // example, data "d", gameauthsign "g", ts "1" and isauth "0" give {"data":"d",
            // "gameauthsign":"g", "ts":"1", "isauth":"0"}, with a space after each comma.
            ChannelUserToken = jsonData.Keys.Contains("data") ? "{\"data\":\"" + jsonData["data"].ToString()
                + "\", \"gameauthsign\":\"" + jsonData["gameauthsign"].ToString()
                + "\", \"ts\":\"" + jsonData["ts"].ToString()
                + "\", \"isauth\":\"" + jsonData["isauth"].ToString() + "\"}" : "";

            Debug.Log("Unity==Channel==OnSDKLoginSuccess : " + ChannelUserToken);

            AppLogin();
        }

        public override void OnSDKLoginFailed(string data)
        {
            base.OnSDKLoginFailed(data);
            LoginMessage = null;
            JsonData jsonData = JsonMapper.ToObject(data);
            // The SDK's failure code replaces the cleared value. For example, {"code":"-1"} gives
            // "-1", and a reply with no code gives "" rather than null.
            LoginMessage = jsonData.Keys.Contains("code") ? jsonData["code"].ToString() : "";
            Debug.Log("Unity==Channel==OnSDKLoginFailed : " + LoginMessage);
        }

        public override void OnLoginSucc(bool isCreateChar = false)
        {
            Debug.Log("OnLoginSucc===============OnLoginSucc");
            // Name and level are joined with a comma, so playerName "Ann" at lv 12 gives "Ann,12".
            // The string is built even on the path that does not send it.
            string str = LobbyManager.Instance.userInfo.playerName + "," + LobbyManager.Instance.userInfo.lv;
            if (isBind)
            {
                // Resetting here means isBind suppresses only one OnLoginSucc; the next call sends
                // the message again.
                isBind = false;
            }
            else
            {
                Debug.Log("unity===============GalvorioExtend = " + str);
                SendSDKMessage("GalvorioExtend", str);
            }
        }


        public override void OnLogout(string data)
        {
            // Logout does no scene teardown here; that happens only in OnSwitchAccount.
            base.OnLogout(data);
        }

        /******************************切换账号
         ****
         * 切换帐号：这一块的处理办法和logout在具体实现的逻辑上是一样的
         * 只不过分开写以防不同类型SDK的SWitchAcount的逻辑不一样********/

        public override void OnSwitchAccount(string data)
        {
            base.OnSwitchAccount(data);
            string stage = Application.loadedLevelName;

            // Only the lobby, battle and three loading scenes are handled; any other scene is left
            // as it is.
            if (stage == SceneResource.LobbySceneName)
            {
                LobbyManager.Instance.Server.Disconnect();
                LobbyManager.Instance.RoomServer.Disconnect();
                AnnounceManager.Instance.ClearAll();
                ChannelManager.CurrentScript.StartCoroutine(SceneManager.LoadingToScene(SceneResource.LoginSceneName, SceneResource.LoginSceneBundleList, ChannelManager.CurrentScript));
            }

            else if (stage == SceneResource.BattleSceneName)
            {
                ControlManager.Instance.ControlEnabled = true;
                BattleGameManager.Instance.Server.Disconnect();
                LoginManager.isInGameing = false;
                ChannelManager.CurrentScript.StartCoroutine(SceneManager.LoadingToScene(SceneResource.LoginSceneName, SceneResource.LoginSceneBundleList, ChannelManager.CurrentScript));
            }

            else if (stage == SceneResource.NewBieDetailSceneName || stage == SceneResource.NewBieLoadScneName || stage == SceneResource.LoadScneName)
            {
                // In the loading scenes the lobby, room and battle servers are all disconnected
                // and the in-game and control flags are reset.
                LobbyManager.Instance.Server.Disconnect();
                LobbyManager.Instance.RoomServer.Disconnect();
                BattleGameManager.Instance.Server.Disconnect();
                LoginManager.isInGameing = false;
                ControlManager.Instance.ControlEnabled = true;
                BattleGameManager.Instance.Server.Disconnect();
                ChannelManager.CurrentScript.StartCoroutine(SceneManager.LoadingToScene(SceneResource.LoginSceneName, SceneResource.LoginSceneBundleList, ChannelManager.CurrentScript));
            }


        }

    }
}
