/*
 * Holds one player's result for a race battle as plain integer fields: scores, rank, result codes,
 * status and disconnect data.
 */
namespace SSJJ.Model
{
	public class ClientRaceBattleBean
	{
        public int selfScore = 0;
        public int teamScore = 0;
        public int addscore = 0;
        public int rank = 0;
        public int teamResult = 3;
        public int selfResult = 0;
        public int status = 0;
        public int disconnectedFlag = 0;
        public int raceType = 3;
        public int disconnectedDeductionScore = 0;
	}
}
