/*
 * Holds four optional protobuf fields, two ints, a bool and a string, each with the same presence
 * pattern. A null backing field means absent, and the getter then yields 0, false or an empty
 * string. protobuf-net writes only the fields whose ShouldSerialize method returns true.
 */
using System.Xml.Serialization;
using ProtoBuf;

namespace SSJJ.Data
{
	[global::ProtoBuf.ProtoContract(Name = @"TacticsSoundData")]
	public class TacticsSoundData : global::ProtoBuf.IExtensible
	{
		private int? _soundId;
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"soundId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int SoundId
		{
			get { return _soundId ?? default(int); }
			set { _soundId = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		public bool SoundIdSpecified
		{
			get { return _soundId != null; }
			set { if (value == (_soundId == null)) _soundId = value ? this.SoundId : (int?)null; }
		}
		private bool ShouldSerializeSoundId() { return SoundIdSpecified; }
		private void ResetSoundId() { SoundIdSpecified = false; }

		private int? _playerId;
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"playerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int PlayerId
		{
			get { return _playerId ?? default(int); }
			set { _playerId = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		public bool PlayerIdSpecified
		{
			get { return _playerId != null; }
			set { if (value == (_playerId == null)) _playerId = value ? this.PlayerId : (int?)null; }
		}
		private bool ShouldSerializePlayerId() { return PlayerIdSpecified; }
		private void ResetPlayerId() { PlayerIdSpecified = false; }

		private bool? _isWoman;
		/// <summary>
		/// DataFormat.Default writes the bool as a varint of 0 or 1. A false IsWoman and an absent
		/// one read the same, so only IsWomanSpecified tells them apart.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"isWoman", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool IsWoman
		{
			get { return _isWoman ?? default(bool); }
			set { _isWoman = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		public bool IsWomanSpecified
		{
			get { return _isWoman != null; }
			// Setting this true on an absent flag stores false explicitly, so a false value then
			// goes on the wire.
			set { if (value == (_isWoman == null)) _isWoman = value ? this.IsWoman : (bool?)null; }
		}
		private bool ShouldSerializeIsWoman() { return IsWomanSpecified; }
		private void ResetIsWoman() { IsWomanSpecified = false; }

		private string _playerName;
		[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name = @"playerName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string PlayerName
		{
			get { return _playerName ?? ""; }
			set { _playerName = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		public bool PlayerNameSpecified
		{
			get { return _playerName != null; }
			// With the flag set true on an absent name, the empty string from the getter becomes
			// the stored value and is written as a zero-length string.
			set { if (value == (_playerName == null)) _playerName = value ? this.PlayerName : null; }
		}
		private bool ShouldSerializePlayerName() { return PlayerNameSpecified; }
		private void ResetPlayerName() { PlayerNameSpecified = false; }

		/// <summary>
		/// Keeps fields not in this contract from a read so they go out again on a write.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

}
