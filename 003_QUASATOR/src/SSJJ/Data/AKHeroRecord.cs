/*
 * Defines a protobuf-net message that holds three required sub-records under tags 1 to 3. It also
 * keeps a slot for unrecognised fields, so they survive a read-then-write round trip.
 */
using System.Xml.Serialization;
using ProtoBuf;
namespace SSJJ.Data
{
    [ProtoContract(Name = @"AKHeroRecord")]
    public class AKHeroRecord : global::ProtoBuf.IExtensible
    {
        public AKHeroRecord() { }

        private PvpMode _pvp;
        /// <summary>
        /// IsRequired makes the serializer write this member whatever its value. The tag numbers
        /// fix the wire layout, so renumbering them breaks exchange with existing data.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"pvp", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public PvpMode Pvp
        {
            get { return _pvp; }
            set { _pvp = value; }
        }
        private BioMode _bio;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"bio", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public BioMode Bio
        {
            get { return _bio; }
            set { _bio = value; }
        }
        private PveMode _pve;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"pve", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public PveMode Pve
        {
            get { return _pve; }
            set { _pve = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
