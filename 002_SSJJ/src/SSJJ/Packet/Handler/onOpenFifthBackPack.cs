/*
 * Stores the bag list from the reply on LobbyManager's userInfo, then raises onOpenBackPack with
 * that list's item count.
 */
using System;
using System.Collections;
using common.net;
using SSJJ.Model;
using SSJJ.Manager;

namespace SSJJ.Packet.Handler
{
    /// <summary>
    /// 查询第五个背包
    /// </summary>
    public class onOpenFifthBackPack : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                LobbyManager.Instance.userInfo.bagBeanVec = apc.parameters[0] as ArrayList;

                // Count is read from the stored list, so a non-ArrayList parameter leaves null
                // there and this line throws.
                EventManager.Instance.RaiseEvent("onOpenBackPack",LobbyManager.Instance.userInfo.bagBeanVec.Count);

            }
        }
    }
}
