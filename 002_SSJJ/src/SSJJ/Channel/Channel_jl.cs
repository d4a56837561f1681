/*
 * Connects channel 15 to a native SDK, with hasExitWindow off. Login stores the account and sends
 * a login request. OnSDKLoginSuccess copies the uid, phone number, nickname and first amigoToken
 * entry from the reply and then calls AppLogin. A failed SDK login clears LoginMessage, and logout
 * is left to the base class. OnSwitchAccount disconnects the servers used by the loaded scene and
 * loads the login scene.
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
    public class Channel_jl : Channel
    {
        public Channel_jl()
            : base()
        {

            ChannelID = 15;
            hasExitWindow = false;
        }

        public override void Login(int serverID, string account = null, string ChannelUserNickName = null)
        {
            // The nickname argument is ignored; null is always forwarded.
            base.Login(serverID, account, null);        //调用父类（Channel）的Login函数

            this.Account = account;
            Debug.Log("Account : " + this.Account);
            SendSDKMessage("Login", "");
        }

        public override void OnSDKLoginSuccess(string data)
        {
            base.OnSDKLoginSuccess(data);
            Debug.Log("OnSDKLoginSuccess==jili==" + data);
            JsonData jsonData = JsonMapper.ToObject(data);
            ChannelUserID = jsonData.Keys.Contains("uid") ? jsonData["uid"].ToString() : "";
            Debug.Log("ChannelUserID===" + ChannelUserID);
            // The phone number, not a login name, becomes ChannelUserName.
            ChannelUserName = jsonData.Keys.Contains("phoneNum") ? jsonData["phoneNum"].ToString() : "";
            Debug.Log("ChannelUserName===" + ChannelUserName);
            // amigoToken is indexed as an array, and its first element is written back out as JSON
            // text instead of ToString. For example, [{"a":1}] gives {"a":1}, while ["abc"] gives
            // "abc" with its quotes kept.
            ChannelUserToken = jsonData.Keys.Contains("amigoToken") ? jsonData["amigoToken"][0].ToJson() : "";
            Debug.Log("ChannelUserToken===" + ChannelUserToken);
            // The nickname is stored before AppLogin; a missing key leaves "".
            ChannelUserNickName = jsonData.Keys.Contains("nickname") ? jsonData["nickname"].ToString() : "";
            Debug.Log("ChannelUserToken===" + ChannelUserToken);
            AppLogin();
        }

        public override void OnSDKLoginFailed(string data)
        {
            base.OnSDKLoginFailed(data);
            // LoginMessage is cleared without reading the failure data.
            LoginMessage = null;
        }

        public override void OnLogout(string data)
        {
            // Logout performs no teardown here; that happens only on account switch.
            base.OnLogout(data);
        }


        /******************************切换账号
     ****
     * 切换帐号：这一块的处理办法和logout在具体实现的逻辑上是一样的
     * 只不过分开写以防不同类型SDK的SWitchAcount的逻辑不一样********/

        public override void OnSwitchAccount(string data)
        {
            base.OnSwitchAccount(data);
            // Only the lobby, battle and three loading scenes are handled; other scenes are left
            // unchanged.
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
                // Control is re-enabled and LoginManager.isInGameing cleared before the login
                // scene loads.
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
