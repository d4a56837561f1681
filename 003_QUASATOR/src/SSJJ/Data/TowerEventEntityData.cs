/*
 * Pairs a required nested BaseEventEntityData message in field 1 with two optional integers, range
 * and time, which use nullable backing fields to mark presence.
 */
using System;
using System.Xml.Serialization;
using ProtoBuf;

namespace SSJJ.Data
{
	[global::ProtoBuf.ProtoContract(Name = @"TowerEventEntityData")]
	public class TowerEventEntityData : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// A reference with no default, so BaseEventEntity stays null until it is assigned or
		/// filled by deserialization; the nested message is written length-prefixed under field 1.
		/// </summary>
		private SSJJ.Data.BaseEventEntityData _baseEventEntity;
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"baseEventEntity", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public SSJJ.Data.BaseEventEntityData BaseEventEntity
		{
			get { return _baseEventEntity; }
			set { _baseEventEntity = value; }
		}

		private int? _range;
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"range", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Range
		{
			get { return _range ?? default(int); }
			set { _range = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		public bool RangeSpecified
		{
			get { return _range != null; }
			// Setting RangeSpecified true on an absent range stores 0 so it goes on the wire;
			// setting it false discards whatever range was held.
			set { if (value == (_range == null)) _range = value ? this.Range : (int?)null; }
		}
		private bool ShouldSerializeRange() { return RangeSpecified; }
		private void ResetRange() { RangeSpecified = false; }

		/// <summary>
		/// Optional here, unlike the required time in TimeData; an absent time reads 0 and is
		/// skipped on write.
		/// </summary>
		private int? _time;
		[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Time
		{
			get { return _time ?? default(int); }
			set { _time = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		public bool TimeSpecified
		{
			get { return _time != null; }
			set { if (value == (_time == null)) _time = value ? this.Time : (int?)null; }
		}
		private bool ShouldSerializeTime() { return TimeSpecified; }
		private void ResetTime() { TimeSpecified = false; }

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

}
