/*
 * Protobuf-net message for an event entity: two required integers, id and eType, are always
 * written, while x, y, z, eventId and ownerId are optional. Each optional value lives in a
 * nullable field where null means absent. Its property returns 0 when absent, its Specified
 * property reports and toggles presence, and the ShouldSerialize and Reset hooks both go through
 * Specified, so every presence change takes one code path.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using ProtoBuf;
namespace SSJJ.Data
{
  [ProtoContract(Name=@"BaseEventEntityData")]
  public class BaseEventEntityData : IExtensible
  {
    private int _id;
    private int _eType;
    /// <summary>
    /// Null means the coordinate was not sent; reading X then yields 0f, which looks the same as a
    /// real 0 unless XSpecified is checked.
    /// </summary>
    private float? _x;
    private float? _y;
    private float? _z;
    private int? _eventId;
    private int? _ownerId;
    private IExtension extensionObject;

    [ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = DataFormat.TwosComplement)]
    public int Id
    {
      get { return this._id; }
      set { this._id = value; }
    }

    [ProtoMember(2, IsRequired = true, Name=@"eType", DataFormat = DataFormat.TwosComplement)]
    public int EType
    {
      get { return this._eType; }
      set { this._eType = value; }
    }

    /// <summary>
    /// FixedSize writes the float as 4 raw bytes, the usual protobuf float encoding.
    /// </summary>
    [ProtoMember(3, IsRequired = false, Name=@"x", DataFormat = DataFormat.FixedSize)]
    public float X
    {
      get { return this._x.GetValueOrDefault(); }
      set { this._x = value; }
    }
    [XmlIgnore]
    public bool XSpecified
    {
      get { return this._x != null; }
      // Acts only when the requested state differs from the current one: with _x null, XSpecified
      // = true stores X (0f); with _x 1.5, XSpecified = false sets it back to null; any other
      // assignment leaves _x as it is.
      set { if (value == (this._x == null)) this._x = value ? this.X : (float?)null; }
    }
    private bool ShouldSerializeX() => XSpecified;
    private void ResetX() => XSpecified = false;

    [ProtoMember(4, IsRequired = false, Name=@"y", DataFormat = DataFormat.FixedSize)]
    public float Y
    {
      get { return this._y.GetValueOrDefault(); }
      set { this._y = value; }
    }
    [XmlIgnore]
    public bool YSpecified
    {
      get { return this._y != null; }
      set { if (value == (this._y == null)) this._y = value ? this.Y : (float?)null; }
    }
    private bool ShouldSerializeY() => YSpecified;
    private void ResetY() => YSpecified = false;

    [ProtoMember(5, IsRequired = false, Name=@"z", DataFormat = DataFormat.FixedSize)]
    public float Z
    {
      get { return this._z.GetValueOrDefault(); }
      set { this._z = value; }
    }
    [XmlIgnore]
    public bool ZSpecified
    {
      get { return this._z != null; }
      set { if (value == (this._z == null)) this._z = value ? this.Z : (float?)null; }
    }
    private bool ShouldSerializeZ() => ZSpecified;
    private void ResetZ() => ZSpecified = false;

    /// <summary>
    /// TwosComplement writes a plain varint, so a negative value costs ten bytes on the wire.
    /// </summary>
    [ProtoMember(6, IsRequired = false, Name=@"eventId", DataFormat = DataFormat.TwosComplement)]
    public int EventId
    {
      get { return this._eventId.GetValueOrDefault(); }
      set { this._eventId = value; }
    }
    [XmlIgnore]
    public bool EventIdSpecified
    {
      get { return this._eventId != null; }
      set { if (value == (this._eventId == null)) this._eventId = value ? this.EventId : (int?)null; }
    }
    private bool ShouldSerializeEventId() => EventIdSpecified;
    private void ResetEventId() => EventIdSpecified = false;

    [ProtoMember(7, IsRequired = false, Name=@"ownerId", DataFormat = DataFormat.TwosComplement)]
    public int OwnerId
    {
      get { return this._ownerId.GetValueOrDefault(); }
      set { this._ownerId = value; }
    }
    [XmlIgnore]
    public bool OwnerIdSpecified
    {
      get { return this._ownerId != null; }
      set { if (value == (this._ownerId == null)) this._ownerId = value ? this.OwnerId : (int?)null; }
    }
    private bool ShouldSerializeOwnerId() => OwnerIdSpecified;
    private void ResetOwnerId() => OwnerIdSpecified = false;

    /// <summary>
    /// Keeps fields read from the stream that match no member, so they are written back out when
    /// this object is serialized again.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}
