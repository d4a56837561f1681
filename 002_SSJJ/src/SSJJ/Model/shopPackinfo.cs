/*
 * Describes a shop pack as parallel arrays. Entry i of the pack is made of type[i], tid[i], num[i]
 * and time[i]; installment is a further array. getPackString builds a comma-separated display text
 * from type, tid and num. getItemString encodes each entry as type-tid-num-time·3600, joined by
 * '|'. The sprite property loads the pack's image by id.
 */
using UnityEngine;
using System.Text;

namespace SSJJ.Model
{
	public class ShopPackInfo
	{
		public string description;

		public int useMode = 1;//使用限制 0 双持 1 单持

		public int id = 0;
		public string packName = "";
		public string res = "";
		public int[] type = null;
		public int[] tid = null;
		public int[] num = null;
		public int[] time = null;
		public int[] installment = null;

		public string getPackString()
		{
			StringBuilder packSb = new StringBuilder();
			for(int i = 0 ; i < type.Length ; i++)
			{
				// Types below 5 take their text from the template looked up by type and tid. Other
				// types show num, followed by a suffix for types 10, 11 and 12; any other type
				// gets no suffix.
				if(type[i] < 5)
				{
					TplShopBase tpl = TplManager.Instance.getBaseInfoByTypeAndTid(type[i], tid[i]);
					packSb.Append(tpl.getTimeNumString(1,1));
				}
				else
				{
					packSb.Append(num[i]);
					if(type[i] == 10)
						packSb.Append(Loader.LanguageManager.GetString(2686));
					else if(type[i] == 11)
						packSb.Append(Loader.LanguageManager.GetString(646));
					else if(type[i] == 12)
						packSb.Append("GP");
				}
				if(i+1 < type.Length)
					packSb.Append(',');
			}
			return packSb.ToString();
		}
		public string getItemString()
		{
			StringBuilder packSb = new StringBuilder();
			for(int i = 0 ; i < type.Length ; i++)
			{
				// Every entry is prefixed with '|', and Substring(1) then drops the first one.
				// Example: type {1,10}, tid {5,0}, num {1,100}, time {24,0} gives
				// "1-5-1-86400|10-0-100-0".
				packSb.Append("|");
				packSb.Append(type[i]).Append("-").Append(tid[i]).Append("-").Append(num[i]).Append("-").Append(time[i] * 3600);
			}
			return packSb.ToString().Substring(1);
		}
		
		public Sprite sprite	
		{
			get
			{
				return Loader.AssetManager.GetSprite("Scenes/scene_lobby_pack",string.Format ("pack_{0}_2", id));
			}
		}
	}
}
