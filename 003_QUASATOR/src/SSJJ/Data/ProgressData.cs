/*
 * Carries one progress entry as a protobuf-net message with three optional fields: a ProgressType
 * value, an integer time and a player name. Each field uses a nullable backing field so absence
 * stays distinct from the default. Each also has Specified, ShouldSerialize and Reset members that
 * the serializer finds by name. An extension object holds any unknown fields so they are written
 * back out.
 */
using System;
using System.Xml.Serialization;
using ProtoBuf;

namespace SSJJ.Data
{
    [global::ProtoBuf.ProtoContract(Name=@"ProgressData")]
    public class ProgressData : global::ProtoBuf.IExtensible
    {
        #region type
        /// <summary>
        /// An enum is sent as the varint of its underlying number. When absent, Type reads
        /// default(ProgressType), the value 0, whether or not a named member has it.
        /// </summary>
        private ProgressType? _type;

        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ProgressType Type
        {
            get { return _type ?? default(ProgressType); }
            set { _type = value; }
        }
        [XmlIgnore]
        public bool TypeSpecified
        {
            get { return _type != null; }
            set { if (value == (_type == null)) _type = value ? Type : (ProgressType?)null; }
        }
        private bool ShouldSerializeType() { return TypeSpecified; }
        private void ResetType() { TypeSpecified = false; }
        #endregion

        #region time
        private int? _time;

        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Time
        {
            get { return _time ?? default(int); }
            set { _time = value; }
        }
        [XmlIgnore]
        public bool TimeSpecified
        {
            get { return _time != null; }
            set { if (value == (_time== null)) _time = value ? Time : (int?)null; }
        }
        private bool ShouldSerializeTime() { return TimeSpecified; }
        private void ResetTime() { TimeSpecified = false; }
        #endregion

        #region playerName
        private string _playerName;

        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"playerName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string PlayerName
        {
            // An absent name reads as an empty string, so a stored empty name and a missing one
            // look alike here; PlayerNameSpecified tells them apart. Assigning null makes the
            // field absent again.
            get { return _playerName ?? ""; }
            set { _playerName = value; }
        }

        [XmlIgnore]
        public bool PlayerNameSpecified
        {
            get { return _playerName != null; }
            // Setting true while the name is null stores "" through the getter, so the field
            // becomes present and is written as an empty string.
            set { if (value == (_playerName == null)) _playerName = value ? PlayerName : (string)null; }
        }
        private bool ShouldSerializePlayerName() { return PlayerNameSpecified; }
        private void ResetPlayerName() { PlayerNameSpecified = false; }
        #endregion

        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
