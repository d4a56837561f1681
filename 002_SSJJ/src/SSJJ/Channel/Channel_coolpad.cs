/*
 * Connects channel 16 to a native SDK. Login stores the account and sends a login request.
 * OnSDKLoginSuccess takes the auth code from the SDK's JSON reply, wraps it under a token key and
 * calls AppLogin. A failed SDK login only clears LoginMessage, and logout goes to the base class.
 * OnSwitchAccount disconnects the servers tied to the loaded scene and loads the login scene.
 */
using System;
using UnityEngine;
using LitJson;
using System.Linq;
using SSJJ.Login;
using Loader;
using SSJJ.Manager;
using SSJJ.Scene;

namespace SSJJ.Channel
{
    public class Channel_coolpad : Channel
    {
        public Channel_coolpad()
            : base()
        {
            ChannelID = 16;
            hasExitWindow = true;
        }

        public override void Login(int serverID, string account = null, string ChannelUserNickName = null)
        {
            base.Login(serverID, account, null);        //调用父类（Channel）的Login函数

            this.Account = account;

            // ChannelUserToken is not set here; it is filled only when the SDK reply reaches
            // OnSDKLoginSuccess.
            SendSDKMessage("Login", "");
        }

        public override void OnSDKLoginSuccess(string data)
        {
            base.OnSDKLoginSuccess(data);
            Debug.Log("Json解析之前-----------------------------------------");
            JsonData jsonData = JsonMapper.ToObject(data);
            Debug.Log("Json解析成功！！！！！！！！！！！！！！！！！！！！！");
            // This channel uses a "token" key rather than "state", so {"mAuthCode":"c7"} gives
            // {"token":"c7"}. A reply without mAuthCode leaves "".
            ChannelUserToken = jsonData.Keys.Contains("mAuthCode") ? "{\"token\":\"" + jsonData["mAuthCode"].ToString() + "\"}" : "";
            Debug.Log("ChannelUserToken==" + ChannelUserToken);
            AppLogin();
        }

        public override void OnSDKLoginFailed(string data)
        {
            base.OnSDKLoginFailed(data);
            // The failure data is not parsed; LoginMessage is just cleared after the base handler.
            LoginMessage = null;
        }


        public override void OnLogout(string data)
        {
            // Logout causes no scene teardown here.
            base.OnLogout(data);
        }

        /******************************切换账号
         ****
         * 切换帐号：这一块的处理办法和logout在具体实现的逻辑上是一样的
         * 只不过分开写以防不同类型SDK的SWitchAcount的逻辑不一样********/

        public override void OnSwitchAccount(string data)
        {
            base.OnSwitchAccount(data);
            // Scenes other than the lobby, battle and three loading scenes get no action.
            string stage = Application.loadedLevelName;

            if (stage == SceneResource.LobbySceneName)
            {
                LobbyManager.Instance.Server.Disconnect();
                LobbyManager.Instance.RoomServer.Disconnect();
                AnnounceManager.Instance.ClearAll();
                ChannelManager.CurrentScript.StartCoroutine(SceneManager.LoadingToScene(SceneResource.LoginSceneName, SceneResource.LoginSceneBundleList, ChannelManager.CurrentScript));
            }

            else if (stage == SceneResource.BattleSceneName)
            {
                // Leaving battle turns control back on and clears LoginManager.isInGameing before
                // the scene change.
                ControlManager.Instance.ControlEnabled = true;
                BattleGameManager.Instance.Server.Disconnect();
                LoginManager.isInGameing = false;
                ChannelManager.CurrentScript.StartCoroutine(SceneManager.LoadingToScene(SceneResource.LoginSceneName, SceneResource.LoginSceneBundleList, ChannelManager.CurrentScript));
            }

            else if (stage == SceneResource.NewBieDetailSceneName || stage == SceneResource.NewBieLoadScneName || stage == SceneResource.LoadScneName)
            {
                // This branch disconnects the lobby, room and battle servers and resets the
                // in-game and control flags.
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
