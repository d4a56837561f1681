/*
 * Unequips the item whose id arrives as a boxed double, truncated to long, then raises onUnequip
 * with no arguments.
 */
using SSJJ.Manager;
using SSJJ.Utility;
using common.net;

namespace SSJJ.Packet.Handler
{
	public class onUnequipHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
			APC apc=packet.GetAPCData();
			if(apc!=null)
			{
				double itemid=(double)apc.parameters[0];
				LobbyManager.Instance.onUnequip((long)itemid);
				EventManager.Instance.RaiseEvent("onUnequip");
			}
        }
    }
}
