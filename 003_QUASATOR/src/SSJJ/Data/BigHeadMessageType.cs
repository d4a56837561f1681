using System.Xml.Serialization;
using ProtoBuf;

namespace SSJJ.Data
{
	/// <summary>
	/// The wire carries the integer values 0 to 9. Renumbering breaks older peers, and the proto
	/// names differ from the C# names only by the underscores.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name = @"BigHeadMessageType")]
	public enum BigHeadMessageType
	{
		[global::ProtoBuf.ProtoEnum(Name = @"LASTTIME", Value = 0)]
		LASTTIME = 0,
		[global::ProtoBuf.ProtoEnum(Name = @"CAN_HERODEBUT", Value = 1)]
		CANHERODEBUT = 1,
		[global::ProtoBuf.ProtoEnum(Name = @"MAX_HERO", Value = 2)]
		MAXHERO = 2,
		[global::ProtoBuf.ProtoEnum(Name = @"HERODEBUT", Value = 3)]
		HERODEBUT = 3,
		[global::ProtoBuf.ProtoEnum(Name = @"BIGHEADKING", Value = 4)]
		BIGHEADKING = 4,
		[global::ProtoBuf.ProtoEnum(Name = @"SHOW_TREATMENT", Value = 5)]
		SHOWTREATMENT = 5,
		/// <summary>
		/// The proto name spelling is kept as is, because the Name string is part of the contract.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"WATE_HERODEBUT", Value = 6)]
		WATEHERODEBUT = 6,
		[global::ProtoBuf.ProtoEnum(Name = @"SHOW_HERO", Value = 7)]
		SHOWHERO = 7,
		[global::ProtoBuf.ProtoEnum(Name = @"SELF_LEAD", Value = 8)]
		SELFLEAD = 8,
		[global::ProtoBuf.ProtoEnum(Name = @"NEAR_LEAD", Value = 9)]
		NEARLEAD = 9,
		/// <summary>
		/// Members the battle UIs of Assembly-CSharp handle that this version of the protocol has no
		/// number for; each takes the next free number. The precompiled serializer (SSJJ.Serializer3)
		/// has no case for them: it throws on writing them or on reading their numbers.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"hero_omit", Value = 10)]
		hero_omit = 10,
		[global::ProtoBuf.ProtoEnum(Name = @"remind_bighead_king", Value = 11)]
		remind_bighead_king = 11,
		[global::ProtoBuf.ProtoEnum(Name = @"last_section", Value = 12)]
		last_section = 12
	}

}
