/*
 * Channel that hands login to a native SDK and builds the token and user ID from its reply. Login
 * sends the "Login" message, and OnSDKLoginSuccess wraps the token, takes the user ID from "ssoid"
 * and calls AppLogin. OnSDKLoginFailed clears LoginMessage, and OnSwitchAccount disconnects the
 * current scene's servers and reloads the Login scene.
 */
using System;
using LitJson;
using Loader;
using SSJJ;
using SSJJ.Data;
using SSJJ.Login;
using SSJJ.Manager;
using SSJJ.Scene;
using SSJJ.Util;
using UnityEngine;
using UnityEngine.UI;


namespace SSJJ.Channel
{
    public class Channel_oppo : Channel
    {
        public Channel_oppo()
        {
            ChannelID = 13;
            hasExitWindow = true;
        }

        public override void Login(int serverID, string account = null, string ChannelUserNickName = null)
        {
            {
                base.Login(serverID, account);
                this.Account = account;
                // The account is kept, but login only completes in OnSDKLoginSuccess, which calls
                // AppLogin.
                SendSDKMessage("Login", "");
            }
        }

        public override void OnSDKLoginSuccess(string data)
        {
            base.OnSDKLoginSuccess(data);

            JsonData userData = JsonMapper.ToObject(data);
            // The token becomes {"token":"<value>"}, so token xyz gives {"token":"xyz"}. A reply
            // without that key leaves the token empty.
            ChannelUserToken = userData.Keys.Contains("token") ? "{\"token\":\"" + userData["token"].ToString() + "\"}" : "";
            Debug.Log("ChannelUserNickNameinfo===" + ChannelUserNickName);
            ChannelUserID = userData.Keys.Contains("ssoid") ? userData["ssoid"].ToString() : "";

            // Mobile and email default to empty strings and are combined into a JSON-like string
            // that is only written to the log.
            string mobile = userData.Keys.Contains("mobile") ? userData["mobile"].ToString() : "";
            string email = userData.Keys.Contains("email") ? userData["email"].ToString() : "";

            string ex = "{\"mobile\":\"" + mobile + "\", \"email\":\"" + email + "\"}";
            Debug.Log("获取的info===" + ex);

            AppLogin();
        }

        public override void OnSDKLoginFailed(string data)
        {
            base.OnSDKLoginFailed(data);
            // LoginMessage is cleared after the base failure handling has run.
            this.LoginMessage = null;
        }

        public override void OnLogout(string data)
        {
            base.OnLogout(data);
        }

        public override void OnSwitchAccount(string data)
        {
            base.OnSwitchAccount(data);
            // Cleanup follows the last loaded scene, and other scenes get only the base handling.
            // None of the Disconnect calls are guarded, so each server is expected to be non-null
            // in the listed scenes.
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
            // The tutorial and loading scenes tear down the lobby, room and battle connections and
            // reset control and the in-game flag.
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
