/*
 * Sets BattleGameManager's state to WaitingP2P when this packet arrives; it raises no event and
 * changes no other state.
 */
using SSJJ.Event;
using SSJJ.Manager;
using SSJJ.Data;

namespace SSJJ.Packet.Handler
{
    public class CallbackLoginHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            CallBackLoginData data = packet.GetAPCData("CallBackLoginData") as CallBackLoginData;
            BattleGameManager.Instance.State = BattleGameState.WaitingP2P;
        }
    }
}
