/*
 * Raises onShowLogRecentBattleBean with the first parameter as received. The battle entries are
 * not read or stored here.
 */
using SSJJ.UI;
using common.net;
using SSJJ.Model;
using SSJJ.Manager;
using SSJJ.Packet;

namespace SSJJ.Packet.Handler
{
    public class onShowLogRecentBattleBean: TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                EventManager.Instance.RaiseEvent("onShowLogRecentBattleBean", apc.parameters[0]);
            }
        }
    }
} 
