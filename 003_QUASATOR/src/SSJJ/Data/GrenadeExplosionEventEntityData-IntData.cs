/*
 * Defines protobuf-net message classes in the SSJJ.Data namespace, reached here through the
 * QUASATOR alias for SSJJ, which carry game event and score data: a grenade explosion, two King of
 * Gun records, a hit record, an HP display pairing and a lone integer. Each optional scalar is
 * kept in a nullable backing field, so an unset member differs from one set to 0, false or the
 * enum's zero value. The public property returns a fallback when the field is null, and the
 * matching Specified property exposes presence. ShouldSerializeX and ResetX are the member-naming
 * convention protobuf-net uses to decide whether to write a member and how to clear it. Each class
 * also implements IExtensible so that fields it does not declare survive a read-then-write round
 * trip.
 */
using QUASATOR = SSJJ;
namespace SSJJ.Data {
  /// <summary><code>ProtoContract()</code></summary>
  [global::ProtoBuf.ProtoContract(Name=@"GrenadeExplosionEventEntityData")]
  public class GrenadeExplosionEventEntityData : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Nested message for field 1, the only member marked IsRequired; it has no nullable wrapper or
    /// Specified pair, so a null reference is its only unset state.
    /// </summary>
    private QUASATOR.Data.BaseEventEntityData _baseEventEntity;
    /// <summary>
    /// Null means never assigned or absent from the incoming payload, which keeps that case apart
    /// from an explicit 0.
    /// </summary>
    private int? _resTypeID;
    /// <summary>
    /// The message-typed members use null as their absent state, which matches the
    /// DefaultValue(null) attribute on their properties.
    /// </summary>
    private QUASATOR.Data.Vector3DData _collisionPoint = null;
    private QUASATOR.Data.Vector3DData _collisionNormal = null;
    private bool? _haveBulletHole;
    private int? _holderId;

