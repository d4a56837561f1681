/*
 * Bit flags, each a distinct power of two, so several can share one int: MASK_MOVE | MASK_YAW is
 * 18.
 */
using UnityEngine;

namespace SSJJ.Model
{
	public class CmdFieldMask
	{
		public const int MASK_FrameInterval = 1;
		 
		public const int MASK_MOVE = 2;
		 
		public const int MASK_BUTTON = 4;
		 
		public const int MASK_BAG_WEAPON = 8;
		 
		public const int MASK_YAW = 16;
		 
		public const int MASK_PITCH = 32;
		 
		public const int MASK_RENDER_DIFF = 64;
		 
		public const int MASK_RENDER = 128;
	}
}
