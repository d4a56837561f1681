/*
 * Protobuf-net message carrying a single repeated field of OneKillInfoData entries.
 */
using System.Collections.Generic;
using ProtoBuf;
namespace SSJJ.Data
{
  [ProtoContract(Name=@"AllKillInfoData")]
  public class AllKillInfoData : IExtensible
  {
    private IExtension extensionObject;
    /// <summary>
    /// The list exists from construction and has no setter, so decoding appends entries to this
    /// same instance and callers never see null.
    /// </summary>
    private readonly List<OneKillInfoData> _list = new List<OneKillInfoData>();
    [ProtoMember(1, Name=@"list", DataFormat = DataFormat.Default)]
    public List<OneKillInfoData> List
    {
      get { return this._list; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
  }
}
