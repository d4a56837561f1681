/*
 * Connects channel 17 to a native SDK. Login stores the account and sends a login request.
 * OnSDKLoginSuccess wraps the reply's access token under a state key and calls AppLogin.
 * OnSDKLoginFailed logs the raw reply and clears LoginMessage, and logout is left to the base
 * class. OnSwitchAccount disconnects the servers used by the loaded scene, resets battle and
 * control flags where needed, and loads the login scene.
 */
using Loader;
using SSJJ.Login;
using SSJJ.Manager;
using SSJJ.Scene;
using System;
using UnityEngine;
using LitJson;
using System.Linq;

namespace SSJJ.Channel
{
    /*2期#37添加联想P1渠道*/
    public class Channel_Lenovo : Channel
    {
        public Channel_Lenovo() : base()
        {

            ChannelID = 17;
            hasExitWindow = true;
        }

        public override void Login(int serverID, string account = null, string ChannelUserNickName = null)
        {
            // The nickname argument is not passed on; the base Login always receives null for it.
            base.Login(serverID, account, null);        //调用父类（Channel）的Login函数

            this.Account = account;

            Debug.Log("Login Account:" + account);
            SendSDKMessage("Login", "");

            

        }


        /*2期#37添加联想P1渠道*/
        public override void OnSDKLoginSuccess(string data)
        {
            base.OnSDKLoginSuccess(data);
            JsonData jsonData = JsonMapper.ToObject(data);
            // The access token is renamed to "state", so {"accesstoken":"t9"} gives
            // ChannelUserToken {"state":"t9"}. A missing key gives "" and AppLogin still runs.
            ChannelUserToken = jsonData.Keys.Contains("accesstoken") ? "{\"state\":\"" + jsonData["accesstoken"].ToString() + "\"}" : "";

            Debug.Log("Unity==Channel==OnSDKLoginSuccess : " + ChannelUserToken);
            AppLogin();
        }

        public override void OnSDKLoginFailed(string data)
        {
            base.OnSDKLoginFailed(data);
            Debug.Log("Unity==Channel==OnSDKLoginFailed : " + data);
            // Unlike Baidu and Galvorio, the failure code is not parsed. LoginMessage is just
            // cleared.
            LoginMessage = null;

        }

        public override void OnLogout(string data)
        {
            // No teardown happens on logout here; only OnSwitchAccount disconnects servers and
            // changes scene.
            base.OnLogout(data);
        }

        /******************************切换账号
        ****
        * 切换帐号：这一块的处理办法和logout在具体实现的逻辑上是一样的
        * 只不过分开写以防不同类型SDK的SWitchAcount的逻辑不一样********/

        public override void OnSwitchAccount(string data)
        {
            base.OnSwitchAccount(data);
            // Scenes outside the lobby, battle and three loading scenes fall through with no
            // action.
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
                // Leaving battle re-enables control and clears LoginManager.isInGameing before the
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
