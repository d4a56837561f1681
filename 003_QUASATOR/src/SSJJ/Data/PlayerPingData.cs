/*
 * Carries a player's ping as a protobuf-net message of two required integers, id and ping, both
 * written even when 0 and encoded as varints. Any fields read from the wire that the contract does
 * not declare are kept in the extension object.
 */
using ProtoBuf;
using System.Xml.Serialization;

#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace SSJJ.Data
{
    [global::ProtoBuf.ProtoContract(Name = @"PlayerPingData")]
    public class PlayerPingData : global::ProtoBuf.IExtensible
    {
        private int _id;
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        private int _ping;

        /// <summary>
        /// Required like the id, so a ping of 0 is still written, and a negative value encodes as a
        /// ten-byte varint.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name = @"ping", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Ping
        {
            get { return _ping; }
            set { _ping = value; }
        }

        private IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
