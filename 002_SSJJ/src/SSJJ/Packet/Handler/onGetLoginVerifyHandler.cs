/*
 * Forwards parameter 0 to onGetLoginVerify listeners as a string, or as null if it is not a
 * string.
 */
using SSJJ.Manager;
using common.net;

namespace SSJJ.Packet.Handler
{
    public class onGetLoginVerifyHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apcData = packet.GetAPCData();
            if (null != apcData)
            {
                EventManager.Instance.RaiseEvent("onGetLoginVerify", apcData.parameters[0] as string);
            }
        }
    }

}
