/*
 * Describes one group message as a protobuf-net message: a message type enum, a skill name and
 * level, maximum and current hero counts, and a player name, all optional fields 1 to 6. Each
 * value sits in a nullable backing field, so null marks an absent field. In that case the
 * properties return the enum's zero value, 0 or an empty string. Specified flags plus private
 * ShouldSerialize and Reset methods report presence to protobuf-net, which writes only present
 * fields. Unknown fields land in an extension object and are written back out.
 */
using ProtoBuf;
using System;

namespace SSJJ.Data
{
    [ProtoContract(Name = @"RecreationGroupMessageData")]
    public class RecreationGroupMessageData : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// The enum travels as a varint of its underlying number; when absent, Type reads as the
        /// enum's value 0.
        /// </summary>
        private RecreationGroupMessageType? _type;
        [ProtoMember(1, IsRequired = false, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public RecreationGroupMessageType Type
        {
            get { return _type ?? default(RecreationGroupMessageType); }
            set { _type = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool TypeSpecified
        {
            get { return _type != null; }
            // Setting true on an absent type stores the enum's value 0 as a present field, so it
            // will then be written.
            set { if (value == (_type == null)) _type = value ? this.Type : (RecreationGroupMessageType?)null; }
        }
        private bool ShouldSerializeType() { return TypeSpecified; }
        private void ResetType() { TypeSpecified = false; }

        private string _skillName;
        [ProtoMember(2, IsRequired = false, Name = @"skillName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string SkillName
        {
            // Returns an empty string when absent so callers never get null, which means SkillName
            // alone can't tell absent from empty; use SkillNameSpecified for that.
            get { return _skillName ?? ""; }
            // Assigning null makes the field absent again; assigning an empty string keeps it
            // present and writes a zero-length string.
            set { _skillName = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool SkillNameSpecified
        {
            get { return _skillName != null; }
            // Setting true on an absent name stores the empty string from the getter; setting
            // false clears it to null.
            set { if (value == (_skillName == null)) _skillName = value ? this.SkillName : (string)null; }
        }
        private bool ShouldSerializeSkillName() { return SkillNameSpecified; }
        private void ResetSkillName() { SkillNameSpecified = false; }

        /// <summary>
        /// Level is optional; an unset level reads as 0 and is omitted when writing.
        /// </summary>
        private int? _lv;
        [ProtoMember(3, IsRequired = false, Name = @"lv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Lv
        {
            get { return _lv ?? default(int); }
            set { _lv = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool LvSpecified
        {
            get { return _lv != null; }
            set { if (value == (_lv == null)) _lv = value ? this.Lv : (int?)null; }
        }
        private bool ShouldSerializeLv() { return LvSpecified; }
        private void ResetLv() { LvSpecified = false; }

        /// <summary>
        /// No check ties CurrentHeroNum to MaxHeroNum; each is written on its own when present.
        /// </summary>
        private int? _maxHeroNum;
        [ProtoMember(4, IsRequired = false, Name = @"maxHeroNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int MaxHeroNum
        {
            get { return _maxHeroNum ?? default(int); }
            set { _maxHeroNum = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool MaxHeroNumSpecified
        {
            get { return _maxHeroNum != null; }
            set { if (value == (_maxHeroNum == null)) _maxHeroNum = value ? this.MaxHeroNum : (int?)null; }
        }
        private bool ShouldSerializeMaxHeroNum() { return MaxHeroNumSpecified; }
        private void ResetMaxHeroNum() { MaxHeroNumSpecified = false; }

        private int? _currentHeroNum;
        [ProtoMember(5, IsRequired = false, Name = @"currentHeroNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int CurrentHeroNum
        {
            get { return _currentHeroNum ?? default(int); }
            set { _currentHeroNum = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool CurrentHeroNumSpecified
        {
            get { return _currentHeroNum != null; }
            set { if (value == (_currentHeroNum == null)) _currentHeroNum = value ? this.CurrentHeroNum : (int?)null; }
        }
        private bool ShouldSerializeCurrentHeroNum() { return CurrentHeroNumSpecified; }
        private void ResetCurrentHeroNum() { CurrentHeroNumSpecified = false; }

        /// <summary>
        /// Field 6 behaves like SkillName: null is absent, and an empty string is present.
        /// </summary>
        private string _playerName;
        [ProtoMember(6, IsRequired = false, Name = @"playerName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string PlayerName
        {
            get { return _playerName ?? ""; }
            set { _playerName = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool PlayerNameSpecified
        {
            get { return _playerName != null; }
            set { if (value == (_playerName == null)) _playerName = value ? this.PlayerName : (string)null; }
        }
        private bool ShouldSerializePlayerName() { return PlayerNameSpecified; }
        private void ResetPlayerName() { PlayerNameSpecified = false; }

        /// <summary>
        /// Keeps unknown fields; created only when GetExtensionObject is called with
        /// createIfMissing true.
        /// </summary>
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
