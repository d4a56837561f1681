/*
 * Passes the full APC parameter list to LobbyManager.addstorage, then raises onAddStorage with the
 * first parameter.
 */
using SSJJ.Manager;
using SSJJ.Utility;
using common.net;

namespace SSJJ.Packet.Handler
{
	public class onAddStorageHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
			APC apc=packet.GetAPCData();
			if(apc!=null)
			{
				LobbyManager.Instance.addstorage(apc.parameters);
				EventManager.Instance.RaiseEvent("onAddStorage",apc.parameters[0]);
			}
        }
    }
}
