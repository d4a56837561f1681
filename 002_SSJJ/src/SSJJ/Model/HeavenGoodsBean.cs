/*
 * One goods entry with its owner, type, template id, amount, duration and ratio.
 */
namespace SSJJ.Model
{
	public class HeavenGoodsBean
	{
		public int dId = 0;

		public int charId = 0;

		public string charName = "";

		public int type = 0;

		public int tid = 0;

		public int num = 0;

		public int duration = 0;

		public int ratio = 0;

		/// <summary>
		/// A duration of 0 returns a fixed text. From 86400 upward it returns whole units of 86400
		/// followed by a suffix text, and below that whole units of 3600. Example: 90000 gives 1
		/// and 7200 gives 2.
		/// </summary>
		public string getTimeFormat()
		{
			if (this.duration == 0)
			{
				return Loader.LanguageManager.GetString(453);
			}
			if (this.duration >= 86400)
			{
				return this.duration / 86400 + Loader.LanguageManager.GetString(437);
			}
			return this.duration / 3600 + Loader.LanguageManager.GetString(547);
		}

		/// <summary>
		/// Type -1 marks the entry as crystal.
		/// </summary>
		public bool isCrystol()
		{
			return this.type == -1;
		}
	}
}
