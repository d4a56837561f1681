/*
 * Applies a BuyAreaListData payload in two places: its Area goes to the battle world's mp through
 * addWeaponBuyArea, and its BuyTime goes to the BountyExplode battle UI.
 */
using SSJJ.Battle;
using SSJJ.Data;
using SSJJ.Event;
using SSJJ.Manager;

namespace SSJJ.Packet.Handler
{
    public class BuyAreaHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            BuyAreaListData data = packet.GetAPCData("BuyAreaListData") as BuyAreaListData;
            BattleGameManager.Instance.World.mp.addWeaponBuyArea(data.Area);
            BattleSceneUI_BountyExplode.Ins.SetBuyTime(data.BuyTime);
        }
    }
}
