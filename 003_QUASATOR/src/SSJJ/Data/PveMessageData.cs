/*
 * Describes one PVE message as a protobuf-net message of eight optional fields: a
 * TowerDefenseMessageType, a player name and id, a time, lv, wave, a weapon name and a permanent
 * flag. Every field keeps presence in a nullable backing field and reads as 0, false or an empty
 * string when absent. Each exposes a Specified property plus private ShouldSerialize and Reset
 * methods that the serializer calls by name, so unset fields are left off the wire. Unknown fields
 * read from the wire are kept in the extension object and written back out.
 */
using System;
using System.Xml.Serialization;
using ProtoBuf;

namespace SSJJ.Data
{
    [global::ProtoBuf.ProtoContract(Name=@"PveMessageData")]
    public class PveMessageData : global::ProtoBuf.IExtensible
    {
        #region type  
        /// <summary>
        /// An enum is encoded as the varint of its underlying number; when absent, Type reads
        /// default(TowerDefenseMessageType), which is 0.
        /// </summary>
        private TowerDefenseMessageType? _type;

        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public TowerDefenseMessageType Type
        {
            get { return _type ?? default(TowerDefenseMessageType); }
            set { _type = value; }
        }
        [XmlIgnore]
        public bool TypeSpecified
        {
            get { return _type != null; }
            set { if (value == (_type == null)) _type = value ? Type : (TowerDefenseMessageType?)null; }
        }
        private bool ShouldSerializeType() { return TypeSpecified; }
        private void ResetType() { TypeSpecified = false; }
        #endregion

        #region playerName
        private string _playerName;
        /// <summary>
        /// Field 2 is length-prefixed UTF-8 text; DataFormat.Default is the only format a string
        /// field takes.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"playerName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string PlayerName
        {
            // A missing name and an empty name both read as ""; assigning null removes the field
            // from the output.
            get { return _playerName ?? ""; }
            set { _playerName = value; }
        }
        [XmlIgnore]
        public bool PlayerNameSpecified
        {
            get { return _playerName != null; }
            set { if (value == (_playerName == null)) _playerName = value ? PlayerName : (string)null; }
        }
        private bool ShouldSerializePlayerName() { return PlayerNameSpecified; }
        private void ResetPlayerName() { PlayerNameSpecified = false; }
        #endregion

        #region time
        private int? _time;
        /// <summary>
        /// Time is field 3 here but field 2 in ProgressData; numbers are per message, so the two
        /// are independent.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
        
        #region lv
        private int? _lv;
        [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"lv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Lv
        {
            get { return _lv ?? default(int); }
            set { _lv = value; }
        }
        [XmlIgnore]
        public bool LvSpecified
        {
            get { return _lv != null; }
            // Setting true on an absent lv stores 0 and marks it present; setting false clears it;
            // a request that matches the current state changes nothing.
            set { if (value == (_lv== null)) _lv = value ? Lv : (int?)null; }
        }
        private bool ShouldSerializeLv() { return LvSpecified; }
        private void ResetLv() { LvSpecified = false; }
        #endregion

        #region wave
        private int? _wave;
        [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name=@"wave", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Wave
        {
            get { return _wave ?? default(int); }
            set { _wave = value; }
        }
        [XmlIgnore]
        public bool WaveSpecified
        {
            get { return _wave != null; }
            set { if (value == (_wave== null)) _wave = value ? Wave : (int?)null; }
        }
        private bool ShouldSerializeWave() { return WaveSpecified; }
        private void ResetWave() { WaveSpecified = false; }
        #endregion
        
        #region playerId
        private int? _playerId;
        /// <summary>
        /// PlayerId uses TwosComplement like the other integers, so a negative id costs ten bytes
        /// on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name=@"playerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int PlayerId
        {
            get { return _playerId ?? default(int); }
            set { _playerId = value; }
        }
        [XmlIgnore]
        public bool PlayerIdSpecified
        {
            get { return _playerId != null; }
            set { if (value == (_playerId== null)) _playerId = value ? PlayerId : (int?)null; }
        }
        private bool ShouldSerializePlayerId() { return PlayerIdSpecified; }
        private void ResetPlayerId() { PlayerIdSpecified = false; }
        #endregion
        
        #region weaponName
        private string _weaponName;
        [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name=@"weaponName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string WeaponName
        {
            get { return _weaponName ?? ""; }
            set { _weaponName = value; }
        }
        [XmlIgnore]
        public bool WeaponNameSpecified
        {
            get { return _weaponName != null; }
            // Setting true on an absent weapon name stores "" and marks it present; setting false
            // discards whatever text was held.
            set { if (value == (_weaponName == null)) _weaponName = value ? WeaponName : (string)null; }
        }
        private bool ShouldSerializeWeaponName() { return WeaponNameSpecified; }
        private void ResetWeaponName() { WeaponNameSpecified = false; }
        #endregion

        #region permanent
        /// <summary>
        /// This is a three-state flag: null (not sent), false or true. Permanent alone cannot tell
        /// "not sent" from false.
        /// </summary>
        private bool? _permanent;
        /// <summary>
        /// A bool is written as a varint 0 or 1.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = false, Name=@"permanent", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool Permanent
        {
            get { return _permanent ?? default(bool); }
            set { _permanent = value; }
        }
        [XmlIgnore]
        public bool PermanentSpecified
        {
            get { return _permanent != null; }
            // If _permanent is null, setting PermanentSpecified true stores false, the getter's
            // default, so the field is then written as false, not true.
            set { if (value == (_permanent == null)) _permanent = value ? Permanent : (bool?)null; }
        }
        private bool ShouldSerializePermanent() { return PermanentSpecified; }
        private void ResetPermanent() { PermanentSpecified = false; }
        #endregion
        
        /// <summary>
        /// Holds unknown fields for round-tripping and stays null until requested with
        /// createIfMissing true.
        /// </summary>
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
