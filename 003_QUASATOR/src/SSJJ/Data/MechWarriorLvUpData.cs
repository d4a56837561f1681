/*
 * Holds one protocol-buffer message of eight optional fields (six integers, a flag and a string)
 * that protobuf-net reads and writes through the ProtoMember attributes. Every field follows one
 * scheme: a nullable backing field where null means absent, a value property that returns zero,
 * false or an empty string when absent, a Specified property that reports or switches presence,
 * and private ShouldSerialize and Reset methods the serializer finds by name. As a result, only
 * fields that were assigned or read from the wire are written back. Tags this type does not
 * declare are kept through IExtensible.
 */
namespace SSJJ.Data
{
    using global::ProtoBuf;
    using System.Xml.Serialization;

    [ProtoContract(Name="MechWarriorLvUpData")]
    public class MechWarriorLvUpData : IExtensible
    {
        /// <summary>
        /// Null in any of these nullable fields means the field is absent from the message; a
        /// stored value, even zero or false, means present and gets written.
        /// </summary>
        private int? _lv;
        private int? _exp;
        private int? _maxExp;
        private int? _energy;
        private int? _maxEnergy;
        private int? _energySpeed;
        private bool? _chargeEffect;
        /// <summary>
        /// The string uses a null reference rather than a nullable wrapper to mark absence, so its
        /// presence checks compare against null.
        /// </summary>
        private string _chargeName;
        /// <summary>
        /// Holds wire fields whose tags this class does not declare, created only when protobuf-net
        /// asks for it, so they survive a read and write round trip.
        /// </summary>
        private IExtension extensionObject;

        /// <summary>
        /// Tag 1 and the Name form the wire contract with the other side; TwosComplement writes a
        /// plain varint, so a negative value costs ten bytes. Reading Lv when absent yields 0,
        /// which looks the same as a sent 0, so check LvSpecified to tell them apart.
        /// </summary>
        [ProtoMember(1, DataFormat=DataFormat.TwosComplement, IsRequired=false, Name="lv")]
        public int Lv
        {
            get
            {
                return (this._lv ?? 0);
            }
            set
            {
                // Any assignment marks the field present, including 0, so it will be serialized
                // afterwards.
                this._lv = new int?(value);
            }
        }

        /// <summary>
        /// XmlIgnore keeps this presence flag out of XML output as a value of its own; protobuf-net
        /// skips it because it carries no ProtoMember.
        /// </summary>
        [XmlIgnore]
        public bool LvSpecified
        {
            get
            {
                return this._lv.HasValue;
            }
            set
            {
                // Acts only when the requested state differs from the current one. For example,
                // with _lv null, setting true gives true == !false, so _lv becomes 0 (the Lv
                // fallback); setting true again does nothing and keeps any stored value; setting
                // false when _lv is 5 gives false == !true and clears it to null.
                if (value == !this._lv.HasValue)
                {
                    this._lv = value ? new int?(this.Lv) : null;
                }
            }
        }

        /// <summary>
        /// protobuf-net calls this by name before writing tag 1 and skips the field when it returns
        /// false.
        /// </summary>
        private bool ShouldSerializeLv()
        {
            return this.LvSpecified;
        }

        /// <summary>
        /// Called by name to return the field to absent rather than to 0.
        /// </summary>
        private void ResetLv()
        {
            this.LvSpecified = false;
        }

        [ProtoMember(2, DataFormat=DataFormat.TwosComplement, IsRequired=false, Name="exp")]
        public int Exp
        {
            get
            {
                return (this._exp ?? 0);
            }
            set
            {
                this._exp = new int?(value);
            }
        }

        [XmlIgnore]
        public bool ExpSpecified
        {
            get
            {
                return this._exp.HasValue;
            }
            set
            {
                if (value == !this._exp.HasValue)
                {
                    this._exp = value ? new int?(this.Exp) : null;
                }
            }
        }

        private bool ShouldSerializeExp()
        {
            return this.ExpSpecified;
        }

        private void ResetExp()
        {
            this.ExpSpecified = false;
        }

        [ProtoMember(3, DataFormat=DataFormat.TwosComplement, IsRequired=false, Name="maxExp")]
        public int MaxExp
        {
            get
            {
                return (this._maxExp ?? 0);
            }
            set
            {
                this._maxExp = new int?(value);
            }
        }

        [XmlIgnore]
        public bool MaxExpSpecified
        {
            get
            {
                return this._maxExp.HasValue;
            }
            set
            {
                if (value == !this._maxExp.HasValue)
                {
                    this._maxExp = value ? new int?(this.MaxExp) : null;
                }
            }
        }

