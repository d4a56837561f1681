/*
 * Describes an experience update as a protobuf-net message with three optional integers at tags 1
 * to 3. Each value sits in a nullable field, and its getter returns 0 when the value is unset. Its
 * Specified flag and ShouldSerialize method report whether the value was set, and Reset clears it
 * so it is left out on write.
 */
using System.Xml.Serialization;
using ProtoBuf;

namespace SSJJ.Data
{
    [ProtoContract(Name = @"AddExpData")]
    public class AddExpData : global::ProtoBuf.IExtensible
    {
        public AddExpData() { }
        private int? _exp = null;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Exp
        {
            get { return _exp ?? default(int); }
            // Assigning even 0 marks the value as set. So Exp = 0 is written to the wire while a
            // never-assigned Exp is not, though both read back as 0.
            set { _exp = value; }
        }
        [XmlIgnore]
        public bool ExpSpecified
        {
            get { return _exp != null; }
            set { if (value == (_exp == null)) _exp = value ? Exp : (int?)null; }
        }
        private bool ShouldSerializeExp() { return ExpSpecified; }
        private void ResetExp() { ExpSpecified = false; }

        private int? _maxExp = null;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"maxExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int MaxExp
        {
            get { return _maxExp ?? default(int); }
            set { _maxExp = value; }
        }
        [XmlIgnore]
        public bool MaxExpSpecified
        {
            get { return _maxExp != null; }
            set { if (value == (_maxExp == null)) _maxExp = value ? MaxExp : (int?)null; }
        }
        private bool ShouldSerializeMaxExp() { return MaxExpSpecified; }
        private void ResetMaxExp() { MaxExpSpecified = false; }

        private int? _addExp = null;
        /// <summary>
        /// TwosComplement encodes the value as a plain varint, so a negative AddExp takes ten bytes
        /// on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"addExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int AddExp
        {
            get { return _addExp ?? default(int); }
            set { _addExp = value; }
        }
        [XmlIgnore]
        public bool AddExpSpecified
        {
            get { return _addExp != null; }
            set { if (value == (_addExp == null)) _addExp = value ? AddExp : (int?)null; }
        }
        private bool ShouldSerializeAddExp() { return AddExpSpecified; }
        private void ResetAddExp() { AddExpSpecified = false; }
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Creates the store for unrecognised fields lazily, only when createIfMissing is true.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
