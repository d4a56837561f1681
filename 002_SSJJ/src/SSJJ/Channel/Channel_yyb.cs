/*
 * Adapts the shared Channel base to an SDK channel whose login goes through a platform chosen by a
 * code, and whose payments are followed by a request to the game's server. Login passes the
 * current PlatformType to the SDK. OnSDKLoginSuccess builds ChannelUserToken from the SDK's
 * credential fields, maps the platform code into PlatformType and calls AppLogin. After a
 * successful payment, BalanceQuery sends the payment's credentials with the stored Account to a
 * notify endpoint, and the reply is only logged. OnSwitchAccount drops the connections held by the
 * loaded scene and loads the Login scene.
 */
using System;
using LitJson;
using SSJJ.Manager;
using UnityEngine;

namespace SSJJ.Channel
{
    public class Channel_yyb : Channel
    {

        /// <summary>
        /// Sets channel id 10 and no exit window.
        /// </summary>
        public Channel_yyb()
        {
            ChannelID = 10;
            hasExitWindow = false;
            Debug.Log("Channel_yyb==Init");
        }

        override public void Login(int serverID, string account = null, string ChannelUserNickName = null)
        {
            // Neither the nickname nor the account is used here beyond the base call. The SDK
            // message body is the PlatformType string itself, so a Login after an earlier success
            // sends the platform mapped then.
            base.Login(serverID, account, null);
            Debug.Log("登录平台：" + PlatformType);
            SendSDKMessage("Login", PlatformType);
        }

        public override void OnSDKLoginSuccess(string data)
        {
            base.OnSDKLoginSuccess(data);

            JsonData jsonData = JsonMapper.ToObject(data);
            // Each missing key becomes an empty string, so the token below always has all eight
            // fields.
            string platform = jsonData.Keys.Contains("platform") ? jsonData["platform"].ToString() : "";
            string openid = jsonData.Keys.Contains("openid") ? jsonData["openid"].ToString() : "";
            string accessToken = jsonData.Keys.Contains("accessToken") ? jsonData["accessToken"].ToString() : "";
            string openkey = jsonData.Keys.Contains("openkey") ? jsonData["openkey"].ToString() : "";
            string pf = jsonData.Keys.Contains("pf") ? jsonData["pf"].ToString() : "";
            string pfkey = jsonData.Keys.Contains("pfkey") ? jsonData["pfkey"].ToString() : "";
            string payToken = jsonData.Keys.Contains("paytoken") ? jsonData["paytoken"].ToString() : "";
            string zoneid = jsonData.Keys.Contains("zoneid") ? jsonData["zoneid"].ToString() : "";
            // Built by string concatenation, with some keys renamed on the way: openkey to
            // openKey, pfkey to pfKey and paytoken to payToken. For example, platform 1 and openid
            // abc give {"platform":"1", "openid":"abc", ...}.
            string token = "{\"platform\":\"" + platform + "\", \"openid\":\"" + openid + "\", " + "\"accessToken\":\"" + accessToken + "\", " + "\"openKey\":\"" + openkey + "\", " + "\"pf\":\"" + pf + "\", " + "\"pfKey\":\"" + pfkey + "\", " + "\"payToken\":\"" + payToken + "\", " + "\"zoneid\":\"" + zoneid + "\"}";
            ChannelUserToken = token;
            // PlatformType is updated before AppLogin, so it reflects the platform of this login.
            GetPlatform(platform);
            AppLogin();
        }
        /// <summary>
        /// Maps the platform code: "1" gives QQ, "2" gives WX, and any other non-empty code gives
        /// None. Null or empty leaves PlatformType unchanged. Writes to
        /// ChannelManager.CurrentChannel rather than to this instance.
        /// </summary>
        public void GetPlatform(string data)
        {
            Debug.Log("=============yyb GetPlatform:" + data);
            if (!string.IsNullOrEmpty(data))
            {
                if (data.Equals("1"))
                {
                    ChannelManager.CurrentChannel.PlatformType = "QQ";
                }
                else if (data.Equals("2"))
                {
                    ChannelManager.CurrentChannel.PlatformType = "WX";
                }
                else
                {
                    ChannelManager.CurrentChannel.PlatformType = "None";
                }
            }
        }
        public override void OnSDKLoginFailed(string data)
        {
            base.OnSDKLoginFailed(data);
            // LoginMessage is cleared on every SDK login failure. Only the NotInstalledWX code
            // shows a message to the player; other codes show nothing here.
            LoginMessage = null;
            JsonData jsonData = JsonMapper.ToObject(data);
            string errorCode = jsonData.Keys.Contains("code") ? jsonData["code"].ToString() : "";
            if (errorCode.Equals("NotInstalledWX"))
            {
                string msg = jsonData.Keys.Contains("msg") ? jsonData["msg"].ToString() : "";
                ShowError(msg);
            }
        }

