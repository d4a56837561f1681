/*
 * Holds one map's settings and mode lists. name keeps only a numeric string ID: the setter runs
 * int.Parse, which throws on non-numeric text. The getter returns that ID's localized text, not
 * the text that was set.
 */
using System.Collections;
using System.Text;

using Loader;

namespace SSJJ.Model
{
	public class MapVO
	{
		public int id;
		public string name {
			get
			{
				return LanguageManager.GetString(name_id);
			}
			set
			{
				name_id = int.Parse(value);
			}
		}
        private int name_id = 0;
		public ArrayList gameModes = new ArrayList();
		public ArrayList subGameModes = new ArrayList();		//二级界面布局
        public ArrayList recomendGameModes = new ArrayList();
        public ArrayList recomendSubGameModes = new ArrayList();

		public bool promiseToFight = false;
		public int defaultPlayerNum = -1;
		public string introduction;
        public bool newMap = false;

		public MapVO()
		{

		}
	}
}
