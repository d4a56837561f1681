/*
 * Field-of-view values for the normal view, weapon zoom levels and observers, plus a separate,
 * smaller set prefixed UNITY.
 */
namespace SSJJ.Model
{
	public class FovConstant
	{
		public const int NORMAL = 90;

		public const int AUG_FOV1 = 55;

		public const int AN94_FOV = 40;

		public const int AWP_FOV1 = 40;

		public const int AWP_FOV2 = 10;

		public const int OBSERVER = 80;

		public const int UNITY_NORMAL = 60;

		public const int UNITY_AWP_FOV1 = 20;

		public const int UNITY_AWP_FOV2 = 5;

		public const int UNITY_AN94_FOV = 30;
	}
}
