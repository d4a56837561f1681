/*
 * Reply handlers for team requests. Each reads the packet's APC and does nothing when it is null.
 * Otherwise it does one of three things: stores a typed reply on LobbyManager's teamProxy, updates
 * that proxy when a result code equals 1, or passes the whole APC to EventManager under a team_
 * event name. Handlers that store data do so before raising their event, so listeners read the
 * fresh value from teamProxy. Parameters are read by fixed index, so every handler depends on the
 * order in which they were packed.
 */
using System;
using System.Collections;
using common.net;
using SSJJ.Model;
using SSJJ.Manager;

namespace SSJJ.Packet.Handler
{
    /// <summary>
    /// 获取军团信息回复
    /// </summary>
    public class GetTeamInfoHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            // A null APC skips the whole body, so neither the proxy nor any listener sees this
            // packet.
            if (apc != null)
            {
                // `as` yields null when parameters[0] is not a ClientTeamBean, and that null is
                // still stored on the proxy.
                ClientTeamBean teamBean = apc.parameters[0] as ClientTeamBean;

                // Stored before the event is raised, so team_showTeamInfo listeners take the bean
                // from teamProxy rather than from an event argument.
                LobbyManager.Instance.teamProxy.clientTeamBean = teamBean;

                EventManager.Instance.RaiseEvent("team_showTeamInfo");
            }
        }
    }

    public class GetTeamInfoByTeamIdHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                // Unlike GetTeamInfoHandler, the team data goes only into the event argument and
                // teamProxy is left unchanged.
                EventManager.Instance.RaiseEvent("team_showTeamInfoByTeamId", apc.parameters[0]);
            }
        }
    }

    /// <summary>
    /// 获取军团列表回复
    /// </summary>
    public class GetTeamListHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                ArrayList teamBeans = apc.parameters[0] as ArrayList;
                // These unboxing casts need values that were boxed as int exactly; any other boxed
                // type throws InvalidCastException before the event is raised.
                int curNum = (int)apc.parameters[1];
                int maxNum = (int)apc.parameters[2];

                // Listeners get one ArrayList in the fixed order list, current count, maximum
                // count, e.g. [beans, 12, 50], and must index it that way.
                ArrayList param = new ArrayList();
                param.Add(teamBeans);
                param.Add(curNum);
                param.Add(maxNum);
                EventManager.Instance.RaiseEvent("team_showTeamList", param);
            }
        }
    }

    /// <summary>
    /// 创建军团
    /// </summary>
    public class CreateTeam : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                // The entire APC is forwarded, so listeners unpack its parameters themselves.
                EventManager.Instance.RaiseEvent("team_onCreateTeam", apc);
            }
        }
    }
    public class GetUserExistTeamInfo : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                // Unboxing to Boolean throws InvalidCastException if parameters[0] holds anything
                // other than a boxed bool.
                Boolean isExistTeam = (Boolean)apc.parameters[0];
                EventManager.Instance.RaiseEvent("team_isUserExistTeam", isExistTeam);
            }
        }
    }
    /// <summary>
    /// 获得玩家军团信息回复
    /// </summary>
    public class GetTeamUserInfo : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                ClientTeamUserBean teamUserBean = apc.parameters[0] as ClientTeamUserBean;

                // Kept on teamProxy before the event fires, so team_showTeamUserInfo listeners
                // read it from there.
                LobbyManager.Instance.teamProxy.clientTeamUserBean = teamUserBean;

                EventManager.Instance.RaiseEvent("team_showTeamUserInfo");
            }
        }
    }

    /// <summary>
    /// 获取军团人员信息回复
    /// </summary>
    public class GetTeamMember : TcpPacketHandler
    {

        /// <summary>
        /// 访问成功将返回的数据进行处理
        /// </summary>
        /// <param name="packet"></param>
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                // A first parameter of another type gives null here, and that null is passed
                // straight to InitMemberList.
                ArrayList teamMemberBeans = apc.parameters[0] as ArrayList;

                // The member list is built before the event, so team_showTeamMemberInfo listeners
                // see the new members.
                LobbyManager.Instance.teamProxy.InitMemberList(teamMemberBeans);

                EventManager.Instance.RaiseEvent("team_showTeamMemberInfo");
            }
        }
    }

    /// <summary>
    /// 修改公告回复
    /// </summary>
    public class ChangeTeamNotice : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                // Only a result of 1 updates the proxy; any other value, e.g. 0, leaves teamProxy
                // unchanged and raises no event at all.
                int result = (int)apc.parameters[0];
                if (result == 1)
                {
                    LobbyManager.Instance.teamProxy.UpdateNotice();
                }
                
            }
        }
    }

    /// <summary>
    /// 修改军团名回复
    /// </summary>
    public class ChangeTeamName : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                int result = (int)apc.parameters[0];
                if (result == 1)
                {
                    // UpdateTeamName is called with no argument, so this reply supplies no name to
                    // it, only the success code.
                    LobbyManager.Instance.teamProxy.UpdateTeamName();
                }               
            }
        }
    }

    /// <summary>
    /// 修改军团宣言回复
    /// </summary>
    public class ChangeTeamDeclaration : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                int result = (int)apc.parameters[0];
                if (result == 1)
                {
                    // Same success-code gate as the notice and name replies; a failed change
                    // leaves the stored declaration as it was.
                    LobbyManager.Instance.teamProxy.UpdateTeamDeclaration();
                }
            }
        }
    }

    /// <summary>
    /// 获取未在军团中的玩家信息回复
    /// </summary>
    public class GetCharNotinTeam : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                // The whole APC is forwarded. Listeners of this and the pass-through handlers
                // below read the parameters by index on their side.
                EventManager.Instance.RaiseEvent("team_showInvitePlayerInfo", apc);
            }
        }
    }

    /// <summary>
    /// 获取等待加入的玩家列表回复
    /// </summary>
    public class GetApplyList : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                EventManager.Instance.RaiseEvent("team_getApplyList", apc);
            }
        }
    }
    /// <summary>
    /// 军团扩容回复
    /// </summary>
    public class ExtendTeam : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                // As with the notice, name and declaration replies, a result of 1 is the only
                // value that reaches UpdateTeamNumberLimit; other codes are dropped silently.
                int result = (int)apc.parameters[0];
                if (result == 1)
                {
                    LobbyManager.Instance.teamProxy.UpdateTeamNumberLimit();
                }
            }
        }
    }
    /// <summary>
    /// 收到邀请加入军团回复
    /// </summary>
    public class ReceiveInviteJoinTeam : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                EventManager.Instance.RaiseEvent("team_receiveInviteJoinTeam", apc);
            }
        }
    }

    /// <summary>
    /// 允许加入军团
    /// </summary>
    public class AllowJoinTeam : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                EventManager.Instance.RaiseEvent("team_allowJoinTeam", apc);
            }
        }
    }

    /// <summary>
    /// 变更职位回复
    /// </summary>
    public class ChangePosition : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                EventManager.Instance.RaiseEvent("team_changePosition", apc);
            }
        }
    }

    /// <summary>
    /// 踢出军团回复
    /// </summary>
    public class KickOutTeam : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                EventManager.Instance.RaiseEvent("team_kickOutTeam", apc);
            }
        }
    }

    /// <summary>
    /// 解散军团回复
    /// </summary>
    public class DisbandTeam : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                EventManager.Instance.RaiseEvent("team_disbandTeam", apc);
            }
        }
    }

    /// <summary>
    /// 退出军团回复
    /// </summary>
    public class QuitTeam : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                EventManager.Instance.RaiseEvent("team_quitTeam", apc);
            }
        }
    }

    /// <summary>
    /// 申请加入军团回复
    /// </summary>
    public class ApplyJoinTeam : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                EventManager.Instance.RaiseEvent("team_applyJoinTeam", apc);
            }
        }
    }
    /// <summary>
    /// 更换团长回复
    /// </summary>
    public class ChangeTeamleader : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                EventManager.Instance.RaiseEvent("team_changeTeamleader", apc);
            }
        }
    }
    /// <summary>
    /// 新团长接收通知
    /// </summary>
    public class ReceiveChangeTeamleader : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                EventManager.Instance.RaiseEvent("team_receiveChangeTeamleader", apc);
            }
        }
    }


}
