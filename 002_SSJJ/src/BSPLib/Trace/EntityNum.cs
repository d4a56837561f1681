/*
 * Holds two negative sentinel entity numbers: one for no entity and one for the world.
 */
namespace BSPLib.Trace {
	public class EntityNum {
		public const int ENTITYNUM_NONE         = -1;
		public const int ENTITYNUM_WORLD        = -2;
	}
}
