/*
 * Carries two optional fields, a long cid and an int friendly, in plain non-nullable fields, so
 * there is no presence tracking; the class is also marked Serializable.
 */
using System;
using System.Xml.Serialization;
using ProtoBuf;

namespace SSJJ.Data
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"UpdatePlayerFriendlyData")]
	public class UpdatePlayerFriendlyData : global::ProtoBuf.IExtensible
	{
		private long _cid = default(long);
		/// <summary>
		/// With DefaultValue 0 and IsRequired false, protobuf-net skips writing a value equal to 0,
		/// so a cid of 0 and a missing cid read the same.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"cid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(long))]
		public long cid
		{
			get { return _cid; }
			set { _cid = value; }
		}

		private int _friendly = default(int);
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"friendly", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int friendly
		{
			get { return _friendly; }
			set { _friendly = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

}
