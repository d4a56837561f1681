/*
 * Connects the shared Channel login flow to a native SDK for channel 7. Login stores the account
 * and sends a login request to the SDK. OnSDKLoginSuccess wraps the reply's access token in a
 * small JSON object and hands off to AppLogin. After the game login succeeds, OnLoginSucc posts
 * zone and role details through the current channel. OnLogout and OnSwitchAccount read
 * Application.loadedLevelName to decide which server links to drop before starting the load of the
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
    public class Channel_360 : Channel
    {
        public Channel_360()
            : base()
        {

            hasExitWindow = true;      //true隐藏退出界面     false 显示退出界面
            ChannelID = 7;
        }

        public override void Login(int serverID, string account = null, string ChannelUserNickName = null)
        {
            // The nickname argument is not forwarded: null is always passed to the base Login.
            base.Login(serverID, account, null);        //调用父类（Channel）的Login函数

            this.Account = account;
            Debug.Log("Account : " + this.Account);
            // Only Account is set here; ChannelUserToken stays unset until OnSDKLoginSuccess fills
            // it from the SDK's reply.
            SendSDKMessage("Login", "");
        }

        public override void OnSDKLoginSuccess(string data)
        {
            base.OnSDKLoginSuccess(data);
            Debug.Log("LoginSuccess : " + data);
            JsonData jsonData = JsonMapper.ToObject(data);
            // The access token is stored under a "state" key, so data {"accesstoken":"abc"} gives
            // ChannelUserToken {"state":"abc"}. A reply without that key leaves an empty string
            // and AppLogin is still called.
            ChannelUserToken = jsonData.Keys.Contains("accesstoken") ? "{\"state\":\"" + jsonData["accesstoken"].ToString() + "\"}" : "";
            AppLogin();
        }

        public override void OnLoginSucc(bool isCreateChar = false)
        {
            JsonData jsonData = new JsonData();
            jsonData["zoneid"] = GameServerID;
            // Zone name is the server id with 服 appended, so GameServerID 5 gives zonename "5服".
            jsonData["zonename"] = GameServerID + "服";
            jsonData["roleid"] = LobbyManager.Instance.userInfo.userId;
            jsonData["rolename"] = LobbyManager.Instance.userInfo.playerName;

            // The post goes through ChannelManager.CurrentChannel rather than this, so whichever
            // channel is current at that moment handles it.
            ChannelManager.CurrentChannel.OnPostUserInfo(jsonData.ToJson());
        }

        public override void OnSDKLoginFailed(string data)
        {
            Debug.LogError("LoginFailed");
            base.OnSDKLoginFailed(data);
            // The failure data is not parsed here; LoginMessage is cleared after the base handler
            // has run.
            LoginMessage = null;
        }


        public override void OnLogout(string data)
        {
            base.OnLogout(data);
            // Only the lobby, battle and three loading scenes are handled; in any other scene
            // nothing happens after the base call.
            string stage = Application.loadedLevelName;

            if (stage == SceneResource.LobbySceneName)
            {
                // Each server is checked for null before Disconnect, so a link that was never
                // opened is simply skipped.
                if (LobbyManager.Instance.Server != null)
                    LobbyManager.Instance.Server.Disconnect();
                if (LobbyManager.Instance.RoomServer != null)
                    LobbyManager.Instance.RoomServer.Disconnect();
                AnnounceManager.Instance.ClearAll();
                // The load runs as a coroutine hosted on ChannelManager.CurrentScript, which is
                // also passed into LoadingToScene.
                ChannelManager.CurrentScript.StartCoroutine(SceneManager.LoadingToScene(SceneResource.LoginSceneName, SceneResource.LoginSceneBundleList, ChannelManager.CurrentScript));
            }

            else if (stage == SceneResource.BattleSceneName)
            {
                // Leaving battle switches control back on and clears LoginManager.isInGameing
                // before the login scene loads.
                ControlManager.Instance.ControlEnabled = true;
                if (BattleGameManager.Instance.Server != null)
                    BattleGameManager.Instance.Server.Disconnect();
                LoginManager.isInGameing = false;
                ChannelManager.CurrentScript.StartCoroutine(SceneManager.LoadingToScene(SceneResource.LoginSceneName, SceneResource.LoginSceneBundleList, ChannelManager.CurrentScript));

            }
            else if (stage == SceneResource.NewBieDetailSceneName || stage == SceneResource.NewBieLoadScneName || stage == SceneResource.LoadScneName)
            {
                if (LobbyManager.Instance.Server != null)
                    LobbyManager.Instance.Server.Disconnect();
                if (LobbyManager.Instance.RoomServer != null)
                    LobbyManager.Instance.RoomServer.Disconnect();
                ChannelManager.CurrentScript.StartCoroutine(SceneManager.LoadingToScene(SceneResource.LoginSceneName, SceneResource.LoginSceneBundleList, ChannelManager.CurrentScript));
            }
        }


        /******************************切换账号
         ****
         * 切换帐号：这一块的处理办法和logout在具体实现的逻辑上是一样的
         * 只不过分开写以防不同类型SDK的SWitchAcount的逻辑不一样********/

        public override void OnSwitchAccount(string data)
        {
            // Uses the same three scene branches as OnLogout and ends each with a load of the
            // login scene.
            base.OnSwitchAccount(data);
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
                ControlManager.Instance.ControlEnabled = true;
                BattleGameManager.Instance.Server.Disconnect();
                LoginManager.isInGameing = false;
                ChannelManager.CurrentScript.StartCoroutine(SceneManager.LoadingToScene(SceneResource.LoginSceneName, SceneResource.LoginSceneBundleList, ChannelManager.CurrentScript));
            }

            else if (stage == SceneResource.NewBieDetailSceneName || stage == SceneResource.NewBieLoadScneName || stage == SceneResource.LoadScneName)
            {
                // In the loading scenes this branch also disconnects the battle server and resets
                // the in-game and control flags, which the OnLogout branch for the same scenes
                // does not touch.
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
