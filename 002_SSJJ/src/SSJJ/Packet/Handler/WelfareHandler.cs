/*
 * Welfare reply handlers that forward the packet's APC to EventManager under an event with the
 * same name as the handler class. The mystery-weapon info handler first sets
 * LobbyManager.daySurpriseFlag from the second and third parameters. Its listeners can therefore
 * read the flag already updated.
 */
using common.net;
using SSJJ.Model;
using SSJJ.Manager;

namespace SSJJ.Packet.Handler
{
    /// <summary>
    /// 获取每日神秘武器信息
    /// </summary>
    public class onGetDaySurpriseWeaopnListInfo : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {


                // Parsing the ToString text accepts a boxed bool or a string such as "True" or
                // "true"; any other text throws FormatException, as does non-numeric text for the
                // int below.
                bool emailFlag = bool.Parse(apc.parameters[1].ToString());
                int times = int.Parse(apc.parameters[2].ToString());


                
                // The flag is true only when both conditions hold. For example, times 15 with
                // emailFlag true gives true, while times 14, or emailFlag false, gives false.
                if ((times >= 15) && (emailFlag == true)){
                    LobbyManager.Instance.daySurpriseFlag = true;
                }else {
                    LobbyManager.Instance.daySurpriseFlag = false;
                }
                

                EventManager.Instance.RaiseEvent("onGetDaySurpriseWeaopnListInfo",apc);
            }
        }
    }

    /// <summary>
    /// 领取每日神秘武器回复
    /// </summary>
    public class onReceiveDaySurpriseWeaopn : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                EventManager.Instance.RaiseEvent("onReceiveDaySurpriseWeaopn", apc);
            }
        }
    }

    /// <summary>
    /// 获取每日福利信息
    /// </summary>
    public class onGetDayWelfareInfo : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                EventManager.Instance.RaiseEvent("onGetDayWelfareInfo", apc);
            }
        }
    }
    /// <summary>
    /// 获取整点赠送次数信息
    /// </summary>
    public class onGetOclockChestsInfo : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                EventManager.Instance.RaiseEvent("onGetOclockChestsInfo", apc);
            }
        }
    }
    /// <summary>
    /// 获取整点宝箱回复
    /// </summary>
    public class onGetOclockChest : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                EventManager.Instance.RaiseEvent("onGetOclockChest", apc);
            }
        }
    }
}
