/*
 * Adds the returned character to the friend proxy as a temporary user. It then raises
 * callBackGetCommonCharInfo with the integer that addTempUser returns, not with the raw
 * parameters.
 */
using common.net;
using SSJJ.Model;
using SSJJ.Manager;
using SSJJ.Packet;
namespace SSJJ.Packet.Handler
{
    public class callBackGetCommonCharInfo : TcpPacketHandler
    {

        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                int isFriend = LobbyManager.Instance.friendProxy.addTempUser(apc.parameters);
                EventManager.Instance.RaiseEvent("callBackGetCommonCharInfo", isFriend);
            }
        }

    }
}
