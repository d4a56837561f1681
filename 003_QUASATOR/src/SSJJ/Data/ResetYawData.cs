/*
 * Sends a required yaw angle and an optional pitch as a protobuf-net message, each written as a
 * four-byte float.
 */
using ProtoBuf;

namespace SSJJ.Data
{
    [ProtoContract(Name = @"ResetYawData")]
    public class ResetYawData : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Plain float because field 1 is required: it is always written, even when yaw is 0f.
        /// </summary>
        private float _yaw;
        [ProtoMember(1, IsRequired = true, Name = @"yaw", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float Yaw
        {
            get { return _yaw; }
            set { _yaw = value; }
        }

        /// <summary>
        /// Pitch may be absent; then Pitch reads 0f, PitchSpecified is false, and field 2 is
        /// skipped when writing.
        /// </summary>
        private float? _pitch;
        [ProtoMember(2, IsRequired = false, Name = @"pitch", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float Pitch
        {
            get { return _pitch ?? default(float); }
            set { _pitch = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool PitchSpecified
        {
            get { return _pitch != null; }
            // Setting true on an absent pitch stores 0f; setting false clears it.
            set { if (value == (_pitch == null)) _pitch = value ? this.Pitch : (float?)null; }
        }
        private bool ShouldSerializePitch() { return PitchSpecified; }
        private void ResetPitch() { PitchSpecified = false; }

        /// <summary>
        /// Stores unknown fields so they survive a read-then-write round trip.
        /// </summary>
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
