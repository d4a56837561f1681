/*
 * Represents a grenade explosion, with a collision point and normal held as BSPLib Vector3D, a
 * bullet hole flag, a holder id and a resource type id. The factory overlays a data object on a
 * copy of an optional base. The Unity properties convert the stored vectors through
 * TransformUtility on each read.
 */
using UnityEngine;
using SSJJ.Utility;
using SSJJ.Data;
using BSPLib.Math;

namespace SSJJ.Model.Entity
{
	public class GrenadeExplosionEventEntity : EventEntity
	{
		public Vector3D CollisionNormal = new Vector3D();
		public Vector3D CollisionPoint = new Vector3D();
		public bool HaveBulletHole = false;
		/// <summary>
		/// Starts at -1, and the factory leaves it at -1 unless HolderIdSpecified is true.
		/// </summary>
		public int HolderID = -1;             // 手雷发射者ID
		public int ResTypeID;

		public UnityEngine.Vector3 UnityCollisionPoint
		{
			get
			{
				return TransformUtility.SSJJVector3ToUnityVector3(CollisionPoint.x, CollisionPoint.y, CollisionPoint.z);
			}
		}

		public UnityEngine.Vector3 UnityCollisionNormal
		{
			get
			{
				return TransformUtility.SSJJVector3ToUnityVector3(CollisionNormal.x, CollisionNormal.y, CollisionNormal.z);
			}
		}

		/// <summary>
		/// The new modifier hides EventEntity.CreateCopy. The vector fields are assigned whole
		/// rather than copied component by component, and a null source gives a default instance
		/// with HolderID -1.
		/// </summary>
		public static new GrenadeExplosionEventEntity CreateCopy(GrenadeExplosionEventEntity b)
		{
			GrenadeExplosionEventEntity a = new GrenadeExplosionEventEntity();
			if (b == null) return a;
			a.Copy(b);
			a.CopyEventEntity(b);

			a.CollisionNormal		= b.CollisionNormal;
			a.CollisionPoint		= b.CollisionPoint;
			a.HaveBulletHole		= b.HaveBulletHole;
			a.HolderID				= b.HolderID;

			return a;
		}

		/// <summary>
		/// Without baseSde, EventID is assigned even when EventIdSpecified is false. Because CollisionNormal and
		/// CollisionPoint are shared with baseSde, writing their components below also changes
		/// baseSde. ResTypeID is always overwritten.
		/// </summary>
		public static GrenadeExplosionEventEntity CreatesGrenadeExplosionEventEntity(GrenadeExplosionEventEntityData sdeData, GrenadeExplosionEventEntity baseSde)
		{
			GrenadeExplosionEventEntity sé;

			if (baseSde != null)
			{
				sé = CreateCopy(baseSde);
			}
			else
			{
				sé = new GrenadeExplosionEventEntity();
			}

			sé.ID = sdeData.BaseEventEntity.Id;
			sé.EType = sdeData.BaseEventEntity.EType;
            if (baseSde == null)
            {
                sé.EventID = sdeData.BaseEventEntity.EventId;
            }
            if (sdeData.BaseEventEntity.XSpecified)
			{
				sé.X = sdeData.BaseEventEntity.X;
			}

			if (sdeData.BaseEventEntity.YSpecified)
			{
				sé.Y = sdeData.BaseEventEntity.Y;
			}

			if (sdeData.BaseEventEntity.ZSpecified)
			{
				sé.Z = sdeData.BaseEventEntity.Z;
			}

			// When a base is given, EventID changes here only when it is flagged, and otherwise
			// keeps the base's value.
			if (sdeData.BaseEventEntity.EventIdSpecified)
			{
				sé.EventID = sdeData.BaseEventEntity.EventId;
			}

			if (sdeData.BaseEventEntity.OwnerIdSpecified)
			{
				sé.OwnerID = sdeData.BaseEventEntity.OwnerId;
			}

			if (sdeData.HolderIdSpecified)
			{
				sé.HolderID = sdeData.HolderId;
			}

			if (sdeData.HaveBulletHoleSpecified)
			{
				sé.HaveBulletHole = sdeData.HaveBulletHole;
			}

			// Both vectors take the data's components on every call, with no Specified check.
			sé.CollisionNormal.x = sdeData.CollisionNormal.X;
			sé.CollisionNormal.y = sdeData.CollisionNormal.Y;
			sé.CollisionNormal.z = sdeData.CollisionNormal.Z;
			sé.CollisionPoint.x = sdeData.CollisionPoint.X;
			sé.CollisionPoint.y = sdeData.CollisionPoint.Y;
			sé.CollisionPoint.z = sdeData.CollisionPoint.Z;


			sé.ResTypeID = sdeData.ResTypeID;
			return sé;
		}

		public override object Clone()
		{
			return CreateCopy(this);
		}
	}
}
