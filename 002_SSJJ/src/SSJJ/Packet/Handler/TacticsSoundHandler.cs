/*
 * Raises TacticsSound with the TacticsSoundData decoded from the packet; the as cast yields null
 * for any other type, and then nothing is raised.
 */
using SSJJ.Manager;
using SSJJ.Data;

namespace SSJJ.Packet.Handler
{
    /// <summary>
    /// 战术技能激活音效
    /// </summary>
    public class TacticsSoundHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            TacticsSoundData tacticsSoundData = packet.GetAPCData("TacticsSoundData") as TacticsSoundData;
            if (null != tacticsSoundData)
            {
                EventManager.Instance.RaiseEvent("TacticsSound", tacticsSoundData);
            }
        }
    }
}
