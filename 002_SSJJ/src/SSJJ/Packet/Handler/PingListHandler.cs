/*
 * Finds the local player's entry in the server's ping list and copies its ping into
 * MyPlayerManager.
 */
using SSJJ.Data;
using SSJJ.Manager;

namespace SSJJ.Packet.Handler
{
    public class PingListHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            var data = packet.GetAPCData("PingListData") as PingListData;            
			// An ID of 0 means there is no local entity, and the list is then skipped.
			int myId = (MyPlayerManager.Instance.MyEntity!=null)?MyPlayerManager.Instance.MyEntity.ID:0;
            if (data != null && myId!=0)
            {
                foreach (var each in data.List)
                {
					if (each.Id == myId)
						MyPlayerManager.Instance.MyPing = each.Ping;
                }
            }
        }
    }
}
