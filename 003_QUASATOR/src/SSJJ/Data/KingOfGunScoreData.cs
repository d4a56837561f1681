/*
 * Carries one player's score entry (player id, name, level and two kill counts) as a protobuf-net
 * message. Every field sits in a nullable backing field so the message can tell "never set" from
 * "set to zero or empty". The public property hides that difference by returning 0 or "", while
 * the matching Specified property exposes it. The serializer consults each ShouldSerialize method,
 * so unset fields are left out of the encoded output.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace SSJJ.Data
{

    [global::ProtoBuf.ProtoContract(Name = @"KingOfGunScoreData")]
    public partial class KingOfGunScoreData : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Null means the field was absent on read or never assigned; any assignment through PlayerId,
    /// even of 0, makes it present.
    /// </summary>
    private int? _playerId;
    /// <summary>
    /// Tag 1 is what identifies this field in encoded data, so changing it breaks reading data
    /// encoded before, while renaming the property does not. TwosComplement writes a plain varint,
    /// so a negative id costs ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"playerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int PlayerId
    {
      get { return _playerId ?? default(int); }
      set { _playerId = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    public bool PlayerIdSpecified
    {
      get { return _playerId != null; }
      // Acts only when the requested state differs from the current one. With _playerId null,
      // setting true stores this.PlayerId, which is 0, so the field becomes present with value 0.
      // Setting true again keeps the stored value, and setting false drops it back to null.
      set { if (value == (_playerId == null)) _playerId = value ? this.PlayerId : (int?)null; }
    }
    /// <summary>
    /// Found by name through the ShouldSerialize{Property} convention, so renaming it or the
    /// property silently stops the skip-if-unset behaviour.
    /// </summary>
    private bool ShouldSerializePlayerId() { return PlayerIdSpecified; }
    private void ResetPlayerId() { PlayerIdSpecified = false; }

    private string _playerName;
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"playerName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string PlayerName
    {
      // Falls back to an empty string so callers need no null check; PlayerNameSpecified tells
      // whether a name was really sent.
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

    private int? _lv;
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"lv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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

    private int? _curKillNum;
    [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name = @"curKillNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int CurKillNum
    {
      get { return _curKillNum ?? default(int); }
      set { _curKillNum = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    public bool CurKillNumSpecified
    {
      get { return _curKillNum != null; }
      set { if (value == (_curKillNum == null)) _curKillNum = value ? this.CurKillNum : (int?)null; }
    }
    private bool ShouldSerializeCurKillNum() { return CurKillNumSpecified; }
    private void ResetCurKillNum() { CurKillNumSpecified = false; }

    private int? _maxKillNum;
    [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name = @"maxKillNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int MaxKillNum
    {
      get { return _maxKillNum ?? default(int); }
      set { _maxKillNum = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    public bool MaxKillNumSpecified
    {
      get { return _maxKillNum != null; }
      set { if (value == (_maxKillNum == null)) _maxKillNum = value ? this.MaxKillNum : (int?)null; }
    }
    private bool ShouldSerializeMaxKillNum() { return MaxKillNumSpecified; }
    private void ResetMaxKillNum() { MaxKillNumSpecified = false; }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
