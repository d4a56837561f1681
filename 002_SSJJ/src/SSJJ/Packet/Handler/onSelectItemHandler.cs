/*
 * Marks the item whose id arrives as a double as selected by calling onSelectItem with 1, then
 * raises onSelectItem with the id as a long.
 */
using SSJJ.Manager;
using SSJJ.Utility;
using common.net;

namespace SSJJ.Packet.Handler
{
	public class onSelectItemHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
			APC apc=packet.GetAPCData();
			if(apc!=null)
			{
				 double itemid=(double)apc.parameters[0];
				LobbyManager.Instance.onSelectItem((long)itemid,1);
				EventManager.Instance.RaiseEvent("onSelectItem",(long)itemid);
			}
        }
    }
}
