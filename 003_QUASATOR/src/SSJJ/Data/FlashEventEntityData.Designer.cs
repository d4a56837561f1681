namespace SSJJ.Data {
    using ProtoBuf;
    
    
    [global::ProtoBuf.ProtoContractAttribute(Name="FlashEventEntityData")]
    public class FlashEventEntityData : global::ProtoBuf.IExtensible {
        private BaseEventEntityData _baseEventEntity;
        private float? _targetX;
        private float? _targetY;
        private float? _targetZ;
        private int? _resId;
        private global::ProtoBuf.IExtension extensionObject;
        public FlashEventEntityData() {
        }
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="baseEventEntity", DataFormat=global::ProtoBuf.DataFormat.Default)]
        public BaseEventEntityData BaseEventEntity {
            get {
                return _baseEventEntity;
            }
            set {
                _baseEventEntity = value;
            }
        }
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired=false, Name="targetX", DataFormat=global::ProtoBuf.DataFormat.FixedSize)]
        public float TargetX {
            get {
                return _targetX ?? default(float);
            }
            set {
                _targetX = value;
            }
        }
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TargetXSpecified {
            get {
                return this._targetX != null;
            }
            set {
                if (value == (this._targetX == null)) {
                    this._targetX = value ? this.TargetX : (float?)null;
                }
            }
        }
        private bool ShouldSerializeTargetX() {
            return this.TargetXSpecified;
        }
        private void ResetTargetX() {
            this.TargetXSpecified = false;
        }
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired=false, Name="targetY", DataFormat=global::ProtoBuf.DataFormat.FixedSize)]
        public float TargetY {
            get {
                return _targetY ?? default(float);
            }
            set {
                _targetY = value;
            }
        }
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TargetYSpecified {
            get {
                return this._targetY != null;
            }
            set {
                if (value == (this._targetY == null)) {
                    this._targetY = value ? this.TargetY : (float?)null;
                }
            }
        }
        private bool ShouldSerializeTargetY() {
            return this.TargetYSpecified;
        }
        private void ResetTargetY() {
            this.TargetYSpecified = false;
        }
        [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired=false, Name="targetZ", DataFormat=global::ProtoBuf.DataFormat.FixedSize)]
        public float TargetZ {
            get {
                return _targetZ ?? default(float);
            }
            set {
                _targetZ = value;
            }
        }
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TargetZSpecified {
            get {
                return this._targetZ != null;
            }
            set {
                if (value == (this._targetZ == null)) {
                    this._targetZ = value ? this.TargetZ : (float?)null;
                }
            }
        }
        private bool ShouldSerializeTargetZ() {
            return this.TargetZSpecified;
        }
        private void ResetTargetZ() {
            this.TargetZSpecified = false;
        }
        [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired=false, Name="resId", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public int ResId {
            get {
                return _resId ?? default(int);
            }
            set {
                _resId = value;
            }
        }
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ResIdSpecified {
            get {
                return this._resId != null;
            }
            set {
                if (value == (this._resId == null)) {
                    this._resId = value ? this.ResId : (int?)null;
                }
            }
        }
        private bool ShouldSerializeResId() {
            return this.ResIdSpecified;
        }
        private void ResetResId() {
            this.ResIdSpecified = false;
        }
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
