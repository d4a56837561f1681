/*
 * Adds and removes named handlers in the zero- and one-argument event pools. A pool entry is
 * created the first time a name is registered.
 */
namespace SSJJ.Utility
{
	public class EventRegister
	{
		public static void Register(string s, EventPool.Action action)
		{
			EventPool.EventActions eventAction = GetEventActionsWithName(s);
			eventAction.EventAction += action;
		}

		public static void UnRegister(string s, EventPool.Action action)
		{
			// Checks first so that unregistering an unknown name does not create an empty entry.
			// An entry left with no handlers stays in the pool.
			if (EventPool.DelegatePool.ContainsKey(s))
			{
				EventPool.EventActions eventAction = GetEventActionsWithName(s);
				eventAction.EventAction -= action;
			}
		}

		/// <summary>
		/// Returns the existing entry for the name or adds a fresh one, so Register works for a
		/// name not seen before.
		/// </summary>
		private static EventPool.EventActions GetEventActionsWithName(string s)
		{
			if (! EventPool.DelegatePool.ContainsKey(s))
				EventPool.DelegatePool.Add(s, new EventPool.EventActions());
			return EventPool.DelegatePool[s];
		}
	}

	public class EventRegister<T>
	{
		public static void Register(string s, EventPool<T>.Action<T> action)
		{
			EventPool<T>.EventActions eventAction = GetEventActionsWithName (s);
			eventAction.EventAction += action;
		}

		public static void UnRegister(string s, EventPool<T>.Action<T> action)
		{
			if (EventPool<T>.DelegatePool.ContainsKey (s)) {
				EventPool<T>.EventActions eventAction = GetEventActionsWithName (s);
				eventAction.EventAction -= action;
			}
		}

		private static EventPool<T>.EventActions GetEventActionsWithName(string s)
		{
			if (! EventPool<T>.DelegatePool.ContainsKey(s))
				EventPool<T>.DelegatePool.Add(s, new EventPool<T>.EventActions());
			return EventPool<T>.DelegatePool[s];
		}
	}
}
