/*
 * Copies a score broadcast into ScoreManager one field at a time. It then lets ScoreManager check
 * for a tip sound and notifies OnReceiveBroadcastScore listeners, which see the updated scores.
 */
using SSJJ.Event;
using SSJJ.Manager;
using SSJJ.Data;

namespace SSJJ.Packet.Handler
{
    public class BroadcastScoreHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            BroadcastScoreData broadcastScoreData = packet.GetAPCData("BroadcastScoreData") as BroadcastScoreData;

            // A field is copied only when its Specified flag is set. For example, a broadcast that
            // carries only Team1Score leaves Team2Score, CurrentScore and WinScore as they were.
            if(broadcastScoreData.Team1ScoreSpecified)
                ScoreManager.Instance.Team1Score = broadcastScoreData.Team1Score;
            if(broadcastScoreData.Team2ScoreSpecified)
                ScoreManager.Instance.Team2Score = broadcastScoreData.Team2Score;
            if(broadcastScoreData.CurrentScoreSpecified)
                ScoreManager.Instance.CurrentScore = broadcastScoreData.CurrentScore;
            if(broadcastScoreData.WinScoreSpecified)
                ScoreManager.Instance.WinScore = broadcastScoreData.WinScore;
            ScoreManager.Instance.CheckScoreForTipSound();
            EventManager.Instance.RaiseEvent("OnReceiveBroadcastScore");
        }
    }
}
