/*
 * Integer type codes for entities, kept in two tables, EntityType and NetEntityType. The second
 * table adds codes 13 to 17.
 */
namespace SSJJ.Model.Entity
{
	public partial class EntityType
	{
		public const int PlayerEntity = 1;
		public const int PlayerPartEntity = 2;

		public const int BulletHitWallEventEntity = 3; //子弹打墙事件
		public const int BeingHitEventEntity = 4;
		/// <summary>
		/// GrenadeExplosionEventEntity and SceneBuffetEntity are 9 and 5 here but 5 and 9 in
		/// NetEntityType, while every other shared name has the same value in both. A code taken
		/// from one table therefore cannot stand for these two in the other.
		/// </summary>
		public const int GrenadeExplosionEventEntity = 9;
		public const int SceneWeaponEntity = 6;
		public const int BulletRailEventEntity = 7; //子弹轨道事件
		public const int ShakeEventEntity = 8;
		public const int SceneBuffetEntity = 5;
		public const int MoveEntity = 10;
		public const int EventEntity = 11;
		public const int ShowDamageEventEntity = 12;
	}

	public class NetEntityType {
		public const int PlayerEntity = 1;
		public const int PlayerPartEntity = 2;

		public const int BulletHitWallEventEntity = 3; //子弹打墙事件
		public const int BeingHitEventEntity = 4;
		public const int GrenadeExplosionEventEntity = 5;
		public const int SceneWeaponEntity = 6;
		public const int BulletRailEventEntity = 7; //子弹轨道事件
		public const int ShakeEventEntity = 8;
		public const int SceneBuffetEntity = 9;
		public const int MoveEntity = 10;
		public const int EventEntity = 11;
		public const int ShowDamageEventEntity = 12;
		public const int NPCEntity = 13;
		public const int TOWER_ENTITY = 14;
		public const int LINK_ENTITY = 15;
		public const int TOWER_EVENT_ENTITY = 16;
		public const int FLASH_EVENT_ENTITY = 17;
		
	}
}
