/*
 * Adapts the shared Channel base to another SDK channel, whose login can send an extra flag to the
 * SDK. The isAuth flag is state shared across calls. OnAppLoginFailed sets it when it receives the
 * code 5002, and the next Login sends it to the SDK. OnSDKLoginSuccess clears it after storing the
 * uid and token and before calling AppLogin. After the game login, OnLoginSucc reports server and
 * role data to the SDK. OnSwitchAccount drops the connections held by the loaded scene and loads
 * the Login scene.
 */
using System;
using LitJson;
using SSJJ.Manager;
using UnityEngine;

namespace SSJJ.Channel
{
    public class Channel_Zhangyue : Channel
    {
        /// <summary>
        /// Starts false. It is true only between an OnAppLoginFailed carrying 5002 and the next
        /// OnSDKLoginSuccess.
        /// </summary>
        private bool isAuth = false;
        public Login.LoginScene loginScene = null;
        /// <summary>
        /// Sets channel id 21 and no exit window; other inherited settings keep their base values.
        /// </summary>
        public Channel_Zhangyue()
        {
            ChannelID = 21;
            hasExitWindow = false;
        }

        override public void Login(int serverID, string account = null, string ChannelUserNickNameStr = null)
        {
            base.Login(serverID, account, null);
            base.Account = account;
            Debug.Log("=============Login=" + isAuth);
            // The message body is not JSON, just the bool's ToString form: "True" or "False".
            SendSDKMessage("Login", isAuth.ToString());
        }

        public override void OnSDKLoginSuccess(string data)
        {
            base.OnSDKLoginSuccess(data);
            Debug.Log("OnSDKLoginSuccess====");
            JsonData jsonData = JsonMapper.ToObject(data);
            // A missing uid or token falls back to an empty string.
            ChannelUserID = jsonData.Keys.Contains("uid") ? jsonData["uid"].ToString() : "";
            Debug.Log("ChannelUserID===" + ChannelUserID);
            // The token uses ToJson rather than ToString, so a string token keeps its quotes. A
            // token abc is stored as "abc" with the quote marks, and an object token is stored as
            // its JSON text.
            ChannelUserToken = jsonData.Keys.Contains("token") ? jsonData["token"].ToJson() : "";
            Debug.Log("ChannelUserToken===" + (string.IsNullOrEmpty(ChannelUserToken) ? "" : "******"));
            // After a successful SDK login, a later Login sends False again until another 5002
            // failure arrives.
            isAuth = false;
            Debug.Log("=============OnSDKLoginSuccess=" + isAuth);
            
            AppLogin();
        }

        public override void OnSDKLoginFailed(string data)
        {
            base.OnSDKLoginFailed(data);
            Debug.LogError(data);
            // A failed SDK login only shows the SDK's text. The scene and isAuth stay as they are.
            CommonManager.Instance.openNotify(data);
        }

        public override void OnAppLoginFailed(string data)
        {
            Debug.Log("Unity==========OnAppLoginFailed===============data =" + data);
            // The base handler always receives the fixed message, whatever code arrived. data must
            // be an integer string; int.Parse throws on anything else, such as an empty string,
            // after the base handler has already run.
            base.OnAppLoginFailed("验证失效，请重新登录！");
            if (int.Parse(data) == 5002)
            {
                isAuth = true;
                Debug.Log("=============OnAppLoginFailed=" + isAuth);
            }
        }

        /// <summary>
        /// Does not call base.OnLoginSucc and does not use isCreateChar. It only sends serverId,
        /// roleName and roleLevel to the SDK, and reads LobbyManager.Instance.userInfo, which must
        /// be set.
        /// </summary>
        override public void OnLoginSucc(bool isCreateChar = false)
        {
            Debug.Log("===============OnLoginSucc");
            JsonData data = new JsonData();
            data["serverId"] = GameServerID;
            data["roleName"] = LobbyManager.Instance.userInfo.playerName;
            data["roleLevel"] = LobbyManager.Instance.userInfo.lv;
            Debug.Log("unity===============ZhangyueExtend = " + data.ToJson());
            SendSDKMessage("ZhangyueExtend", data.ToJson());
        }

        public override void Pay(string data, string name_str = null)
        {
            base.Pay(data, name_str);
            Debug.LogError("掌阅Pay");
        }

        public override void OnPayFailed(string data)
        {
            base.OnPayFailed(data);
            // Shows a fixed notice to the player; the raw payload is only logged.
            CommonManager.Instance.openNotify("支付失败！");
            Debug.Log("++++++++++++++++++++++++++++++++" + data + "++++++++++++++++++++++++++++++++");
            Debug.LogError("掌阅PayFailed");
        }

        public override void OnPaySuccess(string data)
        {
            base.OnPaySuccess(data);
            CommonManager.Instance.openNotify("支付成功！");
            Debug.Log("++++++++++++++++++++++++++++++++" + data + "++++++++++++++++++++++++++++++++");
            Debug.LogError("掌阅PaySuccess");
        }

        /// <summary>
        /// Cleanup depends on the loaded scene. Lobby closes both lobby connections and clears
        /// announcements. Battle re-enables controls, leaves the battle server and clears
        /// isInGameing. The guide and Loading scenes reset all of these. Each branch then loads
        /// Login through a coroutine on ChannelManager.CurrentScript. Other scenes get only the
        /// base call.
        /// </summary>
        public override void OnSwitchAccount(string data)
        {
            base.OnSwitchAccount(data);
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
    }
}
