/*
 * Carries four mandatory login values (a room id, a user id, a timestamp string and a sign string)
 * as a protobuf-net message.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace SSJJ.Data
{

    [global::ProtoBuf.ProtoContract(Name = @"LoginData")]
    public partial class LoginData : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Uses long, so ids beyond the int range fit; TwosComplement writes them as varints.
    /// </summary>
    private long _roomId;
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"roomId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long RoomId
    {
      get { return _roomId; }
      set { _roomId = value; }
    }

    private long _userId;
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name = @"userId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long UserId
    {
      get { return _userId; }
      set { _userId = value; }
    }

    /// <summary>
    /// Unlike the optional strings in the other messages here, this getter has no fallback and
    /// returns null until a value is assigned.
    /// </summary>
    private string _timestamp;
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true, Name = @"timestamp", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string Timestamp
    {
      get { return _timestamp; }
      set { _timestamp = value; }
    }

    private string _sign;
    [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = true, Name = @"sign", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string Sign
    {
      get { return _sign; }
      set { _sign = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
