/*
 * Channel that delegates login to a native SDK and maps its reply onto the user ID, nickname and
 * token before calling AppLogin. Login only sends the "Login" message and OnSDKLoginSuccess
 * finishes the flow, while OnSDKLoginFailed clears LoginMessage. OnSwitchAccount disconnects
 * whatever the current scene holds and returns to the Login scene.
 */
using System;
using Loader;
using LitJson;
using SSJJ;
using SSJJ.Data;
using SSJJ.Login;
using SSJJ.Manager;
using SSJJ.Scene;
using SSJJ.UI;
using SSJJ.Util;
using UnityEngine;
using UnityEngine.UI;


namespace SSJJ.Channel
{
    public class Channel_leshi : Channel
    {
        public Channel_leshi()
        {
            ChannelID = 20;
            hasExitWindow = true;
        }

        public override void Login(int serverID, string account = null, string ChannelUserNickName = null)
        {
            {
                base.Login(serverID, account);
                Debug.Log("Unity==Channel==Login");
                Account = account;
                Debug.Log("Login Account:" + account);
                // AppLogin is not called here; it runs from OnSDKLoginSuccess once the SDK
                // answers.
                SendSDKMessage("Login", "");
            }
        }

        public override void OnSDKLoginSuccess(string data)
        {
            base.OnSDKLoginSuccess(data);
            JsonData userData = JsonMapper.ToObject(data);
            // Each missing key yields an empty string rather than an exception.
            ChannelUserID = userData.Keys.Contains("letv_uid") ? userData["letv_uid"].ToString() : "";
            ChannelUserNickName = userData.Keys.Contains("nickname") ? userData["nickname"].ToString() : "";
            // The access token is wrapped under a "state" key, so access_token abc becomes
            // {"state":"abc"}. Without the key, the token is empty.
            ChannelUserToken = userData.Keys.Contains("access_token") ? "{\"state\":\"" + userData["access_token"].ToString() + "\"}" : "";
            Debug.Log("Unity==Channel==OnSDKLoginSuccess ChannelUserID=" + ChannelUserID +
                ", ChannelUserNickName=" + ChannelUserNickName);
            AppLogin();
        }

        public override void OnSDKLoginFailed(string data)
        {
            base.OnSDKLoginFailed(data);
            Debug.Log("Unity==Channel==OnSDKLoginFailed : " + data);
            this.LoginMessage = null;
        }

        public override void OnLogout(string data)
        {
            // Logout needs no scene cleanup in this channel beyond the base handling.
            base.OnLogout(data);
        }

        public override void OnSwitchAccount(string data)
        {
            base.OnSwitchAccount(data);
            // Scene names other than those below get no cleanup or scene change. The Disconnect
            // calls are unguarded, so the servers are expected to exist in each listed scene.
            string scenekey = Application.loadedLevelName;
            if (scenekey == "Lobby")
            {
                LobbyManager.Instance.Server.Disconnect();
                LobbyManager.Instance.RoomServer.Disconnect();
                AnnounceManager.Instance.ClearAll();
                ChannelManager.CurrentScript.StartCoroutine(SceneManager.LoadingToScene("Login", SceneResource.LoginSceneBundleList, ChannelManager.CurrentScript, "Loading"));
            }
            if (scenekey == "Battle")
            {
                ControlManager.Instance.ControlEnabled = true;
                BattleGameManager.Instance.Server.Disconnect();
                LoginManager.isInGameing = false;
                ChannelManager.CurrentScript.StartCoroutine(SceneManager.LoadingToScene("Login", SceneResource.LoginSceneBundleList, ChannelManager.CurrentScript, "Loading"));
            }
            // The tutorial and loading scenes drop the lobby, room and battle connections and
            // reset the control and in-game flags before loading Login through the Loading scene.
            if (scenekey == "NewBieGuide" || scenekey == "NewBieLoading" || scenekey == "Loading")
            {
                LobbyManager.Instance.Server.Disconnect();
                LobbyManager.Instance.RoomServer.Disconnect();
                BattleGameManager.Instance.Server.Disconnect();
                LoginManager.isInGameing = false;
                ControlManager.Instance.ControlEnabled = true;
                BattleGameManager.Instance.Server.Disconnect();
                ChannelManager.CurrentScript.StartCoroutine(SceneManager.LoadingToScene("Login", SceneResource.LoginSceneBundleList, ChannelManager.CurrentScript, "Loading"));
            }
        }
    }
}
