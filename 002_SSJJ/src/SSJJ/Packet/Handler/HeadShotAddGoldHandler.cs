/*
 * Raises headShotAddGold with the CrystalDropData payload, then logs its Num and FirstDrop fields.
 * The log runs after the listeners have been called.
 */
using SSJJ.Data;
using SSJJ.Manager;
using SSJJ.Packet;
using SSJJ.Render;
using SSJJ.Model;
using SSJJ.UI;
using UnityEngine;

namespace SSJJ.Packet.Handler
{
    public class HeadShotAddGoldHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            CrystalDropData data = packet.GetAPCData("CrystalDropData") as CrystalDropData;
            EventManager.Instance.RaiseEvent("headShotAddGold", data);
            Debug.Log("HeadShotAddGold " + data.Num + " " + data.FirstDrop);
        }
    }
}
