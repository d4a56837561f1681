/*
 * Handles the create-character reply by storing the returned user info when the status is 1. Then,
 * for every status, it announces the status and sends the KFLogin SDK message.
 */
using System;
using common.net;
using SSJJ.Model;
using SSJJ.Login;
using SSJJ.Packet;

using SSJJ.Manager;
using SSJJ.Channel;

namespace SSJJ.Packet.Handler
{
    public class callBackCreateCharacterHandler : TcpPacketHandler
    {

        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                int status = Convert.ToInt16(apc.parameters[0]);
                // Only status 1 reads a UserInfo from index 1 and updates its storage. Other
                // statuses leave the lobby's current userInfo untouched.
                if (status == 1)
                {
                    LobbyManager.Instance.userInfo = apc.parameters[1] as UserInfo;
                    LobbyManager.Instance.userInfo.updateStorageByType();
                }
                EventManager.Instance.RaiseEvent("callBackCreateCharacter", status);
                ChannelManager.CurrentChannel.SendSDKMessage("KFLogin", ChannelManager.CurrentChannel.KFUserData);
            }
        }
    }
}
