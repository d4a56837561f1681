/*
 * Wraps one required integer, time, written on every serialization even when 0; as a plain int it
 * has no absent state, so a new instance reads 0.
 */
using System.Xml.Serialization;
using ProtoBuf;

namespace SSJJ.Data
{
	[global::ProtoBuf.ProtoContract(Name = @"TimeData")]
	public class TimeData : global::ProtoBuf.IExtensible
	{
		private int _time;
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Time
		{
			get { return _time; }
			set { _time = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

}
