/*
 * Carries a scene entity record as a protobuf-net message made of a required integer id and seven
 * optional members. The optional members are an integer type, three float coordinates, a string
 * name, a float yaw and a second integer type. Tags 1 to 6 match SceneBufEntityData, but here tag
 * 7 is yaw and tag 8 an integer, where that class uses them for radius and yaw. Decoding one
 * message as the other would therefore misread those members. Absent optional members are not
 * written and read back as 0, 0f or "".
 */
using ProtoBuf;
using System.Xml.Serialization;

namespace SSJJ.Data
{
	[ProtoContract(Name = @"SceneWeaponEntityData")]
	public class SceneWeaponEntityData : IExtensible
	{
		/// <summary>
		/// Required tag 1 has no presence tracking and is written even when it is 0.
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
		/// FixedSize stores each present float in four bytes. An unset coordinate reads as 0f, and
		/// XSpecified is what separates it from a real zero.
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
		/// Null means the name is absent. The getter returns "" in that case, so
		/// WeaponNameSpecified, not an empty-string check, shows whether a name was set.
		/// </summary>
		private string _weaponName;
		[ProtoMember(6, IsRequired = false, Name = @"weaponName", DataFormat = DataFormat.Default)]
		public string WeaponName
		{
			get { return _weaponName ?? ""; }
			set { _weaponName = value; }
		}
		[XmlIgnore]
		public bool WeaponNameSpecified
		{
			get { return _weaponName != null; }
			// Setting true on an unset name stores "", setting false clears it, and a request
			// matching the current state changes nothing.
			set { if (value == (_weaponName == null))_weaponName = value ? WeaponName : null; }
		}
		private bool ShouldSerializeWeaponName() { return WeaponNameSpecified; }
		private void ResetWeaponName() { WeaponNameSpecified = false; }

		/// <summary>
		/// Unlike SceneBufEntityData, where tag 7 is radius, yaw occupies tag 7 in this contract.
		/// </summary>
		private float? _yaw;
		[ProtoMember(7, IsRequired = false, Name = @"yaw", DataFormat = DataFormat.FixedSize)]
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
		/// Tag 8 is a TwosComplement varint that is omitted while unset. If it is absent,
		/// WeaponType reads 0.
		/// </summary>
		private int? _weaponType;
		[ProtoMember(8, IsRequired = false, Name = @"weaponType", DataFormat = DataFormat.TwosComplement)]
		public int WeaponType
		{
			get { return _weaponType ?? default(int); }
			set { _weaponType = value; }
		}
		[XmlIgnore]
		public bool WeaponTypeSpecified
		{
			get { return _weaponType != null; }
			set { if (value == (_weaponType == null))_weaponType = value ? WeaponType : (int?)null; }
		}
		private bool ShouldSerializeWeaponType() { return WeaponTypeSpecified; }
		private void ResetWeaponType() { WeaponTypeSpecified = false; }

		/// <summary>
		/// Preserves undeclared tags across a decode and re-encode. protobuf-net creates the store
		/// through this ref field only when asked to.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			=> Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}
}
