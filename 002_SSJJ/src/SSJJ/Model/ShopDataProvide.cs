/*
 * Reads a '|'-separated field from a table and parses it into ints. A null table gives null. Empty
 * pieces stay 0, so "3||5" gives [3,0,5].
 */
using System;
using System.Collections;

namespace SSJJ.Model
{
	class shopDataProvide
	{

		public static int[] getPackInfos(Hashtable pk , string field)
		{
			if(pk == null)
				return null;

			string str = pk[field] as string;

			string[] strs = str.Split('|');

			int[] pkInfos = new int[strs.Length];

			for(int i = 0 ; i < pkInfos.Length ; i++)
			{
				if(strs[i].Length > 0)
					pkInfos[i] = int.Parse(strs[i]);
			}

			return pkInfos;
		}
	}
}
