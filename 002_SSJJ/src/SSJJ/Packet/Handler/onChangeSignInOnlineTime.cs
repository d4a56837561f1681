/*
 * Overwrites the sign-in online time with the integer in parameter 0 of the packet and raises no
 * event.
 */
using common.net;
using SSJJ.Manager;

namespace SSJJ.Packet.Handler
{
    public class onChangeSignInOnlineTime : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apcData = packet.GetAPCData();
            if (null != apcData)
            {
                LobbyManager.Instance.signInProxy.signinInfo.onlineTime = (int)apcData.parameters[0];
            }
        }
    }

}
