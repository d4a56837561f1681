/*
 * Base class for a distribution channel's account and payment flow. It holds the channel user's
 * identity, sends commands to the native SDK through DeviceManager.Device.SendChannelMessage, and
 * checks logins against the game's own HTTP server. Login records the server and user and sets
 * state Login, and the SDK's reply arrives through the On* callbacks. AppLogin, AppQuickLogin or
 * AppBindLogin then send a signed GET, and the handlers parse the JSON reply into the Platform*
 * fields. The failure, resume, app-check and logout callbacks raise LoginEvent so listeners can
 * read LoginState and LoginMessage. Subclasses override the virtual members to fit their SDK.
 */
using Loader;
using Loader.Model;
using LitJson;
using SSJJ.Lobby;
using SSJJ.Manager;
using SSJJ.Scene;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace SSJJ.Channel
{
    public class Channel
    {
        /// <summary>
        /// Looks up a localized string by numeric id through LanguageManager; used here for the
        /// bind-success message.
        /// </summary>
        string getStr(int id)
        {
            return LanguageManager.GetString(id);
        }

        /// <summary>
        /// Timeout handed to HttpUtility.Request by all three server login calls: 10 * 1000 =
        /// 10000.
        /// </summary>
        public static int TimeOut = 10 * 1000;

        /// <summary>
        /// Invoked with no arguments after a state change, so subscribers must read LoginState and
        /// LoginMessage to learn what happened. It is null-checked before each call, so having no
        /// subscriber is allowed.
        /// </summary>
        public ChannelEvent LoginEvent;
        /// <summary>
        /// Sent as the channel parameter of every app login request; it stays 0 unless a subclass
        /// sets it.
        /// </summary>
        public int ChannelID = 0;
        public bool hasExitWindow = true;
        public bool swtichAccountNeedBackToLoginScene = true;

        /// <summary>
        /// Mirrors PlatformAccount after a server reply is handled and is reset to "" by
        /// accountsClean.
        /// </summary>
        public string Account = "";
        /// <summary>
        /// These channel user fields are filled by Login or a subclass and sent to the server by
        /// the App*Login methods. They start as "" rather than null, so UrlEncode can take them
        /// directly.
        /// </summary>
        public string ChannelUserID = "";
        public string ChannelUserName = "";
        public string ChannelUserToken = "";
        public string ChannelUserNickName = "";
        public string ChannelUserInfo = "";

        /// <summary>
        /// Set by Login, and sent as the server parameter, embedded in KFUserData and reported by
        /// OnLoginSucc.
        /// </summary>
        public int GameServerID = 0;
        public int LastServerID = 0;

        public bool ShowRollingBoard = true;
        /// <summary>
        /// Virtual so a subclass can point elsewhere; the base version builds the URL from the
        /// configured server host.
        /// </summary>
        public virtual string BoardUrl
        {
            get
            {
                return "http://" + ConfigManager.ConfigFile.Server + "/board/board.php";
            }
        }

        /// <summary>
        /// Cache for the request body, built once on first read of Post from the device summary
        /// JSON in UTF-8. Later changes to the device info are not reflected, and the same array is
        /// sent with every login request.
        /// </summary>
        private static byte[] post = null;
        public static byte[] Post
        {
            get
            {
                if (post == null)
                    post = Encoding.UTF8.GetBytes(DeviceManager.Device.DeviceInfoSummaryJson);
                return post;
            }
        }

        /// <summary>
        /// Filled by DoHttpRequest: code 0 with the response text in HttpRequestResult, or code 1
        /// with the error text in HttpRequestMessage.
        /// </summary>
        public int HttpRequestCode = 0;
        public string HttpRequestMessage = "";
        public string HttpRequestResult = "";

        /// <summary>
        /// Builds the JSON by string concatenation. For example, with PlatformAccount "abc",
        /// GameServerID 3 and player name "Tom" it yields {"uid":"abc","device":"&lt;device
        /// id&gt;","name":"[3服]Tom"}. It needs LobbyManager.Instance.userInfo to exist when read.
        /// </summary>
        public string KFUserData
        {
            get
            {
                return "{\"uid\":\"" + PlatformAccount + "\",\"device\":\"" + SystemInfo.deviceUniqueIdentifier + "\",\"name\":\"[" + GameServerID + "服]" + LobbyManager.Instance.userInfo.playerName + "\"}";
            }
        }

        /// <summary>
        /// Starts at Idle and is moved forward by Login, AppQuickLogin and the On* callbacks.
        /// </summary>
        public ChannelLoginState LoginState = ChannelLoginState.Idle;
        public string LoginMessage = "";
        public string PlatformAccount = "";
        public string Platformtime = "";
        public string PlatformTicket = "";
        public string PlatformNickName = "";
        public string PlatformAccessTofken = "";
        /// <summary>
        /// Defaults to "None" and is replaced by ChannelScript.GetPlatform when the SDK reports a
        /// platform code.
        /// </summary>
        public string PlatformType = "None";
        /// <summary>
        /// When true, AppLogin sends a bind request instead of a login. handleLoadAccountsBind
        /// resets it on every reply.
        /// </summary>
        public bool ifBind = false;
        /// <summary>
        /// Chooses where bind results are shown: the lobby scene when true, userInfoUI otherwise.
        /// It is reset after each bind reply.
        /// </summary>
        public bool ifRecharge = false;
        /// <summary>
        /// 所有区服共用一个角色id，同一账号充值到不同服的统一角色上
        /// </summary>
        public int ChannelGlobalServerID;
        /// <summary>
        /// Thin wrapper used for SDK commands that have no dedicated method.
        /// </summary>
        public void SendSDKMessage(string name, string data = "")
        {
            DeviceManager.Device.SendChannelMessage(name, data);
        }

        /// <summary>
        /// The base version only resets the user fields and records the server; it sends nothing.
        /// Null account or nickname become "" so later URL encoding never sees null.
        /// </summary>
        public virtual void Login(int serverID, string account = null, string ChannelUserNickName = null)
        {
            Debug.Log("Channel Login====001");
            this.ChannelUserID = account != null ? account : "";
            this.ChannelUserName = "";
            this.ChannelUserNickName = ChannelUserNickName != null ? ChannelUserNickName : "";
            this.ChannelUserToken = "";
            this.ChannelUserInfo = "";
            this.GameServerID = serverID;
            this.LoginState = ChannelLoginState.Login;
            Debug.Log("Channel Login====002");
        }

        public virtual void LoginThirdParty(string type)
        {
            SendSDKMessage("LoginThirdParty", type);
            Debug.Log("LoginThirdParty==" + type);
        }

        /// <summary>
        /// With ifBind set, the whole request is delegated to AppBindLogin and its handler;
        /// otherwise a normal login is sent to /app/login.
        /// </summary>
        public virtual void AppLogin()
        {
            if (ifBind == true)
            {
                AppBindLogin();
            }
            else {
                // The sign is computed from the raw values in this map, while the URL carries
                // name, nick, info and token URL-encoded. Any parameter added to or removed from
                // one list must be mirrored in the other so both describe the same values.
                Hashtable map = new Hashtable();
                map.Add("plat", PlatformManager.PlatformID);
                map.Add("bundle", Application.bundleIdentifier);
                map.Add("channel", ChannelManager.CurrentChannel.ChannelID);
                map.Add("tag", ConfigManager.ConfigFile.Tag);
                map.Add("id", ChannelUserID);
                map.Add("name", ChannelUserName);
                map.Add("nick", ChannelUserNickName);
                map.Add("info", ChannelUserInfo);
                map.Add("token", ChannelUserToken);
                map.Add("server", GameServerID);
                map.Add("version", ConfigManager.ConfigFile.Version);

                string sign = Utility.MathUtility.stringToMd5(map);

                string url = "http://" + ConfigManager.ConfigFile.Server + "/app/login";
                url = url + "?plat=" + PlatformManager.PlatformID;
                url = url + "&bundle=" + Application.bundleIdentifier;
                url = url + "&channel=" + ChannelManager.CurrentChannel.ChannelID;
                url = url + "&tag=" + ConfigManager.ConfigFile.Tag;
                url = url + "&id=" + ChannelUserID;
                // Only the free-text fields are encoded. The numeric and config values are
                // appended as they are.
                url = url + "&name=" + UrlEncode(ChannelUserName);
                url = url + "&nick=" + UrlEncode(ChannelUserNickName);
                url = url + "&info=" + UrlEncode(ChannelUserInfo);
                url = url + "&token=" + UrlEncode(ChannelUserToken);
                url = url + "&server=" + GameServerID;
                url = url + "&version=" + ConfigManager.ConfigFile.Version;
                url = url + "&sign=" + sign;
                // Only the part before '?' is logged, so the token and sign in the query stay out
                // of the log.
                Debug.Log("app login url ==: " + url.Split('?')[0] + "name==" + ChannelUserName);
                // The device summary is sent as the POST body, and the reply is handled by
                // handleLoadAccounts.
                HttpUtility.Request(url, handleLoadAccounts, null, TimeOut, Post);
            }
        }

        /// <summary>
        /// Same parameters and handler as AppLogin but sent to /app/quicklogin. It ignores ifBind
        /// and sets LoginState to Login only after the request is issued.
        /// </summary>
        public virtual void AppQuickLogin()
        {
            Hashtable map = new Hashtable();
            map.Add("plat", PlatformManager.PlatformID);
            map.Add("bundle", Application.bundleIdentifier);
            map.Add("channel", ChannelManager.CurrentChannel.ChannelID);
            map.Add("tag", ConfigManager.ConfigFile.Tag);
            map.Add("id", ChannelUserID);
            map.Add("name", ChannelUserName);
            map.Add("nick", ChannelUserNickName);
            map.Add("info", ChannelUserInfo);
            map.Add("token", ChannelUserToken);
            map.Add("server", GameServerID);
            map.Add("version", ConfigManager.ConfigFile.Version);
            string sign = Utility.MathUtility.stringToMd5(map);
            string url = "http://" + ConfigManager.ConfigFile.Server + "/app/quicklogin";
            url = url + "?plat=" + PlatformManager.PlatformID;
            url = url + "&bundle=" + Application.bundleIdentifier;
            url = url + "&channel=" + ChannelManager.CurrentChannel.ChannelID;
            url = url + "&tag=" + ConfigManager.ConfigFile.Tag;
            url = url + "&id=" + ChannelUserID;
            url = url + "&name=" + UrlEncode(ChannelUserName);
            url = url + "&nick=" + UrlEncode(ChannelUserNickName);
            url = url + "&info=" + UrlEncode(ChannelUserInfo);
            url = url + "&token=" + UrlEncode(ChannelUserToken);
            url = url + "&server=" + GameServerID;
            url = url + "&version=" + ConfigManager.ConfigFile.Version;
            url = url + "&sign=" + sign;
            Debug.Log("app login url ==: " + url.Split('?')[0]);
            Debug.Log("name==" + ChannelUserName);
            HttpUtility.Request(url, handleLoadAccounts, null, TimeOut, Post);
            LoginState = ChannelLoginState.Login;
        }

        /// <summary>
        /// Same signed parameter set as AppLogin, sent to /app/bind, with the reply going to
        /// handleLoadAccountsBind instead of the normal login handler.
        /// </summary>
        public virtual void AppBindLogin()
        {
            Hashtable map = new Hashtable();
            map.Add("plat", PlatformManager.PlatformID);
            map.Add("bundle", Application.bundleIdentifier);
            map.Add("channel", ChannelManager.CurrentChannel.ChannelID);
            map.Add("tag", ConfigManager.ConfigFile.Tag);
            map.Add("id", ChannelUserID);
            map.Add("name", ChannelUserName);
            map.Add("nick", ChannelUserNickName);
            map.Add("info", ChannelUserInfo);
            map.Add("token", ChannelUserToken);
            map.Add("server", GameServerID);
            map.Add("version", ConfigManager.ConfigFile.Version);

            string sign = Utility.MathUtility.stringToMd5(map);

            string url = "http://" + ConfigManager.ConfigFile.Server + "/app/bind";
            url = url + "?plat=" + PlatformManager.PlatformID;
            url = url + "&bundle=" + Application.bundleIdentifier;
            url = url + "&channel=" + ChannelManager.CurrentChannel.ChannelID;
            url = url + "&tag=" + ConfigManager.ConfigFile.Tag;
            url = url + "&id=" + ChannelUserID;
            url = url + "&name=" + UrlEncode(ChannelUserName);
            url = url + "&nick=" + UrlEncode(ChannelUserNickName);
            url = url + "&info=" + UrlEncode(ChannelUserInfo);
            url = url + "&token=" + UrlEncode(ChannelUserToken);
            url = url + "&server=" + GameServerID;
            url = url + "&version=" + ConfigManager.ConfigFile.Version;
            url = url + "&sign=" + sign;
            Debug.Log("app login url ==: " + url.Split('?')[0] + "name==" + ChannelUserName);
            HttpUtility.Request(url, handleLoadAccountsBind, null, TimeOut, Post);
        }

        /// <summary>
        /// Clears the platform fields first, so a transport or server failure leaves them empty
        /// rather than holding a previous account.
        /// </summary>
        void handleLoadAccounts(HttpResult result)
        {
            accountsClean();
            if (result.ErrorCode != 0)
            {
                OnAppLoginFailed(result.ErrorMessage);
                return;
            }
            string resultText = result.ResponseString;
            JsonData data = JsonMapper.ToObject(resultText);

            // A reply without "code" counts as -1 and takes the failure path.
            int code = data.Keys.Contains("code") ? (int)data["code"] : -1;
            Debug.Log("handleLoadAccounts==001==Code : " + code);
            if (code == 0)
            {
                // Absent keys give null rather than "", so readers of the Platform* fields must
                // allow null after a success.
                string pa = data.Keys.Contains("account") ? data["account"].ToString() : null;
                string pt = data.Keys.Contains("sign") ? data["sign"].ToString() : null;
                string pnn = data.Keys.Contains("nickname") ? data["nickname"].ToString() : null;
                string pat = data.Keys.Contains("access_token") ? data["access_token"].ToString() : null;
                string time = data.Keys.Contains("time") ? data["time"].ToString() : null;
                PlatformAccount = pa;
                PlatformTicket = pt;
                PlatformNickName = pnn;
                PlatformAccessTofken = pat;
                Platformtime = time;
                this.Account = PlatformAccount;
                Debug.Log("pa : " + PlatformAccount);

                // Success is reported with an empty message; the parsed values are read from the
                // fields instead.
                OnAppLoginSuccess("");
            }
            else
            {
                // A missing "msg" yields "", so a failure can carry an empty LoginMessage.
                string msg = data.Keys.Contains("msg") ? data["msg"].ToString() : "";
                OnAppLoginFailed(msg);
            }
        }

        /// <summary>
        /// Unlike handleLoadAccounts, this does not clear the platform fields first, so a failed
        /// bind keeps the current account values.
        /// </summary>
        void handleLoadAccountsBind(HttpResult result)
        {
            if (result.ErrorCode != 0)
            {
                // Transport errors are shown to the user in the recharge or user-info UI, and both
                // flags are cleared before the early return.
                if (ifRecharge == true)
                    SSJJ.Manager.LobbyManager.Instance.Scene.showMsg(result.ErrorMessage);
                else
                    userInfoUI.Instance.showSuccessResults_GO(result.ErrorMessage);
                ifBind = false;
                ifRecharge = false;
                return;
            }

            string resultText = result.ResponseString;
            Debug.Log("handleLoadAccountsBind==");
            JsonData data = JsonMapper.ToObject(resultText);

            int code = data.Keys.Contains("code") ? (int)data["code"] : -1;
            Debug.Log("handleLoadAccounts==001==Code : " + code);

            // Read before the branch because only the failure path shows it.
            string msg = data.Keys.Contains("msg") ? data["msg"].ToString() : "";
            if (code == 0)
            {
                string pa = data.Keys.Contains("account") ? data["account"].ToString() : null;
                string pt = data.Keys.Contains("sign") ? data["sign"].ToString() : null;
                string pnn = data.Keys.Contains("nickname") ? data["nickname"].ToString() : null;
                string pat = data.Keys.Contains("access_token") ? data["access_token"].ToString() : null;
                string time = data.Keys.Contains("time") ? data["time"].ToString() : null;
                PlatformAccount = pa;
                PlatformTicket = pt;
                PlatformNickName = pnn;
                PlatformAccessTofken = pat;
                Platformtime = time;
                this.Account = PlatformAccount;
                Debug.Log(" Bind success!!!");
                if (ifRecharge == true)
                {
                    // In the recharge flow a successful bind shows no message; it sets a flag on
                    // the lobby scene instead.
                    SSJJ.Manager.LobbyManager.Instance.Scene.ifOpenRechargeBool = true;
                }
                else
                {
                    userInfoUI.Instance.showSuccessResults_GO(getStr(3907));//绑定成功
                }
            }
            else
            {
                if (ifRecharge == true)
                {
                    SSJJ.Manager.LobbyManager.Instance.Scene.showMsg(msg);
                    ifRecharge = false;
                }
                else
                {
                    userInfoUI.Instance.showSuccessResults_GO(msg);
                }

                Debug.Log(" Bind faild!!!");
            }
            // Both flags are cleared on every parsed reply, so the next AppLogin is an ordinary
            // login again.
            ifBind = false;
            ifRecharge = false;
        }

        /// <summary>
        /// Resets the identity fields before a new login reply is parsed; Platformtime is not
        /// touched.
        /// </summary>
        void accountsClean()
        {
            PlatformAccount = "";
            PlatformTicket = "";
            PlatformNickName = "";
            PlatformAccessTofken = "";
            this.Account = "";
        }


        /// <summary>
        /// Percent-encodes every UTF-8 byte, letters and digits included, as two lowercase hex
        /// digits. For example, "A" becomes "%41" and "é" (bytes C3 A9) becomes "%c3%a9". A byte
        /// such as 0x0A converts to "a" and is padded to "0a". A null str makes GetBytes throw.
        /// </summary>
        public static string UrlEncode(string str)
        {
            StringBuilder sb = new StringBuilder();
            byte[] byStr = System.Text.Encoding.UTF8.GetBytes(str);
            for (int i = 0; i < byStr.Length; i++)
            {
                string hexStr = Convert.ToString(byStr[i], 16);
                if (hexStr.Length == 0)
                    hexStr = "00";
                else
                if (hexStr.Length == 1)
                    hexStr = "0" + hexStr;
                sb.Append("%" + hexStr);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Logout, SwitchUser and Quit only forward to the SDK; the results come back through
        /// ChannelScript and the On* callbacks.
        /// </summary>
        public virtual void Logout(string data)
        {
            DeviceManager.Device.SendChannelMessage("Logout", data);
        }

        public virtual void SwitchUser(string data)
        {
            DeviceManager.Device.SendChannelMessage("SwitchUser", data);
        }

        /// <summary>
        /// The SDK entry name defaults to "Pay", so a subclass can route a payment to a different
        /// native method by passing name_str.
        /// </summary>
        public virtual void Pay(string data, string name_str = null)
        {
            Debug.Log("Pay==data==" + data + "name_str==" + name_str);
            if (name_str == null)
            {
                name_str = "Pay";
            }
            DeviceManager.Device.SendChannelMessage(name_str, data);
        }

        public virtual void Quit(string data = "")
        {
            DeviceManager.Device.SendChannelMessage("Quit", data);
        }

        #region 回调方法-----------------------------------------

        /// <summary>
        /// Records SDK success and sends two statistics events. Unlike the failure callback, it
        /// does not raise LoginEvent.
        /// </summary>
        public virtual void OnSDKLoginSuccess(string data)
        {
            LoginState = ChannelLoginState.LoginSuccess;
            LoginMessage = data;
            AnalyzeManager.SendStatEvent(75, null, false);//统计   
            AnalyzeManager.SendStatEvent(76, null, false);//统计
            Debug.Log("on sdk login success, data : " + data);
        }

        public virtual void OnPostUserInfo(string data)
        {
            DeviceManager.Device.SendChannelMessage("PostUserInfo", data);
        }

        /// <summary>
        /// Sends role details to the SDK after the game login. For example, GameServerID 3 gives
        /// serverId 3 and serverName "3服". LobbyManager.Instance.userInfo must already be
        /// populated.
        /// </summary>
        public virtual void OnLoginSucc(bool isCreateChar = false)
        {
            Debug.Log("on OnLoginSucc  : ");
            JsonData data = new JsonData();
            data["isCreate"] = isCreateChar;
            data["serverId"] = GameServerID;
            data["serverName"] = GameServerID + "服";
            data["roleId"] = LobbyManager.Instance.userInfo.userId;
            data["roleName"] = LobbyManager.Instance.userInfo.playerName;
            data["roleLevel"] = LobbyManager.Instance.userInfo.lv;
            SendSDKMessage("TestIn_UserInfo", data.ToJson());
        }
        /// <summary>
        /// 所有区服共用一个角色id，同一账号充值到不同服的统一角色上
        /// </summary>
        public void OnLoginChannelGlobalServerID(int channelServerId)
        {
            ChannelGlobalServerID = channelServerId;
        }

        /// <summary>
        /// Sends the same first statistics event as the success path, then a different second one,
        /// and notifies listeners.
        /// </summary>
        public virtual void OnSDKLoginFailed(string data)
        {
            LoginState = ChannelLoginState.LoginFailed;
            LoginMessage = data;
            AnalyzeManager.SendStatEvent(75, null, false);//统计   
            AnalyzeManager.SendStatEvent(77, null, false);//统计
            Debug.Log("on sdk login failed, data : " + data);
            if (LoginEvent != null)
                LoginEvent();
        }

        /// <summary>
        /// ChannelScript calls this only when the SDK sends "0".
        /// </summary>
        public virtual void OnSDKLoginOnResume()
        {
            LoginState = ChannelLoginState.LoginOnResume;
            Debug.Log("on app login failed, data : OnAppLoginOnResume ");
            if (LoginEvent != null)
                LoginEvent();
        }




        /// <summary>
        /// Final step of a successful login check: state LoginCheckSuccess, then listeners are
        /// notified.
        /// </summary>
        public virtual void OnAppLoginSuccess(string data)
        {
            LoginState = ChannelLoginState.LoginCheckSuccess;
            LoginMessage = data;
            Debug.Log("on app login success, data : " + data);

            if (LoginEvent != null)
                LoginEvent();
        }

        public virtual void OnAppLoginFailed(string data)
        {
            LoginState = ChannelLoginState.LoginCheckFailed;
            LoginMessage = data;
            Debug.Log("on app login failed, data : " + data);
            if (LoginEvent != null)
                LoginEvent();
        }

        /// <summary>
        /// Tears down the connections that belong to the active scene and loads the Login scene
        /// through a coroutine on ChannelManager.CurrentScript, so ChannelScript.Start must have
        /// run first. In scenes not listed, only the state changes and LoginEvent fires.
        /// </summary>
        public virtual void OnLogout(string data)
        {
            LoginState = ChannelLoginState.LogOut;
            Debug.Log("on channel logout, data : " + data);
            string scene = Application.loadedLevelName;
            if (scene == "Lobby")
            {
                if (LobbyManager.Instance.Server != null)
                    LobbyManager.Instance.Server.Disconnect();
                if (LobbyManager.Instance.RoomServer != null)
                    LobbyManager.Instance.RoomServer.Disconnect();
                AnnounceManager.Instance.ClearAll();
                ChannelManager.CurrentScript.StartCoroutine(SceneManager.LoadingToScene("Login", SceneResource.LoginSceneBundleList, ChannelManager.CurrentScript, "Loading"));
            }

            if (scene == "Battle")
            {
                // Input is re-enabled before leaving battle, the battle server is disconnected and
                // the in-game flag is cleared.
                ControlManager.Instance.ControlEnabled = true;

                if (BattleGameManager.Instance.Server != null)
                    BattleGameManager.Instance.Server.Disconnect();
                SSJJ.Login.LoginManager.isInGameing = false;
                ChannelManager.CurrentScript.StartCoroutine(SceneManager.LoadingToScene("Login", SceneResource.LoginSceneBundleList, ChannelManager.CurrentScript, "Loading"));
            }
            // These scenes disconnect like the lobby but skip AnnounceManager.ClearAll.
            if (scene == "NewBieGuide" || scene == "NewBieLoading" || scene == "Loading")
            {
                if (LobbyManager.Instance.Server != null)
                    LobbyManager.Instance.Server.Disconnect();
                if (LobbyManager.Instance.RoomServer != null)
                    LobbyManager.Instance.RoomServer.Disconnect();
                ChannelManager.CurrentScript.StartCoroutine(SceneManager.LoadingToScene("Login", SceneResource.LoginSceneBundleList, ChannelManager.CurrentScript, "Loading"));
            }
            if (LoginEvent != null)
                LoginEvent();
        }

        public virtual void OnSwitchAccount(string data)
        {
            Debug.Log("on channel switch account, data : " + data);
        }

        /// <summary>
        /// Only the exact string "0" records a success in ChannelManager.ifPaySuccess; any other
        /// value is only logged.
        /// </summary>
        public virtual void OnPaySuccess(string data)
        {
            Debug.Log("on channel pay success, data : " + data);
            if (data == "0")
            {
                ChannelManager.ifPaySuccess = 0;
            }
        }

        /// <summary>
        /// Only "100" is recorded in ChannelManager.ifPaySuccess; other failure codes are only
        /// logged.
        /// </summary>
        public virtual void OnPayFailed(string data)
        {
            Debug.Log("on channel pay failed, data : " + data);
            if (data == "100")
            {
                ChannelManager.ifPaySuccess = 100;
            }
        }

        public virtual void OnQuit(string data)
        {
            Debug.Log("on channel quit, data : " + data);
            Application.Quit();
        }

        #endregion--------------------------------------------

        /// <summary>
        /// Coroutine meant to run through StartCoroutine. When data is empty it sends a GET,
        /// otherwise a POST with data as UTF-8. The fields are reset at the start so stale results
        /// from an earlier call are not read; when it finishes, HttpRequestCode tells which of the
        /// other two fields holds the outcome.
        /// </summary>
        public IEnumerator DoHttpRequest(string url, string data = null)
        {
            HttpRequestCode = 0;
            HttpRequestMessage = "";
            HttpRequestResult = "";

            WWW www = string.IsNullOrEmpty(data) ? new WWW(url) : new WWW(url, Encoding.UTF8.GetBytes(data));
            yield return www;

            // Any non-empty error text marks failure and leaves HttpRequestResult as "".
            if (!string.IsNullOrEmpty(www.error))
            {
                HttpRequestCode = 1;
                HttpRequestMessage = www.error;

            }
            else
            {
                HttpRequestCode = 0;
                HttpRequestMessage = "";
                HttpRequestResult = www.text;

                www.Dispose();
            }

        }

    }
}
