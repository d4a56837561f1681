/*
 * Singleton holding the two team scores and current and win values. MyTeamScore and OtherTeamScore
 * map these to the local player's side through MyPlayerManager. CheckScoreForTipSound plays a
 * warning when the leading team is ten points from the room's win score.
 */
using SSJJ.Battle;
using SSJJ.Sound;
using UnityEngine;

namespace SSJJ.Manager
{
    public class ScoreManager
    {

        public int Team1Score = 0;
        public int Team2Score = 0;
        public int CurrentScore = 0;//当前分数，实时计算分数
        public int WinScore = 0;
        public int MyTeamScore
        {
            get
            {
                // Team 1 or 2 picks the matching score; no local entity or any other team value
                // gives 0.
                if (MyPlayerManager.Instance.MyEntity != null)
                {
                    if (MyPlayerManager.Instance.MyEntity.Team == 1)
                        return Team1Score;
                    else if (MyPlayerManager.Instance.MyEntity.Team == 2)
                        return Team2Score;
                    return 0;
                }
                else
                    return 0;
            }
        }//我的团队分数

        public int OtherTeamScore
        {
            get
            {
                if (MyPlayerManager.Instance.MyEntity != null)
                {
                    if (MyPlayerManager.Instance.MyEntity.Team == 1)
                        return Team2Score;
                    else if (MyPlayerManager.Instance.MyEntity.Team == 2)
                        return Team1Score;
                    return 0;
                }
                else
                    return 0;
            }
        }//其他团队分数

        public static ScoreManager Instance
        {
            get
            {
                return instance;
            }
        }

        private static ScoreManager instance = new ScoreManager();

        public void Reset()
        {
            Team1Score = 0;
            Team2Score = 0;
            CurrentScore = 0;
            WinScore = 0;
        }

        public void CheckScoreForTipSound()
        {
            if ((BattleGameManager.Instance.RaceType == RaceType.ENTER_BOMB || BattleGameManager.Instance.RaceType == RaceType.ENTER_BOMB_NEW 
                || BattleGameManager.Instance.RaceType == RaceType.ENTER_BOMB_DIE || Rule.IsRobotMode(BattleGameManager.Instance.RaceType))
                && BattleGameManager.Instance.RoomData.WinCondition == (int)ShareEnum.RaceOverType.ScoreOverType)
            {
                // Only the leading team counts. Example: room WinScore 100 with scores 90 and 85
                // gives limit 90 and a difference of exactly 10, so the sound plays; at 91 it does
                // not. The room's WinScore is read here, not this class's WinScore field.
                int limit = Mathf.Max(Team1Score, Team2Score);
                if (BattleGameManager.Instance.RoomData.WinScore - limit == 10)
                {
                    SoundManager.PlayBattleSound("surplus_10kill");
                }
            }
        }
    }
}
