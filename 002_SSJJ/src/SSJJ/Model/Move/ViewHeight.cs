/*
 * Returns the camera eye height for standing and crouching, using larger values when
 * PlayerCareerConstant.isMech matches the career.
 */
using SSJJ.Model;

namespace SSJJ.Model.Move
{
	public class ViewHeight
	{

		public static int getNormalViewHeight(string career)
		{
			if(PlayerCareerConstant.isMech(career))
				return 380;
			return 150;
		}

		public static int getDuckViewHeight(string career)
		{
			if (PlayerCareerConstant.isMech(career))
				return 280;
			return 93; 
		}
	}
}
