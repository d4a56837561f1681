/*
 * Holds one protocol-buffer message of three optional fields: an enum at tag 1 and two integers at
 * tags 2 and 3. Each field keeps a nullable backing value and returns a zero default when absent.
 * Its Specified, ShouldSerialize and Reset members are what protobuf-net uses so that only present
 * fields are written.
 */
namespace SSJJ.Data
{
    using global::ProtoBuf;
    using System;
    using System.Xml.Serialization;

    [ProtoContract(Name="MechWarriorMessageData")]
    public class MechWarriorMessageData : IExtensible
    {
        /// <summary>
        /// Null marks a field as absent; any assigned value, even the enum's zero value, counts as
        /// present.
        /// </summary>
        private MechWarriorMessageType? _type;
        private int? _waitingPlayerNum;
        private int? _time;
        private IExtension extensionObject;

        /// <summary>
        /// The enum is written as a varint of its numeric value. When absent, Type reads as
        /// default(MechWarriorMessageType), the zero value, which matches an explicit zero, so
        /// TypeSpecified is the only way to tell them apart.
        /// </summary>
        [ProtoMember(1, DataFormat=DataFormat.TwosComplement, IsRequired=false, Name="type")]
        public MechWarriorMessageType Type
        {
            get
            {
                return (this._type ?? default(MechWarriorMessageType));
            }
            set
            {
                this._type = new MechWarriorMessageType?(value);
            }
        }

        [XmlIgnore]
        public bool TypeSpecified
        {
            get
            {
                return this._type.HasValue;
            }
            set
            {
                // Switches presence only on a real change: setting true on an absent type stores
                // the zero value, and setting false on a present one clears it.
                if (value == !this._type.HasValue)
                {
                    this._type = value ? new MechWarriorMessageType?(this.Type) : null;
                }
            }
        }

        private bool ShouldSerializeType()
        {
            return this.TypeSpecified;
        }

        private void ResetType()
        {
            this.TypeSpecified = false;
        }

        [ProtoMember(2, DataFormat=DataFormat.TwosComplement, IsRequired=false, Name="waitingPlayerNum")]
        public int WaitingPlayerNum
        {
            get
            {
                return (this._waitingPlayerNum ?? 0);
            }
            set
            {
                // Assigning any number, 0 included, marks the field present.
                this._waitingPlayerNum = new int?(value);
            }
        }

        [XmlIgnore]
        public bool WaitingPlayerNumSpecified
        {
            get
            {
                return this._waitingPlayerNum.HasValue;
            }
            set
            {
                if (value == !this._waitingPlayerNum.HasValue)
                {
                    this._waitingPlayerNum = value ? new int?(this.WaitingPlayerNum) : null;
                }
            }
        }

        private bool ShouldSerializeWaitingPlayerNum()
        {
            return this.WaitingPlayerNumSpecified;
        }

        private void ResetWaitingPlayerNum()
        {
            this.WaitingPlayerNumSpecified = false;
        }

        [ProtoMember(3, DataFormat=DataFormat.TwosComplement, IsRequired=false, Name="time")]
        public int Time
        {
            get
            {
                return (this._time ?? 0);
            }
            set
            {
                this._time = new int?(value);
            }
        }

        [XmlIgnore]
        public bool TimeSpecified
        {
            get
            {
                return this._time.HasValue;
            }
            set
            {
                // For example, with _time null, true stores 0 and false does nothing; with _time
                // at 30, false clears it to null.
                if (value == !this._time.HasValue)
                {
                    this._time = value ? new int?(this.Time) : null;
                }
            }
        }

        private bool ShouldSerializeTime()
        {
            return this.TimeSpecified;
        }

        private void ResetTime()
        {
            this.TimeSpecified = false;
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