        private bool ShouldSerializeMaxExp()
        {
            return this.MaxExpSpecified;
        }

        private void ResetMaxExp()
        {
            this.MaxExpSpecified = false;
        }

        [ProtoMember(4, DataFormat=DataFormat.TwosComplement, IsRequired=false, Name="energy")]
        public int Energy
        {
            get
            {
                return (this._energy ?? 0);
            }
            set
            {
                this._energy = new int?(value);
            }
        }

        [XmlIgnore]
        public bool EnergySpecified
        {
            get
            {
                return this._energy.HasValue;
            }
            set
            {
                if (value == !this._energy.HasValue)
                {
                    this._energy = value ? new int?(this.Energy) : null;
                }
            }
        }

        private bool ShouldSerializeEnergy()
        {
            return this.EnergySpecified;
        }

        private void ResetEnergy()
        {
            this.EnergySpecified = false;
        }

        [ProtoMember(5, DataFormat=DataFormat.TwosComplement, IsRequired=false, Name="maxEnergy")]
        public int MaxEnergy
        {
            get
            {
                return (this._maxEnergy ?? 0);
            }
            set
            {
                this._maxEnergy = new int?(value);
            }
        }

        [XmlIgnore]
        public bool MaxEnergySpecified
        {
            get
            {
                return this._maxEnergy.HasValue;
            }
            set
            {
                if (value == !this._maxEnergy.HasValue)
                {
                    this._maxEnergy = value ? new int?(this.MaxEnergy) : null;
                }
            }
        }

        private bool ShouldSerializeMaxEnergy()
        {
            return this.MaxEnergySpecified;
        }

        private void ResetMaxEnergy()
        {
            this.MaxEnergySpecified = false;
        }

        [ProtoMember(6, DataFormat=DataFormat.TwosComplement, IsRequired=false, Name="energySpeed")]
        public int EnergySpeed
        {
            get
            {
                return (this._energySpeed ?? 0);
            }
            set
            {
                this._energySpeed = new int?(value);
            }
        }

        [XmlIgnore]
        public bool EnergySpeedSpecified
        {
            get
            {
                return this._energySpeed.HasValue;
            }
            set
            {
                if (value == !this._energySpeed.HasValue)
                {
                    this._energySpeed = value ? new int?(this.EnergySpeed) : null;
                }
            }
        }

        private bool ShouldSerializeEnergySpeed()
        {
            return this.EnergySpeedSpecified;
        }

        private void ResetEnergySpeed()
        {
            this.EnergySpeedSpecified = false;
        }

        /// <summary>
        /// Tag 7 uses the default bool encoding; an absent flag reads as false, the same as a sent
        /// false.
        /// </summary>
        [ProtoMember(7, DataFormat=DataFormat.Default, IsRequired=false, Name="chargeEffect")]
        public bool ChargeEffect
        {
            get
            {
                return (this._chargeEffect ?? false);
            }
            set
            {
                this._chargeEffect = new bool?(value);
            }
        }

        [XmlIgnore]
        public bool ChargeEffectSpecified
        {
            get
            {
                return this._chargeEffect.HasValue;
            }
            set
            {
                if (value == !this._chargeEffect.HasValue)
                {
                    this._chargeEffect = value ? new bool?(this.ChargeEffect) : null;
                }
            }
        }

        private bool ShouldSerializeChargeEffect()
        {
            return this.ChargeEffectSpecified;
        }

        private void ResetChargeEffect()
        {
            this.ChargeEffectSpecified = false;
        }

        /// <summary>
        /// Assigning null through this setter makes the field absent again, while an empty string
        /// counts as present and is written.
        /// </summary>
        [ProtoMember(8, DataFormat=DataFormat.Default, IsRequired=false, Name="chargeName")]
        public string ChargeName
        {
            get
            {
                return (this._chargeName ?? "");
            }
            set
            {
                this._chargeName = value;
            }
        }

        [XmlIgnore]
        public bool ChargeNameSpecified
        {
            get
            {
                return (null != this._chargeName);
            }
            set
            {
                // Same rule as the numeric flags, but comparing the reference with null: setting
                // true on a null field stores the empty-string fallback, and setting false clears
                // it to null.
                if (value == (null == this._chargeName))
                {
                    this._chargeName = value ? this.ChargeName : null;
                }
            }
        }

        private bool ShouldSerializeChargeName()
        {
            return this.ChargeNameSpecified;
        }

        private void ResetChargeName()
        {
            this.ChargeNameSpecified = false;
        }

        /// <summary>
        /// Hands protobuf-net the extension store, creating it only when createIfMissing is true.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
