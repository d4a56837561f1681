 

/*
 * Holds trace limits and content-flag bits, and masks that are unions of those bits. For example,
 * MASK_SHOT = 1 | 0x2000000 | 0x4000000 = 0x6000001, and MASK_PLAYERSOLID = 0x2010001.
 */
namespace BSPLib.Trace {
	public class FinalSet {
		public const int MAX_SUBMODELS = 256;

		public const int MAX_POSITION_LEAFS = 1024;
		/// <summary>
		/// The double literal 0.08 is cast to float, so the stored value is the nearest float to
		/// 0.08.
		/// </summary>
		public const float SURFACE_CLIP_EPSILON = (float) 0.08;

		public const int	BOX_MODEL_HANDLE	= 255;


		public const int CONTENTS_SOLID = 1; // 1 << 0
		public const int CONTENTS_PLAYERCLIP = (1 << 16);                  // 0x10000
		public const int CONTENTS_BODY = (1 << 25);                    // 0x2000000
		public const int CONTENTS_BOTCLIP = (1 << 22);                 // 0x400000
		public const int CONTENTS_CORPSE = (1 << 26);                  // 0x4000000
			 
		public const int MASK_PLAYERSOLID           =( CONTENTS_SOLID | CONTENTS_PLAYERCLIP | CONTENTS_BODY );

		public const int MASK_SHOT = (CONTENTS_SOLID | CONTENTS_BODY | CONTENTS_CORPSE);
	}
}
