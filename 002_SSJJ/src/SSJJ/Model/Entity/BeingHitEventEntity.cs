/*
 * Holds one hit as an event entity: parent and shoot ids, a kill flag, weapon id and name, damage,
 * hit part and a shot end point split into X, Y and Z. Instances come either from CreateCopy,
 * which Clone also uses, or from CreateBeingHitEventEntity. That factory starts from a copy of an
 * optional base and lets the data object replace only the fields it flags as specified.
 */
using UnityEngine;
using SSJJ.Utility;
using SSJJ.Data;

namespace SSJJ.Model.Entity
{
	public class BeingHitEventEntity : EventEntity
	{
		public int parentId = 0;

		public int shootId = 0;

		public bool isKill = false;

		public int weaponId = 0;
		//武器名称
		public string weaponName;
		/// <summary>
		/// 伤害量
		/// </summary>
		public int damage = 0;

		/// <summary>
		/// 命中部位
		/// </summary>
		public int hitgroup = 0;

		public float shootEndPositionX = 0;
		
		public float shootEndPositionY = 0;
		
		public float shootEndPositionZ = 0;

		/// <summary>
		/// Tags each new instance with EventID 4 from EntityType, and that value survives the
		/// factory unless EventIdSpecified is true.
		/// </summary>
		public BeingHitEventEntity ()
		{
			EventID = EntityType.BeingHitEventEntity;
		}

		
		/// <summary>
		/// A null source gives a default instance instead of throwing. Copy and CopyEventEntity
		/// bring the base and event fields, including StartTime and LiveTime, and then the hit
		/// fields are copied one by one.
		/// </summary>
		public static BeingHitEventEntity CreateCopy(BeingHitEventEntity b)
		{
			BeingHitEventEntity a = new BeingHitEventEntity();
			if(b == null) return a;
			a.Copy(b);
			a.CopyEventEntity(b);
			
			a.parentId = b.parentId;
			a.shootId = b.shootId;
			a.isKill = b.isKill;
			a.weaponId = b.weaponId;
			a.weaponName = b.weaponName;
			a.damage = b.damage;
			a.hitgroup = b.hitgroup;
			a.shootEndPositionX =  b.shootEndPositionX;
			a.shootEndPositionY =  b.shootEndPositionY;
			a.shootEndPositionZ =  b.shootEndPositionZ;
			return a;
		}
		
		/// <summary>
		/// ID and EType always come from the data, and every other field changes only when its
		/// Specified flag is true. Example: baseSde.damage 30 with DamageSpecified false gives
		/// damage 30, while without a base it would be 0. StartTime and LiveTime are never read
		/// from the data, and a null sdeData throws NullReferenceException.
		/// </summary>
		public static BeingHitEventEntity CreateBeingHitEventEntity(BeingHitEventEntityData sdeData, BeingHitEventEntity baseSde)
		{
			BeingHitEventEntity sé;
			if (baseSde != null)
			{
				sé = CreateCopy(baseSde);
			}
			else
			{
				sé = new BeingHitEventEntity();
			}
				
			sé.ID = sdeData.BaseEventEntity.Id;
			sé.EType = sdeData.BaseEventEntity.EType;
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

			if (sdeData.BaseEventEntity.EventIdSpecified)
			{
				sé.EventID = sdeData.BaseEventEntity.EventId;
			}

			if (sdeData.BaseEventEntity.OwnerIdSpecified)
			{
				sé.OwnerID = sdeData.BaseEventEntity.OwnerId;
			}

			if (sdeData.ParentIdSpecified)
			{
				sé.parentId = sdeData.ParentId;
			}

			if (sdeData.ShootIdSpecified)
			{
				sé.shootId = sdeData.ShootId;
			}

			if (sdeData.IsKillSpecified)
			{
				sé.isKill = sdeData.IsKill;
			}

			if (sdeData.WeaponIdSpecified)
			{
				sé.weaponId = sdeData.WeaponId;
			}
			//武器名称
			if (sdeData.WeaponNameSpecified)
			{
				sé.weaponName = sdeData.WeaponName;
			}
			if (sdeData.DamageSpecified)
			{
				sé.damage = sdeData.Damage;
			}

			if (sdeData.HitgroupSpecified)
			{
				sé.hitgroup = sdeData.Hitgroup;
			}

			if (sdeData.ShootEndPositionXSpecified)
			{
				sé.shootEndPositionX = sdeData.ShootEndPositionX;
			}

			if (sdeData.ShootEndPositionYSpecified)
			{
				sé.shootEndPositionY = sdeData.ShootEndPositionY;
			}

			if (sdeData.ShootEndPositionZSpecified)
			{
				sé.shootEndPositionZ = sdeData.ShootEndPositionZ;
			}
				
			return sé;
		}

		public override object Clone()
		{
			return BeingHitEventEntity.CreateCopy(this);
		}
	}
}
