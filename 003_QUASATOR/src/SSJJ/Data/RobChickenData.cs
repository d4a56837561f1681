/*
 * Carries a message whose kind is given by a RobChickenMessageType, with two repeated fields of
 * names and counts plus optional chicken count, added hit points and section chicken count. Scalar
 * fields use nullable backing fields with Specified flags and private ShouldSerialize and Reset
 * methods, so protobuf-net writes only present values. The repeated fields are read-only lists
 * that always exist, and reading appends items to them. Unknown fields are kept in an extension
 * object.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace SSJJ.Data
{
    [ProtoContract(Name = @"RobChickenData")]
    public class RobChickenData : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// An absent type reads as the enum's value 0.
        /// </summary>
        private RobChickenMessageType? _type;
        [ProtoMember(1, IsRequired = false, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public RobChickenMessageType Type
        {
            get { return _type ?? default(RobChickenMessageType); }
            set { _type = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool TypeSpecified
        {
            get { return _type != null; }
            // Setting true while absent stores the enum's value 0; setting false clears it to
            // null.
            set { if (value == (_type == null)) _type = value ? this.Type : (RobChickenMessageType?)null; }
        }
        private bool ShouldSerializeType() { return TypeSpecified; }
        private void ResetType() { TypeSpecified = false; }

        /// <summary>
        /// The list is created once and never replaced, so BestPlayerName is never null;
        /// protobuf-net adds each incoming string to it, and an empty list writes nothing for field
        /// 2.
        /// </summary>
        private readonly List<string> _bestPlayerName = new List<string>();
        [ProtoMember(2, Name = @"bestPlayerName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<string> BestPlayerName
        {
            get { return _bestPlayerName; }
        }

        /// <summary>
        /// Field 3 is not marked packed, so each count is written as its own varint entry; nothing
        /// here keeps its length equal to BestPlayerName's.
        /// </summary>
        private readonly List<int> _bestChickenNum = new List<int>();
        [ProtoMember(3, Name = @"bestChickenNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public List<int> BestChickenNum
        {
            get { return _bestChickenNum; }
        }

        /// <summary>
        /// An unset count reads as 0 and is omitted from the output, unlike an assigned 0.
        /// </summary>
        private int? _chickenNum;
        [ProtoMember(4, IsRequired = false, Name = @"chickenNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int ChickenNum
        {
            get { return _chickenNum ?? default(int); }
            set { _chickenNum = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool ChickenNumSpecified
        {
            get { return _chickenNum != null; }
            set { if (value == (_chickenNum == null)) _chickenNum = value ? this.ChickenNum : (int?)null; }
        }
        private bool ShouldSerializeChickenNum() { return ChickenNumSpecified; }
        private void ResetChickenNum() { ChickenNumSpecified = false; }

        /// <summary>
        /// Optional like the others: AddHp = 0 is written as a present zero, while an unset value
        /// is omitted.
        /// </summary>
        private int? _addHp;
        [ProtoMember(5, IsRequired = false, Name = @"addHp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int AddHp
        {
            get { return _addHp ?? default(int); }
            set { _addHp = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool AddHpSpecified
        {
            get { return _addHp != null; }
            set { if (value == (_addHp == null)) _addHp = value ? this.AddHp : (int?)null; }
        }
        private bool ShouldSerializeAddHp() { return AddHpSpecified; }
        private void ResetAddHp() { AddHpSpecified = false; }

        private int? _sectionChickenNum;
        [ProtoMember(6, IsRequired = false, Name = @"sectionChickenNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int SectionChickenNum
        {
            get { return _sectionChickenNum ?? default(int); }
            set { _sectionChickenNum = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool SectionChickenNumSpecified
        {
            get { return _sectionChickenNum != null; }
            // Clearing drops the value so field 6 is skipped; setting true on an absent value
            // stores 0.
            set { if (value == (_sectionChickenNum == null)) _sectionChickenNum = value ? this.SectionChickenNum : (int?)null; }
        }
        private bool ShouldSerializeSectionChickenNum() { return SectionChickenNumSpecified; }
        private void ResetSectionChickenNum() { SectionChickenNumSpecified = false; }

        /// <summary>
        /// Store for unknown fields, created lazily by the explicit IExtensible method.
        /// </summary>
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
