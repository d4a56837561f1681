/*
 * Defines a protobuf-net message of twelve optional skill values, nine 32-bit integers and three
 * floats, each bound to a fixed field number from 1 to 12. Every value sits in a nullable backing
 * field, so the message tells "never set" apart from "set to zero". The public property reads zero
 * when the value is absent, and its Specified twin reports and toggles presence. The private
 * ShouldSerialize and Reset methods let the serializer skip absent fields and clear them by name.
 * Fields the contract does not declare are kept in an extension object, so they survive a read
 * followed by a re-write.
 */
using System.Xml.Serialization;
using ProtoBuf;

namespace SSJJ.Data
{
    /// <summary>
    /// The contract name and each member's number form the wire schema. Changing or reusing a
    /// number breaks reading of data already written, while adding a member under a new number
    /// keeps older data readable.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"PlayerSkillAdditionalData")]
    public class PlayerSkillAdditionalData : global::ProtoBuf.IExtensible
    {

        #region damage
        /// <summary>
        /// Null means the field was never set or was not present in the decoded message; any
        /// assigned value, 0 included, counts as present.
        /// </summary>
        private int? _damage;

        /// <summary>
        /// TwosComplement writes the value as a plain varint: small non-negative numbers take one
        /// or two bytes, while any negative number takes ten.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"damage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Damage
        {
            // An absent field reads as 0, the same as a stored 0, so callers that must tell them
            // apart have to check DamageSpecified.
            get { return _damage ?? default(int); }
            // Assigning always marks the field present, so Damage = 0 puts field 1 on the wire
            // with value 0 rather than leaving it out.
            set { _damage = value; }
        }

        /// <summary>
        /// XmlIgnore keeps this presence flag from being written as its own XML element; it only
        /// exposes and changes presence.
        /// </summary>
        [XmlIgnore]
        public bool DamageSpecified
        {
            get { return _damage != null; }
            // Acts only when the requested state differs from the current one. With _damage null,
            // setting true stores Damage (0) and makes the field present. With _damage 5, setting
            // false clears it to null. Setting true while it holds 5 leaves 5 in place.
            set { if (value == (_damage== null)) _damage = value ? Damage : (int?)null; }
        }
        /// <summary>
        /// The serializer finds this method by name; returning false leaves field 1 out of the
        /// output entirely.
        /// </summary>
        private bool ShouldSerializeDamage() { return DamageSpecified; }
        /// <summary>
        /// Also found by name; clearing presence here makes Damage read 0 again and drops it from
        /// the output.
        /// </summary>
        private void ResetDamage() { DamageSpecified = false; }
        #endregion

        #region speed
        /// <summary>
        /// Uses the same presence pattern as damage, for field 2; each later region repeats it
        /// under its own number.
        /// </summary>
        private int? _speed;

        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"speed", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Speed
        {
            get { return _speed ?? default(int); }
            set { _speed = value; }
        }
        [XmlIgnore]
        public bool SpeedSpecified
        {
            get { return _speed != null; }
            set { if (value == (_speed == null)) _speed = value ? Speed : (int?)null; }
        }
        private bool ShouldSerializeSpeed() { return SpeedSpecified; }
        private void ResetSpeed() { SpeedSpecified = false; }
        #endregion

        #region limitSpeed
        private int? _limitSpeed;
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"limitSpeed", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int LimitSpeed
        {
            get { return _limitSpeed ?? default(int); }
            set { _limitSpeed = value; }
        }
        [XmlIgnore]
        public bool LimitSpeedSpecified
        {
            get { return _limitSpeed != null; }
            set { if (value == (_limitSpeed == null)) _limitSpeed = value ? LimitSpeed : (int?)null; }
        }
        private bool ShouldSerializeLimitSpeed() { return LimitSpeedSpecified; }
        private void ResetLimitSpeed() { LimitSpeedSpecified = false; }
        #endregion

