/*
 * Defines protobuf-net message contracts for damage display events, skill info, skill lists, skill
 * trees, world snapshots and a single-string wrapper. Each optional scalar is kept in a nullable
 * or reference backing field, so "absent" can be told apart from a default value. The public
 * property returns the default when the field is absent. The Specified property reports and
 * toggles presence, and the ShouldSerialize and Reset methods, which protobuf-net finds by naming
 * pattern, both route through Specified. Repeated fields are readonly lists behind getter-only
 * properties. Every class implements IExtensible so unknown wire fields are kept in a lazily
 * created extension object.
 */
using global::System;
using global::System.IO;
using global::System.ComponentModel;
using global::System.Collections.Generic;

namespace SSJJ.Data
{
/// <summary>
/// Carries a required base event plus three optional fields on tags 3 to 5; no member uses tag 2,
/// so a field 2 arriving on the wire ends up in the extension object rather than a property.
/// </summary>
[global::ProtoBuf.ProtoContract(Name = @"ShowDamageEventEntityData")]
public class ShowDamageEventEntityData : global::ProtoBuf.IExtensible
{
  public ShowDamageEventEntityData() {}
  
  /// <summary>
  /// Required members have no nullable backing field or Specified flag, so there is no way to mark
  /// this one as absent apart from leaving the reference null.
  /// </summary>
  private BaseEventEntityData _baseEventEntity;
  [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"baseEventEntity", DataFormat = global::ProtoBuf.DataFormat.Default)]
  public BaseEventEntityData BaseEventEntity
  {
    get { return _baseEventEntity; }
    set { _baseEventEntity = value; }
  }
  /// <summary>
  /// A null value means the field was not received and will not be written; any non-null value,
  /// including false, counts as present.
  /// </summary>
  private bool? _headshot;
  [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"headshot", DataFormat = global::ProtoBuf.DataFormat.Default)]
  public bool Headshot
  {
    // Reads false both when absent and when explicitly false, so callers that care about the
    // difference must check HeadshotSpecified.
    get { return _headshot ?? default(bool); }
    set { _headshot = value; }
  }
  [global::System.Xml.Serialization.XmlIgnoreAttribute]
  public bool HeadshotSpecified
  {
    get { return _headshot != null; }
    set
    {
      // The body runs only when the requested state differs from the current one. Example: with
      // _headshot null, setting true gives true == true, so the field becomes Headshot, which is
      // false, and is now present. Setting true again gives true == false, so the existing value
      // is kept.
      if (value == (_headshot == null))
      {
        _headshot = value ? Headshot : (bool?)null;
      }
    }
  }
  /// <summary>
  /// protobuf-net calls this before writing tag 3 and skips the field when it returns false, so a
  /// cleared flag drops the field from the output.
  /// </summary>
  private bool ShouldSerializeHeadshot()
  {
    return HeadshotSpecified;
  }
  /// <summary>
  /// Sets the backing field back to null through the Specified setter, making the field absent
  /// rather than storing false.
  /// </summary>
  private void ResetHeadshot()
  {
    HeadshotSpecified = false;
  }
  /// <summary>
  /// Same presence pattern as _headshot, on tag 4.
  /// </summary>
  private bool? _damageAdd;
  [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"damageAdd", DataFormat = global::ProtoBuf.DataFormat.Default)]
  public bool DamageAdd
  {
    get { return _damageAdd ?? default(bool); }
    set { _damageAdd = value; }
  }
  [global::System.Xml.Serialization.XmlIgnoreAttribute]
  public bool DamageAddSpecified
  {
    get { return _damageAdd != null; }
    set
    {
      if (value == (_damageAdd == null))
      {
        _damageAdd = value ? DamageAdd : (bool?)null;
      }
    }
  }
  private bool ShouldSerializeDamageAdd()
  {
    return DamageAddSpecified;
  }
  private void ResetDamageAdd()
  {
    DamageAddSpecified = false;
  }
  private int? _damage;
  /// <summary>
  /// ZigZag maps signed values to unsigned ones before varint encoding, so small negatives stay
  /// short: 0→0, -1→1, 1→2, -2→3. Each varint byte holds 7 bits, so -2 fits in a single byte
  /// instead of the many bytes a plain negative varint needs.
  /// </summary>
  [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name=@"damage", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
  public int Damage
  {
    get { return _damage ?? default(int); }
    set { _damage = value; }
  }
  [global::System.Xml.Serialization.XmlIgnoreAttribute]
  public bool DamageSpecified
  {
    get { return _damage != null; }
    set
    {
      // Turning presence on stores the current Damage value, which is 0 when absent, so enabling
      // the flag on an unset field serializes a zero damage.
      if (value == (_damage == null))
      {
        _damage = value ? Damage : (int?)null;
      }
    }
  }
  private bool ShouldSerializeDamage()
  {
    return DamageSpecified;
  }
  private void ResetDamage()
  {
    DamageSpecified = false;
  }
  /// <summary>
  /// Starts null; GetExtensionObject creates it only when createIfMissing is true. It holds fields
  /// whose tags this class does not map, so they survive a read-then-write round trip.
  /// </summary>
  private global::ProtoBuf.IExtension extensionObject;
  global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
}

