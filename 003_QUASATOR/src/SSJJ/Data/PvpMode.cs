/*
 * Carries three optional kill counters (kill, headshot and secondaryKill, fields 1 to 3) as a
 * protobuf-net message, none of them required. Each counter sits in a nullable field so that
 * absence differs from zero: the property reads 0 when absent. The Specified flags, together with
 * the private ShouldSerialize and Reset methods, let protobuf-net skip absent counters when
 * writing. Unrecognised fields are kept in the extension object for round trips.
 */
using ProtoBuf;

namespace SSJJ.Data
{
    [ProtoContract(Name = @"PvpMode")]
    public class PvpMode : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Field 1; assigning Kill = 0 still marks it present and writes a zero, whereas never
        /// assigning it writes nothing.
        /// </summary>
        private int? _kill;
        [ProtoMember(1, IsRequired = false, Name = @"kill", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Kill
        {
            get { return _kill ?? default(int); }
            set { _kill = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool KillSpecified
        {
            get { return _kill != null; }
            // Toggles presence only when the state changes: true on an absent counter stores 0,
            // and false clears it.
            set { if (value == (_kill == null)) _kill = value ? this.Kill : (int?)null; }
        }
        private bool ShouldSerializeKill() { return KillSpecified; }
        private void ResetKill() { KillSpecified = false; }

        private int? _headshot;
        [ProtoMember(2, IsRequired = false, Name = @"headshot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Headshot
        {
            get { return _headshot ?? default(int); }
            set { _headshot = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool HeadshotSpecified
        {
            get { return _headshot != null; }
            // Same rule as KillSpecified: setting true on a present headshot count, such as 3,
            // leaves it at 3.
            set { if (value == (_headshot == null)) _headshot = value ? this.Headshot : (int?)null; }
        }
        private bool ShouldSerializeHeadshot() { return HeadshotSpecified; }
        private void ResetHeadshot() { HeadshotSpecified = false; }

        private int? _secondaryKill;
        [ProtoMember(3, IsRequired = false, Name = @"secondaryKill", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int SecondaryKill
        {
            get { return _secondaryKill ?? default(int); }
            set { _secondaryKill = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool SecondaryKillSpecified
        {
            get { return _secondaryKill != null; }
            // Clearing drops the value to null, so the next write omits field 3.
            set { if (value == (_secondaryKill == null)) _secondaryKill = value ? this.SecondaryKill : (int?)null; }
        }
        private bool ShouldSerializeSecondaryKill() { return SecondaryKillSpecified; }
        private void ResetSecondaryKill() { SecondaryKillSpecified = false; }

        /// <summary>
        /// Null until protobuf-net stores unknown fields; the explicit IExtensible method below
        /// creates it on demand.
        /// </summary>
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
