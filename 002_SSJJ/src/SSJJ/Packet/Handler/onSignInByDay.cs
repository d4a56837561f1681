/*
 * Passes the whole parameter list to onSignInByDay listeners and only then refreshes the sign-in
 * proxy, so listeners run before reFreshData.
 */
using SSJJ.Manager;
using SSJJ.Model;
using common.net;
using System.Collections;

namespace SSJJ.Packet.Handler
{
    public class onSignInByDay : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apcData = packet.GetAPCData();
            if (null != apcData)
            {
                ArrayList parameters = apcData.parameters;
                EventManager.Instance.RaiseEvent("onSignInByDay", parameters);
                LobbyManager.Instance.signInProxy.reFreshData();
            }

        }


    }

}
