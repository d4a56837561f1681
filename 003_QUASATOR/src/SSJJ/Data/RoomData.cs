/*
 * Describes a room as a protobuf-net message with one required integer tag and ten optional tags,
 * eight of them integers and two of them flags. Each optional member keeps a nullable backing
 * field, so an unset member stays distinct from 0 or false. For each one, the value property reads
 * the default when the member is unset, and the matching Specified property reports or toggles
 * presence. ShouldSerialize and Reset let the serializer leave absent members off the wire. Tags
 * this contract does not declare are kept in an extension object. No member depends on another, so
 * they can be set in any order before serializing.
 */
using ProtoBuf;
using System.Xml.Serialization;

namespace SSJJ.Data
{
	/// <summary>
	/// The numbers in the ProtoMember attributes are each member's identity on the wire, so
	/// renumbering or reusing one breaks exchange with peers that use this contract.
	/// </summary>
	[ProtoContract(Name = @"RoomData")]
	public class RoomData : IExtensible
	{
		/// <summary>
		/// Required tag 1 is a plain int with no presence tracking, so it is always written, even
		/// when it is 0. TwosComplement encodes it as a varint, in which a negative value takes ten
		/// bytes.
		/// </summary>
		private int _raceType;
		[ProtoMember(1, IsRequired = true, Name = @"raceType", DataFormat = DataFormat.TwosComplement)]
		public int RaceType
		{
			get { return _raceType; }
			set	{ _raceType = value; }
		}

		/// <summary>
		/// A null value means unset. Reading SceneId then gives 0, the same as an explicit 0, so
		/// SceneIdSpecified is the only way to tell the two apart.
		/// </summary>
		private int? _sceneId;
		[ProtoMember(2, IsRequired = false, Name = @"sceneId", DataFormat = DataFormat.TwosComplement)]
		public int SceneId
		{
			get { return _sceneId ?? default(int); }
			set { _sceneId = value; }
		}
		/// <summary>
		/// XmlIgnore stops XmlSerializer from writing the presence flag as an element of its own.
		/// </summary>
		[XmlIgnore]
		public bool SceneIdSpecified
		{
			get { return _sceneId != null; }
			// The assignment runs only when the request changes presence. Setting true on an unset
			// member stores the getter's default 0, and setting false on a set member clears it to
			// null; asking for the current state leaves the value untouched. For example, with
			// _sceneId null, SceneIdSpecified = true makes SceneId a present 0, and a later
			// SceneIdSpecified = false returns it to null.
			set { if (value == (_sceneId == null))_sceneId = value ? SceneId : (int?)null; }
		}
		/// <summary>
		/// These convention methods make protobuf-net skip tag 2 while it is absent and give it a
		/// way to clear the member.
		/// </summary>
		private bool ShouldSerializeSceneId() { return SceneIdSpecified; }
		private void ResetSceneId() { SceneIdSpecified = false; }

		private int? _winCondition;
		[ProtoMember(3, IsRequired = false, Name = @"winCondition", DataFormat = DataFormat.TwosComplement)]
		public int WinCondition
		{
			get { return _winCondition ?? default(int); }
			set { _winCondition = value; }
		}
		[XmlIgnore]
		public bool WinConditionSpecified
		{
			get { return _winCondition != null; }
			set { if (value == (_winCondition == null))_winCondition = value ? WinCondition : (int?)null; }
		}
		private bool ShouldSerializeWinCondition() { return WinConditionSpecified; }
		private void ResetWinCondition() { WinConditionSpecified = false; }

		private int? _winScore;
		[ProtoMember(4, IsRequired = false, Name = @"winScore", DataFormat = DataFormat.TwosComplement)]
		public int WinScore
		{
			get { return _winScore ?? default(int); }
			set { _winScore = value; }
		}
		[XmlIgnore]
		public bool WinScoreSpecified
		{
			get { return _winScore != null; }
			set { if (value == (_winScore == null))_winScore = value ? WinScore : (int?)null; }
		}
		private bool ShouldSerializeWinScore() { return WinScoreSpecified; }
		private void ResetWinScore() { WinScoreSpecified = false; }

		private int? _subRaceType;
		[ProtoMember(5, IsRequired = false, Name = @"subRaceType", DataFormat = DataFormat.TwosComplement)]
		public int SubRaceType
		{
			get { return _subRaceType ?? default(int); }
			set { _subRaceType = value; }
		}
		[XmlIgnore]
		public bool SubRaceTypeSpecified
		{
			get { return _subRaceType != null; }
			set { if (value == (_subRaceType == null))_subRaceType = value ? SubRaceType : (int?)null; }
		}
		private bool ShouldSerializeSubRaceType() { return SubRaceTypeSpecified; }
		private void ResetSubRaceType() { SubRaceTypeSpecified = false; }

