/*
 * Holds one protocol-buffer message with a required integer id at tag 1 and thirteen optional
 * fields: an integer at tag 2, a string at tag 6, and eleven floats at the other tags up to 14.
 * The id is a plain int that is always written. Each optional field pairs a nullable backing field
 * and a value property with a zero or empty-string fallback, plus a Specified property and
 * ShouldSerialize and Reset methods that protobuf-net finds by name, so only assigned or received
 * optional fields go on the wire. Tags this class does not declare are preserved through
 * IExtensible.
 */
namespace SSJJ.Data
{
    using global::ProtoBuf;
    using System.Xml.Serialization;

    [ProtoContract(Name="MoveEntityData")]
    public class MoveEntityData : IExtensible
    {
        /// <summary>
        /// The id has no nullable wrapper and so no presence state; it starts at 0 and is always
        /// written.
        /// </summary>
        private int _id;
        /// <summary>
        /// For the remaining fields, null means absent from the message; any stored value, 0
        /// included, means present.
        /// </summary>
        private int? _eType;
        private float? _x;
        private float? _y;
        private float? _z;
        private string _name;
        private float? _yaw;
        private float? _prePointX;
        private float? _prePointY;
        private float? _prePointZ;
        private float? _prePointVX;
        private float? _prePointVY;
        private float? _prePointVZ;
        private float? _pitch;
        /// <summary>
        /// Keeps fields with tags not declared here, created on demand, so they are written back
        /// unchanged.
        /// </summary>
        private IExtension extensionObject;

        /// <summary>
        /// IsRequired marks tag 1 as required, so protobuf-net writes it even when it is 0, and
        /// there are no Specified, ShouldSerialize or Reset members for it.
        /// </summary>
        [ProtoMember(1, DataFormat=DataFormat.TwosComplement, IsRequired=true, Name="id")]
        public int Id
        {
            get
            {
                return this._id;
            }
            set
            {
                this._id = value;
            }
        }

        /// <summary>
        /// TwosComplement stores a plain varint, so a negative value takes ten bytes. An absent
        /// field reads as 0, so check ETypeSpecified to tell that from a sent 0.
        /// </summary>
        [ProtoMember(2, DataFormat=DataFormat.TwosComplement, IsRequired=false, Name="eType")]
        public int EType
        {
            get
            {
                return (this._eType ?? 0);
            }
            set
            {
                this._eType = new int?(value);
            }
        }

        [XmlIgnore]
        public bool ETypeSpecified
        {
            get
            {
                return this._eType.HasValue;
            }
            set
            {
                // Changes presence only when the request differs from the current state: true on a
                // null field stores the 0 fallback, false on a set field clears it, and other
                // calls leave the value alone.
                if (value == !this._eType.HasValue)
                {
                    this._eType = value ? new int?(this.EType) : null;
                }
            }
        }

        private bool ShouldSerializeEType()
        {
            return this.ETypeSpecified;
        }

        private void ResetEType()
        {
            this.ETypeSpecified = false;
        }

        /// <summary>
        /// FixedSize writes the float as four bytes on the wire; an absent X reads as 0f, which
        /// matches a sent 0f.
        /// </summary>
        [ProtoMember(3, DataFormat=DataFormat.FixedSize, IsRequired=false, Name="x")]
        public float X
        {
            get
            {
                return (this._x ?? 0f);
            }
            set
            {
                // Any assignment, including 0f or NaN, marks X present and gets it written.
                this._x = new float?(value);
            }
        }

        [XmlIgnore]
        public bool XSpecified
        {
            get
            {
                return this._x.HasValue;
            }
            set
            {
                // For example, with _x null, setting true stores 0f; with _x at 12.5f, setting
                // true again keeps 12.5f, and setting false clears it to null.
                if (value == !this._x.HasValue)
                {
                    this._x = value ? new float?(this.X) : null;
                }
            }
        }

        /// <summary>
        /// protobuf-net calls this by name and leaves tag 3 out of the output when it returns
        /// false.
        /// </summary>
        private bool ShouldSerializeX()
        {
            return this.XSpecified;
        }

        /// <summary>
        /// Called by name to make X absent again rather than setting it to 0f.
        /// </summary>
        private void ResetX()
        {
            this.XSpecified = false;
        }

        [ProtoMember(4, DataFormat=DataFormat.FixedSize, IsRequired=false, Name="y")]
        public float Y
        {
            get
            {
                return (this._y ?? 0f);
            }
            set
            {
                this._y = new float?(value);
            }
        }

