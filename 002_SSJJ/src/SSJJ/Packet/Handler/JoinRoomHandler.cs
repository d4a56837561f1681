/*
 * Handles a join-room reply whose first APC parameter is a status code. Negative codes show a red
 * pop-up text from LanguageManager and leave lobby state unchanged. Non-negative codes store the
 * room and its user list in LobbyManager and then raise callBackJoinRoom.
 */
using System;
using System.Text;
using SSJJ.Event;
using SSJJ.Manager;
using SSJJ.Model;
using common.net;
using System.Collections;

namespace SSJJ.Packet.Handler
{
    public class JoinRoomHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                // Each check converts the code with Convert.ToInt32, so any boxed numeric type
                // works, not just int.
                if (Convert.ToInt32(apc.parameters[0]) < 0)
                {
                    if (Convert.ToInt32(apc.parameters[0]) == -5)
                    {
                        CommonManager.Instance.setPopWordYW(-50, 600);
                        CommonManager.Instance.popWord(Loader.LanguageManager.GetString(2488), "red");
                    }
                    else if (Convert.ToInt32(apc.parameters[0]) == -4)
                    {
                        CommonManager.Instance.setPopWordYW(-50, 600);
                        CommonManager.Instance.popWord(Loader.LanguageManager.GetString(2489), "red");
                    }
                    else if (Convert.ToInt32(apc.parameters[0]) == -2)
                    {
                        CommonManager.Instance.setPopWordYW(-50, 600);
                        CommonManager.Instance.popWord(Loader.LanguageManager.GetString(2082), "red");
                    }
                    else
                    {
                        // Any other negative code is appended to text 2490; for example, a code of
                        // -7 shows that text followed by -7.
                        CommonManager.Instance.setPopWordYW(-50, 600);
                        CommonManager.Instance.popWord(Loader.LanguageManager.GetString(2490) + Convert.ToInt32(apc.parameters[0]), "red");
                    }
                }
                else
                {
                    // The room and users are stored before the event is raised, so
                    // callBackJoinRoom listeners read the new RoomInfo and room user list.
                    RoomInfo room = apc.parameters[1] as RoomInfo;
                    ArrayList users = apc.parameters[2] as ArrayList;
                    LobbyManager.Instance.RoomInfo = room;
                    LobbyManager.Instance.SetRoomUserList(users);
                    EventManager.Instance.RaiseEvent("callBackJoinRoom");
                }
            }
        }
    }
}
