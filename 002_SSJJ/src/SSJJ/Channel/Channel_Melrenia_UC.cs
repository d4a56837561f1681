/*
 * Connects the shared Channel base to a channel with the fixed ID 101. A direct account login
 * fills the user ID and name from the account, keeps the nickname when one is given, and calls
 * AppLogin. An SDK login reply is parsed from JSON and passed to
 * DALMEVIA.WDManager.LoginThirdParty instead. LoginThirdParty sets LoginState to Login before
 * messaging the SDK.
 */
using System;
using UnityEngine;
using System.Collections;
using LitJson;
using SSJJ.Login;
using SSJJ.Common;
using Loader;
using SSJJ.Scene;


namespace SSJJ.Channel
{
    public class Channel_Melrenia_UC : Channel
    {


        public LoginScene loginScene;

        public Channel_Melrenia_UC()
        {
            // The ID is fixed here rather than passed in.
            ChannelID = 101;

            ShowRollingBoard = true;
            hasExitWindow = false;
        }

        public override void Login(int serverID, string account = null, string ChannelUserNickNameStr = null)
        {
            base.Login(serverID, account);

            this.Account = account;
            ChannelUserID = account;
            ChannelUserName = account;
            // Without a nickname argument, the nickname from an earlier login stays set.
            if (ChannelUserNickNameStr != null)
            {
                ChannelUserNickName = ChannelUserNickNameStr;
            }


            AppLogin();
        }

        public override void OnSDKLoginSuccess(string data)
        {
            base.OnSDKLoginSuccess(data);
            Debug.Log("on Channel_Melrenia sdk login success, data :== " + data);
            JsonData json = JsonMapper.ToObject(data);

            // Missing keys yield empty strings, so the handoff below still runs with blanks.
            string codeStr = json.Keys.Contains("code") ? json["code"].ToString() : "";
            Debug.Log("code==" + codeStr);
            ChannelUserID = json.Keys.Contains("uid") ? json["uid"].ToString() : "";
            Debug.Log("ChannelUserID==" + ChannelUserID);
            ChannelUserName = ChannelUserID;
            // The token becomes a one-field JSON object: access_token abc turns into
            // {"state":"abc"}.
            ChannelUserToken = json.Keys.Contains("access_token") ? "{\"state\":\"" + json["access_token"].ToString() + "\"}" : "";
            Debug.Log("ChannelUserToken==" + ChannelUserToken);
            Debug.Log("WD.WDManager.LoginThirdParty=====3333333==code" + codeStr);

            ChannelUserNickName = json.Keys.Contains("nickname") ? json["nickname"].ToString() : "";
            Debug.Log("ChannelUserNickName==" + ChannelUserNickName);

            // This call completes the SDK path; AppLogin is not called on it.
            DALMEVIA.WDManager.LoginThirdParty(ChannelManager.loginThirdParty, ChannelUserID, ChannelUserNickName, codeStr, 1);

            Debug.Log("WD.WDManager.LoginThirdParty=====5555555");
        }


        public override void Quit(string data = "")
        {
            Application.Quit();
        }

        /// <summary>
        /// Writes each key and value of a JSON object to the error log.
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
            // LoginState is set before the SDK is asked to start the login.
            LoginState = ChannelLoginState.Login;
            Debug.Log("ChannelLoginState.Login=========222222");
            SendSDKMessage("LoginThirdParty", type);
            Debug.Log("LoginThirdParty==" + type);
        }

    }
}