        /// <summary>
        /// Calls setPopWordYW with -100 and 600 before showing the text in red through popWord.
        /// </summary>
        public void ShowError(string error)
        {
            CommonManager.Instance.setPopWordYW(-100, 600);
            CommonManager.Instance.popWord(error, "red", 2);
        }
        public override void OnPaySuccess(string data)
        {
            base.OnPaySuccess(data);
            // The success payload is passed on unchanged to the server request.
            BalanceQuery(data);
        }

        /// <summary>
        /// Reads the login credential fields plus payno, each defaulting to an empty string, and
        /// adds them with Account to the query string of a fixed notify URL.
        /// </summary>
        public void BalanceQuery(string data)
        {
            JsonData jsonData = JsonMapper.ToObject(data);
            string platform = jsonData.Keys.Contains("platform") ? jsonData["platform"].ToString() : "";
            string openid = jsonData.Keys.Contains("openid") ? jsonData["openid"].ToString() : "";
            string openkey = jsonData.Keys.Contains("openkey") ? jsonData["openkey"].ToString() : "";
            string pf = jsonData.Keys.Contains("pf") ? jsonData["pf"].ToString() : "";
            string pfkey = jsonData.Keys.Contains("pfkey") ? jsonData["pfkey"].ToString() : "";
            string zoneid = jsonData.Keys.Contains("zoneid") ? jsonData["zoneid"].ToString() : "";
            string paytoken = jsonData.Keys.Contains("paytoken") ? jsonData["paytoken"].ToString() : "";
            string payno = jsonData.Keys.Contains("payno") ? jsonData["payno"].ToString() : "";
            string url = "http://app.game.example/app/notify/yyb";
            // Each value is percent-encoded with Uri.EscapeDataString, so "a b&c" becomes
            // "a%20b%26c". Null or empty values become empty parameters.
            url += "?account=" + EncodeQueryValue(Account);
            url += "&platform=" + EncodeQueryValue(platform);
            url += "&openid=" + EncodeQueryValue(openid);
            url += "&openkey=" + EncodeQueryValue(openkey);
            url += "&pf=" + EncodeQueryValue(pf);
            url += "&pfkey=" + EncodeQueryValue(pfkey);
            url += "&paytoken=" + EncodeQueryValue(paytoken);
            url += "&payno=" + EncodeQueryValue(payno);
            url += "&zoneid=" + EncodeQueryValue(zoneid);
            // Only the part before '?' is logged, so the credentials in the query string stay out
            // of the log.
            Debug.Log("app balance query url ==: " + url.Substring(0, url.IndexOf('?')));
            // Uses the inherited TimeOut and Post values; the reply arrives in handleBalanceQuery.
            Loader.HttpUtility.Request(url, handleBalanceQuery, null, TimeOut, Post);
        }

        private static string EncodeQueryValue(string value)
        {
            return string.IsNullOrEmpty(value) ? "" : Uri.EscapeDataString(value);
        }

        private void handleBalanceQuery(Loader.Model.HttpResult result)
        {
            // A request error is logged. On success the response is only logged.
            if (result.ErrorCode != 0)
            {
                Debug.LogError("app balance query failed: " + result.ErrorMessage);
                return;
            }
            string responseStr = result.ResponseString;
            Debug.Log(responseStr);
        }

        public override void OnLogout(string data)
        {
            base.OnLogout(data);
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
