/*
 * Converts several game data types to and from the protocol buffers wire format through
 * protobuf-net's ProtoWriter and ProtoReader, with static Write and Read overloads chosen by
 * parameter type. Each message Write emits a scalar field only when its Specified flag is true,
 * and a nested message only when its reference is non-null. It then appends any unrecognized
 * fields kept on the object. Each message Read loops over field headers, creates the instance on
 * first need, registers it with the reader, and stores unrecognized fields as extension data so
 * they survive a round trip. The enum pair maps BioMessageType members to fixed wire integers 0 to
 * 73 and back, and nested messages are written as length-delimited sub-items by calling the
 * matching Write overload between StartSubItem and EndSubItem.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using System;

using QUASATOR = SSJJ;
namespace SSJJ.Data
{
	public sealed partial class ProtobufSerializer : ProtoBuf.Meta.TypeModel
	{
		/// <summary>
		/// Writes field 1 as a varint holding a fixed wire number for the enum member, found by
		/// comparing against each member in turn. Because each number is spelled out per member,
		/// the wire form does not depend on the enum's own underlying values, and every number here
		/// must match the same case in the Read overload below. For example, DAMAGE1500 is emitted
		/// as header 1 followed by the integer 10.
		/// </summary>
		private static void Write(QUASATOR.Data.BioMessageType value, ProtoBuf.ProtoWriter dest)
		{
			// Enum numbers travel as varints, the same wire type the int32 message fields further
			// down use.
			ProtoBuf.WireType wireType = ProtoBuf.WireType.Variant;
            // The header for field 1 is written here, inside the enum writer, so a caller writes
            // only the call and not a header of its own.
            ProtoWriter.WriteFieldHeader(1, wireType, dest);
            // The chain is linear: WAITPLAYER (73) is matched only after 73 failed comparisons,
            // and any value that equals none of the listed members falls through to
            // ThrowEnumException instead of writing a number.
            if (value == QUASATOR.Data.BioMessageType.AMMUNITIONREFRESH) ProtoWriter.WriteInt32(0, dest);
            else if (value == QUASATOR.Data.BioMessageType.CHANGEHERO) ProtoWriter.WriteInt32(1, dest);
            else if (value == QUASATOR.Data.BioMessageType.HEROKILL) ProtoWriter.WriteInt32(2, dest);
            else if (value == QUASATOR.Data.BioMessageType.RESURRECTION) ProtoWriter.WriteInt32(3, dest);
            else if (value == QUASATOR.Data.BioMessageType.USEALLWEAPON) ProtoWriter.WriteInt32(4, dest);
            else if (value == QUASATOR.Data.BioMessageType.USESKILL) ProtoWriter.WriteInt32(5, dest);
            else if (value == QUASATOR.Data.BioMessageType.WEAPONKILL) ProtoWriter.WriteInt32(6, dest);
            else if (value == QUASATOR.Data.BioMessageType.KILLHERO) ProtoWriter.WriteInt32(7, dest);
            else if (value == QUASATOR.Data.BioMessageType.SUCCESSFULINFECTION) ProtoWriter.WriteInt32(8, dest);
            else if (value == QUASATOR.Data.BioMessageType.DAMAGE1000) ProtoWriter.WriteInt32(9, dest);
            else if (value == QUASATOR.Data.BioMessageType.DAMAGE1500) ProtoWriter.WriteInt32(10, dest);
            else if (value == QUASATOR.Data.BioMessageType.DAMAGE1800) ProtoWriter.WriteInt32(11, dest);
            else if (value == QUASATOR.Data.BioMessageType.DAMAGE2000) ProtoWriter.WriteInt32(12, dest);
            else if (value == QUASATOR.Data.BioMessageType.DAMAGE3000) ProtoWriter.WriteInt32(13, dest);
            else if (value == QUASATOR.Data.BioMessageType.DAMAGE4000) ProtoWriter.WriteInt32(14, dest);
            else if (value == QUASATOR.Data.BioMessageType.KILLBIO) ProtoWriter.WriteInt32(15, dest);
            else if (value == QUASATOR.Data.BioMessageType.CHANGFAILED) ProtoWriter.WriteInt32(16, dest);
            else if (value == QUASATOR.Data.BioMessageType.GETVIRUSY) ProtoWriter.WriteInt32(17, dest);
            else if (value == QUASATOR.Data.BioMessageType.USEINGDEATHCALLSKILL) ProtoWriter.WriteInt32(18, dest);
            else if (value == QUASATOR.Data.BioMessageType.DEATHCALLOVER) ProtoWriter.WriteInt32(19, dest);
            else if (value == QUASATOR.Data.BioMessageType.DESTROYPROTECTIVECOVER) ProtoWriter.WriteInt32(20, dest);
            else if (value == QUASATOR.Data.BioMessageType.DOUNCHANGED) ProtoWriter.WriteInt32(21, dest);
            else if (value == QUASATOR.Data.BioMessageType.HUMANITYCHANGED) ProtoWriter.WriteInt32(22, dest);
            else if (value == QUASATOR.Data.BioMessageType.DEATHCHANGED) ProtoWriter.WriteInt32(23, dest);
            else if (value == QUASATOR.Data.BioMessageType.SELFDEATHCHANGED) ProtoWriter.WriteInt32(24, dest);
            else if (value == QUASATOR.Data.BioMessageType.DEATHMAX) ProtoWriter.WriteInt32(25, dest);
            else if (value == QUASATOR.Data.BioMessageType.SKILLNOTARGET) ProtoWriter.WriteInt32(26, dest);
            else if (value == QUASATOR.Data.BioMessageType.CHANGEDEATH) ProtoWriter.WriteInt32(27, dest);
            else if (value == QUASATOR.Data.BioMessageType.WARRANTDECELERATE) ProtoWriter.WriteInt32(28, dest);
            else if (value == QUASATOR.Data.BioMessageType.DISARM) ProtoWriter.WriteInt32(29, dest);
            else if (value == QUASATOR.Data.BioMessageType.KNIFEKILL) ProtoWriter.WriteInt32(30, dest);
            else if (value == QUASATOR.Data.BioMessageType.INSANEFULINFECTION) ProtoWriter.WriteInt32(31, dest);
            else if (value == QUASATOR.Data.BioMessageType.CHANGEDHUMANITY) ProtoWriter.WriteInt32(32, dest);
            else if (value == QUASATOR.Data.BioMessageType.WAITULTIMATETIMECOMEON) ProtoWriter.WriteInt32(33, dest);
            else if (value == QUASATOR.Data.BioMessageType.ULTIMATETIMECOMEON) ProtoWriter.WriteInt32(34, dest);
            else if (value == QUASATOR.Data.BioMessageType.PLAYERINVINCIBLE) ProtoWriter.WriteInt32(35, dest);
            else if (value == QUASATOR.Data.BioMessageType.USEDOUNCALL) ProtoWriter.WriteInt32(36, dest);
            else if (value == QUASATOR.Data.BioMessageType.NEARLEADER) ProtoWriter.WriteInt32(37, dest);
            else if (value == QUASATOR.Data.BioMessageType.LEADERFULINFECTIONFAIL) ProtoWriter.WriteInt32(38, dest);
            else if (value == QUASATOR.Data.BioMessageType.LEADER) ProtoWriter.WriteInt32(39, dest);
            else if (value == QUASATOR.Data.BioMessageType.HUMANITYCALL) ProtoWriter.WriteInt32(40, dest);
            else if (value == QUASATOR.Data.BioMessageType.HUMANITYBECALL) ProtoWriter.WriteInt32(41, dest);
            else if (value == QUASATOR.Data.BioMessageType.DOUNRELIVE) ProtoWriter.WriteInt32(42, dest);
            else if (value == QUASATOR.Data.BioMessageType.DOUNFULINFECTIONFAIL) ProtoWriter.WriteInt32(43, dest);
            else if (value == QUASATOR.Data.BioMessageType.BEDOUNCALL) ProtoWriter.WriteInt32(44, dest);
            else if (value == QUASATOR.Data.BioMessageType.SUPERHUMANITY) ProtoWriter.WriteInt32(45, dest);
            else if (value == QUASATOR.Data.BioMessageType.HERODEBUT) ProtoWriter.WriteInt32(46, dest);
            else if (value == QUASATOR.Data.BioMessageType.NOHERODEBUT) ProtoWriter.WriteInt32(47, dest);
            else if (value == QUASATOR.Data.BioMessageType.USEINGDOUNCALL) ProtoWriter.WriteInt32(48, dest);
            else if (value == QUASATOR.Data.BioMessageType.BEVIRUSMISSILE) ProtoWriter.WriteInt32(49, dest);
            else if (value == QUASATOR.Data.BioMessageType.BEACCELERATE) ProtoWriter.WriteInt32(50, dest);
            else if (value == QUASATOR.Data.BioMessageType.SOULLINK) ProtoWriter.WriteInt32(51, dest);
            else if (value == QUASATOR.Data.BioMessageType.BEVIRUSMOISTURE) ProtoWriter.WriteInt32(52, dest);
            else if (value == QUASATOR.Data.BioMessageType.CHANGEDOUN) ProtoWriter.WriteInt32(53, dest);
            else if (value == QUASATOR.Data.BioMessageType.CHANGEHEROOVER) ProtoWriter.WriteInt32(54, dest);
            else if (value == QUASATOR.Data.BioMessageType.DOUNLV2) ProtoWriter.WriteInt32(55, dest);
            else if (value == QUASATOR.Data.BioMessageType.HAVESHIELD) ProtoWriter.WriteInt32(56, dest);
            else if (value == QUASATOR.Data.BioMessageType.HUMANITYLY1) ProtoWriter.WriteInt32(57, dest);
            else if (value == QUASATOR.Data.BioMessageType.NOSOULLINK) ProtoWriter.WriteInt32(58, dest);
            else if (value == QUASATOR.Data.BioMessageType.ONLV2) ProtoWriter.WriteInt32(59, dest);
            else if (value == QUASATOR.Data.BioMessageType.PETRIFIEDLV2) ProtoWriter.WriteInt32(60, dest);
            else if (value == QUASATOR.Data.BioMessageType.PHANTOMLV2) ProtoWriter.WriteInt32(61, dest);
            else if (value == QUASATOR.Data.BioMessageType.SELFPARASITIC) ProtoWriter.WriteInt32(62, dest);
            else if (value == QUASATOR.Data.BioMessageType.SOULLINK1) ProtoWriter.WriteInt32(63, dest);
            else if (value == QUASATOR.Data.BioMessageType.SOULLINK2) ProtoWriter.WriteInt32(64, dest);
            else if (value == QUASATOR.Data.BioMessageType.TWINELV2) ProtoWriter.WriteInt32(65, dest);
            else if (value == QUASATOR.Data.BioMessageType.USESKILLTOPLAYER) ProtoWriter.WriteInt32(66, dest);
            else if (value == QUASATOR.Data.BioMessageType.HAVEPHANTOM) ProtoWriter.WriteInt32(67, dest);
            else if (value == QUASATOR.Data.BioMessageType.BEPARASITIC) ProtoWriter.WriteInt32(68, dest);
            else if (value == QUASATOR.Data.BioMessageType.BEWILDFIRE) ProtoWriter.WriteInt32(69, dest);
            else if (value == QUASATOR.Data.BioMessageType.NOTPARASITIC) ProtoWriter.WriteInt32(70, dest);
            else if (value == QUASATOR.Data.BioMessageType.DEATHLV2) ProtoWriter.WriteInt32(71, dest);
            else if (value == QUASATOR.Data.BioMessageType.HUMANITYLY2) ProtoWriter.WriteInt32(72, dest);
            else if (value == QUASATOR.Data.BioMessageType.WAITPLAYER) ProtoWriter.WriteInt32(73, dest);
            else ProtoWriter.ThrowEnumException(dest, value);

		}

		/// <summary>
		/// Reads only the integer payload and maps it back to the member that Write gives that
		/// number, so Write followed by Read returns the same member. The field header must already
		/// have been consumed before this is called.
		/// </summary>
		private static QUASATOR.Data.BioMessageType Read(QUASATOR.Data.BioMessageType value, ProtoBuf.ProtoReader source)
		{
			// ReadInt32 decodes the varint payload; for example, the integer 10 comes back as
			// DAMAGE1500 through the case table below.
			int number = source.ReadInt32();
			switch (number)
			{
				// Each case must stay paired with the identical number in the Write chain above;
				// changing only one side makes a round trip return a different member or throw.
				case 0: return QUASATOR.Data.BioMessageType.AMMUNITIONREFRESH;
				case 1: return QUASATOR.Data.BioMessageType.CHANGEHERO;
				case 2: return QUASATOR.Data.BioMessageType.HEROKILL;
				case 3: return QUASATOR.Data.BioMessageType.RESURRECTION;
				case 4: return QUASATOR.Data.BioMessageType.USEALLWEAPON;
				case 5: return QUASATOR.Data.BioMessageType.USESKILL;
				case 6: return QUASATOR.Data.BioMessageType.WEAPONKILL;
				case 7: return QUASATOR.Data.BioMessageType.KILLHERO;
				case 8: return QUASATOR.Data.BioMessageType.SUCCESSFULINFECTION;
				case 9: return QUASATOR.Data.BioMessageType.DAMAGE1000;
				case 10: return QUASATOR.Data.BioMessageType.DAMAGE1500;
				case 11: return QUASATOR.Data.BioMessageType.DAMAGE1800;
				case 12: return QUASATOR.Data.BioMessageType.DAMAGE2000;
				case 13: return QUASATOR.Data.BioMessageType.DAMAGE3000;
				case 14: return QUASATOR.Data.BioMessageType.DAMAGE4000;
				case 15: return QUASATOR.Data.BioMessageType.KILLBIO;
				case 16: return QUASATOR.Data.BioMessageType.CHANGFAILED;
				case 17: return QUASATOR.Data.BioMessageType.GETVIRUSY;
				case 18: return QUASATOR.Data.BioMessageType.USEINGDEATHCALLSKILL;
				case 19: return QUASATOR.Data.BioMessageType.DEATHCALLOVER;
				case 20: return QUASATOR.Data.BioMessageType.DESTROYPROTECTIVECOVER;
				case 21: return QUASATOR.Data.BioMessageType.DOUNCHANGED;
				case 22: return QUASATOR.Data.BioMessageType.HUMANITYCHANGED;
				case 23: return QUASATOR.Data.BioMessageType.DEATHCHANGED;
				case 24: return QUASATOR.Data.BioMessageType.SELFDEATHCHANGED;
				case 25: return QUASATOR.Data.BioMessageType.DEATHMAX;
				case 26: return QUASATOR.Data.BioMessageType.SKILLNOTARGET;
				case 27: return QUASATOR.Data.BioMessageType.CHANGEDEATH;
				case 28: return QUASATOR.Data.BioMessageType.WARRANTDECELERATE;
				case 29: return QUASATOR.Data.BioMessageType.DISARM;
				case 30: return QUASATOR.Data.BioMessageType.KNIFEKILL;
				case 31: return QUASATOR.Data.BioMessageType.INSANEFULINFECTION;
				case 32: return QUASATOR.Data.BioMessageType.CHANGEDHUMANITY;
				case 33: return QUASATOR.Data.BioMessageType.WAITULTIMATETIMECOMEON;
				case 34: return QUASATOR.Data.BioMessageType.ULTIMATETIMECOMEON;
				case 35: return QUASATOR.Data.BioMessageType.PLAYERINVINCIBLE;
				case 36: return QUASATOR.Data.BioMessageType.USEDOUNCALL;
				case 37: return QUASATOR.Data.BioMessageType.NEARLEADER;
				case 38: return QUASATOR.Data.BioMessageType.LEADERFULINFECTIONFAIL;
				case 39: return QUASATOR.Data.BioMessageType.LEADER;
				case 40: return QUASATOR.Data.BioMessageType.HUMANITYCALL;
				case 41: return QUASATOR.Data.BioMessageType.HUMANITYBECALL;
				case 42: return QUASATOR.Data.BioMessageType.DOUNRELIVE;
				case 43: return QUASATOR.Data.BioMessageType.DOUNFULINFECTIONFAIL;
				case 44: return QUASATOR.Data.BioMessageType.BEDOUNCALL;
				case 45: return QUASATOR.Data.BioMessageType.SUPERHUMANITY;
				case 46: return QUASATOR.Data.BioMessageType.HERODEBUT;
				case 47: return QUASATOR.Data.BioMessageType.NOHERODEBUT;
				case 48: return QUASATOR.Data.BioMessageType.USEINGDOUNCALL;
				case 49: return QUASATOR.Data.BioMessageType.BEVIRUSMISSILE;
				case 50: return QUASATOR.Data.BioMessageType.BEACCELERATE;
				case 51: return QUASATOR.Data.BioMessageType.SOULLINK;
				case 52: return QUASATOR.Data.BioMessageType.BEVIRUSMOISTURE;
				case 53: return QUASATOR.Data.BioMessageType.CHANGEDOUN;
				case 54: return QUASATOR.Data.BioMessageType.CHANGEHEROOVER;
				case 55: return QUASATOR.Data.BioMessageType.DOUNLV2;
				case 56: return QUASATOR.Data.BioMessageType.HAVESHIELD;
				case 57: return QUASATOR.Data.BioMessageType.HUMANITYLY1;
				case 58: return QUASATOR.Data.BioMessageType.NOSOULLINK;
				case 59: return QUASATOR.Data.BioMessageType.ONLV2;
				case 60: return QUASATOR.Data.BioMessageType.PETRIFIEDLV2;
				case 61: return QUASATOR.Data.BioMessageType.PHANTOMLV2;
				case 62: return QUASATOR.Data.BioMessageType.SELFPARASITIC;
				case 63: return QUASATOR.Data.BioMessageType.SOULLINK1;
				case 64: return QUASATOR.Data.BioMessageType.SOULLINK2;
				case 65: return QUASATOR.Data.BioMessageType.TWINELV2;
				case 66: return QUASATOR.Data.BioMessageType.USESKILLTOPLAYER;
				case 67: return QUASATOR.Data.BioMessageType.HAVEPHANTOM;
				case 68: return QUASATOR.Data.BioMessageType.BEPARASITIC;
				case 69: return QUASATOR.Data.BioMessageType.BEWILDFIRE;
				case 70: return QUASATOR.Data.BioMessageType.NOTPARASITIC;
				case 71: return QUASATOR.Data.BioMessageType.DEATHLV2;
				case 72: return QUASATOR.Data.BioMessageType.HUMANITYLY2;
				case 73: return QUASATOR.Data.BioMessageType.WAITPLAYER;
				// Numbers with no case, such as 74 or -1, raise an enum exception that names
				// BioMessageType and the offending number rather than producing an undefined
				// member.
				default: source.ThrowEnumException(typeof(QUASATOR.Data.BioMessageType), number); break;
			}
			// Reached only if the throw helper returns; it gives the method a value on every path.
			return default(QUASATOR.Data.BioMessageType);
		}

		/// <summary>
		/// Writes Kill, Damage and SecondaryKill as varint fields 1, 2 and 3, each only when its
		/// Specified flag is true, so an unset field is absent from the output rather than written
		/// as zero. A field set to 0 with its flag true is still written, as the header plus a
		/// single zero byte.
		/// </summary>
		private static void Write(QUASATOR.Data.BioMode value, ProtoBuf.ProtoWriter dest)
		{
			// Only an exact BioMode passes this check; an instance of a derived type throws,
			// because this method writes only the fields BioMode itself declares.
			if (((object)value).GetType() != typeof(QUASATOR.Data.BioMode)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(QUASATOR.Data.BioMode), ((object)value).GetType());
			// wireType is assigned at each header call only to pass the value inline; it carries
			// nothing from one field to the next.
			ProtoBuf.WireType wireType;
			if(value.KillSpecified)
			{
				global::System.Int32 kill = value.Kill;
				// Field 1 carries Kill; under WriteInt32 a negative value is encoded as a ten-byte
				// varint, while small non-negative values take one byte.
				ProtoWriter.WriteFieldHeader(1, wireType = global::ProtoBuf.WireType.Variant, dest);
				{
					global::System.Int32 number = kill;
					ProtoWriter.WriteInt32(number, dest);
				}
			}
			if(value.DamageSpecified)
			{
				global::System.Int32 damage = value.Damage;
				ProtoWriter.WriteFieldHeader(2, wireType = global::ProtoBuf.WireType.Variant, dest);
				{
					global::System.Int32 number = damage;
					ProtoWriter.WriteInt32(number, dest);
				}
			}
			if(value.SecondaryKillSpecified)
			{
				global::System.Int32 secondaryKill = value.SecondaryKill;
				ProtoWriter.WriteFieldHeader(3, wireType = global::ProtoBuf.WireType.Variant, dest);
				{
					global::System.Int32 number = secondaryKill;
					ProtoWriter.WriteInt32(number, dest);
				}
			}
			// Written last, after the known fields, so fields with unrecognized numbers kept by an
			// earlier Read are emitted again; the cast requires BioMode to implement IExtensible.
			ProtoWriter.AppendExtensionData((IExtensible)value, dest);
		}

		/// <summary>
		/// Reads fields until ReadFieldHeader returns zero or less, which marks the end of the
		/// current message or sub-item. If a field number repeats in the stream, the later value
		/// overwrites the earlier one.
		/// </summary>
		private static QUASATOR.Data.BioMode Read(QUASATOR.Data.BioMode value, ProtoBuf.ProtoReader source)
		{
			int fieldNumber;
			while ((fieldNumber = source.ReadFieldHeader()) > 0)
				switch (fieldNumber)
				{
					case 1:
						// The instance is created lazily on the first field, or the one passed in
						// is kept, so a caller can merge incoming fields into an existing object.
						if(value == default(QUASATOR.Data.BioMode)) {
							value = new QUASATOR.Data.BioMode();
							// NoteObject registers the new instance with the reader right after it
							// is created and before its fields are filled, so the reader knows the
							// object now being built.
							ProtoReader.NoteObject(value, source);
						}
						{
							global::System.Int32 number = source.ReadInt32();
							value.Kill = number;
						}
						// Set explicitly after the value so that a later Write emits the field
						// even when the number read was 0; for example, the wire bytes 08 00 give
						// Kill 0 with KillSpecified true.
						value.KillSpecified = true;
						break;
					case 2:
						if(value == default(QUASATOR.Data.BioMode)) {
							value = new QUASATOR.Data.BioMode();
							ProtoReader.NoteObject(value, source);
						}
						{
							global::System.Int32 number = source.ReadInt32();
							value.Damage = number;
						}
						value.DamageSpecified = true;
						break;
					case 3:
						if(value == default(QUASATOR.Data.BioMode)) {
							value = new QUASATOR.Data.BioMode();
							ProtoReader.NoteObject(value, source);
						}
						{
							global::System.Int32 number = source.ReadInt32();
							value.SecondaryKill = number;
						}
						value.SecondaryKillSpecified = true;
						break;
					// Unknown field numbers, such as a field 4 here, are not discarded:
					// AppendExtensionData stores the raw field on the instance so the Write above
					// re-emits it.
					default:
						if(value == default(QUASATOR.Data.BioMode)) {
							value = new QUASATOR.Data.BioMode();
							ProtoReader.NoteObject(value, source);
						}
						source.AppendExtensionData((IExtensible)value);
						break;
				}
			// An empty message leaves the loop without reading any field, so this branch still
			// returns a new instance with every Specified flag false instead of the default value.
			if(value == default(QUASATOR.Data.BioMode)) {
				value = new QUASATOR.Data.BioMode();
				ProtoReader.NoteObject(value, source);
			}
			return value;
		}

		/// <summary>
		/// Uses the same scheme with a single field: Type is written as varint field 1 only when
		/// TypeSpecified is true, followed by any retained extension fields.
		/// </summary>
		private static void Write(QUASATOR.Data.BladeStrongholdMessageData value, ProtoBuf.ProtoWriter dest)
		{
			if (((object)value).GetType() != typeof(QUASATOR.Data.BladeStrongholdMessageData)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(QUASATOR.Data.BladeStrongholdMessageData), ((object)value).GetType());
			ProtoBuf.WireType wireType;
			if(value.TypeSpecified)
			{
				global::System.Int32 type = value.Type;
				ProtoWriter.WriteFieldHeader(1, wireType = global::ProtoBuf.WireType.Variant, dest);
				{
					global::System.Int32 number = type;
					ProtoWriter.WriteInt32(number, dest);
				}
			}
			ProtoWriter.AppendExtensionData((IExtensible)value, dest);
		}

		/// <summary>
		/// Reads the single Type field. Any other field number is kept as extension data, and an
		/// empty message yields a fresh instance with TypeSpecified false.
		/// </summary>
		private static QUASATOR.Data.BladeStrongholdMessageData Read(QUASATOR.Data.BladeStrongholdMessageData value, ProtoBuf.ProtoReader source)
		{
			int fieldNumber;
			while ((fieldNumber = source.ReadFieldHeader()) > 0)
				switch (fieldNumber)
				{
					case 1:
						if(value == default(QUASATOR.Data.BladeStrongholdMessageData)) {
							value = new QUASATOR.Data.BladeStrongholdMessageData();
							ProtoReader.NoteObject(value, source);
						}
						{
							global::System.Int32 number = source.ReadInt32();
							value.Type = number;
						}
						// Without this flag a following Write would skip Type even though a value
						// was read.
						value.TypeSpecified = true;
						break;
					default:
						if(value == default(QUASATOR.Data.BladeStrongholdMessageData)) {
							value = new QUASATOR.Data.BladeStrongholdMessageData();
							ProtoReader.NoteObject(value, source);
						}
						source.AppendExtensionData((IExtensible)value);
						break;
				}
			if(value == default(QUASATOR.Data.BladeStrongholdMessageData)) {
				value = new QUASATOR.Data.BladeStrongholdMessageData();
				ProtoReader.NoteObject(value, source);
			}
			return value;
		}

		/// <summary>
		/// Writes up to six varint fields in ascending number order: Team1Score 1, Team2Score 2,
		/// WinScore 3, CurrentScore 4, Team1Kill 5, Team2Kill 6. Each is guarded by its own
		/// Specified flag, so an object with only WinScore 50 flagged produces header 3 and the
		/// value 50, then its extension data, and nothing else.
		/// </summary>
		private static void Write(QUASATOR.Data.BroadcastScoreData value, ProtoBuf.ProtoWriter dest)
		{
			if (((object)value).GetType() != typeof(QUASATOR.Data.BroadcastScoreData)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(QUASATOR.Data.BroadcastScoreData), ((object)value).GetType());
			// Every field of this type is an int32 varint, so the wire type never changes between
			// headers.
			ProtoBuf.WireType wireType;
			if(value.Team1ScoreSpecified)
			{
				global::System.Int32 team1Score = value.Team1Score;
				ProtoWriter.WriteFieldHeader(1, wireType = global::ProtoBuf.WireType.Variant, dest);
				{
					global::System.Int32 number = team1Score;
					ProtoWriter.WriteInt32(number, dest);
				}
			}
			if(value.Team2ScoreSpecified)
			{
				global::System.Int32 team2Score = value.Team2Score;
				ProtoWriter.WriteFieldHeader(2, wireType = global::ProtoBuf.WireType.Variant, dest);
				{
					global::System.Int32 number = team2Score;
					ProtoWriter.WriteInt32(number, dest);
				}
			}
			if(value.WinScoreSpecified)
			{
				global::System.Int32 winScore = value.WinScore;
				ProtoWriter.WriteFieldHeader(3, wireType = global::ProtoBuf.WireType.Variant, dest);
				{
					global::System.Int32 number = winScore;
					ProtoWriter.WriteInt32(number, dest);
				}
			}
			if(value.CurrentScoreSpecified)
			{
				global::System.Int32 currentScore = value.CurrentScore;
				ProtoWriter.WriteFieldHeader(4, wireType = global::ProtoBuf.WireType.Variant, dest);
				{
					global::System.Int32 number = currentScore;
					ProtoWriter.WriteInt32(number, dest);
				}
			}
			if(value.Team1KillSpecified)
			{
				global::System.Int32 team1Kill = value.Team1Kill;
				ProtoWriter.WriteFieldHeader(5, wireType = global::ProtoBuf.WireType.Variant, dest);
				{
					global::System.Int32 number = team1Kill;
					ProtoWriter.WriteInt32(number, dest);
				}
			}
			if(value.Team2KillSpecified)
			{
				global::System.Int32 team2Kill = value.Team2Kill;
				ProtoWriter.WriteFieldHeader(6, wireType = global::ProtoBuf.WireType.Variant, dest);
				{
					global::System.Int32 number = team2Kill;
					ProtoWriter.WriteInt32(number, dest);
				}
			}
			ProtoWriter.AppendExtensionData((IExtensible)value, dest);
		}

		/// <summary>
		/// Fills the six fields by number as they arrive, in whatever order the stream holds them.
		/// Each branch also sets the matching Specified flag so the values survive a later Write,
		/// and field numbers other than 1 to 6 go to extension data.
		/// </summary>
		private static QUASATOR.Data.BroadcastScoreData Read(QUASATOR.Data.BroadcastScoreData value, ProtoBuf.ProtoReader source)
		{
			int fieldNumber;
			while ((fieldNumber = source.ReadFieldHeader()) > 0)
				switch (fieldNumber)
				{
					case 1:
						if(value == default(QUASATOR.Data.BroadcastScoreData)) {
							value = new QUASATOR.Data.BroadcastScoreData();
							ProtoReader.NoteObject(value, source);
						}
						{
							global::System.Int32 number = source.ReadInt32();
							value.Team1Score = number;
						}
						value.Team1ScoreSpecified = true;
						break;
					case 2:
						if(value == default(QUASATOR.Data.BroadcastScoreData)) {
							value = new QUASATOR.Data.BroadcastScoreData();
							ProtoReader.NoteObject(value, source);
						}
						{
							global::System.Int32 number = source.ReadInt32();
							value.Team2Score = number;
						}
						value.Team2ScoreSpecified = true;
						break;
					case 3:
						if(value == default(QUASATOR.Data.BroadcastScoreData)) {
							value = new QUASATOR.Data.BroadcastScoreData();
							ProtoReader.NoteObject(value, source);
						}
						{
							global::System.Int32 number = source.ReadInt32();
							value.WinScore = number;
						}
						value.WinScoreSpecified = true;
						break;
					case 4:
						if(value == default(QUASATOR.Data.BroadcastScoreData)) {
							value = new QUASATOR.Data.BroadcastScoreData();
							ProtoReader.NoteObject(value, source);
						}
						{
							global::System.Int32 number = source.ReadInt32();
							value.CurrentScore = number;
						}
						value.CurrentScoreSpecified = true;
						break;
					case 5:
						if(value == default(QUASATOR.Data.BroadcastScoreData)) {
							value = new QUASATOR.Data.BroadcastScoreData();
							ProtoReader.NoteObject(value, source);
						}
						{
							global::System.Int32 number = source.ReadInt32();
							value.Team1Kill = number;
						}
						value.Team1KillSpecified = true;
						break;
					case 6:
						if(value == default(QUASATOR.Data.BroadcastScoreData)) {
							value = new QUASATOR.Data.BroadcastScoreData();
							ProtoReader.NoteObject(value, source);
						}
						{
							global::System.Int32 number = source.ReadInt32();
							value.Team2Kill = number;
						}
						value.Team2KillSpecified = true;
						break;
					default:
						if(value == default(QUASATOR.Data.BroadcastScoreData)) {
							value = new QUASATOR.Data.BroadcastScoreData();
							ProtoReader.NoteObject(value, source);
						}
						source.AppendExtensionData((IExtensible)value);
						break;
				}
			if(value == default(QUASATOR.Data.BroadcastScoreData)) {
				value = new QUASATOR.Data.BroadcastScoreData();
				ProtoReader.NoteObject(value, source);
			}
			return value;
		}

		/// <summary>
		/// Combines nested messages and scalars. BaseEventEntity, CollisionPoint and
		/// CollisionNormal are written when non-null, while ResTypeID and IsThroughWall depend on
		/// their Specified flags, and fields go out in order 1 to 5.
		/// </summary>
		private static void Write(QUASATOR.Data.BulletHitWallEventEntityData value, ProtoBuf.ProtoWriter dest)
		{
			if (((object)value).GetType() != typeof(QUASATOR.Data.BulletHitWallEventEntityData)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(QUASATOR.Data.BulletHitWallEventEntityData), ((object)value).GetType());
			ProtoBuf.WireType wireType;
			// token is reused for each nested message, so each StartSubItem must be closed by
			// EndSubItem with its own token before the next sub-item starts.
			ProtoBuf.SubItemToken token;
			QUASATOR.Data.BaseEventEntityData baseEventEntity = value.BaseEventEntity;
			if(baseEventEntity != null)
			{
				// WireType.String is the length-delimited wire type that nested messages use; the
				// length prefix for the sub-item is settled when EndSubItem closes it.
				ProtoWriter.WriteFieldHeader(1, wireType = global::ProtoBuf.WireType.String, dest);
				token = ProtoWriter.StartSubItem(baseEventEntity, dest);
				// Resolves to the BaseEventEntityData overload of Write, which writes that
				// object's fields inside the sub-item opened just above.
				Write(baseEventEntity, dest);
				ProtoWriter.EndSubItem(token, dest);
			}
			if(value.ResTypeIDSpecified)
			{
				// ResTypeID is a plain int32 between the nested fields, guarded by its Specified
				// flag like the scalars in the other types.
				global::System.Int32 resTypeId = value.ResTypeID;
				ProtoWriter.WriteFieldHeader(2, wireType = global::ProtoBuf.WireType.Variant, dest);
				{
					global::System.Int32 number = resTypeId;
					ProtoWriter.WriteInt32(number, dest);
				}
			}
			// Message-typed properties have no Specified flag: a null CollisionPoint means field 3
			// is omitted entirely.
			QUASATOR.Data.Vector3DData collisionPoint = value.CollisionPoint;
			if(collisionPoint != null)
			{
				ProtoWriter.WriteFieldHeader(3, wireType = global::ProtoBuf.WireType.String, dest);
				token = ProtoWriter.StartSubItem(collisionPoint, dest);
				Write(collisionPoint, dest);
				ProtoWriter.EndSubItem(token, dest);
			}
			// CollisionNormal goes through the same Vector3DData overload as CollisionPoint but
			// under field 4, so the two vectors are told apart on the wire only by their field
			// numbers.
			QUASATOR.Data.Vector3DData collisionNormal = value.CollisionNormal;
			if(collisionNormal != null)
			{
				ProtoWriter.WriteFieldHeader(4, wireType = global::ProtoBuf.WireType.String, dest);
				token = ProtoWriter.StartSubItem(collisionNormal, dest);
				Write(collisionNormal, dest);
				ProtoWriter.EndSubItem(token, dest);
			}
			if(value.IsThroughWallSpecified)
			{
				global::System.Boolean isThroughWall = value.IsThroughWall;
				ProtoWriter.WriteFieldHeader(5, wireType = global::ProtoBuf.WireType.Variant, dest);
				{
					global::System.Boolean flag = isThroughWall;
					// WriteBoolean encodes the flag as varint 1 or 0, so a false value is still
					// written whenever IsThroughWallSpecified is true.
					ProtoWriter.WriteBoolean(flag, dest);
				}
			}
			// Unknown fields retained on this object are appended after field 5, keeping the known
			// fields first in the output.
			ProtoWriter.AppendExtensionData((IExtensible)value, dest);
		}
	}
}
