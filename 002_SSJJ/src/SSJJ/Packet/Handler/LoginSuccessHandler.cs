/*
 * Completes login in this order. It saves the chosen server's id, sid and name to user data. It
 * installs the returned UserInfo and its token in the lobby and marks login as succeeded. It
 * raises LoginSuccess with the player name. Finally it sends a stat event and the KFLogin SDK
 * message.
 */
using SSJJ.UI;
using common.net;
using SSJJ.Model;
using SSJJ.Login;
using SSJJ.Packet;

using SSJJ.Manager;
using SSJJ.Channel;
using Loader;
using Loader.Model;

namespace SSJJ.Packet.Handler
{
    public class LoginSuccessHandler : TcpPacketHandler
    {

        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
			if (apc != null)
			{



				int currentServer = SSJJ.Login.LoginScene.Instance.globalServerID;

				Loader.Model.Server server = null;

				// A negative global server id skips the server lookup and the save, leaving the
				// stored server data as it was.
				if (currentServer >=0)
				{
					server = Loader.AppManager.Status.servers[currentServer];
					
					UserDataManager.SetUserData("ServerID_hide", server.id.ToString());
					UserDataManager.SetUserData("ServerID_text", server.sid.ToString());
					UserDataManager.SetUserData("ServerName_text", server.name.ToString());

					UserDataManager.Save();
				}


                UnityEngine.Debug.Log("LoginSuccessHandler");
			   	// The user info is installed before updateStorageByType, LoginSucceed and the
			   	// event, so every later step and listener sees the new user.
			   	LobbyManager.Instance.userInfo = apc.parameters[0] as UserInfo;
				LobbyManager.Instance.token = (apc.parameters[0] as UserInfo).token;
				LobbyManager.Instance.userInfo.updateStorageByType();
                LoginManager.LoginSucceed = true;
				EventManager.Instance.RaiseEvent("LoginSuccess", LobbyManager.Instance.userInfo.playerName);

                AnalyzeManager.SendStatEvent(84, null, false, null, null);
                ChannelManager.CurrentChannel.SendSDKMessage("KFLogin", ChannelManager.CurrentChannel.KFUserData);
            }
        }
    }
}
