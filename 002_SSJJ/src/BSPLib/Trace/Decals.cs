   
 

/*
 * Defines surface-flag values and tests whether a trace's surfaceFlags equals one of them exactly.
 */
namespace BSPLib.Trace {
	public class Decals {
		public const int TEX_DEFAULT           = 0;

		public const int	TEX_DIRT	=	(3<<10);
		public const int	TEX_CONCRETE	=	(3<<10)+128;
		public const int	TEX_GRATE	=	(4<<10);
		public const int	TEX_VENT	=	(8<<10);
		public const int	TEX_TILE	=	(12<<10) + 128;
		public const int	TEX_COMPUTER	=	(8<<10) + 128;
		public const int	TEX_METAL	=	(4<<10);	//	an alias for TEX_GRATE
		public const int	TEX_WOOD	=	(8<<10);	//	an alias for TEX_VENT
		public const int	TEX_LADDERS	=	(27<<10) + 176;


		/// <summary>
		/// Bit 16 here is the same bit as CONTENTS_PLAYERCLIP in FinalSet. The two bits differ, so
		/// the + gives the same value as |.
		/// </summary>
		public const int LaddersContentMask = (1 << 29) + (1 << 16);

		
		
		/// <summary>
		/// Compares the whole value, not single bits, so a value with any extra bit set returns
		/// false, and so does TEX_DEFAULT (0). TEX_METAL and TEX_WOOD have no cases of their own
		/// because they equal TEX_GRATE and TEX_VENT, and C# rejects duplicate case labels.
		/// </summary>
		public static bool isDecals( int surfaceFlags) {
			switch(surfaceFlags)
			{
				case TEX_DIRT:
					return true;
				case TEX_CONCRETE:
					return true;
				case TEX_GRATE:
					return true;
				case TEX_VENT:
					return true;
				case TEX_TILE:
					return true;
				case TEX_COMPUTER:
					return true;
				case TEX_LADDERS:
					return true;
				default:
					return false;
			}
		}
	}
}
