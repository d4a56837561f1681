/*
 * Saves the expired-storage warning list from the first APC parameter into the warehouse proxy and
 * raises onStorageExpired; a parameter that is not an ArrayList arrives there as null.
 */
using SSJJ.Manager;
using SSJJ.Utility;
using common.net;
using System.Collections;

namespace SSJJ.Packet.Handler
{
	public class onStorageExpiredWarnHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
			APC apc=packet.GetAPCData();
			if(apc!=null)
			{
				LobbyManager.Instance.warehouseProxy.saveStorageExpiredWarn(apc.parameters[0] as ArrayList);
				EventManager.Instance.RaiseEvent ("onStorageExpired");
			}
        }
    }
}
