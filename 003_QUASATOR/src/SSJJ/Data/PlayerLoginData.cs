/*
 * Defines the protobuf-net message for a player login. Three fields (id, player name, team) are
 * required and written even at their default value; five (character id, observer flag, hero
 * weapon, current kill count, bot flag) are optional. Each optional value sits in a nullable
 * field, where null means absent. Its property reads a default when the value is absent, its
 * Specified property reports or toggles presence, and ShouldSerialize and Reset let the serializer
 * skip or clear it. Fields the contract does not declare are kept in an extension object.
 */
using ProtoBuf;
using System.Xml.Serialization;


#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace SSJJ.Data
{
    [global::ProtoBuf.ProtoContract(Name = @"PlayerLoginData")]
    public class PlayerLoginData : global::ProtoBuf.IExtensible
    {
        private int _id;

        /// <summary>
        /// Tag 1 names this field on the wire, and IsRequired makes the serializer write it even
        /// when it is 0. TwosComplement encodes it as a plain varint, so a negative id takes ten
        /// bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        private string _playerName;

        /// <summary>
        /// Tags 1 to 8 are fixed for this message; renumbering one stops data written under the old
        /// number from being read into this property.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"playerName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string PlayerName
        {
            get { return _playerName; }
            set { _playerName = value; }
        }

        private int _team;

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"team", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Team
        {
            get { return _team; }
            set { _team = value; }
        }

        /// <summary>
        /// Null marks the character id as absent, while a stored 0 counts as present and is
        /// written.
        /// </summary>
        private long? _characterId;

        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"characterId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long CharacterId
        {
            // An absent value reads as 0, so only CharacterIdSpecified can tell an unset id from a
            // real 0.
            get { return _characterId ?? default(long); }
            set { _characterId = value; }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        public bool CharacterIdSpecified
        {
            get { return _characterId != null; }
            set
            {
                // Acts only when the requested state differs from the current one. True on an
                // absent field stores the default 0 and makes it present; false clears it to null.
                // For example, a new object given CharacterIdSpecified = true then writes field 4
                // with value 0.
                if (value == (_characterId == null)) _characterId = value ? this.CharacterId : (long?)null;
            }
        }

        /// <summary>
        /// protobuf-net finds this method and ResetCharacterId by naming convention, to decide
        /// whether to write field 4 and to clear it.
        /// </summary>
        private bool ShouldSerializeCharacterId()
            => CharacterIdSpecified;

        private void ResetCharacterId()
            => CharacterIdSpecified = false;

        private bool? _isObserver;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"isObserver", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool IsObserver
        {
            get { return _isObserver ?? default(bool); }
            set { _isObserver = value; }
        }
        
        [global::System.Xml.Serialization.XmlIgnore]
        public bool IsObserverSpecified
        {
            get => _isObserver != null;
            set
            {
                if (value == (_isObserver == null))
                    _isObserver = value ? this.IsObserver : (bool?)null;
            }
        }

        private bool ShouldSerializeIsObserver()
            => IsObserverSpecified;

        private void ResetIsObserver()
            => IsObserverSpecified = false;

        private string _heroWeapon;

        [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name = @"heroWeapon", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string HeroWeapon
        {
            // A null field reads as an empty string. Assigning null clears presence, while
            // assigning "" keeps the field present and written.
            get => _heroWeapon ?? "";
            set => _heroWeapon = value;
        }

        [global::System.Xml.Serialization.XmlIgnore]
        public bool HeroWeaponSpecified
        {
            get => _heroWeapon != null;
            set
            {
                if (value == (_heroWeapon == null))
                    _heroWeapon = value ? this.HeroWeapon : (string)null;
            }
        }

        private bool ShouldSerializeHeroWeapon()
            => HeroWeaponSpecified;

        private void ResetHeroWeapon()
            => HeroWeaponSpecified = false;

        private int? _curKillNum;


        [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name = @"curKillNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int CurKillNum
        {
            get => _curKillNum ?? default(int);
            // Any assignment, including 0, marks the count as specified, so the value is written
            // from then on.
            set => _curKillNum = value;
        }

        [global::System.Xml.Serialization.XmlIgnore]
        public bool CurKillNumSpecified
        {
            get => _curKillNum != null;
            set
            {
                if (value == (_curKillNum == null))
                    _curKillNum = value
                        ? this.CurKillNum
                        : (int?)null;
            }
        }

        private bool ShouldSerializeCurKillNum()
            => CurKillNumSpecified;

        private void ResetCurKillNum()
            => CurKillNumSpecified = false;

        private bool? _isBot;

        [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = false, Name = @"isBot", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool IsBot
        {
            get => _isBot ?? default(bool);
            set => _isBot = value;
        }

        [global::System.Xml.Serialization.XmlIgnore]
        public bool IsBotSpecified
        {
            get => _isBot != null;
            set
            {
                if (value == (_isBot == null))
                    _isBot = value
                        ? this.IsBot
                        : (bool?)null;
            }
        }

        private bool ShouldSerializeIsBot()
            => IsBotSpecified;

        private void ResetIsBot()
            => IsBotSpecified = false;

        private IExtension extensionObject;
        /// <summary>
        /// Returns the store for fields this contract does not declare, which protobuf-net uses to
        /// write them back out; the store is created only when createIfMissing is true.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
