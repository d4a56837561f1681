/*
 * Channel that gets login data from a native SDK, builds a three-part token from it and keeps the
 * raw identifiers in public fields. Login sends the "Login" message, and OnSDKLoginSuccess fills
 * ChannelUserID, ChannelUserToken and the fields below before calling AppLogin. OnSwitchAccount
 * disconnects the current scene's servers and goes back to the Login scene.
 */
using System;
using LitJson;
using Loader;
using SSJJ;
using SSJJ.Data;
using SSJJ.Login;
using SSJJ.Manager;
using SSJJ.Scene;
using SSJJ.Util;
using UnityEngine;
using UnityEngine.UI;

namespace SSJJ.Channel
{
	/// <summary>
	/// 自有渠道qq游戏
	/// </summary>
	public class Channel_qqgame : Channel
	{
		/// <summary>
		/// These fields hold the raw values from the most recent successful SDK login. Each stays
		/// empty until then, or when its key is missing from the reply.
		/// </summary>
		public  string openid = "";
		public  string openkey = "";
		public  string pf = "";
		
		public Channel_qqgame ()
		{
			ChannelID = 32;
		}
			
		public override void Login (int serverID, string account = null, string ChannelUserNickName = null)
		{
			{
				base.Login (serverID, account);
				Debug.Log ("Unity==Channel==Login");
				this.Account = account;
				Debug.Log ("Login Account:" + account);
				SendSDKMessage ("Login", "");
			}
		}
			
		public override void OnSDKLoginSuccess (string data)
		{
			base.OnSDKLoginSuccess (data);
			JsonData userData = JsonMapper.ToObject (data);
			ChannelUserID = userData.Keys.Contains ("gameOpenid") ? userData ["gameOpenid"].ToString () : "";
			// Only gameOpenkey is checked; when it is present, gamepf and gamepfkey are read too
			// and must be in the reply. For example, keys k, p and pk give
			// {"gameOpenkey":"k","gamepf":"p","gamepfkey":"pk"}.
			ChannelUserToken = userData.Keys.Contains ("gameOpenkey") ? "{\"gameOpenkey\":\"" + userData ["gameOpenkey"].ToString () + "\",\"gamepf\":\""+userData ["gamepf"].ToString () + "\",\"gamepfkey\":\"" + userData ["gamepfkey"].ToString () + "\"}" : "";

			openid = userData.Keys.Contains ("gameOpenid") ? userData ["gameOpenid"].ToString () : "";
			openkey = userData.Keys.Contains ("gameOpenkey") ?userData ["gameOpenkey"].ToString () : "";
			pf = userData.Keys.Contains ("gamepf") ? userData ["gamepf"].ToString () : "";
			Debug.Log (string.Format("openid={0},pf={1}",openid,pf));
			Debug.Log ("Unity==Channel==OnSDKLoginSuccess ChannelUserID=" + ChannelUserID);
			AppLogin ();
		}
			
		public override void OnSDKLoginFailed (string data)
		{
			base.OnSDKLoginFailed (data);
			Debug.Log ("Unity==Channel==OnSDKLoginFailed : " + data);
			// LoginMessage is cleared after the base failure handling has run.
			this.LoginMessage = null;
		}
			
		public override void OnLogout (string data)
		{
			base.OnLogout (data);
		}
			
		public override void OnSwitchAccount (string data)
		{
			base.OnSwitchAccount (data);
			// Only the listed scenes get cleanup and a return to Login. Their Disconnect calls are
			// unguarded, so the servers are expected to exist.
			string scenekey = Application.loadedLevelName;
			if (scenekey == "Lobby") {
				LobbyManager.Instance.Server.Disconnect ();
				LobbyManager.Instance.RoomServer.Disconnect ();
				AnnounceManager.Instance.ClearAll ();
				ChannelManager.CurrentScript.StartCoroutine (SceneManager.LoadingToScene ("Login", SceneResource.LoginSceneBundleList, ChannelManager.CurrentScript, "Loading"));
			}
			if (scenekey == "Battle") {
				ControlManager.Instance.ControlEnabled = true;
				BattleGameManager.Instance.Server.Disconnect ();
				LoginManager.isInGameing = false;
				ChannelManager.CurrentScript.StartCoroutine (SceneManager.LoadingToScene ("Login", SceneResource.LoginSceneBundleList, ChannelManager.CurrentScript, "Loading"));
			}
			// Tutorial and loading scenes drop the lobby, room and battle connections and reset
			// the control and in-game flags.
			if (scenekey == "NewBieGuide" || scenekey == "NewBieLoading" || scenekey == "Loading") {
				LobbyManager.Instance.Server.Disconnect ();
				LobbyManager.Instance.RoomServer.Disconnect ();
				BattleGameManager.Instance.Server.Disconnect ();
				LoginManager.isInGameing = false;
				ControlManager.Instance.ControlEnabled = true;
				BattleGameManager.Instance.Server.Disconnect ();
				ChannelManager.CurrentScript.StartCoroutine (SceneManager.LoadingToScene ("Login", SceneResource.LoginSceneBundleList, ChannelManager.CurrentScript, "Loading"));
			}
		}
	}
}
