/*
 * Lets threads push Path objects onto a shared linked stack without locks and take the whole chain
 * at once.
 */
using System.Threading;

namespace Pathfinding.Util {
	public class LockFreeStack {
		public Path head;

		public void Push (Path p) {
			while (true) {
				p.next = head;
				Path prev = Interlocked.CompareExchange(ref head, p, p.next);
				if (prev == p.next) break;
			}
		}

		public Path PopAll () {
			return Interlocked.Exchange(ref head, null);
		}
	}
}
