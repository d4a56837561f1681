/*
 * Defines a protobuf-net message that carries one kill record as twenty-five optional int, string
 * and bool fields, tagged 1 to 25 on the wire. Each value sits in a nullable backing field, so
 * "never set" can be told apart from "set to the default". The public property reads it with a
 * fallback to 0, false or "". A paired Specified property shows and toggles whether the value is
 * present, and protobuf-net calls the private ShouldSerialize and Reset methods by naming
 * convention to skip or clear absent fields. Unknown fields read from the wire are kept in an
 * extension object so they survive a round trip.
 */
using ProtoBuf;

namespace SSJJ.Data
{
    /// <summary>
    /// The contract name and every member's tag number and Name are what other peers match on.
    /// Renumbering or reusing a tag makes old and new payloads decode into the wrong fields.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"KillPlayerInfoData")]
    public class KillPlayerInfoData : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Null means the field was not received and not assigned. Any assignment through the
        /// property, even of 0, makes it present, so it will be written.
        /// </summary>
        private int? _curKillNum;
        /// <summary>
        /// TwosComplement writes the int as a plain varint. Small non-negative counts take one or
        /// two bytes, while a negative value takes the full ten-byte varint form.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"curKillNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int CurKillNum
        {
            // An absent field reads as 0, the same as an explicit 0. Callers that must tell the
            // two apart check CurKillNumSpecified instead.
            get { return _curKillNum ?? default(int); }
            // Assigning always stores a non-null value, so there is no way to clear presence
            // through this setter. Clearing goes through CurKillNumSpecified = false or
            // ResetCurKillNum.
            set { _curKillNum = value; }
        }
        /// <summary>
        /// XmlIgnore keeps this flag from being written as an XML member of its own, so it shows up
        /// only as field presence.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnore]
        public bool CurKillNumSpecified { get { return _curKillNum != null; } set { if (value == (_curKillNum == null)) _curKillNum = value ? this.CurKillNum : (int?)null; } }
        /// <summary>
        /// protobuf-net finds this method by its name and calls it before writing field 1.
        /// Returning false leaves the tag out of the output entirely, rather than writing a 0.
        /// </summary>
        private bool ShouldSerializeCurKillNum() { return CurKillNumSpecified; }
        /// <summary>
        /// Goes through the Specified setter, so it nulls the backing field and the next read
        /// returns the fallback 0.
        /// </summary>
        private void ResetCurKillNum() { CurKillNumSpecified = false; }

