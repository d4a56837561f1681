/*
 * Carries three optional protobuf fields, two integers and a string, with nullable backing fields
 * marking presence so that only assigned or read fields are written back.
 */
using System.Xml.Serialization;
using ProtoBuf;

namespace SSJJ.Data
{
	[global::ProtoBuf.ProtoContract(Name = @"TestLoginData")]
	public class TestLoginData : global::ProtoBuf.IExtensible
	{
		private int? _sceneId;
		/// <summary>
		/// ProtoMember is the same attribute as ProtoMemberAttribute written without its suffix, so
		/// sceneId is mapped like the other fields.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"sceneId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int SceneId
		{
			get { return _sceneId ?? default(int); }
			set { _sceneId = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		public bool SceneIdSpecified
		{
			get { return _sceneId != null; }
			set { if (value == (_sceneId == null)) _sceneId = value ? this.SceneId : (int?)null; }
		}
		private bool ShouldSerializeSceneId() { return SceneIdSpecified; }
		private void ResetSceneId() { SceneIdSpecified = false; }

		private int? _teamId;
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"teamId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int TeamId
		{
			get { return _teamId ?? default(int); }
			set { _teamId = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		public bool TeamIdSpecified
		{
			get { return _teamId != null; }
			set { if (value == (_teamId == null)) _teamId = value ? this.TeamId : (int?)null; }
		}
		private bool ShouldSerializeTeamId() { return TeamIdSpecified; }
		private void ResetTeamId() { TeamIdSpecified = false; }

		/// <summary>
		/// Held as one string, not a list. Absent reads as an empty string and is not written,
		/// while an explicit empty string is present and written.
		/// </summary>
		private string _weapons;
		[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"weapons", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string Weapons
		{
			get { return _weapons ?? ""; }
			set { _weapons = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		public bool WeaponsSpecified
		{
			get { return _weapons != null; }
			// Only a change of presence acts. Turning it on for a null value stores the empty
			// string the getter yields, and turning it off drops any text back to null.
			set { if (value == (_weapons == null)) _weapons = value ? this.Weapons : null; }
		}
		private bool ShouldSerializeWeapons() { return WeaponsSpecified; }
		private void ResetWeapons() { WeaponsSpecified = false; }

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

}
