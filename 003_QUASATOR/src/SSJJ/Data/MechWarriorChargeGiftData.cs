/*
 * Carries a required long cid, an optional enum gift type and an optional int time as a
 * protobuf-net message. The alias below lets the enum be named through QUASATOR, which stands for
 * the SSJJ namespace, so QUASATOR.Data resolves to SSJJ.Data.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
using QUASATOR = SSJJ;
namespace SSJJ.Data
{

    [global::ProtoBuf.ProtoContract(Name = @"MechWarriorChargeGiftData")]
    public partial class MechWarriorChargeGiftData : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Required and non-nullable, so it is written on every serialization, 0 included.
    /// </summary>
    private long _cid;
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"cid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long Cid
    {
      get { return _cid; }
      set { _cid = value; }
    }

    /// <summary>
    /// Nullable enum. When unset, Type returns the enum's zero value, which is also what setting
    /// TypeSpecified to true stores into an unset field. TwosComplement writes the enum's integer
    /// value as a varint.
    /// </summary>
    private QUASATOR.Data.MechWarriorChargeGiftType? _type;
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public QUASATOR.Data.MechWarriorChargeGiftType Type
    {
      get { return _type ?? default(QUASATOR.Data.MechWarriorChargeGiftType); }
      set { _type = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    public bool TypeSpecified
    {
      get { return _type != null; }
      set { if (value == (_type == null)) _type = value ? this.Type : (QUASATOR.Data.MechWarriorChargeGiftType?)null; }
    }
    private bool ShouldSerializeType() { return TypeSpecified; }
    private void ResetType() { TypeSpecified = false; }

    private int? _time;
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Time
    {
      // An unset time reads as 0 and is omitted from output. Assigning Time, even 0, makes
      // TimeSpecified true, so the value is sent.
      get { return _time ?? default(int); }
      set { _time = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    public bool TimeSpecified
    {
      get { return _time != null; }
      set { if (value == (_time == null)) _time = value ? this.Time : (int?)null; }
    }
    private bool ShouldSerializeTime() { return TimeSpecified; }
    private void ResetTime() { TimeSpecified = false; }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
