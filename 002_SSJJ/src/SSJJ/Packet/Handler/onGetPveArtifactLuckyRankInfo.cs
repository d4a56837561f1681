/*
 * Raises onGetPveArtifactLuckyRankInfo with the whole APC, whose first two parameters are expected
 * to be ArrayLists; listeners unpack both lists from the APC themselves.
 */
using SSJJ.Manager;
using SSJJ.Event;
using SSJJ.Model;
using common.net;
using System.Collections;

namespace SSJJ.Packet.Handler
{
    public class onGetPveArtifactLuckyRankInfo : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                ArrayList reports = apc.parameters[0] as ArrayList;
                ArrayList myreport = apc.parameters[1] as ArrayList;
                EventManager.Instance.RaiseEvent("onGetPveArtifactLuckyRankInfo", apc);
            }
        }
    }
}
