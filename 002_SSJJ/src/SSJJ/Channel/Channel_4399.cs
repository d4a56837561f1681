/*
 * Adapts channel 4 to the shared Channel flow. Login hands the request to the native SDK.
 * OnSDKLoginSuccess copies the user id, name, nickname and a wrapped state token from the SDK's
 * JSON reply, then calls AppLogin. A failed SDK login clears LoginMessage, and logout goes only to
 * the base class. OnSwitchAccount disconnects the servers used by the current scene and loads the
 * login scene.
 */
using UnityEngine;
using System;
using LitJson;
using Loader;
using SSJJ.Manager;
using SSJJ.Login;
using SSJJ.Scene;

namespace SSJJ.Channel
{
    public class Channel_4399 : Channel
    {
        public Channel_4399()
            : base()
        {
            ChannelID = 4;                     //4399
            hasExitWindow = true;
        }

        public override void Login(int serverID, string account = null, string ChannelUserNickName = null)
        {
            // The nickname argument is dropped; null is always forwarded to the base Login.
            base.Login(serverID, account, null);
            SendSDKMessage("Login", "");
        }

        public override void OnSDKLoginSuccess(string data)
        {
            base.OnSDKLoginSuccess(data);
            JsonData jsonData = JsonMapper.ToObject(data);
            // Each field falls back to an empty string when its key is absent. For example,
            // {"uid":"42","state":"s1"} gives ChannelUserID "42", ChannelUserName "" and
            // ChannelUserToken {"state":"s1"}.
            ChannelUserID = jsonData.Keys.Contains("uid") ? jsonData["uid"].ToString() : "";
            ChannelUserName = jsonData.Keys.Contains("name") ? jsonData["name"].ToString() : "";
            ChannelUserToken = jsonData.Keys.Contains("state") ? "{\"state\":\"" + jsonData["state"].ToString() + "\"}" : "";
            ChannelUserNickName = jsonData.Keys.Contains("nickname") ? jsonData["nickname"].ToString() : "";

            // All four fields are assigned before AppLogin is called.
            AppLogin();
        }

        public override void OnSDKLoginFailed(string data)
        {
            base.OnSDKLoginFailed(data);
            LoginMessage = null;
        }

        public override void OnLogout(string data)
        {
            // No scene teardown happens on logout here, unlike OnSwitchAccount below.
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

            // Scenes other than lobby, battle and the three loading scenes get no teardown and no
            // scene change.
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
                // The loading-scene branch disconnects the lobby, room and battle servers and
                // resets the in-game and control flags.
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
