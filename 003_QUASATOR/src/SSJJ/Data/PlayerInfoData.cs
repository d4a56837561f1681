/*
 * Defines a protobuf-net message for one player's state. Cid is a plain long that is always
 * written, and nearly every other member is a nullable backing field in which null means absent.
 * Each nullable field works through a value property that reads null as 0, false or "", a
 * Specified property that reports and switches presence, and private ShouldSerialize and Reset
 * methods that protobuf-net finds by name to decide whether to write or clear it. AkheroRecord is
 * a nested message with no Specified pair. Fields the contract does not declare are kept through
 * GetExtensionObject. A sender marks a field present by assigning it, and a receiver reads the
 * Specified flag before trusting a 0 or false.
 */
namespace SSJJ.Data {
    /// <summary>
    /// Wire contract for one player's state. The number in each ProtoMember is the field's identity
    /// on the wire, and the property name is not. Changing a number, or giving a number a new
    /// meaning, breaks exchange with any peer that still uses the old mapping. Optional values are
    /// kept as nullables, and null means "not sent". That lets a message carry only the fields that
    /// changed.
    /// </summary>
    [ProtoBuf.ProtoContractAttribute(Name = @"PlayerInfoData")]
    public class PlayerInfoData : ProtoBuf.IExtensible {
        /// <summary>
        /// 
        ///玩家CID RID 组合ID，服务器用
        /// </summary>
        private long _cid;
        /// <summary>
        /// 等级
        /// </summary>
        private int? _lv = null;
        /// <summary>
        /// 被寄生
        /// </summary>
        private bool? _beParasitic = null;
        /// <summary>
        /// 病毒导弹
        /// </summary>
        private bool? _beVirusmissile = null;
        /// <summary>
        /// 被加速
        /// </summary>
        private bool? _beAccelerate = null;
        /// <summary>
        /// 共生锁1
        /// </summary>
        private bool? _soullink1 = null;
        /// <summary>
        /// 共生锁2
        /// </summary>
        private bool? _soullink2 = null;
        /// <summary>
        /// 寄生上阵的宠物Id
        /// </summary>
        private int? _parasiticId = null;
        /// <summary>
        /// 金钱
        /// </summary>
        private int? _money = null;
        /// <summary>
        /// 经验
        /// </summary>
        private int? _exp = null;
        /// <summary>
        /// 受闪电影响
        /// </summary>
        private bool? _lightningbound = null;
        /// <summary>
        /// 闪电剩余时间
        /// </summary>
        private int? _lightningboundTime = null;
        /// <summary>
        /// 死神之握
        /// </summary>
        private bool? _theGripOfDeath = null;
        /// <summary>
        /// 死神之握剩余时间
        /// </summary>
        private int? _theGripOfDeathTime = null;
        /// <summary>
        /// GP
        /// </summary>
        private int? _gp = null;
        /// <summary>
        /// 复活自动开启GP
        /// </summary>
        private int? _reliveGp = null;
        /// <summary>
        /// 锁定的玩家ID
        /// </summary>
        private int? _skillLockPlayerID = null;
        /// <summary>
        /// 最大复活等待时间
        /// </summary>
        private int? _maxReliveTime = null;
        /// <summary>
        /// 使用瞬移
        /// </summary>
        private bool? _useTeleportation = null;
        /// <summary>
        /// 使用飞镖技能
        /// </summary>
        private bool? _useDarts = null;
        /// <summary>
        /// Backs field 21. It stays null until DamageDeep is assigned, DamageDeepSpecified is set
        /// to true, or a received message carries field 21. ResetDamageDeep puts it back to null.
        /// </summary>
        private bool? _damageDeep = null;
        /// <summary>
        /// 奖励任务中
        /// </summary>
        private bool? _incentivetask = null;
        /// <summary>
        /// 点赞Flag 默认为0,没有被点过赞,如果点赞 改为1
        /// </summary>
        private bool? _hasLikesFlag = null;
        /// <summary>
        /// 被摇晃控制状态
        /// </summary>
        private int? _controlState = null;
        /// <summary>
        /// 星星
        /// </summary>
        private int? _star = null;
        /// <summary>
        /// 被诅咒
        /// </summary>
        private bool? _beCursed = null;
        /// <summary>
        /// 被激光类武器锁定
        /// </summary>
        private bool? _inLaserAttack = null;
        /// <summary>
        /// 因虚空装置锁定
        /// </summary>
        private bool? _haveXuKongZhuangZhi = null;
        /// <summary>
        /// 被冰冻
        /// </summary>
        private bool? _icebound = null;
        /// <summary>
        /// 减速
        /// </summary>
        private bool? _slowDown = null;
        /// <summary>
        /// 保护色
        /// </summary>
        private bool? _protectiveColor = null;
        /// <summary>
        /// Backs field 32 and is independent of _thermalfield2 (field 37). A message can carry
        /// either one without the other, and each has its own Specified flag.
        /// </summary>
        private bool? _thermalfield = null;
        /// <summary>
        /// 有野火的烧伤
        /// </summary>
        private bool? _wildfire = null;
        /// <summary>
        /// 被下逮捕令
        /// </summary>
        private bool? _warrant = null;
        /// <summary>
        /// ak47英雄人物标识
        /// </summary>
        private bool? _ak47Hero = null;
        /// <summary>
        /// ak47英雄被击的使用人员
        /// </summary>
        private string _ak47HeroSkillUser = null;
        /// <summary>
        /// Backs field 37. It has no relation in code to _thermalfield, so setting or resetting one
        /// never touches the other.
        /// </summary>
        private bool? _thermalfield2 = null;
        /// <summary>
        /// 改变自己的渲染为成普通人类
        /// </summary>
        private bool? _changeHumanEffect = null;
        /// <summary>
        /// 剩余复活时间
        /// </summary>
        private int? _canReliveTime = null;
        /// <summary>
        /// 获得物资
        /// </summary>
        private bool? _obtainsupplies = null;
        /// <summary>
        /// 获得物资的时间
        /// </summary>
        private int? _obtainsuppliesTime = null;
        /// <summary>
        /// 机甲战士隐身技能
        /// </summary>
        private bool? _mechWarriorCoverSkillUsing = null;
        /// <summary>
        /// 隐身
        /// </summary>
        private bool? _inCoverSkillUsing = null;
        /// <summary>
        /// 击晕技能
        /// </summary>
        private bool? _shockSkillUsing = null;
        /// <summary>
        /// 狂暴技能
        /// </summary>
        private bool? _rageSkillUsing = null;  
        /// <summary>
        /// 拿到的金武器数量
        /// </summary>
        private int? _bagGoldWeaponNum = null;
        /// <summary>
        /// 增加了一个飞行的状态
        /// </summary>
        private bool? _isFlying = null;   
        /// <summary>
        /// 模糊
        /// </summary>
        private bool? _blur2 = null;
        /// <summary>
        /// ak47英雄记录
        /// </summary>
        private AKHeroRecord _akheroRecord = null;
        /// <summary>
        /// 疯狂
        /// </summary>
        private bool? _inFrantic = null;
        /// <summary>
        /// 被标记
        /// </summary>
        private bool? _inMark = null;
        /// <summary>
        /// 恐惧
        /// </summary>
        private bool? _inFear = null;
        /// <summary>
        /// 使用鬼震慑技能
        /// </summary>
        private bool? _useGhostshock = null;
        /// <summary>
        /// 开始使用鬼震慑技能
        /// </summary>
        private bool? _startUseGhostshock = null;
        /// <summary>
        /// 等待施放恐惧
        /// </summary>
        private bool? _waitUsefear = null;
        /// <summary>
        /// 狂乱状态
        /// </summary>
        private bool? _inKuangLuan = null;
        /// <summary>
        /// rpk英雄技能是否激活
        /// </summary>
        private bool? _rpkHeroSkillActive = null;
        /// <summary>
        /// awm英雄技能被动
        /// </summary>
        private bool? _awmHeroSkillPassive = null;
        /// <summary>
        /// 当前吃鸡竞速小游戏吃鸡腿数量
        /// </summary>
        private int? _chickenNum = null;
        /// <summary>
        /// mp5mr突击技能标识【0-突击开始；1-补充弹夹技能开始；2-补充弹夹技能结束】
        /// </summary>
        private int? _mp5mrSkillFlag = null;
        /// <summary>
        /// 当前吃鸡竞速小游戏吃鸡腿段数
        /// </summary>
        private int? _chickenSectionNum = null;
        /// <summary>
        /// Holds fields this contract does not define that arrive from a peer. They are written
        /// back out when this message is serialized again, so relaying it does not drop data the
        /// local code cannot read.
        /// </summary>
        private ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// protobuf-net needs a parameterless constructor to create the instance before it fills in
        /// fields during deserialization.
        /// </summary>
        public PlayerInfoData() {}

