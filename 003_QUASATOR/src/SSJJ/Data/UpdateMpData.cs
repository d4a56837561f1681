/*
 * Carries two optional integers, mp and maxMp, each present only once it is assigned or read, so a
 * message can carry either value alone.
 */
using System.Xml.Serialization;
using ProtoBuf;

namespace SSJJ.Data
{
	[global::ProtoBuf.ProtoContract(Name = @"UpdateMpData")]
	public class UpdateMpData : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Null marks mp as absent and the getter then reads 0, so MpSpecified, not a test of Mp
		/// against 0, tells whether a value arrived.
		/// </summary>
		private int? _mp;
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"mp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Mp
		{
			get { return _mp ?? default(int); }
			set { _mp = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		public bool MpSpecified
		{
			get { return _mp != null; }
			set { if (value == (_mp == null)) _mp = value ? this.Mp : (int?)null; }
		}
		private bool ShouldSerializeMp() { return MpSpecified; }
		private void ResetMp() { MpSpecified = false; }

		private int? _maxMp;
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"maxMp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int MaxMp
		{
			get { return _maxMp ?? default(int); }
			set { _maxMp = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		public bool MaxMpSpecified
		{
			get { return _maxMp != null; }
			// Acts only when presence changes. True on an absent maxMp stores 0, and false on a
			// present one clears it; for example, a MaxMp of 100 followed by false reads 0.
			set { if (value == (_maxMp == null)) _maxMp = value ? this.MaxMp : (int?)null; }
		}
		private bool ShouldSerializeMaxMp() { return MaxMpSpecified; }
		private void ResetMaxMp() { MaxMpSpecified = false; }

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

}
