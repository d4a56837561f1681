/*
 * Carries a list of per-player ping entries as repeated field 1, with each PlayerPingData written
 * as its own nested message.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace SSJJ.Data
{

    [global::ProtoBuf.ProtoContract(Name = @"PingListData")]
    public class PingListData : global::ProtoBuf.IExtensible
    {
        public PingListData() {}
        
        /// <summary>
        /// The list is created once and never replaced. Merging a second message into an existing
        /// instance appends its entries rather than replacing the earlier ones.
        /// </summary>
        private readonly global::System.Collections.Generic.List<PlayerPingData> _list = new global::System.Collections.Generic.List<PlayerPingData>();
        [global::ProtoBuf.ProtoMember(1, Name=@"list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PlayerPingData> List
        {
            get { return _list; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
