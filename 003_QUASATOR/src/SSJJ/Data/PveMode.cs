/*
 * Holds three optional integer counters, kill, headshot and secondaryKill, as a protobuf-net
 * message with field numbers 1 to 3. Each counter is a nullable field that reads as 0 when absent,
 * and assigning any value, 0 included, marks it present. The Specified, ShouldSerialize and Reset
 * members let callers and the serializer see, skip or clear unset counters. An extension object
 * keeps any unknown fields.
 */
using System.Xml.Serialization;
using ProtoBuf;

namespace SSJJ.Data
{
    [global::ProtoBuf.ProtoContract(Name=@"PveMode")]
    public class PveMode : global::ProtoBuf.IExtensible
    {
        #region kill
        /// <summary>
        /// A counter that was never set is left out of the message, while one set to 0 is sent as
        /// 0.
        /// </summary>
        private int? _kill;
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"kill", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Kill
        {
            get { return _kill ?? default(int); }
            set { _kill = value; }
        }
        [XmlIgnore]
        public bool KillSpecified
        {
            get { return _kill != null; }
            // Setting KillSpecified true on an absent counter stores 0; setting it false clears
            // the counter; a request that matches the current state changes nothing.
            set { if (value == (_kill== null)) _kill = value ? Kill : (int?)null; }
        }
        private bool ShouldSerializeKill() { return KillSpecified; }
        private void ResetKill() { KillSpecified = false; }
        #endregion

        #region headshot
        private int? _headshot;
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"headshot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Headshot
        {
            get { return _headshot ?? default(int); }
            set { _headshot = value; }
        }
        [XmlIgnore]
        public bool HeadshotSpecified
        {
            get { return _headshot != null; }
            set { if (value == (_headshot== null)) _headshot = value ? Headshot : (int?)null; }
        }
        private bool ShouldSerializeHeadshot() { return HeadshotSpecified; }
        private void ResetHeadshot() { HeadshotSpecified = false; }
        #endregion

        #region secondaryKill
        private int? _secondaryKill;
        /// <summary>
        /// The third counter follows the same rules under field 3; a new counter would need field 4
        /// or above.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"secondaryKill", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int SecondaryKill
        {
            get { return _secondaryKill ?? default(int); }
            set { _secondaryKill = value; }
        }
        [XmlIgnore]
        public bool SecondaryKillSpecified
        {
            get { return _secondaryKill != null; }
            set { if (value == (_secondaryKill== null)) _secondaryKill = value ? SecondaryKill : (int?)null; }
        }
        private bool ShouldSerializeSecondaryKill() { return SecondaryKillSpecified; }
        private void ResetSecondaryKill() { SecondaryKillSpecified = false; }
        #endregion
        
        /// <summary>
        /// Created on demand by Extensible.GetExtensionObject through the explicit IExtensible
        /// method below, so unknown fields are reachable only through that interface.
        /// </summary>
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
