/*
 * Named multicast callback registries for zero to four arguments. Each generic instantiation has
 * its own static dictionary from a name to an EventActions wrapper. So a name in EventPool<int> is
 * separate from the same name in EventPool<string> or in the non-generic EventPool. The wrapper
 * exposes only add and remove on its event. Firing goes through Invoke, which does nothing when no
 * handler is attached.
 */
using UnityEngine;
using System.Collections.Generic;

namespace SSJJ.Utility
{
	public class EventPool
	{
		public delegate void Action();
		/// <summary>
		/// EventRegister fills this lazily, one entry per name.
		/// </summary>
		public static Dictionary<string, EventActions> DelegatePool = new Dictionary <string, EventActions>();
		public class EventActions
		{
			/// <summary>
			/// Backing multicast delegate: handlers run in the order they were added, and a handler
			/// added twice runs twice.
			/// </summary>
			private Action EventActionRef;
			public event Action EventAction
			{
				add
				{
                    EventActionRef += value;
				}
				remove
				{
                    EventActionRef -= value;
				}
			}

			public void Invoke()
			{
                // The delegate becomes null once every handler is removed, and Invoke then does
                // nothing.
                if (EventActionRef != null)	EventActionRef();
			}
		}
	}

	public class EventPool<T1>
	{
		public delegate void Action<T1>(T1 value);
		/// <summary>
		/// There is one dictionary per closed type, separate from the non-generic pool and the
		/// pools of other arity.
		/// </summary>
		public static Dictionary<string, EventActions> DelegatePool = new Dictionary<string, EventActions>();
		public class EventActions
		{
			private Action<T1> EventActionRef;

            public event Action<T1> EventAction
            {
				add
				{
					EventActionRef += value;
				}
				remove
				{
					EventActionRef -= value;
				}
			}

			public void Invoke(T1 value1)
			{
				if (EventActionRef != null)	EventActionRef(value1);
			}
		}
	}

	public class EventPool<T1, T2>
	{
		public delegate void Action<T1, T2>(T1 value1, T2 value2);
		public static Dictionary<string, EventActions> DelegatePool = new Dictionary<string, EventActions>();
		
		public class EventActions
		{
			private Action<T1, T2> EventActionRef;

			public event Action<T1, T2> EventAction
			{
				add
				{
					EventActionRef += value;
				}
				remove
				{
					EventActionRef -= value;
				}
			}
			
			/// <summary>
			/// Passes both arguments unchanged to each attached handler in turn.
			/// </summary>
			public void Invoke(T1 value1, T2 value2)
			{
                if (EventActionRef != null)	EventActionRef(value1, value2);
			}
		}
	}

	public class EventPool<T1, T2, T3>
	{
		public delegate void Action<T1, T2, T3>(T1 value1, T2 value2, T3 value3);
		public static Dictionary<string, EventActions> DelegatePool = new Dictionary<string, EventActions>();
		
		public class EventActions
		{
			private Action<T1, T2, T3> EventActionRef;
			
			public event Action<T1, T2, T3> EventAction
			{
				add
				{
					EventActionRef += value;
				}
				remove
				{
					EventActionRef -= value;
				}
			}
			
			public void Invoke(T1 value1, T2 value2, T3 value3)
			{
				if (EventActionRef != null) EventActionRef(value1, value2, value3);
			}
		}
	}

	public class EventPool<T1, T2, T3, T4>
	{
		public delegate void Action<T1, T2, T3, T4>(T1 value1, T2 value2, T3 value3, T4 value4);
		public static Dictionary<string, EventActions> DelegatePool = new Dictionary<string, EventActions>();
		
		public class EventActions
		{
			private Action<T1, T2, T3, T4> EventActionRef;
			
			public event Action<T1, T2, T3, T4> EventAction
			{
				add
				{
					EventActionRef += value;
				}
				remove
				{
					EventActionRef -= value;
				}
			}
			
			public void Invoke(T1 value1, T2 value2, T3 value3, T4 value4)
			{
				if (EventActionRef != null) EventActionRef(value1, value2, value3, value4);
			}
		}
	}
}
