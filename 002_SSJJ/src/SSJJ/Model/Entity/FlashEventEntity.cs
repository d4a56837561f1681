/*
 * A flash event that carries a target point and a resource id on top of the event fields. The
 * factory builds it from a data object over an optional base, and CreateCopy, also used by Clone,
 * duplicates the entity and event fields of its source.
 */
using SSJJ.Data;

namespace SSJJ.Model.Entity
{
    /// <summary>
    /// Has no access modifier, so the class is internal to its assembly.
    /// </summary>
    class FlashEventEntity: EventEntity
    {
        public float targetX;
        public float targetY;
        public float targetZ;
        public int resId;

        /// <summary>
        /// The base fields follow the Specified rule. The target coordinates and resId are assigned
        /// without any check, so they always take the data's values. EventID is set to 46 as the
        /// last step, which overrides whatever EventId the data or the base supplied.
        /// </summary>
        public static FlashEventEntity CreatesFlastEventEntity(FlashEventEntityData flashEventEntityData, FlashEventEntity sFlashEventEntity)
        {
            FlashEventEntity flashEntity = (null != sFlashEventEntity)? CreateCopy(sFlashEventEntity) : new FlashEventEntity();
            flashEntity.ID = flashEventEntityData.BaseEventEntity.Id;
            flashEntity.EType = flashEventEntityData.BaseEventEntity.EType;
            if (flashEventEntityData.BaseEventEntity.XSpecified)
            {
                flashEntity.X = flashEventEntityData.BaseEventEntity.X;
            }

            if (flashEventEntityData.BaseEventEntity.YSpecified)
            {
                flashEntity.Y = flashEventEntityData.BaseEventEntity.Y;
            }

            if (flashEventEntityData.BaseEventEntity.ZSpecified)
            {
                flashEntity.Z = flashEventEntityData.BaseEventEntity.Z;
            }

            if (flashEventEntityData.BaseEventEntity.EventIdSpecified)
            {
                flashEntity.EventID = flashEventEntityData.BaseEventEntity.EventId;
            }

            if (flashEventEntityData.BaseEventEntity.OwnerIdSpecified)
            {
                flashEntity.OwnerID = flashEventEntityData.BaseEventEntity.OwnerId;
            }

            flashEntity.targetX = flashEventEntityData.TargetX;
            flashEntity.targetY = flashEventEntityData.TargetY;
            flashEntity.targetZ = flashEventEntityData.TargetZ;
            flashEntity.resId = flashEventEntityData.ResId;

            flashEntity.EventID = 46;

            return flashEntity;
        }

        /// <summary>
        /// The new modifier hides EventEntity.CreateCopy, so this call returns a FlashEventEntity.
        /// A null source gives a default instance.
        /// </summary>
        public new static FlashEventEntity CreateCopy(FlashEventEntity b)
        {
            FlashEventEntity a = new FlashEventEntity();
            if(b == null) return a;
            a.Copy(b);
            a.CopyEventEntity(b);
            return a;
        }

        public override object Clone()
        {
            return CreateCopy(this);
        }
    }
}
