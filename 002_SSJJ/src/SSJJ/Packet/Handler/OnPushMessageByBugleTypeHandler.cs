/*
 * Adds a bugle message to the talk proxy from three parameters: an int type at index 0 and two
 * strings, which become null if they are not strings.
 */
using SSJJ.UI;
using common.net;
using SSJJ.Packet;
using SSJJ.Manager;
using SSJJ.Model;

namespace SSJJ.Packet.Handler
{
    public class onPushMessageByBugleTypeHandler : TcpPacketHandler
    {

        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {                
                LobbyManager.Instance.talkProxy.AddNewBugle((int)apc.parameters[0], apc.parameters[1] as string, apc.parameters[2] as string);
            }
        }
    }
}
