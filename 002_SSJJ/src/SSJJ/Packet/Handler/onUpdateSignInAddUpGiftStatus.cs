/*
 * Replaces the stored gift status with parameter 0 and raises onUpdateSignInAddUpGiftStatus with
 * the integer in parameter 1; the status is set first so listeners see the new one.
 */
using SSJJ.Manager;
using SSJJ.Model;
using common.net;

namespace SSJJ.Packet.Handler
{
    public class onUpdateSignInAddUpGiftStatus : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apcData = packet.GetAPCData();
            if (null != apcData)
            {
                LobbyManager.Instance.signInProxy.signinInfo.signGiftStatusBean = apcData.parameters[0] as SignGiftStatusBean;
                EventManager.Instance.RaiseEvent("onUpdateSignInAddUpGiftStatus", (int)apcData.parameters[1]);
            }

        }


    }

}
