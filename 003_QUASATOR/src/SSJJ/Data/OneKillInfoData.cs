/*
 * Holds a flat record of 32 optional values: integers, flags and strings. Each value lives in a
 * nullable backing field, so "never set" is kept apart from an explicit zero, false or empty
 * string. Each value has a public property that reads a default when unset and marks the value set
 * on any write. A companion Specified flag reports or clears that state, and private
 * ShouldSerialize and Reset hooks are found by name by protobuf-net and XmlSerializer.
 * Serialization writes only the fields that are set, and unknown tags read from input are kept in
 * the extension object so they survive a round trip.
 */
namespace SSJJ.Data
{
  /// <summary>
  /// protobuf-net uses the contract name for the message in generated schemas. On the wire only the
  /// tag numbers in the member attributes matter, so a tag must never be reused or renumbered once
  /// data has been written with it.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"OneKillInfoData")]
  public class OneKillInfoData : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Leaves every backing field null, so a fresh instance has no field specified and serializes
    /// to an empty message.
    /// </summary>
    public OneKillInfoData() {}
    
    /// <summary>
    /// Null means unset, which is the only state where TeamSpecified is false; it stays distinct
    /// from an explicitly stored 0.
    /// </summary>
    private int? _team;
    /// <summary>
    /// TwosComplement writes the int as a plain varint. Small non-negative numbers take one or two
    /// bytes, but any negative value is sign-extended and takes ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"team", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Team
    {
      // Reads 0 when unset, so this getter cannot tell an unset team from team 0; check
      // TeamSpecified for that.
      get { return _team ?? default(int); }
      // Any write, including 0, marks the field set and causes it to be serialized.
      set { _team = value; }
    }
    /// <summary>
    /// XmlIgnore keeps the flag itself out of XML output, while XmlSerializer still consults a
    /// member named TeamSpecified to decide whether to emit Team.
    /// </summary>
    [global::System.Xml.Serialization.XmlIgnore]
    public bool TeamSpecified
    {
      get { return _team != null; }
      // Acts only when the requested state differs from the current one. Setting true on an unset
      // field stores the current read value, 0, and so marks it set; setting false on a set field
      // nulls it. For example, with _team = 5, TeamSpecified = true changes nothing, while
      // TeamSpecified = false discards the 5.
      set { if (value == (_team == null)) _team = value ? this.Team : (int?)null; }
    }
    /// <summary>
    /// protobuf-net calls this by naming convention before writing tag 1 and skips the field when
    /// it returns false.
    /// </summary>
    private bool ShouldSerializeTeam() { return TeamSpecified; }
    /// <summary>
    /// Returns the member to its unset state for the serializer's reset convention; it goes through
    /// the Specified setter, so any stored value is discarded.
    /// </summary>
    private void ResetTeam() { TeamSpecified = false; }
    
