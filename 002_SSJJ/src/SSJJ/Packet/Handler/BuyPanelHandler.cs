/*
 * Reads a list of BuyItemListData through the generic GetAPCData overload and gives it to the
 * BountyExplode UI's SetWeaponData. A null list is logged as an error and the UI is left
 * untouched.
 */
using System.Collections.Generic;
using SSJJ.Event;
using SSJJ.Manager;
using SSJJ.Data;
using SSJJ.Battle;
using UnityEngine;

namespace SSJJ.Packet.Handler
{
    public class BuyPanelHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            List<BuyItemListData> list = packet.GetAPCData<List<BuyItemListData>>();
            if (list != null)
            {
                BattleSceneUI_BountyExplode.Ins.SetWeaponData(list);
            }
            else
            {
                Debug.LogError("Error : BuyPanelHandler Data Is Null!");
            }
        }
    }
}
