/*
 * Carries a current and a maximum energy value as two optional int fields of a protobuf-net
 * message. An unset value reads as 0 and is left out when serialized.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace SSJJ.Data
{

    [global::ProtoBuf.ProtoContract(Name = @"MechHumanLvUpData")]
    public partial class MechHumanLvUpData : global::ProtoBuf.IExtensible
  {

    /// <summary>
    /// Null until assigned or read from the wire. EnergySpecified reports which case holds, since
    /// Energy alone returns 0 both when unset and when 0 was sent.
    /// </summary>
    private int? _energy;
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"energy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Energy
    {
      get { return _energy ?? default(int); }
      set { _energy = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    public bool EnergySpecified
    {
      get { return _energy != null; }
      // Only a change of presence acts: on while null stores 0, off while set clears to null, and
      // anything else is left as is.
      set { if (value == (_energy == null)) _energy = value ? this.Energy : (int?)null; }
    }
    private bool ShouldSerializeEnergy() { return EnergySpecified; }
    private void ResetEnergy() { EnergySpecified = false; }

    private int? _maxEnergy;
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"maxEnergy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int MaxEnergy
    {
      get { return _maxEnergy ?? default(int); }
      set { _maxEnergy = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    public bool MaxEnergySpecified
    {
      get { return _maxEnergy != null; }
      set { if (value == (_maxEnergy == null)) _maxEnergy = value ? this.MaxEnergy : (int?)null; }
    }
    private bool ShouldSerializeMaxEnergy() { return MaxEnergySpecified; }
    private void ResetMaxEnergy() { MaxEnergySpecified = false; }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
