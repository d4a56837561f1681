/*
 * Clears an item's selection by calling onSelectItem with 0 for the id in the first APC parameter,
 * then raises onUnSelectItem with that id.
 */
using SSJJ.Manager;
using SSJJ.Utility;
using common.net;

namespace SSJJ.Packet.Handler
{
	public class onUnSelectItemHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
			APC apc=packet.GetAPCData();
			if(apc!=null)
			{
				double itemid=(double)apc.parameters[0];
				LobbyManager.Instance.onSelectItem((long)itemid,0);
				EventManager.Instance.RaiseEvent("onUnSelectItem",(long)itemid);
			}
        }
    }
}
