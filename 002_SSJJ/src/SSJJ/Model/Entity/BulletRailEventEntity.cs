/*
 * Describes a bullet's track from a start position to an end position, with a resource type id and
 * a remaining time. CreateCopy, which Clone also uses, copies every field.
 * CreateBulletRailEventEntity overlays a data object on a copy of an optional base. The Unity
 * properties convert the stored positions through TransformUtility on each read.
 */
using UnityEngine;
using SSJJ.Utility;
using SSJJ.Data;

namespace SSJJ.Model.Entity
{
	public class BulletRailEventEntity : EventEntity
	{
		public Vector3 StartPos;
		public Vector3 EndPos;
		public int ResTypeID;
		/// <summary>
		/// Starts at 5000. CreateCopy carries it over, but the data factory never sets it, so a
		/// built instance has either the base's value or 5000.
		/// </summary>
		public int RemainTime = 5000;

		public Vector3 UnityStartPos
		    {
		        get
		        {
		            return TransformUtility.SSJJVector3ToUnityVector3(StartPos.x, StartPos.y, StartPos.z);
		        }
		    }

		public Vector3 UnityEndPos
		{
			get
			{
				return TransformUtility.SSJJVector3ToUnityVector3(EndPos.x, EndPos.y, EndPos.z);
			}
		}

		    public static BulletRailEventEntity CreateCopy(BulletRailEventEntity b)
		    {
		        BulletRailEventEntity a = new BulletRailEventEntity();
		        if(b == null) return a;
		        a.Copy(b);
		        a.CopyEventEntity(b);

		        a.StartPos.x                = b.StartPos.x;
		        a.StartPos.y                = b.StartPos.y;
		        a.StartPos.z                = b.StartPos.z;
		        a.EndPos.x                  = b.EndPos.x;
		        a.EndPos.y                  = b.EndPos.y;
		        a.EndPos.z                  = b.EndPos.z;
		        a.ResTypeID                 = b.ResTypeID;
				a.RemainTime				= b.RemainTime;

		        return a;
		    }
		    
		/// <summary>
		/// ID and EType always come from the data, and the other base fields come only when
		/// flagged. Start and end positions are overwritten on every call, while ResTypeID changes
		/// only when ResTypeIDSpecified is true and otherwise stays at the base's value or 0.
		/// StartTime and LiveTime are never taken from the data.
		/// </summary>
		public static BulletRailEventEntity CreateBulletRailEventEntity(BulletRailEventEntityData bhwData, BulletRailEventEntity baseBhw)
		    {
		        BulletRailEventEntity bhw = baseBhw != null? CreateCopy(baseBhw) : new BulletRailEventEntity();
		        
		        bhw.ID = bhwData.BaseEventEntity.Id;
		        bhw.EType = bhwData.BaseEventEntity.EType;
		        if (bhwData.BaseEventEntity.XSpecified)
		        {
		            bhw.X = bhwData.BaseEventEntity.X;
		        }

		        if (bhwData.BaseEventEntity.YSpecified)
		        {
		            bhw.Y = bhwData.BaseEventEntity.Y;
		        }

		        if (bhwData.BaseEventEntity.ZSpecified)
		        {
		            bhw.Z = bhwData.BaseEventEntity.Z;
		        }

		        if (bhwData.BaseEventEntity.EventIdSpecified)
		        {
		            bhw.EventID= bhwData.BaseEventEntity.EventId;
		        }

		        if (bhwData.BaseEventEntity.OwnerIdSpecified)
		        {
		            bhw.OwnerID = bhwData.BaseEventEntity.OwnerId;
		        }

		        bhw.StartPos.x = bhwData.StartPos.X;
		        bhw.StartPos.y = bhwData.StartPos.Y;
		        bhw.StartPos.z = bhwData.StartPos.Z;
		        bhw.EndPos.x = bhwData.EndPos.X;
		        bhw.EndPos.y = bhwData.EndPos.Y;
		        bhw.EndPos.z = bhwData.EndPos.Z;
		        if (bhwData.ResTypeIDSpecified)
		        {
		            bhw.ResTypeID = bhwData.ResTypeID;
		        }
					
		        return bhw;
		    }

		    public override object Clone()
		    {
		        return BulletRailEventEntity.CreateCopy(this);
		    }
	}
}
