/*
 * Carries a 3D point as three optional floats, x, y and z, each with its own presence flag, so a
 * message can set one axis without the others.
 */
using System.Xml.Serialization;
using ProtoBuf;

namespace SSJJ.Data
{
	[global::ProtoBuf.ProtoContract(Name = @"Vector3DData")]
	public class Vector3DData : global::ProtoBuf.IExtensible
	{
		private float? _x;
		/// <summary>
		/// FixedSize stores each axis as four little-endian bytes; a present axis costs five bytes
		/// with its tag, and an absent one costs none.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"x", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		public float X
		{
			get { return _x ?? default(float); }
			set { _x = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		public bool XSpecified
		{
			get { return _x != null; }
			// Presence is tracked per axis. Setting XSpecified true on an absent x stores 0f, and
			// setting it false clears x; YSpecified and ZSpecified work the same way.
			set { if (value == (_x == null)) _x = value ? this.X : (float?)null; }
		}
		private bool ShouldSerializeX() { return XSpecified; }
		private void ResetX() { XSpecified = false; }

		private float? _y;
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"y", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		public float Y
		{
			get { return _y ?? default(float); }
			set { _y = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		public bool YSpecified
		{
			get { return _y != null; }
			set { if (value == (_y == null)) _y = value ? this.Y : (float?)null; }
		}
		private bool ShouldSerializeY() { return YSpecified; }
		private void ResetY() { YSpecified = false; }

		private float? _z;
		[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"z", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		public float Z
		{
			get { return _z ?? default(float); }
			set { _z = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		public bool ZSpecified
		{
			get { return _z != null; }
			set { if (value == (_z == null)) _z = value ? this.Z : (float?)null; }
		}
		private bool ShouldSerializeZ() { return ZSpecified; }
		private void ResetZ() { ZSpecified = false; }

		/// <summary>
		/// A lazily created holder for read fields other than x, y or z, kept so that a rewrite
		/// sends them on.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

}
