/*
 * Holds two lists of weapon names as a protobuf-net message, each list a repeated string field
 * under its own tag.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace SSJJ.Data
{

    [global::ProtoBuf.ProtoContract(Name = @"KingOfGunShowWeaponListData")]
    public partial class KingOfGunShowWeaponListData : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Readonly and exposed without a setter: deserialization adds the strings it reads to this
    /// existing list instead of replacing it. An empty list writes nothing, so empty and absent
    /// look the same to a reader.
    /// </summary>
    private readonly global::System.Collections.Generic.List<string> _weaponNames = new global::System.Collections.Generic.List<string>();
    [global::ProtoBuf.ProtoMember(1, Name = @"weaponNames", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> WeaponNames
    {
      get { return _weaponNames; }
    }

    private readonly global::System.Collections.Generic.List<string> _weaponNames2 = new global::System.Collections.Generic.List<string>();
    [global::ProtoBuf.ProtoMember(2, Name = @"weaponNames2", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> WeaponNames2
    {
      get { return _weaponNames2; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
