/*
 * Takes the first APC parameter as an ArrayList and raises callBackEnterRoomPasswordFalse with it;
 * a first parameter of another type reaches listeners as null.
 */
using SSJJ.Manager;
using SSJJ.Event;
using SSJJ.Model;
using common.net;
using System.Collections;

namespace SSJJ.Packet.Handler
{
    public class EnterRoomPasswordFalse : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                ArrayList rooms = apc.parameters[0] as ArrayList;
                EventManager.Instance.RaiseEvent("callBackEnterRoomPasswordFalse", rooms);
            }
        }
    }
}
