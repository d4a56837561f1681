/*
 * Carries one record of seven optional protobuf fields, six integers and one float, between game
 * code and protobuf-net. Each field sits in a nullable backing field whose null means absent on
 * the wire. The value property reads 0 when the field is absent, and the Specified property
 * reports and toggles presence. protobuf-net calls the private ShouldSerialize method to skip
 * absent fields when writing. Fields outside this contract are kept in the extension object, so
 * they survive a read followed by a rewrite.
 */
using System;
using System.Xml.Serialization;
using ProtoBuf;

namespace SSJJ.Data
{
	[global::ProtoBuf.ProtoContract(Name = @"StrongholdData")]
	public class StrongholdData : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Null means field 1 was neither read nor assigned; assigning Id, even 0, makes it present
		/// and so written.
		/// </summary>
		private int? _id;
		/// <summary>
		/// TwosComplement encodes the value as a plain varint, so a negative id takes ten bytes on
		/// the wire.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Id
		{
			get { return _id ?? default(int); }
			set { _id = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		public bool IdSpecified
		{
			get { return _id != null; }
			// Acts only when the request changes presence. True on an absent field stores the
			// current getter value, 0, and false on a present field drops it to null. True on a
			// present field keeps its value, so an Id of 7 stays 7.
			set { if (value == (_id == null)) _id = value ? this.Id : (int?)null; }
		}
		/// <summary>
		/// protobuf-net looks this method up by name before writing field 1, so an absent Id adds
		/// no bytes; ResetId clears presence through the same setter.
		/// </summary>
		private bool ShouldSerializeId() { return IdSpecified; }
		private void ResetId() { IdSpecified = false; }

		private int? _team1Num;
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"team1Num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Team1Num
		{
			get { return _team1Num ?? default(int); }
			set { _team1Num = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		public bool Team1NumSpecified
		{
			get { return _team1Num != null; }
			set { if (value == (_team1Num == null)) _team1Num = value ? this.Team1Num : (int?)null; }
		}
		private bool ShouldSerializeTeam1Num() { return Team1NumSpecified; }
		private void ResetTeam1Num() { Team1NumSpecified = false; }

		private int? _team2Num;
		[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"team2Num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Team2Num
		{
			get { return _team2Num ?? default(int); }
			set { _team2Num = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		public bool Team2NumSpecified
		{
			get { return _team2Num != null; }
			set { if (value == (_team2Num == null)) _team2Num = value ? this.Team2Num : (int?)null; }
		}
		private bool ShouldSerializeTeam2Num() { return Team2NumSpecified; }
		private void ResetTeam2Num() { Team2NumSpecified = false; }

		private int? _progress;
		[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name = @"progress", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Progress
		{
			get { return _progress ?? default(int); }
			set { _progress = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		public bool ProgressSpecified
		{
			get { return _progress != null; }
			set { if (value == (_progress == null)) _progress = value ? this.Progress : (int?)null; }
		}
		private bool ShouldSerializeProgress() { return ProgressSpecified; }
		private void ResetProgress() { ProgressSpecified = false; }

		private int? _team;
		[global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name = @"team", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Team
		{
			get { return _team ?? default(int); }
			set { _team = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		public bool TeamSpecified
		{
			get { return _team != null; }
			set { if (value == (_team == null)) _team = value ? this.Team : (int?)null; }
		}
		private bool ShouldSerializeTeam() { return TeamSpecified; }
		private void ResetTeam() { TeamSpecified = false; }

		/// <summary>
		/// FixedSize writes the float as four raw bytes rather than a varint; an absent speed reads
		/// as 0f.
		/// </summary>
		private float? _speed;
		[global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name = @"speed", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		public float Speed
		{
			get { return _speed ?? default(float); }
			set { _speed = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		public bool SpeedSpecified
		{
			get { return _speed != null; }
			set { if (value == (_speed == null)) _speed = value ? this.Speed : (float?)null; }
		}
		private bool ShouldSerializeSpeed() { return SpeedSpecified; }
		private void ResetSpeed() { SpeedSpecified = false; }

		private int? _progressTeam;
		[global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name = @"progressTeam", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int ProgressTeam
		{
			get { return _progressTeam ?? default(int); }
			set { _progressTeam = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		public bool ProgressTeamSpecified
		{
			get { return _progressTeam != null; }
			set { if (value == (_progressTeam == null)) _progressTeam = value ? this.ProgressTeam : (int?)null; }
		}
		private bool ShouldSerializeProgressTeam() { return ProgressTeamSpecified; }
		private void ResetProgressTeam() { ProgressTeamSpecified = false; }

		/// <summary>
		/// Created lazily by Extensible.GetExtensionObject when createIfMissing is true; it holds
		/// read fields whose numbers are not 1 to 7.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

}
