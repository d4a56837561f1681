/*
 * Channel subclass that hands login to a native SDK, turns the SDK's reply into the fields
 * AppLogin uses, and tears down the current scene's connections on logout or account switch. Login
 * only sends a "Login" message to the SDK. OnSDKLoginSuccess later fills the nickname and a JSON
 * token and calls AppLogin, while OnSDKLoginFailed clears LoginMessage. OnLogout and
 * OnSwitchAccount choose their cleanup from the loaded scene name, and each branch ends by loading
 * the Login scene through the Loading scene.
 */
using System;
using Loader;
using LitJson;
using SSJJ;
using SSJJ.Common;
using SSJJ.Data;
using SSJJ.Login;
using SSJJ.Manager;
using SSJJ.Scene;
using SSJJ.UI;
using SSJJ.Util;
using UnityEngine;
using UnityEngine.UI;


namespace SSJJ.Channel
{
    public class Channel_Meizu : Channel
    {
        public Channel_Meizu()
        {
            hasExitWindow = true;
            this.ChannelID = 11;
        }

        public override void Login(int serverID, string account = null, string ChannelUserNickName = null)
        {
            {
                // Only serverID and account go to the base. The nickname argument is not used by
                // this channel, which takes the nickname from the SDK reply instead.
                base.Login(serverID, account);
                this.Account = account;
                Debug.Log("Channel_Meizu==Account==start==" + this.Account);
                // AppLogin is not called here. Login continues only when OnSDKLoginSuccess runs
                // with the SDK's user data.
                SendSDKMessage("Login", "");
                Debug.Log("Channel_Meizu==Account==end==" + this.Account);
            }
        }

        public override void OnSDKLoginSuccess(string data)
        {
            base.OnSDKLoginSuccess(data);
            Debug.Log("LoginSuccess");
            JsonData userData = JsonMapper.ToObject(data);
            // A missing key falls back to an empty string instead of throwing, so a reply without
            // "userName" still logs in with an empty nickname.
            this.ChannelUserNickName = userData.Keys.Contains("userName") ? userData["userName"].ToString() : "";

            // The token is rebuilt as a new JSON object holding only uid and session_id. For
            // example, a reply with uid 123 and session_id abc yields
            // {"uid":"123","session_id":"abc"}.
            JsonData sdkToken = new JsonData();
            sdkToken["uid"] = userData.Keys.Contains("uid") ? userData["uid"].ToString() : "";
            sdkToken["session_id"] = userData.Keys.Contains("session_id") ? userData["session_id"].ToString() : "";
            this.ChannelUserToken = sdkToken.ToJson();
            AppLogin();
        }


        public override void OnSDKLoginFailed(string data)
        {
            Debug.LogError("LoginFailed");
            base.OnSDKLoginFailed(data);
            this.LoginMessage = null;
        }

        public override void OnLogout(string data)
        {
            base.OnLogout(data);
            // Cleanup depends on the last loaded scene. A scene name not listed below gets only
            // the base handling and no scene change, and every server reference is null-checked
            // before Disconnect.
            string scenekey = Application.loadedLevelName;
			if (scenekey == "Lobby") 
			{
				if(LobbyManager.Instance.Server != null)
                    LobbyManager.Instance.Server.Disconnect ();
				if(LobbyManager.Instance.RoomServer!=null)
                    LobbyManager.Instance.RoomServer.Disconnect ();
                AnnounceManager.Instance.ClearAll();
				// The Login scene is loaded as a coroutine hosted by ChannelManager.CurrentScript,
				// with "Loading" as the intermediate scene.
				ChannelManager.CurrentScript.StartCoroutine (SceneManager.LoadingToScene ("Login", SceneResource.LoginSceneBundleList, ChannelManager.CurrentScript, "Loading"));

			}
			if (scenekey == "Battle") 
			{
				// Control input is re-enabled and the in-game flag is cleared before leaving a
				// battle.
				ControlManager.Instance.ControlEnabled = true;
				if(BattleGameManager.Instance.Server!=null)
                    BattleGameManager.Instance.Server.Disconnect ();
				LoginManager.isInGameing = false;
				ChannelManager.CurrentScript.StartCoroutine (SceneManager.LoadingToScene ("Login", SceneResource.LoginSceneBundleList, ChannelManager.CurrentScript, "Loading"));
			}
			// The tutorial and loading scenes only drop the lobby and room connections;
			// announcements are not cleared here.
			if (scenekey == "NewBieGuide" || scenekey == "NewBieLoading" || scenekey == "Loading") 
			{
				if(LobbyManager.Instance.Server!=null)
                    LobbyManager.Instance.Server.Disconnect ();
				if(LobbyManager.Instance.RoomServer!=null)
                    LobbyManager.Instance.RoomServer.Disconnect ();
				ChannelManager.CurrentScript.StartCoroutine (SceneManager.LoadingToScene ("Login", SceneResource.LoginSceneBundleList, ChannelManager.CurrentScript, "Loading"));
			}
        }

        public override void OnSwitchAccount(string data)
        {
            base.OnSwitchAccount(data);
            // This uses the same scene split as OnLogout, but the Disconnect calls have no null
            // checks, so the server objects are expected to exist in these scenes.
            string scenekey = Application.loadedLevelName;
            if (scenekey == "Lobby")
            {
                LobbyManager.Instance.Server.Disconnect();
                LobbyManager.Instance.RoomServer.Disconnect();
                AnnounceManager.Instance.ClearAll();
                ChannelManager.CurrentScript.StartCoroutine(SceneManager.LoadingToScene("Login", SceneResource.LoginSceneBundleList, ChannelManager.CurrentScript, "Loading"));
            }
            if (scenekey == "Battle")
            {
                ControlManager.Instance.ControlEnabled = true;
                BattleGameManager.Instance.Server.Disconnect();
                LoginManager.isInGameing = false;
                ChannelManager.CurrentScript.StartCoroutine(SceneManager.LoadingToScene("Login", SceneResource.LoginSceneBundleList, ChannelManager.CurrentScript, "Loading"));
            }
            // Unlike OnLogout, this branch also disconnects the battle server and resets the
            // control and in-game flags.
            if (scenekey == "NewBieGuide" || scenekey == "NewBieLoading" || scenekey == "Loading")
            {
                LobbyManager.Instance.Server.Disconnect();
                LobbyManager.Instance.RoomServer.Disconnect();
                BattleGameManager.Instance.Server.Disconnect();
                LoginManager.isInGameing = false;
                ControlManager.Instance.ControlEnabled = true;
                BattleGameManager.Instance.Server.Disconnect();
                ChannelManager.CurrentScript.StartCoroutine(SceneManager.LoadingToScene("Login", SceneResource.LoginSceneBundleList, ChannelManager.CurrentScript, "Loading"));
            }
        }
    }

}
