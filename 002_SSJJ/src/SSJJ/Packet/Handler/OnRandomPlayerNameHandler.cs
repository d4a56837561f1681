/*
 * Raises onRandomPlayerName with the whole APC object, so listeners unpack the parameters
 * themselves.
 */
using SSJJ.UI;
using common.net;
using SSJJ.Model;
using SSJJ.Login;
using SSJJ.Packet;
using SSJJ.Manager;
namespace SSJJ.Packet.Handler
{
    public class onRandomPlayerNameHandler : TcpPacketHandler
    {

        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                EventManager.Instance.RaiseEvent("onRandomPlayerName", apc);
           }
        }
    }
}
