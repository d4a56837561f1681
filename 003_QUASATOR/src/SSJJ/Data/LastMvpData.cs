/*
 * Carries three name-and-number pairs, labelled damage, kill and relive, as one protobuf-net
 * message; fields 1 to 6 alternate between string and int. Each field sits in a nullable backing
 * field, and the public property returns "" or 0 when it is unset. The Specified property and
 * ShouldSerialize method let the serializer leave unset fields out. A reader therefore cannot tell
 * an unset count from a count of 0 through DamageData, KillData or ReliveData alone and must check
 * the Specified flag.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace SSJJ.Data
{

    [global::ProtoBuf.ProtoContract(Name = @"LastMvpData")]
    public partial class LastMvpData : global::ProtoBuf.IExtensible
  {

    /// <summary>
    /// Null marks the name as absent. The setter stores the value as given, so assigning null
    /// through DamagePlayerName makes the field absent again.
    /// </summary>
    private string _damagePlayerName;
    /// <summary>
    /// Default format writes the string length-prefixed as UTF-8; tag 1 identifies it in the
    /// encoded data.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"damagePlayerName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string DamagePlayerName
    {
      get { return _damagePlayerName ?? ""; }
      set { _damagePlayerName = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    public bool DamagePlayerNameSpecified
    {
      get { return _damagePlayerName != null; }
      // Changes the field only when the requested state differs from the current one. Turning it
      // on while null stores "", which is what the getter yields. Turning it off while set clears
      // it to null, and repeating the current state changes nothing.
      set { if (value == (_damagePlayerName == null)) _damagePlayerName = value ? this.DamagePlayerName : (string)null; }
    }
    private bool ShouldSerializeDamagePlayerName() { return DamagePlayerNameSpecified; }
    /// <summary>
    /// Clearing through the Specified flag, rather than assigning "", keeps the field off the wire
    /// instead of writing an empty string.
    /// </summary>
    private void ResetDamagePlayerName() { DamagePlayerNameSpecified = false; }

    private int? _damageData;
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"damageData", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int DamageData
    {
      // Returns 0 when unset, so a real damage value of 0 and a missing one look alike here.
      get { return _damageData ?? default(int); }
      set { _damageData = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    public bool DamageDataSpecified
    {
      get { return _damageData != null; }
      set { if (value == (_damageData == null)) _damageData = value ? this.DamageData : (int?)null; }
    }
    private bool ShouldSerializeDamageData() { return DamageDataSpecified; }
    private void ResetDamageData() { DamageDataSpecified = false; }

    private string _killPlayerName;
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"killPlayerName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string KillPlayerName
    {
      get { return _killPlayerName ?? ""; }
      set { _killPlayerName = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    public bool KillPlayerNameSpecified
    {
      get { return _killPlayerName != null; }
      set { if (value == (_killPlayerName == null)) _killPlayerName = value ? this.KillPlayerName : (string)null; }
    }
    private bool ShouldSerializeKillPlayerName() { return KillPlayerNameSpecified; }
    private void ResetKillPlayerName() { KillPlayerNameSpecified = false; }

    private int? _killData;
    [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name = @"killData", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int KillData
    {
      get { return _killData ?? default(int); }
      set { _killData = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    public bool KillDataSpecified
    {
      get { return _killData != null; }
      set { if (value == (_killData == null)) _killData = value ? this.KillData : (int?)null; }
    }
    private bool ShouldSerializeKillData() { return KillDataSpecified; }
    private void ResetKillData() { KillDataSpecified = false; }

    /// <summary>
    /// Tags 5 and 6 repeat the same name-then-number pattern as tags 1 to 4, each field tracking
    /// its own presence.
    /// </summary>
    private string _relivePlayerName;
    [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name = @"relivePlayerName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string RelivePlayerName
    {
      get { return _relivePlayerName ?? ""; }
      set { _relivePlayerName = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    public bool RelivePlayerNameSpecified
    {
      get { return _relivePlayerName != null; }
      set { if (value == (_relivePlayerName == null)) _relivePlayerName = value ? this.RelivePlayerName : (string)null; }
    }
    private bool ShouldSerializeRelivePlayerName() { return RelivePlayerNameSpecified; }
    private void ResetRelivePlayerName() { RelivePlayerNameSpecified = false; }

    private int? _reliveData;
    [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name = @"reliveData", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ReliveData
    {
      get { return _reliveData ?? default(int); }
      set { _reliveData = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    public bool ReliveDataSpecified
    {
      get { return _reliveData != null; }
      set { if (value == (_reliveData == null)) _reliveData = value ? this.ReliveData : (int?)null; }
    }
    private bool ShouldSerializeReliveData() { return ReliveDataSpecified; }
    private void ResetReliveData() { ReliveDataSpecified = false; }

    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Keeps fields with tags this class does not declare, creating the holder only when
    /// createIfMissing is true. They therefore survive a read and re-write instead of being
    /// dropped.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
