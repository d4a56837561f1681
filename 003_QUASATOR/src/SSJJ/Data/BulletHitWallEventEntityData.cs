/*
 * Describes a bullet striking a wall as a protobuf-net message. It carries a required shared event
 * base, an optional resource type ID, optional contact point and surface normal vectors, and an
 * optional through-wall flag. The scalars use nullable backing fields, so "absent" differs from 0
 * or false. The two vectors are plain references where null means absent, and unknown incoming
 * fields are kept in the extension object.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using ProtoBuf;

namespace SSJJ.Data
{
    [ProtoContract(Name = @"BulletHitWallEventEntityData")]
    public class BulletHitWallEventEntityData : IExtensible
    {

        /// <summary>
        /// Marked required and has no Specified flag; it stays null until a caller assigns it.
        /// </summary>
        private BaseEventEntityData _baseEventEntity;
        [ProtoMember(1, IsRequired = true, Name = @"baseEventEntity", DataFormat = DataFormat.Default)]

        public BaseEventEntityData BaseEventEntity
        {
            get { return _baseEventEntity; }
            set { _baseEventEntity = value; }
        }

        /// <summary>
        /// 资源的TypeID
        /// <para>组合方式1:{全为此结构赋值}</para>
        /// </summary>
        private int? _resTypeID;
        [ProtoMember(2, IsRequired = false, Name = @"resTypeID", DataFormat = DataFormat.TwosComplement)]
        public int ResTypeID
        {
            get { return _resTypeID.GetValueOrDefault(); }
            set { _resTypeID = value; }
        }
        [XmlIgnore]
        public bool ResTypeIDSpecified
        {
            get { return _resTypeID != null; }
            set
            {
                // Turning the flag on from unset stores 0, and turning it off from set clears it;
                // every other case changes nothing.
                if (value == (_resTypeID == null))
                    _resTypeID = value ? ResTypeID : (int?)null;
            }
        }
        private bool ShouldSerializeResTypeID()
        {
            return ResTypeIDSpecified;
        }
        private void ResetResTypeID()
        {
            ResTypeIDSpecified = false;
        }

        private Vector3DData _collisionPoint = null;
        /// <summary>
        /// A null vector is left out of the output, and a message without field 3 reads back as
        /// null, so callers must null-check.
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        [ProtoMember(3, IsRequired = false, Name = @"collisionPoint", DataFormat = DataFormat.Default)]
        public Vector3DData CollisionPoint
        {
            get { return _collisionPoint; }
            set { _collisionPoint = value; }
        }
        private Vector3DData _collisionNormal = null;
        [System.ComponentModel.DefaultValue(null)]
        [ProtoMember(4, IsRequired = false, Name = @"collisionNormal", DataFormat = DataFormat.Default)]
        public Vector3DData CollisionNormal
        {
            get { return _collisionNormal; }
            set { _collisionNormal = value; }

        }

        /// <summary>
        /// 是否穿墙了
        /// <para>组合方式1:{全为此结构赋值}</para>
        /// </summary>
        private bool? _isThroughWall;
        /// <summary>
        /// Because the backing field is nullable, an explicit false is still sent as a varint 0,
        /// while an unset flag is not sent at all.
        /// </summary>
        [ProtoMember(5, IsRequired = false, Name = @"isThroughWall", DataFormat = DataFormat.Default)]
        public bool IsThroughWall
        {
            get { return _isThroughWall.GetValueOrDefault(); }
            set { _isThroughWall = value; }
        }
        [XmlIgnore]
        public bool IsThroughWallSpecified
        {
            get { return _isThroughWall != null; }
            set
            {
                // Follows the same toggle rule as ResTypeIDSpecified, so turning the flag on from
                // unset stores false.
                if (value == (_isThroughWall == null))
                    _isThroughWall = value ? IsThroughWall : (bool?)null;
            }
        }
        private bool ShouldSerializeIsThroughWall()
        {
            return IsThroughWallSpecified;
        }
        private void ResetIsThroughWall()
        {
            IsThroughWallSpecified = false;
        }

        /// <summary>
        /// Holds unknown wire fields, created on demand by GetExtensionObject.
        /// </summary>
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
