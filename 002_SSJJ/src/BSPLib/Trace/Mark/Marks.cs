/*
 * Declares a class with no fields and only an empty constructor.
 */
namespace BSPLib.Trace.Mark {
	public class Marks {
		public Marks() {
		}
	}
}
