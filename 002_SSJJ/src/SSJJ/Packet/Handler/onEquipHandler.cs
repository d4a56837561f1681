/*
 * Applies an equip result whose parameters hold the slot, the item id as a double and a result
 * code.
 */
using SSJJ.Manager;
using SSJJ.Utility;
using common.net;

namespace SSJJ.Packet.Handler
{
	public class onEquipHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
			APC apc=packet.GetAPCData();
			if(apc!=null)
			{
				int pos=(int)apc.parameters[0];
				double itemid=(double)apc.parameters[1];
                int ret = (int)apc.parameters[2];
                // Only a result of 1 updates LobbyManager and raises onEquip; the id is truncated
                // to long, so 1234.0 becomes 1234.
                if (ret == 1)
                {
                    LobbyManager.Instance.onEquip(pos, (long)itemid);
                    EventManager.Instance.RaiseEvent("onEquip");
                }
                else
                    UnityEngine.Debug.LogError("equip error,failed");
				
			}
        }
    }
}
