/*
 * Holds one ranking entry: character, score, team and level.
 */
namespace SSJJ.Model
{
	public class Rank
	{
		public int dId;
		public long cId;
		public string cName;
		public int score;
		public int teamId = 0;
		public string teamName = "";
		public int lv = 0;
	}
}
