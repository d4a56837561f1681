/*
 * Applies the result of a make-up sign-in: on success it bumps the total and award-day counters
 * and records the day, and in every case it passes the raw parameters to listeners.
 */
using SSJJ.Manager;
using SSJJ.Model;
using common.net;
using System.Collections;

namespace SSJJ.Packet.Handler
{
    public class onResignInPerDay : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apcData = packet.GetAPCData();
            if (null != apcData)
            {
                ArrayList parameters = apcData.parameters;
                int callBackCode = (int)parameters[0];

                // Code 1 means success; parameter 2 is appended to reSignInList as it arrives, and
                // reFreshData runs after all three changes.
                if (callBackCode == 1)
                {
                    LobbyManager.Instance.signInProxy.signinInfo.totalCount++;
                    LobbyManager.Instance.signInProxy.signinInfo.signGiftStatusBean.awardDayCount++;

                    LobbyManager.Instance.signInProxy.signinInfo.reSignInList.Add(parameters[2]);

                    LobbyManager.Instance.signInProxy.reFreshData();
                }

                // Raised for failures too, so listeners must check parameters[0] themselves.
                EventManager.Instance.RaiseEvent("onResignInPerDay", parameters);
            }
        }


    }

}
