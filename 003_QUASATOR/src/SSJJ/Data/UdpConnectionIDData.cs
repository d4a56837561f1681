/*
 * Same shape as TcpConnectionIDData: one required int id, always written under field 1 even at 0,
 * with no presence tracking and an extension object for unknown fields.
 */
using System.Xml.Serialization;
using ProtoBuf;

namespace SSJJ.Data
{
	[global::ProtoBuf.ProtoContract(Name = @"UdpConnectionIDData")]
	public class UdpConnectionIDData : global::ProtoBuf.IExtensible
	{
		private int _id;
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Id
		{
			get { return _id; }
			set { _id = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

}