        #region jumpHeight
        private int? _jumpHeight;
        [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name = @"jumpHeight", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int JumpHeight
        {
            get { return _jumpHeight ?? default(int); }
            set { _jumpHeight = value; }
        }
        [XmlIgnore]
        public bool JumpHeightSpecified
        {
            get { return _jumpHeight != null; }
            set { if (value == (_jumpHeight == null)) _jumpHeight = value ? JumpHeight : (int?)null; }
        }
        private bool ShouldSerializeJumpHeight() { return JumpHeightSpecified; }
        private void ResetJumpHeight() { JumpHeightSpecified = false; }
        #endregion

        #region stealth
        private float? _stealth;
        /// <summary>
        /// FixedSize stores the float as four raw bytes, the only wire form a protobuf float has,
        /// so its size never depends on the value.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name = @"stealth", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float Stealth
        {
            // An absent value reads as 0.0f, the same as a stored 0.0f; StealthSpecified tells
            // them apart.
            get { return _stealth ?? default(float); }
            set { _stealth = value; }
        }
        [XmlIgnore]
        public bool StealthSpecified
        {
            get { return _stealth != null; }
            // Setting true on an absent value stores 0.0f through the getter, so field 5 is then
            // written as zero rather than skipped.
            set { if (value == (_stealth == null)) _stealth = value ? Stealth : (float?)null; }
        }
        private bool ShouldSerializeStealth() { return StealthSpecified; }
        private void ResetStealth() { StealthSpecified = false; }
        #endregion

        #region deathDamage
        private int? _deathDamage;
        [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name = @"deathDamage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int DeathDamage
        {
            get { return _deathDamage ?? default(int); }
            set { _deathDamage = value; }
        }
        [XmlIgnore]
        public bool DeathDamageSpecified
        {
            get { return _deathDamage != null; }
            set { if (value == (_deathDamage == null)) _deathDamage = value ? DeathDamage : (int?)null; }
        }
        private bool ShouldSerializeDeathDamage() { return DeathDamageSpecified; }
        private void ResetDeathDamage() { DeathDamageSpecified = false; }
        #endregion

        #region deathRange
        private int? _deathRange;
        [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name = @"deathRange", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int DeathRange
        {
            get { return _deathRange ?? default(int); }
            set { _deathRange = value; }
        }
        [XmlIgnore]
        public bool DeathRangeSpecified
        {
            get { return _deathRange != null; }
            set { if (value == (_deathRange == null)) _deathRange = value ? DeathRange : (int?)null; }
        }
        private bool ShouldSerializeDeathRange() { return DeathRangeSpecified; }
        private void ResetDeathRange() { DeathRangeSpecified = false; }
        #endregion

        #region bombDamage
        private int? _bombDamage;
        [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = false, Name = @"bombDamage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int BombDamage
        {
            get { return _bombDamage ?? default(int); }
            set { _bombDamage = value; }
        }
        [XmlIgnore]
        public bool BombDamageSpecified
        {
            get { return _bombDamage != null; }
            set { if (value == (_bombDamage == null)) _bombDamage = value ? BombDamage : (int?)null; }
        }
        private bool ShouldSerializeBombDamage() { return BombDamageSpecified; }
        private void ResetBombDamage() { BombDamageSpecified = false; }
        #endregion

        #region damageReduction
        private float? _damageReduction;
        /// <summary>
        /// This is a float like stealth, so field 9 is always four bytes when present.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = false, Name = @"damageReduction", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float DamageReduction
        {
            get { return _damageReduction ?? default(float); }
            set { _damageReduction = value; }
        }
        [XmlIgnore]
        public bool DamageReductionSpecified
        {
            get { return _damageReduction != null; }
            set { if (value == (_damageReduction == null)) _damageReduction = value ? DamageReduction : (float?)null; }
        }
        private bool ShouldSerializeDamageReduction() { return DamageReductionSpecified; }
        private void ResetDamageReduction() { DamageReductionSpecified = false; }
        #endregion

        #region speedBonus
        private float? _speedBonus;
        /// <summary>
        /// Field 10 is the third and last float in the message; the remaining members are varint
        /// integers.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(10, IsRequired = false, Name = @"speedBonus", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float SpeedBonus
        {
            get { return _speedBonus ?? default(float); }
            set { _speedBonus = value; }
        }
        [XmlIgnore]
        public bool SpeedBonusSpecified
        {
            get { return _speedBonus != null; }
            set { if (value == (_speedBonus == null)) _speedBonus = value ? SpeedBonus : (float?)null; }
        }
        private bool ShouldSerializeSpeedBonus() { return SpeedBonusSpecified; }
        private void ResetSpeedBonus() { SpeedBonusSpecified = false; }
        #endregion

        #region firstWeaponDamageBonus
        private int? _firstWeaponDamageBonus;
        /// <summary>
        /// This integer is written as a varint like the others, so a negative bonus costs ten bytes
        /// on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(11, IsRequired = false, Name = @"firstWeaponDamageBonus", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int FirstWeaponDamageBonus
        {
            get { return _firstWeaponDamageBonus ?? default(int); }
            set { _firstWeaponDamageBonus = value; }
        }
        [XmlIgnore]
        public bool FirstWeaponDamageBonusSpecified
        {
            get { return _firstWeaponDamageBonus != null; }
            set { if (value == (_firstWeaponDamageBonus == null)) _firstWeaponDamageBonus = value ? FirstWeaponDamageBonus : (int?)null; }
        }
        private bool ShouldSerializeFirstWeaponDamageBonus() { return FirstWeaponDamageBonusSpecified; }
        private void ResetFirstWeaponDamageBonus() { FirstWeaponDamageBonusSpecified = false; }
        #endregion

        #region flySpeed
        private int? _flySpeed;
        /// <summary>
        /// Field 12 is the highest number in use; a new member needs 13 or above to leave existing
        /// data readable.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(12, IsRequired = false, Name = @"flySpeed", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int FlySpeed
        {
            get { return _flySpeed ?? default(int); }
            set { _flySpeed = value; }
        }
        [XmlIgnore]
        public bool FlySpeedSpecified
        {
            get { return _flySpeed != null; }
            set { if (value == (_flySpeed == null)) _flySpeed = value ? FlySpeed : (int?)null; }
        }
        private bool ShouldSerializeFlySpeed() { return FlySpeedSpecified; }
        private void ResetFlySpeed() { FlySpeedSpecified = false; }
        #endregion

        /// <summary>
        /// Holds fields read from the wire that this class does not declare. It stays null until
        /// something asks for it with createIfMissing true, such as the deserializer meeting an
        /// unknown field number.
        /// </summary>
        private ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// This is an explicit interface implementation, so it is reachable only through
        /// IExtensible. Passing the field by ref lets the helper create and store the object on
        /// first demand and return the same instance afterward.
        /// </summary>
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
