using ProtoBuf;
using System.Xml.Serialization;

#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace SSJJ.Data
{
    /// <summary>
    /// Per-player snapshot. Only the id is required, so a sender can send just the fields that
    /// changed. Each other field is sent only when its *Specified flag is true.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"PlayerPartEntityData")]
    public class PlayerPartEntityData : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Not nullable, so a new instance holds 0 and has no presence flag; a message built
        /// without setting Id still carries id 0.
        /// </summary>
        private int _id;

        /// <summary>
        /// IsRequired makes field 1 go on the wire on every serialize, even at 0, and it has no
        /// ShouldSerialize method to skip it.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// An opaque integer flag that is passed through unchanged and never read here.
        /// </summary>
        private int? _playerStateFlag;

        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"playerStateFlag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int PlayerStateFlag
        {
            // An unset flag reads as 0, so a read of 0 alone cannot tell a sent 0 from a field
            // that was never sent.
            get => _playerStateFlag ?? default(int);
            set => _playerStateFlag = value;
        }

        [global::System.Xml.Serialization.XmlIgnore]
        public bool PlayerStateFlagSpecified
        {
            get => _playerStateFlag != null;
            set
            {
                // The assignment runs only when the requested presence differs from the current
                // one. If the field is unset, true stores the getter's 0, so the field becomes
                // present with value 0. If it holds 7, false stores null and drops the 7. True on
                // a set field and false on an unset one change nothing.
                if (value == (_playerStateFlag == null))
                    _playerStateFlag = value
                        ? this.PlayerStateFlag
                        : (int?) null;
            }
        }

        /// <summary>
        /// protobuf-net looks this up by name through reflection, so being private does not hide
        /// it; a false result leaves field 2 out of the output.
        /// </summary>
        private bool ShouldSerializePlayerStateFlag()
            => PlayerStateFlagSpecified;

        /// <summary>
        /// Reset means back to unset (null), not set to 0, so the field then stops being
        /// serialized.
        /// </summary>
        private void ResetPlayerStateFlag()
            => PlayerStateFlagSpecified = false;

        private float? _x;
        
        /// <summary>
        /// FixedSize sends the float as 4 bytes every time. Float has no variable-length encoding.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"x", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float X
        {
            get => _x ?? default(float);
            // Any assignment, even 0f, makes the coordinate present; the float parameter cannot
            // carry null, so only XSpecified = false makes it absent again.
            set => _x = value;
        }
        
        /// <summary>
        /// A coordinate of 0 that is set on purpose is still sent. Only an unset coordinate is left
        /// out, so a receiver should keep its old value when the flag is false.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnore]
        public bool XSpecified
        {
            get => _x != null;
            set
            {
                // Trace: on a fresh object, XSpecified = true stores 0f, and ShouldSerializeX then
                // returns true, so x is written as a 4-byte zero.
                if (value == (_x == null))
                    _x = value ? this.X : (float?)null;
            }
        }

        private bool ShouldSerializeX()
            => XSpecified;
        
        private void ResetX()
            => XSpecified = false;

        /// <summary>
        /// Y and Z are independent fields 4 and 5 with their own flags, so a message can carry any
        /// subset of the three coordinates.
        /// </summary>
        private float? _y;

        [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name = @"y", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float Y
        {
            get => _y ?? default(float);
            set => _y = value;
        }

        [global::System.Xml.Serialization.XmlIgnore]
        public bool YSpecified
        {
            get => _y != null;
            set
            {
                if (value == (_y == null))
                    _y = value ? this.Y : (float?)null;
            }
        }

        private bool ShouldSerializeY()
            => YSpecified;

        private void ResetY()
            => YSpecified = false;

        /// <summary>
        /// Field 5 uses the same fixed 4-byte float encoding as x and y.
        /// </summary>
        private float? _z;
        
        [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name = @"z", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float Z
        {
            get => _z ?? default(float);
            set => _z = value;
        }

        [global::System.Xml.Serialization.XmlIgnore]
        public bool ZSpecified
        {
            get => _z != null;
            set
            {
                if (value == (_z == null))
                    _z = value ? this.Z : (float?)null;
            }
        }

        private bool ShouldSerializeZ()
            => ZSpecified;

        private void ResetZ()
            => ZSpecified = false;

        private string _playerName;

        /// <summary>
        /// Optional here, so a snapshot may leave the name out; a receiver should check
        /// PlayerNameSpecified.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name = @"playerName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string PlayerName
        {
            // An unset name reads as "", and assigning null through the setter clears presence,
            // just as PlayerNameSpecified = false does.
            get => _playerName ?? "";
            set => _playerName = value;
        }

        [global::System.Xml.Serialization.XmlIgnore]
        public bool PlayerNameSpecified
        {
            get => _playerName != null;
            set
            {
                // True from the unset state stores "", so an empty name is then sent; false
                // discards whatever name was held.
                if (value == (_playerName == null))
                    _playerName = value ? this.PlayerName : (string)null;
            }
        }

        private bool ShouldSerializePlayerName()
            => PlayerNameSpecified;
        
        private void ResetPlayerName()
            => PlayerNameSpecified = false;

        /// <summary>
        /// Sent as a fixed 4-byte float. The range and units are not enforced here.
        /// </summary>
        private float? _viewYaw;
        
        [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name = @"viewYaw", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float ViewYaw
        {
            get => _viewYaw ?? default(float);
            set => _viewYaw = value;
        }

        [global::System.Xml.Serialization.XmlIgnore]
        public bool ViewYawSpecified
        {
            get => _viewYaw != null;
            set
            {
                if (value == (_viewYaw == null))
                    _viewYaw = value
                        ? this.ViewYaw
                        : (float?)null;
            }
        }

        private bool ShouldSerializeViewYaw()
            => ViewYawSpecified;

        private void ResetViewYaw()
            => ViewYawSpecified = false;

        private bool? _isDead;
        
        /// <summary>
        /// DataFormat.Default writes a bool as a varint 0 or 1, so a false that was set on purpose
        /// is still written.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = false, Name = @"isDead", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool IsDead
        {
            get => _isDead ?? default(bool);
            set => _isDead = value;
        }

        [global::System.Xml.Serialization.XmlIgnore]
        public bool IsDeadSpecified
        {
            get => _isDead != null;
            set
            {
                // IsDeadSpecified = true on an unset field stores false, because that is what the
                // getter returns for null.
                if (value == (_isDead == null))
                    _isDead = value
                        ? this.IsDead
                        : (bool?)null;
            }
        }

        private bool ShouldSerializeIsDead()
            => IsDeadSpecified;

        private void ResetIsDead()
            => IsDeadSpecified = false;

        /// <summary>
        /// TwosComplement is a plain varint, so a negative hp would take 10 bytes on the wire.
        /// </summary>
        private int? _hp;
        
        /// <summary>
        /// A missing hp reads as 0, which looks the same as a sent 0 unless HpSpecified is checked.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = false, Name = @"hp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Hp
        {
            get => _hp ?? default(int);
            set => _hp = value;
        }

        [global::System.Xml.Serialization.XmlIgnore]
        public bool HpSpecified
        {
            get => _hp != null;
            set
            {
                if (value == (_hp == null))
                    _hp = value
                        ? this.Hp
                        : (int?)null;
            }
        }

        private bool ShouldSerializeHp()
            => HpSpecified;

        private void ResetHp()
            => HpSpecified = false;

        /// <summary>
        /// An unset flag reads as false, so "not carrying" and "not reported" look the same unless
        /// HasC4Specified is checked.
        /// </summary>
        private bool? _hasC4;

        [global::ProtoBuf.ProtoMemberAttribute(10, IsRequired = false, Name = @"hasC4", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool HasC4
        {
            get => _hasC4 ?? default(bool);
            set => _hasC4 = value;
        }

        [global::System.Xml.Serialization.XmlIgnore]
        public bool HasC4Specified
        {
            get => _hasC4 != null;
            set
            {
                if (value == (_hasC4 == null))
                   _hasC4 = value
                        ? this.HasC4
                        : (bool?)null;
            }
        }

        private bool ShouldSerializeHasC4()
            => HasC4Specified;

        private void ResetHasC4()
            => HasC4Specified = false;

        /// <summary>
        /// The same unset-reads-false rule applies here, so a receiver should check
        /// IsFootstepSpecified.
        /// </summary>
        private bool? _isFootstep;
        
        [global::ProtoBuf.ProtoMemberAttribute(11, IsRequired = false, Name = @"isFootstep", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool IsFootstep
        {
            get => _isFootstep ?? default(bool);
            set => _isFootstep = value;
        }

        [global::System.Xml.Serialization.XmlIgnore]
        public bool IsFootstepSpecified
        {
            get => _isFootstep != null;
            set
            {
                if (value == (_isFootstep == null))
                   _isFootstep = value
                        ? this.IsFootstep
                        : (bool?)null;
            }
        }

        private bool ShouldSerializeIsFootstep()
            => IsFootstepSpecified;

        private void ResetIsFootstep()
            => IsFootstepSpecified = false;
        
        private string _career;
        
        /// <summary>
        /// Career is a plain string with no fixed set of values here. Like the other optional
        /// strings, it is sent only when non-null.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(12, IsRequired = false, Name = @"career", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string Career
        {
            // Unset reads as "", so an empty career read back does not show that one was sent.
            get => _career ?? "";
            set => _career = value;
        }

        [global::System.Xml.Serialization.XmlIgnore]
        public bool CareerSpecified
        {
            get => _career != null;
            set
            {
                if (value == (_career == null))
                    _career = value ? this.Career : (string)null;
            }
        }

        private bool ShouldSerializeCareer()
            => CareerSpecified;

        private void ResetCareer()
            => CareerSpecified = false;

        /// <summary>
        /// TeamId (field 13) and Team (field 15) are separate fields, and nothing here keeps them
        /// in step.
        /// </summary>
        private int? _teamId;

        [global::ProtoBuf.ProtoMemberAttribute(13, IsRequired = false, Name = @"teamId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int TeamId
        {
            get => _teamId ?? default(int);
            set => _teamId = value;
        }

        [global::System.Xml.Serialization.XmlIgnore]
        public bool TeamIdSpecified
        {
            get => _teamId != null;
            set
            {
                if (value == (_teamId == null))
                    _teamId = value
                        ? this.TeamId
                        : (int?)null;
            }
        }
        
        private bool ShouldSerializeTeamId()
            => TeamIdSpecified;
        
        private void ResetTeamId()
            => TeamIdSpecified = false;

        private bool? _onLadder;
        
        /// <summary>
        /// OnLadder follows the same unset-reads-false rule as the other bool fields.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(14, IsRequired = false, Name = @"onLadder", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool OnLadder
        {
            get => _onLadder ?? default(bool);
            set => _onLadder = value;
        }

        [global::System.Xml.Serialization.XmlIgnore]
        public bool OnLadderSpecified
        {
            get => _onLadder != null;
            set
            {
                if (value == (_onLadder == null))
                    _onLadder = value
                        ? this.OnLadder
                        : (bool?)null;
            }
        }

        private bool ShouldSerializeOnLadder()
            => OnLadderSpecified;
        
        private void ResetOnLadder()
            => OnLadderSpecified = false;

        private int? _team;

        /// <summary>
        /// Field 15 is a separate int from TeamId, so setting one leaves the other's value and
        /// presence unchanged.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(15, IsRequired = false, Name = @"team", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Team
        {
            get { return _team ?? default(int); }
            set { _team = value; }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        public bool TeamSpecified
        {
            get { return _team != null; }
            set
            {
                if (value == (_team == null))
                    _team = value ? this.Team : (int?)null;
            }
        }

        private bool ShouldSerializeTeam()
            => TeamSpecified;
        
        private void ResetTeam()
            => TeamSpecified = false;

        /// <summary>
        /// Field 16 is a long, the same as CharacterId in the join message. Narrowing it to int
        /// would cut off large ids.
        /// </summary>
        private long? _characterId;

        /// <summary>
        /// TwosComplement writes the long as a varint, so small non-negative ids take few bytes
        /// while the full 64-bit range still fits.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(16, IsRequired = false, Name = @"characterId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long CharacterId
        {
            get => _characterId ?? default(long);
            set => _characterId = value;
        }

        [global::System.Xml.Serialization.XmlIgnore]
        public bool CharacterIdSpecified
        {
            get { return _characterId != null; }
            set
            {
                // Clearing presence discards the stored id; turning it back on restores 0, not the
                // old id.
                if (value == (_characterId == null))
                    _characterId = value ? this.CharacterId : (long?)null;
            }
        }

        private bool ShouldSerializeCharacterId()
            => CharacterIdSpecified;
        
        private void ResetCharacterId()
            => CharacterIdSpecified = false;

        /// <summary>
        /// Unknown fields are kept here and written back when the message is re-serialized.
        /// </summary>
        private IExtension extensionObject;
        /// <summary>
        /// The explicit interface member passes the field by ref, so the library helper can create
        /// and store the extension lazily when createIfMissing is true.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
