namespace SSJJ.Data {
    using ProtoBuf;
    
    
    [global::ProtoBuf.ProtoContractAttribute(Name="GameServerSetupData")]
    public class GameServerSetupData : global::ProtoBuf.IExtensible {
        private bool _hitPlayerInfo;
        private global::ProtoBuf.IExtension extensionObject;
        public GameServerSetupData() {
        }
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="hitPlayerInfo", DataFormat=global::ProtoBuf.DataFormat.Default)]
        public bool HitPlayerInfo {
            get {
                return _hitPlayerInfo;
            }
            set {
                _hitPlayerInfo = value;
            }
        }
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
