/*
 * Holds one shop item row with up to six price and duration tiers, numbered 1 to 6. getPricebyID
 * and getTimebyID map a tier number to its field and return 0 for any other number. The string
 * methods build display text from these values using localized strings. getDiamonePricebyID scales
 * a tier's price by exchangeRate. recommend is a '|'-separated list of ints that getRecommendInfo
 * parses and hasMarkInRecommendList searches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Text;


namespace SSJJ.Model
{
	public class ShopInfo
	{
		public int id = 0;
		public int kind = 0;
		public int itemId = 0;
		public int openLv = 0;//开放等级
		public int stage = 0;//品阶
		public int tab = 0;//显示在商城哪个点装备下

		/**推荐*/
		public string recommend = "";
		public int recommendPos = 0;  /**0置顶 1 置后 */
		public int recommendbuyid = 0;
		public int onShelf = 0;
		public int position = 1;
		public int priceType = 0;
		public int saleType = 0;//购买方式 1 要求功勋 2 要求盟主
		public int exchange = 0;//能否转赠 1 允许 0 不允许
		public int price1 = 0;	/**- 时限1 道具价格*/
		public int time1 = 0;	/**- 时限1 */
		public int price2 = 0;	/**- 时限2 道具价格*/
		public int time2 = 0;	/**- 时限2 */
		public int price3 = 0;	/**- 时限3 道具价格*/
		public int time3 = 0;	/**- 时限3 */
		public int price4 = 0;	/**- 时限4 道具价格*/
		public int time4 = 0;	/**- 时限4 */
		public int price5 = 0;	/**- 时限5 道具价格*/
		public int time5 = 0;	/**- 时限5 */
		public int price6 = 0;	/**- 时限6 道具价格*/
		public int time6 = 0;	/**- 时限6 */
		public float discount = 0;
		public string comment = "";

		/// <summary>
		/// Multiplier used only by getDiamonePricebyID; it defaults to 3.
		/// </summary>
		public float exchangeRate = 3f;

		/// <summary>
		/// Counts tiers up to the first zero price, ignoring any prices after it. Example:
		/// price1=10, price2=0, price3=30 gives 1.
		/// </summary>
		public int getPriceLength()
		{
			if(price1 == 0)
				return 0;
			else if(price2 == 0)
				return 1;
			else if(price3 == 0)
				return 2;
			else if(price4 == 0)
				return 3;
			else if(price5 == 0)
				return 4;
			else if(price6 == 0)
				return 5;
			else 
				return 6;
		}
		/** 得到价钱 */
		public int getPricebyID(int id)
		{
			switch(id)
			{
			case 1:
				return price1;
			case 2:
				return price2;
			case 3:
				return price3;
			case 4:
				return price4;
			case 5:
				return price5;
			case 6:
				return price6;
			default:
				return 0;
			}
		}
		public int getDiamonePricebyID(int id)
		{
			int price = 0;
			switch(id)
			{
			case 1:
				price = price1;
				break;
			case 2:
				price = price2;
				break;
			case 3:
				price = price3;
				break;
			case 4:
				price = price4;
				break;
			case 5:
				price = price5;
				break;
			case 6:
				price = price6;
				break;
			}
			// The product is truncated toward zero. Price 7 at the default rate 3 gives 21; at
			// rate 2.5 it gives 17, not 17.5. A tier outside 1–6 gives 0.
			return (int)(price * exchangeRate);
		}
		public string getPriceStrbyID(int id)
		{
			int price = getPricebyID(id);
			// priceType 5 appends localized string 2686 to the price; every other type appends
			// "GP".
			if(priceType == 5)
				return price + Loader.LanguageManager.GetString(2686);
			else return price + "GP";
		}
		public int getTimebyID(int id)
		{
			switch(id)
			{
			case 1:
				return time1;
			case 2:
				return time2;
			case 3:
				return time3;
			case 4:
				return time4;
			case 5:
				return time5;
			case 6:
				return time6;
			default:
				return 0;
			}
		}
		public string getTimeStrbyID(int id)
		{
			int time = getTimebyID(id);
			// A zero duration, which includes any tier outside 1–6, shows localized string 453
			// alone. Otherwise the number is followed by string 437.
			if(time == 0)
				return Loader.LanguageManager.GetString(453);
			else return time + Loader.LanguageManager.GetString(437);
		}
		public Sprite getSprite()
		{
			return SpriteProvider.getSprite(kind, itemId);
		}

		public List<int> getRecommendInfo()
		{
			// Only the exact values "" and "0" give an empty list. "0|2" is still parsed, to
			// [0,2].
			if(recommend == "" || recommend == "0")
			{
				return new List<int>();
			}
			else
			{
				List<int> list = new List<int>();
				string[] type = recommend.Split('|');
				foreach(string str in type)
				{
					// Empty pieces are skipped, so "1||3" gives [1,3].
					if(!string.IsNullOrEmpty(str))
					{
						list.Add(int.Parse(str));
					}
				}
				return list;
			}
		}
		/// <summary>
		/// Re-parses recommend on every call and then tests for the mark's integer value.
		/// </summary>
		public bool hasMarkInRecommendList(RecommendMark mark)
		{
			return getRecommendInfo().Contains((int)mark);
		}
	}


}
