/*
 * Replaces the stored sign-in data with the bean the server sends, then refreshes the sign-in
 * proxy and rechecks sign-in.
 */
using common.net;
using SSJJ.Manager;
using SSJJ.Model;
using UnityEngine;


namespace SSJJ.Packet.Handler
{
    public class onGetClientSignInBean : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apcData = packet.GetAPCData();
            if (null != apcData)
            {
                int callBackCode = (int)apcData.parameters[0];
                // Only code 1 is acted on; any other code leaves the old sign-in data untouched.
                if (callBackCode == 1)
                {
                    ClientSignInBean signInInfo = apcData.parameters[1] as ClientSignInBean;
                    // The bean is stored before reFreshData and CheckSignIn so both work from the
                    // new data.
                    LobbyManager.Instance.signInProxy.signinInfo = signInInfo;
                    LobbyManager.Instance.signInProxy.reFreshData();
                    LobbyManager.Instance.CheckSignIn();
                }
            }
        }


    }

}
