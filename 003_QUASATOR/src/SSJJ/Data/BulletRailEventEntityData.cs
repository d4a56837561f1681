/*
 * Describes a bullet's straight path as a protobuf-net message. It carries a required shared event
 * base, an optional resource type ID, and optional start and end positions. The ID uses a nullable
 * backing field so "absent" differs from 0. The positions are references where null means absent,
 * and fields the class doesn't know are kept in the extension object.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using ProtoBuf;

namespace SSJJ.Data
{
    [ProtoContract(Name = @"BulletRailEventEntityData")]
    public class BulletRailEventEntityData : IExtensible
    {

        /// <summary>
        /// Required, with no Specified flag; it stays null until a caller assigns it.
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
                // State changes only when the flag flips: turning it on from unset stores 0, and
                // turning it off from set clears the ID.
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

        private Vector3DData _startPos = null;
        /// <summary>
        /// A null position isn't written and reads back as null. The two positions are independent,
        /// so one may be present without the other.
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        [ProtoMember(3, IsRequired = false, Name = @"startPos", DataFormat = DataFormat.Default)]
        public Vector3DData StartPos
        {
            get { return _startPos; }
            set { _startPos = value; }
        }
        private Vector3DData _endPos = null;
        [System.ComponentModel.DefaultValue(null)]
        [ProtoMember(4, IsRequired = false, Name = @"endPos", DataFormat = DataFormat.Default)]
        public Vector3DData EndPos
        {
            get { return _endPos; }
            set { _endPos = value; }

        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
