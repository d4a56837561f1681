/*
 * Carries one required integer field, id. With IsRequired set, protobuf-net always writes it,
 * including 0, and there is no presence flag because the field is a plain int.
 */
using System.Xml.Serialization;
using ProtoBuf;

namespace SSJJ.Data
{
	[global::ProtoBuf.ProtoContract(Name = @"TcpConnectionIDData")]
	public class TcpConnectionIDData : global::ProtoBuf.IExtensible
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
