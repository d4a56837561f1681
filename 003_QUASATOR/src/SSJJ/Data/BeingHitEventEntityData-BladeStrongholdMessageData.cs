/*
 * Declares protobuf-net message contracts for hit events and several game-mode messages. Each
 * optional field lives in a nullable backing field, so "absent" stays distinct from zero, false or
 * empty text. The public getter hides that difference by falling back to a default, and the paired
 * Specified property reports and changes presence. The private ShouldSerialize and Reset methods
 * are found by protobuf-net through their name pattern, so unset fields are skipped when writing
 * and can be cleared back to absent. Each class also keeps an extension object that carries fields
 * the contract does not declare.
 */
#pragma warning disable CS1591, CS0612, CS3021
namespace SSJJ.Data
{
    using global::System;
    using global::System.Collections.Generic;

    /// <summary>
    /// The numbers in the ProtoMember attributes, 1 to 11 here, are the wire tags. Readers and
    /// writers on both ends must agree on them, so renumbering or reusing a tag changes how
    /// existing bytes decode, while renaming a property does not.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"BeingHitEventEntityData")]
    public class BeingHitEventEntityData : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// This is the only member of the class marked required. It has no nullable wrapper and no
        /// Specified or ShouldSerialize pair, so a null reference is its only unset state.
        /// </summary>
        private BaseEventEntityData _baseEventEntity;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"baseEventEntity", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public BaseEventEntityData BaseEventEntity
        {
            get { return _baseEventEntity; }
            set { _baseEventEntity = value; }
        }

        /// <summary>
        /// A null value here means the field is not on the wire. TwosComplement writes the number
        /// as a standard varint, so 5 takes one byte and a negative value takes ten.
        /// </summary>
        private int? _parentId;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"parentId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int ParentId
        {
            // When unset this reads as 0, exactly like an explicit 0. Code that must tell the two
            // apart has to check ParentIdSpecified.
            get { return _parentId ?? default(int); }
            // Assigning any value, 0 included, makes the field present, and it will then be
            // written.
            set { _parentId = value; }
        }
        /// <summary>
        /// XmlIgnore keeps the presence flag out of XmlSerializer output, so only the value
        /// property appears there.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnore]
        public bool ParentIdSpecified
        {
            get { return _parentId != null; }
            // The setter acts only when the requested state differs from the current one. If the
            // field is unset, assigning true stores the getter's fallback, so the value becomes 0
            // and present. If the field holds 5, assigning true changes nothing. Assigning false
            // on a present field stores null, and assigning false on an unset field is a no-op.
            set { if (value == (_parentId == null)) _parentId = value ? this.ParentId : (int?)null; }
        }
        /// <summary>
        /// Both methods are private, but protobuf-net finds them by name. Writing is skipped
        /// whenever the first one returns false, and the second restores the absent state rather
        /// than storing 0.
        /// </summary>
        private bool ShouldSerializeParentId() => ParentIdSpecified;
        private void ResetParentId() => ParentIdSpecified = false;

