/*
 * Adds an event id, owner id, start time and live time to Entity. It also holds the copy and build
 * helpers for events: each event subclass's CreateCopy calls Copy and then CopyEventEntity.
 * CreateEventEntity overlays a data object on a copy of an optional base.
 */
using UnityEngine;
using SSJJ.Utility;
using SSJJ.Data;

namespace SSJJ.Model.Entity
{
	public class EventEntity : Entity
	{
		public int		EventID			= 0;
		public int		OwnerID			= 0;
		public long		StartTime		= 0;
		public int		LiveTime		= 0;

		/// <summary>
		/// A null argument leaves this instance unchanged. Otherwise the entity fields and the four
		/// event fields are taken from b.
		/// </summary>
		public void CopyEventEntity(EventEntity b)
		{
			if(b == null) return ;
			
			base.Copy(b);
			X 			= b.X;
			Y			= b.Y;
			Z           = b.Z;
			EventID 	= b.EventID;
			OwnerID		= b.OwnerID;
			StartTime 	= b.StartTime;
			LiveTime 	= b.LiveTime;
		}
		
		/// <summary>
		/// ID and EType always come from the data. Position, EventID and OwnerID come only when
		/// their Specified flag is true, and otherwise keep the base's value or 0. StartTime and
		/// LiveTime are never read from the data, and a null bhwData throws NullReferenceException.
		/// </summary>
		public static EventEntity CreateEventEntity(BaseEventEntityData bhwData, EventEntity baseEvent)
		{
			EventEntity evt = baseEvent != null? CreateCopy(baseEvent) : new EventEntity();
			
			evt.ID = bhwData.Id;
			evt.EType = bhwData.EType;
			if (bhwData.XSpecified)
			{
				evt.X = bhwData.X;
			}

			if (bhwData.YSpecified)
			{
				evt.Y = bhwData.Y;
			}

			if (bhwData.ZSpecified)
			{
				evt.Z = bhwData.Z;
			}

			if (bhwData.EventIdSpecified)
			{
				evt.EventID = bhwData.EventId;
			}

			if (bhwData.OwnerIdSpecified)
			{
				evt.OwnerID = bhwData.OwnerId;
			}
				
			return evt;
		}
		
		public static EventEntity CreateCopy(EventEntity b)
		{
			EventEntity a = new EventEntity();
			if(b == null) return a;
			a.Copy(b);
			a.CopyEventEntity(b);
			
			a.X				= b.X;
			a.Y				= b.Y;
			a.Z 			= b.Z;
			a.EventID 		= b.EventID;
			a.OwnerID		= b.OwnerID;	
			a.StartTime		= b.StartTime;
			a.LiveTime		= b.LiveTime;

			return a;
		}

		public override object Clone()
		{
			return EventEntity.CreateCopy(this);
		}
	}
}
