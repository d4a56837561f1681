/*
 * Adapts the shared Channel base to a channel whose ID is given at construction. A direct account
 * login copies the account into the channel user fields and then calls AppLogin. An SDK login
 * reply is parsed from JSON and handed to DALMEVIA.WDManager.LoginThirdParty. LoginThirdParty sets
 * LoginState to Login before it messages the SDK. After a successful payment, PayDataVerify runs
 * as a coroutine hosted by ChannelManager.CurrentScript: it signs the user fields, posts the raw
 * payment data to the verify endpoint, and on a reply without error calls Pay on the current
 * channel.
 */
using System;
using UnityEngine;
using System.Collections;
using LitJson;
using System.Collections.Generic;
using SSJJ.Login;
using SSJJ.Common;
using Loader;
using System.Text;
using SSJJ.Scene;


namespace SSJJ.Channel
{
    public class Channel_Melrenia : Channel
    {


        public LoginScene loginScene;

        /// <summary>
        /// chanelID_child becomes ChannelID, so this one class can serve several channel IDs; it
        /// shows the rolling board and has no exit window.
        /// </summary>
        public Channel_Melrenia(int chanelID_child)
        {
            ChannelID = chanelID_child;

            ShowRollingBoard = true;
            hasExitWindow = false;
        }

        public override void Login(int serverID, string account = null, string ChannelUserNickNameStr = null)
        {
            // The base call gets only serverID and account; the nickname is handled here.
            base.Login(serverID, account);

            this.Account = account;
            ChannelUserID = account;
            ChannelUserName = account;
            // A null nickname leaves any earlier ChannelUserNickName in place rather than clearing
            // it.
            if (ChannelUserNickNameStr != null)
            {
                ChannelUserNickName = ChannelUserNickNameStr;
            }


            // AppLogin is called only after the account has been copied into the ID and name
            // fields.
            AppLogin();
        }

        public override void OnSDKLoginSuccess(string data)
        {
            base.OnSDKLoginSuccess(data);
            Debug.Log("on Channel_Melrenia sdk login success, data :== " + data);
            // Each field is read only when its key is present, so a missing key gives an empty
            // string instead of a lookup on an absent key.
            JsonData json = JsonMapper.ToObject(data);

            string codeStr = json.Keys.Contains("code") ? json["code"].ToString() : "";
            Debug.Log("code==" + codeStr);
            ChannelUserID = json.Keys.Contains("uid") ? json["uid"].ToString() : "";
            Debug.Log("ChannelUserID==" + ChannelUserID);
            // The name mirrors the uid; the reply is not read for a separate name.
            ChannelUserName = ChannelUserID;
            // The token is wrapped as a one-field JSON object: access_token abc becomes
            // {"state":"abc"}.
            ChannelUserToken = json.Keys.Contains("access_token") ? "{\"state\":\"" + json["access_token"].ToString() + "\"}" : "";
            Debug.Log("ChannelUserToken==" + ChannelUserToken);
            Debug.Log("WD.WDManager.LoginThirdParty=====3333333==code" + codeStr);

            ChannelUserNickName = json.Keys.Contains("nickname") ? json["nickname"].ToString() : "";
            Debug.Log("ChannelUserNickName==" + ChannelUserNickName);

            // This path hands the login to DALMEVIA.WDManager with the type held in
            // ChannelManager.loginThirdParty and the SDK code; AppLogin is not called here.
            DALMEVIA.WDManager.LoginThirdParty(ChannelManager.loginThirdParty, ChannelUserID, ChannelUserNickName, codeStr, 1);

            Debug.Log("WD.WDManager.LoginThirdParty=====5555555");
        }


        public override void Quit(string data = "")
        {
            // The data argument is ignored and the application closes at once.
            Application.Quit();
        }

        /// <summary>
        /// Writes every key and value of a JSON object to the error log, enumerating it as
        /// DictionaryEntry items.
        /// </summary>
        void showJson(JsonData json)
        {
            foreach (DictionaryEntry jd in json)
            {
                Debug.LogError(jd.Key.ToString() + " = " + jd.Value.ToString());
            }
        }

        public override void LoginThirdParty(string type)
        {
            Debug.Log("ChannelLoginState.Login=========111111");
            // LoginState becomes Login before the request reaches the SDK.
            LoginState = ChannelLoginState.Login;
            Debug.Log("ChannelLoginState.Login=========222222");
            SendSDKMessage("LoginThirdParty", type);
            Debug.Log("LoginThirdParty==" + type);
        }

