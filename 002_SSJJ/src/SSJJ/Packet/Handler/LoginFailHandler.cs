/*
 * Turns a login-failure packet into the OnloginFail event with the first APC parameter as the
 * result code, then has LobbyManager check the loading scene state.
 */
using SSJJ.Manager;
using SSJJ.Utility;
using common.net;
using System;

namespace SSJJ.Packet.Handler
{
    public class LoginFailHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC loginFailApc = packet.GetAPCData();
            if (null != loginFailApc)
            {
                // Convert.ToInt16 throws OverflowException for values outside -32768..32767.
                int result=Convert.ToInt16(loginFailApc.parameters[0]);
                EventManager.Instance.RaiseEvent("OnloginFail",result);
                LobbyManager.Instance.CheckLoadingSceneState();
            }
        }
    }
}
