namespace SSJJ.Data {
    using System;
    using ProtoBuf;
    
    
    [global::ProtoBuf.ProtoContractAttribute(Name="FinalBioMessageData")]
    public class FinalBioMessageData : global::ProtoBuf.IExtensible {
        private FinalBioMessageType? _type;
        private int? _time;
        private int? _num;
        private global::ProtoBuf.IExtension extensionObject;
        public FinalBioMessageData() {
        }
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=false, Name="type", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public FinalBioMessageType Type {
            get {
                return _type ?? default(FinalBioMessageType);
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
                    this._type = value ? this.Type : (FinalBioMessageType?)null;
                }
            }
        }
        private bool ShouldSerializeType() {
            return this.TypeSpecified;
        }
        private void ResetType() {
            this.TypeSpecified = false;
        }
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired=false, Name="time", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public int Time {
            get {
                return _time ?? default(int);
            }
            set {
                _time = value;
            }
        }
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TimeSpecified {
            get {
                return this._time != null;
            }
            set {
                if (value == (this._time == null)) {
                    this._time = value ? this.Time : (int?)null;
                }
            }
        }
        private bool ShouldSerializeTime() {
            return this.TimeSpecified;
        }
        private void ResetTime() {
            this.TimeSpecified = false;
        }
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired=false, Name="num", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public int Num {
            get {
                return _num ?? default(int);
            }
            set {
                _num = value;
            }
        }
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumSpecified {
            get {
                return this._num != null;
            }
            set {
                if (value == (this._num == null)) {
                    this._num = value ? this.Num : (int?)null;
                }
            }
        }
        private bool ShouldSerializeNum() {
            return this.NumSpecified;
        }
        private void ResetNum() {
            this.NumSpecified = false;
        }
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
