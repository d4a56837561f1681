/*
 * Carries three optional integers as a protobuf-net message. Each integer is kept in a nullable
 * field, so an unset value stays off the wire while reads still return 0. Each Specified property,
 * ShouldSerialize method and Reset method works on its member's backing field. Unknown tags read
 * from the wire are kept in the extension object.
 */
using System;
using System.Xml.Serialization;
using ProtoBuf;
namespace SSJJ.Data
{
    [ProtoContract(Name = @"AchievementData")]
    public class AchievementData : global::ProtoBuf.IExtensible
    {
        public AchievementData() { }
        private int? _type = null;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Type
        {
            get { return _type ?? default(int); }
            set { _type = value; }
        }
        [XmlIgnore]
        public bool TypeSpecified
        {
            get { return _type != null; }
            // Changes state only when the request differs from the current state. With _type null,
            // setting true stores Type's fallback of 0. With _type 5, setting true does nothing
            // and setting false clears it.
            set { if (value == (_type == null)) _type = value ? Type : (int?)null; }
        }
        private bool ShouldSerializeType() { return TypeSpecified; }
        private void ResetType() { TypeSpecified = false; }
        private int? _now = null;
        /// <summary>
        /// Tags run 1, 4, 3 in declaration order. The wire uses these numbers rather than the
        /// order, so Now travels as tag 4 and Max as tag 3.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"now", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Now
        {
            get { return _now ?? default(int); }
            set { _now = value; }
        }
        [XmlIgnore]
        public bool NowSpecified
        {
            get { return _now != null; }
            set { if (value == (_now == null)) _now = value ? Now : (int?)null; }
        }
        private bool ShouldSerializeNow() { return NowSpecified; }
        private void ResetNow() { NowSpecified = false; }
        private int? _max = null;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"max", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Max
        {
            get { return _max ?? default(int); }
            set { _max = value; }
        }
        [XmlIgnore]
        public bool MaxSpecified
        {
            get { return _max != null; }
            set { if (value == (_max == null)) _max = value ? Max : (int?)null; }
        }
        private bool ShouldSerializeMax() { return MaxSpecified; }
        private void ResetMax() { MaxSpecified = false; }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
