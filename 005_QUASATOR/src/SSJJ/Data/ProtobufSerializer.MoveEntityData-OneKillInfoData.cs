/*
 * Encodes and decodes three message classes in the protobuf wire format through protobuf-net's
 * ProtoWriter and ProtoReader. MoveEntityData and ObserverInfoData each get a Write and a Read,
 * and OneKillInfoData gets a Write. Each Write rejects subclasses, emits its fields in ascending
 * field-number order and then appends any stored extension data. Where a class has Specified
 * flags, those flags decide which fields are emitted. Each Read loops over field headers until the
 * message ends, creates the instance on the first field, stores the value and its Specified flag,
 * and routes unknown field numbers into extension data, so a later Write sends them out again. The
 * field numbers and wire types in a Write must match the corresponding Read and every peer that
 * produces or consumes these bytes.
 */
namespace SSJJ.Data
{
	using System;

	/// <summary>Protobuf TypeModel</summary>
	public sealed partial class ProtobufSerializer : ProtoBuf.Meta.TypeModel
	{
		/// <summary>
		/// Writes MoveEntityData. Id is always emitted, while each of the other thirteen fields (2
		/// to 14) is emitted only when its Specified flag is true, so a default value can still be
		/// sent if the flag is set.
		/// </summary>
		private static void Write(MoveEntityData obj, ProtoBuf.ProtoWriter writer)
		{
			// The check is for the exact type: a derived instance would carry members this field
			// list does not cover, so ThrowUnexpectedSubtype rejects it instead of silently
			// writing only its base fields.
			if (obj.GetType() != typeof(MoveEntityData))
			{
				ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(MoveEntityData), obj.GetType());
			}

			int id = obj.Id;
			// Id has no Specified flag and is written even when zero. For example, Id = 5 produces
			// header (1 << 3) | 0 = 0x08 followed by the varint 0x05, two bytes in all. A negative
			// Id becomes a ten-byte varint, as the int32 encoding in protobuf requires.
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteInt32(id, writer);
			if (obj.ETypeSpecified)
			{
				int eType = obj.EType;
				ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(eType, writer);
			}

			if (obj.XSpecified)
			{
				float x = obj.X;
				// Floats use Fixed32: the header is (3 << 3) | 5 = 0x1D, followed by four
				// little-endian IEEE 754 bytes, so X = 1.0f is written as 1D 00 00 80 3F and every
				// float costs five bytes whatever its magnitude.
				ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Fixed32, writer);
				ProtoBuf.ProtoWriter.WriteSingle(x, writer);
			}

