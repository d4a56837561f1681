/*
 * Carries one player's state as a protobuf-net message, where Id is the one required field and
 * every other member may be left out. Each optional scalar or string keeps a nullable backing
 * field. Its property reads the value or a default, its Specified property reports and toggles
 * presence, and private ShouldSerialize and Reset methods let protobuf-net skip or clear it by
 * name. XmlSerializer can use the same Specified flags. Events is a list filled in place, Velocity
 * is a nested Vector3DData that is left out while null, and fields this class does not declare are
 * kept through IExtensible. No call order is needed, but a zero, false or empty value needs a
 * presence check before it means anything.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;
namespace SSJJ.Data
{
	/// <summary>
	/// Wire contract for one player's state. Field numbers in each ProtoMember attribute are the
	/// wire identity: renumbering, reusing or changing a member's type or DataFormat breaks
	/// compatibility with peers built against the old layout. Numbers in this class are not
	/// contiguous (11, 18, 21-100, 110-117, 121-122, 130, 148-149, 155 are absent), so new members
	/// should pick unused numbers and not fill a gap that a peer may still send with a different
	/// type.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"PlayerEntityData")]
	public class PlayerEntityData : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// An instance starts with every optional member unset, Id at 0, Velocity null and Events
		/// empty. Serializing it as is writes only Id.
		/// </summary>
		public PlayerEntityData() {}
		
		/// <summary>
		/// The backing int has no null state, so a new instance sends Id 0 as tag byte 0x08 and
		/// payload 0x00. Id 5 is written 0x08 0x05, while Id -1 needs one tag byte plus ten value
		/// bytes.
		/// </summary>
		private int _id;
		/// <summary>
		/// Required field: it is always written, even when 0, and a message that lacks it fails to
		/// deserialize. It has no Specified flag because it can never be unset.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Id
		{
			get { return _id; }
			// Assigning Id touches no other member and cannot clear it; the last value set is what
			// field 1 carries.
			set { _id = value; }
		}
		/// <summary>
		/// Null in this int? means field 2 is absent. Every optional scalar below follows the same
		/// scheme, with only its type and default changing.
		/// </summary>
		private int? _eType;
		/// <summary>
		/// Field 2 as a varint has tag byte (2 &lt;&lt; 3) | 0 = 16, so an EType of 3 costs two
		/// bytes and one of 300 costs three.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"eType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int EType
		{
			// An unset field reads as 0, the same as an explicit 0. Only ETypeSpecified tells the
			// two apart, so code that must know whether a peer sent the value has to check the
			// flag, not the value.
			get { return _eType ?? default(int); }
			// Any assignment, including 0, marks the field as set and causes it to be serialized.
			set { _eType = value; }
		}
		/// <summary>
		/// XmlIgnore keeps XmlSerializer from writing ETypeSpecified as an element of its own,
		/// while the Specified suffix lets it omit EType when the flag is false.
		/// </summary>
		[XmlIgnore]
		public bool ETypeSpecified
		{
			// Presence comes straight from the backing field. It turns true after any assignment
			// to EType or after a read that found field 2, and false after a reset.
			get { return _eType != null; }
			// Setting the flag only acts when it differs from the current state. Turning it on
			// stores the current getter value, which is 0 here because the backing field is null,
			// so EType reads 0 and is then written. Turning it off clears the field so the member
			// is skipped on write. Setting it to its current value changes nothing, so a stored
			// value is never overwritten this way.
			set { if (value == (_eType == null)) _eType = value ? this.EType : (int?)null; }
		}
		/// <summary>
		/// protobuf-net finds this private method by the ShouldSerialize naming pattern and skips
		/// the member when it returns false. Renaming the method or the property silently makes the
		/// member always written.
		/// </summary>
		private bool ShouldSerializeEType() { return ETypeSpecified; }
		/// <summary>
		/// Found by protobuf-net through the Reset naming pattern. Clearing returns the member to
		/// the unset state, so a later write omits it.
		/// </summary>
		private void ResetEType() { ETypeSpecified = false; }
	
		/// <summary>
		/// Each coordinate has its own nullable store, so X, Y and Z are present or absent
		/// independently of one another.
		/// </summary>
		private float? _x;
		/// <summary>
		/// FixedSize writes a float as 4 bytes regardless of value. This applies to every float
		/// member below. Floats read back bit for bit, so a NaN or -0 sent by a peer is kept as is.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"x", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		public float X
		{
			// An unset coordinate reads as 0, so a position with only X and Y sent yields Z = 0 on
			// the reader unless ZSpecified is checked.
			get { return _x ?? default(float); }
			// Because X is a non-nullable float, assignment can only make it present. Clearing it
			// takes XSpecified = false or ResetX.
			set { _x = value; }
		}
		[XmlIgnore]
		public bool XSpecified
		{
			get { return _x != null; }
			// Trace: with 12.5f stored, XSpecified = false nulls the field and X reads 0f. Setting
			// XSpecified = true afterwards stores 0f, not 12.5f, because the old value is gone.
			set { if (value == (_x == null)) _x = value ? this.X : (float?)null; }
		}
		/// <summary>
		/// Whether field 3 is written depends on presence alone, so an assigned 0f is written and a
		/// never-assigned X is not.
		/// </summary>
		private bool ShouldSerializeX() { return XSpecified; }
		private void ResetX() { XSpecified = false; }
	
		private float? _y;
		/// <summary>
		/// Field 4 gives tag (4 &lt;&lt; 3) | 5 = 37, one byte, so a present Y costs five bytes
		/// whatever its value, including 0f.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"y", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		public float Y
		{
			get { return _y ?? default(float); }
			set { _y = value; }
		}
		[XmlIgnore]
		public bool YSpecified
		{
			get { return _y != null; }
			set { if (value == (_y == null)) _y = value ? this.Y : (float?)null; }
		}
		private bool ShouldSerializeY() { return YSpecified; }
		private void ResetY() { YSpecified = false; }
	
		private float? _z;
		/// <summary>
		/// Field 5 gives tag 45. Fields 1 to 15 fit a one-byte tag, and X, Y, Z, the view angles,
		/// LegsAnim, TorsoAnim and ViewAnim all sit in that range.
		/// </summary>
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"z", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		public float Z
		{
			get { return _z ?? default(float); }
			set { _z = value; }
		}
		[XmlIgnore]
		public bool ZSpecified
		{
			// ZSpecified mirrors only _z. Setting X or Y never changes it, so a position sent with
			// only X and Y leaves it false.
			get { return _z != null; }
			set { if (value == (_z == null)) _z = value ? this.Z : (float?)null; }
		}
		private bool ShouldSerializeZ() { return ZSpecified; }
		private void ResetZ() { ZSpecified = false; }
	
		/// <summary>
		/// TwosComplement encodes an int as a plain varint. A negative value takes ten bytes on the
		/// wire, while a non-negative value under 128 takes one. The same rule holds for every
		/// TwosComplement int member here.
		/// </summary>
		private int? _clientTime;
		/// <summary>
		/// Field 6 gives tag 48. A ClientTime of 100000 needs three varint bytes, being above 16383
		/// and below 2097152, so it costs four bytes with its tag.
		/// </summary>
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"clientTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int ClientTime
		{
			get { return _clientTime ?? default(int); }
			set { _clientTime = value; }
		}
		[XmlIgnore]
		public bool ClientTimeSpecified
		{
			get { return _clientTime != null; }
			set { if (value == (_clientTime == null)) _clientTime = value ? this.ClientTime : (int?)null; }
		}
		private bool ShouldSerializeClientTime() { return ClientTimeSpecified; }
		/// <summary>
		/// Clearing ClientTime leaves every other member as it was; each Reset method touches only
		/// its own backing field.
		/// </summary>
		private void ResetClientTime() { ClientTimeSpecified = false; }
	
		private int? _cmdSequence;
		/// <summary>
		/// Field 7 gives tag 56. int.MaxValue takes five value bytes but int.MinValue takes ten, so
		/// the sign of CmdSequence, not its size, sets the worst case.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name=@"cmdSequence", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int CmdSequence
		{
			get { return _cmdSequence ?? default(int); }
			// No range or order check is made. Any int, including one lower than a value set
			// earlier, is stored as given.
			set { _cmdSequence = value; }
		}
		[XmlIgnore]
		public bool CmdSequenceSpecified
		{
			get { return _cmdSequence != null; }
			set { if (value == (_cmdSequence == null)) _cmdSequence = value ? this.CmdSequence : (int?)null; }
		}
		private bool ShouldSerializeCmdSequence() { return CmdSequenceSpecified; }
		private void ResetCmdSequence() { CmdSequenceSpecified = false; }

		/// <summary>
		/// Each view angle is a float. ViewYaw's field 8 gives tag 69, so a present angle costs
		/// five bytes.
		/// </summary>
		private float? _viewYaw;
		/// <summary>
		/// Uses the short attribute name through the ProtoBuf using. It has the same effect as the
		/// fully qualified ProtoMemberAttribute form used elsewhere.
		/// </summary>
		[ProtoMember(8, IsRequired = false, Name=@"viewYaw", DataFormat = DataFormat.FixedSize)]
		public float ViewYaw
		{
			get { return _viewYaw ?? default(float); }
			set { _viewYaw = value; }
		}
		[XmlIgnore]
		public bool ViewYawSpecified
		{
			get { return _viewYaw != null; }
			set { if (value == (_viewYaw == null)) _viewYaw = value ? this.ViewYaw : (float?)null; }
		}
		private bool ShouldSerializeViewYaw() { return ViewYawSpecified; }
		private void ResetViewYaw() { ViewYawSpecified = false; }

		private float? _viewPitch;
		/// <summary>
		/// Field 9 gives tag 77. ViewPitch can be sent without ViewYaw, and the reader then sees
		/// ViewYaw as 0f unless it checks ViewYawSpecified.
		/// </summary>
		[ProtoMember(9, IsRequired = false, Name=@"viewPitch", DataFormat = DataFormat.FixedSize)]
		public float ViewPitch
		{
			get { return _viewPitch ?? default(float); }
			set { _viewPitch = value; }
		}
		[XmlIgnore]
		public bool ViewPitchSpecified
		{
			get { return _viewPitch != null; }
			set { if (value == (_viewPitch == null)) _viewPitch = value ? this.ViewPitch : (float?)null; }
		}
		private bool ShouldSerializeViewPitch() { return ViewPitchSpecified; }
		private void ResetViewPitch() { ViewPitchSpecified = false; }
	
		private float? _moveYaw;
		/// <summary>
		/// Field 10 gives tag 85. Field 11 is not declared, so a value a peer sends under 11 is not
		/// lost but kept in the extension store.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(10, IsRequired = false, Name=@"moveYaw", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		public float MoveYaw
		{
			get { return _moveYaw ?? default(float); }
			set { _moveYaw = value; }
		}
		[XmlIgnore]
		public bool MoveYawSpecified
		{
			get { return _moveYaw != null; }
			set { if (value == (_moveYaw == null)) _moveYaw = value ? this.MoveYaw : (float?)null; }
		}
		private bool ShouldSerializeMoveYaw() { return MoveYawSpecified; }
		private void ResetMoveYaw() { MoveYawSpecified = false; }
	
		private int? _legsAnim;
		/// <summary>
		/// Field 12 gives tag 96. The animation members take any int and no bounds are checked, so
		/// a reader gets whatever number was sent.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(12, IsRequired = false, Name=@"legsAnim", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int LegsAnim
		{
			get { return _legsAnim ?? default(int); }
			set { _legsAnim = value; }
		}
		[XmlIgnore]
		public bool LegsAnimSpecified
		{
			get { return _legsAnim != null; }
			set { if (value == (_legsAnim == null)) _legsAnim = value ? this.LegsAnim : (int?)null; }
		}
		private bool ShouldSerializeLegsAnim() { return LegsAnimSpecified; }
		private void ResetLegsAnim() { LegsAnimSpecified = false; }
	
		private int? _torsoAnim;
		/// <summary>
		/// Field 13 gives tag 104, so a TorsoAnim from 0 to 127 costs two bytes in all.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(13, IsRequired = false, Name=@"torsoAnim", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int TorsoAnim
		{
			get { return _torsoAnim ?? default(int); }
			set { _torsoAnim = value; }
		}
		[XmlIgnore]
		public bool TorsoAnimSpecified
		{
			get { return _torsoAnim != null; }
			set { if (value == (_torsoAnim == null)) _torsoAnim = value ? this.TorsoAnim : (int?)null; }
		}
		private bool ShouldSerializeTorsoAnim() { return TorsoAnimSpecified; }
		private void ResetTorsoAnim() { TorsoAnimSpecified = false; }
	
		private int? _viewAnim;
		/// <summary>
		/// Field 14 gives tag 112. ViewAnim and LeftViewAnim have separate fields and presence
		/// flags, and setting one leaves the other alone.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(14, IsRequired = false, Name=@"viewAnim", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int ViewAnim
		{
			get { return _viewAnim ?? default(int); }
			set { _viewAnim = value; }
		}
		[XmlIgnore]
		public bool ViewAnimSpecified
		{
			get { return _viewAnim != null; }
			set { if (value == (_viewAnim == null)) _viewAnim = value ? this.ViewAnim : (int?)null; }
		}
		private bool ShouldSerializeViewAnim() { return ViewAnimSpecified; }
		private void ResetViewAnim() { ViewAnimSpecified = false; }
	
		private int? _renderTime;
		/// <summary>
		/// Field 15 gives tag 120, the last field number that fits a one-byte tag.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(15, IsRequired = false, Name=@"renderTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int RenderTime
		{
			get { return _renderTime ?? default(int); }
			set { _renderTime = value; }
		}
		[XmlIgnore]
		public bool RenderTimeSpecified
		{
			get { return _renderTime != null; }
			set { if (value == (_renderTime == null)) _renderTime = value ? this.RenderTime : (int?)null; }
		}
		private bool ShouldSerializeRenderTime() { return RenderTimeSpecified; }
		private void ResetRenderTime() { RenderTimeSpecified = false; }
	
		/// <summary>
		/// The long keeps the full 64-bit range. A negative value also costs ten bytes under
		/// TwosComplement.
		/// </summary>
		private long? _characterId;
		/// <summary>
		/// Field 16 gives tag 128, written as 0x80 0x01. A CharacterId of 2^40 needs six value
		/// bytes, eight with the tag, and long.MaxValue needs nine value bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(16, IsRequired = false, Name=@"characterId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long CharacterId
		{
			get { return _characterId ?? default(long); }
			set { _characterId = value; }
		}
		[XmlIgnore]
		public bool CharacterIdSpecified
		{
			get { return _characterId != null; }
			set { if (value == (_characterId == null)) _characterId = value ? this.CharacterId : (long?)null; }
		}
		private bool ShouldSerializeCharacterId() { return CharacterIdSpecified; }
		private void ResetCharacterId() { CharacterIdSpecified = false; }
	
		private int? _leftViewAnim;
		/// <summary>
		/// Field 17 gives tag 136, which takes two bytes, so even a LeftViewAnim of 0 costs three
		/// bytes once present.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(17, IsRequired = false, Name=@"leftViewAnim", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int LeftViewAnim
		{
			get { return _leftViewAnim ?? default(int); }
			set { _leftViewAnim = value; }
		}
		[XmlIgnore]
		public bool LeftViewAnimSpecified
		{
			get { return _leftViewAnim != null; }
			set { if (value == (_leftViewAnim == null)) _leftViewAnim = value ? this.LeftViewAnim : (int?)null; }
		}
		private bool ShouldSerializeLeftViewAnim() { return LeftViewAnimSpecified; }
		private void ResetLeftViewAnim() { LeftViewAnimSpecified = false; }
	
		private int? _leftViewAnimationTimer;
		/// <summary>
		/// Field 19 gives tag 152. A timer above 127 needs a second value byte, so a value of 1000
		/// costs four bytes here.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(19, IsRequired = false, Name=@"leftViewAnimationTimer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int LeftViewAnimationTimer
		{
			get { return _leftViewAnimationTimer ?? default(int); }
			set { _leftViewAnimationTimer = value; }
		}
		[XmlIgnore]
		public bool LeftViewAnimationTimerSpecified
		{
			get { return _leftViewAnimationTimer != null; }
			set { if (value == (_leftViewAnimationTimer == null)) _leftViewAnimationTimer = value ? this.LeftViewAnimationTimer : (int?)null; }
		}
		private bool ShouldSerializeLeftViewAnimationTimer() { return LeftViewAnimationTimerSpecified; }
		private void ResetLeftViewAnimationTimer() { LeftViewAnimationTimerSpecified = false; }
	
		private float? _otherHeadEnlarge;
		/// <summary>
		/// Field 20 gives fixed32 tag 165, two bytes, so a present OtherHeadEnlarge costs six
		/// bytes, one more than the floats in fields 3 to 10.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(20, IsRequired = false, Name=@"otherHeadEnlarge", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		public float OtherHeadEnlarge
		{
			get { return _otherHeadEnlarge ?? default(float); }
			set { _otherHeadEnlarge = value; }
		}
		[XmlIgnore]
		public bool OtherHeadEnlargeSpecified
		{
			get { return _otherHeadEnlarge != null; }
			set { if (value == (_otherHeadEnlarge == null)) _otherHeadEnlarge = value ? this.OtherHeadEnlarge : (float?)null; }
		}
		private bool ShouldSerializeOtherHeadEnlarge() { return OtherHeadEnlargeSpecified; }
		private void ResetOtherHeadEnlarge() { OtherHeadEnlargeSpecified = false; }
	
		/// <summary>
		/// A string is a reference, so null alone marks it unset and no nullable wrapper is needed.
		/// The same holds for the other string members.
		/// </summary>
		private string _playerName;
		/// <summary>
		/// Field numbers jump to 101 here. Numbers from 16 up take two bytes of tag on the wire
		/// instead of one, so frequently sent fields sit in the low range.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(101, IsRequired = false, Name=@"playerName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string PlayerName
		{
			// An unset string reads as an empty string. An empty string that was assigned
			// explicitly still counts as set and is written as a zero-length field, so "" and
			// unset are distinct on the wire only through PlayerNameSpecified.
			get { return _playerName ?? ""; }
			// Assigning null clears the field, the same as setting PlayerNameSpecified to false,
			// so the member is then omitted.
			set { _playerName = value; }
		}
		[XmlIgnore]
		public bool PlayerNameSpecified
		{
			get { return _playerName != null; }
			// When turned on with no value present, the name is set to "" through the getter, and
			// that empty string is then serialized.
			set { if (value == (_playerName == null)) _playerName = value ? this.PlayerName : (string)null; }
		}
		/// <summary>
		/// When written, a five-letter ASCII name costs two tag bytes (810 as 0xAA 0x06), one
		/// length byte and five data bytes, eight in all. An assigned empty name costs three.
		/// </summary>
		private bool ShouldSerializePlayerName() { return PlayerNameSpecified; }
		private void ResetPlayerName() { PlayerNameSpecified = false; }
	
		private string _career;
		/// <summary>
		/// Field 102 gives tag 818. The length prefix counts UTF-8 bytes, not characters, so four
		/// characters that each take three bytes give a length of 12.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(102, IsRequired = false, Name=@"career", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string Career
		{
			get { return _career ?? ""; }
			set { _career = value; }
		}
		[XmlIgnore]
		public bool CareerSpecified
		{
			get { return _career != null; }
			set { if (value == (_career == null)) _career = value ? this.Career : (string)null; }
		}
		private bool ShouldSerializeCareer() { return CareerSpecified; }
		private void ResetCareer() { CareerSpecified = false; }
	
		private int? _invincibleTime;
		/// <summary>
		/// Field 103 gives tag 824. InvincibleTime is a separate int with no link to IsDead or to
		/// any timer member, and each is set and checked by itself.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(103, IsRequired = false, Name=@"invincibleTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int InvincibleTime
		{
			get { return _invincibleTime ?? default(int); }
			set { _invincibleTime = value; }
		}
		[XmlIgnore]
		public bool InvincibleTimeSpecified
		{
			get { return _invincibleTime != null; }
			set { if (value == (_invincibleTime == null)) _invincibleTime = value ? this.InvincibleTime : (int?)null; }
		}
		private bool ShouldSerializeInvincibleTime() { return InvincibleTimeSpecified; }
		private void ResetInvincibleTime() { InvincibleTimeSpecified = false; }
	
		private int? _currentWeapon;
		/// <summary>
		/// Field 104 gives tag 832. CurrentWeapon, CurrentWeaponName, CurrentWeaponIndex,
		/// CurrentWeaponSubType and CurrentWeaponLevel are independent members, and nothing here
		/// keeps them consistent.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(104, IsRequired = false, Name=@"currentWeapon", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int CurrentWeapon
		{
			get { return _currentWeapon ?? default(int); }
			set { _currentWeapon = value; }
		}
		[XmlIgnore]
		public bool CurrentWeaponSpecified
		{
			get { return _currentWeapon != null; }
			set { if (value == (_currentWeapon == null)) _currentWeapon = value ? this.CurrentWeapon : (int?)null; }
		}
		private bool ShouldSerializeCurrentWeapon() { return CurrentWeaponSpecified; }
		private void ResetCurrentWeapon() { CurrentWeaponSpecified = false; }
	
		private string _currentWeaponName;
		/// <summary>
		/// Field 105 gives tag 842. Setting CurrentWeapon does not fill this name, so a message may
		/// carry either, both or neither.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(105, IsRequired = false, Name=@"currentWeaponName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string CurrentWeaponName
		{
			get { return _currentWeaponName ?? ""; }
			set { _currentWeaponName = value; }
		}
		[XmlIgnore]
		public bool CurrentWeaponNameSpecified
		{
			get { return _currentWeaponName != null; }
			set { if (value == (_currentWeaponName == null)) _currentWeaponName = value ? this.CurrentWeaponName : (string)null; }
		}
		private bool ShouldSerializeCurrentWeaponName() { return CurrentWeaponNameSpecified; }
		private void ResetCurrentWeaponName() { CurrentWeaponNameSpecified = false; }
	
		private string _currentHandName;
		/// <summary>
		/// Field 106 gives tag 850. As with the other strings, null here means the field is omitted
		/// on write.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(106, IsRequired = false, Name=@"currentHandName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string CurrentHandName
		{
			get { return _currentHandName ?? ""; }
			set { _currentHandName = value; }
		}
		[XmlIgnore]
		public bool CurrentHandNameSpecified
		{
			get { return _currentHandName != null; }
			set { if (value == (_currentHandName == null)) _currentHandName = value ? this.CurrentHandName : (string)null; }
		}
		private bool ShouldSerializeCurrentHandName() { return CurrentHandNameSpecified; }
		private void ResetCurrentHandName() { CurrentHandNameSpecified = false; }
	
		private int? _fov;
		/// <summary>
		/// Field 107 gives tag 856. A Fov of 90 fits one varint byte, so it costs three bytes with
		/// its two-byte tag.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(107, IsRequired = false, Name=@"fov", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Fov
		{
			get { return _fov ?? default(int); }
			set { _fov = value; }
		}
		[XmlIgnore]
		public bool FovSpecified
		{
			get { return _fov != null; }
			set { if (value == (_fov == null)) _fov = value ? this.Fov : (int?)null; }
		}
		private bool ShouldSerializeFov() { return FovSpecified; }
		private void ResetFov() { FovSpecified = false; }
	
		private int? _lastFov;
		/// <summary>
		/// Field 108 gives tag 864. Setting Fov never copies the old value into LastFov; each is
		/// assigned separately.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(108, IsRequired = false, Name=@"lastFov", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int LastFov
		{
			get { return _lastFov ?? default(int); }
			set { _lastFov = value; }
		}
		[XmlIgnore]
		public bool LastFovSpecified
		{
			get { return _lastFov != null; }
			set { if (value == (_lastFov == null)) _lastFov = value ? this.LastFov : (int?)null; }
		}
		private bool ShouldSerializeLastFov() { return LastFovSpecified; }
		private void ResetLastFov() { LastFovSpecified = false; }
	
		private bool? _resumeZoom;
		/// <summary>
		/// A bool is written as a varint of 0 or 1. An unset flag reads as false, so false sent and
		/// nothing sent differ only through ResumeZoomSpecified.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(109, IsRequired = false, Name=@"resumeZoom", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool ResumeZoom
		{
			get { return _resumeZoom ?? default(bool); }
			set { _resumeZoom = value; }
		}
		[XmlIgnore]
		public bool ResumeZoomSpecified
		{
			get { return _resumeZoom != null; }
			// Turning the flag on with nothing stored sets ResumeZoom to false. That present false
			// is then written as three bytes, two of tag 872 and one of value.
			set { if (value == (_resumeZoom == null)) _resumeZoom = value ? this.ResumeZoom : (bool?)null; }
		}
		private bool ShouldSerializeResumeZoom() { return ResumeZoomSpecified; }
		private void ResetResumeZoom() { ResumeZoomSpecified = false; }
	
		private int? _legsAnimationTimer;
		/// <summary>
		/// Field 118 gives tag 944, two bytes. LegsAnim and LegsAnimationTimer are separate fields
		/// that are set independently.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(118, IsRequired = false, Name=@"legsAnimationTimer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int LegsAnimationTimer
		{
			get { return _legsAnimationTimer ?? default(int); }
			set { _legsAnimationTimer = value; }
		}
		[XmlIgnore]
		public bool LegsAnimationTimerSpecified
		{
			get { return _legsAnimationTimer != null; }
			set { if (value == (_legsAnimationTimer == null)) _legsAnimationTimer = value ? this.LegsAnimationTimer : (int?)null; }
		}
		private bool ShouldSerializeLegsAnimationTimer() { return LegsAnimationTimerSpecified; }
		private void ResetLegsAnimationTimer() { LegsAnimationTimerSpecified = false; }
	
		private int? _torsoAnimationTimer;
		/// <summary>
		/// Field 119 gives tag 952. A negative timer value costs twelve bytes in all: two of tag
		/// and ten of sign-extended varint.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(119, IsRequired = false, Name=@"torsoAnimationTimer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int TorsoAnimationTimer
		{
			get { return _torsoAnimationTimer ?? default(int); }
			set { _torsoAnimationTimer = value; }
		}
		[XmlIgnore]
		public bool TorsoAnimationTimerSpecified
		{
			get { return _torsoAnimationTimer != null; }
			set { if (value == (_torsoAnimationTimer == null)) _torsoAnimationTimer = value ? this.TorsoAnimationTimer : (int?)null; }
		}
		private bool ShouldSerializeTorsoAnimationTimer() { return TorsoAnimationTimerSpecified; }
		private void ResetTorsoAnimationTimer() { TorsoAnimationTimerSpecified = false; }
	
		private int? _viewAnimationTimer;
		/// <summary>
		/// Field 120 gives tag 960. ViewAnimationTimer is distinct from LeftViewAnimationTimer at
		/// field 19, and neither updates the other.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(120, IsRequired = false, Name=@"viewAnimationTimer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int ViewAnimationTimer
		{
			get { return _viewAnimationTimer ?? default(int); }
			set { _viewAnimationTimer = value; }
		}
		[XmlIgnore]
		public bool ViewAnimationTimerSpecified
		{
			get { return _viewAnimationTimer != null; }
			set { if (value == (_viewAnimationTimer == null)) _viewAnimationTimer = value ? this.ViewAnimationTimer : (int?)null; }
		}
		private bool ShouldSerializeViewAnimationTimer() { return ViewAnimationTimerSpecified; }
		private void ResetViewAnimationTimer() { ViewAnimationTimerSpecified = false; }
	
		private bool? _isDead;
		/// <summary>
		/// Field 123 gives tag 984. A present IsDead costs three bytes, two of tag and one of 0x00
		/// or 0x01, whether it is true or false.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(123, IsRequired = false, Name=@"isDead", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool IsDead
		{
			get { return _isDead ?? default(bool); }
			set { _isDead = value; }
		}
		[XmlIgnore]
		public bool IsDeadSpecified
		{
			get { return _isDead != null; }
			// IsDeadSpecified = false on a stored true drops it, and IsDead then reads false, the
			// same as when it was never sent.
			set { if (value == (_isDead == null)) _isDead = value ? this.IsDead : (bool?)null; }
		}
		private bool ShouldSerializeIsDead() { return IsDeadSpecified; }
		private void ResetIsDead() { IsDeadSpecified = false; }
	
		private int? _deadTimer;
		/// <summary>
		/// Field 124 gives tag 992. DeadTimer keeps its value when IsDead changes; clearing it
		/// needs DeadTimerSpecified = false.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(124, IsRequired = false, Name=@"deadTimer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int DeadTimer
		{
			get { return _deadTimer ?? default(int); }
			set { _deadTimer = value; }
		}
		[XmlIgnore]
		public bool DeadTimerSpecified
		{
			get { return _deadTimer != null; }
			set { if (value == (_deadTimer == null)) _deadTimer = value ? this.DeadTimer : (int?)null; }
		}
		private bool ShouldSerializeDeadTimer() { return DeadTimerSpecified; }
		private void ResetDeadTimer() { DeadTimerSpecified = false; }
	
		private bool? _moving;
		/// <summary>
		/// Field 125 gives tag 1000. Moving is independent of Velocity and Velocity2D, so a message
		/// can carry Moving as false alongside a nonzero velocity.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(125, IsRequired = false, Name=@"moving", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool Moving
		{
			get { return _moving ?? default(bool); }
			set { _moving = value; }
		}
		[XmlIgnore]
		public bool MovingSpecified
		{
			get { return _moving != null; }
			set { if (value == (_moving == null)) _moving = value ? this.Moving : (bool?)null; }
		}
		private bool ShouldSerializeMoving() { return MovingSpecified; }
		private void ResetMoving() { MovingSpecified = false; }
	
		/// <summary>
		/// The list is created once and exposed without a setter. protobuf-net adds decoded items
		/// to this existing instance, so reading into an object that already holds events appends
		/// to them rather than replacing them. An empty list writes nothing, and the list is never
		/// null.
		/// </summary>
		private readonly List<int> _events = new List<int>();
		/// <summary>
		/// Has no IsRequired or Specified pair: presence is simply whether the list has items.
		/// Without IsPacked each element is written with its own tag, so a repeated field is stored
		/// as one entry per event.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(126, Name=@"events", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public List<int> Events
		{
			// The live list is returned, so callers Add, Remove or Clear on it directly. Each
			// element gets tag 1008, written 0xF0 0x07, so events 5 and 7 cost 2 + 1 + 2 + 1 = 6
			// bytes, and a negative element costs 12.
			get { return _events; }
		}
	
		private int? _hp;
		/// <summary>
		/// Field 127 gives tag 1016. Hp 100 costs three bytes, while Hp -1 costs twelve, because a
		/// negative int is sign-extended to ten varint bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(127, IsRequired = false, Name=@"hp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Hp
		{
			get { return _hp ?? default(int); }
			set { _hp = value; }
		}
		[XmlIgnore]
		public bool HpSpecified
		{
			get { return _hp != null; }
			// Turning HpSpecified on from unset stores Hp 0, so a reader then receives a present 0
			// rather than no value.
			set { if (value == (_hp == null)) _hp = value ? this.Hp : (int?)null; }
		}
		private bool ShouldSerializeHp() { return HpSpecified; }
		private void ResetHp() { HpSpecified = false; }
	
		/// <summary>
		/// Sub-message members are reference types, so null means unset and no Specified flag is
		/// needed. DefaultValue(null) lets protobuf-net skip writing it while null.
		/// </summary>
		private Vector3DData _velocity = null;
		/// <summary>
		/// Field 128 gives tag 1026, followed by a varint length and the nested bytes. A non-null
		/// but empty Vector3DData is still written as tag plus a zero length, three bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(128, IsRequired = false, Name=@"velocity", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public Vector3DData Velocity
		{
			// Returns null when unset, unlike the scalar getters that substitute a default.
			// Callers must check for null before reading components.
			get { return _velocity; }
			// The reference is stored, not copied, so later changes to the same Vector3DData
			// object show up here, and one object assigned to two players is shared by both.
			set { _velocity = value; }
		}
	
		private int? _groundEntityNum;
		/// <summary>
		/// Field 129 gives tag 1032. GroundEntityNum and OnGround are separate members; nothing
		/// here derives one from the other, so a message can carry one without the other.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(129, IsRequired = false, Name=@"groundEntityNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int GroundEntityNum
		{
			get { return _groundEntityNum ?? default(int); }
			set { _groundEntityNum = value; }
		}
		[XmlIgnore]
		public bool GroundEntityNumSpecified
		{
			get { return _groundEntityNum != null; }
			set { if (value == (_groundEntityNum == null)) _groundEntityNum = value ? this.GroundEntityNum : (int?)null; }
		}
		private bool ShouldSerializeGroundEntityNum() { return GroundEntityNumSpecified; }
		private void ResetGroundEntityNum() { GroundEntityNumSpecified = false; }
	
		private bool? _onGround;
		/// <summary>
		/// Field 131 gives tag 1048. A present OnGround costs three bytes, and an absent one reads
		/// false.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(131, IsRequired = false, Name=@"onGround", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool OnGround
		{
			get { return _onGround ?? default(bool); }
			set { _onGround = value; }
		}
		[XmlIgnore]
		public bool OnGroundSpecified
		{
			get { return _onGround != null; }
			set { if (value == (_onGround == null)) _onGround = value ? this.OnGround : (bool?)null; }
		}
		private bool ShouldSerializeOnGround() { return OnGroundSpecified; }
		private void ResetOnGround() { OnGroundSpecified = false; }
	
		private bool? _beingHit;
		/// <summary>
		/// Field 132 gives tag 1056. BeingHit and BeingHitTime are set independently, so a true
		/// flag can arrive with BeingHitTime absent and reading as 0.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(132, IsRequired = false, Name=@"beingHit", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool BeingHit
		{
			get { return _beingHit ?? default(bool); }
			set { _beingHit = value; }
		}
		[XmlIgnore]
		public bool BeingHitSpecified
		{
			get { return _beingHit != null; }
			set { if (value == (_beingHit == null)) _beingHit = value ? this.BeingHit : (bool?)null; }
		}
		private bool ShouldSerializeBeingHit() { return BeingHitSpecified; }
		private void ResetBeingHit() { BeingHitSpecified = false; }
	
		private int? _beingHitTime;
		/// <summary>
		/// Field 133 gives tag 1064. A BeingHitTime of 5000 needs two value bytes, four in all.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(133, IsRequired = false, Name=@"beingHitTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int BeingHitTime
		{
			get { return _beingHitTime ?? default(int); }
			set { _beingHitTime = value; }
		}
		[XmlIgnore]
		public bool BeingHitTimeSpecified
		{
			get { return _beingHitTime != null; }
			set { if (value == (_beingHitTime == null)) _beingHitTime = value ? this.BeingHitTime : (int?)null; }
		}
		private bool ShouldSerializeBeingHitTime() { return BeingHitTimeSpecified; }
		private void ResetBeingHitTime() { BeingHitTimeSpecified = false; }

		/// <summary>
		/// The punch angles are FixedSize floats. Field 134 gives tag 1077, so each present angle
		/// costs six bytes.
		/// </summary>
		private float? _punchYaw;
		[ProtoMember(134, IsRequired = false, Name=@"punchYaw", DataFormat = DataFormat.FixedSize)]
		public float PunchYaw
		{
			get { return _punchYaw ?? default(float); }
			set { _punchYaw = value; }
		}
		[XmlIgnore]
		public bool PunchYawSpecified
		{
			get { return _punchYaw != null; }
			set { if (value == (_punchYaw == null)) _punchYaw = value ? this.PunchYaw : (float?)null; }
		}
		private bool ShouldSerializePunchYaw() { return PunchYawSpecified; }
		private void ResetPunchYaw() { PunchYawSpecified = false; }
	
		private float? _punchPitch;
		/// <summary>
		/// Field 135 gives tag 1085. Each punch axis has its own presence flag, so PunchPitch may
		/// be sent alone.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(135, IsRequired = false, Name=@"punchPitch", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		public float PunchPitch
		{
			get { return _punchPitch ?? default(float); }
			set { _punchPitch = value; }
		}
		[XmlIgnore]
		public bool PunchPitchSpecified
		{
			get { return _punchPitch != null; }
			set { if (value == (_punchPitch == null)) _punchPitch = value ? this.PunchPitch : (float?)null; }
		}
		private bool ShouldSerializePunchPitch() { return PunchPitchSpecified; }
		private void ResetPunchPitch() { PunchPitchSpecified = false; }
	
		private float? _punchRoll;
		/// <summary>
		/// Field 136 gives tag 1093. Sending all three punch angles costs eighteen bytes, and
		/// sending none costs nothing.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(136, IsRequired = false, Name=@"punchRoll", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		public float PunchRoll
		{
			get { return _punchRoll ?? default(float); }
			set { _punchRoll = value; }
		}
		[XmlIgnore]
		public bool PunchRollSpecified
		{
			get { return _punchRoll != null; }
			set { if (value == (_punchRoll == null)) _punchRoll = value ? this.PunchRoll : (float?)null; }
		}
		private bool ShouldSerializePunchRoll() { return PunchRollSpecified; }
		private void ResetPunchRoll() { PunchRollSpecified = false; }

		/// <summary>
		/// Field 137 gives tag 1101, so a present ViewHeight always costs six bytes, even at 0f.
		/// </summary>
		private float? _viewHeight;
		[ProtoMember(137, IsRequired = false, Name=@"viewHeight", DataFormat = DataFormat.FixedSize)]
		public float ViewHeight
		{
			get { return _viewHeight ?? default(float); }
			set { _viewHeight = value; }
		}
		[XmlIgnore]
		public bool ViewHeightSpecified
		{
			get { return _viewHeight != null; }
			set { if (value == (_viewHeight == null)) _viewHeight = value ? this.ViewHeight : (float?)null; }
		}
		private bool ShouldSerializeViewHeight() { return ViewHeightSpecified; }
		private void ResetViewHeight() { ViewHeightSpecified = false; }
	
		private int? _team;
		/// <summary>
		/// Field 138 gives tag 1104. Team and TeamId at 158 are separate members with separate
		/// presence, and nothing here keeps them equal.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(138, IsRequired = false, Name=@"team", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Team
		{
			get { return _team ?? default(int); }
			set { _team = value; }
		}
		[XmlIgnore]
		public bool TeamSpecified
		{
			get { return _team != null; }
			set { if (value == (_team == null)) _team = value ? this.Team : (int?)null; }
		}
		private bool ShouldSerializeTeam() { return TeamSpecified; }
		private void ResetTeam() { TeamSpecified = false; }
	
		private int? _duckState;
		/// <summary>
		/// Field 139 gives tag 1112. DuckState holds any int, and no set of allowed values is
		/// enforced here.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(139, IsRequired = false, Name=@"duckState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int DuckState
		{
			get { return _duckState ?? default(int); }
			set { _duckState = value; }
		}
		[XmlIgnore]
		public bool DuckStateSpecified
		{
			get { return _duckState != null; }
			set { if (value == (_duckState == null)) _duckState = value ? this.DuckState : (int?)null; }
		}
		private bool ShouldSerializeDuckState() { return DuckStateSpecified; }
		private void ResetDuckState() { DuckStateSpecified = false; }
	
		private int? _duckTime;
		/// <summary>
		/// Field 140 gives tag 1120. A DuckTime of 0 that was assigned is still written and costs
		/// three bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(140, IsRequired = false, Name=@"duckTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int DuckTime
		{
			get { return _duckTime ?? default(int); }
			set { _duckTime = value; }
		}
		[XmlIgnore]
		public bool DuckTimeSpecified
		{
			get { return _duckTime != null; }
			set { if (value == (_duckTime == null)) _duckTime = value ? this.DuckTime : (int?)null; }
		}
		private bool ShouldSerializeDuckTime() { return DuckTimeSpecified; }
		private void ResetDuckTime() { DuckTimeSpecified = false; }

		/// <summary>
		/// Field 141 gives tag 1133. No clamping happens here, so a negative or very large Stamina
		/// is sent as set.
		/// </summary>
		private float? _stamina;
		[ProtoMember(141, IsRequired = false, Name=@"stamina", DataFormat = DataFormat.FixedSize)]
		public float Stamina
		{
			get { return _stamina ?? default(float); }
			set { _stamina = value; }
		}
		[XmlIgnore]
		public bool StaminaSpecified
		{
			get { return _stamina != null; }
			set { if (value == (_stamina == null)) _stamina = value ? this.Stamina : (float?)null; }
		}
		private bool ShouldSerializeStamina() { return StaminaSpecified; }
		private void ResetStamina() { StaminaSpecified = false; }
	
		private int? _torsoAnimStartTime;
		/// <summary>
		/// Field 142 gives tag 1136. TorsoAnimStartTime is separate from TorsoAnimationTimer at
		/// 119, and setting one leaves the other untouched.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(142, IsRequired = false, Name=@"torsoAnimStartTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int TorsoAnimStartTime
		{
			get { return _torsoAnimStartTime ?? default(int); }
			set { _torsoAnimStartTime = value; }
		}
		[XmlIgnore]
		public bool TorsoAnimStartTimeSpecified
		{
			get { return _torsoAnimStartTime != null; }
			set { if (value == (_torsoAnimStartTime == null)) _torsoAnimStartTime = value ? this.TorsoAnimStartTime : (int?)null; }
		}
		private bool ShouldSerializeTorsoAnimStartTime() { return TorsoAnimStartTimeSpecified; }
		private void ResetTorsoAnimStartTime() { TorsoAnimStartTimeSpecified = false; }
	
		private int? _legsSpeedAnimTime;
		/// <summary>
		/// Field 143 gives tag 1144. LegsSpeedAnimTime is stored as given and has no link to
		/// LegsAnim.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(143, IsRequired = false, Name=@"legsSpeedAnimTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int LegsSpeedAnimTime
		{
			get { return _legsSpeedAnimTime ?? default(int); }
			set { _legsSpeedAnimTime = value; }
		}
		[XmlIgnore]
		public bool LegsSpeedAnimTimeSpecified
		{
			get { return _legsSpeedAnimTime != null; }
			set { if (value == (_legsSpeedAnimTime == null)) _legsSpeedAnimTime = value ? this.LegsSpeedAnimTime : (int?)null; }
		}
		private bool ShouldSerializeLegsSpeedAnimTime() { return LegsSpeedAnimTimeSpecified; }
		private void ResetLegsSpeedAnimTime() { LegsSpeedAnimTimeSpecified = false; }
	
		private int? _currentBagId;
		/// <summary>
		/// Field 144 gives tag 1152. CurrentBagId and CanChangeBag are independent, so a bag id can
		/// be sent while CanChangeBag is absent and reads false.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(144, IsRequired = false, Name=@"currentBagId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int CurrentBagId
		{
			get { return _currentBagId ?? default(int); }
			set { _currentBagId = value; }
		}
		[XmlIgnore]
		public bool CurrentBagIdSpecified
		{
			get { return _currentBagId != null; }
			set { if (value == (_currentBagId == null)) _currentBagId = value ? this.CurrentBagId : (int?)null; }
		}
		private bool ShouldSerializeCurrentBagId() { return CurrentBagIdSpecified; }
		private void ResetCurrentBagId() { CurrentBagIdSpecified = false; }
	
		private bool? _canChangeBag;
		/// <summary>
		/// Field 145 gives tag 1160. A present CanChangeBag costs three bytes whichever value it
		/// holds.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(145, IsRequired = false, Name=@"canChangeBag", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool CanChangeBag
		{
			get { return _canChangeBag ?? default(bool); }
			set { _canChangeBag = value; }
		}
		[XmlIgnore]
		public bool CanChangeBagSpecified
		{
			get { return _canChangeBag != null; }
			set { if (value == (_canChangeBag == null)) _canChangeBag = value ? this.CanChangeBag : (bool?)null; }
		}
		private bool ShouldSerializeCanChangeBag() { return CanChangeBagSpecified; }
		private void ResetCanChangeBag() { CanChangeBagSpecified = false; }
	
		private int? _decayTime;
		/// <summary>
		/// Field 146 gives tag 1168. A DecayTime of 60000 needs three value bytes, five in all.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(146, IsRequired = false, Name=@"decayTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int DecayTime
		{
			get { return _decayTime ?? default(int); }
			set { _decayTime = value; }
		}
		[XmlIgnore]
		public bool DecayTimeSpecified
		{
			get { return _decayTime != null; }
			set { if (value == (_decayTime == null)) _decayTime = value ? this.DecayTime : (int?)null; }
		}
		private bool ShouldSerializeDecayTime() { return DecayTimeSpecified; }
		private void ResetDecayTime() { DecayTimeSpecified = false; }
	
		private bool? _hasC4;
		/// <summary>
		/// Field 147 gives tag 1176. HasC4 and C4Flag at 154 are separate flags with separate
		/// presence, and nothing here ties one to the other.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(147, IsRequired = false, Name=@"hasC4", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool HasC4
		{
			get { return _hasC4 ?? default(bool); }
			set { _hasC4 = value; }
		}
		[XmlIgnore]
		public bool HasC4Specified
		{
			get { return _hasC4 != null; }
			set { if (value == (_hasC4 == null)) _hasC4 = value ? this.HasC4 : (bool?)null; }
		}
		private bool ShouldSerializeHasC4() { return HasC4Specified; }
		private void ResetHasC4() { HasC4Specified = false; }
	
		private int? _playerStateFlag;
		/// <summary>
		/// Field 150 gives tag 1200. The whole int is sent as one varint, so a value with bit 31
		/// set is negative and costs ten value bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(150, IsRequired = false, Name=@"playerStateFlag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int PlayerStateFlag
		{
			get { return _playerStateFlag ?? default(int); }
			set { _playerStateFlag = value; }
		}
		[XmlIgnore]
		public bool PlayerStateFlagSpecified
		{
			get { return _playerStateFlag != null; }
			set { if (value == (_playerStateFlag == null)) _playerStateFlag = value ? this.PlayerStateFlag : (int?)null; }
		}
		private bool ShouldSerializePlayerStateFlag() { return PlayerStateFlagSpecified; }
		private void ResetPlayerStateFlag() { PlayerStateFlagSpecified = false; }
	
		private int? _velocity2D;
		/// <summary>
		/// Stored as an int, not a float, so any fractional part is dropped by whoever fills it
		/// before sending.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(151, IsRequired = false, Name=@"velocity2D", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Velocity2D
		{
			get { return _velocity2D ?? default(int); }
			set { _velocity2D = value; }
		}
		[XmlIgnore]
		public bool Velocity2DSpecified
		{
			get { return _velocity2D != null; }
			set { if (value == (_velocity2D == null)) _velocity2D = value ? this.Velocity2D : (int?)null; }
		}
		private bool ShouldSerializeVelocity2D() { return Velocity2DSpecified; }
		private void ResetVelocity2D() { Velocity2DSpecified = false; }
	
		private bool? _armorHead;
		/// <summary>
		/// Field 152 gives tag 1216. ArmorHead and ArmorBody are two separate bools, each with its
		/// own presence.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(152, IsRequired = false, Name=@"armorHead", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool ArmorHead
		{
			get { return _armorHead ?? default(bool); }
			set { _armorHead = value; }
		}
		[XmlIgnore]
		public bool ArmorHeadSpecified
		{
			get { return _armorHead != null; }
			set { if (value == (_armorHead == null)) _armorHead = value ? this.ArmorHead : (bool?)null; }
		}
		private bool ShouldSerializeArmorHead() { return ArmorHeadSpecified; }
		private void ResetArmorHead() { ArmorHeadSpecified = false; }
	
		private bool? _armorBody;
		/// <summary>
		/// Field 153 gives tag 1224. A present ArmorBody costs three bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(153, IsRequired = false, Name=@"armorBody", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool ArmorBody
		{
			get { return _armorBody ?? default(bool); }
			set { _armorBody = value; }
		}
		[XmlIgnore]
		public bool ArmorBodySpecified
		{
			get { return _armorBody != null; }
			set { if (value == (_armorBody == null)) _armorBody = value ? this.ArmorBody : (bool?)null; }
		}
		private bool ShouldSerializeArmorBody() { return ArmorBodySpecified; }
		private void ResetArmorBody() { ArmorBodySpecified = false; }
	
		private bool? _c4Flag;
		/// <summary>
		/// Field 154 gives tag 1232. Like the other bools, it costs three bytes when present and
		/// nothing when absent.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(154, IsRequired = false, Name=@"c4Flag", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool C4Flag
		{
			get { return _c4Flag ?? default(bool); }
			set { _c4Flag = value; }
		}
		[XmlIgnore]
		public bool C4FlagSpecified
		{
			get { return _c4Flag != null; }
			set { if (value == (_c4Flag == null)) _c4Flag = value ? this.C4Flag : (bool?)null; }
		}
		private bool ShouldSerializeC4Flag() { return C4FlagSpecified; }
		private void ResetC4Flag() { C4FlagSpecified = false; }

		/// <summary>
		/// Field 156 gives tag 1248. MaxHp is not compared with Hp, so an Hp above MaxHp is stored
		/// and sent as set.
		/// </summary>
		private int? _maxHp;
		[ProtoMember(156, IsRequired = false, Name=@"maxHp", DataFormat = DataFormat.TwosComplement)]
		public int MaxHp
		{
			get { return _maxHp ?? default(int); }
			set { _maxHp = value; }
		}
		[XmlIgnore]
		public bool MaxHpSpecified
		{
			get { return _maxHp != null; }
			set { if (value == (_maxHp == null)) _maxHp = value ? this.MaxHp : (int?)null; }
		}
		private bool ShouldSerializeMaxHp() { return MaxHpSpecified; }
		private void ResetMaxHp() { MaxHpSpecified = false; }
	
		private bool? _biochemicalSerum;
		/// <summary>
		/// Field 157 gives tag 1256. An absent BiochemicalSerum reads false.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(157, IsRequired = false, Name=@"biochemicalSerum", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool BiochemicalSerum
		{
			get { return _biochemicalSerum ?? default(bool); }
			set { _biochemicalSerum = value; }
		}
		[XmlIgnore]
		public bool BiochemicalSerumSpecified
		{
			get { return _biochemicalSerum != null; }
			set { if (value == (_biochemicalSerum == null)) _biochemicalSerum = value ? this.BiochemicalSerum : (bool?)null; }
		}
		private bool ShouldSerializeBiochemicalSerum() { return BiochemicalSerumSpecified; }
		private void ResetBiochemicalSerum() { BiochemicalSerumSpecified = false; }
	
		private int? _teamId;
		/// <summary>
		/// Field 158 gives tag 1264. A TeamId of 0 that was assigned is written as three bytes,
		/// while an unset one is omitted.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(158, IsRequired = false, Name=@"teamId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int TeamId
		{
			get { return _teamId ?? default(int); }
			set { _teamId = value; }
		}
		[XmlIgnore]
		public bool TeamIdSpecified
		{
			get { return _teamId != null; }
			set { if (value == (_teamId == null)) _teamId = value ? this.TeamId : (int?)null; }
		}
		private bool ShouldSerializeTeamId() { return TeamIdSpecified; }
		private void ResetTeamId() { TeamIdSpecified = false; }
	
		private bool? _biochemicalMagazineFlag;
		/// <summary>
		/// Field 159 gives tag 1272. It is set and cleared independently of BiochemicalSerum.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(159, IsRequired = false, Name=@"biochemicalMagazineFlag", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool BiochemicalMagazineFlag
		{
			get { return _biochemicalMagazineFlag ?? default(bool); }
			set { _biochemicalMagazineFlag = value; }
		}
		[XmlIgnore]
		public bool BiochemicalMagazineFlagSpecified
		{
			get { return _biochemicalMagazineFlag != null; }
			set { if (value == (_biochemicalMagazineFlag == null)) _biochemicalMagazineFlag = value ? this.BiochemicalMagazineFlag : (bool?)null; }
		}
		private bool ShouldSerializeBiochemicalMagazineFlag() { return BiochemicalMagazineFlagSpecified; }
		private void ResetBiochemicalMagazineFlag() { BiochemicalMagazineFlagSpecified = false; }
	
		private string _backAccessory;
		/// <summary>
		/// Written as a length-prefixed UTF-8 string, as are the other string members.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(160, IsRequired = false, Name=@"backAccessory", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string BackAccessory
		{
			get { return _backAccessory ?? ""; }
			set { _backAccessory = value; }
		}
		[XmlIgnore]
		public bool BackAccessorySpecified
		{
			get { return _backAccessory != null; }
			// Turning the flag off drops the stored string; turning it on again stores "", not the
			// earlier text.
			set { if (value == (_backAccessory == null)) _backAccessory = value ? this.BackAccessory : (string)null; }
		}
		private bool ShouldSerializeBackAccessory() { return BackAccessorySpecified; }
		private void ResetBackAccessory() { BackAccessorySpecified = false; }
	
		private int? _currentWeaponIndex;
		/// <summary>
		/// Field 161 gives tag 1288. CurrentWeaponIndex is not checked against any list length
		/// here, so any int, negative ones included, is sent.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(161, IsRequired = false, Name=@"currentWeaponIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int CurrentWeaponIndex
		{
			get { return _currentWeaponIndex ?? default(int); }
			set { _currentWeaponIndex = value; }
		}
		[XmlIgnore]
		public bool CurrentWeaponIndexSpecified
		{
			get { return _currentWeaponIndex != null; }
			set { if (value == (_currentWeaponIndex == null)) _currentWeaponIndex = value ? this.CurrentWeaponIndex : (int?)null; }
		}
		private bool ShouldSerializeCurrentWeaponIndex() { return CurrentWeaponIndexSpecified; }
		private void ResetCurrentWeaponIndex() { CurrentWeaponIndexSpecified = false; }
	
		private int? _canReliveTime;
		/// <summary>
		/// Field 162 gives tag 1296. A CanReliveTime of 0 that was assigned is written, while an
		/// unset one is omitted.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(162, IsRequired = false, Name=@"canReliveTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int CanReliveTime
		{
			get { return _canReliveTime ?? default(int); }
			set { _canReliveTime = value; }
		}
		[XmlIgnore]
		public bool CanReliveTimeSpecified
		{
			get { return _canReliveTime != null; }
			set { if (value == (_canReliveTime == null)) _canReliveTime = value ? this.CanReliveTime : (int?)null; }
		}
		private bool ShouldSerializeCanReliveTime() { return CanReliveTimeSpecified; }
		private void ResetCanReliveTime() { CanReliveTimeSpecified = false; }
	
		private bool? _detectorFlag;
		/// <summary>
		/// Field 163 gives tag 1304. A present DetectorFlag costs three bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(163, IsRequired = false, Name=@"detectorFlag", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool DetectorFlag
		{
			get { return _detectorFlag ?? default(bool); }
			set { _detectorFlag = value; }
		}
		[XmlIgnore]
		public bool DetectorFlagSpecified
		{
			get { return _detectorFlag != null; }
			set { if (value == (_detectorFlag == null)) _detectorFlag = value ? this.DetectorFlag : (bool?)null; }
		}
		private bool ShouldSerializeDetectorFlag() { return DetectorFlagSpecified; }
		private void ResetDetectorFlag() { DetectorFlagSpecified = false; }

		/// <summary>
		/// Field 164 gives tag 1317. HeadEnlarge and OtherHeadEnlarge at field 20 are separate
		/// floats, and setting one does not change the other.
		/// </summary>
		private float? _headEnlarge;
		[ProtoMember(164, IsRequired = false, Name=@"headEnlarge", DataFormat = DataFormat.FixedSize)]
		public float HeadEnlarge
		{
			get { return _headEnlarge ?? default(float); }
			set { _headEnlarge = value; }
		}
		[XmlIgnore]
		public bool HeadEnlargeSpecified
		{
			get { return _headEnlarge != null; }
			set { if (value == (_headEnlarge == null)) _headEnlarge = value ? this.HeadEnlarge : (float?)null; }
		}
		private bool ShouldSerializeHeadEnlarge() { return HeadEnlargeSpecified; }
		private void ResetHeadEnlarge() { HeadEnlargeSpecified = false; }

		/// <summary>
		/// Field 165 gives tag 1325. An unset Scale reads as 0f, not 1f, so code that multiplies by
		/// it without checking ScaleSpecified gets zero.
		/// </summary>
		private float? _scale;
		[ProtoMember(165, IsRequired = false, Name=@"scale", DataFormat = DataFormat.FixedSize)]
		public float Scale
		{
			get { return _scale ?? default(float); }
			set { _scale = value; }
		}
		[XmlIgnore]
		public bool ScaleSpecified
		{
			get { return _scale != null; }
			// ScaleSpecified = true on an unset Scale stores 0f, which a reader then receives as
			// an explicit scale of zero.
			set { if (value == (_scale == null)) _scale = value ? this.Scale : (float?)null; }
		}
		private bool ShouldSerializeScale() { return ScaleSpecified; }
		private void ResetScale() { ScaleSpecified = false; }
	
		private bool? _isBot;
		/// <summary>
		/// Field 166 gives tag 1328. An absent IsBot reads false.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(166, IsRequired = false, Name=@"isBot", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool IsBot
		{
			get { return _isBot ?? default(bool); }
			set { _isBot = value; }
		}
		[XmlIgnore]
		public bool IsBotSpecified
		{
			get { return _isBot != null; }
			set { if (value == (_isBot == null)) _isBot = value ? this.IsBot : (bool?)null; }
		}
		private bool ShouldSerializeIsBot() { return IsBotSpecified; }
		private void ResetIsBot() { IsBotSpecified = false; }
	
		private bool? _isFreeze;
		/// <summary>
		/// Field 167 gives tag 1336. IsFreeze is separate from Moving and IsDead, and none of them
		/// changes the others.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(167, IsRequired = false, Name=@"isFreeze", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool IsFreeze
		{
			get { return _isFreeze ?? default(bool); }
			set { _isFreeze = value; }
		}
		[XmlIgnore]
		public bool IsFreezeSpecified
		{
			get { return _isFreeze != null; }
			set { if (value == (_isFreeze == null)) _isFreeze = value ? this.IsFreeze : (bool?)null; }
		}
		private bool ShouldSerializeIsFreeze() { return IsFreezeSpecified; }
		private void ResetIsFreeze() { IsFreezeSpecified = false; }
	
		private int? _currentWeaponSubType;
		/// <summary>
		/// Field 168 gives tag 1344. CurrentWeaponSubType takes any int, with no check against
		/// CurrentWeapon.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(168, IsRequired = false, Name=@"currentWeaponSubType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int CurrentWeaponSubType
		{
			get { return _currentWeaponSubType ?? default(int); }
			set { _currentWeaponSubType = value; }
		}
		[XmlIgnore]
		public bool CurrentWeaponSubTypeSpecified
		{
			get { return _currentWeaponSubType != null; }
			set { if (value == (_currentWeaponSubType == null)) _currentWeaponSubType = value ? this.CurrentWeaponSubType : (int?)null; }
		}
		private bool ShouldSerializeCurrentWeaponSubType() { return CurrentWeaponSubTypeSpecified; }
		private void ResetCurrentWeaponSubType() { CurrentWeaponSubTypeSpecified = false; }
	
		private int? _currentWeaponLevel;
		/// <summary>
		/// Field 169 gives tag 1352, the highest number in this contract. Any field number up to
		/// 2047 would still fit a two-byte tag.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(169, IsRequired = false, Name=@"currentWeaponLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int CurrentWeaponLevel
		{
			get { return _currentWeaponLevel ?? default(int); }
			set { _currentWeaponLevel = value; }
		}
		[XmlIgnore]
		public bool CurrentWeaponLevelSpecified
		{
			get { return _currentWeaponLevel != null; }
			set { if (value == (_currentWeaponLevel == null)) _currentWeaponLevel = value ? this.CurrentWeaponLevel : (int?)null; }
		}
		private bool ShouldSerializeCurrentWeaponLevel() { return CurrentWeaponLevelSpecified; }
		private void ResetCurrentWeaponLevel() { CurrentWeaponLevelSpecified = false; }
		
		/// <summary>
		/// Holds fields this class does not declare, for example members a newer peer adds. Keeping
		/// it means such fields survive a read and rewrite instead of being dropped.
		/// </summary>
		private IExtension extensionObject;
		/// <summary>
		/// Required by IExtensible. The helper creates the extension store lazily on first use when
		/// createIfMissing is true, and otherwise may return null.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
  
}
