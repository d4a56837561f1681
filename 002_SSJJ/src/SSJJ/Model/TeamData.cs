/*
 * Pairs a dId with a team id; the constructor sets both.
 */
namespace SSJJ.Model
{
	public class TeamData
	{
		public int dId = 0;

		public int teamId = 0;

		public TeamData(int dId, int teamId)
		{
			this.dId = dId;
			this.teamId = teamId;
		}
	}
}
