namespace SSJJ.Data {
    using System;
    using ProtoBuf;
    
    
    [global::ProtoBuf.ProtoContractAttribute(Name="GameMessageData")]
    public class GameMessageData : global::ProtoBuf.IExtensible {
        private int? _type;
        private string _playerName;
        private global::ProtoBuf.IExtension extensionObject;
        public GameMessageData() {
        }
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=false, Name="type", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public int Type {
            get {
                return _type ?? default(int);
            }
            set {
                _type = value;
            }
        }
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TypeSpecified {
            get {
                return this._type != null;
            }
            set {
                if (value == (this._type == null)) {
                    this._type = value ? this.Type : (int?)null;
                }
            }
        }
        private bool ShouldSerializeType() {
            return this.TypeSpecified;
        }
        private void ResetType() {
            this.TypeSpecified = false;
        }
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired=false, Name="playerName", DataFormat=global::ProtoBuf.DataFormat.Default)]
        public string PlayerName {
            get {
                return _playerName ?? "";
            }
            set {
                _playerName = value;
            }
        }
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PlayerNameSpecified {
            get {
                return this._playerName != null;
            }
            set {
                if (value == (this._playerName == null)) {
                    this._playerName = value ? this.PlayerName : (string)null;
                }
            }
        }
        private bool ShouldSerializePlayerName() {
            return this.PlayerNameSpecified;
        }
        private void ResetPlayerName() {
            this.PlayerNameSpecified = false;
        }
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
