/*
 * Room and lobby handlers that decode positional APC parameters and then either update
 * LobbyManager's room state or repackage values for EventManager listeners. Handlers that change
 * state do so before raising their event, so listeners read the updated RoomInfo, user list or
 * report list. Several rebuild the parameters into a new ArrayList with converted types, which
 * fixes the order listeners index into. Every handler here does nothing when the packet has no
 * APC.
 */
using System;
using SSJJ.Event;
using SSJJ.Manager;
using SSJJ.Model;
using common.net;
using System.Collections;

namespace SSJJ.Packet.Handler
{
    /// <summary>
    /// Replaces the whole room user list with the first APC parameter, then raises
    /// callBackChangeTeam, the same event changeTeamHandler raises after a single user moves.
    /// </summary>
    public class callBackChangeTeamCountryHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                ArrayList users = apc.parameters[0] as ArrayList;
                LobbyManager.Instance.SetRoomUserList(users);
                EventManager.Instance.RaiseEvent("callBackChangeTeam");
            }
        }
    }



    /// <summary>
    /// Repackages a deletion as an int and a long. For example, parameters 3 and 12345 become an
    /// ArrayList holding 3 and 12345L.
    /// </summary>
    public class DeleteRoomHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                ArrayList del = new ArrayList();
                // The (int) cast is an unboxing cast, so parameter 0 must be a boxed int;
                // Convert.ToInt64 on parameter 1 accepts any numeric type.
                del.Add((int)apc.parameters[0]);
                del.Add(Convert.ToInt64(apc.parameters[1]));
                EventManager.Instance.RaiseEvent("callBackDeleteRoom", del);
            }

        }
    }
    /// <summary>
    /// Rebuilds the add-room notice as an int, a ClientRoom and an int, in parameter order; a
    /// second parameter that is not a ClientRoom is stored as null.
    /// </summary>
    public class AddRoomHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                ArrayList add = new ArrayList();
                add.Add((int)apc.parameters[0]);
                add.Add(apc.parameters[1] as ClientRoom);
                add.Add((int)apc.parameters[2]);
                EventManager.Instance.RaiseEvent("callAddRoom", add);
            }

        }
    }
    /// <summary>
    /// Forwards parameter 0 to onRefreshRoomStatus without touching LobbyManager, unlike
    /// RefreshRoomStatusHandler, which also writes RoomInfo.status.
    /// </summary>
    public class onRefreshRoomStatusHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                ArrayList refresh = new ArrayList();
                EventManager.Instance.RaiseEvent("onRefreshRoomStatus", apc.parameters[0]);
            }

        }
    }
    /// <summary>
    /// Forwards parameter 0, without a cast, as the onMatchGlobalRoom argument.
    /// </summary>
    public class onMatchGlobalRoomHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                ArrayList match = new ArrayList();
                EventManager.Instance.RaiseEvent("onMatchGlobalRoom", apc.parameters[0]);
            }

        }
    }
    /// <summary>
    /// Uses the same int, ClientRoom, int packing as AddRoomHandler but raises callBackChangeRoom,
    /// so listeners index both events the same way.
    /// </summary>
    public class ChangeRoomDataHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                ArrayList change = new ArrayList();
                change.Add((int)apc.parameters[0]);
                change.Add(apc.parameters[1] as ClientRoom);
                change.Add((int)apc.parameters[2]);
                EventManager.Instance.RaiseEvent("callBackChangeRoom", change);
            }

        }
    }
    /// <summary>
    /// Resets the local room state before raising callBackLeaveRoom; the contents of the APC are
    /// not read.
    /// </summary>
    public class LeaveRoomHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                // RoomInfo and roomUser are set to null, while the two collections are cleared in
                // place, so any other holder of those collection references also sees them empty.
                LobbyManager.Instance.RoomInfo = null;
                LobbyManager.Instance.roomUser = null;
                LobbyManager.Instance.heroWeapData.Clear();
                LobbyManager.Instance.RoomUserList.Clear();
                EventManager.Instance.RaiseEvent("callBackLeaveRoom");
            }
        }
    }
    /// <summary>
    /// Performs the same four resets as LeaveRoomHandler but raises callBackWasKickedRoom, so
    /// listeners can tell the two cases apart.
    /// </summary>
    public class WasKickedRoomHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                LobbyManager.Instance.RoomInfo = null;
                LobbyManager.Instance.roomUser = null;
                LobbyManager.Instance.heroWeapData.Clear();
                LobbyManager.Instance.RoomUserList.Clear();
                EventManager.Instance.RaiseEvent("callBackWasKickedRoom");
            }
        }
    }
    /// <summary>
    /// Parameter 0 is the user id and parameter 1 the room id, both converted to long; userLeavRoom
    /// takes them in the reverse order, room id first.
    /// </summary>
    public class UserLeaveHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                long userId = Convert.ToInt64(apc.parameters[0]);
                long roomId = Convert.ToInt64(apc.parameters[1]);
                LobbyManager.Instance.userLeavRoom(roomId, userId);
                EventManager.Instance.RaiseEvent("callBackUserLeave", roomId);
            }
        }
    }
    /// <summary>
    /// Passes parameter 0 to callBackRefreshUserHeroWeapon without storing it;
    /// LobbyManager.heroWeapData is not updated here.
    /// </summary>
    public class UserHeroWeaponHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                EventManager.Instance.RaiseEvent("callBackRefreshUserHeroWeapon", apc.parameters[0]);
            }
        }
    }
    /// <summary>
    /// Raises callBackRoomBlackUser with no argument; the APC only decides whether the event fires.
    /// </summary>
    public class RoomBlackUserHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                EventManager.Instance.RaiseEvent("callBackRoomBlackUser");
            }
        }
    }
    /// <summary>
    /// Raises the argument-less callBackRoomFull event when an APC is present.
    /// </summary>
    public class callBackRoomFullHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                EventManager.Instance.RaiseEvent("callBackRoomFull");
            }
        }
    }
    /// <summary>
    /// callBackUserJoin fires only when LobbyManager.userJoinRoom returns true, so a join the lobby
    /// rejects reaches no listener.
    /// </summary>
    public class UserJoinHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                ClientRoomUser user = apc.parameters[0] as ClientRoomUser;
                if (LobbyManager.Instance.userJoinRoom(user))
                    EventManager.Instance.RaiseEvent("callBackUserJoin", user);
            }
        }
    }
    /// <summary>
    /// Stores parameter 0 as the current RoomInfo, then raises callBackRefreshCurrentRoom with a
    /// one-element ArrayList that holds that room, not the room itself.
    /// </summary>
    public class RefreshCurrentRoomHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                RoomInfo room = apc.parameters[0] as RoomInfo;
                LobbyManager.Instance.RoomInfo = room;
                ArrayList values = new ArrayList();
                values.Add(room);
                EventManager.Instance.RaiseEvent("callBackRefreshCurrentRoom", values);
            }
        }
    }

    /// <summary>
    /// Moves one user. Parameter 0 is converted to a long, while parameters 1 and 2 are unboxed, so
    /// they must be a boxed int and a boxed bool.
    /// </summary>
    public class changeTeamHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                long userId = Convert.ToInt64(apc.parameters[0]);
                int num = (int)apc.parameters[1];
                bool isBot = (bool)apc.parameters[2];
                LobbyManager.Instance.userChangeTeam(userId, num, isBot);
                EventManager.Instance.RaiseEvent("callBackChangeTeam");
            }
        }
    }

    /// <summary>
    /// Passes the parameter-0 list to updateUsersStatusArray with RoomUserStatus.Ready and true,
    /// then raises ReadyUsersStatus with no argument.
    /// </summary>
    public class RefreshReadyUserHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                LobbyManager.Instance.updateUsersStatusArray(apc.parameters[0] as ArrayList, RoomUserStatus.Ready, true);
                EventManager.Instance.RaiseEvent("ReadyUsersStatus");
            }
        }
    }

    /// <summary>
    /// Writes parameter 0 into RoomInfo.status, which requires LobbyManager.RoomInfo to be set
    /// already. It then announces the status twice: first on EventDispatcher as RoomStateChange,
    /// then on EventManager as RefreshRoomStatus.
    /// </summary>
    public class RefreshRoomStatusHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                int status = (int)apc.parameters[0];
                LobbyManager.Instance.RoomInfo.status = status;
                EventDispatcher.TriggerEvent(EventsConst.RoomEvent.RoomStateChange, status);
                EventManager.Instance.RaiseEvent("RefreshRoomStatus", LobbyManager.Instance.RoomInfo.status);
            }
        }
    }

    /// <summary>
    /// Converts four positional parameters to long, short, bool and int for updateUsersStatus, then
    /// forwards the unconverted APC to RefreshUserStatus listeners.
    /// </summary>
    public class RefreshUserStatusHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                LobbyManager.Instance.updateUsersStatus(Convert.ToInt64(apc.parameters[0]),
                    Convert.ToInt16(apc.parameters[1]), Convert.ToBoolean(apc.parameters[2]), Convert.ToInt32(apc.parameters[3]));
                EventManager.Instance.RaiseEvent("RefreshUserStatus", apc);
            }
        }
    }

    /// <summary>
    /// Mirrors RefreshReadyUserHandler: the same list call with RoomUserStatus.NoReady and false,
    /// followed by the argument-less RefreshUserEndGame event.
    /// </summary>
    public class RefreshUserEndGameHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                LobbyManager.Instance.updateUsersStatusArray(apc.parameters[0] as ArrayList, RoomUserStatus.NoReady, false);
                EventManager.Instance.RaiseEvent("RefreshUserEndGame");
            }
        }
    }

    /// <summary>
    /// Forwards parameter 0, without a cast, as the callBackStartGameFail argument.
    /// </summary>
    public class callBackStartGameFailHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                EventManager.Instance.RaiseEvent("callBackStartGameFail", apc.parameters[0]);
            }
        }
    }
    public class OnStartGameHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                EventManager.Instance.RaiseEvent("callbackStartGame", apc);
            }
        }
    }
    /// <summary>
    /// Parameter 0 becomes curBattleReport, and the remaining parameters are appended as
    /// ClientBattleReport entries to BattleReportList, which is not cleared here.
    /// </summary>
    public class onCallBackBattleEnd : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                ClientBattleReport report = apc.parameters[0] as ClientBattleReport;
                LobbyManager.Instance.curBattleReport = report;
                // RemoveAt(0) changes the APC's own parameter list so the loop skips the current
                // report. For example, with parameters A, B and C, A becomes curBattleReport and B
                // and C are appended.
                apc.parameters.RemoveAt(0);
                foreach (object o in apc.parameters)
                {
                    LobbyManager.Instance.BattleReportList.Add(o as ClientBattleReport);
                }
                // Titles are created and reports sorted only after the list is filled, using the
                // first report's raceType and type; a raceType of 2003 also sorts the bot reports.
                LobbyManager.Instance.createUserTitle();
                LobbyManager.Instance.SortUserReport(report.roomData.raceType, report.type);
                if (report.roomData.raceType == 2003)
                {
                    LobbyManager.Instance.SortBotReport(report.roomData.raceType, report.type);
                }
                EventManager.Instance.RaiseEvent("callbackBattleEnd", report);
            }
        }
    }
    /// <summary>
    /// Receives the packet and checks for an APC but takes no action; the next handler is the same.
    /// </summary>
    public class onChangeOnlineTimeHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
            }
        }
    }
    public class onChangeSignInOnlineTimeHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {

            }
        }
    }

    /// <summary>
    /// Passes the whole APC to listeners under the event name onUpdateBagDamaged, which differs
    /// from the class name.
    /// </summary>
    public class onUpdateDamagedHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                EventManager.Instance.RaiseEvent("onUpdateBagDamaged", apc);
            }
        }
    }
    /// <summary>
    /// Unboxes the first three parameters as int into a new ArrayList for FastJoinRoomIsFail; for
    /// example, parameters 1, 2 and 3 arrive as an ArrayList of 1, 2 and 3.
    /// </summary>
    public class FastJoinRoomIsFailHander : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                ArrayList quickInfo = new ArrayList();
                quickInfo.Add((int)apc.parameters[0]);
                quickInfo.Add((int)apc.parameters[1]);
                quickInfo.Add((int)apc.parameters[2]);

                EventManager.Instance.RaiseEvent("FastJoinRoomIsFail", quickInfo);
            }
        }
    }
    /// <summary>
    /// Unlike most handlers in this file, passes the entire parameters list rather than one element
    /// to onChannelAvaliable.
    /// </summary>
    public class onChannelAvaliable : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                
                EventManager.Instance.RaiseEvent("onChannelAvaliable", apc.parameters);
            }
        }
    }
}
