/*
 * Represents a bullet striking a surface, with the contact point, the surface normal, a
 * through-wall flag and a resource type id on top of the shared event fields. CreateCopy, which
 * Clone also uses, duplicates an instance. CreateBulletHitWallEventEntity overlays a data object
 * on a copy of an optional base. The Unity properties pass the stored components through
 * TransformUtility on every read and cache nothing.
 */
using UnityEngine;
using SSJJ.Utility;
using SSJJ.Data;

namespace SSJJ.Model.Entity
{
	public class BulletHitWallEventEntity : EventEntity
	{
		public Vector3 CollisionPoint = Vector3.zero;
		public Vector3 CollisionNormal = Vector3.zero;
		public bool  IsThroughWall = false;
		public int    ResTypeID = 0;
        
		public Vector3 UnityCollisionPoint
		{
			get{
				return TransformUtility.SSJJVector3ToUnityVector3(CollisionPoint.x, CollisionPoint.y, CollisionPoint.z);
			}
		}
		
		public Vector3 UnityCollisionNormal
		{
			get 
			{
				return TransformUtility.SSJJVector3ToUnityVector3(CollisionNormal.x, CollisionNormal.y, CollisionNormal.z);
			}
		}

		/// <summary>
		/// A null source gives a default instance with zero vectors, IsThroughWall false and
		/// ResTypeID 0. The vectors are copied component by component.
		/// </summary>
		public static BulletHitWallEventEntity CreateCopy(BulletHitWallEventEntity b)
		{
			BulletHitWallEventEntity a = new BulletHitWallEventEntity();
			if(b == null) return a;
			a.Copy(b);
			a.CopyEventEntity(b);
			
			a.CollisionPoint.x	= b.CollisionPoint.x;
			a.CollisionPoint.y	= b.CollisionPoint.y;
			a.CollisionPoint.z	= b.CollisionPoint.z;
			a.CollisionNormal.x	= b.CollisionNormal.x;
			a.CollisionNormal.y	= b.CollisionNormal.y;
			a.CollisionNormal.z	= b.CollisionNormal.z;
			a.IsThroughWall     = b.IsThroughWall;
			a.ResTypeID         = b.ResTypeID;

			return a;
		}
		
		/// <summary>
		/// The base fields and the two flagged hit fields follow the Specified rule, keeping the
		/// base's value or the default when unflagged. The collision point and normal are assigned
		/// with no check, so they take the data's values every time, even when those are zero.
		/// </summary>
		public static BulletHitWallEventEntity CreateBulletHitWallEventEntity(BulletHitWallEventEntityData bhwData, BulletHitWallEventEntity baseBhw)
		{
			BulletHitWallEventEntity bhw = baseBhw != null? CreateCopy(baseBhw) : new BulletHitWallEventEntity();
			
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

			bhw.CollisionPoint.x = bhwData.CollisionPoint.X;
			bhw.CollisionPoint.y = bhwData.CollisionPoint.Y;
			bhw.CollisionPoint.z = bhwData.CollisionPoint.Z;
			bhw.CollisionNormal.x = bhwData.CollisionNormal.X;
			bhw.CollisionNormal.y = bhwData.CollisionNormal.Y;
			bhw.CollisionNormal.z = bhwData.CollisionNormal.Z;
			if (bhwData.IsThroughWallSpecified)
			{
				bhw.IsThroughWall = bhwData.IsThroughWall;
			}

			if (bhwData.ResTypeIDSpecified)
			{
				bhw.ResTypeID = bhwData.ResTypeID;
			}
				
			return bhw;
		}

		public override object Clone()
		{
			return BulletHitWallEventEntity.CreateCopy(this);
		}
	}
}