        [XmlIgnore]
        public bool YSpecified
        {
            get
            {
                return this._y.HasValue;
            }
            set
            {
                if (value == !this._y.HasValue)
                {
                    this._y = value ? new float?(this.Y) : null;
                }
            }
        }

        private bool ShouldSerializeY()
        {
            return this.YSpecified;
        }

        private void ResetY()
        {
            this.YSpecified = false;
        }

        [ProtoMember(5, DataFormat=DataFormat.FixedSize, IsRequired=false, Name="z")]
        public float Z
        {
            get
            {
                return (this._z ?? 0f);
            }
            set
            {
                this._z = new float?(value);
            }
        }

        [XmlIgnore]
        public bool ZSpecified
        {
            get
            {
                return this._z.HasValue;
            }
            set
            {
                if (value == !this._z.HasValue)
                {
                    this._z = value ? new float?(this.Z) : null;
                }
            }
        }

        private bool ShouldSerializeZ()
        {
            return this.ZSpecified;
        }

        private void ResetZ()
        {
            this.ZSpecified = false;
        }

        /// <summary>
        /// An absent name reads as an empty string. Assigning null through this setter makes the
        /// field absent, while an empty string stays present and is written.
        /// </summary>
        [ProtoMember(6, DataFormat=DataFormat.Default, IsRequired=false, Name="name")]
        public string Name
        {
            get
            {
                return (this._name ?? "");
            }
            set
            {
                this._name = value;
            }
        }

        [XmlIgnore]
        public bool NameSpecified
        {
            get
            {
                return (null != this._name);
            }
            set
            {
                // Compares the reference with null instead of checking HasValue: true on a null
                // name stores the empty-string fallback, and false on a set name clears it.
                if (value == (null == this._name))
                {
                    this._name = value ? this.Name : null;
                }
            }
        }

        private bool ShouldSerializeName()
        {
            return this.NameSpecified;
        }

        private void ResetName()
        {
            this.NameSpecified = false;
        }

        /// <summary>
        /// Tags 7 to 14 repeat the float scheme of X, Y and Z, each with its own backing field and
        /// fixed four-byte encoding.
        /// </summary>
        [ProtoMember(7, DataFormat=DataFormat.FixedSize, IsRequired=false, Name="yaw")]
        public float Yaw
        {
            get
            {
                return (this._yaw ?? 0f);
            }
            set
            {
                this._yaw = new float?(value);
            }
        }

        [XmlIgnore]
        public bool YawSpecified
        {
            get
            {
                return this._yaw.HasValue;
            }
            set
            {
                if (value == !this._yaw.HasValue)
                {
                    this._yaw = value ? new float?(this.Yaw) : null;
                }
            }
        }

        private bool ShouldSerializeYaw()
        {
            return this.YawSpecified;
        }

        private void ResetYaw()
        {
            this.YawSpecified = false;
        }

        /// <summary>
        /// The three PrePoint floats at tags 8 to 10 and the three at tags 11 to 13 are separate
        /// optional fields, and any subset of them can be present, so readers should check each
        /// Specified flag rather than assume they arrive together.
        /// </summary>
        [ProtoMember(8, DataFormat=DataFormat.FixedSize, IsRequired=false, Name="prePointX")]
        public float PrePointX
        {
            get
            {
                return (this._prePointX ?? 0f);
            }
            set
            {
                this._prePointX = new float?(value);
            }
        }

        [XmlIgnore]
        public bool PrePointXSpecified
        {
            get
            {
                return this._prePointX.HasValue;
            }
            set
            {
                if (value == !this._prePointX.HasValue)
                {
                    this._prePointX = value ? new float?(this.PrePointX) : null;
                }
            }
        }

        private bool ShouldSerializePrePointX()
        {
            return this.PrePointXSpecified;
        }

        private void ResetPrePointX()
        {
            this.PrePointXSpecified = false;
        }

        [ProtoMember(9, DataFormat=DataFormat.FixedSize, IsRequired=false, Name="prePointY")]
        public float PrePointY
        {
            get
            {
                return (this._prePointY ?? 0f);
            }
            set
            {
                this._prePointY = new float?(value);
            }
        }

        [XmlIgnore]
        public bool PrePointYSpecified
        {
            get
            {
                return this._prePointY.HasValue;
            }
            set
            {
                if (value == !this._prePointY.HasValue)
                {
                    this._prePointY = value ? new float?(this.PrePointY) : null;
                }
            }
        }

