/*
 * Builds entities from network data records. Each builder starts from a copy of a given base
 * entity, or a fresh entity when the base is null, assigns the id, and then overwrites only the
 * fields whose Specified flag is set, so unspecified fields keep the base's values. CreateCopy and
 * Clone produce new instances that copy each subclass's own fields on top of the base Entity copy.
 */
using System;

namespace SSJJ.Model.Entity
{
    using SSJJ.Data;
    using SSJJ.Model.Entity.Client;

    class PveTowerEntity : SSJJ.Model.Entity.Entity
    {
        public int hp;
        public int maxHp;
        /// <summary>
        /// Starts at 1 and is replaced only when the data specifies a state.
        /// </summary>
        public int state = 1;

        /// <summary>
        /// For example, with a base at hp 50 and data where HpSpecified is false but MaxHpSpecified
        /// is true, the result keeps hp 50 and takes the new maxHp.
        /// </summary>
        public static PveTowerEntity CreatesPveTowerEntity(PveTowerEntityData pveTowerEntityData, PveTowerEntity sPveTowerEntity)
        {
            PveTowerEntity towerEntity = sPveTowerEntity != null ? CreateCopy(sPveTowerEntity) : new PveTowerEntity();
            towerEntity.ID = pveTowerEntityData.Id;
            towerEntity.EType = (int)ClientEntityType.ET_TOWER;
            if (pveTowerEntityData.XSpecified) towerEntity.X = pveTowerEntityData.X;
            if (pveTowerEntityData.YSpecified) towerEntity.Y = pveTowerEntityData.Y;
            if (pveTowerEntityData.ZSpecified) towerEntity.Z = pveTowerEntityData.Z;
            if (pveTowerEntityData.HpSpecified) towerEntity.hp = pveTowerEntityData.Hp;
            if (pveTowerEntityData.MaxHpSpecified) towerEntity.maxHp = pveTowerEntityData.MaxHp;
            if (pveTowerEntityData.StateSpecified)
            {
                towerEntity.state = pveTowerEntityData.State;
            }

            return towerEntity;
        }

        /// <summary>
        /// A null source yields a default tower instead of throwing.
        /// </summary>
        public static PveTowerEntity CreateCopy(PveTowerEntity b)
        {
            PveTowerEntity towerEntity = new PveTowerEntity();
            if (null == b)
            {
                return towerEntity;
            }
            towerEntity.Copy(b);
            towerEntity.hp = b.hp;
            towerEntity.maxHp = b.maxHp;
            towerEntity.state = b.state;
            return towerEntity;
        }

        public override System.Object Clone()
        {
            return CreateCopy(this);
        }
    }

    public class SceneBuffEntity : Entity
    {
        public string bufName = "";
        public float radius = 0f;
        public int lv = 0;

        public SceneBuffEntity()
        {
            EType = (int)ClientEntityType.ET_SCENE_BUFFER;
        }

        /// <summary>
        /// Expects a SceneBuffEntity. The type code is set again after base.Copy so the copy stays
        /// marked as a scene buffer.
        /// </summary>
        public override void Copy(Entity entity)
        {
            SceneBuffEntity e = entity as SceneBuffEntity;
            base.Copy(e);
            bufName = e.bufName;
            radius = e.radius;
            EType = (int)ClientEntityType.ET_SCENE_BUFFER;
            lv = e.lv;
        }

        public override System.Object Clone()
        {
            SceneBuffEntity entity = new SceneBuffEntity();
            entity.Copy(this);
            return entity;
        }

        /// <summary>
        /// Unlike the other builders, no type is assigned here, so the ET_SCENE_BUFFER set by the
        /// constructor stands.
        /// </summary>
        public static SceneBuffEntity buildSceneBuffEntity(SceneBufEntityData sceneBufEntityData, SceneBuffEntity b)
        {
            SceneBuffEntity sceneBuffEntity = new SceneBuffEntity();
            if (null != b)
            {
                sceneBuffEntity.Copy(b);
            }
            sceneBuffEntity.ID = sceneBufEntityData.Id;
            if (sceneBufEntityData.XSpecified) sceneBuffEntity.X = sceneBufEntityData.X;
            if (sceneBufEntityData.YSpecified) sceneBuffEntity.Y = sceneBufEntityData.Y;
            if (sceneBufEntityData.ZSpecified) sceneBuffEntity.Z = sceneBufEntityData.Z;
            if (sceneBufEntityData.BufNameSpecified) sceneBuffEntity.bufName = sceneBufEntityData.BufName;
            if (sceneBufEntityData.RadiusSpecified) sceneBuffEntity.radius = sceneBufEntityData.Radius;
            if (sceneBufEntityData.LvSpecified) sceneBuffEntity.lv = sceneBufEntityData.Lv;
            

            return sceneBuffEntity;
        }
    }


    public class SceneWeaponEntity : Entity
    {
        /// <summary>
        /// ID and EType are set again after Copy. A null weaponName on the source leaves the new
        /// entity's empty-string default in place.
        /// </summary>
        public static SceneWeaponEntity CreateCopy(SceneWeaponEntity b)
        {
            SceneWeaponEntity wpnEntity = new SceneWeaponEntity();
            if (null == b)
            {
                return wpnEntity;
            }
            wpnEntity.Copy(b);
            wpnEntity.ID = b.ID;
            wpnEntity.EType = b.EType;
            if (null != b.weaponName)
            {
                wpnEntity.weaponName = b.weaponName;
            }
            wpnEntity.yaw = b.yaw;
            return wpnEntity;
        }

        public override System.Object Clone()
        {
            return CreateCopy(this);
        }

