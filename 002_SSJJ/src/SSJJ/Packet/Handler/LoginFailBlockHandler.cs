/*
 * Forwards a login-block notice as the OnloginFailBlock event, passing the APC parameter list
 * unchanged; packets without APC data raise nothing.
 */
using SSJJ.Manager;
using SSJJ.Utility;
using common.net;

namespace SSJJ.Packet.Handler
{
    public class LoginFailBlockHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC loginFailApc = packet.GetAPCData();
            if (null != loginFailApc)
            {
                EventManager.Instance.RaiseEvent("OnloginFailBlock",loginFailApc.parameters);
            }
        }
    }
}
