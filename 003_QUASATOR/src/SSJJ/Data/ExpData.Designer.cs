namespace SSJJ.Data {
    using ProtoBuf;
    
    
    [global::ProtoBuf.ProtoContractAttribute(Name="ExpData")]
    public class ExpData : global::ProtoBuf.IExtensible {
        private int? _baseExp;
        private int? _baseGp;
        private int? _heroWeaponAddExp;
        private int? _heroWeaponAddGp;
        private int? _teamAndFriendAddExp;
        private int? _primaryExpCardAddExp;
        private int? _primaryGpCardAddGp;
        private int? _advancedExpCardAddExp;
        private int? _advancedGpCardAddGp;
        private int? _decorationAddExp;
        private int? _battleAddExp;
        private int? _battleAddGp;
        private int? _whiteCrystalNum;
        private int? _goldNum;
        private global::ProtoBuf.IExtension extensionObject;
        public ExpData() {
        }
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=false, Name="baseExp", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public int BaseExp {
            get {
                return _baseExp ?? default(int);
            }
            set {
                _baseExp = value;
            }
        }
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BaseExpSpecified {
            get {
                return this._baseExp != null;
            }
            set {
                if (value == (this._baseExp == null)) {
                    this._baseExp = value ? this.BaseExp : (int?)null;
                }
            }
        }
        private bool ShouldSerializeBaseExp() {
            return this.BaseExpSpecified;
        }
        private void ResetBaseExp() {
            this.BaseExpSpecified = false;
        }
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired=false, Name="baseGp", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public int BaseGp {
            get {
                return _baseGp ?? default(int);
            }
            set {
                _baseGp = value;
            }
        }
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BaseGpSpecified {
            get {
                return this._baseGp != null;
            }
            set {
                if (value == (this._baseGp == null)) {
                    this._baseGp = value ? this.BaseGp : (int?)null;
                }
            }
        }
        private bool ShouldSerializeBaseGp() {
            return this.BaseGpSpecified;
        }
        private void ResetBaseGp() {
            this.BaseGpSpecified = false;
        }
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired=false, Name="heroWeaponAddExp", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public int HeroWeaponAddExp {
            get {
                return _heroWeaponAddExp ?? default(int);
            }
            set {
                _heroWeaponAddExp = value;
            }
        }
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HeroWeaponAddExpSpecified {
            get {
                return this._heroWeaponAddExp != null;
            }
            set {
                if (value == (this._heroWeaponAddExp == null)) {
                    this._heroWeaponAddExp = value ? this.HeroWeaponAddExp : (int?)null;
                }
            }
        }
        private bool ShouldSerializeHeroWeaponAddExp() {
            return this.HeroWeaponAddExpSpecified;
        }
        private void ResetHeroWeaponAddExp() {
            this.HeroWeaponAddExpSpecified = false;
        }
        [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired=false, Name="heroWeaponAddGp", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public int HeroWeaponAddGp {
            get {
                return _heroWeaponAddGp ?? default(int);
            }
            set {
                _heroWeaponAddGp = value;
            }
        }
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HeroWeaponAddGpSpecified {
            get {
                return this._heroWeaponAddGp != null;
            }
            set {
                if (value == (this._heroWeaponAddGp == null)) {
                    this._heroWeaponAddGp = value ? this.HeroWeaponAddGp : (int?)null;
                }
            }
        }
        private bool ShouldSerializeHeroWeaponAddGp() {
            return this.HeroWeaponAddGpSpecified;
        }
        private void ResetHeroWeaponAddGp() {
            this.HeroWeaponAddGpSpecified = false;
        }
        [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired=false, Name="teamAndFriendAddExp", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public int TeamAndFriendAddExp {
            get {
                return _teamAndFriendAddExp ?? default(int);
            }
            set {
                _teamAndFriendAddExp = value;
            }
        }
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TeamAndFriendAddExpSpecified {
            get {
                return this._teamAndFriendAddExp != null;
            }
            set {
                if (value == (this._teamAndFriendAddExp == null)) {
                    this._teamAndFriendAddExp = value ? this.TeamAndFriendAddExp : (int?)null;
                }
            }
        }
        private bool ShouldSerializeTeamAndFriendAddExp() {
            return this.TeamAndFriendAddExpSpecified;
        }
        private void ResetTeamAndFriendAddExp() {
            this.TeamAndFriendAddExpSpecified = false;
        }
        [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired=false, Name="primaryExpCardAddExp", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public int PrimaryExpCardAddExp {
            get {
                return _primaryExpCardAddExp ?? default(int);
            }
            set {
                _primaryExpCardAddExp = value;
            }
        }
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PrimaryExpCardAddExpSpecified {
            get {
                return this._primaryExpCardAddExp != null;
            }
            set {
                if (value == (this._primaryExpCardAddExp == null)) {
                    this._primaryExpCardAddExp = value ? this.PrimaryExpCardAddExp : (int?)null;
                }
            }
        }
        private bool ShouldSerializePrimaryExpCardAddExp() {
            return this.PrimaryExpCardAddExpSpecified;
        }
        private void ResetPrimaryExpCardAddExp() {
            this.PrimaryExpCardAddExpSpecified = false;
        }
        [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired=false, Name="primaryGpCardAddGp", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public int PrimaryGpCardAddGp {
            get {
                return _primaryGpCardAddGp ?? default(int);
            }
            set {
                _primaryGpCardAddGp = value;
            }
        }
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PrimaryGpCardAddGpSpecified {
            get {
                return this._primaryGpCardAddGp != null;
            }
            set {
                if (value == (this._primaryGpCardAddGp == null)) {
                    this._primaryGpCardAddGp = value ? this.PrimaryGpCardAddGp : (int?)null;
                }
            }
        }
        private bool ShouldSerializePrimaryGpCardAddGp() {
            return this.PrimaryGpCardAddGpSpecified;
        }
        private void ResetPrimaryGpCardAddGp() {
            this.PrimaryGpCardAddGpSpecified = false;
        }
        [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired=false, Name="advancedExpCardAddExp", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public int AdvancedExpCardAddExp {
            get {
                return _advancedExpCardAddExp ?? default(int);
            }
            set {
                _advancedExpCardAddExp = value;
            }
        }
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AdvancedExpCardAddExpSpecified {
            get {
                return this._advancedExpCardAddExp != null;
            }
            set {
                if (value == (this._advancedExpCardAddExp == null)) {
                    this._advancedExpCardAddExp = value ? this.AdvancedExpCardAddExp : (int?)null;
                }
            }
        }
        private bool ShouldSerializeAdvancedExpCardAddExp() {
            return this.AdvancedExpCardAddExpSpecified;
        }
        private void ResetAdvancedExpCardAddExp() {
            this.AdvancedExpCardAddExpSpecified = false;
        }
        [global::ProtoBuf.ProtoMemberAttribute(9, IsRequired=false, Name="advancedGpCardAddGp", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public int AdvancedGpCardAddGp {
            get {
                return _advancedGpCardAddGp ?? default(int);
            }
            set {
                _advancedGpCardAddGp = value;
            }
        }
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AdvancedGpCardAddGpSpecified {
            get {
                return this._advancedGpCardAddGp != null;
            }
            set {
                if (value == (this._advancedGpCardAddGp == null)) {
                    this._advancedGpCardAddGp = value ? this.AdvancedGpCardAddGp : (int?)null;
                }
            }
        }
        private bool ShouldSerializeAdvancedGpCardAddGp() {
            return this.AdvancedGpCardAddGpSpecified;
        }
        private void ResetAdvancedGpCardAddGp() {
            this.AdvancedGpCardAddGpSpecified = false;
        }
        [global::ProtoBuf.ProtoMemberAttribute(10, IsRequired=false, Name="decorationAddExp", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public int DecorationAddExp {
            get {
                return _decorationAddExp ?? default(int);
            }
            set {
                _decorationAddExp = value;
            }
        }
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DecorationAddExpSpecified {
            get {
                return this._decorationAddExp != null;
            }
            set {
                if (value == (this._decorationAddExp == null)) {
                    this._decorationAddExp = value ? this.DecorationAddExp : (int?)null;
                }
            }
        }
        private bool ShouldSerializeDecorationAddExp() {
            return this.DecorationAddExpSpecified;
        }
        private void ResetDecorationAddExp() {
            this.DecorationAddExpSpecified = false;
        }
        [global::ProtoBuf.ProtoMemberAttribute(11, IsRequired=false, Name="battleAddExp", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public int BattleAddExp {
            get {
                return _battleAddExp ?? default(int);
            }
            set {
                _battleAddExp = value;
            }
        }
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BattleAddExpSpecified {
            get {
                return this._battleAddExp != null;
            }
            set {
                if (value == (this._battleAddExp == null)) {
                    this._battleAddExp = value ? this.BattleAddExp : (int?)null;
                }
            }
        }
        private bool ShouldSerializeBattleAddExp() {
            return this.BattleAddExpSpecified;
        }
        private void ResetBattleAddExp() {
            this.BattleAddExpSpecified = false;
        }
        [global::ProtoBuf.ProtoMemberAttribute(12, IsRequired=false, Name="battleAddGp", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public int BattleAddGp {
            get {
                return _battleAddGp ?? default(int);
            }
            set {
                _battleAddGp = value;
            }
        }
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BattleAddGpSpecified {
            get {
                return this._battleAddGp != null;
            }
            set {
                if (value == (this._battleAddGp == null)) {
                    this._battleAddGp = value ? this.BattleAddGp : (int?)null;
                }
            }
        }
        private bool ShouldSerializeBattleAddGp() {
            return this.BattleAddGpSpecified;
        }
        private void ResetBattleAddGp() {
            this.BattleAddGpSpecified = false;
        }
        [global::ProtoBuf.ProtoMemberAttribute(13, IsRequired=false, Name="whiteCrystalNum", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public int WhiteCrystalNum {
            get {
                return _whiteCrystalNum ?? default(int);
            }
            set {
                _whiteCrystalNum = value;
            }
        }
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WhiteCrystalNumSpecified {
            get {
                return this._whiteCrystalNum != null;
            }
            set {
                if (value == (this._whiteCrystalNum == null)) {
                    this._whiteCrystalNum = value ? this.WhiteCrystalNum : (int?)null;
                }
            }
        }
        private bool ShouldSerializeWhiteCrystalNum() {
            return this.WhiteCrystalNumSpecified;
        }
        private void ResetWhiteCrystalNum() {
            this.WhiteCrystalNumSpecified = false;
        }
        [global::ProtoBuf.ProtoMemberAttribute(14, IsRequired=false, Name="goldNum", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public int GoldNum {
            get {
                return _goldNum ?? default(int);
            }
            set {
                _goldNum = value;
            }
        }
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool GoldNumSpecified {
            get {
                return this._goldNum != null;
            }
            set {
                if (value == (this._goldNum == null)) {
                    this._goldNum = value ? this.GoldNum : (int?)null;
                }
            }
        }
        private bool ShouldSerializeGoldNum() {
            return this.GoldNumSpecified;
        }
        private void ResetGoldNum() {
            this.GoldNumSpecified = false;
        }
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
