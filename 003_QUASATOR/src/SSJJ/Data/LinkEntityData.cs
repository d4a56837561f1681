/*
 * Describes one linked entity for the wire: a required integer id, an optional integer type, two
 * optional float positions (x/y/z and linkX/linkY/linkZ) and two optional player ids. Id is a
 * plain int and is written on every serialization, even when 0. Every other field is nullable so
 * the serializer can omit it when unset, and its getter then returns 0. The coordinates are
 * independent, so one axis may be present while another is not. A reader must check each Specified
 * flag rather than assume a full triple.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace SSJJ.Data
{

    [global::ProtoBuf.ProtoContract(Name = @"LinkEntityData")]
    public partial class LinkEntityData : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Not nullable and without Specified or ShouldSerialize members, so a new instance carries 0
    /// and that 0 is sent.
    /// </summary>
    private int _id;
    /// <summary>
    /// IsRequired marks the field mandatory in the contract; tag 1 identifies it in the encoded
    /// data.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Id
    {
      get { return _id; }
      set { _id = value; }
    }

    private int? _eType;
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"eType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int EType
    {
      get { return _eType ?? default(int); }
      set { _eType = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    public bool ETypeSpecified
    {
      get { return _eType != null; }
      // Switches presence only when the requested state differs: turning it on while unset stores
      // 0, and turning it off clears the value to null.
      set { if (value == (_eType == null)) _eType = value ? this.EType : (int?)null; }
    }
    private bool ShouldSerializeEType() { return ETypeSpecified; }
    private void ResetEType() { ETypeSpecified = false; }

    /// <summary>
    /// Null means the x coordinate is absent. The getter then reports 0f, which cannot be told
    /// apart from a real zero coordinate without XSpecified.
    /// </summary>
    private float? _x;
    /// <summary>
    /// FixedSize writes the float as four little-endian bytes, the encoding protobuf uses for float
    /// fields.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"x", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float X
    {
      get { return _x ?? default(float); }
      set { _x = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    public bool XSpecified
    {
      get { return _x != null; }
      // With _x null, setting XSpecified to true stores 0f. With _x at 2.5f, setting it true again
      // leaves 2.5f, and setting it false clears it to null.
      set { if (value == (_x == null)) _x = value ? this.X : (float?)null; }
    }
    private bool ShouldSerializeX() { return XSpecified; }
    private void ResetX() { XSpecified = false; }

    private float? _y;
    [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name = @"y", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float Y
    {
      get { return _y ?? default(float); }
      set { _y = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    public bool YSpecified
    {
      get { return _y != null; }
      set { if (value == (_y == null)) _y = value ? this.Y : (float?)null; }
    }
    private bool ShouldSerializeY() { return YSpecified; }
    private void ResetY() { YSpecified = false; }

    private float? _z;
    [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name = @"z", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float Z
    {
      get { return _z ?? default(float); }
      set { _z = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    public bool ZSpecified
    {
      get { return _z != null; }
      set { if (value == (_z == null)) _z = value ? this.Z : (float?)null; }
    }
    private bool ShouldSerializeZ() { return ZSpecified; }
    private void ResetZ() { ZSpecified = false; }

    /// <summary>
    /// The link coordinates use tags 6 to 8 and follow the same pattern as x, y and z, each axis
    /// tracked on its own.
    /// </summary>
    private float? _linkX;
    [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name = @"linkX", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float LinkX
    {
      get { return _linkX ?? default(float); }
      set { _linkX = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    public bool LinkXSpecified
    {
      get { return _linkX != null; }
      set { if (value == (_linkX == null)) _linkX = value ? this.LinkX : (float?)null; }
    }
    private bool ShouldSerializeLinkX() { return LinkXSpecified; }
    private void ResetLinkX() { LinkXSpecified = false; }

    private float? _linkY;
    [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name = @"linkY", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float LinkY
    {
      get { return _linkY ?? default(float); }
      set { _linkY = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    public bool LinkYSpecified
    {
      get { return _linkY != null; }
      set { if (value == (_linkY == null)) _linkY = value ? this.LinkY : (float?)null; }
    }
    private bool ShouldSerializeLinkY() { return LinkYSpecified; }
    private void ResetLinkY() { LinkYSpecified = false; }

    private float? _linkZ;
    [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = false, Name = @"linkZ", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float LinkZ
    {
      get { return _linkZ ?? default(float); }
      set { _linkZ = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    public bool LinkZSpecified
    {
      get { return _linkZ != null; }
      set { if (value == (_linkZ == null)) _linkZ = value ? this.LinkZ : (float?)null; }
    }
    private bool ShouldSerializeLinkZ() { return LinkZSpecified; }
    private void ResetLinkZ() { LinkZSpecified = false; }

    /// <summary>
    /// As with UsePlayerId below, a 0 from the getter may mean no player id was sent;
    /// LinkPlayerIdSpecified tells which.
    /// </summary>
    private int? _linkPlayerId;
    [global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = false, Name = @"linkPlayerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int LinkPlayerId
    {
      get { return _linkPlayerId ?? default(int); }
      set { _linkPlayerId = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    public bool LinkPlayerIdSpecified
    {
      get { return _linkPlayerId != null; }
      set { if (value == (_linkPlayerId == null)) _linkPlayerId = value ? this.LinkPlayerId : (int?)null; }
    }
    private bool ShouldSerializeLinkPlayerId() { return LinkPlayerIdSpecified; }
    private void ResetLinkPlayerId() { LinkPlayerIdSpecified = false; }

    private int? _usePlayerId;
    [global::ProtoBuf.ProtoMemberAttribute(10, IsRequired = false, Name = @"usePlayerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int UsePlayerId
    {
      get { return _usePlayerId ?? default(int); }
      set { _usePlayerId = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    public bool UsePlayerIdSpecified
    {
      get { return _usePlayerId != null; }
      set { if (value == (_usePlayerId == null)) _usePlayerId = value ? this.UsePlayerId : (int?)null; }
    }
    private bool ShouldSerializeUsePlayerId() { return UsePlayerIdSpecified; }
    private void ResetUsePlayerId() { UsePlayerIdSpecified = false; }

    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Explicit interface implementation, so it is reached only through IExtensible. It lazily
    /// holds fields with unknown tags so they are written back when the object is serialized again.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