			if (obj.YSpecified)
			{
				float y = obj.Y;
				ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Fixed32, writer);
				ProtoBuf.ProtoWriter.WriteSingle(y, writer);
			}

			if (obj.ZSpecified)
			{
				float z = obj.Z;
				ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Fixed32, writer);
				ProtoBuf.ProtoWriter.WriteSingle(z, writer);
			}

			if (obj.NameSpecified)
			{
				string name = obj.Name;
				// If NameSpecified is true but Name is null, nothing is written, so a reader of
				// these bytes sees no field 6 and leaves NameSpecified unset.
				if (name != null)
				{
					// Strings use the length-delimited wire type: the header is (6 << 3) | 2 =
					// 0x32, followed by a varint byte count and the UTF-8 bytes.
					ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, writer);
					ProtoBuf.ProtoWriter.WriteString(name, writer);
				}
			}

			if (obj.YawSpecified)
			{
				float yaw = obj.Yaw;
				ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Fixed32, writer);
				ProtoBuf.ProtoWriter.WriteSingle(yaw, writer);
			}

			if (obj.PrePointXSpecified)
			{
				float prePointX = obj.PrePointX;
				ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Fixed32, writer);
				ProtoBuf.ProtoWriter.WriteSingle(prePointX, writer);
			}

			if (obj.PrePointYSpecified)
			{
				float prePointY = obj.PrePointY;
				ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.Fixed32, writer);
				ProtoBuf.ProtoWriter.WriteSingle(prePointY, writer);
			}

			if (obj.PrePointZSpecified)
			{
				float prePointZ = obj.PrePointZ;
				ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.Fixed32, writer);
				ProtoBuf.ProtoWriter.WriteSingle(prePointZ, writer);
			}

			if (obj.PrePointVXSpecified)
			{
				float prePointVX = obj.PrePointVX;
				ProtoBuf.ProtoWriter.WriteFieldHeader(11, ProtoBuf.WireType.Fixed32, writer);
				ProtoBuf.ProtoWriter.WriteSingle(prePointVX, writer);
			}

			if (obj.PrePointVYSpecified)
			{
				float prePointVY = obj.PrePointVY;
				ProtoBuf.ProtoWriter.WriteFieldHeader(12, ProtoBuf.WireType.Fixed32, writer);
				ProtoBuf.ProtoWriter.WriteSingle(prePointVY, writer);
			}

			if (obj.PrePointVZSpecified)
			{
				float prePointVZ = obj.PrePointVZ;
				ProtoBuf.ProtoWriter.WriteFieldHeader(13, ProtoBuf.WireType.Fixed32, writer);
				ProtoBuf.ProtoWriter.WriteSingle(prePointVZ, writer);
			}

			if (obj.PitchSpecified)
			{
				float pitch = obj.Pitch;
				ProtoBuf.ProtoWriter.WriteFieldHeader(14, ProtoBuf.WireType.Fixed32, writer);
				ProtoBuf.ProtoWriter.WriteSingle(pitch, writer);
			}

			// Writes out, after the known fields, any unrecognised fields that Read stored on this
			// object, so data from unknown field numbers survives a read followed by a write.
			ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
		}

		/// <summary>
		/// Decodes into obj when the caller passes an existing instance (a merge) or into a new one
		/// when obj is null. Fields absent from the stream keep whatever value and flag obj already
		/// had.
		/// </summary>
		private static MoveEntityData Read(MoveEntityData obj, ProtoBuf.ProtoReader reader)
		{
			int field;
			// ReadFieldHeader returns 0 at the end of the message, which ends the loop. Fields may
			// arrive in any order, and if a field number repeats, the later value overwrites the
			// earlier one.
			while ((field = reader.ReadFieldHeader()) > 0)
			{
				int intValue;
				if (field == 1)
				{
					// The instance is created on the first field, whichever number that is.
					// NoteObject registers it with the reader straight after construction and
					// before its value is read, and every branch repeats this so no branch depends
					// on another having run first.
					if (obj == null)
					{
						MoveEntityData created = new MoveEntityData();
						ProtoBuf.ProtoReader.NoteObject(created, reader);
						obj = created;
					}

					intValue = reader.ReadInt32();
					obj.Id = intValue;
					continue;
				}

				if (field == 2)
				{
					if (obj == null)
					{
						MoveEntityData created = new MoveEntityData();
						ProtoBuf.ProtoReader.NoteObject(created, reader);
						obj = created;
					}

					intValue = reader.ReadInt32();
					obj.EType = intValue;
					// The flag is set alongside the value, so the next Write emits EType even when
					// it decoded as zero.
					obj.ETypeSpecified = true;
					continue;
				}

				float floatValue;
				if (field == 3)
				{
					if (obj == null)
					{
						MoveEntityData created = new MoveEntityData();
						ProtoBuf.ProtoReader.NoteObject(created, reader);
						obj = created;
					}

					floatValue = reader.ReadSingle();
					obj.X = floatValue;
					obj.XSpecified = true;
					continue;
				}

				if (field == 4)
				{
					if (obj == null)
					{
						MoveEntityData created = new MoveEntityData();
						ProtoBuf.ProtoReader.NoteObject(created, reader);
						obj = created;
					}

					floatValue = reader.ReadSingle();
					obj.Y = floatValue;
					obj.YSpecified = true;
					continue;
				}

				if (field == 5)
				{
					if (obj == null)
					{
						MoveEntityData created = new MoveEntityData();
						ProtoBuf.ProtoReader.NoteObject(created, reader);
						obj = created;
					}

					floatValue = reader.ReadSingle();
					obj.Z = floatValue;
					obj.ZSpecified = true;
					continue;
				}

				if (field == 6)
				{
					if (obj == null)
					{
						MoveEntityData created = new MoveEntityData();
						ProtoBuf.ProtoReader.NoteObject(created, reader);
						obj = created;
					}

					string str = reader.ReadString();
					// A null from ReadString keeps any earlier Name, yet NameSpecified is still
					// set to true.
					if (str != null)
					{
						obj.Name = str;
					}

					obj.NameSpecified = true;
					continue;
				}

				if (field == 7)
				{
					if (obj == null)
					{
						MoveEntityData created = new MoveEntityData();
						ProtoBuf.ProtoReader.NoteObject(created, reader);
						obj = created;
					}

					floatValue = reader.ReadSingle();
					obj.Yaw = floatValue;
					obj.YawSpecified = true;
					continue;
				}

				if (field == 8)
				{
					if (obj == null)
					{
						MoveEntityData created = new MoveEntityData();
						ProtoBuf.ProtoReader.NoteObject(created, reader);
						obj = created;
					}

					floatValue = reader.ReadSingle();
					obj.PrePointX = floatValue;
					obj.PrePointXSpecified = true;
					continue;
				}

				if (field == 9)
				{
					if (obj == null)
					{
						MoveEntityData created = new MoveEntityData();
						ProtoBuf.ProtoReader.NoteObject(created, reader);
						obj = created;
					}

					floatValue = reader.ReadSingle();
					obj.PrePointY = floatValue;
					obj.PrePointYSpecified = true;
					continue;
				}

				if (field == 10)
				{
					if (obj == null)
					{
						MoveEntityData created = new MoveEntityData();
						ProtoBuf.ProtoReader.NoteObject(created, reader);
						obj = created;
					}

					floatValue = reader.ReadSingle();
					obj.PrePointZ = floatValue;
					obj.PrePointZSpecified = true;
					continue;
				}

				if (field == 11)
				{
					if (obj == null)
					{
						MoveEntityData created = new MoveEntityData();
						ProtoBuf.ProtoReader.NoteObject(created, reader);
						obj = created;
					}

					floatValue = reader.ReadSingle();
					obj.PrePointVX = floatValue;
					obj.PrePointVXSpecified = true;
					continue;
				}

				if (field == 12)
				{
					if (obj == null)
					{
						MoveEntityData created = new MoveEntityData();
						ProtoBuf.ProtoReader.NoteObject(created, reader);
						obj = created;
					}

					floatValue = reader.ReadSingle();
					obj.PrePointVY = floatValue;
					obj.PrePointVYSpecified = true;
					continue;
				}

				if (field == 13)
				{
					if (obj == null)
					{
						MoveEntityData created = new MoveEntityData();
						ProtoBuf.ProtoReader.NoteObject(created, reader);
						obj = created;
					}

					floatValue = reader.ReadSingle();
					obj.PrePointVZ = floatValue;
					obj.PrePointVZSpecified = true;
					continue;
				}

				if (field == 14)
				{
					if (obj == null)
					{
						MoveEntityData created = new MoveEntityData();
						ProtoBuf.ProtoReader.NoteObject(created, reader);
						obj = created;
					}

					floatValue = reader.ReadSingle();
					obj.Pitch = floatValue;
					obj.PitchSpecified = true;
					continue;
				}

				// Any field number other than 1 to 14 lands here. The object must exist before the
				// field can be attached to it.
				if (obj == null)
				{
					MoveEntityData created = new MoveEntityData();
					ProtoBuf.ProtoReader.NoteObject(created, reader);
					obj = created;
				}

				// Takes the unrecognised field into obj's extension data, which Write later
				// re-emits through AppendExtensionData.
				reader.AppendExtensionData(obj);
			}

			// When the input has no fields, the loop never runs and this block supplies a freshly
			// constructed MoveEntityData, so the method does not return null.
			if (obj == null)
			{
				MoveEntityData created = new MoveEntityData();
				ProtoBuf.ProtoReader.NoteObject(created, reader);
				obj = created;
			}

			return obj;
		}

		/// <summary>
		/// Writes ObserverInfoData. Fields 1 to 8 have no Specified flags and are written
		/// unconditionally, zeros included. Only TeamName is gated by a flag, and it is also
		/// skipped when null.
		/// </summary>
		private static void Write(ObserverInfoData obj, ProtoBuf.ProtoWriter writer)
		{
			if (obj.GetType() != typeof(ObserverInfoData))
			{
				ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(ObserverInfoData), obj.GetType());
			}

			int id = obj.Id;
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteInt32(id, writer);
			float killEfficiency = obj.KillEfficiency;
			// KillEfficiency is field 2 as Fixed32, with header (2 << 3) | 5 = 0x15 followed by
			// four float bytes. The next three floats follow the same pattern with headers 0x1D,
			// 0x25 and 0x2D.
			ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Fixed32, writer);
			ProtoBuf.ProtoWriter.WriteSingle(killEfficiency, writer);
			float aliveEfficiency = obj.AliveEfficiency;
			ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Fixed32, writer);
			ProtoBuf.ProtoWriter.WriteSingle(aliveEfficiency, writer);
			float kd = obj.Kd;
			ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Fixed32, writer);
			ProtoBuf.ProtoWriter.WriteSingle(kd, writer);
			float headKillEfficiency = obj.HeadKillEfficiency;
			ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Fixed32, writer);
			ProtoBuf.ProtoWriter.WriteSingle(headKillEfficiency, writer);
			int lv = obj.Lv;
			// Lv, RaceRankSect and RaceRankLv are varints, so small values such as Lv = 10 cost
			// two bytes: 0x30 then 0x0A.
			ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteInt32(lv, writer);
			int raceRankSect = obj.RaceRankSect;
			ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteInt32(raceRankSect, writer);
			int raceRankLv = obj.RaceRankLv;
			ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteInt32(raceRankLv, writer);
			if (obj.TeamNameSpecified)
			{
				string teamName = obj.TeamName;
				if (teamName != null)
				{
					ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.String, writer);
					ProtoBuf.ProtoWriter.WriteString(teamName, writer);
				}
			}

			ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
		}

		/// <summary>
		/// Decodes ObserverInfoData using the same loop, lazy creation and extension handling as
		/// MoveEntityData's Read. Fields 1 to 8 set only their value because they have no flags,
		/// and absent fields keep the existing or constructor value.
		/// </summary>
		private static ObserverInfoData Read(ObserverInfoData obj, ProtoBuf.ProtoReader reader)
		{
			int field;
			while ((field = reader.ReadFieldHeader()) > 0)
			{
				int intValue;
				if (field == 1)
				{
					if (obj == null)
					{
						ObserverInfoData created = new ObserverInfoData();
						ProtoBuf.ProtoReader.NoteObject(created, reader);
						obj = created;
					}

					intValue = reader.ReadInt32();
					obj.Id = intValue;
					continue;
				}

				float floatValue;
				if (field == 2)
				{
					if (obj == null)
					{
						ObserverInfoData created = new ObserverInfoData();
						ProtoBuf.ProtoReader.NoteObject(created, reader);
						obj = created;
					}

					floatValue = reader.ReadSingle();
					obj.KillEfficiency = floatValue;
					continue;
				}

				if (field == 3)
				{
					if (obj == null)
					{
						ObserverInfoData created = new ObserverInfoData();
						ProtoBuf.ProtoReader.NoteObject(created, reader);
						obj = created;
					}

					floatValue = reader.ReadSingle();
					obj.AliveEfficiency = floatValue;
					continue;
				}

				if (field == 4)
				{
					if (obj == null)
					{
						ObserverInfoData created = new ObserverInfoData();
						ProtoBuf.ProtoReader.NoteObject(created, reader);
						obj = created;
					}

					floatValue = reader.ReadSingle();
					obj.Kd = floatValue;
					continue;
				}

				if (field == 5)
				{
					if (obj == null)
					{
						ObserverInfoData created = new ObserverInfoData();
						ProtoBuf.ProtoReader.NoteObject(created, reader);
						obj = created;
					}

					floatValue = reader.ReadSingle();
					obj.HeadKillEfficiency = floatValue;
					continue;
				}

				if (field == 6)
				{
					if (obj == null)
					{
						ObserverInfoData created = new ObserverInfoData();
						ProtoBuf.ProtoReader.NoteObject(created, reader);
						obj = created;
					}

					intValue = reader.ReadInt32();
					obj.Lv = intValue;
					continue;
				}

				if (field == 7)
				{
					if (obj == null)
					{
						ObserverInfoData created = new ObserverInfoData();
						ProtoBuf.ProtoReader.NoteObject(created, reader);
						obj = created;
					}

					intValue = reader.ReadInt32();
					obj.RaceRankSect = intValue;
					continue;
				}

				if (field == 8)
				{
					if (obj == null)
					{
						ObserverInfoData created = new ObserverInfoData();
						ProtoBuf.ProtoReader.NoteObject(created, reader);
						obj = created;
					}

					intValue = reader.ReadInt32();
					obj.RaceRankLv = intValue;
					continue;
				}

				if (field == 9)
				{
					if (obj == null)
					{
						ObserverInfoData created = new ObserverInfoData();
						ProtoBuf.ProtoReader.NoteObject(created, reader);
						obj = created;
					}

					// As with Name above, a null string leaves any previous TeamName in place, but
					// TeamNameSpecified becomes true.
					string str = reader.ReadString();
					if (str != null)
					{
						obj.TeamName = str;
					}

					obj.TeamNameSpecified = true;
					continue;
				}

				if (obj == null)
				{
					ObserverInfoData created = new ObserverInfoData();
					ProtoBuf.ProtoReader.NoteObject(created, reader);
					obj = created;
				}

				// Unrecognised field numbers are kept in extension data, so this class's Write
				// re-emits them after field 9.
				reader.AppendExtensionData(obj);
			}

			// Zero-length input still yields a constructed ObserverInfoData rather than null.
			if (obj == null)
			{
				ObserverInfoData created = new ObserverInfoData();
				ProtoBuf.ProtoReader.NoteObject(created, reader);
				obj = created;
			}

			return obj;
		}

		/// <summary>
		/// Writes OneKillInfoData. All 32 fields are gated by their Specified flags, and the three
		/// strings are also skipped when null. Field numbers belong to each message separately: Id
		/// is field 6 here, not field 1.
		/// </summary>
		private static void Write(OneKillInfoData obj, ProtoBuf.ProtoWriter writer)
		{
			if (obj.GetType() != typeof(OneKillInfoData))
			{
				ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(OneKillInfoData), obj.GetType());
			}

			if (obj.TeamSpecified)
			{
				int team = obj.Team;
				// For example, Team = 2 with TeamSpecified set produces bytes 08 02. When the flag
				// is false the field is absent entirely, which is different from sending zero.
				ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(team, writer);
			}

			if (obj.PlayerNameSpecified)
			{
				string playerName = obj.PlayerName;
				if (playerName != null)
				{
					ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
					ProtoBuf.ProtoWriter.WriteString(playerName, writer);
				}
			}

			if (obj.KillNumSpecified)
			{
				int killNum = obj.KillNum;
				ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(killNum, writer);
			}

			if (obj.BeKillNumSpecified)
			{
				int beKillNum = obj.BeKillNum;
				ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(beKillNum, writer);
			}

			if (obj.IsDeadSpecified)
			{
				bool isDead = obj.IsDead;
				ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);
				// Booleans go out as varint 0 or 1, so IsDead = true produces header (5 << 3) | 0
				// = 0x28 followed by 0x01.
				ProtoBuf.ProtoWriter.WriteBoolean(isDead, writer);
			}

			if (obj.IdSpecified)
			{
				int id = obj.Id;
				ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(id, writer);
			}

			if (obj.HasC4Specified)
			{
				bool hasC4 = obj.HasC4;
				ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteBoolean(hasC4, writer);
			}

			if (obj.MvpSpecified)
			{
				bool mvp = obj.Mvp;
				ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteBoolean(mvp, writer);
			}

			if (obj.AceSpecified)
			{
				bool ace = obj.Ace;
				ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteBoolean(ace, writer);
			}

			if (obj.Ace2Specified)
			{
				bool ace2 = obj.Ace2;
				ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteBoolean(ace2, writer);
			}

			if (obj.Ace3Specified)
			{
				bool ace3 = obj.Ace3;
				ProtoBuf.ProtoWriter.WriteFieldHeader(11, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteBoolean(ace3, writer);
			}

			if (obj.CareerSpecified)
			{
				string career = obj.Career;
				if (career != null)
				{
					// Career is field 12 as a string, with header (12 << 3) | 2 = 0x62 followed by
					// the length and UTF-8 bytes.
					ProtoBuf.ProtoWriter.WriteFieldHeader(12, ProtoBuf.WireType.String, writer);
					ProtoBuf.ProtoWriter.WriteString(career, writer);
				}
			}

			if (obj.PingSpecified)
			{
				int ping = obj.Ping;
				ProtoBuf.ProtoWriter.WriteFieldHeader(13, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(ping, writer);
			}

			if (obj.AssistsNumSpecified)
			{
				int assistsNum = obj.AssistsNum;
				ProtoBuf.ProtoWriter.WriteFieldHeader(14, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(assistsNum, writer);
			}

			if (obj.TeamNameSpecified)
			{
				string teamName = obj.TeamName;
				if (teamName != null)
				{
					ProtoBuf.ProtoWriter.WriteFieldHeader(15, ProtoBuf.WireType.String, writer);
					ProtoBuf.ProtoWriter.WriteString(teamName, writer);
				}
			}

			if (obj.NurseSpecified)
			{
				bool nurse = obj.Nurse;
				// From field 16 onward the header needs two bytes: (16 << 3) | 0 = 128, which
				// encodes as the varint 80 01, followed by the 0 or 1 byte.
				ProtoBuf.ProtoWriter.WriteFieldHeader(16, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteBoolean(nurse, writer);
			}

			if (obj.ReliveNumSpecified)
			{
				int reliveNum = obj.ReliveNum;
				ProtoBuf.ProtoWriter.WriteFieldHeader(17, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(reliveNum, writer);
			}

			if (obj.ScoreSpecified)
			{
				int score = obj.Score;
				ProtoBuf.ProtoWriter.WriteFieldHeader(18, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(score, writer);
			}

			if (obj.HasHeroWeaponSpecified)
			{
				bool hasHeroWeapon = obj.HasHeroWeapon;
				ProtoBuf.ProtoWriter.WriteFieldHeader(19, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteBoolean(hasHeroWeapon, writer);
			}

			if (obj.LeaderSpecified)
			{
				bool leader = obj.Leader;
				ProtoBuf.ProtoWriter.WriteFieldHeader(20, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteBoolean(leader, writer);
			}

			if (obj.MaxHidePackSpecified)
			{
				bool maxHidePack = obj.MaxHidePack;
				ProtoBuf.ProtoWriter.WriteFieldHeader(21, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteBoolean(maxHidePack, writer);
			}

			if (obj.MaxOpenPackSpecified)
			{
				bool maxOpenPack = obj.MaxOpenPack;
				ProtoBuf.ProtoWriter.WriteFieldHeader(22, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteBoolean(maxOpenPack, writer);
			}

			if (obj.KdKingSpecified)
			{
				bool kdKing = obj.KdKing;
				ProtoBuf.ProtoWriter.WriteFieldHeader(23, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteBoolean(kdKing, writer);
			}

			if (obj.TreatmentScoreSpecified)
			{
				int treatmentScore = obj.TreatmentScore;
				ProtoBuf.ProtoWriter.WriteFieldHeader(24, ProtoBuf.WireType.Variant, writer);
				// TreatmentScore, field 24, has header (24 << 3) | 0 = 192, which encodes as the
				// varint C0 01.
				ProtoBuf.ProtoWriter.WriteInt32(treatmentScore, writer);
			}

			if (obj.TerminatorSpecified)
			{
				bool terminator = obj.Terminator;
				ProtoBuf.ProtoWriter.WriteFieldHeader(25, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteBoolean(terminator, writer);
			}

			if (obj.OverloadSpecified)
			{
				bool overload = obj.Overload;
				ProtoBuf.ProtoWriter.WriteFieldHeader(26, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteBoolean(overload, writer);
			}

			if (obj.LvSpecified)
			{
				int lv = obj.Lv;
				ProtoBuf.ProtoWriter.WriteFieldHeader(27, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(lv, writer);
			}

			if (obj.KnifeKillSpecified)
			{
				int knifeKill = obj.KnifeKill;
				ProtoBuf.ProtoWriter.WriteFieldHeader(28, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(knifeKill, writer);
			}

			if (obj.HidePackNumSpecified)
			{
				int hidePackNum = obj.HidePackNum;
				ProtoBuf.ProtoWriter.WriteFieldHeader(29, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(hidePackNum, writer);
			}

			if (obj.OpenPackNumSpecified)
			{
				int openPackNum = obj.OpenPackNum;
				ProtoBuf.ProtoWriter.WriteFieldHeader(30, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(openPackNum, writer);
			}

			if (obj.GoldHunterSpecified)
			{
				bool goldHunter = obj.GoldHunter;
				ProtoBuf.ProtoWriter.WriteFieldHeader(31, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteBoolean(goldHunter, writer);
			}

			if (obj.AllMoneySpecified)
			{
				int allMoney = obj.AllMoney;
				// AllMoney is the highest number, field 32: (32 << 3) | 0 = 256, encoded as the
				// header bytes 80 02, followed by the value's varint.
				ProtoBuf.ProtoWriter.WriteFieldHeader(32, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(allMoney, writer);
			}

			// Any stored extension data comes after all 32 known fields, keeping the output in
			// ascending field order for its known part.
			ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
		}
	}
}
