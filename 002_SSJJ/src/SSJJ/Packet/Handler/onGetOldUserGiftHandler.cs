/*
 * Reports an old-user gift claim: error code 1 sets oldUserState to 2, and the code is raised with
 * onGetOldUserGift in every case.
 */
using SSJJ.Manager;
using SSJJ.Utility;
using common.net;

namespace SSJJ.Packet.Handler
{
	public class onGetOldUserGiftHandler : TcpPacketHandler
	{
		public override void HandleTcpPacket (TcpPacket packet)
		{
			APC apc = packet.GetAPCData ();
			if (apc != null) {
				int errorCode=(int)apc.parameters[0];
				if(errorCode==1)
				   LobbyManager.Instance.oldUserState=2;
				//已领取
				EventManager.Instance.RaiseEvent ("onGetOldUserGift",errorCode);
			}
		}
	}
}
