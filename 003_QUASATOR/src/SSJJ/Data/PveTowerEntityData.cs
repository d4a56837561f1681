/*
 * Holds one tower entity's state as a protobuf-net message: a required integer id plus optional
 * type, hit points, position, state, maximum hit points and Z rotation, numbered as fields 1 to 9
 * on the wire. Each optional value lives in a nullable backing field, so null means the field is
 * absent. The public property hides that by returning zero, while the matching Specified flag and
 * the private ShouldSerialize and Reset methods expose presence to protobuf-net, so absent fields
 * are left out when writing. Unknown fields read from the wire are kept in an extension object so
 * they survive a read-then-write round trip.
 */
using ProtoBuf;

namespace SSJJ.Data
{
    [ProtoContract(Name = @"PveTowerEntityData")]
    public class PveTowerEntityData : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Plain int rather than nullable because field 1 is required: it is always written, and
        /// zero is sent when it was never set.
        /// </summary>
        private int _id;
        /// <summary>
        /// TwosComplement writes the int as a plain varint, so a negative id costs ten bytes on the
        /// wire.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Null means field 2 was neither read nor assigned; assigning any value, zero included,
        /// marks it present.
        /// </summary>
        private int? _eType;
        [ProtoMember(2, IsRequired = false, Name = @"eType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int EType
        {
            get { return _eType ?? default(int); }
            set { _eType = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool ETypeSpecified
        {
            get { return _eType != null; }
            // Acts only when the requested flag differs from the current state. With _eType null,
            // ETypeSpecified = true stores the getter's 0, and setting it false clears the value
            // back to null. With _eType at 5, setting true changes nothing.
            set { if (value == (_eType == null)) _eType = value ? this.EType : (int?)null; }
        }
        /// <summary>
        /// protobuf-net finds these private members by name: ShouldSerializeEType decides whether
        /// field 2 is written, and ResetEType returns it to absent.
        /// </summary>
        private bool ShouldSerializeEType() { return ETypeSpecified; }
        private void ResetEType() { ETypeSpecified = false; }

        private int? _hp;
        [ProtoMember(3, IsRequired = false, Name = @"hp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Hp
        {
            get { return _hp ?? default(int); }
            set { _hp = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool HpSpecified
        {
            get { return _hp != null; }
            set { if (value == (_hp == null)) _hp = value ? this.Hp : (int?)null; }
        }
        private bool ShouldSerializeHp() { return HpSpecified; }
        private void ResetHp() { HpSpecified = false; }

        /// <summary>
        /// FixedSize makes each coordinate take exactly four bytes on the wire, whatever its value.
        /// </summary>
        private float? _x;
        [ProtoMember(4, IsRequired = false, Name = @"x", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float X
        {
            get { return _x ?? default(float); }
            set { _x = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool XSpecified
        {
            get { return _x != null; }
            // Same toggle as ETypeSpecified: clearing drops the value, and setting true on an
            // absent coordinate stores 0f.
            set { if (value == (_x == null)) _x = value ? this.X : (float?)null; }
        }
        private bool ShouldSerializeX() { return XSpecified; }
        private void ResetX() { XSpecified = false; }

        private float? _y;
        [ProtoMember(5, IsRequired = false, Name = @"y", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float Y
        {
            get { return _y ?? default(float); }
            set { _y = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool YSpecified
        {
            get { return _y != null; }
            set { if (value == (_y == null)) _y = value ? this.Y : (float?)null; }
        }
        private bool ShouldSerializeY() { return YSpecified; }
        private void ResetY() { YSpecified = false; }

        private float? _z;
        [ProtoMember(6, IsRequired = false, Name = @"z", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float Z
        {
            get { return _z ?? default(float); }
            set { _z = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool ZSpecified
        {
            get { return _z != null; }
            set { if (value == (_z == null)) _z = value ? this.Z : (float?)null; }
        }
        private bool ShouldSerializeZ() { return ZSpecified; }
        private void ResetZ() { ZSpecified = false; }

        private int? _state;
        [ProtoMember(7, IsRequired = false, Name = @"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int State
        {
            get { return _state ?? default(int); }
            set { _state = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool StateSpecified
        {
            get { return _state != null; }
            set { if (value == (_state == null)) _state = value ? this.State : (int?)null; }
        }
        private bool ShouldSerializeState() { return StateSpecified; }
        private void ResetState() { StateSpecified = false; }

        /// <summary>
        /// Nothing here checks Hp against MaxHp; both are independent optional fields.
        /// </summary>
        private int? _maxHp;
        [ProtoMember(8, IsRequired = false, Name = @"maxHp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int MaxHp
        {
            get { return _maxHp ?? default(int); }
            set { _maxHp = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool MaxHpSpecified
        {
            get { return _maxHp != null; }
            set { if (value == (_maxHp == null)) _maxHp = value ? this.MaxHp : (int?)null; }
        }
        private bool ShouldSerializeMaxHp() { return MaxHpSpecified; }
        private void ResetMaxHp() { MaxHpSpecified = false; }

        /// <summary>
        /// Field 9 is a four-byte float like the coordinates; an unset value reads back as 0f,
        /// which only RotationZSpecified tells apart from a real zero.
        /// </summary>
        private float? _rotationZ;
        [ProtoMember(9, IsRequired = false, Name = @"rotationZ", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float RotationZ
        {
            get { return _rotationZ ?? default(float); }
            set { _rotationZ = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool RotationZSpecified
        {
            get { return _rotationZ != null; }
            set { if (value == (_rotationZ == null)) _rotationZ = value ? this.RotationZ : (float?)null; }
        }
        private bool ShouldSerializeRotationZ() { return RotationZSpecified; }
        private void ResetRotationZ() { RotationZSpecified = false; }

        /// <summary>
        /// Holds fields whose numbers this class doesn't declare; it stays null until protobuf-net
        /// asks for it with createIfMissing true.
        /// </summary>
        private ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Explicit interface implementation, so it is reachable only through IExtensible;
        /// Extensible.GetExtensionObject creates the store lazily through the ref.
        /// </summary>
        ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
