/*
 * Hands the whole parameter list to the mastery proxy's onStudyMastery. Nothing else happens when
 * the packet carries APC data.
 */
using SSJJ.UI;
using common.net;
using SSJJ.Model;
using SSJJ.Manager;
using SSJJ.Packet;

namespace SSJJ.Packet.Handler
{
    public class onStudyMastery : TcpPacketHandler
    {

        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
			if (apc != null)
			{
                LobbyManager.Instance.masteryPoxy.onStudyMastery(apc.parameters);
			}
        }

    }
}
