/*
 * Describes one game mode: its id and parent, display texts, sort order, a rules table and option
 * flags.
 */
using System.Collections;

namespace SSJJ.Model
{
	public class GameModeRuleVO
	{
		public int id = 0;

		public int parentId = 0;

		public string name = "";

		private int nameid = 0;

		public string label = "";

		public int sortIndex = 0;

		public Hashtable rules = new Hashtable();

		public int newMode;

		public string roomName = "";

		public string introduction = "";

		/// <summary>
		/// description and modelExplan hold the numeric text ids behind descriptionCode and
		/// modelExplanCode.
		/// </summary>
		public int description = 0;

		public int modelExplan = 0;

		public bool promiseToFight = false;

		public int recommendListId = 0;

		public bool Virtual = false;

		public bool defalutMode = false;

		public bool IsOpen;

		/// <summary>
		/// Each of the three Code properties stores a text id. The setter parses the string with
		/// int.Parse, which throws on non-numeric input, and the getter returns the localized
		/// string for that id.
		/// </summary>
		public string nameCode
		{
			get
			{
				return Loader.LanguageManager.GetString(this.nameid);
			}
			set
			{
				this.nameid = int.Parse(value);
			}
		}

		public string descriptionCode
		{
			get
			{
				return Loader.LanguageManager.GetString(this.description);
			}
			set
			{
				this.description = int.Parse(value);
			}
		}

		public string modelExplanCode
		{
			get
			{
				return Loader.LanguageManager.GetString(this.modelExplan);
			}
			set
			{
				this.modelExplan = int.Parse(value);
			}
		}
	}
}