    /// <summary><code>ProtoMember(1, IsRequired = true)</code></summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"baseEventEntity", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public QUASATOR.Data.BaseEventEntityData BaseEventEntity {
      // Hands back the stored reference itself, so a caller that edits the returned object changes
      // this message's content.
      get { return _baseEventEntity; }
      set { _baseEventEntity = value; }
    }

    /// <summary><code>ProtoMember(2, IsRequired = false)</code></summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"resTypeID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ResTypeID {
      // Falls back to 0 when unset, so callers that need to tell absent from zero must check
      // ResTypeIDSpecified instead.
      get { return _resTypeID ?? default(int); }
      set { _resTypeID = value; }
    }
    /// <summary>
    /// XmlIgnore keeps the presence flag from being written as its own XML element.
    /// </summary>
    [global::System.Xml.Serialization.XmlIgnore]
    public bool ResTypeIDSpecified {
      get { return _resTypeID != null; }
      // Acts only when the request differs from the current state: with the field null, true
      // stores the getter's fallback 0; with the field holding 7, false resets it to null; true on
      // a set field or false on a null one leaves it unchanged.
      set { if (value == (_resTypeID == null)) _resTypeID = value ? this.ResTypeID : (int?)null; }
    }
    /// <summary>
    /// protobuf-net writes field 2 only when this returns true, and a ResTypeID deliberately set to
    /// 0 is still written because only nullness is checked.
    /// </summary>
    private bool ShouldSerializeResTypeID() { return ResTypeIDSpecified; }
    /// <summary>
    /// Clears through the Specified setter, so the field ends up null and the member drops out of
    /// later output.
    /// </summary>
    private void ResetResTypeID() { ResTypeIDSpecified = false; }

    /// <summary><code>ProtoMember(3, IsRequired = false)</code></summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"collisionPoint", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public QUASATOR.Data.Vector3DData CollisionPoint {
      // Same reference semantics as BaseEventEntity: no copy is made on get or set.
      get { return _collisionPoint; }
      set { _collisionPoint = value; }
    }

    /// <summary><code>ProtoMember(4, IsRequired = false)</code></summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"collisionNormal", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public QUASATOR.Data.Vector3DData CollisionNormal {
      // Kept in its own field, so assigning CollisionPoint does not touch the normal; the two are
      // set and cleared independently.
      get { return _collisionNormal; }
      set { _collisionNormal = value; }
    }

    /// <summary><code>ProtoMember(5, IsRequired = false)</code></summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"haveBulletHole", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool HaveBulletHole {
      // An unset flag reads as false, the same as an explicit false; only HaveBulletHoleSpecified
      // tells the two apart on output.
      get { return _haveBulletHole ?? default(bool); }
      set { _haveBulletHole = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    public bool HaveBulletHoleSpecified {
      get { return _haveBulletHole != null; }
      // Setting true on an unset field stores false as a present value, so the flag gets written
      // with value false.
      set { if (value == (_haveBulletHole == null)) _haveBulletHole = value ? this.HaveBulletHole : (bool?)null; }
    }
    private bool ShouldSerializeHaveBulletHole() { return HaveBulletHoleSpecified; }
    private void ResetHaveBulletHole() { HaveBulletHoleSpecified = false; }

    /// <summary><code>ProtoMember(6, IsRequired = false)</code></summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"holderId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int HolderId {
      // TwosComplement writes a plain varint, so a negative HolderId costs ten bytes on the wire
      // where a small positive one costs one.
      get { return _holderId ?? default(int); }
      set { _holderId = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    public bool HolderIdSpecified {
      get { return _holderId != null; }
      // Same presence toggle as ResTypeIDSpecified, with 0 as the stored value when turned on from
      // unset.
      set { if (value == (_holderId == null)) _holderId = value ? this.HolderId : (int?)null; }
    }
    private bool ShouldSerializeHolderId() { return HolderIdSpecified; }
    private void ResetHolderId() { HolderIdSpecified = false; }

    /// <summary>
    /// Lazily holds any unknown fields met while reading, so they can be written back out
    /// unchanged.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Explicit interface implementation, reachable only through an IExtensible reference; with
    /// createIfMissing false it can return null when nothing was stored.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary><code>ProtoContract()</code></summary>
  [global::ProtoBuf.ProtoContract(Name=@"GroupKingOfGunMessageData")]
  public class GroupKingOfGunMessageData : global::ProtoBuf.IExtensible {
    /// <summary>
    /// The enum is stored as nullable so that an absent type is distinguishable from the enum's
    /// zero value.
    /// </summary>
    private QUASATOR.Data.GroupKingOfGunMessageType? _type;
    private int? _lv;
    private int? _winTeam;
    private int? _team1KillNum;
    private int? _team2KillNum;
    private int? _score;

    /// <summary><code>ProtoMember(1, IsRequired = false)</code></summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public QUASATOR.Data.GroupKingOfGunMessageType Type {
      // When unset, returns the enum value whose underlying number is 0.
      get { return _type ?? default(QUASATOR.Data.GroupKingOfGunMessageType); }
      set { _type = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    public bool TypeSpecified {
      get { return _type != null; }
      // Turning the flag on from unset stores the enum's zero value; the cast to the nullable enum
      // lets both branches of the conditional share one type.
      set { if (value == (_type == null)) _type = value ? this.Type : (QUASATOR.Data.GroupKingOfGunMessageType?)null; }
    }
    private bool ShouldSerializeType() { return TypeSpecified; }
    private void ResetType() { TypeSpecified = false; }

    /// <summary><code>ProtoMember(2, IsRequired = false)</code></summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"lv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Lv {
      // Lv is field 2 here but field 1 in GroupKingOfGunScoreData, so one class's payload does not
      // map member-for-member onto the other.
      get { return _lv ?? default(int); }
      set { _lv = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    public bool LvSpecified {
      get { return _lv != null; }
      set { if (value == (_lv == null)) _lv = value ? this.Lv : (int?)null; }
    }
    private bool ShouldSerializeLv() { return LvSpecified; }
    private void ResetLv() { LvSpecified = false; }

    /// <summary><code>ProtoMember(3, IsRequired = false)</code></summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"winTeam", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int WinTeam {
      // Nothing in this class checks WinTeam against the two kill counts; each is stored as given.
      get { return _winTeam ?? default(int); }
      set { _winTeam = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    public bool WinTeamSpecified {
      get { return _winTeam != null; }
      set { if (value == (_winTeam == null)) _winTeam = value ? this.WinTeam : (int?)null; }
    }
    private bool ShouldSerializeWinTeam() { return WinTeamSpecified; }
    private void ResetWinTeam() { WinTeamSpecified = false; }

    /// <summary><code>ProtoMember(4, IsRequired = false)</code></summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"team1KillNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Team1KillNum {
      get { return _team1KillNum ?? default(int); }
      set { _team1KillNum = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    public bool Team1KillNumSpecified {
      get { return _team1KillNum != null; }
      // Each team's count carries its own presence flag, so one can be sent without the other.
      set { if (value == (_team1KillNum == null)) _team1KillNum = value ? this.Team1KillNum : (int?)null; }
    }
    private bool ShouldSerializeTeam1KillNum() { return Team1KillNumSpecified; }
    private void ResetTeam1KillNum() { Team1KillNumSpecified = false; }

    /// <summary><code>ProtoMember(5, IsRequired = false)</code></summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"team2KillNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Team2KillNum {
      get { return _team2KillNum ?? default(int); }
      set { _team2KillNum = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    public bool Team2KillNumSpecified {
      get { return _team2KillNum != null; }
      // Same toggle as Team1KillNumSpecified: true from unset stores 0, false from set clears to
      // null.
      set { if (value == (_team2KillNum == null)) _team2KillNum = value ? this.Team2KillNum : (int?)null; }
    }
    private bool ShouldSerializeTeam2KillNum() { return Team2KillNumSpecified; }
    private void ResetTeam2KillNum() { Team2KillNumSpecified = false; }

    /// <summary><code>ProtoMember(6, IsRequired = false)</code></summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Score {
      // Score is field 6 here and field 5 in GroupKingOfGunScoreData.
      get { return _score ?? default(int); }
      set { _score = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    public bool ScoreSpecified {
      get { return _score != null; }
      set { if (value == (_score == null)) _score = value ? this.Score : (int?)null; }
    }
    /// <summary>
    /// Only a non-null score reaches the output; reading a payload without field 6 leaves it null.
    /// </summary>
    private bool ShouldSerializeScore() { return ScoreSpecified; }
    private void ResetScore() { ScoreSpecified = false; }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary><code>ProtoContract()</code></summary>
  [global::ProtoBuf.ProtoContract(Name=@"GroupKingOfGunScoreData")]
  public class GroupKingOfGunScoreData : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Holds the same level, kill and score members as GroupKingOfGunMessageData, minus type and
    /// winning team, plus MaxKillNum, under its own field numbers.
    /// </summary>
    private int? _lv;
    private int? _team1KillNum;
    private int? _team2KillNum;
    private int? _maxKillNum;
    private int? _score;

    /// <summary><code>ProtoMember(1, IsRequired = false)</code></summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"lv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Lv {
      get { return _lv ?? default(int); }
      set { _lv = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    public bool LvSpecified {
      get { return _lv != null; }
      set { if (value == (_lv == null)) _lv = value ? this.Lv : (int?)null; }
    }
    private bool ShouldSerializeLv() { return LvSpecified; }
    private void ResetLv() { LvSpecified = false; }

    /// <summary><code>ProtoMember(2, IsRequired = false)</code></summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"team1KillNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Team1KillNum {
      get { return _team1KillNum ?? default(int); }
      set { _team1KillNum = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    public bool Team1KillNumSpecified {
      get { return _team1KillNum != null; }
      set { if (value == (_team1KillNum == null)) _team1KillNum = value ? this.Team1KillNum : (int?)null; }
    }
    private bool ShouldSerializeTeam1KillNum() { return Team1KillNumSpecified; }
    private void ResetTeam1KillNum() { Team1KillNumSpecified = false; }

    /// <summary><code>ProtoMember(3, IsRequired = false)</code></summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"team2KillNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Team2KillNum {
      get { return _team2KillNum ?? default(int); }
      set { _team2KillNum = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    public bool Team2KillNumSpecified {
      get { return _team2KillNum != null; }
      set { if (value == (_team2KillNum == null)) _team2KillNum = value ? this.Team2KillNum : (int?)null; }
    }
    private bool ShouldSerializeTeam2KillNum() { return Team2KillNumSpecified; }
    private void ResetTeam2KillNum() { Team2KillNumSpecified = false; }

    /// <summary><code>ProtoMember(4, IsRequired = false)</code></summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"maxKillNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int MaxKillNum {
      // An unset maximum reads as 0, so 0 alone cannot show whether a cap was supplied.
      get { return _maxKillNum ?? default(int); }
      set { _maxKillNum = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    public bool MaxKillNumSpecified {
      get { return _maxKillNum != null; }
      // Presence rule as elsewhere: the setter only changes state when the request differs from
      // the current nullness.
      set { if (value == (_maxKillNum == null)) _maxKillNum = value ? this.MaxKillNum : (int?)null; }
    }
    private bool ShouldSerializeMaxKillNum() { return MaxKillNumSpecified; }
    private void ResetMaxKillNum() { MaxKillNumSpecified = false; }

    /// <summary><code>ProtoMember(5, IsRequired = false)</code></summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Score {
      get { return _score ?? default(int); }
      set { _score = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    public bool ScoreSpecified {
      get { return _score != null; }
      set { if (value == (_score == null)) _score = value ? this.Score : (int?)null; }
    }
    private bool ShouldSerializeScore() { return ScoreSpecified; }
    private void ResetScore() { ScoreSpecified = false; }

    /// <summary>
    /// Separate extension storage per instance; unknown fields read into one object are not shared
    /// with any other.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary><code>ProtoContract()</code></summary>
  [global::ProtoBuf.ProtoContract(Name=@"HitPlayerInfoData")]
  public class HitPlayerInfoData : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Stored as an int in field 1; the class does no conversion or range check on it.
    /// </summary>
    private int? _renderTime;
    private int? _playerId;
    private string _hitInfo;

    /// <summary><code>ProtoMember(1, IsRequired = false)</code></summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"renderTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int RenderTime {
      // Unset render time reads as 0.
      get { return _renderTime ?? default(int); }
      set { _renderTime = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    public bool RenderTimeSpecified {
      get { return _renderTime != null; }
      set { if (value == (_renderTime == null)) _renderTime = value ? this.RenderTime : (int?)null; }
    }
    private bool ShouldSerializeRenderTime() { return RenderTimeSpecified; }
    private void ResetRenderTime() { RenderTimeSpecified = false; }

    /// <summary><code>ProtoMember(2, IsRequired = false)</code></summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"playerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int PlayerId {
      // Unset player id reads as 0, so check PlayerIdSpecified before treating 0 as a real id.
      get { return _playerId ?? default(int); }
      set { _playerId = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    public bool PlayerIdSpecified {
      get { return _playerId != null; }
      set { if (value == (_playerId == null)) _playerId = value ? this.PlayerId : (int?)null; }
    }
    private bool ShouldSerializePlayerId() { return PlayerIdSpecified; }
    private void ResetPlayerId() { PlayerIdSpecified = false; }

    /// <summary><code>ProtoMember(3, IsRequired = false)</code></summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"hitInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string HitInfo {
      // Returns a non-null string even when the field is unset, so callers can use it without a
      // null check.
      get { return _hitInfo ?? ""; }
      set { _hitInfo = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    public bool HitInfoSpecified {
      get { return _hitInfo != null; }
      // No cast is needed because string is already a reference type; turning the flag on from
      // unset stores the getter's fallback, which then counts as present.
      set { if (value == (_hitInfo == null)) _hitInfo = value ? this.HitInfo : null; }
    }
    /// <summary>
    /// A HitInfo assigned null stays absent and is not written.
    /// </summary>
    private bool ShouldSerializeHitInfo() { return HitInfoSpecified; }
    private void ResetHitInfo() { HitInfoSpecified = false; }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary><code>ProtoContract()</code></summary>
  [global::ProtoBuf.ProtoContract(Name=@"HpTypeData")]
  public class HpTypeData : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Id and type each carry their own presence, so either can be sent alone.
    /// </summary>
    private int? _id;
    private QUASATOR.Data.ShowHpType? _type;

    /// <summary><code>ProtoMember(1, IsRequired = false)</code></summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Id {
      get { return _id ?? default(int); }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    public bool IdSpecified {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? this.Id : (int?)null; }
    }
    private bool ShouldSerializeId() { return IdSpecified; }
    private void ResetId() { IdSpecified = false; }

    /// <summary><code>ProtoMember(2, IsRequired = false)</code></summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public QUASATOR.Data.ShowHpType Type {
      // When unset, returns the ShowHpType value whose underlying number is 0.
      get { return _type ?? default(QUASATOR.Data.ShowHpType); }
      set { _type = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    public bool TypeSpecified {
      get { return _type != null; }
      // Setting true on an unset field stores that zero value, which makes field 2 present in the
      // output.
      set { if (value == (_type == null)) _type = value ? this.Type : (QUASATOR.Data.ShowHpType?)null; }
    }
    private bool ShouldSerializeType() { return TypeSpecified; }
    private void ResetType() { TypeSpecified = false; }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary><code>ProtoContract()</code></summary>
  [global::ProtoBuf.ProtoContract(Name=@"IntData")]
  public class IntData : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Wraps a single optional int as a whole message, so one number can travel where a message
    /// type is expected, with its absence kept distinct from 0.
    /// </summary>
    private int? _data;

    /// <summary><code>ProtoMember(1, IsRequired = false)</code></summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"data", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Data {
      // Returns 0 when unset, the same as an explicit 0; DataSpecified separates the two.
      get { return _data ?? default(int); }
      set { _data = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    public bool DataSpecified {
      get { return _data != null; }
      // Same toggle as the other Specified setters: true from null stores 0, false from set clears
      // to null.
      set { if (value == (_data == null)) _data = value ? this.Data : (int?)null; }
    }
    /// <summary>
    /// With the field null the message writes no fields at all.
    /// </summary>
    private bool ShouldSerializeData() { return DataSpecified; }
    private void ResetData() { DataSpecified = false; }

    /// <summary>
    /// Keeps unknown fields so an IntData read from a payload with extra members writes them back
    /// out.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
#pragma warning restore 1591, 0612, 3021
