/*
 * Carries a scene entity record as a protobuf-net message made of a required integer id and nine
 * optional members. The optional members are an integer type, three float coordinates, a string
 * name, a float radius, a float yaw, and two more integers, team and Lv. Each optional member uses
 * a nullable backing field together with Specified, ShouldSerialize and Reset members. As a
 * result, an absent member is left off the wire and reads back as 0, 0f or an empty string. Tags
 * outside the contract are held in the extension object.
 */
using ProtoBuf;
using System.Xml.Serialization;

namespace SSJJ.Data
{
	[ProtoContract(Name = @"SceneBufEntityData")]
	public class SceneBufEntityData : IExtensible
	{
		/// <summary>
		/// Tag 1 is required and has no presence flag, so it is always written, even when it is 0.
		/// </summary>
		private int _id;
		[ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement)]
		public int Id
		{
			get { return _id; }
			set	{ _id = value; }
		}

		private int? _eType;
		[ProtoMember(2, IsRequired = false, Name = @"eType", DataFormat = DataFormat.TwosComplement)]
		public int EType
		{
			get { return _eType ?? default(int); }
			set { _eType = value; }
		}
		[XmlIgnore]
		public bool ETypeSpecified
		{
			get { return _eType != null; }
			set { if (value == (_eType == null))_eType = value ? EType : (int?)null; }
		}
		private bool ShouldSerializeEType() { return ETypeSpecified; }
		private void ResetEType() { ETypeSpecified = false; }

		/// <summary>
		/// FixedSize writes each present float as four bytes, whatever its value. An absent
		/// coordinate reads as 0f, so only XSpecified tells it apart from an explicit zero.
		/// </summary>
		private float? _x;
		[ProtoMember(3, IsRequired = false, Name = @"x", DataFormat = DataFormat.FixedSize)]
		public float X
		{
			get { return _x ?? default(float); }
			set { _x = value; }
		}
		[XmlIgnore]
		public bool XSpecified
		{
			get { return _x != null; }
			// Setting true on an unset coordinate stores 0f and setting false clears it; setting
			// the current state does nothing.
			set { if (value == (_x == null))_x = value ? X : (float?)null; }
		}
		private bool ShouldSerializeX() { return XSpecified; }
		private void ResetX() { XSpecified = false; }

		private float? _y;
		[ProtoMember(4, IsRequired = false, Name = @"y", DataFormat = DataFormat.FixedSize)]
		public float Y
		{
			get { return _y ?? default(float); }
			set { _y = value; }
		}
		[XmlIgnore]
		public bool YSpecified
		{
			get { return _y != null; }
			set { if (value == (_y == null))_y = value ? Y : (float?)null; }
		}
		private bool ShouldSerializeY() { return YSpecified; }
		private void ResetY() { YSpecified = false; }

		private float? _z;
		[ProtoMember(5, IsRequired = false, Name = @"z", DataFormat = DataFormat.FixedSize)]
		public float Z
		{
			get { return _z ?? default(float); }
			set { _z = value; }
		}
		[XmlIgnore]
		public bool ZSpecified
		{
			get { return _z != null; }
			set { if (value == (_z == null))_z = value ? Z : (float?)null; }
		}
		private bool ShouldSerializeZ() { return ZSpecified; }
		private void ResetZ() { ZSpecified = false; }

		/// <summary>
		/// A null backing string means absent. The getter masks this as "", so comparing BufName
		/// with "" cannot separate an unset name from an empty one; check BufNameSpecified instead.
		/// </summary>
		private string _bufName;
		[ProtoMember(6, IsRequired = false, Name = @"bufName", DataFormat = DataFormat.Default)]
		public string BufName
		{
			get { return _bufName ?? ""; }
			set { _bufName = value; }
		}
		[XmlIgnore]
		public bool BufNameSpecified
		{
			get { return _bufName != null; }
			// Setting true on an unset name stores "", the getter's fallback, and setting false
			// clears it to null. Assigning BufName = null through its setter also makes the name
			// absent.
			set { if (value == (_bufName == null))_bufName = value ? BufName : null; }
		}
		private bool ShouldSerializeBufName() { return BufNameSpecified; }
		private void ResetBufName() { BufNameSpecified = false; }

		/// <summary>
		/// Radius occupies tag 7 here; SceneWeaponEntityData puts yaw on tag 7.
		/// </summary>
		private float? _radius;
		[ProtoMember(7, IsRequired = false, Name = @"radius", DataFormat = DataFormat.FixedSize)]
		public float Radius
		{
			get { return _radius ?? default(float); }
			set { _radius = value; }
		}
		[XmlIgnore]
		public bool RadiusSpecified
		{
			get { return _radius != null; }
			set { if (value == (_radius == null))_radius = value ? Radius : (float?)null; }
		}
		private bool ShouldSerializeRadius() { return RadiusSpecified; }
		private void ResetRadius() { RadiusSpecified = false; }

		private float? _yaw;
		[ProtoMember(8, IsRequired = false, Name = @"yaw", DataFormat = DataFormat.FixedSize)]
		public float Yaw
		{
			get { return _yaw ?? default(float); }
			set { _yaw = value; }
		}
		[XmlIgnore]
		public bool YawSpecified
		{
			get { return _yaw != null; }
			set { if (value == (_yaw == null))_yaw = value ? Yaw : (float?)null; }
		}
		private bool ShouldSerializeYaw() { return YawSpecified; }
		private void ResetYaw() { YawSpecified = false; }

		/// <summary>
		/// Team and Lv follow the integer presence pattern: each is written as a TwosComplement
		/// varint when set and omitted when null.
		/// </summary>
		private int? _team;
		[ProtoMember(9, IsRequired = false, Name = @"team", DataFormat = DataFormat.TwosComplement)]
		public int Team
		{
			get { return _team ?? default(int); }
			set { _team = value; }
		}
		[XmlIgnore]
		public bool TeamSpecified
		{
			get { return _team != null; }
			set { if (value == (_team == null))_team = value ? Team : (int?)null; }
		}
		private bool ShouldSerializeTeam() { return TeamSpecified; }
		private void ResetTeam() { TeamSpecified = false; }

		private int? _lv;
		[ProtoMember(10, IsRequired = false, Name = @"lv", DataFormat = DataFormat.TwosComplement)]
		public int Lv
		{
			get { return _lv ?? default(int); }
			set { _lv = value; }
		}
		[XmlIgnore]
		public bool LvSpecified
		{
			get { return _lv != null; }
			set { if (value == (_lv == null))_lv = value ? Lv : (int?)null; }
		}
		private bool ShouldSerializeLv() { return LvSpecified; }
		private void ResetLv() { LvSpecified = false; }

		/// <summary>
		/// Keeps tags this contract does not declare, so they survive a round trip. The store is
		/// created on demand only when createIfMissing is true.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			=> Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}
}
