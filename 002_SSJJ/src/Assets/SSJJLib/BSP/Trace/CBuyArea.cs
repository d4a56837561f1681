/*
 * Holds one buy area as an axis-aligned box, with min and max corners and a team number, copied
 * from a BuyArea record by parse.
 */
using UnityEngine;

namespace Assets.SSJJLib.BSP.Trace
{
	public class CBuyArea
	{
		public Vector3 min = new Vector3 ();
		public Vector3 max = new Vector3 ();

		public int buyTeam = 0;
		/// <summary>
		/// 解析阵营
		/// </summary>
		/// <param name="buyArea">Buy area.</param>
		public void parse (SSJJ.Data.BuyArea buyArea)
		{
			buyTeam = buyArea.BuyTeam;

			min.x = buyArea.Min [0];
			min.y = buyArea.Min [1];
			min.z = buyArea.Min [2];

			max.x = buyArea.Max [0];
			max.y = buyArea.Max [1];
			max.z = buyArea.Max [2];
		}
	}
}
