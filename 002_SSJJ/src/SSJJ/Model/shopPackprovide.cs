/*
 * Parses a '|'-separated table field into ints like shopDataProvide, but parses every piece, so an
 * empty piece as in "3||5" makes int.Parse throw FormatException.
 */
using System;
using System.Collections;

namespace SSJJ.Model
{
	class shopPackProvide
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
				pkInfos[i] = int.Parse(strs[i]);
			}
			
			return pkInfos;
		}
	}
}