        public static SceneWeaponEntity CreateSceneWeaponEntity(SceneWeaponEntityData bhwData, SceneWeaponEntity baseBhw)
        {
            SceneWeaponEntity wpnEntity = null != baseBhw ? CreateCopy(baseBhw) : new SceneWeaponEntity();
            wpnEntity.ID = bhwData.Id;
            // The value 3 equals ClientEntityType.ET_SCENE_WEAPON.
            wpnEntity.EType = 3;
            if (bhwData.XSpecified) wpnEntity.X = bhwData.X;
            if (bhwData.YSpecified) wpnEntity.Y = bhwData.Y;
            if (bhwData.ZSpecified) wpnEntity.Z = bhwData.Z;
            // The raw name is converted through WeaponConstant.getChannelWeaponName before it is
            // stored.
            if (bhwData.WeaponNameSpecified) wpnEntity.weaponName = SSJJ.Model.Weapon.WeaponConstant.getChannelWeaponName(bhwData.WeaponName);
            if (bhwData.YawSpecified) wpnEntity.yaw = bhwData.Yaw;
            return wpnEntity;
        }

        public string weaponName = "";
        public float yaw = 0.0f;
    }

    public class ShowDamageEventEntity : EventEntity
    {
        public bool DamageAdd;
        public bool HeadShot;
        public int Damage;
        public static ShowDamageEventEntity CreateCopy(ShowDamageEventEntity b)
        {
            ShowDamageEventEntity entity = new ShowDamageEventEntity();
            if (null == b)
            {
                return entity;
            }
            // Copy brings over the base Entity fields and CopyEventEntity the event fields; both
            // calls are needed for a full copy.
            entity.Copy(b);
            entity.CopyEventEntity(b);
            entity.DamageAdd = b.DamageAdd;
            entity.HeadShot = b.HeadShot;
            entity.Damage = b.Damage;
            return entity;
        }

        public override System.Object Clone()
        {
            return CreateCopy(this);
        }

        /// <summary>
        /// Id, type, position, event id and owner come from the nested BaseEventEntity record, and
        /// DamageAdd, HeadShot and Damage are overlaid only when specified.
        /// </summary>
        public static ShowDamageEventEntity CreateShowDamageEventEntity(ShowDamageEventEntityData sdeData, ShowDamageEventEntity baseSde)
        {
            ShowDamageEventEntity sde;
            if (null != baseSde)
            {
                sde = CreateCopy(baseSde);
            }
            else
            {
                sde = new ShowDamageEventEntity();
            }

            sde.ID = sdeData.BaseEventEntity.Id;
            sde.EType = (int)sdeData.BaseEventEntity.EType;
            if (sdeData.BaseEventEntity.XSpecified) sde.X = sdeData.BaseEventEntity.X;
            if (sdeData.BaseEventEntity.YSpecified) sde.Y = sdeData.BaseEventEntity.Y;
            if (sdeData.BaseEventEntity.ZSpecified) sde.Z = sdeData.BaseEventEntity.Z;
            if (sdeData.BaseEventEntity.EventIdSpecified) sde.EventID = sdeData.BaseEventEntity.EventId;
            if (sdeData.BaseEventEntity.OwnerIdSpecified) sde.OwnerID = sdeData.BaseEventEntity.OwnerId;
            if (sdeData.DamageAddSpecified) sde.DamageAdd = sdeData.DamageAdd;
            if (sdeData.HeadshotSpecified) sde.HeadShot = sdeData.Headshot;
            if (sdeData.DamageSpecified) sde.Damage = sdeData.Damage;

            return sde;
        }
    }

    class TowerEventEntity : EventEntity
    {
        public int time = 0;
        public int range = 0;

        public static TowerEventEntity CreatesTowerEventEntity(TowerEventEntityData towerEventEntityData, TowerEventEntity sTowerEventEntity)
        {
            TowerEventEntity eventEntity = sTowerEventEntity != null ? CreateCopy(sTowerEventEntity) : new TowerEventEntity();
            eventEntity.ID = towerEventEntityData.BaseEventEntity.Id;
            eventEntity.EType = (int)towerEventEntityData.BaseEventEntity.EType;
            if (towerEventEntityData.BaseEventEntity.XSpecified) eventEntity.X = towerEventEntityData.BaseEventEntity.X;
            if (towerEventEntityData.BaseEventEntity.YSpecified) eventEntity.Y = towerEventEntityData.BaseEventEntity.Y;
            if (towerEventEntityData.BaseEventEntity.ZSpecified) eventEntity.Z = towerEventEntityData.BaseEventEntity.Z;
            if (towerEventEntityData.BaseEventEntity.EventIdSpecified) eventEntity.EventID = towerEventEntityData.BaseEventEntity.EventId;
            if (towerEventEntityData.BaseEventEntity.OwnerIdSpecified) eventEntity.OwnerID = towerEventEntityData.BaseEventEntity.OwnerId;
            // Range and time are assigned without a Specified check, so they always replace the
            // base's values.
            eventEntity.range = towerEventEntityData.Range;
            eventEntity.time = towerEventEntityData.Time;
            return eventEntity;
        }

        /// <summary>
        /// The base entity fields, the event fields, time and range are all copied.
        /// </summary>
        public static TowerEventEntity CreateCopy(TowerEventEntity b)
        {
            TowerEventEntity eventEntity = new TowerEventEntity();
            if (null == b)
            {
                return eventEntity;
            }
            eventEntity.Copy(b);
            eventEntity.CopyEventEntity(b);
            eventEntity.time = b.time;
            eventEntity.range = b.range;
            return eventEntity;
        }

        public override System.Object Clone()
        {
            return CreateCopy(this);
        }
    }
}