        private int? _killNum;
        /// <summary>
        /// Same pattern as field 1 under tag 2. Only the presence flag separates an absent value
        /// from a real 0.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"killNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int KillNum
        {
            get { return _killNum ?? default(int); }
            set { _killNum = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool KillNumSpecified { get { return _killNum != null; } set { if (value == (_killNum == null)) _killNum = value ? this.KillNum : (int?)null; } }
        private bool ShouldSerializeKillNum() { return KillNumSpecified; }
        private void ResetKillNum() { KillNumSpecified = false; }

        /// <summary>
        /// Here null is the absent state directly, with no Nullable wrapper. A string that is
        /// present but empty still counts as set.
        /// </summary>
        private string _killPlayerName;
        /// <summary>
        /// For strings DataFormat.Default means a length-prefixed UTF-8 value on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"killPlayerName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string KillPlayerName
        {
            // An absent name reads as "", so callers never get null from this getter. An absent
            // name and an empty one look the same unless KillPlayerNameSpecified is checked.
            get { return _killPlayerName ?? ""; }
            // Assigning null here clears presence, which the int and bool setters cannot do.
            // Assigning "" keeps the field present, so an empty string is written.
            set { _killPlayerName = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool KillPlayerNameSpecified { get { return _killPlayerName != null; } set { if (value == (_killPlayerName == null)) _killPlayerName = value ? this.KillPlayerName : (string)null; } }
        private bool ShouldSerializeKillPlayerName() { return KillPlayerNameSpecified; }
        private void ResetKillPlayerName() { KillPlayerNameSpecified = false; }

        private int? _killTeam;
        /// <summary>
        /// Same int pattern under tag 4. A negative value is accepted and encodes in ten bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name = @"killTeam", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int KillTeam
        {
            get { return _killTeam ?? default(int); }
            set { _killTeam = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool KillTeamSpecified { get { return _killTeam != null; } set { if (value == (_killTeam == null)) _killTeam = value ? this.KillTeam : (int?)null; } }
        private bool ShouldSerializeKillTeam() { return KillTeamSpecified; }
        private void ResetKillTeam() { KillTeamSpecified = false; }

        private string _weaponName;
        /// <summary>
        /// Same string pattern under tag 5. Null means absent, and the getter gives "".
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name = @"weaponName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string WeaponName
        {
            get { return _weaponName ?? ""; }
            set { _weaponName = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool WeaponNameSpecified { get { return _weaponName != null; } set { if (value == (_weaponName == null)) _weaponName = value ? this.WeaponName : (string)null; } }
        private bool ShouldSerializeWeaponName() { return WeaponNameSpecified; }
        private void ResetWeaponName() { WeaponNameSpecified = false; }

        private string _beKillPlayerName;
        /// <summary>
        /// String field under tag 6. It follows the same null-means-absent rule as tags 3 and 5.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name = @"beKillPlayerName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string BeKillPlayerName
        {
            get { return _beKillPlayerName ?? ""; }
            set { _beKillPlayerName = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool BeKillPlayerNameSpecified { get { return _beKillPlayerName != null; } set { if (value == (_beKillPlayerName == null)) _beKillPlayerName = value ? this.BeKillPlayerName : (string)null; } }
        private bool ShouldSerializeBeKillPlayerName() { return BeKillPlayerNameSpecified; }
        private void ResetBeKillPlayerName() { BeKillPlayerNameSpecified = false; }

        private int? _bekillTeam;
        /// <summary>
        /// Int field under tag 7. Its property name keeps the lower-case k as declared, which
        /// differs from BeKillPlayerName above, so use it exactly as it stands.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name = @"bekillTeam", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int BekillTeam
        {
            get { return _bekillTeam ?? default(int); }
            set { _bekillTeam = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool BekillTeamSpecified { get { return _bekillTeam != null; } set { if (value == (_bekillTeam == null)) _bekillTeam = value ? this.BekillTeam : (int?)null; } }
        private bool ShouldSerializeBekillTeam() { return BekillTeamSpecified; }
        private void ResetBekillTeam() { BekillTeamSpecified = false; }

        /// <summary>
        /// Bool fields use a nullable bool so that an explicit false can be sent as well as left
        /// out.
        /// </summary>
        private bool? _revenge;
        /// <summary>
        /// DataFormat.Default writes a bool as a one-byte varint, 0 or 1.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = false, Name = @"revenge", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool Revenge
        {
            // An absent flag reads as false, the same as a sent false. Only RevengeSpecified tells
            // the two apart.
            get { return _revenge ?? default(bool); }
            set { _revenge = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool RevengeSpecified { get { return _revenge != null; } set { if (value == (_revenge == null)) _revenge = value ? this.Revenge : (bool?)null; } }
        private bool ShouldSerializeRevenge() { return RevengeSpecified; }
        private void ResetRevenge() { RevengeSpecified = false; }

        private bool? _headshot;
        [global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = false, Name = @"headshot", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool Headshot
        {
            get { return _headshot ?? default(bool); }
            set { _headshot = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool HeadshotSpecified { get { return _headshot != null; } set { if (value == (_headshot == null)) _headshot = value ? this.Headshot : (bool?)null; } }
        private bool ShouldSerializeHeadshot() { return HeadshotSpecified; }
        private void ResetHeadshot() { HeadshotSpecified = false; }

        private int? _killPlayerId;
        /// <summary>
        /// Int under tag 10, in the same form as the other ints. No range is checked, so any int
        /// value is stored and written as is.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(10, IsRequired = false, Name = @"killPlayerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int KillPlayerId
        {
            get { return _killPlayerId ?? default(int); }
            set { _killPlayerId = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool KillPlayerIdSpecified { get { return _killPlayerId != null; } set { if (value == (_killPlayerId == null)) _killPlayerId = value ? this.KillPlayerId : (int?)null; } }
        private bool ShouldSerializeKillPlayerId() { return KillPlayerIdSpecified; }
        private void ResetKillPlayerId() { KillPlayerIdSpecified = false; }

        private int? _beKillPlayerId;
        [global::ProtoBuf.ProtoMemberAttribute(11, IsRequired = false, Name = @"beKillPlayerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int BeKillPlayerId
        {
            get { return _beKillPlayerId ?? default(int); }
            set { _beKillPlayerId = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool BeKillPlayerIdSpecified { get { return _beKillPlayerId != null; } set { if (value == (_beKillPlayerId == null)) _beKillPlayerId = value ? this.BeKillPlayerId : (int?)null; } }
        private bool ShouldSerializeBeKillPlayerId() { return BeKillPlayerIdSpecified; }
        private void ResetBeKillPlayerId() { BeKillPlayerIdSpecified = false; }

        private bool? _wallshot;
        /// <summary>
        /// Bool under tag 12, with the same three states as the other flags: absent, false or true.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(12, IsRequired = false, Name = @"wallshot", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool Wallshot
        {
            get { return _wallshot ?? default(bool); }
            set { _wallshot = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool WallshotSpecified { get { return _wallshot != null; } set { if (value == (_wallshot == null)) _wallshot = value ? this.Wallshot : (bool?)null; } }
        private bool ShouldSerializeWallshot() { return WallshotSpecified; }
        private void ResetWallshot() { WallshotSpecified = false; }

        private int? _weaponType;
        /// <summary>
        /// Int under tag 13. The stored number is passed through unchanged, with no mapping or
        /// validation here.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(13, IsRequired = false, Name = @"weaponType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int WeaponType
        {
            get { return _weaponType ?? default(int); }
            set { _weaponType = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool WeaponTypeSpecified { get { return _weaponType != null; } set { if (value == (_weaponType == null)) _weaponType = value ? this.WeaponType : (int?)null; } }
        private bool ShouldSerializeWeaponType() { return WeaponTypeSpecified; }
        private void ResetWeaponType() { WeaponTypeSpecified = false; }

        private bool? _firstBlood;
        /// <summary>
        /// Bool under tag 14. As with every field in this type, it is not required, so a reader
        /// that never sees the tag just reports false.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(14, IsRequired = false, Name = @"firstBlood", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool FirstBlood
        {
            get { return _firstBlood ?? default(bool); }
            set { _firstBlood = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool FirstBloodSpecified { get { return _firstBlood != null; } set { if (value == (_firstBlood == null)) _firstBlood = value ? this.FirstBlood : (bool?)null; } }
        private bool ShouldSerializeFirstBlood() { return FirstBloodSpecified; }
        private void ResetFirstBlood() { FirstBloodSpecified = false; }

        private bool? _permanent;
        [global::ProtoBuf.ProtoMemberAttribute(15, IsRequired = false, Name = @"permanent", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool Permanent
        {
            get { return _permanent ?? default(bool); }
            set { _permanent = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool PermanentSpecified { get { return _permanent != null; } set { if (value == (_permanent == null)) _permanent = value ? this.Permanent : (bool?)null; } }
        private bool ShouldSerializePermanent() { return PermanentSpecified; }
        private void ResetPermanent() { PermanentSpecified = false; }

        private bool? _charge;
        [global::ProtoBuf.ProtoMemberAttribute(16, IsRequired = false, Name = @"charge", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool Charge
        {
            get { return _charge ?? default(bool); }
            set { _charge = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool ChargeSpecified { get { return _charge != null; } set { if (value == (_charge == null)) _charge = value ? this.Charge : (bool?)null; } }
        private bool ShouldSerializeCharge() { return ChargeSpecified; }
        private void ResetCharge() { ChargeSpecified = false; }

        private bool? _isWoman;
        [global::ProtoBuf.ProtoMemberAttribute(17, IsRequired = false, Name = @"isWoman", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool IsWoman
        {
            get { return _isWoman ?? default(bool); }
            set { _isWoman = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool IsWomanSpecified { get { return _isWoman != null; } set { if (value == (_isWoman == null)) _isWoman = value ? this.IsWoman : (bool?)null; } }
        private bool ShouldSerializeIsWoman() { return IsWomanSpecified; }
        private void ResetIsWoman() { IsWomanSpecified = false; }

        private bool? _isSecondary;
        [global::ProtoBuf.ProtoMemberAttribute(18, IsRequired = false, Name = @"isSecondary", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool IsSecondary
        {
            get { return _isSecondary ?? default(bool); }
            set { _isSecondary = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool IsSecondarySpecified { get { return _isSecondary != null; } set { if (value == (_isSecondary == null)) _isSecondary = value ? this.IsSecondary : (bool?)null; } }
        private bool ShouldSerializeIsSecondary() { return IsSecondarySpecified; }
        private void ResetIsSecondary() { IsSecondarySpecified = false; }

        private bool? _specialAttack;
        [global::ProtoBuf.ProtoMemberAttribute(19, IsRequired = false, Name = @"specialAttack", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool SpecialAttack
        {
            get { return _specialAttack ?? default(bool); }
            set { _specialAttack = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool SpecialAttackSpecified { get { return _specialAttack != null; } set { if (value == (_specialAttack == null)) _specialAttack = value ? this.SpecialAttack : (bool?)null; } }
        private bool ShouldSerializeSpecialAttack() { return SpecialAttackSpecified; }
        private void ResetSpecialAttack() { SpecialAttackSpecified = false; }

        private int? _curInfectionNum;
        /// <summary>
        /// Int under tag 20. Like CurKillNum, it reads 0 both when absent and when sent as 0.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(20, IsRequired = false, Name = @"curInfectionNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int CurInfectionNum
        {
            get { return _curInfectionNum ?? default(int); }
            set { _curInfectionNum = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool CurInfectionNumSpecified { get { return _curInfectionNum != null; } set { if (value == (_curInfectionNum == null)) _curInfectionNum = value ? this.CurInfectionNum : (int?)null; } }
        private bool ShouldSerializeCurInfectionNum() { return CurInfectionNumSpecified; }
        private void ResetCurInfectionNum() { CurInfectionNumSpecified = false; }

        private bool? _isAwakenKill;
        [global::ProtoBuf.ProtoMemberAttribute(21, IsRequired = false, Name = @"isAwakenKill", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool IsAwakenKill
        {
            get { return _isAwakenKill ?? default(bool); }
            set { _isAwakenKill = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool IsAwakenKillSpecified { get { return _isAwakenKill != null; } set { if (value == (_isAwakenKill == null)) _isAwakenKill = value ? this.IsAwakenKill : (bool?)null; } }
        private bool ShouldSerializeIsAwakenKill() { return IsAwakenKillSpecified; }
        private void ResetIsAwakenKill() { IsAwakenKillSpecified = false; }

        private int? _pveCurKillNum;
        /// <summary>
        /// Int under tag 22, with the same presence and fallback rules as CurKillNum under tag 1.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(22, IsRequired = false, Name = @"pveCurKillNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int PveCurKillNum
        {
            get { return _pveCurKillNum ?? default(int); }
            set { _pveCurKillNum = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool PveCurKillNumSpecified { get { return _pveCurKillNum != null; } set { if (value == (_pveCurKillNum == null)) _pveCurKillNum = value ? this.PveCurKillNum : (int?)null; } }
        private bool ShouldSerializePveCurKillNum() { return PveCurKillNumSpecified; }
        private void ResetPveCurKillNum() { PveCurKillNumSpecified = false; }

        private bool? _fromBack;
        [global::ProtoBuf.ProtoMemberAttribute(23, IsRequired = false, Name = @"fromBack", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool FromBack
        {
            get { return _fromBack ?? default(bool); }
            set { _fromBack = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool FromBackSpecified { get { return _fromBack != null; } set { if (value == (_fromBack == null)) _fromBack = value ? this.FromBack : (bool?)null; } }
        private bool ShouldSerializeFromBack() { return FromBackSpecified; }
        private void ResetFromBack() { FromBackSpecified = false; }

        private int? _weaponLevel;
        /// <summary>
        /// Int under tag 24. The default TwosComplement varint means negatives cost ten bytes on
        /// the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(24, IsRequired = false, Name = @"weaponLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int WeaponLevel
        {
            get { return _weaponLevel ?? default(int); }
            set { _weaponLevel = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool WeaponLevelSpecified { get { return _weaponLevel != null; } set { if (value == (_weaponLevel == null)) _weaponLevel = value ? this.WeaponLevel : (int?)null; } }
        private bool ShouldSerializeWeaponLevel() { return WeaponLevelSpecified; }
        private void ResetWeaponLevel() { WeaponLevelSpecified = false; }

        private bool? _darkkill;
        /// <summary>
        /// Bool under tag 25, the highest tag declared here. Any higher tag in incoming data goes
        /// to the extension object rather than to a property.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(25, IsRequired = false, Name = @"darkkill", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool Darkkill
        {
            get { return _darkkill ?? default(bool); }
            set { _darkkill = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool DarkkillSpecified { get { return _darkkill != null; } set { if (value == (_darkkill == null)) _darkkill = value ? this.Darkkill : (bool?)null; } }
        private bool ShouldSerializeDarkkill() { return DarkkillSpecified; }
        private void ResetDarkkill() { DarkkillSpecified = false; }
        /// <summary>
        /// Holds fields that this type does not declare, as read from incoming data. It stays null
        /// until protobuf-net asks for it with createIfMissing set.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// The explicit interface implementation hides this from ordinary callers.
        /// Extensible.GetExtensionObject fills the ref field lazily, so repeated calls share one
        /// extension store per instance.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