/// <summary>
/// Every one of its eight members is optional, so an empty message deserializes to an object whose
/// properties all read 0 or false and whose Specified flags are all false.
/// </summary>
[global::ProtoBuf.ProtoContract(Name = @"SkillInfoData")]
public class SkillInfoData : global::ProtoBuf.IExtensible
{
  public SkillInfoData() {}
  
  private int? _id;
  [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
  public int Id
  {
    get { return _id ?? default(int); }
    set { _id = value; }
  }
  [global::System.Xml.Serialization.XmlIgnoreAttribute]
  public bool IdSpecified
  {
    get { return _id != null; }
    set
    {
      if (value == (_id == null))
      {
        _id = value ? Id : (int?)null;
      }
    }
  }
  private bool ShouldSerializeId()
  {
    return IdSpecified;
  }
  private void ResetId()
  {
    IdSpecified = false;
  }
  private int? _skillName;
  /// <summary>
  /// SkillName here is a ZigZag int on tag 2, unlike the string SkillName in SkillData and
  /// SkillTreeData, so the two types cannot share values.
  /// </summary>
  [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"skillName", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
  public int SkillName
  {
    get { return _skillName ?? default(int); }
    set { _skillName = value; }
  }
  [global::System.Xml.Serialization.XmlIgnoreAttribute]
  public bool SkillNameSpecified
  {
    get { return _skillName != null; }
    set
    {
      if (value == (_skillName == null))
      {
        _skillName = value ? SkillName : (int?)null;
      }
    }
  }
  private bool ShouldSerializeSkillName()
  {
    return SkillNameSpecified;
  }
  private void ResetSkillName()
  {
    SkillNameSpecified = false;
  }
  /// <summary>
  /// Both this and _currentCdTime are plain ints on the wire. The code does not relate them; any
  /// link between them lives in whatever reads the message.
  /// </summary>
  private int? _cdTime;
  [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"cdTime", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
  public int CdTime
  {
    get { return _cdTime ?? default(int); }
    set { _cdTime = value; }
  }
  [global::System.Xml.Serialization.XmlIgnoreAttribute]
  public bool CdTimeSpecified
  {
    get { return _cdTime != null; }
    set
    {
      if (value == (_cdTime == null))
      {
        _cdTime = value ? CdTime : (int?)null;
      }
    }
  }
  private bool ShouldSerializeCdTime()
  {
    return CdTimeSpecified;
  }
  private void ResetCdTime()
  {
    CdTimeSpecified = false;
  }
  private int? _type;
  [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
  public int Type
  {
    get { return _type ?? default(int); }
    set { _type = value; }
  }
  [global::System.Xml.Serialization.XmlIgnoreAttribute]
  public bool TypeSpecified
  {
    get { return _type != null; }
    set
    {
      if (value == (_type == null))
      {
        _type = value ? Type : (int?)null;
      }
    }
  }
  private bool ShouldSerializeType()
  {
    return TypeSpecified;
  }
  private void ResetType()
  {
    TypeSpecified = false;
  }
  /// <summary>
  /// A present false and an absent value both read as false through Remove; only RemoveSpecified
  /// tells them apart.
  /// </summary>
  private bool? _remove;
  [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name=@"remove", DataFormat = global::ProtoBuf.DataFormat.Default)]
  public bool Remove
  {
    get { return _remove ?? default(bool); }
    set { _remove = value; }
  }
  [global::System.Xml.Serialization.XmlIgnoreAttribute]
  public bool RemoveSpecified
  {
    get { return _remove != null; }
    set
    {
      if (value == (_remove == null))
      {
        _remove = value ? Remove : (bool?)null;
      }
    }
  }
  private bool ShouldSerializeRemove()
  {
    return RemoveSpecified;
  }
  private void ResetRemove()
  {
    RemoveSpecified = false;
  }
  private int? _currentCdTime;
  [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name=@"currentCdTime", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
  public int CurrentCdTime
  {
    get { return _currentCdTime ?? default(int); }
    set { _currentCdTime = value; }
  }
  [global::System.Xml.Serialization.XmlIgnoreAttribute]
  public bool CurrentCdTimeSpecified
  {
    get { return _currentCdTime != null; }
    set
    {
      if (value == (_currentCdTime == null))
      {
        // Setting CurrentCdTimeSpecified to true on an unset field stores 0, the value the getter
        // reports for an absent field.
        _currentCdTime = value ? CurrentCdTime : (int?)null;
      }
    }
  }
  private bool ShouldSerializeCurrentCdTime()
  {
    return CurrentCdTimeSpecified;
  }
  private void ResetCurrentCdTime()
  {
    CurrentCdTimeSpecified = false;
  }
  private int? _needMp;
  [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name=@"needMp", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
  public int NeedMp
  {
    get { return _needMp ?? default(int); }
    set { _needMp = value; }
  }
  [global::System.Xml.Serialization.XmlIgnoreAttribute]
  public bool NeedMpSpecified
  {
    get { return _needMp != null; }
    set
    {
      if (value == (_needMp == null))
      {
        _needMp = value ? NeedMp : (int?)null;
      }
    }
  }
  private bool ShouldSerializeNeedMp()
  {
    return NeedMpSpecified;
  }
  private void ResetNeedMp()
  {
    NeedMpSpecified = false;
  }
  /// <summary>
  /// Tag 8 carries the level here, while SkillData puts its own Lv on tag 1, so the tag numbers are
  /// not interchangeable between the two contracts.
  /// </summary>
  private int? _lv;
  [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = false, Name=@"lv", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
  public int Lv
  {
    get { return _lv ?? default(int); }
    set { _lv = value; }
  }
  [global::System.Xml.Serialization.XmlIgnoreAttribute]
  public bool LvSpecified
  {
    get { return _lv != null; }
    set
    {
      if (value == (_lv == null))
      {
        _lv = value ? Lv : (int?)null;
      }
    }
  }
  private bool ShouldSerializeLv()
  {
    return LvSpecified;
  }
  private void ResetLv()
  {
    LvSpecified = false;
  }
  private global::ProtoBuf.IExtension extensionObject;
  global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
}

  /// <summary>
  /// Holds a level and a name, both optional; it is the element type of the repeated skill list in
  /// SkillListData.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name = @"SkillData")]
  public class SkillData : global::ProtoBuf.IExtensible
  {
    public SkillData() {}
    
    private int? _lv;
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"lv", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public int Lv
    {
      get { return _lv ?? default(int); }
      set { _lv = value; }
    }
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    public bool LvSpecified
    {
      get { return _lv != null; }
      set
      {
        if (value == (_lv == null))
        {
          _lv = value ? Lv : (int?)null;
        }
      }
    }
    private bool ShouldSerializeLv()
    {
      return LvSpecified;
    }
    private void ResetLv()
    {
      LvSpecified = false;
    }
    /// <summary>
    /// For strings, null marks absence and the getter returns an empty string instead. Assigning
    /// null to SkillName clears presence, while assigning an empty string keeps it present and
    /// writes a zero-length string.
    /// </summary>
    private string _skillName;
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"skillName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string SkillName
    {
      get { return _skillName ?? ""; }
      set { _skillName = value; }
    }
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    public bool SkillNameSpecified
    {
      get { return _skillName != null; }
      set
      {
        if (value == (_skillName == null))
        {
          // Enabling presence on a null field stores the getter's empty string, so the field
          // becomes present and empty rather than staying null.
          _skillName = value ? SkillName : (string)null;
        }
      }
    }
    private bool ShouldSerializeSkillName()
    {
      return SkillNameSpecified;
    }
    private void ResetSkillName()
    {
      SkillNameSpecified = false;
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Wraps a repeated SkillData field so a whole list can travel as one message.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name = @"SkillListData")]
  public class SkillListData : global::ProtoBuf.IExtensible
  {
    public SkillListData() {}
    
    /// <summary>
    /// The list is created once and never replaced. protobuf-net adds decoded items to it, so
    /// deserializing into an object that already holds items appends rather than overwrites.
    /// Callers fill it through Add and empty it through Clear.
    /// </summary>
    private readonly global::System.Collections.Generic.List<SkillData> _skill = new global::System.Collections.Generic.List<SkillData>();
    [global::ProtoBuf.ProtoMemberAttribute(1, Name=@"skill", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<SkillData> Skill
    {
      get { return _skill; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Combines one optional name, two optional ints and four repeated fields; the repeated fields
  /// have no presence flags, and an empty list simply writes nothing.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name = @"SkillTreeData")]
  public class SkillTreeData : global::ProtoBuf.IExtensible
  {
    public SkillTreeData() {}
    
    private string _skillName;
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"skillName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string SkillName
    {
      get { return _skillName ?? ""; }
      set { _skillName = value; }
    }
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    public bool SkillNameSpecified
    {
      get { return _skillName != null; }
      set
      {
        if (value == (_skillName == null))
        {
          _skillName = value ? SkillName : (string)null;
        }
      }
    }
    private bool ShouldSerializeSkillName()
    {
      return SkillNameSpecified;
    }
    private void ResetSkillName()
    {
      SkillNameSpecified = false;
    }
    /// <summary>
    /// No IsPacked is set, so each element is written with its own tag and ZigZag varint; for
    /// example, the list [1, -1] produces two tag-2 entries carrying 2 and 1.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _data = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMemberAttribute(2, Name=@"data", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public global::System.Collections.Generic.List<int> Data
    {
      get { return _data; }
    }
  
    /// <summary>
    /// Same encoding and ownership rules as Data, on tag 3; the code keeps no length relation
    /// between Data and Data2.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _data2 = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMemberAttribute(3, Name=@"data2", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public global::System.Collections.Generic.List<int> Data2
    {
      get { return _data2; }
    }
  
    private int? _gold;
    [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"gold", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public int Gold
    {
      get { return _gold ?? default(int); }
      set { _gold = value; }
    }
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    public bool GoldSpecified
    {
      get { return _gold != null; }
      set
      {
        if (value == (_gold == null))
        {
          _gold = value ? Gold : (int?)null;
        }
      }
    }
    private bool ShouldSerializeGold()
    {
      return GoldSpecified;
    }
    private void ResetGold()
    {
      GoldSpecified = false;
    }
    /// <summary>
    /// Like the other repeated fields, the list is readonly and filled in place during
    /// deserialization, so the order of elements on the wire is the order in the list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _playerLv = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMemberAttribute(5, Name=@"playerLv", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public global::System.Collections.Generic.List<int> PlayerLv
    {
      get { return _playerLv; }
    }
  
    /// <summary>
    /// Repeated strings are written as separate length-prefixed entries; a null element cannot be
    /// represented on the wire, so items should be non-null strings.
    /// </summary>
    private readonly global::System.Collections.Generic.List<string> _parent = new global::System.Collections.Generic.List<string>();
    [global::ProtoBuf.ProtoMemberAttribute(6, Name=@"parent", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> Parent
    {
      get { return _parent; }
    }
  
    private int? _skillLv;
    [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name=@"skillLv", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public int SkillLv
    {
      get { return _skillLv ?? default(int); }
      set { _skillLv = value; }
    }
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    public bool SkillLvSpecified
    {
      get { return _skillLv != null; }
      set
      {
        if (value == (_skillLv == null))
        {
          _skillLv = value ? SkillLv : (int?)null;
        }
      }
    }
    private bool ShouldSerializeSkillLv()
    {
      return SkillLvSpecified;
    }
    private void ResetSkillLv()
    {
      SkillLvSpecified = false;
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Pairs a repeated SkillTreeData list with an optional type number on tag 2; the list itself has
  /// no presence flag.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name = @"SkillTreeListData")]
  public class SkillTreeListData : global::ProtoBuf.IExtensible
  {
    public SkillTreeListData() {}
    
    /// <summary>
    /// Each element is a nested message decoded into a new SkillTreeData and appended in wire
    /// order.
    /// </summary>
    private readonly global::System.Collections.Generic.List<SkillTreeData> _list = new global::System.Collections.Generic.List<SkillTreeData>();
    [global::ProtoBuf.ProtoMemberAttribute(1, Name=@"list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<SkillTreeData> List
    {
      get { return _list; }
    }
  
    private int? _type;
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public int Type
    {
      get { return _type ?? default(int); }
      set { _type = value; }
    }
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    public bool TypeSpecified
    {
      get { return _type != null; }
      set
      {
        if (value == (_type == null))
        {
          _type = value ? Type : (int?)null;
        }
      }
    }
    private bool ShouldSerializeType()
    {
      return TypeSpecified;
    }
    private void ResetType()
    {
      TypeSpecified = false;
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

/// <summary>
/// Mixes required members, stored as plain fields without presence flags and always written, with
/// optional ones that use the nullable pattern; no member uses tag 3.
/// </summary>
[global::ProtoBuf.ProtoContract(Name = @"SnapshotData")]
public class SnapshotData : global::ProtoBuf.IExtensible
{
  public SnapshotData() {}
  
  private uint _serverTime;
  /// <summary>
  /// FixedSize writes the uint as exactly four bytes whatever its value, so a value of 5 takes four
  /// bytes here, where a varint would need one.
  /// </summary>
  [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"serverTime", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
  public uint ServerTime
  {
    get { return _serverTime; }
    set { _serverTime = value; }
  }
  /// <summary>
  /// Required and non-nullable, so an instance that never had Self assigned still serializes 0 for
  /// it.
  /// </summary>
  private int _self;
  [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name=@"self", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
  public int Self
  {
    get { return _self; }
    set { _self = value; }
  }
  /// <summary>
  /// A message-typed optional field: the null default set both here and in DefaultValue means a
  /// null reference is simply not written, and an absent field leaves it null after reading.
  /// </summary>
  private PlayerBagListData _bagList = null;
  [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"bagList", DataFormat = global::ProtoBuf.DataFormat.Default)]
  [global::System.ComponentModel.DefaultValue(null)]
  public PlayerBagListData BagList
  {
    get { return _bagList; }
    set { _bagList = value; }
  }
  private int? _observer;
  [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name=@"observer", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
  public int Observer
  {
    get { return _observer ?? default(int); }
    set { _observer = value; }
  }
  [global::System.Xml.Serialization.XmlIgnoreAttribute]
  public bool ObserverSpecified
  {
    get { return _observer != null; }
    set
    {
      if (value == (_observer == null))
      {
        _observer = value ? Observer : (int?)null;
      }
    }
  }
  private bool ShouldSerializeObserver()
  {
    return ObserverSpecified;
  }
  private void ResetObserver()
  {
    ObserverSpecified = false;
  }
  /// <summary>
  /// SeqId, Base and LastCmd are all required ZigZag ints with no Specified counterparts, so each
  /// one is always present in serialized output.
  /// </summary>
  private int _seqId;
  [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = true, Name=@"seqId", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
  public int SeqId
  {
    get { return _seqId; }
    set { _seqId = value; }
  }
  private int _base;
  [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = true, Name=@"base", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
  public int Base
  {
    get { return _base; }
    set { _base = value; }
  }
  private int _lastCmd;
  [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = true, Name=@"lastCmd", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
  public int LastCmd
  {
    get { return _lastCmd; }
    set { _lastCmd = value; }
  }
  /// <summary>
  /// Optional, unlike the required ids around it; ControlIdSpecified tells a real 0 apart from an
  /// absent value.
  /// </summary>
  private int? _controlId;
  [global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = false, Name=@"controlId", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
  public int ControlId
  {
    get { return _controlId ?? default(int); }
    set { _controlId = value; }
  }
  [global::System.Xml.Serialization.XmlIgnoreAttribute]
  public bool ControlIdSpecified
  {
    get { return _controlId != null; }
    set
    {
      if (value == (_controlId == null))
      {
        _controlId = value ? ControlId : (int?)null;
      }
    }
  }
  private bool ShouldSerializeControlId()
  {
    return ControlIdSpecified;
  }
  private void ResetControlId()
  {
    ControlIdSpecified = false;
  }
  
  /// <summary>
  /// Readonly repeated field, not packed; deserializing appends ids, so a reused instance keeps
  /// earlier ids unless the list is cleared first.
  /// </summary>
  private readonly global::System.Collections.Generic.List<int> _deleteIdList = new global::System.Collections.Generic.List<int>();
  [global::ProtoBuf.ProtoMemberAttribute(10, Name=@"deleteIdList", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
  public global::System.Collections.Generic.List<int> DeleteIdList
  {
    get { return _deleteIdList; }
  }
  private global::ProtoBuf.IExtension extensionObject;
  global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
}

  /// <summary>
  /// The contract name "DataStringData" differs from the class name, and protobuf-net uses the
  /// contract name when producing schemas, so tools see DataStringData.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name = @"DataStringData")]
  public class StringData : global::ProtoBuf.IExtensible
  {
    public StringData() {}
    
    private string _data;
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"data", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string Data
    {
      // Returns an empty string when the field is absent, so callers cannot tell "not sent" from
      // "sent empty" without DataSpecified.
      get { return _data ?? ""; }
      set { _data = value; }
    }
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    public bool DataSpecified
    {
      get { return _data != null; }
      set
      {
        if (value == (_data == null))
        {
          // this.Data yields the empty string when _data is null, so enabling presence on an unset
          // field stores "" and serializes a zero-length string.
          _data = value ? this.Data : (string)null;
        }
      }
    }
    private bool ShouldSerializeData()
    {
      return DataSpecified;
    }
    private void ResetData()
    {
      DataSpecified = false;
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
