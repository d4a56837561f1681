/*
 * Wraps one optional string field, skillName, for protobuf-net and keeps unknown fields in its
 * extension object.
 */
using System.Xml.Serialization;
using ProtoBuf;

namespace SSJJ.Data
{
	[global::ProtoBuf.ProtoContract(Name = @"StudioSkillNameData")]
	public class StudioSkillNameData : global::ProtoBuf.IExtensible
	{
		private string _skillName;
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"skillName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string SkillName
		{
			// Absent reads as an empty string. Assigning null through SkillName makes the field
			// absent again, while assigning an empty string makes it present and written.
			get { return _skillName ?? ""; }
			set { _skillName = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		public bool SkillNameSpecified
		{
			get { return _skillName != null; }
			set { if (value == (_skillName == null)) _skillName = value ? this.SkillName : null; }
		}
		private bool ShouldSerializeSkillName() { return SkillNameSpecified; }
		private void ResetSkillName() { SkillNameSpecified = false; }

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

}
