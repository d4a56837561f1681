/*
 * Plain field-only records for team user search results and team applications.
 */
namespace SSJJ.Model
{
	public class TeamSearchUserBean
	{
		public int characterId = 0;
		public string playerName = "";
		/// <summary>
		/// Starts at 1, whereas TeamApplyBean.lv starts at 0.
		/// </summary>
		public int lv = 1;
	}

	public class TeamApplyBean{
		public int id=0;
		public int charId=0;
		public string charName="";
		public int teamId=0;
		public int lv=0;
		public long dateline=0;
	}
}