		private int? _sectionTime;
		[ProtoMember(6, IsRequired = false, Name = @"sectionTime", DataFormat = DataFormat.TwosComplement)]
		public int SectionTime
		{
			get { return _sectionTime ?? default(int); }
			set { _sectionTime = value; }
		}
		[XmlIgnore]
		public bool SectionTimeSpecified
		{
			get { return _sectionTime != null; }
			set { if (value == (_sectionTime == null))_sectionTime = value ? SectionTime : (int?)null; }
		}
		private bool ShouldSerializeSectionTime() { return SectionTimeSpecified; }
		private void ResetSectionTime() { SectionTimeSpecified = false; }

		private int? _reLiveTime;
		[ProtoMember(7, IsRequired = false, Name = @"reLiveTime", DataFormat = DataFormat.TwosComplement)]
		public int ReLiveTime
		{
			get { return _reLiveTime ?? default(int); }
			set { _reLiveTime = value; }
		}
		[XmlIgnore]
		public bool ReLiveTimeSpecified
		{
			get { return _reLiveTime != null; }
			set { if (value == (_reLiveTime == null))_reLiveTime = value ? ReLiveTime : (int?)null; }
		}
		private bool ShouldSerializeReLiveTime() { return ReLiveTimeSpecified; }
		private void ResetReLiveTime() { ReLiveTimeSpecified = false; }

		/// <summary>
		/// Flags follow the same presence pattern. With DataFormat.Default a present bool is
		/// written as a varint 0 or 1, and an unset flag reads as false.
		/// </summary>
		private bool? _isPromise;
		[ProtoMember(8, IsRequired = false, Name = @"isPromise", DataFormat = DataFormat.Default)]
		public bool IsPromise
		{
			get { return _isPromise ?? default(bool); }
			set { _isPromise = value; }
		}
		[XmlIgnore]
		public bool IsPromiseSpecified
		{
			get { return _isPromise != null; }
			set { if (value == (_isPromise == null))_isPromise = value ? IsPromise : (bool?)null; }
		}
		private bool ShouldSerializeIsPromise() { return IsPromiseSpecified; }
		private void ResetIsPromise() { IsPromiseSpecified = false; }

		/// <summary>
		/// Assigning PlayerNum = 0 makes it present, so 0 is written, whereas leaving it unset
		/// writes nothing.
		/// </summary>
		private int? _playerNum;
		[ProtoMember(9, IsRequired = false, Name = @"playerNum", DataFormat = DataFormat.TwosComplement)]
		public int PlayerNum
		{
			get { return _playerNum ?? default(int); }
			set { _playerNum = value; }
		}
		[XmlIgnore]
		public bool PlayerNumSpecified
		{
			get { return _playerNum != null; }
			set { if (value == (_playerNum == null))_playerNum = value ? PlayerNum : (int?)null; }
		}
		private bool ShouldSerializePlayerNum() { return PlayerNumSpecified; }
		private void ResetPlayerNum() { PlayerNumSpecified = false; }

		private bool? _isMatch;
		[ProtoMember(10, IsRequired = false, Name = @"isMatch", DataFormat = DataFormat.Default)]
		public bool IsMatch
		{
			get { return _isMatch ?? default(bool); }
			set { _isMatch = value; }
		}
		[XmlIgnore]
		public bool IsMatchSpecified
		{
			get { return _isMatch != null; }
			set { if (value == (_isMatch == null))_isMatch = value ? IsMatch : (bool?)null; }
		}
		private bool ShouldSerializeIsMatch() { return IsMatchSpecified; }
		private void ResetIsMatch() { IsMatchSpecified = false; }

		private int? _pveLevel;
		[ProtoMember(11, IsRequired = false, Name = @"pveLevel", DataFormat = DataFormat.TwosComplement)]
		public int PveLevel
		{
			get { return _pveLevel ?? default(int); }
			set { _pveLevel = value; }
		}
		[XmlIgnore]
		public bool PveLevelSpecified
		{
			get { return _pveLevel != null; }
			set { if (value == (_pveLevel == null))_pveLevel = value ? PveLevel : (int?)null; }
		}
		private bool ShouldSerializePveLevel() { return PveLevelSpecified; }
		private void ResetPveLevel() { PveLevelSpecified = false; }

		/// <summary>
		/// Holds tags this contract does not declare, so a decode followed by a re-encode keeps
		/// them.
		/// </summary>
		private IExtension extensionObject;
		/// <summary>
		/// protobuf-net gets the field by ref, so the extension store is created only when
		/// createIfMissing asks for it and otherwise stays null.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			=> Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}
}