        public override void OnPaySuccess(string data)
        {
            base.OnPaySuccess(data);
            // The loading overlay closes before verification begins; the coroutine needs a
            // MonoBehaviour host, here ChannelManager.CurrentScript.
            Manager.CommonManager.Instance.closeLoading();
            Debug.Log("on channel pay success, data==001 : " + data);

            ChannelManager.CurrentScript.StartCoroutine(PayDataVerify(data));
            Debug.Log("on channel pay success, data==002 : ");
        }

        public override void OnPayFailed(string data)
        {
            base.OnPayFailed(data);
            Debug.Log("on channel pay OnPayFailed, data==000 : " );
            Manager.CommonManager.Instance.closeLoading();

            // The notice is fixed red rich text; the failure data is not shown to the player.
            string str = string.Format("<color=red>很抱歉，本次充值操作未成功，请放心，并未扣款，请检查网络后重新充值，依然有问题，请联系客服：000-00000000</color>");
            Manager.CommonManager.Instance.openNotify(str);
            Debug.Log("on channel pay OnPayFailed, data==01 : ");
            // ChannelManager.ifPaySuccess is reset to 0 after the failure notice.
            ChannelManager.ifPaySuccess = 0;
        }

        public IEnumerator PayDataVerify(string data)
        {
            Debug.Log("on channel pay success, data==003 : " + data);
            // The same eleven values that go into the query string are hashed into the sign by
            // Utility.MathUtility.stringToMd5.
            Hashtable fields = new Hashtable(){
				{"plat", Loader.PlatformManager.PlatformID},
				{"bundle",Application.bundleIdentifier},
				{"channel", ChannelManager.CurrentChannel.ChannelID},
				{"tag", Loader.ConfigManager.ConfigFile.Tag},
				{"id", this.ChannelUserID},
				{"name", this.ChannelUserName},
				{"nick", this.ChannelUserNickName},
				{"info", this.ChannelUserInfo},
				{"token", this.ChannelUserToken},
				{"server", this.GameServerID},
				{"version", Loader.ConfigManager.ConfigFile.Version},
			};
            Debug.Log("on channel pay success, data==005 : ");
            string sign = Utility.MathUtility.stringToMd5(fields);
            string url = "http://" + Loader.ConfigManager.ConfigFile.WDServer + "/wd/paymac/verifymc";
            url += "?plat=" + Loader.PlatformManager.PlatformID;
            url += "&bundle=" + Application.bundleIdentifier;
            url += "&channel=" + ChannelManager.CurrentChannel.ChannelID;
            url += "&tag=" + Loader.ConfigManager.ConfigFile.Tag;
            url += "&id=" + this.ChannelUserID;
            // Only name, nick, info and token are URL-encoded; the other values are appended as
            // they are.
            url += "&name=" + UrlEncode(this.ChannelUserName);
            url += "&nick=" + UrlEncode(this.ChannelUserNickName);
            url += "&info=" + UrlEncode(this.ChannelUserInfo);
            url += "&token=" + UrlEncode(this.ChannelUserToken);
            url += "&server=" + this.GameServerID;
            url += "&version=" + Loader.ConfigManager.ConfigFile.Version;
            url += "&sign=" + sign;



            Debug.Log("update PayDataVerify url :== " + url);
            // Because a body is given, WWW sends a POST of the UTF-8 bytes of data, and the
            // coroutine resumes when the request completes.
            WWW www = new WWW(url, Encoding.UTF8.GetBytes(data));
            yield return www;

            // On a transport error the result is only logged and Pay is not called.
            if (!string.IsNullOrEmpty(www.error))
            {
                Debug.LogError("error while check update : " + url + " : " + www.error);
            }
            else
            {
                Debug.Log("update check response : " + www.text);
                Debug.Log("update check response==001 : " + www.text);
                String str = www.text + "";
                // Malformed JSON in the reply throws here and ends the coroutine before Pay is
                // reached.
                JsonData json = JsonMapper.ToObject(str);

                Debug.Log("update check response==002 : " + www.text);

                // A verified payment is passed on by calling Pay on the current channel with empty
                // data and the name PayDataVerify.
                ChannelManager.CurrentChannel.Pay("", "PayDataVerify");
                Debug.Log("充值后发送给服务器端，再发送告知apple内购程序 add law　。");

            }
        }
    }
}
