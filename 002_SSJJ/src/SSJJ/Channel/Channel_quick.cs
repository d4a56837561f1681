/*
 * Channel whose ID comes from a value read through the Activity's getMetaData method and whose
 * login runs through a native SDK. The constructor reads "channel_id" through the cached current
 * Activity, and Login sends "Login"; OnSDKLoginSuccess then maps uid, name and state onto the user
 * fields and calls AppLogin. OnLoginSucc reports the chosen server and the lobby user's role data
 * back to the SDK as a JSON string. OnLogout and OnSwitchAccount tear down the current scene's
 * connections and return to the Login scene.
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
    /// QUICK渠道定制化
    /// </summary>
    public class Channel_quick : Channel
    {
        /// <summary>
        /// Lazily fetches UnityPlayer.currentActivity on first use and caches it in a static field,
        /// so every instance shares the same Java object.
        /// </summary>
        public static AndroidJavaObject JavaObject
        {
            get
            {
                if (javaObject == null)
                {
                    //获取AndroidJavaClass对象  
                    AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                    javaObject = jc.GetStatic<AndroidJavaObject>("currentActivity");
                }
                return javaObject;
            }
        }
        private static AndroidJavaObject javaObject = null;

        public Channel_quick(int chanelID_child)
        {
            // Reading the metadata calls into Java, so construction depends on JavaObject
            // resolving the Activity.
            string channel_id_str = GetMetaData("channel_id");
            Debug.Log("channel_id_str==name==" + channel_id_str);
            // The literal "{{$channel_id}}" selects ID 24. Any other value is parsed as an
            // integer, so "37" gives 37, and int.Parse throws FormatException on text that is not
            // a number.
            if (channel_id_str.Equals("{{$channel_id}}"))
            {
                ChannelID = 24;                            //debug渠道
            }
            else
            {
                ChannelID = int.Parse(channel_id_str);      //子渠道
            }
            hasExitWindow = true;
        }

        public string GetMetaData(string name)
        {
            Debug.Log("name===away==002==" + name);
            // Calls the Activity's getMetaData method with the key and returns its string result.
            return JavaObject.Call<string>("getMetaData", name);
        }
        public override void Login(int serverID, string account = null, string ChannelUserNickName = null)
        {
            base.Login(serverID, account);
            Debug.Log("Channel_quick===Login");
            // No account is stored here. The user fields arrive in OnSDKLoginSuccess, which then
            // calls AppLogin.
            SendSDKMessage("Login", "");
        }

        public override void OnSDKLoginSuccess(string data)
        {
            base.OnSDKLoginSuccess(data);
            JsonData userData = JsonMapper.ToObject(data);
            // Missing keys give empty strings. The state value is wrapped as {"state":"<value>"},
            // so state s1 gives {"state":"s1"}.
            ChannelUserID = userData.Keys.Contains("uid") ? userData["uid"].ToString() : "";
            ChannelUserName = userData.Keys.Contains("name") ? userData["name"].ToString() : "";
            ChannelUserToken = userData.Keys.Contains("state") ? "{\"state\":\"" + userData["state"].ToString() + "\"}" : "";

            AppLogin();
        }

        public override void OnLoginSucc(bool isCreateChar = false)
        {
            string sid = "";
            string serverID = "";
            string servname = "";
			Loader.Model.Server _myServerInfo = null;
            // The server fields stay empty unless a status with at least one server exists and
            // ChannelGlobalServerID is not -1. That ID is then used directly as the array index.
            if (AppManager.Status != null && AppManager.Status.servers!= null && AppManager.Status.servers.Length > 0 && ChannelGlobalServerID != -1)
            {
                _myServerInfo = AppManager.Status.servers[ChannelGlobalServerID];
                serverID = _myServerInfo.id.ToString();
                sid = _myServerInfo.sid.ToString();
                servname = _myServerInfo.name.ToString();
            }
            // An empty sid or server name is only logged; the upload still goes ahead.
            if (sid.Length == 0 || servname.Length == 0)
                Debug.Log("on OnLoginSucc quick sid name is null : ");

            string ServerID_str = serverID;

            string ServerName_str = servname;

            // Role name, IDs, level, balance and creation time come from
            // LobbyManager.Instance.userInfo, so it must be filled before this runs.
            string GameRoleName_str = LobbyManager.Instance.userInfo.playerName;

            long GameRoleID_long = LobbyManager.Instance.userInfo.characterId;

            int GameUserLevel_long = LobbyManager.Instance.userInfo.lv;

            // The literal values in this block are fixed constants sent for every player, not read
            // from the player's data.
            int VipLevel_int = 1;

            int GameBalance_int = LobbyManager.Instance.userInfo.gp;

            string PartyName_str = "生死狙击";

            long RoleCreateTime_long =	LobbyManager.Instance.userInfo.regTime;

            int PartyId_int = 1;

            string GameRoleGender_str = "男";

            int GameRolePower_int = 1;

            int PartyRoleId_int = LobbyManager.Instance.userInfo.userId;

            string PartyRoleName_str = LobbyManager.Instance.userInfo.playerName;

            int ProfessionId_int = 1;

            string Profession_str = "无";

            string Friendlist_str = "无";

            // bool.ToString gives "True" or "False", and that text is what the SDK receives.
            string isCreateCharInfo_str = isCreateChar.ToString();

            // Every value, numeric ones included, is written as a quoted JSON string, so level 12
            // becomes "GameUserLevel":"12". The keys appear in this fixed order.
            string extension = "{\"ServerID\":\"" + ServerID_str 
                + "\",\"ServerName\":\""+ ServerName_str
                +"\",\"GameRoleName\":\"" + GameRoleName_str 
                + "\",\"GameRoleID\":\"" + GameRoleID_long.ToString()
                +"\",\"GameUserLevel\":\"" + GameUserLevel_long 
                +"\",\"VipLevel\":\"" + VipLevel_int 
                +"\",\"GameBalance\":\"" + GameBalance_int.ToString() 
                +"\",\"PartyName\":\"" + PartyName_str 
                +"\",\"RoleCreateTime\":\"" +RoleCreateTime_long.ToString() 
                +"\",\"PartyId\":\"" + PartyId_int.ToString() 
                +"\",\"GameRoleGender\":\"" + GameRoleGender_str 
                +"\",\"GameRolePower\":\"" + GameRolePower_int.ToString() 
                +"\",\"PartyRoleId\":\"" + PartyRoleId_int.ToString() 
                +"\",\"PartyRoleName\":\"" + PartyRoleName_str 
                +"\",\"ProfessionId\":\"" + ProfessionId_int.ToString() 
                +"\",\"Profession\":\"" + Profession_str 
                +"\",\"Friendlist\":\"" + Friendlist_str 
                +"\",\"isCreateCharInfo\":\"" + isCreateCharInfo_str + "\"}";

            Debug.Log("on OnLoginSucc quick  : " + extension);

            // The finished string goes to the SDK as the "UploadUserInfo" message.
            SendSDKMessage("UploadUserInfo", extension);
        }

        public override void OnSDKLoginFailed(string data)
        {
            base.OnSDKLoginFailed(data);
            // LoginMessage is cleared after the base failure handling has run.
            this.LoginMessage = null;
        }

        public override void OnLogout(string data)
        {
            base.OnLogout(data);
            // Only Lobby, Battle and the tutorial and loading scenes get cleanup, and each server
            // is null-checked before Disconnect.
            string scenekey = Application.loadedLevelName;

            if (scenekey == "Lobby")
            {

				if(LobbyManager.Instance.Server != null)
                    LobbyManager.Instance.Server.Disconnect();
				if(LobbyManager.Instance.RoomServer != null)
                    LobbyManager.Instance.RoomServer.Disconnect();
                AnnounceManager.Instance.ClearAll();
                ChannelManager.CurrentScript.StartCoroutine(SceneManager.LoadingToScene("Login", SceneResource.LoginSceneBundleList, ChannelManager.CurrentScript, "Loading"));
            }
            if (scenekey == "Battle")
            {
                ControlManager.Instance.ControlEnabled = true;
				if(BattleGameManager.Instance.Server != null)
                    BattleGameManager.Instance.Server.Disconnect();
                LoginManager.isInGameing = false;
                ChannelManager.CurrentScript.StartCoroutine(SceneManager.LoadingToScene("Login", SceneResource.LoginSceneBundleList, ChannelManager.CurrentScript, "Loading"));
            }

            // These scenes only drop the lobby and room connections before loading Login through
            // the Loading scene.
            if (scenekey == "NewBieGuide" || scenekey == "NewBieLoading" || scenekey == "Loading")
            {
				if(LobbyManager.Instance.Server != null)
                    LobbyManager.Instance.Server.Disconnect();
				if(LobbyManager.Instance.RoomServer != null)
                   LobbyManager.Instance.RoomServer.Disconnect();
                ChannelManager.CurrentScript.StartCoroutine(SceneManager.LoadingToScene("Login", SceneResource.LoginSceneBundleList, ChannelManager.CurrentScript, "Loading"));
            }
        }
        public override void OnSwitchAccount(string data)
        {
            base.OnSwitchAccount(data);
            // This uses the same scene split as OnLogout but without null checks, so each server
            // is expected to exist here.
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

            // Unlike OnLogout, this branch also drops the battle connection and resets the control
            // and in-game flags.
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