        private bool ShouldSerializePrePointY()
        {
            return this.PrePointYSpecified;
        }

        private void ResetPrePointY()
        {
            this.PrePointYSpecified = false;
        }

        [ProtoMember(10, DataFormat=DataFormat.FixedSize, IsRequired=false, Name="prePointZ")]
        public float PrePointZ
        {
            get
            {
                return (this._prePointZ ?? 0f);
            }
            set
            {
                this._prePointZ = new float?(value);
            }
        }

        [XmlIgnore]
        public bool PrePointZSpecified
        {
            get
            {
                return this._prePointZ.HasValue;
            }
            set
            {
                if (value == !this._prePointZ.HasValue)
                {
                    this._prePointZ = value ? new float?(this.PrePointZ) : null;
                }
            }
        }

        private bool ShouldSerializePrePointZ()
        {
            return this.PrePointZSpecified;
        }

        private void ResetPrePointZ()
        {
            this.PrePointZSpecified = false;
        }

        [ProtoMember(11, DataFormat=DataFormat.FixedSize, IsRequired=false, Name="prePointVX")]
        public float PrePointVX
        {
            get
            {
                return (this._prePointVX ?? 0f);
            }
            set
            {
                this._prePointVX = new float?(value);
            }
        }

        [XmlIgnore]
        public bool PrePointVXSpecified
        {
            get
            {
                return this._prePointVX.HasValue;
            }
            set
            {
                if (value == !this._prePointVX.HasValue)
                {
                    this._prePointVX = value ? new float?(this.PrePointVX) : null;
                }
            }
        }

        private bool ShouldSerializePrePointVX()
        {
            return this.PrePointVXSpecified;
        }

        private void ResetPrePointVX()
        {
            this.PrePointVXSpecified = false;
        }

        [ProtoMember(12, DataFormat=DataFormat.FixedSize, IsRequired=false, Name="prePointVY")]
        public float PrePointVY
        {
            get
            {
                return (this._prePointVY ?? 0f);
            }
            set
            {
                this._prePointVY = new float?(value);
            }
        }

        [XmlIgnore]
        public bool PrePointVYSpecified
        {
            get
            {
                return this._prePointVY.HasValue;
            }
            set
            {
                if (value == !this._prePointVY.HasValue)
                {
                    this._prePointVY = value ? new float?(this.PrePointVY) : null;
                }
            }
        }

        private bool ShouldSerializePrePointVY()
        {
            return this.PrePointVYSpecified;
        }

        private void ResetPrePointVY()
        {
            this.PrePointVYSpecified = false;
        }

        [ProtoMember(13, DataFormat=DataFormat.FixedSize, IsRequired=false, Name="prePointVZ")]
        public float PrePointVZ
        {
            get
            {
                return (this._prePointVZ ?? 0f);
            }
            set
            {
                this._prePointVZ = new float?(value);
            }
        }

        [XmlIgnore]
        public bool PrePointVZSpecified
        {
            get
            {
                return this._prePointVZ.HasValue;
            }
            set
            {
                if (value == !this._prePointVZ.HasValue)
                {
                    this._prePointVZ = value ? new float?(this.PrePointVZ) : null;
                }
            }
        }

        private bool ShouldSerializePrePointVZ()
        {
            return this.PrePointVZSpecified;
        }

        private void ResetPrePointVZ()
        {
            this.PrePointVZSpecified = false;
        }

        /// <summary>
        /// Pitch takes the last tag, 14. A new field must take an unused tag number, since reusing
        /// one would make old data fill the wrong member.
        /// </summary>
        [ProtoMember(14, DataFormat=DataFormat.FixedSize, IsRequired=false, Name="pitch")]
        public float Pitch
        {
            get
            {
                return (this._pitch ?? 0f);
            }
            set
            {
                this._pitch = new float?(value);
            }
        }

        [XmlIgnore]
        public bool PitchSpecified
        {
            get
            {
                return this._pitch.HasValue;
            }
            set
            {
                if (value == !this._pitch.HasValue)
                {
                    // Same toggle as the other fields: true on a null _pitch stores 0f, and false
                    // on a set _pitch clears it.
                    this._pitch = value ? new float?(this.Pitch) : null;
                }
            }
        }

        private bool ShouldSerializePitch()
        {
            return this.PitchSpecified;
        }

        private void ResetPitch()
        {
            this.PitchSpecified = false;
        }

        /// <summary>
        /// Returns the extension store to protobuf-net, creating it only when createIfMissing is
        /// true.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
