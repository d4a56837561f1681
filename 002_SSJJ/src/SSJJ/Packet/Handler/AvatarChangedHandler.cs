/*
 * Reads the packet's APC and, if one is present, passes its parameters first to
 * LobbyManager.avatarChange and then to AvatarChanged listeners, so listeners run after the lobby
 * has been updated.
 */
using SSJJ.Data;
using SSJJ.Event;
using SSJJ.Manager;

namespace SSJJ.Packet.Handler
{
    class AvatarChangedHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            var _api = packet.GetAPCData();
            if (_api != null)
            {
                LobbyManager.Instance.avatarChange(_api.parameters);
                EventManager.Instance.RaiseEvent("AvatarChanged", _api.parameters);
            }
        }
    }
}