        /// <summary>
        /// Reading an unset IsKill gives false, the same as an explicit false. Only IsKillSpecified
        /// shows whether the flag was actually sent.
        /// </summary>
        private bool? _isKill;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"isKill", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool IsKill
        {
            get { return _isKill ?? default(bool); }
            set { _isKill = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool IsKillSpecified
        {
            get { return _isKill != null; }
            // Assigning true to an unset flag stores false as a present value. It does not set the
            // kill flag itself.
            set { if (value == (_isKill == null)) _isKill = value ? this.IsKill : (bool?)null; }
        }
        private bool ShouldSerializeIsKill() => IsKillSpecified;
        private void ResetIsKill() => IsKillSpecified = false;

        /// <summary>
        /// Follows the same nullable, varint and presence pattern as ParentId, with its own tag, 4.
        /// </summary>
        private int? _shootId;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"shootId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int ShootId
        {
            get { return _shootId ?? default(int); }
            set { _shootId = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool ShootIdSpecified
        {
            get { return _shootId != null; }
            set { if (value == (_shootId == null)) _shootId = value ? this.ShootId : (int?)null; }
        }
        private bool ShouldSerializeShootId() => ShootIdSpecified;
        private void ResetShootId() => ShootIdSpecified = false;

        /// <summary>
        /// Tag 5, with the same presence rules as the other int fields. Reading 0 does not prove
        /// the field arrived.
        /// </summary>
        private int? _weaponId;
        [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name = @"weaponId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int WeaponId
        {
            get { return _weaponId ?? default(int); }
            set { _weaponId = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool WeaponIdSpecified
        {
            get { return _weaponId != null; }
            set { if (value == (_weaponId == null)) _weaponId = value ? this.WeaponId : (int?)null; }
        }
        private bool ShouldSerializeWeaponId() => WeaponIdSpecified;
        private void ResetWeaponId() => WeaponIdSpecified = false;

        /// <summary>
        /// When the backing string is null the getter returns an empty string, so callers never
        /// receive null. Assigning "" makes the field present and it is written as an empty string.
        /// Assigning null makes it absent, and then nothing is written.
        /// </summary>
        private string _weaponName;
        [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name = @"weaponName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string WeaponName
        {
            get { return _weaponName ?? ""; }
            set { _weaponName = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool WeaponNameSpecified
        {
            get { return _weaponName != null; }
            // Assigning true on an unset name stores the getter's fallback, the empty string, so
            // the field becomes present with no text. Assigning false sets the reference back to
            // null.
            set { if (value == (_weaponName == null)) _weaponName = value ? this.WeaponName : (string)null; }
        }
        private bool ShouldSerializeWeaponName() => WeaponNameSpecified;
        private void ResetWeaponName() => WeaponNameSpecified = false;

        /// <summary>
        /// This damage value is sent as a signed varint under tag 7. An unset value reads as 0.
        /// </summary>
        private int? _damage;
        [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name = @"damage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Damage
        {
            get { return _damage ?? default(int); }
            set { _damage = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool DamageSpecified
        {
            get { return _damage != null; }
            set { if (value == (_damage == null)) _damage = value ? this.Damage : (int?)null; }
        }
        private bool ShouldSerializeDamage() => DamageSpecified;
        private void ResetDamage() => DamageSpecified = false;

        /// <summary>
        /// Tag 8, with the same nullable int pattern. Its meaning is not shown here, so treat it as
        /// an opaque number.
        /// </summary>
        private int? _hitgroup;
        [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = false, Name = @"hitgroup", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Hitgroup
        {
            get { return _hitgroup ?? default(int); }
            set { _hitgroup = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool HitgroupSpecified
        {
            get { return _hitgroup != null; }
            set { if (value == (_hitgroup == null)) _hitgroup = value ? this.Hitgroup : (int?)null; }
        }
        private bool ShouldSerializeHitgroup() => HitgroupSpecified;
        private void ResetHitgroup() => HitgroupSpecified = false;

        /// <summary>
        /// FixedSize writes this float as a plain 4-byte value under tag 9. The three coordinate
        /// fields X, Y and Z are independent, so any one of them can be present while the others
        /// are not.
        /// </summary>
        private float? _shootEndPositionX;
        [global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = false, Name = @"shootEndPositionX", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float ShootEndPositionX
        {
            // An absent coordinate reads as 0.0. A point whose X component was never sent looks
            // the same as one at the origin on that axis.
            get { return _shootEndPositionX ?? default(float); }
            set { _shootEndPositionX = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool ShootEndPositionXSpecified
        {
            get { return _shootEndPositionX != null; }
            // Assigning true on an unset coordinate stores 0.0 as a present value, which will then
            // be written.
            set { if (value == (_shootEndPositionX == null)) _shootEndPositionX = value ? this.ShootEndPositionX : (float?)null; }
        }
        private bool ShouldSerializeShootEndPositionX() => ShootEndPositionXSpecified;
        private void ResetShootEndPositionX() => ShootEndPositionXSpecified = false;

        private float? _shootEndPositionY;
        [global::ProtoBuf.ProtoMemberAttribute(10, IsRequired = false, Name = @"shootEndPositionY", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float ShootEndPositionY
        {
            get { return _shootEndPositionY ?? default(float); }
            set { _shootEndPositionY = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool ShootEndPositionYSpecified
        {
            get { return _shootEndPositionY != null; }
            set { if (value == (_shootEndPositionY == null)) _shootEndPositionY = value ? this.ShootEndPositionY : (float?)null; }
        }
        private bool ShouldSerializeShootEndPositionY() => ShootEndPositionYSpecified;
        private void ResetShootEndPositionY() => ShootEndPositionYSpecified = false;

        /// <summary>
        /// This is the Z part of the same position, tag 11. It is the highest tag in this class.
        /// </summary>
        private float? _shootEndPositionZ;
        [global::ProtoBuf.ProtoMemberAttribute(11, IsRequired = false, Name = @"shootEndPositionZ", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float ShootEndPositionZ
        {
            get { return _shootEndPositionZ ?? default(float); }
            set { _shootEndPositionZ = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool ShootEndPositionZSpecified
        {
            get { return _shootEndPositionZ != null; }
            set { if (value == (_shootEndPositionZ == null)) _shootEndPositionZ = value ? this.ShootEndPositionZ : (float?)null; }
        }
        private bool ShouldSerializeShootEndPositionZ() => ShootEndPositionZSpecified;
        private void ResetShootEndPositionZ() => ShootEndPositionZSpecified = false;

        /// <summary>
        /// protobuf-net stores wire fields whose tags this class does not declare in this object.
        /// When the message is serialized again they are written back instead of being lost.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// This is an explicit interface implementation, so it is only reachable through an
        /// IExtensible reference. The library helper creates the extension object lazily on first
        /// use when createIfMissing is true. Otherwise it returns the existing object, which may be
        /// null.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Holds three optional fields under tags 1 to 3. The first is an enum, and the other two are
    /// counts sent as varints.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"BigHeadMessageData")]
    public class BigHeadMessageData : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// When unset, Type reads as default(BigHeadMessageType), the enum value backed by 0. That
        /// is true whether or not a member is declared with that value.
        /// </summary>
        private BigHeadMessageType? _type;
        /// <summary>
        /// The enum is written as a varint of its underlying number. Renumbering the enum's members
        /// therefore changes what existing messages decode to.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public BigHeadMessageType Type
        {
            get { return _type ?? default(BigHeadMessageType); }
            set { _type = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool TypeSpecified
        {
            get { return _type != null; }
            // Assigning true on an unset type stores the zero enum value as present, so it will be
            // written.
            set { if (value == (_type == null)) _type = value ? this.Type : (BigHeadMessageType?)null; }
        }
        private bool ShouldSerializeType() => TypeSpecified;
        private void ResetType() => TypeSpecified = false;

        /// <summary>
        /// Tag 2. It reads as 0 both when unset and when 0 was sent.
        /// </summary>
        private int? _maxHeroNum;
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"maxHeroNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
        private bool ShouldSerializeMaxHeroNum() => MaxHeroNumSpecified;
        private void ResetMaxHeroNum() => MaxHeroNumSpecified = false;

        /// <summary>
        /// Tag 3, with the same presence pattern.
        /// </summary>
        private int? _bigHeadKingNum;
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"bigHeadKingNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int BigHeadKingNum
        {
            get { return _bigHeadKingNum ?? default(int); }
            set { _bigHeadKingNum = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool BigHeadKingNumSpecified
        {
            get { return _bigHeadKingNum != null; }
            set { if (value == (_bigHeadKingNum == null)) _bigHeadKingNum = value ? this.BigHeadKingNum : (int?)null; }
        }
        private bool ShouldSerializeBigHeadKingNum() => BigHeadKingNumSpecified;
        private void ResetBigHeadKingNum() => BigHeadKingNumSpecified = false;

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Carries a pair of optional ints, lv under tag 1 and progress under tag 2. Each is tracked
    /// for presence on its own, so one can arrive without the other.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"BigHeadProgressData")]
    public class BigHeadProgressData : global::ProtoBuf.IExtensible
    {
        private int? _lv;
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"lv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
        private bool ShouldSerializeLv() => LvSpecified;
        private void ResetLv() => LvSpecified = false;

        /// <summary>
        /// An unset progress reads as 0. Use ProgressSpecified to tell "no progress sent" from a
        /// progress of 0.
        /// </summary>
        private int? _progress;
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"progress", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Progress
        {
            get { return _progress ?? default(int); }
            set { _progress = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool ProgressSpecified
        {
            get { return _progress != null; }
            set { if (value == (_progress == null)) _progress = value ? this.Progress : (int?)null; }
        }
        private bool ShouldSerializeProgress() => ProgressSpecified;
        private void ResetProgress() => ProgressSpecified = false;

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Interleaves two optional strings, tags 1 and 3, with two optional ints, tags 2 and 4. Each
    /// field keeps its own presence.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"BiochemicalBestData")]
    public class BiochemicalBestData : global::ProtoBuf.IExtensible
    {
        private string _bestHuman;
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"bestHuman", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string BestHuman
        {
            // Returns "" when no name was set, so an empty display value can mean either absent or
            // an empty string.
            get { return _bestHuman ?? ""; }
            set { _bestHuman = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool BestHumanSpecified
        {
            get { return _bestHuman != null; }
            set { if (value == (_bestHuman == null)) _bestHuman = value ? this.BestHuman : (string)null; }
        }
        private bool ShouldSerializeBestHuman() => BestHumanSpecified;
        private void ResetBestHuman() => BestHumanSpecified = false;

        /// <summary>
        /// Tag 2 of this contract. This type has its own numbering, separate from the damage field
        /// in BeingHitEventEntityData, which uses tag 7.
        /// </summary>
        private int? _damage;
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"damage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Damage
        {
            get { return _damage ?? default(int); }
            set { _damage = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool DamageSpecified
        {
            get { return _damage != null; }
            set { if (value == (_damage == null)) _damage = value ? this.Damage : (int?)null; }
        }
        private bool ShouldSerializeDamage() => DamageSpecified;
        private void ResetDamage() => DamageSpecified = false;

        /// <summary>
        /// Uses the same string rules as BestHuman. Assigning null removes the field from output.
        /// </summary>
        private string _bestZombie;
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"bestZombie", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string BestZombie
        {
            get { return _bestZombie ?? ""; }
            set { _bestZombie = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool BestZombieSpecified
        {
            get { return _bestZombie != null; }
            set { if (value == (_bestZombie == null)) _bestZombie = value ? this.BestZombie : (string)null; }
        }
        private bool ShouldSerializeBestZombie() => BestZombieSpecified;
        private void ResetBestZombie() => BestZombieSpecified = false;

        /// <summary>
        /// Tag 4, sent as a varint. An unset value reads as 0.
        /// </summary>
        private int? _infectionNum;
        [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name = @"infectionNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int InfectionNum
        {
            get { return _infectionNum ?? default(int); }
            set { _infectionNum = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool InfectionNumSpecified
        {
            get { return _infectionNum != null; }
            set { if (value == (_infectionNum == null)) _infectionNum = value ? this.InfectionNum : (int?)null; }
        }
        private bool ShouldSerializeInfectionNum() => InfectionNumSpecified;
        private void ResetInfectionNum() => InfectionNumSpecified = false;

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Optional fields under tags 1 to 4: an enum type, a string, and two ints.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"BioMessageData")]
    public class BioMessageData : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Unset, this reads as the BioMessageType value backed by 0. The enum's underlying number
        /// goes on the wire.
        /// </summary>
        private BioMessageType? _type;
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public BioMessageType Type
        {
            get { return _type ?? default(BioMessageType); }
            set { _type = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool TypeSpecified
        {
            get { return _type != null; }
            set { if (value == (_type == null)) _type = value ? this.Type : (BioMessageType?)null; }
        }
        private bool ShouldSerializeType() => TypeSpecified;
        private void ResetType() => TypeSpecified = false;

        /// <summary>
        /// Assigning null clears presence, and the getter then returns "".
        /// </summary>
        private string _playerName;
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"playerName", DataFormat = global::ProtoBuf.DataFormat.Default)]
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
        private bool ShouldSerializePlayerName() => PlayerNameSpecified;
        private void ResetPlayerName() => PlayerNameSpecified = false;

        /// <summary>
        /// Tag 3, with the usual nullable int pattern.
        /// </summary>
        private int? _num;
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Num
        {
            get { return _num ?? default(int); }
            set { _num = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool NumSpecified
        {
            get { return _num != null; }
            set { if (value == (_num == null)) _num = value ? this.Num : (int?)null; }
        }
        private bool ShouldSerializeNum() => NumSpecified;
        private void ResetNum() => NumSpecified = false;

        /// <summary>
        /// Despite its name, this field holds an int, not text. It is written as a varint under tag
        /// 4 and reads as 0 when absent.
        /// </summary>
        private int? _skillName;
        [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name = @"skillName", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int SkillName
        {
            get { return _skillName ?? default(int); }
            set { _skillName = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool SkillNameSpecified
        {
            get { return _skillName != null; }
            set { if (value == (_skillName == null)) _skillName = value ? this.SkillName : (int?)null; }
        }
        private bool ShouldSerializeSkillName() => SkillNameSpecified;
        private void ResetSkillName() => SkillNameSpecified = false;

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Three optional counters, tags 1 to 3. Each one's presence is tracked separately.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"BioMode")]
    public class BioMode : global::ProtoBuf.IExtensible
    {
        private int? _kill;
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"kill", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Kill
        {
            get { return _kill ?? default(int); }
            set { _kill = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool KillSpecified
        {
            get { return _kill != null; }
            set { if (value == (_kill == null)) _kill = value ? this.Kill : (int?)null; }
        }
        private bool ShouldSerializeKill() => KillSpecified;
        private void ResetKill() => KillSpecified = false;

        /// <summary>
        /// This damage field has the same tag number, 2, as in BiochemicalBestData. Each contract
        /// has its own tag space, so the two never clash.
        /// </summary>
        private int? _damage;
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"damage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Damage
        {
            get { return _damage ?? default(int); }
            set { _damage = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool DamageSpecified
        {
            get { return _damage != null; }
            set { if (value == (_damage == null)) _damage = value ? this.Damage : (int?)null; }
        }
        private bool ShouldSerializeDamage() => DamageSpecified;
        private void ResetDamage() => DamageSpecified = false;

        /// <summary>
        /// Tag 3. ShouldSerializeSecondaryKill drops it from output when unset.
        /// </summary>
        private int? _secondaryKill;
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"secondaryKill", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int SecondaryKill
        {
            get { return _secondaryKill ?? default(int); }
            set { _secondaryKill = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool SecondaryKillSpecified
        {
            get { return _secondaryKill != null; }
            set { if (value == (_secondaryKill == null)) _secondaryKill = value ? this.SecondaryKill : (int?)null; }
        }
        private bool ShouldSerializeSecondaryKill() => SecondaryKillSpecified;
        private void ResetSecondaryKill() => SecondaryKillSpecified = false;

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Has a single optional field. Unlike the Type fields in the big-head and bio messages, this
    /// Type is a plain int rather than an enum, so any integer is accepted.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"BladeStrongholdMessageData")]
    public class BladeStrongholdMessageData : global::ProtoBuf.IExtensible
    {
        private int? _type;
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Type
        {
            get { return _type ?? default(int); }
            set { _type = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool TypeSpecified
        {
            get { return _type != null; }
            // Assigning true on an unset Type stores 0 as present, so the message then carries tag
            // 1 with value 0.
            set { if (value == (_type == null)) _type = value ? this.Type : (int?)null; }
        }
        private bool ShouldSerializeType() => TypeSpecified;
        private void ResetType() => TypeSpecified = false;

        /// <summary>
        /// As in the other contracts, this keeps fields with undeclared tags so they survive a read
        /// and rewrite.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}

#pragma warning restore CS1591, CS0612, CS3021
