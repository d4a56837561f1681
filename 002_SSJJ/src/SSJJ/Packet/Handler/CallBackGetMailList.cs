/*
 * Loads mail into the lobby mail proxy, then raises oncallbackGetMailList with no payload.
 */
using common.net;
using SSJJ.Model;
using SSJJ.Manager;
using System.Collections;
using SSJJ.Packet;
namespace SSJJ.Packet.Handler
{
    public class callbackGetMailList : TcpPacketHandler
    {

        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {

                int pageNo = int.Parse(apc.parameters[1].ToString());
                int readFlag = int.Parse(apc.parameters[2].ToString());
                // A read flag of 0 empties the stored list before the new entries go in, while any
                // other value keeps what is there. Indexes 1 and 2 must print as integers, or
                // int.Parse throws.
                if (readFlag == 0) {
                    LobbyManager.Instance.mailProxy.ClearMailList();
                }
                LobbyManager.Instance.mailProxy.setMailList(apc.parameters[0] as ArrayList);
                EventManager.Instance.RaiseEvent("oncallbackGetMailList", null);
            }
        }

    }
}
