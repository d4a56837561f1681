/*
 * Connects channel 8 to a native SDK. Login stores the account and sends a login request.
 * OnSDKLoginSuccess wraps the access token under a state key and calls AppLogin. OnSDKLoginFailed
 * records the SDK's failure code in LoginMessage. Logout goes only to the base class.
 * OnSwitchAccount disconnects the servers used by the loaded scene and starts loading the login
 * scene.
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
    public class Channel_baidu : Channel
    {
        public Channel_baidu()
            : base()
        {
            ChannelID = 8;
            hasExitWindow = true;
        }

        public override void Login(int serverID, string account = null, string ChannelUserNickName = null)
        {
            // Whatever nickname is passed, the base Login receives null.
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
            // For example, {"accesstoken":"abc"} gives ChannelUserToken {"state":"abc"}. Without
            // that key the token is "" and AppLogin is still called.
            ChannelUserToken = jsonData.Keys.Contains("accesstoken") ? "{\"state\":\"" + jsonData["accesstoken"].ToString() + "\"}" : "";

            Debug.Log("Unity==Channel==OnSDKLoginSuccess : " + ChannelUserToken);
            AppLogin();
        }

        public override void OnSDKLoginFailed(string data)
        {
            base.OnSDKLoginFailed(data);
            LoginMessage = null;


            JsonData jsonData = JsonMapper.ToObject(data);
            // The failure reply is parsed for a code, so {"code":"1001"} leaves LoginMessage
            // "1001". A reply without a code leaves "" rather than null.
            LoginMessage = jsonData.Keys.Contains("code") ? jsonData["code"].ToString() : "";
            Debug.Log("Unity==Channel==OnSDKLoginFailed : " + LoginMessage);
        }


        public override void OnLogout(string data)
        {
            // Logout triggers no teardown or scene change here.
            base.OnLogout(data);
        }


        /******************************切换账号
         ****
         * 切换帐号：这一块的处理办法和logout在具体实现的逻辑上是一样的
         * 只不过分开写以防不同类型SDK的SWitchAcount的逻辑不一样********/

        public override void OnSwitchAccount(string data)
        {
            base.OnSwitchAccount(data);
            // Only the lobby, battle and three loading scenes are handled; any other scene is left
            // alone.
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
                // Control is switched back on and LoginManager.isInGameing cleared before the
                // login scene loads.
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
