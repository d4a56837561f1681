/*
 * Forwards the string in parameter 0 to onShowGiftForEverySignIn listeners, passing null if that
 * parameter is not a string.
 */
using SSJJ.Manager;
using SSJJ.Model;
using common.net;

namespace SSJJ.Packet.Handler
{
    public class onShowGiftForEverySignIn : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apcData = packet.GetAPCData();
            if (null != apcData)
            {
                string goodStr = apcData.parameters[0] as string;
                EventManager.Instance.RaiseEvent("onShowGiftForEverySignIn", goodStr);
            }

        }


    }

}