        /// <summary>
        /// Cid is required and is not nullable, so it is always written, even when it is 0. Each
        /// message therefore identifies its player, while every other field may be absent.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"cid", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public long Cid {
            // Cid has no nullable backing and no CidSpecified, so a new instance reports 0 here
            // and still writes that 0.
            get { return _cid; }
            // Any long is accepted, negatives included. With ZigZag, -3 is written as 5 and 1000
            // as 2000, which takes two varint bytes after the one-byte tag 8 (field 1 × 8 + wire
            // type 0).
            set { _cid = value; }
        }
        /// <summary>
        /// ZigZag maps signed ints to unsigned before varint encoding: 0→0, -1→1, 1→2, -2→3. A
        /// small negative value then takes one byte instead of ten. The encoding is part of the
        /// wire format, so switching a field to Default or back changes the bytes and misreads
        /// values from peers that use the other form.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"lv", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int Lv {
            // An unset field reads as 0, the same as a field that was sent as 0. A receiver
            // applying a partial update must check LvSpecified first, or it will overwrite real
            // state with 0. Every other optional getter here has the same behaviour, returning
            // false for bools and 0 for ints.
            get { return _lv ?? default(int); }
            // Assigning any value, 0 included, makes the field present: after Lv = 0, LvSpecified
            // is true and the 0 goes on the wire. Plain assignment can never make a field absent
            // again. Only LvSpecified = false or ResetLv does that.
            set { _lv = value; }
        }
        /// <summary>
        /// XmlIgnore keeps the Specified flags from being treated as separate data members by XML
        /// serialization. They carry no value of their own.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnore]
        public bool LvSpecified {
            // Tests presence only and ignores the stored number. A fresh instance reports false,
            // while one that received lv = 0 reports true, even though Lv reads 0 in both.
            get { return _lv != null; }
            // Specified setter: it acts only when the requested state differs from the current
            // one. Setting true on an unset field stores the getter's default, so Lv becomes 0 and
            // is written as 0. Setting false drops the value to null. Setting true on a field that
            // is already set leaves its value alone. Every other Specified setter in this class
            // follows the same rule.
            set { if (value == (_lv == null)) _lv = value ? this.Lv : (int?)null; }
        }
        /// <summary>
        /// protobuf-net finds ShouldSerializeX and ResetX by name through reflection, even though
        /// they are private. ShouldSerializeX is what keeps unset fields off the wire. Renaming or
        /// removing it makes the field always written, so receivers would see a 0 or false they
        /// would otherwise have skipped.
        /// </summary>
        private bool ShouldSerializeLv() { return LvSpecified; }
        /// <summary>
        /// Reset clears the field back to unset (null), not to 0. Afterwards the field is no longer
        /// written.
        /// </summary>
        private void ResetLv() { LvSpecified = false; }

        /// <summary>
        /// Field 3, with tag byte 24 (3 × 8 + wire type 0). Default format writes the bool as one
        /// varint byte, 0 or 1, so a present flag costs two bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"beParasitic", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool BeParasitic {
            get { return _beParasitic ?? default(bool); }
            // Writing false still makes the field present. A receiver then sees
            // BeParasiticSpecified true with value false, which differs from the field not being
            // sent.
            set { _beParasitic = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool BeParasiticSpecified {
            get { return _beParasitic != null; }
            // Trace with _beParasitic null: setting true tests (true == true), passes, and stores
            // BeParasitic, which is false. Setting false afterwards tests (false == false) and
            // stores null.
            set { if (value == (_beParasitic == null)) _beParasitic = value ? this.BeParasitic : (bool?)null; }
        }
        /// <summary>
        /// protobuf-net calls this just before writing field 3. Returning false skips both the tag
        /// and the value, so nothing about this field reaches the peer.
        /// </summary>
        private bool ShouldSerializeBeParasitic() { return BeParasiticSpecified; }
        private void ResetBeParasitic() { BeParasiticSpecified = false; }

        /// <summary>
        /// Field 4, tag byte 32. It follows the same bool pattern as field 3, with one byte of
        /// value when present.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"beVirusmissile", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool BeVirusmissile {
            get { return _beVirusmissile ?? default(bool); }
            set { _beVirusmissile = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool BeVirusmissileSpecified {
            get { return _beVirusmissile != null; }
            // Setting BeVirusmissileSpecified to true while the field already holds true leaves it
            // true, because (true == false) fails and the assignment is skipped.
            set { if (value == (_beVirusmissile == null)) _beVirusmissile = value ? this.BeVirusmissile : (bool?)null; }
        }
        private bool ShouldSerializeBeVirusmissile() { return BeVirusmissileSpecified; }
        private void ResetBeVirusmissile() { BeVirusmissileSpecified = false; }

        /// <summary>
        /// Field 5, tag byte 40. A true here and a false in BeParasitic can travel in the same
        /// message, because each field carries its own presence.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name=@"beAccelerate", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool BeAccelerate {
            get { return _beAccelerate ?? default(bool); }
            set { _beAccelerate = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool BeAccelerateSpecified {
            get { return _beAccelerate != null; }
            set { if (value == (_beAccelerate == null)) _beAccelerate = value ? this.BeAccelerate : (bool?)null; }
        }
        private bool ShouldSerializeBeAccelerate() { return BeAccelerateSpecified; }
        private void ResetBeAccelerate() { BeAccelerateSpecified = false; }

        /// <summary>
        /// Field 6, tag byte 48. Soullink1 and Soullink2 are separate fields, so an update can
        /// carry either one, both or neither.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name=@"soullink1", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool Soullink1 {
            get { return _soullink1 ?? default(bool); }
            set { _soullink1 = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool Soullink1Specified {
            get { return _soullink1 != null; }
            set { if (value == (_soullink1 == null)) _soullink1 = value ? this.Soullink1 : (bool?)null; }
        }
        private bool ShouldSerializeSoullink1() { return Soullink1Specified; }
        private void ResetSoullink1() { Soullink1Specified = false; }

        /// <summary>
        /// Field 7, tag byte 56. Clearing it with ResetSoullink2 has no effect on Soullink1.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name=@"soullink2", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool Soullink2 {
            get { return _soullink2 ?? default(bool); }
            set { _soullink2 = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool Soullink2Specified {
            get { return _soullink2 != null; }
            set { if (value == (_soullink2 == null)) _soullink2 = value ? this.Soullink2 : (bool?)null; }
        }
        private bool ShouldSerializeSoullink2() { return Soullink2Specified; }
        private void ResetSoullink2() { Soullink2Specified = false; }

        /// <summary>
        /// Field 8, tag byte 64. ZigZag doubles non-negative values: 25 becomes 50 in one byte,
        /// while 64 becomes 128 and needs two bytes. Negatives down to -64 (written as 127) still
        /// fit in one byte.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = false, Name=@"parasiticId", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int ParasiticId {
            get { return _parasiticId ?? default(int); }
            set { _parasiticId = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool ParasiticIdSpecified {
            get { return _parasiticId != null; }
            // If the field was received as 12, setting ParasiticIdSpecified true keeps 12. Setting
            // it false discards the 12, and ParasiticId then reads 0.
            set { if (value == (_parasiticId == null)) _parasiticId = value ? this.ParasiticId : (int?)null; }
        }
        private bool ShouldSerializeParasiticId() { return ParasiticIdSpecified; }
        private void ResetParasiticId() { ParasiticIdSpecified = false; }

        /// <summary>
        /// Field 9, tag byte 72. Example: 150 is ZigZag-encoded as 300 and written as the varint
        /// bytes 0xAC 0x02. -150 becomes 299, also two bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = false, Name=@"money", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int Money {
            get { return _money ?? default(int); }
            set { _money = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool MoneySpecified {
            get { return _money != null; }
            // Trace with _money = 500: MoneySpecified = true tests (true == false), fails, and 500
            // stays. MoneySpecified = false tests (false == false) and stores null, after which
            // Money reads 0 and is not written.
            set { if (value == (_money == null)) _money = value ? this.Money : (int?)null; }
        }
        /// <summary>
        /// After ResetMoney this returns false and the field is omitted. To tell a peer that the
        /// amount is now zero, assign Money = 0 so that the 0 is written.
        /// </summary>
        private bool ShouldSerializeMoney() { return MoneySpecified; }
        private void ResetMoney() { MoneySpecified = false; }

        /// <summary>
        /// Field 10, tag byte 80. The largest int, 2147483647, ZigZag-encodes to 4294967294.
        /// int.MinValue encodes to 4294967295. Each takes five varint bytes, the maximum for this
        /// field.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(10, IsRequired = false, Name=@"exp", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int Exp {
            get { return _exp ?? default(int); }
            set { _exp = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool ExpSpecified {
            get { return _exp != null; }
            // Like the other int fields, switching presence on without assigning first stores 0,
            // so ExpSpecified = true on an empty message sends an explicit 0.
            set { if (value == (_exp == null)) _exp = value ? this.Exp : (int?)null; }
        }
        private bool ShouldSerializeExp() { return ExpSpecified; }
        private void ResetExp() { ExpSpecified = false; }

        /// <summary>
        /// Field 11, tag byte 88. Its timer is field 12, written and read on its own presence rule.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(11, IsRequired = false, Name=@"lightningbound", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool Lightningbound {
            get { return _lightningbound ?? default(bool); }
            set { _lightningbound = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool LightningboundSpecified {
            get { return _lightningbound != null; }
            set { if (value == (_lightningbound == null)) _lightningbound = value ? this.Lightningbound : (bool?)null; }
        }
        private bool ShouldSerializeLightningbound() { return LightningboundSpecified; }
        private void ResetLightningbound() { LightningboundSpecified = false; }

        /// <summary>
        /// The timer is a separate field from its flag. An update can carry Lightningbound without
        /// LightningboundTime, in which case the time reads as 0 unless LightningboundTimeSpecified
        /// is checked.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(12, IsRequired = false, Name=@"lightningboundTime", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int LightningboundTime {
            get { return _lightningboundTime ?? default(int); }
            set { _lightningboundTime = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool LightningboundTimeSpecified {
            get { return _lightningboundTime != null; }
            // Setting LightningboundTimeSpecified to true before a timer value is assigned sends
            // an explicit 0, which a receiver cannot tell apart from a real zero.
            set { if (value == (_lightningboundTime == null)) _lightningboundTime = value ? this.LightningboundTime : (int?)null; }
        }
        /// <summary>
        /// Returning false here while LightningboundSpecified is true yields a message with the
        /// flag but no timer, which is the case the property's summary warns about.
        /// </summary>
        private bool ShouldSerializeLightningboundTime() { return LightningboundTimeSpecified; }
        private void ResetLightningboundTime() { LightningboundTimeSpecified = false; }

        /// <summary>
        /// Field 13, tag byte 104, paired in meaning with its timer in field 14 but not tied to it
        /// in code.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(13, IsRequired = false, Name=@"theGripOfDeath", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool TheGripOfDeath {
            get { return _theGripOfDeath ?? default(bool); }
            set { _theGripOfDeath = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool TheGripOfDeathSpecified {
            get { return _theGripOfDeath != null; }
            set { if (value == (_theGripOfDeath == null)) _theGripOfDeath = value ? this.TheGripOfDeath : (bool?)null; }
        }
        private bool ShouldSerializeTheGripOfDeath() { return TheGripOfDeathSpecified; }
        private void ResetTheGripOfDeath() { TheGripOfDeathSpecified = false; }

        /// <summary>
        /// The timer is a separate field from its flag, so check TheGripOfDeathTimeSpecified before
        /// trusting a 0 here.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(14, IsRequired = false, Name=@"theGripOfDeathTime", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int TheGripOfDeathTime {
            get { return _theGripOfDeathTime ?? default(int); }
            set { _theGripOfDeathTime = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool TheGripOfDeathTimeSpecified {
            get { return _theGripOfDeathTime != null; }
            // Same trace as the other int Specified setters: with the timer at 7, setting false
            // stores null, and TheGripOfDeathTime then reads 0.
            set { if (value == (_theGripOfDeathTime == null)) _theGripOfDeathTime = value ? this.TheGripOfDeathTime : (int?)null; }
        }
        private bool ShouldSerializeTheGripOfDeathTime() { return TheGripOfDeathTimeSpecified; }
        private void ResetTheGripOfDeathTime() { TheGripOfDeathTimeSpecified = false; }

        /// <summary>
        /// Field 15, tag byte 120. This is the last field number whose tag fits in a single byte.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(15, IsRequired = false, Name=@"gp", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int Gp {
            get { return _gp ?? default(int); }
            set { _gp = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool GpSpecified {
            get { return _gp != null; }
            set { if (value == (_gp == null)) _gp = value ? this.Gp : (int?)null; }
        }
        private bool ShouldSerializeGp() { return GpSpecified; }
        private void ResetGp() { GpSpecified = false; }

        /// <summary>
        /// Field 16. Its tag is 128, which needs two varint bytes (0x80 0x01), and every later
        /// field here also has a two-byte tag.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(16, IsRequired = false, Name=@"reliveGp", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int ReliveGp {
            get { return _reliveGp ?? default(int); }
            set { _reliveGp = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool ReliveGpSpecified {
            // Presence check only. A received reliveGp of 0 and an absent field give the same
            // ReliveGp value but different results here.
            get { return _reliveGp != null; }
            set { if (value == (_reliveGp == null)) _reliveGp = value ? this.ReliveGp : (int?)null; }
        }
        private bool ShouldSerializeReliveGp() { return ReliveGpSpecified; }
        private void ResetReliveGp() { ReliveGpSpecified = false; }

        /// <summary>
        /// Field 17, tag 136 (0x88 0x01). Because it is ZigZag, a negative value such as -1 costs
        /// one byte (written as 1) rather than ten.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(17, IsRequired = false, Name=@"skillLockPlayerID", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int SkillLockPlayerID {
            get { return _skillLockPlayerID ?? default(int); }
            set { _skillLockPlayerID = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool SkillLockPlayerIDSpecified {
            get { return _skillLockPlayerID != null; }
            // With the field holding 42, setting Specified false and then true does not restore
            // 42. The first call drops it to null, and the second stores the default 0.
            set { if (value == (_skillLockPlayerID == null)) _skillLockPlayerID = value ? this.SkillLockPlayerID : (int?)null; }
        }
        private bool ShouldSerializeSkillLockPlayerID() { return SkillLockPlayerIDSpecified; }
        private void ResetSkillLockPlayerID() { SkillLockPlayerIDSpecified = false; }

        /// <summary>
        /// Field 18, tag 144. It is independent of CanReliveTime (field 39), so a message can carry
        /// either without the other.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(18, IsRequired = false, Name=@"maxReliveTime", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int MaxReliveTime {
            get { return _maxReliveTime ?? default(int); }
            set { _maxReliveTime = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool MaxReliveTimeSpecified {
            get { return _maxReliveTime != null; }
            // Setting MaxReliveTimeSpecified to true on a new instance sends 0 for field 18, not
            // any earlier value, because the backing field is null at that point.
            set { if (value == (_maxReliveTime == null)) _maxReliveTime = value ? this.MaxReliveTime : (int?)null; }
        }
        private bool ShouldSerializeMaxReliveTime() { return MaxReliveTimeSpecified; }
        private void ResetMaxReliveTime() { MaxReliveTimeSpecified = false; }

        /// <summary>
        /// Field 19, tag 152 (0x98 0x01). When present, this bool takes three bytes on the wire:
        /// two tag bytes and one value byte.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(19, IsRequired = false, Name=@"useTeleportation", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool UseTeleportation {
            get { return _useTeleportation ?? default(bool); }
            set { _useTeleportation = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool UseTeleportationSpecified {
            get { return _useTeleportation != null; }
            // Same two-state rule as the other bool flags. Repeating a set to the state the field
            // already has changes nothing.
            set { if (value == (_useTeleportation == null)) _useTeleportation = value ? this.UseTeleportation : (bool?)null; }
        }
        private bool ShouldSerializeUseTeleportation() { return UseTeleportationSpecified; }
        private void ResetUseTeleportation() { UseTeleportationSpecified = false; }

        /// <summary>
        /// Field 20, tag 160 (0xA0 0x01).
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(20, IsRequired = false, Name=@"useDarts", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool UseDarts {
            get { return _useDarts ?? default(bool); }
            set { _useDarts = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool UseDartsSpecified {
            get { return _useDarts != null; }
            // The stored value is kept across a no-op: UseDartsSpecified = true on a field holding
            // true leaves true in place.
            set { if (value == (_useDarts == null)) _useDarts = value ? this.UseDarts : (bool?)null; }
        }
        private bool ShouldSerializeUseDarts() { return UseDartsSpecified; }
        private void ResetUseDarts() { UseDartsSpecified = false; }

        /// <summary>
        /// Field 21, tag 168 (0xA8 0x01).
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(21, IsRequired = false, Name=@"damageDeep", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool DamageDeep {
            get { return _damageDeep ?? default(bool); }
            set { _damageDeep = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool DamageDeepSpecified {
            get { return _damageDeep != null; }
            set { if (value == (_damageDeep == null)) _damageDeep = value ? this.DamageDeep : (bool?)null; }
        }
        private bool ShouldSerializeDamageDeep() { return DamageDeepSpecified; }
        /// <summary>
        /// Clears field 21 to null. The next DamageDeep read then returns false, and
        /// ShouldSerializeDamageDeep returns false.
        /// </summary>
        private void ResetDamageDeep() { DamageDeepSpecified = false; }

        /// <summary>
        /// Field 22, tag 176 (0xB0 0x01).
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(22, IsRequired = false, Name=@"incentivetask", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool Incentivetask {
            get { return _incentivetask ?? default(bool); }
            set { _incentivetask = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool IncentivetaskSpecified {
            get { return _incentivetask != null; }
            // Same Specified rule as the other bool fields: false clears the field to null, and
            // true fills it with false only when it was unset.
            set { if (value == (_incentivetask == null)) _incentivetask = value ? this.Incentivetask : (bool?)null; }
        }
        private bool ShouldSerializeIncentivetask() { return IncentivetaskSpecified; }
        private void ResetIncentivetask() { IncentivetaskSpecified = false; }

        /// <summary>
        /// A bool on the wire: when set it is written as 0 or 1. When unset it is not written at
        /// all and reads as false.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(23, IsRequired = false, Name=@"hasLikesFlag", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool HasLikesFlag {
            get { return _hasLikesFlag ?? default(bool); }
            set { _hasLikesFlag = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool HasLikesFlagSpecified {
            get { return _hasLikesFlag != null; }
            // After HasLikesFlagSpecified = true on a new instance, the flag is present with value
            // false and is written as 0, unlike the unset state.
            set { if (value == (_hasLikesFlag == null)) _hasLikesFlag = value ? this.HasLikesFlag : (bool?)null; }
        }
        private bool ShouldSerializeHasLikesFlag() { return HasLikesFlagSpecified; }
        private void ResetHasLikesFlag() { HasLikesFlagSpecified = false; }

        /// <summary>
        /// Field 24, tag 192 (0xC0 0x01). It is an int rather than a bool, so any int is carried as
        /// is. The getter's 0 covers both "sent as 0" and "not sent".
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(24, IsRequired = false, Name=@"controlState", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int ControlState {
            get { return _controlState ?? default(int); }
            set { _controlState = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool ControlStateSpecified {
            get { return _controlState != null; }
            // Dropping presence discards the number. Re-enabling it afterwards yields 0, not the
            // previous ControlState.
            set { if (value == (_controlState == null)) _controlState = value ? this.ControlState : (int?)null; }
        }
        private bool ShouldSerializeControlState() { return ControlStateSpecified; }
        private void ResetControlState() { ControlStateSpecified = false; }

        /// <summary>
        /// Field 25, tag 200 (0xC8 0x01). A star count of 3 is ZigZag-encoded as 6, one value byte.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(25, IsRequired = false, Name=@"star", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int Star {
            get { return _star ?? default(int); }
            set { _star = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool StarSpecified {
            get { return _star != null; }
            // With _star = 3, StarSpecified = true leaves 3, and StarSpecified = false stores
            // null.
            set { if (value == (_star == null)) _star = value ? this.Star : (int?)null; }
        }
        private bool ShouldSerializeStar() { return StarSpecified; }
        private void ResetStar() { StarSpecified = false; }

        /// <summary>
        /// Field 26, tag 208 (0xD0 0x01).
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(26, IsRequired = false, Name=@"beCursed", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool BeCursed {
            get { return _beCursed ?? default(bool); }
            set { _beCursed = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool BeCursedSpecified {
            get { return _beCursed != null; }
            set { if (value == (_beCursed == null)) _beCursed = value ? this.BeCursed : (bool?)null; }
        }
        private bool ShouldSerializeBeCursed() { return BeCursedSpecified; }
        /// <summary>
        /// Resets only field 26. Other flags set in the same message stay present.
        /// </summary>
        private void ResetBeCursed() { BeCursedSpecified = false; }

        /// <summary>
        /// Field 27, tag 216 (0xD8 0x01).
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(27, IsRequired = false, Name=@"inLaserAttack", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool InLaserAttack {
            get { return _inLaserAttack ?? default(bool); }
            set { _inLaserAttack = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool InLaserAttackSpecified {
            get { return _inLaserAttack != null; }
            set { if (value == (_inLaserAttack == null)) _inLaserAttack = value ? this.InLaserAttack : (bool?)null; }
        }
        private bool ShouldSerializeInLaserAttack() { return InLaserAttackSpecified; }
        private void ResetInLaserAttack() { InLaserAttackSpecified = false; }

        /// <summary>
        /// Field 28, tag 224 (0xE0 0x01). The wire name haveXuKongZhuangZhi is kept in Name for
        /// schema output and does not affect the binary bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(28, IsRequired = false, Name=@"haveXuKongZhuangZhi", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool HaveXuKongZhuangZhi {
            get { return _haveXuKongZhuangZhi ?? default(bool); }
            set { _haveXuKongZhuangZhi = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool HaveXuKongZhuangZhiSpecified {
            get { return _haveXuKongZhuangZhi != null; }
            set { if (value == (_haveXuKongZhuangZhi == null)) _haveXuKongZhuangZhi = value ? this.HaveXuKongZhuangZhi : (bool?)null; }
        }
        private bool ShouldSerializeHaveXuKongZhuangZhi() { return HaveXuKongZhuangZhiSpecified; }
        private void ResetHaveXuKongZhuangZhi() { HaveXuKongZhuangZhiSpecified = false; }

        /// <summary>
        /// Field 29, tag 232 (0xE8 0x01).
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(29, IsRequired = false, Name=@"icebound", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool Icebound {
            get { return _icebound ?? default(bool); }
            set { _icebound = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool IceboundSpecified {
            get { return _icebound != null; }
            set { if (value == (_icebound == null)) _icebound = value ? this.Icebound : (bool?)null; }
        }
        private bool ShouldSerializeIcebound() { return IceboundSpecified; }
        /// <summary>
        /// After this call, Icebound reads false and the field is not written until it is assigned
        /// again or its Specified flag is set to true.
        /// </summary>
        private void ResetIcebound() { IceboundSpecified = false; }

        /// <summary>
        /// Field 30, tag 240 (0xF0 0x01).
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(30, IsRequired = false, Name=@"slowDown", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool SlowDown {
            get { return _slowDown ?? default(bool); }
            set { _slowDown = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool SlowDownSpecified {
            get { return _slowDown != null; }
            set { if (value == (_slowDown == null)) _slowDown = value ? this.SlowDown : (bool?)null; }
        }
        private bool ShouldSerializeSlowDown() { return SlowDownSpecified; }
        private void ResetSlowDown() { SlowDownSpecified = false; }

        /// <summary>
        /// Field 31, tag 248 (0xF8 0x01).
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(31, IsRequired = false, Name=@"protectiveColor", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool ProtectiveColor {
            get { return _protectiveColor ?? default(bool); }
            set { _protectiveColor = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool ProtectiveColorSpecified {
            get { return _protectiveColor != null; }
            set { if (value == (_protectiveColor == null)) _protectiveColor = value ? this.ProtectiveColor : (bool?)null; }
        }
        private bool ShouldSerializeProtectiveColor() { return ProtectiveColorSpecified; }
        private void ResetProtectiveColor() { ProtectiveColorSpecified = false; }

        /// <summary>
        /// Field 32, tag 256 (0x80 0x02). Here the second tag byte rises to 2 because 256 is 2 ×
        /// 128.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(32, IsRequired = false, Name=@"thermalfield", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool Thermalfield {
            get { return _thermalfield ?? default(bool); }
            set { _thermalfield = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool ThermalfieldSpecified {
            get { return _thermalfield != null; }
            set { if (value == (_thermalfield == null)) _thermalfield = value ? this.Thermalfield : (bool?)null; }
        }
        /// <summary>
        /// Controls field 32 only. Thermalfield2 has its own ShouldSerializeThermalfield2 and is
        /// decided separately.
        /// </summary>
        private bool ShouldSerializeThermalfield() { return ThermalfieldSpecified; }
        private void ResetThermalfield() { ThermalfieldSpecified = false; }

        /// <summary>
        /// Field 33, tag 264 (0x88 0x02).
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(33, IsRequired = false, Name=@"wildfire", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool Wildfire {
            get { return _wildfire ?? default(bool); }
            set { _wildfire = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool WildfireSpecified {
            get { return _wildfire != null; }
            set { if (value == (_wildfire == null)) _wildfire = value ? this.Wildfire : (bool?)null; }
        }
        private bool ShouldSerializeWildfire() { return WildfireSpecified; }
        private void ResetWildfire() { WildfireSpecified = false; }

        /// <summary>
        /// Field 34, tag 272 (0x90 0x02).
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(34, IsRequired = false, Name=@"warrant", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool Warrant {
            get { return _warrant ?? default(bool); }
            set { _warrant = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool WarrantSpecified {
            get { return _warrant != null; }
            set { if (value == (_warrant == null)) _warrant = value ? this.Warrant : (bool?)null; }
        }
        private bool ShouldSerializeWarrant() { return WarrantSpecified; }
        private void ResetWarrant() { WarrantSpecified = false; }

        /// <summary>
        /// Field 35, tag 280 (0x98 0x02). It is a bool; the related string in field 36 is separate
        /// and may be present or absent independently.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(35, IsRequired = false, Name=@"ak47Hero", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool Ak47Hero {
            get { return _ak47Hero ?? default(bool); }
            set { _ak47Hero = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool Ak47HeroSpecified {
            get { return _ak47Hero != null; }
            set { if (value == (_ak47Hero == null)) _ak47Hero = value ? this.Ak47Hero : (bool?)null; }
        }
        private bool ShouldSerializeAk47Hero() { return Ak47HeroSpecified; }
        private void ResetAk47Hero() { Ak47HeroSpecified = false; }

        /// <summary>
        /// Field 36 uses wire type 2, so its tag is 290 (0xA2 0x02), followed by a length varint
        /// and the UTF-8 bytes. For example, "abc" costs 2 + 1 + 3 = 6 bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(36, IsRequired = false, Name=@"ak47HeroSkillUser", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string Ak47HeroSkillUser {
            // An unset string reads as "", which a caller cannot tell apart from an explicitly
            // sent "". Use Ak47HeroSkillUserSpecified to tell the two cases apart.
            get { return _ak47HeroSkillUser ?? ""; }
            // Assigning null here makes the field unset again, so it is not written. An assigned
            // "" counts as set and is written.
            set { _ak47HeroSkillUser = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool Ak47HeroSkillUserSpecified {
            get { return _ak47HeroSkillUser != null; }
            // Setting Specified to true on an unset string stores "", taken from the getter, so an
            // empty string is then written.
            set { if (value == (_ak47HeroSkillUser == null)) _ak47HeroSkillUser = value ? this.Ak47HeroSkillUser : (string)null; }
        }
        /// <summary>
        /// Returns true for "" as well as for non-empty text, so an empty string is written as its
        /// tag plus a zero length, 3 bytes in all.
        /// </summary>
        private bool ShouldSerializeAk47HeroSkillUser() { return Ak47HeroSkillUserSpecified; }
        /// <summary>
        /// Sets the backing string to null, which Ak47HeroSkillUser then reports as "" and which is
        /// no longer written.
        /// </summary>
        private void ResetAk47HeroSkillUser() { Ak47HeroSkillUserSpecified = false; }

        /// <summary>
        /// Field 37, tag 296 (0xA8 0x02).
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(37, IsRequired = false, Name=@"thermalfield2", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool Thermalfield2 {
            get { return _thermalfield2 ?? default(bool); }
            set { _thermalfield2 = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool Thermalfield2Specified {
            get { return _thermalfield2 != null; }
            set { if (value == (_thermalfield2 == null)) _thermalfield2 = value ? this.Thermalfield2 : (bool?)null; }
        }
        private bool ShouldSerializeThermalfield2() { return Thermalfield2Specified; }
        private void ResetThermalfield2() { Thermalfield2Specified = false; }

        /// <summary>
        /// Field 38, tag 304 (0xB0 0x02).
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(38, IsRequired = false, Name=@"changeHumanEffect", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool ChangeHumanEffect {
            get { return _changeHumanEffect ?? default(bool); }
            set { _changeHumanEffect = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool ChangeHumanEffectSpecified {
            get { return _changeHumanEffect != null; }
            set { if (value == (_changeHumanEffect == null)) _changeHumanEffect = value ? this.ChangeHumanEffect : (bool?)null; }
        }
        private bool ShouldSerializeChangeHumanEffect() { return ChangeHumanEffectSpecified; }
        private void ResetChangeHumanEffect() { ChangeHumanEffectSpecified = false; }

        /// <summary>
        /// Field 39, tag 312 (0xB8 0x02). A remaining time of 10 is written as the ZigZag value 20.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(39, IsRequired = false, Name=@"canReliveTime", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int CanReliveTime {
            get { return _canReliveTime ?? default(int); }
            set { _canReliveTime = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool CanReliveTimeSpecified {
            get { return _canReliveTime != null; }
            // With _canReliveTime at 10, CanReliveTimeSpecified = false drops it to null, and
            // CanReliveTime then reads 0.
            set { if (value == (_canReliveTime == null)) _canReliveTime = value ? this.CanReliveTime : (int?)null; }
        }
        private bool ShouldSerializeCanReliveTime() { return CanReliveTimeSpecified; }
        private void ResetCanReliveTime() { CanReliveTimeSpecified = false; }

        /// <summary>
        /// Field 40, tag 320 (0xC0 0x02). Its time value is field 41, which follows its own
        /// presence rule.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(40, IsRequired = false, Name=@"obtainsupplies", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool Obtainsupplies {
            get { return _obtainsupplies ?? default(bool); }
            set { _obtainsupplies = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool ObtainsuppliesSpecified {
            get { return _obtainsupplies != null; }
            set { if (value == (_obtainsupplies == null)) _obtainsupplies = value ? this.Obtainsupplies : (bool?)null; }
        }
        private bool ShouldSerializeObtainsupplies() { return ObtainsuppliesSpecified; }
        private void ResetObtainsupplies() { ObtainsuppliesSpecified = false; }

        /// <summary>
        /// The time is sent apart from Obtainsupplies and may be absent even when the flag is
        /// present.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(41, IsRequired = false, Name=@"obtainsuppliesTime", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int ObtainsuppliesTime {
            get { return _obtainsuppliesTime ?? default(int); }
            set { _obtainsuppliesTime = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool ObtainsuppliesTimeSpecified {
            get { return _obtainsuppliesTime != null; }
            // Setting ObtainsuppliesTimeSpecified to true on an unset field sends 0, not any time
            // carried by an earlier message.
            set { if (value == (_obtainsuppliesTime == null)) _obtainsuppliesTime = value ? this.ObtainsuppliesTime : (int?)null; }
        }
        private bool ShouldSerializeObtainsuppliesTime() { return ObtainsuppliesTimeSpecified; }
        private void ResetObtainsuppliesTime() { ObtainsuppliesTimeSpecified = false; }

        /// <summary>
        /// Field 42, tag 336 (0xD0 0x02). It is independent of InCoverSkillUsing at field 43, and
        /// the two flags never update each other.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(42, IsRequired = false, Name=@"mechWarriorCoverSkillUsing", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool MechWarriorCoverSkillUsing {
            get { return _mechWarriorCoverSkillUsing ?? default(bool); }
            set { _mechWarriorCoverSkillUsing = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool MechWarriorCoverSkillUsingSpecified {
            get { return _mechWarriorCoverSkillUsing != null; }
            set { if (value == (_mechWarriorCoverSkillUsing == null)) _mechWarriorCoverSkillUsing = value ? this.MechWarriorCoverSkillUsing : (bool?)null; }
        }
        private bool ShouldSerializeMechWarriorCoverSkillUsing() { return MechWarriorCoverSkillUsingSpecified; }
        private void ResetMechWarriorCoverSkillUsing() { MechWarriorCoverSkillUsingSpecified = false; }
  
        /// <summary>
        /// Field 43, tag 344 (0xD8 0x02).
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(43, IsRequired = false, Name=@"inCoverSkillUsing", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool InCoverSkillUsing {
            get { return _inCoverSkillUsing ?? default(bool); }
            set { _inCoverSkillUsing = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool InCoverSkillUsingSpecified {
            get { return _inCoverSkillUsing != null; }
            set { if (value == (_inCoverSkillUsing == null)) _inCoverSkillUsing = value ? this.InCoverSkillUsing : (bool?)null; }
        }
        private bool ShouldSerializeInCoverSkillUsing() { return InCoverSkillUsingSpecified; }
        private void ResetInCoverSkillUsing() { InCoverSkillUsingSpecified = false; }

        /// <summary>
        /// Field 44, tag 352 (0xE0 0x02).
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(44, IsRequired = false, Name=@"shockSkillUsing", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool ShockSkillUsing {
            get { return _shockSkillUsing ?? default(bool); }
            set { _shockSkillUsing = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool ShockSkillUsingSpecified {
            get { return _shockSkillUsing != null; }
            set { if (value == (_shockSkillUsing == null)) _shockSkillUsing = value ? this.ShockSkillUsing : (bool?)null; }
        }
        private bool ShouldSerializeShockSkillUsing() { return ShockSkillUsingSpecified; }
        private void ResetShockSkillUsing() { ShockSkillUsingSpecified = false; }

        /// <summary>
        /// Field 45, tag 360 (0xE8 0x02).
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(45, IsRequired = false, Name=@"rageSkillUsing", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool RageSkillUsing {
            get { return _rageSkillUsing ?? default(bool); }
            set { _rageSkillUsing = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool RageSkillUsingSpecified {
            get { return _rageSkillUsing != null; }
            set { if (value == (_rageSkillUsing == null)) _rageSkillUsing = value ? this.RageSkillUsing : (bool?)null; }
        }
        private bool ShouldSerializeRageSkillUsing() { return RageSkillUsingSpecified; }
        private void ResetRageSkillUsing() { RageSkillUsingSpecified = false; }
  
        /// <summary>
        /// Field 47 follows 45 in this contract.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(47, IsRequired = false, Name=@"bagGoldWeaponNum", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int BagGoldWeaponNum {
            // Field 47, tag 376 (0xF8 0x02). A field 46 arriving from a peer matches no member
            // here, so it is kept in the extension store rather than read into any property.
            get { return _bagGoldWeaponNum ?? default(int); }
            set { _bagGoldWeaponNum = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool BagGoldWeaponNumSpecified {
            get { return _bagGoldWeaponNum != null; }
            // With the count at 2, BagGoldWeaponNumSpecified = true keeps 2, and
            // BagGoldWeaponNumSpecified = false discards it to null.
            set { if (value == (_bagGoldWeaponNum == null)) _bagGoldWeaponNum = value ? this.BagGoldWeaponNum : (int?)null; }
        }
        private bool ShouldSerializeBagGoldWeaponNum() { return BagGoldWeaponNumSpecified; }
        private void ResetBagGoldWeaponNum() { BagGoldWeaponNumSpecified = false; }
  
        /// <summary>
        /// Field 48, tag 384 (0x80 0x03).
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(48, IsRequired = false, Name=@"isFlying", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool IsFlying {
            get { return _isFlying ?? default(bool); }
            set { _isFlying = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool IsFlyingSpecified {
            get { return _isFlying != null; }
            set { if (value == (_isFlying == null)) _isFlying = value ? this.IsFlying : (bool?)null; }
        }
        private bool ShouldSerializeIsFlying() { return IsFlyingSpecified; }
        private void ResetIsFlying() { IsFlyingSpecified = false; }
  
        /// <summary>
        /// Field 49, tag 392 (0x88 0x03).
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(49, IsRequired = false, Name=@"blur2", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool Blur2 {
            get { return _blur2 ?? default(bool); }
            set { _blur2 = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool Blur2Specified {
            get { return _blur2 != null; }
            set { if (value == (_blur2 == null)) _blur2 = value ? this.Blur2 : (bool?)null; }
        }
        private bool ShouldSerializeBlur2() { return Blur2Specified; }
        private void ResetBlur2() { Blur2Specified = false; }

        /// <summary>
        /// This nested message has no Specified pair. protobuf-net writes it only when it is
        /// non-null. The getter can return null, so callers must null-check before reading its
        /// members.
        /// </summary>
        [global::System.ComponentModel.DefaultValue((string)null)]
        [global::ProtoBuf.ProtoMemberAttribute(50, IsRequired = false, Name=@"akheroRecord", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public AKHeroRecord AkheroRecord {
            // The getter returns the same instance the setter stored, so a change made through it
            // affects this message as well.
            get { return _akheroRecord; }
            // Assigning null removes field 50 from the next write, because there is no Reset
            // method or Specified flag for it. Its tag on the wire is 402 (0x92 0x03), followed by
            // the nested message's length and bytes.
            set { _akheroRecord = value; }
        }
        /// <summary>
        /// Field 51, tag 408 (0x98 0x03).
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(51, IsRequired = false, Name=@"inFrantic", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool InFrantic {
            get { return _inFrantic ?? default(bool); }
            set { _inFrantic = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool InFranticSpecified {
            get { return _inFrantic != null; }
            set { if (value == (_inFrantic == null)) _inFrantic = value ? this.InFrantic : (bool?)null; }
        }
        private bool ShouldSerializeInFrantic() { return InFranticSpecified; }
        private void ResetInFrantic() { InFranticSpecified = false; }
  
        /// <summary>
        /// Field 52, tag 416 (0xA0 0x03).
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(52, IsRequired = false, Name=@"inMark", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool InMark {
            get { return _inMark ?? default(bool); }
            set { _inMark = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool InMarkSpecified {
            get { return _inMark != null; }
            set { if (value == (_inMark == null)) _inMark = value ? this.InMark : (bool?)null; }
        }
        private bool ShouldSerializeInMark() { return InMarkSpecified; }
        private void ResetInMark() { InMarkSpecified = false; }
  
        /// <summary>
        /// Field 53, tag 424 (0xA8 0x03).
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(53, IsRequired = false, Name=@"inFear", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool InFear {
            get { return _inFear ?? default(bool); }
            set { _inFear = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool InFearSpecified {
            get { return _inFear != null; }
            set { if (value == (_inFear == null)) _inFear = value ? this.InFear : (bool?)null; }
        }
        private bool ShouldSerializeInFear() { return InFearSpecified; }
        private void ResetInFear() { InFearSpecified = false; }
  
        /// <summary>
        /// Field 54, tag 432 (0xB0 0x03). It is separate from StartUseGhostshock at field 55, so
        /// one can be present while the other is not.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(54, IsRequired = false, Name=@"useGhostshock", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool UseGhostshock {
            get { return _useGhostshock ?? default(bool); }
            set { _useGhostshock = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool UseGhostshockSpecified {
            get { return _useGhostshock != null; }
            set { if (value == (_useGhostshock == null)) _useGhostshock = value ? this.UseGhostshock : (bool?)null; }
        }
        private bool ShouldSerializeUseGhostshock() { return UseGhostshockSpecified; }
        private void ResetUseGhostshock() { UseGhostshockSpecified = false; }
  
        /// <summary>
        /// Field 55, tag 440 (0xB8 0x03).
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(55, IsRequired = false, Name=@"startUseGhostshock", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool StartUseGhostshock {
            get { return _startUseGhostshock ?? default(bool); }
            set { _startUseGhostshock = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool StartUseGhostshockSpecified {
            get { return _startUseGhostshock != null; }
            set { if (value == (_startUseGhostshock == null)) _startUseGhostshock = value ? this.StartUseGhostshock : (bool?)null; }
        }
        private bool ShouldSerializeStartUseGhostshock() { return StartUseGhostshockSpecified; }
        private void ResetStartUseGhostshock() { StartUseGhostshockSpecified = false; }
  
        /// <summary>
        /// Field 56, tag 448 (0xC0 0x03).
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(56, IsRequired = false, Name=@"waitUsefear", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool WaitUsefear {
            get { return _waitUsefear ?? default(bool); }
            set { _waitUsefear = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool WaitUsefearSpecified {
            get { return _waitUsefear != null; }
            set { if (value == (_waitUsefear == null)) _waitUsefear = value ? this.WaitUsefear : (bool?)null; }
        }
        private bool ShouldSerializeWaitUsefear() { return WaitUsefearSpecified; }
        private void ResetWaitUsefear() { WaitUsefearSpecified = false; }
  
        /// <summary>
        /// Field 57, tag 456 (0xC8 0x03). The wire name inKuangLuan only matters for schema output,
        /// not for the binary encoding.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(57, IsRequired = false, Name=@"inKuangLuan", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool InKuangLuan {
            get { return _inKuangLuan ?? default(bool); }
            set { _inKuangLuan = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool InKuangLuanSpecified {
            get { return _inKuangLuan != null; }
            set { if (value == (_inKuangLuan == null)) _inKuangLuan = value ? this.InKuangLuan : (bool?)null; }
        }
        private bool ShouldSerializeInKuangLuan() { return InKuangLuanSpecified; }
        private void ResetInKuangLuan() { InKuangLuanSpecified = false; }
  
        /// <summary>
        /// Field 58, tag 464 (0xD0 0x03).
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(58, IsRequired = false, Name=@"rpkHeroSkillActive", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool RpkHeroSkillActive {
            get { return _rpkHeroSkillActive ?? default(bool); }
            set { _rpkHeroSkillActive = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool RpkHeroSkillActiveSpecified {
            get { return _rpkHeroSkillActive != null; }
            set { if (value == (_rpkHeroSkillActive == null)) _rpkHeroSkillActive = value ? this.RpkHeroSkillActive : (bool?)null; }
        }
        private bool ShouldSerializeRpkHeroSkillActive() { return RpkHeroSkillActiveSpecified; }
        private void ResetRpkHeroSkillActive() { RpkHeroSkillActiveSpecified = false; }
  
        /// <summary>
        /// Field 59, tag 472 (0xD8 0x03).
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(59, IsRequired = false, Name=@"awmHeroSkillPassive", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool AwmHeroSkillPassive {
            get { return _awmHeroSkillPassive ?? default(bool); }
            set { _awmHeroSkillPassive = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool AwmHeroSkillPassiveSpecified {
            get { return _awmHeroSkillPassive != null; }
            set { if (value == (_awmHeroSkillPassive == null)) _awmHeroSkillPassive = value ? this.AwmHeroSkillPassive : (bool?)null; }
        }
        private bool ShouldSerializeAwmHeroSkillPassive() { return AwmHeroSkillPassiveSpecified; }
        private void ResetAwmHeroSkillPassive() { AwmHeroSkillPassiveSpecified = false; }
  
        /// <summary>
        /// This count and ChickenSectionNum are sent separately, so one can change in an update
        /// while the other stays unset.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(60, IsRequired = false, Name=@"chickenNum", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int ChickenNum {
            // An absent count and a count of 0 both read 0 here. ChickenNumSpecified separates the
            // two cases.
            get { return _chickenNum ?? default(int); }
            set { _chickenNum = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool ChickenNumSpecified {
            get { return _chickenNum != null; }
            // With _chickenNum at 5, ChickenNumSpecified = true keeps 5, and ChickenNumSpecified =
            // false drops it to null so it is not written.
            set { if (value == (_chickenNum == null)) _chickenNum = value ? this.ChickenNum : (int?)null; }
        }
        private bool ShouldSerializeChickenNum() { return ChickenNumSpecified; }
        private void ResetChickenNum() { ChickenNumSpecified = false; }
  
        /// <summary>
        /// The number is a plain int on the wire, so nothing restricts it to the 0–2 range listed
        /// on the field. A receiver gets whatever value the sender set.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(61, IsRequired = false, Name=@"mp5mrSkillFlag", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int Mp5mrSkillFlag {
            // Unset reads as 0, the same as the first listed stage, so a receiver must check
            // Mp5mrSkillFlagSpecified before acting on it.
            get { return _mp5mrSkillFlag ?? default(int); }
            // No range check is made: assigning 3 or -1 is stored and written. -1 goes out as the
            // ZigZag value 1, and 2 goes out as 4.
            set { _mp5mrSkillFlag = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool Mp5mrSkillFlagSpecified {
            get { return _mp5mrSkillFlag != null; }
            set { if (value == (_mp5mrSkillFlag == null)) _mp5mrSkillFlag = value ? this.Mp5mrSkillFlag : (int?)null; }
        }
        private bool ShouldSerializeMp5mrSkillFlag() { return Mp5mrSkillFlagSpecified; }
        private void ResetMp5mrSkillFlag() { Mp5mrSkillFlagSpecified = false; }
  
        /// <summary>
        /// Field 62, tag 496 (0xF0 0x03), the highest field number in this contract.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(62, IsRequired = false, Name=@"chickenSectionNum", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int ChickenSectionNum {
            get { return _chickenSectionNum ?? default(int); }
            set { _chickenSectionNum = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool ChickenSectionNumSpecified {
            get { return _chickenSectionNum != null; }
            // Same presence rule as the other int fields: true fills an unset field with 0, and
            // false clears it to null.
            set { if (value == (_chickenSectionNum == null)) _chickenSectionNum = value ? this.ChickenSectionNum : (int?)null; }
        }
        private bool ShouldSerializeChickenSectionNum() { return ChickenSectionNumSpecified; }
        /// <summary>
        /// Clears field 62 only. ChickenNum in field 60 keeps whatever presence it had.
        /// </summary>
        private void ResetChickenSectionNum() { ChickenSectionNumSpecified = false; }

        /// <summary>
        /// IExtensible hook. It creates the extension store only when createIfMissing is true.
        /// Otherwise it may return null when no unknown fields were read.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