    /// <summary>
    /// For strings the null reference itself is the unset marker, so no Nullable wrapper is needed.
    /// </summary>
    private string _playerName;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"playerName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string PlayerName
    {
      // Returns "" when unset, so callers never receive null from this getter.
      get { return _playerName ?? ""; }
      // Assigning null clears the field just as PlayerNameSpecified = false would. Assigning ""
      // leaves the field set, and an empty string is written on serialization.
      set { _playerName = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    public bool PlayerNameSpecified
    {
      get { return _playerName != null; }
      // Setting true on an unset name stores "" read from the getter, so the field is then
      // serialized as an empty length-delimited string instead of being omitted.
      set { if (value == (_playerName == null)) _playerName = value ? this.PlayerName : (string)null; }
    }
    private bool ShouldSerializePlayerName() { return PlayerNameSpecified; }
    private void ResetPlayerName() { PlayerNameSpecified = false; }
    
    private int? _killNum;
    /// <summary>
    /// ProtoMemberAttribute is the full class name of the same attribute used as ProtoMember above,
    /// so the members from here on carry the same meaning.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"killNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int KillNum
    {
      get { return _killNum ?? default(int); }
      set { _killNum = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    public bool KillNumSpecified
    {
      get { return _killNum != null; }
      set { if (value == (_killNum == null)) _killNum = value ? this.KillNum : (int?)null; }
    }
    private bool ShouldSerializeKillNum() { return KillNumSpecified; }
    private void ResetKillNum() { KillNumSpecified = false; }
    
    private int? _beKillNum;
    [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"beKillNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int BeKillNum
    {
      get { return _beKillNum ?? default(int); }
      set { _beKillNum = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    public bool BeKillNumSpecified
    {
      get { return _beKillNum != null; }
      set { if (value == (_beKillNum == null)) _beKillNum = value ? this.BeKillNum : (int?)null; }
    }
    private bool ShouldSerializeBeKillNum() { return BeKillNumSpecified; }
    private void ResetBeKillNum() { BeKillNumSpecified = false; }
    
    /// <summary>
    /// Bools follow the same nullable pattern. DataFormat.Default encodes them as a varint 0 or 1,
    /// and an explicit false is still written once set.
    /// </summary>
    private bool? _isDead;
    [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name=@"isDead", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool IsDead
    {
      get { return _isDead ?? default(bool); }
      set { _isDead = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    public bool IsDeadSpecified
    {
      get { return _isDead != null; }
      // Setting IsDeadSpecified = true on an unset field stores false, so false is then written to
      // the stream rather than omitted.
      set { if (value == (_isDead == null)) _isDead = value ? this.IsDead : (bool?)null; }
    }
    private bool ShouldSerializeIsDead() { return IsDeadSpecified; }
    private void ResetIsDead() { IsDeadSpecified = false; }
    
    /// <summary>
    /// No uniqueness or range rule applies to Id in this class; like the other ints it reads 0 when
    /// absent.
    /// </summary>
    private int? _id;
    [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Id
    {
      get { return _id ?? default(int); }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    public bool IdSpecified
    {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? this.Id : (int?)null; }
    }
    private bool ShouldSerializeId() { return IdSpecified; }
    private void ResetId() { IdSpecified = false; }
    
    private bool? _hasC4;
    [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name=@"hasC4", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool HasC4
    {
      get { return _hasC4 ?? default(bool); }
      set { _hasC4 = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    public bool HasC4Specified
    {
      get { return _hasC4 != null; }
      set { if (value == (_hasC4 == null)) _hasC4 = value ? this.HasC4 : (bool?)null; }
    }
    private bool ShouldSerializeHasC4() { return HasC4Specified; }
    private void ResetHasC4() { HasC4Specified = false; }
    
    private bool? _mvp;
    [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = false, Name=@"mvp", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool Mvp
    {
      get { return _mvp ?? default(bool); }
      set { _mvp = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    public bool MvpSpecified
    {
      get { return _mvp != null; }
      set { if (value == (_mvp == null)) _mvp = value ? this.Mvp : (bool?)null; }
    }
    private bool ShouldSerializeMvp() { return MvpSpecified; }
    private void ResetMvp() { MvpSpecified = false; }
    
    /// <summary>
    /// Ace, Ace2 and Ace3 are three independent flags on tags 9, 10 and 11. Each has its own set
    /// state, and setting one does not touch the others.
    /// </summary>
    private bool? _ace;
    [global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = false, Name=@"ace", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool Ace
    {
      get { return _ace ?? default(bool); }
      set { _ace = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    public bool AceSpecified
    {
      get { return _ace != null; }
      set { if (value == (_ace == null)) _ace = value ? this.Ace : (bool?)null; }
    }
    private bool ShouldSerializeAce() { return AceSpecified; }
    private void ResetAce() { AceSpecified = false; }
    
    private bool? _ace2;
    [global::ProtoBuf.ProtoMemberAttribute(10, IsRequired = false, Name=@"ace2", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool Ace2
    {
      get { return _ace2 ?? default(bool); }
      set { _ace2 = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    public bool Ace2Specified
    {
      get { return _ace2 != null; }
      set { if (value == (_ace2 == null)) _ace2 = value ? this.Ace2 : (bool?)null; }
    }
    private bool ShouldSerializeAce2() { return Ace2Specified; }
    private void ResetAce2() { Ace2Specified = false; }
    
    private bool? _ace3;
    [global::ProtoBuf.ProtoMemberAttribute(11, IsRequired = false, Name=@"ace3", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool Ace3
    {
      get { return _ace3 ?? default(bool); }
      set { _ace3 = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    public bool Ace3Specified
    {
      get { return _ace3 != null; }
      set { if (value == (_ace3 == null)) _ace3 = value ? this.Ace3 : (bool?)null; }
    }
    private bool ShouldSerializeAce3() { return Ace3Specified; }
    private void ResetAce3() { Ace3Specified = false; }
    
    /// <summary>
    /// Follows the same string rules as PlayerName: null is unset and reads back as "", while "" is
    /// set and serialized.
    /// </summary>
    private string _career;
    [global::ProtoBuf.ProtoMemberAttribute(12, IsRequired = false, Name=@"career", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string Career
    {
      get { return _career ?? ""; }
      set { _career = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    public bool CareerSpecified
    {
      get { return _career != null; }
      set { if (value == (_career == null)) _career = value ? this.Career : (string)null; }
    }
    private bool ShouldSerializeCareer() { return CareerSpecified; }
    private void ResetCareer() { CareerSpecified = false; }
    
    /// <summary>
    /// Values are not range-checked, so any int assigned, negatives included, is stored and written
    /// unchanged.
    /// </summary>
    private int? _ping;
    [global::ProtoBuf.ProtoMemberAttribute(13, IsRequired = false, Name=@"ping", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Ping
    {
      get { return _ping ?? default(int); }
      set { _ping = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    public bool PingSpecified
    {
      get { return _ping != null; }
      set { if (value == (_ping == null)) _ping = value ? this.Ping : (int?)null; }
    }
    private bool ShouldSerializePing() { return PingSpecified; }
    private void ResetPing() { PingSpecified = false; }
    
    private int? _assistsNum;
    [global::ProtoBuf.ProtoMemberAttribute(14, IsRequired = false, Name=@"assistsNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int AssistsNum
    {
      get { return _assistsNum ?? default(int); }
      set { _assistsNum = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    public bool AssistsNumSpecified
    {
      get { return _assistsNum != null; }
      set { if (value == (_assistsNum == null)) _assistsNum = value ? this.AssistsNum : (int?)null; }
    }
    private bool ShouldSerializeAssistsNum() { return AssistsNumSpecified; }
    private void ResetAssistsNum() { AssistsNumSpecified = false; }
    
    /// <summary>
    /// TeamName is stored apart from the integer Team on tag 1, and nothing in this class derives
    /// one from the other or keeps them in step.
    /// </summary>
    private string _teamName;
    [global::ProtoBuf.ProtoMemberAttribute(15, IsRequired = false, Name=@"teamName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string TeamName
    {
      get { return _teamName ?? ""; }
      set { _teamName = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    public bool TeamNameSpecified
    {
      get { return _teamName != null; }
      set { if (value == (_teamName == null)) _teamName = value ? this.TeamName : (string)null; }
    }
    private bool ShouldSerializeTeamName() { return TeamNameSpecified; }
    private void ResetTeamName() { TeamNameSpecified = false; }
    
    private bool? _nurse;
    [global::ProtoBuf.ProtoMemberAttribute(16, IsRequired = false, Name=@"nurse", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool Nurse
    {
      get { return _nurse ?? default(bool); }
      set { _nurse = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    public bool NurseSpecified
    {
      get { return _nurse != null; }
      set { if (value == (_nurse == null)) _nurse = value ? this.Nurse : (bool?)null; }
    }
    private bool ShouldSerializeNurse() { return NurseSpecified; }
    private void ResetNurse() { NurseSpecified = false; }
    
    private int? _reliveNum;
    [global::ProtoBuf.ProtoMemberAttribute(17, IsRequired = false, Name=@"reliveNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ReliveNum
    {
      get { return _reliveNum ?? default(int); }
      set { _reliveNum = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    public bool ReliveNumSpecified
    {
      get { return _reliveNum != null; }
      set { if (value == (_reliveNum == null)) _reliveNum = value ? this.ReliveNum : (int?)null; }
    }
    private bool ShouldSerializeReliveNum() { return ReliveNumSpecified; }
    private void ResetReliveNum() { ReliveNumSpecified = false; }
    
    private int? _score;
    [global::ProtoBuf.ProtoMemberAttribute(18, IsRequired = false, Name=@"score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Score
    {
      get { return _score ?? default(int); }
      set { _score = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    public bool ScoreSpecified
    {
      get { return _score != null; }
      set { if (value == (_score == null)) _score = value ? this.Score : (int?)null; }
    }
    private bool ShouldSerializeScore() { return ScoreSpecified; }
    private void ResetScore() { ScoreSpecified = false; }
    
    private bool? _hasHeroWeapon;
    [global::ProtoBuf.ProtoMemberAttribute(19, IsRequired = false, Name=@"hasHeroWeapon", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool HasHeroWeapon
    {
      get { return _hasHeroWeapon ?? default(bool); }
      set { _hasHeroWeapon = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    public bool HasHeroWeaponSpecified
    {
      get { return _hasHeroWeapon != null; }
      set { if (value == (_hasHeroWeapon == null)) _hasHeroWeapon = value ? this.HasHeroWeapon : (bool?)null; }
    }
    private bool ShouldSerializeHasHeroWeapon() { return HasHeroWeaponSpecified; }
    private void ResetHasHeroWeapon() { HasHeroWeaponSpecified = false; }
    
    private bool? _leader;
    [global::ProtoBuf.ProtoMemberAttribute(20, IsRequired = false, Name=@"leader", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool Leader
    {
      get { return _leader ?? default(bool); }
      set { _leader = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    public bool LeaderSpecified
    {
      get { return _leader != null; }
      set { if (value == (_leader == null)) _leader = value ? this.Leader : (bool?)null; }
    }
    private bool ShouldSerializeLeader() { return LeaderSpecified; }
    private void ResetLeader() { LeaderSpecified = false; }
    
    /// <summary>
    /// MaxHidePack and MaxOpenPack are flags on tags 21 and 22, separate from the counts
    /// HidePackNum and OpenPackNum on tags 29 and 30; this class does not keep the flags and counts
    /// consistent.
    /// </summary>
    private bool? _maxHidePack;
    [global::ProtoBuf.ProtoMemberAttribute(21, IsRequired = false, Name=@"maxHidePack", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool MaxHidePack
    {
      get { return _maxHidePack ?? default(bool); }
      set { _maxHidePack = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    public bool MaxHidePackSpecified
    {
      get { return _maxHidePack != null; }
      set { if (value == (_maxHidePack == null)) _maxHidePack = value ? this.MaxHidePack : (bool?)null; }
    }
    private bool ShouldSerializeMaxHidePack() { return MaxHidePackSpecified; }
    private void ResetMaxHidePack() { MaxHidePackSpecified = false; }
    
    private bool? _maxOpenPack;
    [global::ProtoBuf.ProtoMemberAttribute(22, IsRequired = false, Name=@"maxOpenPack", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool MaxOpenPack
    {
      get { return _maxOpenPack ?? default(bool); }
      set { _maxOpenPack = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    public bool MaxOpenPackSpecified
    {
      get { return _maxOpenPack != null; }
      set { if (value == (_maxOpenPack == null)) _maxOpenPack = value ? this.MaxOpenPack : (bool?)null; }
    }
    private bool ShouldSerializeMaxOpenPack() { return MaxOpenPackSpecified; }
    private void ResetMaxOpenPack() { MaxOpenPackSpecified = false; }
    
    private bool? _kdKing;
    [global::ProtoBuf.ProtoMemberAttribute(23, IsRequired = false, Name=@"kdKing", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool KdKing
    {
      get { return _kdKing ?? default(bool); }
      set { _kdKing = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    public bool KdKingSpecified
    {
      get { return _kdKing != null; }
      set { if (value == (_kdKing == null)) _kdKing = value ? this.KdKing : (bool?)null; }
    }
    private bool ShouldSerializeKdKing() { return KdKingSpecified; }
    private void ResetKdKing() { KdKingSpecified = false; }
    
    private int? _treatmentScore;
    [global::ProtoBuf.ProtoMemberAttribute(24, IsRequired = false, Name=@"treatmentScore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int TreatmentScore
    {
      get { return _treatmentScore ?? default(int); }
      set { _treatmentScore = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    public bool TreatmentScoreSpecified
    {
      get { return _treatmentScore != null; }
      set { if (value == (_treatmentScore == null)) _treatmentScore = value ? this.TreatmentScore : (int?)null; }
    }
    private bool ShouldSerializeTreatmentScore() { return TreatmentScoreSpecified; }
    private void ResetTreatmentScore() { TreatmentScoreSpecified = false; }
    
    private bool? _terminator;
    [global::ProtoBuf.ProtoMemberAttribute(25, IsRequired = false, Name=@"terminator", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool Terminator
    {
      get { return _terminator ?? default(bool); }
      set { _terminator = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    public bool TerminatorSpecified
    {
      get { return _terminator != null; }
      set { if (value == (_terminator == null)) _terminator = value ? this.Terminator : (bool?)null; }
    }
    private bool ShouldSerializeTerminator() { return TerminatorSpecified; }
    private void ResetTerminator() { TerminatorSpecified = false; }
    
    private bool? _overload;
    [global::ProtoBuf.ProtoMemberAttribute(26, IsRequired = false, Name=@"overload", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool Overload
    {
      get { return _overload ?? default(bool); }
      set { _overload = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    public bool OverloadSpecified
    {
      get { return _overload != null; }
      set { if (value == (_overload == null)) _overload = value ? this.Overload : (bool?)null; }
    }
    private bool ShouldSerializeOverload() { return OverloadSpecified; }
    private void ResetOverload() { OverloadSpecified = false; }
    
    private int? _lv;
    [global::ProtoBuf.ProtoMemberAttribute(27, IsRequired = false, Name=@"lv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
    
    private int? _knifeKill;
    [global::ProtoBuf.ProtoMemberAttribute(28, IsRequired = false, Name=@"knifeKill", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int KnifeKill
    {
      get { return _knifeKill ?? default(int); }
      set { _knifeKill = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    public bool KnifeKillSpecified
    {
      get { return _knifeKill != null; }
      set { if (value == (_knifeKill == null)) _knifeKill = value ? this.KnifeKill : (int?)null; }
    }
    private bool ShouldSerializeKnifeKill() { return KnifeKillSpecified; }
    private void ResetKnifeKill() { KnifeKillSpecified = false; }
    
    /// <summary>
    /// Like every member here, this count is serialized only when set. A receiver that reads 0
    /// cannot tell a zero count from a missing one without HidePackNumSpecified.
    /// </summary>
    private int? _hidePackNum;
    [global::ProtoBuf.ProtoMemberAttribute(29, IsRequired = false, Name=@"hidePackNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int HidePackNum
    {
      get { return _hidePackNum ?? default(int); }
      set { _hidePackNum = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    public bool HidePackNumSpecified
    {
      get { return _hidePackNum != null; }
      set { if (value == (_hidePackNum == null)) _hidePackNum = value ? this.HidePackNum : (int?)null; }
    }
    private bool ShouldSerializeHidePackNum() { return HidePackNumSpecified; }
    private void ResetHidePackNum() { HidePackNumSpecified = false; }
    
    private int? _openPackNum;
    [global::ProtoBuf.ProtoMemberAttribute(30, IsRequired = false, Name=@"openPackNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int OpenPackNum
    {
      get { return _openPackNum ?? default(int); }
      set { _openPackNum = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    public bool OpenPackNumSpecified
    {
      get { return _openPackNum != null; }
      set { if (value == (_openPackNum == null)) _openPackNum = value ? this.OpenPackNum : (int?)null; }
    }
    private bool ShouldSerializeOpenPackNum() { return OpenPackNumSpecified; }
    private void ResetOpenPackNum() { OpenPackNumSpecified = false; }
    
    private bool? _goldHunter;
    [global::ProtoBuf.ProtoMemberAttribute(31, IsRequired = false, Name=@"goldHunter", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool GoldHunter
    {
      get { return _goldHunter ?? default(bool); }
      set { _goldHunter = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    public bool GoldHunterSpecified
    {
      get { return _goldHunter != null; }
      set { if (value == (_goldHunter == null)) _goldHunter = value ? this.GoldHunter : (bool?)null; }
    }
    private bool ShouldSerializeGoldHunter() { return GoldHunterSpecified; }
    private void ResetGoldHunter() { GoldHunterSpecified = false; }
    
    /// <summary>
    /// The highest tag in the contract is 32, so a new member needs a number not used by tags 1
    /// through 32.
    /// </summary>
    private int? _allMoney;
    [global::ProtoBuf.ProtoMemberAttribute(32, IsRequired = false, Name=@"allMoney", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int AllMoney
    {
      get { return _allMoney ?? default(int); }
      set { _allMoney = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    public bool AllMoneySpecified
    {
      get { return _allMoney != null; }
      // Same toggle rule as the other Specified setters: true on an unset field stores 0, and
      // false on a set field drops the stored amount.
      set { if (value == (_allMoney == null)) _allMoney = value ? this.AllMoney : (int?)null; }
    }
    private bool ShouldSerializeAllMoney() { return AllMoneySpecified; }
    private void ResetAllMoney() { AllMoneySpecified = false; }
    /// <summary>
    /// Holds protobuf-net's store for fields whose tags this class does not declare. It stays null
    /// until the library asks for it with createIfMissing set to true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Implemented explicitly, so the method is reached only through IExtensible. Passing the field
    /// by ref lets Extensible.GetExtensionObject create and store the object once and return that
    /// same instance on later calls. When createIfMissing is false and none exists, it returns null
    /// without allocating.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
