/*
 * Encodes and decodes the PvpMode, RecreationGroupMessageData, ResetYawData and RobChickenData
 * messages and their two enums in protocol buffer wire format through protobuf-net's ProtoWriter
 * and ProtoReader. Each message Write rejects subclasses and emits only the fields whose Specified
 * flag is set; strings must also be non-null, ResetYawData's Yaw is always written, and list
 * fields are written whenever the list is non-null. Each message Write then re-emits any preserved
 * unknown fields. Each message Read loops over field headers until the reader reports none,
 * creating the target object on the first field and registering it with NoteObject, and routes
 * unknown field numbers into extension data. Enum values pass through explicit switches in both
 * directions, so the wire numbers and the member lists must be edited together.
 */
using System;
using System.Collections.Generic;

using ProtoBuf;
using ProtoBuf.Meta;

namespace SSJJ.Data {
	public sealed partial class ProtobufSerializer : TypeModel {
		/// <summary>
		/// Writes Kill, Headshot and SecondaryKill as varint fields 1 to 3 only when their
		/// Specified flag is true. A set flag with value 0 still writes the field, while a cleared
		/// flag omits even a non-zero value. Example: Kill = 5 with KillSpecified gives the bytes
		/// 0x08 0x05, where 0x08 is (1 &lt;&lt; 3) | 0 for field 1 with the varint wire type.
		/// </summary>
		static void Write(PvpMode value, ProtoWriter dest) {
			Type type;
			// The exact-type check stops a derived instance from being written as if it were a
			// plain PvpMode, which would drop whatever it adds.
			if ((type = value.GetType()) != typeof(PvpMode)) {
				TypeModel.ThrowUnexpectedSubtype(typeof(PvpMode), type);
			}
			if (value.KillSpecified) {
				int item = value.Kill;
				ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
				ProtoWriter.WriteInt32(item, dest);
			}
			if (value.HeadshotSpecified) {
				int item = value.Headshot;
				ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
				ProtoWriter.WriteInt32(item, dest);
			}
			if (value.SecondaryKillSpecified) {
				int item = value.SecondaryKill;
				ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
				ProtoWriter.WriteInt32(item, dest);
			}
			// Runs after the known fields so that unknown fields captured by an earlier Read go
			// back out, letting a message pass through with fields this code does not model.
			ProtoWriter.AppendExtensionData(value, dest);
		}
		/// <summary>
		/// Merges into value when the caller passes one, otherwise builds a new instance. Each
		/// field overwrites its property and sets its flag, so a repeated field number keeps the
		/// last value: fields Kill = 3 then Kill = 7 leave Kill at 7.
		/// </summary>
		static PvpMode Read(PvpMode value, ProtoReader source) {
			int fieldNumber;
			// ReadFieldHeader returns 0 or less at the end of the message, which ends the loop.
			while ((fieldNumber = source.ReadFieldHeader()) > 0) {
				switch (fieldNumber) {
				case 1:
					// The object is created only when the first field arrives, and NoteObject
					// registers it with the reader before any of its members are filled in.
					if (value == null) {
						PvpMode obj = new PvpMode();
						ProtoReader.NoteObject(obj, source);
						value = obj;
					}
					{
						int num = (value.Kill = source.ReadInt32());
					}
					value.KillSpecified = true;
					break;
				case 2:
					if (value == null) {
						PvpMode obj2 = new PvpMode();
						ProtoReader.NoteObject(obj2, source);
						value = obj2;
					}
					{
						int num = (value.Headshot = source.ReadInt32());
					}
					value.HeadshotSpecified = true;
					break;
				case 3:
					if (value == null) {
						PvpMode obj3 = new PvpMode();
						ProtoReader.NoteObject(obj3, source);
						value = obj3;
					}
					{
						int num = (value.SecondaryKill = source.ReadInt32());
					}
					value.SecondaryKillSpecified = true;
					break;
				// Unrecognised field numbers are kept on the object through AppendExtensionData
				// rather than dropped, and this is the data the Write side re-emits.
				default:
					if (value == null) {
						PvpMode obj4 = new PvpMode();
						ProtoReader.NoteObject(obj4, source);
						value = obj4;
					}
					source.AppendExtensionData(value);
					break;
				}
			}
			// An empty message still yields a registered, default-constructed instance, so this
			// method does not return null.
			if (value == null) {
				PvpMode obj5 = new PvpMode();
				ProtoReader.NoteObject(obj5, source);
				value = obj5;
			}
			return value;
		}
		/// <summary>
		/// Uses the same flag-gated scheme as PvpMode over six fields. The enum Type is field 1,
		/// SkillName and PlayerName are length-delimited strings on fields 2 and 6, and Lv,
		/// MaxHeroNum and CurrentHeroNum are varints on fields 3 to 5.
		/// </summary>
		static void Write(RecreationGroupMessageData value, ProtoWriter dest) {
			Type type;
			if ((type = value.GetType()) != typeof(RecreationGroupMessageData)) {
				TypeModel.ThrowUnexpectedSubtype(typeof(RecreationGroupMessageData), type);
			}
			if (value.TypeSpecified) {
				RecreationGroupMessageType item = value.Type;
				ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
				// Each member maps to a fixed wire number from 0 to 20 through this table instead
				// of a cast; for example, KILLHERO is written as 14, giving the bytes 0x08 0x0E.
				// Any value outside these 21 members reaches ThrowEnumException.
				switch (item) {
				case RecreationGroupMessageType.GETAMMUNITIONPACKAGE:
					ProtoWriter.WriteInt32(0, dest);
					break;
				case RecreationGroupMessageType.GETMEDICALPACKAGE:
					ProtoWriter.WriteInt32(1, dest);
					break;
				case RecreationGroupMessageType.GETFEVER:
					ProtoWriter.WriteInt32(2, dest);
					break;
				case RecreationGroupMessageType.GETACCELERATE:
					ProtoWriter.WriteInt32(3, dest);
					break;
				case RecreationGroupMessageType.GETPLAYERSKILL:
					ProtoWriter.WriteInt32(4, dest);
					break;
				case RecreationGroupMessageType.PLAYERSKILLLEVERUP:
					ProtoWriter.WriteInt32(5, dest);
					break;
				case RecreationGroupMessageType.PLAYERSKILLMAX:
					ProtoWriter.WriteInt32(6, dest);
					break;
				case RecreationGroupMessageType.GETBUFFER:
					ProtoWriter.WriteInt32(7, dest);
					break;
				case RecreationGroupMessageType.PASTIMEGROUPMODE:
					ProtoWriter.WriteInt32(8, dest);
					break;
				case RecreationGroupMessageType.SCENEBUFREFRESH:
					ProtoWriter.WriteInt32(9, dest);
					break;
				case RecreationGroupMessageType.PLAYERLEVELUP:
					ProtoWriter.WriteInt32(10, dest);
					break;
				case RecreationGroupMessageType.WAITCHANGEHERO:
					ProtoWriter.WriteInt32(11, dest);
					break;
				case RecreationGroupMessageType.CURRENTHEROCOUNT:
					ProtoWriter.WriteInt32(12, dest);
					break;
				case RecreationGroupMessageType.CHANGEHERO:
					ProtoWriter.WriteInt32(13, dest);
					break;
				case RecreationGroupMessageType.KILLHERO:
					ProtoWriter.WriteInt32(14, dest);
					break;
				case RecreationGroupMessageType.LASTTIME:
					ProtoWriter.WriteInt32(15, dest);
					break;
				case RecreationGroupMessageType.HEROMAX:
					ProtoWriter.WriteInt32(16, dest);
					break;
				case RecreationGroupMessageType.GETBIGHEAD:
					ProtoWriter.WriteInt32(17, dest);
					break;
				case RecreationGroupMessageType.HEROKILL:
					ProtoWriter.WriteInt32(18, dest);
					break;
				case RecreationGroupMessageType.GETHWEOSWORD:
					ProtoWriter.WriteInt32(19, dest);
					break;
				case RecreationGroupMessageType.NEARHERO:
					ProtoWriter.WriteInt32(20, dest);
					break;
				default:
					ProtoWriter.ThrowEnumException(dest, item);
					break;
				}
			}
			if (value.SkillNameSpecified) {
				string str = value.SkillName;
				// A null SkillName is left out of the output even when SkillNameSpecified is true,
				// so after a round trip the field reads back as absent.
				if (str != null) {
					ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
					ProtoWriter.WriteString(str, dest);
				}
			}
			if (value.LvSpecified) {
				int item = value.Lv;
				// Lv, MaxHeroNum and CurrentHeroNum go out as plain int32 varints, so values below
				// 128 take one byte and a negative value takes ten.
				ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
				ProtoWriter.WriteInt32(item, dest);
			}
			if (value.MaxHeroNumSpecified) {
				int item = value.MaxHeroNum;
				ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
				ProtoWriter.WriteInt32(item, dest);
			}
			if (value.CurrentHeroNumSpecified) {
				int item = value.CurrentHeroNum;
				ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
				ProtoWriter.WriteInt32(item, dest);
			}
			if (value.PlayerNameSpecified) {
				string str = value.PlayerName;
				if (str != null) {
					ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
					ProtoWriter.WriteString(str, dest);
				}
			}
			ProtoWriter.AppendExtensionData(value, dest);
		}
		static RecreationGroupMessageData Read(RecreationGroupMessageData value, ProtoReader source) {
			// Receives the enum decoded from field 1 before it is stored on value.
			RecreationGroupMessageType type = default(RecreationGroupMessageType);
			int fieldNumber;
			while ((fieldNumber = source.ReadFieldHeader()) > 0) {
				switch (fieldNumber) {
				case 1:
					if (value == null) {
						RecreationGroupMessageData obj = new RecreationGroupMessageData();
						ProtoReader.NoteObject(obj, source);
						value = obj;
					}
					// The wire integer is translated back with the inverse of the Write table, so
					// 14 becomes KILLHERO. A number outside 0 to 20 is passed to
					// ThrowEnumException instead of being cast to the enum.
					int enumValue = source.ReadInt32();
					switch (enumValue) {
					case 0:
						type = RecreationGroupMessageType.GETAMMUNITIONPACKAGE;
						break;
					case 1:
						type = RecreationGroupMessageType.GETMEDICALPACKAGE;
						break;
					case 2:
						type = RecreationGroupMessageType.GETFEVER;
						break;
					case 3:
						type = RecreationGroupMessageType.GETACCELERATE;
						break;
					case 4:
						type = RecreationGroupMessageType.GETPLAYERSKILL;
						break;
					case 5:
						type = RecreationGroupMessageType.PLAYERSKILLLEVERUP;
						break;
					case 6:
						type = RecreationGroupMessageType.PLAYERSKILLMAX;
						break;
					case 7:
						type = RecreationGroupMessageType.GETBUFFER;
						break;
					case 8:
						type = RecreationGroupMessageType.PASTIMEGROUPMODE;
						break;
					case 9:
						type = RecreationGroupMessageType.SCENEBUFREFRESH;
						break;
					case 10:
						type = RecreationGroupMessageType.PLAYERLEVELUP;
						break;
					case 11:
						type = RecreationGroupMessageType.WAITCHANGEHERO;
						break;
					case 12:
						type = RecreationGroupMessageType.CURRENTHEROCOUNT;
						break;
					case 13:
						type = RecreationGroupMessageType.CHANGEHERO;
						break;
					case 14:
						type = RecreationGroupMessageType.KILLHERO;
						break;
					case 15:
						type = RecreationGroupMessageType.LASTTIME;
						break;
					case 16:
						type = RecreationGroupMessageType.HEROMAX;
						break;
					case 17:
						type = RecreationGroupMessageType.GETBIGHEAD;
						break;
					case 18:
						type = RecreationGroupMessageType.HEROKILL;
						break;
					case 19:
						type = RecreationGroupMessageType.GETHWEOSWORD;
						break;
					case 20:
						type = RecreationGroupMessageType.NEARHERO;
						break;
					default:
						source.ThrowEnumException(typeof(RecreationGroupMessageType), enumValue);
						break;
					}
					// Type and TypeSpecified are both set after the switch, so every accepted wire
					// value marks the field as present.
					value.Type = type;
					value.TypeSpecified = true;
					break;
				case 2:
					if (value == null) {
						RecreationGroupMessageData obj3 = new RecreationGroupMessageData();
						ProtoReader.NoteObject(obj3, source);
						value = obj3;
					}
					{
						string text = source.ReadString();
						// Only a non-null string replaces SkillName, but SkillNameSpecified is set
						// either way.
						if (text != null) {
							value.SkillName = text;
						}
					}
					value.SkillNameSpecified = true;
					break;
				case 3:
					if (value == null) {
						RecreationGroupMessageData obj4 = new RecreationGroupMessageData();
						ProtoReader.NoteObject(obj4, source);
						value = obj4;
					}
					{
						int num = (value.Lv = source.ReadInt32());
					}
					value.LvSpecified = true;
					break;
				case 4:
					if (value == null) {
						RecreationGroupMessageData obj5 = new RecreationGroupMessageData();
						ProtoReader.NoteObject(obj5, source);
						value = obj5;
					}
					{
						int num = (value.MaxHeroNum = source.ReadInt32());
					}
					value.MaxHeroNumSpecified = true;
					break;
				case 5:
					if (value == null) {
						RecreationGroupMessageData obj6 = new RecreationGroupMessageData();
						ProtoReader.NoteObject(obj6, source);
						value = obj6;
					}
					{
						int num = (value.CurrentHeroNum = source.ReadInt32());
					}
					value.CurrentHeroNumSpecified = true;
					break;
				case 6:
					if (value == null) {
						RecreationGroupMessageData obj2 = new RecreationGroupMessageData();
						ProtoReader.NoteObject(obj2, source);
						value = obj2;
					}
					{
						string text = source.ReadString();
						if (text != null) {
							value.PlayerName = text;
						}
					}
					value.PlayerNameSpecified = true;
					break;
				default:
					if (value == null) {
						RecreationGroupMessageData obj7 = new RecreationGroupMessageData();
						ProtoReader.NoteObject(obj7, source);
						value = obj7;
					}
					source.AppendExtensionData(value);
					break;
				}
			}
			if (value == null) {
				RecreationGroupMessageData obj8 = new RecreationGroupMessageData();
				ProtoReader.NoteObject(obj8, source);
				value = obj8;
			}
			return value;
		}
		/// <summary>
		/// Serialises a bare RecreationGroupMessageType under its own field-1 header, using the
		/// same 0 to 20 table as the Type field of RecreationGroupMessageData. Editing one table
		/// without the other makes the two paths encode the same member differently.
		/// </summary>
		static void Write(RecreationGroupMessageType value, ProtoWriter dest) {
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			switch (value) {
			case RecreationGroupMessageType.GETAMMUNITIONPACKAGE:
				ProtoWriter.WriteInt32(0, dest);
				break;
			case RecreationGroupMessageType.GETMEDICALPACKAGE:
				ProtoWriter.WriteInt32(1, dest);
				break;
			case RecreationGroupMessageType.GETFEVER:
				ProtoWriter.WriteInt32(2, dest);
				break;
			case RecreationGroupMessageType.GETACCELERATE:
				ProtoWriter.WriteInt32(3, dest);
				break;
			case RecreationGroupMessageType.GETPLAYERSKILL:
				ProtoWriter.WriteInt32(4, dest);
				break;
			case RecreationGroupMessageType.PLAYERSKILLLEVERUP:
				ProtoWriter.WriteInt32(5, dest);
				break;
			case RecreationGroupMessageType.PLAYERSKILLMAX:
				ProtoWriter.WriteInt32(6, dest);
				break;
			case RecreationGroupMessageType.GETBUFFER:
				ProtoWriter.WriteInt32(7, dest);
				break;
			case RecreationGroupMessageType.PASTIMEGROUPMODE:
				ProtoWriter.WriteInt32(8, dest);
				break;
			case RecreationGroupMessageType.SCENEBUFREFRESH:
				ProtoWriter.WriteInt32(9, dest);
				break;
			case RecreationGroupMessageType.PLAYERLEVELUP:
				ProtoWriter.WriteInt32(10, dest);
				break;
			case RecreationGroupMessageType.WAITCHANGEHERO:
				ProtoWriter.WriteInt32(11, dest);
				break;
			case RecreationGroupMessageType.CURRENTHEROCOUNT:
				ProtoWriter.WriteInt32(12, dest);
				break;
			case RecreationGroupMessageType.CHANGEHERO:
				ProtoWriter.WriteInt32(13, dest);
				break;
			case RecreationGroupMessageType.KILLHERO:
				ProtoWriter.WriteInt32(14, dest);
				break;
			case RecreationGroupMessageType.LASTTIME:
				ProtoWriter.WriteInt32(15, dest);
				break;
			case RecreationGroupMessageType.HEROMAX:
				ProtoWriter.WriteInt32(16, dest);
				break;
			case RecreationGroupMessageType.GETBIGHEAD:
				ProtoWriter.WriteInt32(17, dest);
				break;
			case RecreationGroupMessageType.HEROKILL:
				ProtoWriter.WriteInt32(18, dest);
				break;
			case RecreationGroupMessageType.GETHWEOSWORD:
				ProtoWriter.WriteInt32(19, dest);
				break;
			case RecreationGroupMessageType.NEARHERO:
				ProtoWriter.WriteInt32(20, dest);
				break;
			default:
				ProtoWriter.ThrowEnumException(dest, value);
				break;
			}
		}
		/// <summary>
		/// Calls ReadInt32 without reading a header first, so the reader must already be positioned
		/// on the field. The incoming value argument is not consulted, so the result depends only
		/// on the wire number.
		/// </summary>
		static RecreationGroupMessageType Read(RecreationGroupMessageType value, ProtoReader source) {
			RecreationGroupMessageType num = default(RecreationGroupMessageType);
			int enumValue = source.ReadInt32();
			switch (enumValue) {
			case 0:
				num = RecreationGroupMessageType.GETAMMUNITIONPACKAGE;
				break;
			case 1:
				num = RecreationGroupMessageType.GETMEDICALPACKAGE;
				break;
			case 2:
				num = RecreationGroupMessageType.GETFEVER;
				break;
			case 3:
				num = RecreationGroupMessageType.GETACCELERATE;
				break;
			case 4:
				num = RecreationGroupMessageType.GETPLAYERSKILL;
				break;
			case 5:
				num = RecreationGroupMessageType.PLAYERSKILLLEVERUP;
				break;
			case 6:
				num = RecreationGroupMessageType.PLAYERSKILLMAX;
				break;
			case 7:
				num = RecreationGroupMessageType.GETBUFFER;
				break;
			case 8:
				num = RecreationGroupMessageType.PASTIMEGROUPMODE;
				break;
			case 9:
				num = RecreationGroupMessageType.SCENEBUFREFRESH;
				break;
			case 10:
				num = RecreationGroupMessageType.PLAYERLEVELUP;
				break;
			case 11:
				num = RecreationGroupMessageType.WAITCHANGEHERO;
				break;
			case 12:
				num = RecreationGroupMessageType.CURRENTHEROCOUNT;
				break;
			case 13:
				num = RecreationGroupMessageType.CHANGEHERO;
				break;
			case 14:
				num = RecreationGroupMessageType.KILLHERO;
				break;
			case 15:
				num = RecreationGroupMessageType.LASTTIME;
				break;
			case 16:
				num = RecreationGroupMessageType.HEROMAX;
				break;
			case 17:
				num = RecreationGroupMessageType.GETBIGHEAD;
				break;
			case 18:
				num = RecreationGroupMessageType.HEROKILL;
				break;
			case 19:
				num = RecreationGroupMessageType.GETHWEOSWORD;
				break;
			case 20:
				num = RecreationGroupMessageType.NEARHERO;
				break;
			default:
				source.ThrowEnumException(typeof(RecreationGroupMessageType), enumValue);
				break;
			}
			return num;
		}
		/// <summary>
		/// Yaw has no Specified flag and is written every time, so even 0.0 produces a field, while
		/// Pitch is written only when PitchSpecified. Both use Fixed32, which is four bytes per
		/// float. For example, Yaw = 1.0 becomes header 0x0D, that is (1 &lt;&lt; 3) | 5, followed
		/// by 00 00 80 3F, the little-endian IEEE 754 single.
		/// </summary>
		static void Write(ResetYawData value, ProtoWriter dest) {
			Type type;
			if ((type = value.GetType()) != typeof(ResetYawData)) {
				TypeModel.ThrowUnexpectedSubtype(typeof(ResetYawData), type);
			}
			float item = value.Yaw;
			ProtoWriter.WriteFieldHeader(1, WireType.Fixed32, dest);
			ProtoWriter.WriteSingle(item, dest);
			if (value.PitchSpecified) {
				float pitch = value.Pitch;
				ProtoWriter.WriteFieldHeader(2, WireType.Fixed32, dest);
				ProtoWriter.WriteSingle(pitch, dest);
			}
			ProtoWriter.AppendExtensionData(value, dest);
		}
		/// <summary>
		/// Yaw is assigned from field 1 without any flag, so a message that lacks field 1 leaves
		/// Yaw as the constructor or the passed-in object had it.
		/// </summary>
		static ResetYawData Read(ResetYawData value, ProtoReader source) {
			int fieldNumber;
			while ((fieldNumber = source.ReadFieldHeader()) > 0) {
				switch (fieldNumber) {
				case 1:
					if (value == null) {
						ResetYawData obj = new ResetYawData();
						ProtoReader.NoteObject(obj, source);
						value = obj;
					}
					{
						float num = (value.Yaw = source.ReadSingle());
					}
					break;
				case 2:
					if (value == null) {
						ResetYawData obj3 = new ResetYawData();
						ProtoReader.NoteObject(obj3, source);
						value = obj3;
					}
					{
						float num = (value.Pitch = source.ReadSingle());
					}
					// Only Pitch records its presence, matching the Write side, which checks
					// PitchSpecified and ignores any flag for Yaw.
					value.PitchSpecified = true;
					break;
				default:
					if (value == null) {
						ResetYawData obj2 = new ResetYawData();
						ProtoReader.NoteObject(obj2, source);
						value = obj2;
					}
					source.AppendExtensionData(value);
					break;
				}
			}
			if (value == null) {
				ResetYawData obj4 = new ResetYawData();
				ProtoReader.NoteObject(obj4, source);
				value = obj4;
			}
			return value;
		}
		/// <summary>
		/// Field 1 uses the same strict mapping as the other enums: only SECTIONBESTSCORE and UPDATECHECKNUM are
		/// written, anything else throws.
		/// </summary>
		static void Write(RobChickenData value, ProtoWriter dest) {
			Type type;
			if ((type = value.GetType()) != typeof(RobChickenData)) {
				TypeModel.ThrowUnexpectedSubtype(typeof(RobChickenData), type);
			}
			if (value.TypeSpecified) {
				RobChickenMessageType item = value.Type;
				ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
				switch (item) {
				case RobChickenMessageType.SECTIONBESTSCORE:
					ProtoWriter.WriteInt32(0, dest);
					break;
				case RobChickenMessageType.UPDATECHECKNUM:
					ProtoWriter.WriteInt32(1, dest);
					break;
				default:
					ProtoWriter.ThrowEnumException(dest, item);
					break;
				}
			}
			// BestPlayerName is a repeated string field, so each entry gets its own field-2 header
			// and a null list writes nothing. A list of two names produces two separate field-2
			// records, in list order.
			List<string> bestPlayerName = value.BestPlayerName;
			if (bestPlayerName != null) {
				List<string> list = bestPlayerName;
				for (int i = 0; i < list.Count; i++) {
					string item2 = list[i];
					ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
					ProtoWriter.WriteString(item2, dest);
				}
			}
			// BestChickenNum is written unpacked, one field-3 varint per element, so [3, 7] gives
			// 0x18 0x03 0x18 0x07. The Read side also accepts the packed form.
			List<int> bestChickenNum = value.BestChickenNum;
			if (bestChickenNum != null) {
				foreach (int item3 in bestChickenNum) {
					ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
					ProtoWriter.WriteInt32(item3, dest);
				}
			}
			// ChickenNum, AddHp and SectionChickenNum follow the flag-gated varint pattern on
			// fields 4, 5 and 6.
			if (value.ChickenNumSpecified) {
				int item = value.ChickenNum;
				ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
				ProtoWriter.WriteInt32(item, dest);
			}
			if (value.AddHpSpecified) {
				int item = value.AddHp;
				ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
				ProtoWriter.WriteInt32(item, dest);
			}
			if (value.SectionChickenNumSpecified) {
				int item = value.SectionChickenNum;
				ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
				ProtoWriter.WriteInt32(item, dest);
			}
			ProtoWriter.AppendExtensionData(value, dest);
		}
		static RobChickenData Read(RobChickenData value, ProtoReader source) {
			// Starts at the enum's default value and is overwritten each time field 1 decodes to 0
			// or 1.
			RobChickenMessageType type = default(RobChickenMessageType);
			int fieldNumber;
			while ((fieldNumber = source.ReadFieldHeader()) > 0) {
				switch (fieldNumber) {
				case 1:
					if (value == null) {
						RobChickenData obj = new RobChickenData();
						ProtoReader.NoteObject(obj, source);
						value = obj;
					}
					// Decoded with the inverse of the Write table, and an unknown number is passed
					// to ThrowEnumException instead of being stored.
					int enumValue = source.ReadInt32();
					switch (enumValue) {
					case 0:
						type = RobChickenMessageType.SECTIONBESTSCORE;
						break;
					case 1:
						type = RobChickenMessageType.UPDATECHECKNUM;
						break;
					default:
						source.ThrowEnumException(typeof(RobChickenMessageType), enumValue);
						break;
					}
					value.Type = type;
					value.TypeSpecified = true;
					break;
				case 2:
					if (value == null) {
						RobChickenData obj6 = new RobChickenData();
						ProtoReader.NoteObject(obj6, source);
						value = obj6;
					}
					{
						List<string> list = value.BestPlayerName;
						if (list == null) {
							list = new List<string>();
						}
						// Remembers the current field number so that TryReadFieldHeader keeps
						// consuming field-2 headers that follow straight after, in one pass. A
						// field-2 entry that comes after some other field re-enters this case
						// later.
						int num = source.FieldNumber;
						do {
							list.Add(source.ReadString());
						}
						while (source.TryReadFieldHeader(num));
					}
					break;
				case 3:
					if (value == null) {
						RobChickenData obj5 = new RobChickenData();
						ProtoReader.NoteObject(obj5, source);
						value = obj5;
					}
					{
						List<int> list2 = value.BestChickenNum;
						if (list2 == null) {
							list2 = new List<int>();
						}
						// Field 3 is accepted in two encodings. The unpacked form has one header
						// per varint. The packed form is a single length-delimited block, detected
						// by the String wire type.
						if (source.WireType != WireType.String) {
							int num = source.FieldNumber;
							do {
								list2.Add(source.ReadInt32());
							}
							while (source.TryReadFieldHeader(num));
						} else {
							// StartSubItem limits reading to the block's declared length, and
							// HasSubValue reports whether varints remain, so the packed bytes 0x1A
							// 0x02 0x03 0x07 yield 3 then 7. EndSubItem must follow to return the
							// reader to the outer message.
							SubItemToken token = ProtoReader.StartSubItem(source);
							while (ProtoReader.HasSubValue(WireType.Variant, source)) {
								list2.Add(source.ReadInt32());
							}
							ProtoReader.EndSubItem(token, source);
						}
					}
					break;
				case 4:
					if (value == null) {
						RobChickenData obj3 = new RobChickenData();
						ProtoReader.NoteObject(obj3, source);
						value = obj3;
					}
					{
						int num2 = (value.ChickenNum = source.ReadInt32());
					}
					value.ChickenNumSpecified = true;
					break;
				case 5:
					if (value == null) {
						RobChickenData obj2 = new RobChickenData();
						ProtoReader.NoteObject(obj2, source);
						value = obj2;
					}
					{
						int num2 = (value.AddHp = source.ReadInt32());
					}
					value.AddHpSpecified = true;
					break;
				case 6:
					if (value == null) {
						RobChickenData obj4 = new RobChickenData();
						ProtoReader.NoteObject(obj4, source);
						value = obj4;
					}
					{
						int num = (value.SectionChickenNum = source.ReadInt32());
					}
					value.SectionChickenNumSpecified = true;
					break;
				default:
					if (value == null) {
						RobChickenData obj7 = new RobChickenData();
						ProtoReader.NoteObject(obj7, source);
						value = obj7;
					}
					source.AppendExtensionData(value);
					break;
				}
			}
			if (value == null) {
				RobChickenData obj8 = new RobChickenData();
				ProtoReader.NoteObject(obj8, source);
				value = obj8;
			}
			return value;
		}
		/// <summary>
		/// Standalone form of the two-member table used for RobChickenData.Type, written under a
		/// field-1 header: SECTIONBESTSCORE is written as 0 and UPDATECHECKNUM as 1.
		/// </summary>
		static void Write(RobChickenMessageType value, ProtoWriter dest) {
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			switch (value) {
			case RobChickenMessageType.SECTIONBESTSCORE:
				ProtoWriter.WriteInt32(0, dest);
				break;
			case RobChickenMessageType.UPDATECHECKNUM:
				ProtoWriter.WriteInt32(1, dest);
				break;
			default:
				ProtoWriter.ThrowEnumException(dest, value);
				break;
			}
		}
		/// <summary>
		/// Like the other bare enum reader, this one consumes only the integer payload and ignores
		/// the incoming value. 1 maps to UPDATECHECKNUM, and anything other than 0 or 1 goes to
		/// ThrowEnumException.
		/// </summary>
		static RobChickenMessageType Read(RobChickenMessageType value, ProtoReader source) {
			RobChickenMessageType num = default(RobChickenMessageType);
			int enumValue = source.ReadInt32();
			switch (enumValue) {
			case 0:
				num = RobChickenMessageType.SECTIONBESTSCORE;
				break;
			case 1:
				num = RobChickenMessageType.UPDATECHECKNUM;
				break;
			default:
				source.ThrowEnumException(typeof(RobChickenMessageType), enumValue);
				break;
			}
			return num;
		}
	}
}
