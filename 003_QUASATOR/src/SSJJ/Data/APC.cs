/*
 * Protobuf-net message with a required integer id as field 1 and an optional byte array as field
 * 2; a null array marks field 2 as absent, so the ShouldSerialize hook skips it when writing.
 */
using System.Xml.Serialization;
using ProtoBuf;
namespace SSJJ.Data
{
  [ProtoContract(Name=@"APC")]
  public class APC : IExtensible
  {
    private int _id;
    private byte[] _content;
    private IExtension extensionObject;

    [ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = DataFormat.TwosComplement)]
    public int Id
    {
      get { return this._id; }
      set { this._id = value; }
    }

    [ProtoMember(2, IsRequired = false, Name=@"content", DataFormat = DataFormat.Default)]
    public byte[] Content
    {
      get { return this._content ?? null; }
      set { this._content = value; }
    }
    [XmlIgnore]
    public bool ContentSpecified
    {
      get { return this._content != null; }
      // Setting false on a present array clears it to null; assigning the state it already has
      // changes nothing.
      set { if (value == (this._content == null)) this._content = value ? this.Content : null; }
    }
    private bool ShouldSerializeContent() => ContentSpecified;
    private void ResetContent() => ContentSpecified = false;

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}
