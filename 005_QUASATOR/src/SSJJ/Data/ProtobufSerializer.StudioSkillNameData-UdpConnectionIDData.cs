/*
 * Converts a set of game message records to protocol-buffer bytes and back. Each record type has
 * one Write and one Read overload, and C# overload resolution picks the pair from the type of the
 * first argument. Each Write checks the exact runtime type, emits fields in ascending field order,
 * skips optional fields whose Specified flag is false, and appends any unknown fields kept from an
 * earlier read. Each Read loops over field headers until the reader reports zero, creates the
 * target on first need, stores values with their Specified flags, and keeps unrecognised fields as
 * extension data. The TowerDefenseMessageType pair maps enum values 0 to 56 one-to-one to varints,
 * and TowerEventEntityData nests a BaseEventEntityData message inside its own through sub-item
 * tokens.
 */
using System;
using ProtoBuf.Meta;

using QUASATOR = SSJJ;
namespace SSJJ.Data
{
    public sealed partial class ProtobufSerializer: TypeModel
    {
        /// <summary>
        /// Fills a StudioSkillNameData from the reader's current message, or from the current
        /// sub-message if a caller has opened one. If data is non-null, it is merged into: fields
        /// present on the wire overwrite its properties and absent fields keep their values. If
        /// data is null, a fresh instance is built. The result is never null.
        /// </summary>
        private static QUASATOR.Data.StudioSkillNameData Read(QUASATOR.Data.StudioSkillNameData data, ProtoBuf.ProtoReader reader)
        {
            // Holds the field number taken from each tag; a protobuf tag packs the number and the
            // wire type, and ReadFieldHeader returns only the number.
            int fieldNumber;
            // ReadFieldHeader yields 0 at the end of the message or the active sub-item, which
            // ends the loop; an empty payload skips the loop entirely.
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
            {
                // Fields may arrive in any order and any number of times, so each one is handled
                // on its own as it is met.
                switch (fieldNumber)
                {
                    // Field 1 holds the skill name as a length-delimited string.
                    case 1:
                        {
                            // The instance is made only on first need, so a caller-supplied object
                            // is reused, and a new one exists before any value is stored into it.
                            if (data == null)
                            {
                                QUASATOR.Data.StudioSkillNameData created = new QUASATOR.Data.StudioSkillNameData();
                                // NoteObject registers the new instance with the reader, and every
                                // instance this method creates goes through it before receiving
                                // values.
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                data = created;
                            }
                            // ReadString decodes the length prefix and then that many UTF-8 bytes.
                            string skillName = reader.ReadString();
                            // A null from ReadString leaves the previous SkillName in place, but
                            // the Specified flag below is still set.
                            if (skillName != null)
                                data.SkillName = skillName;
                            // Records that field 1 was seen; if field 1 repeats, each copy
                            // overwrites the name, so the last copy wins.
                            data.SkillNameSpecified = true;
                            break;
                        }
                    // Any other field number, for example 9, does not belong to this type; it is
                    // kept with the object rather than dropped.
                    default:
                    {
                        if (data == null)
                        {
                            QUASATOR.Data.StudioSkillNameData created = new QUASATOR.Data.StudioSkillNameData();
                            ProtoBuf.ProtoReader.NoteObject(created, reader);
                            data = created;
                        }
                        // The cast requires StudioSkillNameData to implement IExtensible, or it
                        // throws InvalidCastException; the reader copies the raw field, header and
                        // value, into the object's extension store.
                        reader.AppendExtensionData((ProtoBuf.IExtensible)data);
                        break;
                    }
                }
            }
            // Reached only when the message had no fields and no object was passed in; a blank
            // instance is returned so callers never get null.
            if (data == null)
            {
                QUASATOR.Data.StudioSkillNameData created = new QUASATOR.Data.StudioSkillNameData();
                ProtoBuf.ProtoReader.NoteObject(created, reader);
                data = created;
            }
            // Returns either the caller's object, updated in place, or the instance created above.
            return data;
        }
        /// <summary>
        /// Serialises a TacticsSoundData into the writer. All four fields are optional and are
        /// written only when their Specified flag is true, in field order 1 to 4, followed by any
        /// extension data. data must be non-null, because GetType on null throws
        /// NullReferenceException.
        /// </summary>
        private static void Write(QUASATOR.Data.TacticsSoundData data, ProtoBuf.ProtoWriter writer)
        {
            // Only the exact type is accepted; an instance of a derived class makes
            // ThrowUnexpectedSubtype throw rather than being written as its base.
            if (data.GetType() != typeof(TacticsSoundData))
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TacticsSoundData), data.GetType());
            // A false flag omits the field even if SoundId holds a nonzero value, so the reader
            // then leaves its own SoundId and flag untouched.
            if (data.SoundIdSpecified)
            {
                int soundId = data.SoundId;
                // The tag for field 1 with varint wire type is (1 << 3) | 0 = 0x08; SoundId 300
                // then follows as the two varint bytes AC 02.
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
                // WriteInt32 uses protobuf int32 encoding, so a negative SoundId such as -1 takes
                // ten varint bytes.
                ProtoBuf.ProtoWriter.WriteInt32(soundId, writer);
            }
            if (data.PlayerIdSpecified)
            {
                int playerId = data.PlayerId;
                // The tag for field 2 with varint wire type is (2 << 3) | 0 = 0x10.
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(playerId, writer);
            }
            if (data.IsWomanSpecified)
            {
                bool isWoman = data.IsWoman;
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
                // Booleans are sent as varints, so IsWoman true adds the bytes 18 01 (the field 3
                // tag, then the value 1).
                ProtoBuf.ProtoWriter.WriteBoolean(isWoman, writer);
            }
            if (data.PlayerNameSpecified)
            {
                string playerName = data.PlayerName;
                // If PlayerNameSpecified is true but PlayerName is null, field 4 is left out
                // entirely rather than written as an empty string.
                if (playerName != null)
                {
                    // Field 4 with length-delimited wire type gives the tag (4 << 3) | 2 = 0x22,
                    // followed by the byte length and the UTF-8 bytes.
                    ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);
                    ProtoBuf.ProtoWriter.WriteString(playerName, writer);
                }
            }
            // Emits, after the known fields, any unrecognised fields that Read stored on this
            // object, so they survive a read-write round trip; the cast throws
            // InvalidCastException if the type does not implement IExtensible.
            ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible)data, writer);
        }
        /// <summary>
        /// Reads a TacticsSoundData with the same merge rules as the StudioSkillNameData overload:
        /// a passed object is updated in place, a null one is created at the first field, and an
        /// empty message yields a blank instance. Fields 1 to 4 each set a value and its Specified
        /// flag, so the flags show which fields arrived.
        /// </summary>
        private static QUASATOR.Data.TacticsSoundData Read(QUASATOR.Data.TacticsSoundData data, ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        {
                            if (data == null)
                            {
                                QUASATOR.Data.TacticsSoundData created = new QUASATOR.Data.TacticsSoundData();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                data = created;
                            }
                            // ReadInt32 decodes the varint; a ten-byte negative encoding yields a
                            // negative SoundId.
                            int soundId = reader.ReadInt32();
                            data.SoundId = soundId;
                            // If field 1 arrives twice, first 4 and then 9, SoundId ends at 9 and
                            // the flag stays true.
                            data.SoundIdSpecified = true;
                            break;
                        }
                    case 2:
                        {
                            if (data == null)
                            {
                                QUASATOR.Data.TacticsSoundData created = new QUASATOR.Data.TacticsSoundData();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                data = created;
                            }
                            // PlayerId is stored as read; no range is checked here.
                            int playerId = reader.ReadInt32();
                            data.PlayerId = playerId;
                            data.PlayerIdSpecified = true;
                            break;
                        }
                    case 3:
                        {
                            if (data == null)
                            {
                                QUASATOR.Data.TacticsSoundData created = new QUASATOR.Data.TacticsSoundData();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                data = created;
                            }
                            // Reads the varint written for field 3 as a boolean, so the bytes 18
                            // 01 give IsWoman true.
                            bool isWoman = reader.ReadBoolean();
                            data.IsWoman = isWoman;
                            data.IsWomanSpecified = true;
                            break;
                        }
                    case 4:
                        {
                            if (data == null)
                            {
                                QUASATOR.Data.TacticsSoundData created = new QUASATOR.Data.TacticsSoundData();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                data = created;
                            }
                            string playerName = reader.ReadString();
                            // A null leaves any existing PlayerName untouched, while
                            // PlayerNameSpecified is still set to true below.
                            if (playerName != null)
                                data.PlayerName = playerName;
                            data.PlayerNameSpecified = true;
                            break;
                        }
                    default:
                    {
                        if (data == null)
                        {
                            QUASATOR.Data.TacticsSoundData created = new QUASATOR.Data.TacticsSoundData();
                            ProtoBuf.ProtoReader.NoteObject(created, reader);
                            data = created;
                        }
                        // Unknown field numbers such as 5 go into the object's extension data, and
                        // the TacticsSoundData Write appends them after field 4.
                        reader.AppendExtensionData((ProtoBuf.IExtensible)data);
                        break;
                    }
                }
            }
            // data is null here only when nothing was passed in and the message held no fields.
            if (data == null)
            {
                QUASATOR.Data.TacticsSoundData created = new QUASATOR.Data.TacticsSoundData();
                ProtoBuf.ProtoReader.NoteObject(created, reader);
                data = created;
            }
            return data;
        }
        /// <summary>
        /// Writes TcpConnectionIDData as one field that is always present: Id goes out with no
        /// Specified check, so an Id of 0 still produces the two bytes 08 00.
        /// </summary>
        private static void Write(QUASATOR.Data.TcpConnectionIDData data, ProtoBuf.ProtoWriter writer)
        {
            if (data.GetType() != typeof(TcpConnectionIDData))
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TcpConnectionIDData), data.GetType());
            int id = data.Id;
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            // Id 5 encodes as 08 05 and Id 300 as 08 AC 02; the byte 08 is field 1 with varint
            // wire type.
            ProtoBuf.ProtoWriter.WriteInt32(id, writer);
            // Unknown fields kept by Read are written after field 1.
            ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible)data, writer);
        }
        /// <summary>
        /// Reads a TcpConnectionIDData. Field 1 sets Id directly with no Specified flag, so a
        /// message without field 1 leaves Id at whatever the passed-in or newly constructed object
        /// already held.
        /// </summary>
        private static QUASATOR.Data.TcpConnectionIDData Read(QUASATOR.Data.TcpConnectionIDData data, ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        {
                            if (data == null)
                            {
                                QUASATOR.Data.TcpConnectionIDData created = new QUASATOR.Data.TcpConnectionIDData();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                data = created;
                            }
                            int id = reader.ReadInt32();
                            // Repeated field 1 entries overwrite each other, so the last Id on the
                            // wire is kept.
                            data.Id = id;
                            break;
                        }
                    default:
                    {
                        if (data == null)
                        {
                            QUASATOR.Data.TcpConnectionIDData created = new QUASATOR.Data.TcpConnectionIDData();
                            ProtoBuf.ProtoReader.NoteObject(created, reader);
                            data = created;
                        }
                        // Any other field is kept in the extension store, and Write emits it again
                        // after Id.
                        reader.AppendExtensionData((ProtoBuf.IExtensible)data);
                        break;
                    }
                }
            }
            // An empty message with no incoming object yields a new TcpConnectionIDData, never
            // null.
            if (data == null)
            {
                QUASATOR.Data.TcpConnectionIDData created = new QUASATOR.Data.TcpConnectionIDData();
                ProtoBuf.ProtoReader.NoteObject(created, reader);
                data = created;
            }
            return data;
        }
        /// <summary>
        /// Writes TestLoginData: SceneId as field 1 and TeamId as field 2, both varints, and
        /// Weapons as field 3 string. Each is written only when its Specified flag is set, and any
        /// extension data follows.
        /// </summary>
        private static void Write(QUASATOR.Data.TestLoginData data, ProtoBuf.ProtoWriter writer)
        {
            if (data.GetType() != typeof(TestLoginData))
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TestLoginData), data.GetType());
            if (data.SceneIdSpecified)
            {
                int sceneId = data.SceneId;
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
                // SceneId 7 with the flag set writes 08 07; with the flag cleared nothing is
                // written, even if SceneId is nonzero.
                ProtoBuf.ProtoWriter.WriteInt32(sceneId, writer);
            }
            if (data.TeamIdSpecified)
            {
                int teamId = data.TeamId;
                // The tag for field 2 with varint wire type is (2 << 3) | 0 = 0x10, so TeamId 1
                // writes 10 01.
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(teamId, writer);
            }
            if (data.WeaponsSpecified)
            {
                string weapons = data.Weapons;
                // A null Weapons string is skipped even when WeaponsSpecified is true, so the
                // reader sees no field 3 and does not set its WeaponsSpecified.
                if (weapons != null)
                {
                    // The tag is (3 << 3) | 2 = 0x1A; an empty, non-null string is still written,
                    // as 1A 00.
                    ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
                    ProtoBuf.ProtoWriter.WriteString(weapons, writer);
                }
            }
            ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible)data, writer);
        }
        /// <summary>
        /// Reads TestLoginData into the passed object or a new one, setting each field and its
        /// Specified flag. Fields 1 and 2 are varint int32 values and field 3 is a string; unknown
        /// fields become extension data.
        /// </summary>
        private static QUASATOR.Data.TestLoginData Read(QUASATOR.Data.TestLoginData data, ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        {
                            if (data == null)
                            {
                                QUASATOR.Data.TestLoginData created = new QUASATOR.Data.TestLoginData();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                data = created;
                            }
                            int sceneId = reader.ReadInt32();
                            data.SceneId = sceneId;
                            // Setting the flag means a Write of the same object emits field 1
                            // again, which keeps the read and write sides symmetric.
                            data.SceneIdSpecified = true;
                            break;
                        }
                    case 2:
                        {
                            if (data == null)
                            {
                                QUASATOR.Data.TestLoginData created = new QUASATOR.Data.TestLoginData();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                data = created;
                            }
                            int teamId = reader.ReadInt32();
                            data.TeamId = teamId;
                            // A second field 2 on the wire replaces the first value.
                            data.TeamIdSpecified = true;
                            break;
                        }
                    case 3:
                        {
                            if (data == null)
                            {
                                QUASATOR.Data.TestLoginData created = new QUASATOR.Data.TestLoginData();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                data = created;
                            }
                            string weapons = reader.ReadString();
                            // A null leaves the existing Weapons value but still marks field 3 as
                            // present.
                            if (weapons != null)
                                data.Weapons = weapons;
                            data.WeaponsSpecified = true;
                            break;
                        }
                    default:
                    {
                        if (data == null)
                        {
                            QUASATOR.Data.TestLoginData created = new QUASATOR.Data.TestLoginData();
                            ProtoBuf.ProtoReader.NoteObject(created, reader);
                            data = created;
                        }
                        // Unrecognised field numbers, for example 4, are stored rather than
                        // skipped, and they reappear after field 3 when this object is written.
                        reader.AppendExtensionData((ProtoBuf.IExtensible)data);
                        break;
                    }
                }
            }
            // Makes sure a non-null TestLoginData is returned even for an empty message.
            if (data == null)
            {
                QUASATOR.Data.TestLoginData created = new QUASATOR.Data.TestLoginData();
                ProtoBuf.ProtoReader.NoteObject(created, reader);
                data = created;
            }
            return data;
        }
        /// <summary>
        /// Writes TimeData as field 1 varint every time, then the extension data; a Time of 0 is
        /// still sent as 08 00 because there is no Specified check.
        /// </summary>
        private static void Write(QUASATOR.Data.TimeData data, ProtoBuf.ProtoWriter writer)
        {
            if (data.GetType() != typeof(TimeData))
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TimeData), data.GetType());
            int time = data.Time;
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            // Time 1000 encodes as 08 E8 07: the low seven bits 0x68 carry the continuation bit to
            // give E8, and the rest is 7.
            ProtoBuf.ProtoWriter.WriteInt32(time, writer);
            ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible)data, writer);
        }
        /// <summary>
        /// Reads TimeData; field 1 sets Time directly with no presence flag, so a missing field 1
        /// leaves Time as it was on the passed or new object.
        /// </summary>
        private static QUASATOR.Data.TimeData Read(QUASATOR.Data.TimeData data, ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        {
                            if (data == null)
                            {
                                QUASATOR.Data.TimeData created = new QUASATOR.Data.TimeData();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                data = created;
                            }
                            int time = reader.ReadInt32();
                            // If field 1 appears more than once, the last value wins.
                            data.Time = time;
                            break;
                        }
                    default:
                    {
                        if (data == null)
                        {
                            QUASATOR.Data.TimeData created = new QUASATOR.Data.TimeData();
                            ProtoBuf.ProtoReader.NoteObject(created, reader);
                            data = created;
                        }
                        // Other field numbers are kept as extension data for the TimeData Write to
                        // append.
                        reader.AppendExtensionData((ProtoBuf.IExtensible)data);
                        break;
                    }
                }
            }
            // Empty input with no incoming object still returns a fresh instance.
            if (data == null)
            {
                QUASATOR.Data.TimeData created = new QUASATOR.Data.TimeData();
                ProtoBuf.ProtoReader.NoteObject(created, reader);
                data = created;
            }
            return data;
        }
        /// <summary>
        /// Writes a TowerDefenseMessageType as field 1 with varint wire type. The switch accepts
        /// only the values 0 to 56 and writes each as the same integer, so value 12 produces 08 0C.
        /// </summary>
        private static void Write(QUASATOR.Data.TowerDefenseMessageType messageType, ProtoBuf.ProtoWriter writer)
        {
            // Every accepted value shares this field 1 tag, so the tag is written once, before the
            // switch.
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            switch (messageType)
            {
                // Each case writes the enum member's number unchanged; because the cases are
                // explicit, only 0 to 56 get through.
                case (QUASATOR.Data.TowerDefenseMessageType)0:
                {
                    ProtoBuf.ProtoWriter.WriteInt32(0, writer);
                    break;
                }
                case (QUASATOR.Data.TowerDefenseMessageType)1:
                {
                    ProtoBuf.ProtoWriter.WriteInt32(1, writer);
                    break;
                }
                case (QUASATOR.Data.TowerDefenseMessageType)2:
                {
                    ProtoBuf.ProtoWriter.WriteInt32(2, writer);
                    break;
                }
                case (QUASATOR.Data.TowerDefenseMessageType)3:
                {
                    ProtoBuf.ProtoWriter.WriteInt32(3, writer);
                    break;
                }
                case (QUASATOR.Data.TowerDefenseMessageType)4:
                {
                    ProtoBuf.ProtoWriter.WriteInt32(4, writer);
                    break;
                }
                case (QUASATOR.Data.TowerDefenseMessageType)5:
                {
                    ProtoBuf.ProtoWriter.WriteInt32(5, writer);
                    break;
                }
                case (QUASATOR.Data.TowerDefenseMessageType)6:
                {
                    ProtoBuf.ProtoWriter.WriteInt32(6, writer);
                    break;
                }
                case (QUASATOR.Data.TowerDefenseMessageType)7:
                {
                    ProtoBuf.ProtoWriter.WriteInt32(7, writer);
                    break;
                }
                case (QUASATOR.Data.TowerDefenseMessageType)8:
                {
                    ProtoBuf.ProtoWriter.WriteInt32(8, writer);
                    break;
                }
                case (QUASATOR.Data.TowerDefenseMessageType)9:
                {
                    ProtoBuf.ProtoWriter.WriteInt32(9, writer);
                    break;
                }
                case (QUASATOR.Data.TowerDefenseMessageType)10:
                {
                    ProtoBuf.ProtoWriter.WriteInt32(10, writer);
                    break;
                }
                case (QUASATOR.Data.TowerDefenseMessageType)11:
                {
                    ProtoBuf.ProtoWriter.WriteInt32(11, writer);
                    break;
                }
                case (QUASATOR.Data.TowerDefenseMessageType)12:
                {
                    ProtoBuf.ProtoWriter.WriteInt32(12, writer);
                    break;
                }
                case (QUASATOR.Data.TowerDefenseMessageType)13:
                {
                    ProtoBuf.ProtoWriter.WriteInt32(13, writer);
                    break;
                }
                case (QUASATOR.Data.TowerDefenseMessageType)14:
                {
                    ProtoBuf.ProtoWriter.WriteInt32(14, writer);
                    break;
                }
                case (QUASATOR.Data.TowerDefenseMessageType)15:
                {
                    ProtoBuf.ProtoWriter.WriteInt32(15, writer);
                    break;
                }
                case (QUASATOR.Data.TowerDefenseMessageType)16:
                {
                    ProtoBuf.ProtoWriter.WriteInt32(16, writer);
                    break;
                }
                case (QUASATOR.Data.TowerDefenseMessageType)17:
                {
                    ProtoBuf.ProtoWriter.WriteInt32(17, writer);
                    break;
                }
                case (QUASATOR.Data.TowerDefenseMessageType)18:
                {
                    ProtoBuf.ProtoWriter.WriteInt32(18, writer);
                    break;
                }
                case (QUASATOR.Data.TowerDefenseMessageType)19:
                {
                    ProtoBuf.ProtoWriter.WriteInt32(19, writer);
                    break;
                }
                case (QUASATOR.Data.TowerDefenseMessageType)20:
                {
                    ProtoBuf.ProtoWriter.WriteInt32(20, writer);
                    break;
                }
                case (QUASATOR.Data.TowerDefenseMessageType)21:
                {
                    ProtoBuf.ProtoWriter.WriteInt32(21, writer);
                    break;
                }
                case (QUASATOR.Data.TowerDefenseMessageType)22:
                {
                    ProtoBuf.ProtoWriter.WriteInt32(22, writer);
                    break;
                }
                case (QUASATOR.Data.TowerDefenseMessageType)23:
                {
                    ProtoBuf.ProtoWriter.WriteInt32(23, writer);
                    break;
                }
                case (QUASATOR.Data.TowerDefenseMessageType)24:
                {
                    ProtoBuf.ProtoWriter.WriteInt32(24, writer);
                    break;
                }
                case (QUASATOR.Data.TowerDefenseMessageType)25:
                {
                    ProtoBuf.ProtoWriter.WriteInt32(25, writer);
                    break;
                }
                case (QUASATOR.Data.TowerDefenseMessageType)26:
                {
                    ProtoBuf.ProtoWriter.WriteInt32(26, writer);
                    break;
                }
                case (QUASATOR.Data.TowerDefenseMessageType)27:
                {
                    ProtoBuf.ProtoWriter.WriteInt32(27, writer);
                    break;
                }
                case (QUASATOR.Data.TowerDefenseMessageType)28:
                {
                    ProtoBuf.ProtoWriter.WriteInt32(28, writer);
                    break;
                }
                case (QUASATOR.Data.TowerDefenseMessageType)29:
                {
                    ProtoBuf.ProtoWriter.WriteInt32(29, writer);
                    break;
                }
                case (QUASATOR.Data.TowerDefenseMessageType)30:
                {
                    ProtoBuf.ProtoWriter.WriteInt32(30, writer);
                    break;
                }
                case (QUASATOR.Data.TowerDefenseMessageType)31:
                {
                    ProtoBuf.ProtoWriter.WriteInt32(31, writer);
                    break;
                }
                case (QUASATOR.Data.TowerDefenseMessageType)32:
                {
                    ProtoBuf.ProtoWriter.WriteInt32(32, writer);
                    break;
                }
                case (QUASATOR.Data.TowerDefenseMessageType)33:
                {
                    ProtoBuf.ProtoWriter.WriteInt32(33, writer);
                    break;
                }
                case (QUASATOR.Data.TowerDefenseMessageType)34:
                {
                    ProtoBuf.ProtoWriter.WriteInt32(34, writer);
                    break;
                }
                case (QUASATOR.Data.TowerDefenseMessageType)35:
                {
                    ProtoBuf.ProtoWriter.WriteInt32(35, writer);
                    break;
                }
                case (QUASATOR.Data.TowerDefenseMessageType)36:
                {
                    ProtoBuf.ProtoWriter.WriteInt32(36, writer);
                    break;
                }
                case (QUASATOR.Data.TowerDefenseMessageType)37:
                {
                    ProtoBuf.ProtoWriter.WriteInt32(37, writer);
                    break;
                }
                case (QUASATOR.Data.TowerDefenseMessageType)38:
                {
                    ProtoBuf.ProtoWriter.WriteInt32(38, writer);
                    break;
                }
                case (QUASATOR.Data.TowerDefenseMessageType)39:
                {
                    ProtoBuf.ProtoWriter.WriteInt32(39, writer);
                    break;
                }
                case (QUASATOR.Data.TowerDefenseMessageType)40:
                {
                    ProtoBuf.ProtoWriter.WriteInt32(40, writer);
                    break;
                }
                case (QUASATOR.Data.TowerDefenseMessageType)41:
                {
                    ProtoBuf.ProtoWriter.WriteInt32(41, writer);
                    break;
                }
                case (QUASATOR.Data.TowerDefenseMessageType)42:
                {
                    ProtoBuf.ProtoWriter.WriteInt32(42, writer);
                    break;
                }
                case (QUASATOR.Data.TowerDefenseMessageType)43:
                {
                    ProtoBuf.ProtoWriter.WriteInt32(43, writer);
                    break;
                }
                case (QUASATOR.Data.TowerDefenseMessageType)44:
                {
                    ProtoBuf.ProtoWriter.WriteInt32(44, writer);
                    break;
                }
                case (QUASATOR.Data.TowerDefenseMessageType)45:
                {
                    ProtoBuf.ProtoWriter.WriteInt32(45, writer);
                    break;
                }
                case (QUASATOR.Data.TowerDefenseMessageType)46:
                {
                    ProtoBuf.ProtoWriter.WriteInt32(46, writer);
                    break;
                }
                case (QUASATOR.Data.TowerDefenseMessageType)47:
                {
                    ProtoBuf.ProtoWriter.WriteInt32(47, writer);
                    break;
                }
                case (QUASATOR.Data.TowerDefenseMessageType)48:
                {
                    ProtoBuf.ProtoWriter.WriteInt32(48, writer);
                    break;
                }
                case (QUASATOR.Data.TowerDefenseMessageType)49:
                {
                    ProtoBuf.ProtoWriter.WriteInt32(49, writer);
                    break;
                }
                case (QUASATOR.Data.TowerDefenseMessageType)50:
                {
                    ProtoBuf.ProtoWriter.WriteInt32(50, writer);
                    break;
                }
                case (QUASATOR.Data.TowerDefenseMessageType)51:
                {
                    ProtoBuf.ProtoWriter.WriteInt32(51, writer);
                    break;
                }
                case (QUASATOR.Data.TowerDefenseMessageType)52:
                {
                    ProtoBuf.ProtoWriter.WriteInt32(52, writer);
                    break;
                }
                case (QUASATOR.Data.TowerDefenseMessageType)53:
                {
                    ProtoBuf.ProtoWriter.WriteInt32(53, writer);
                    break;
                }
                case (QUASATOR.Data.TowerDefenseMessageType)54:
                {
                    ProtoBuf.ProtoWriter.WriteInt32(54, writer);
                    break;
                }
                case (QUASATOR.Data.TowerDefenseMessageType)55:
                {
                    ProtoBuf.ProtoWriter.WriteInt32(55, writer);
                    break;
                }
                case (QUASATOR.Data.TowerDefenseMessageType)56:
                {
                    ProtoBuf.ProtoWriter.WriteInt32(56, writer);
                    break;
                }
                // Any value outside 0 to 56, such as 57 or -1 cast to the enum, reaches
                // ThrowEnumException, which throws instead of writing an arbitrary integer.
                default:
                {
                    ProtoBuf.ProtoWriter.ThrowEnumException(writer, messageType);
                    break;
                }
            }
        }
        /// <summary>
        /// Decodes the varint at the reader's current position into a TowerDefenseMessageType,
        /// accepting 0 to 56 and throwing for anything else. It reads only the value, so the caller
        /// must already have consumed the field header.
        /// </summary>
        private static QUASATOR.Data.TowerDefenseMessageType Read(global::SSJJ.Data.TowerDefenseMessageType messageType, ProtoBuf.ProtoReader reader)
        {
            // Starts at the enum's zero value; every path that does not throw overwrites it.
            QUASATOR.Data.TowerDefenseMessageType result = default(QUASATOR.Data.TowerDefenseMessageType);
            // Uses protobuf int32 decoding, so the ten-byte form of a negative number decodes to a
            // negative int, which falls to the default case.
            int wireValue = reader.ReadInt32();
            switch (wireValue)
            {
                // Wire values 0 to 56 map to the enum member with the same number; for example, 0C
                // becomes value 12.
                case 0:
                {
                    result = (QUASATOR.Data.TowerDefenseMessageType)0;
                    break;
                }
                case 1:
                {
                    result = (QUASATOR.Data.TowerDefenseMessageType)1;
                    break;
                }
                case 2:
                {
                    result = (QUASATOR.Data.TowerDefenseMessageType)2;
                    break;
                }
                case 3:
                {
                    result = (QUASATOR.Data.TowerDefenseMessageType)3;
                    break;
                }
                case 4:
                {
                    result = (QUASATOR.Data.TowerDefenseMessageType)4;
                    break;
                }
                case 5:
                {
                    result = (QUASATOR.Data.TowerDefenseMessageType)5;
                    break;
                }
                case 6:
                {
                    result = (QUASATOR.Data.TowerDefenseMessageType)6;
                    break;
                }
                case 7:
                {
                    result = (QUASATOR.Data.TowerDefenseMessageType)7;
                    break;
                }
                case 8:
                {
                    result = (QUASATOR.Data.TowerDefenseMessageType)8;
                    break;
                }
                case 9:
                {
                    result = (QUASATOR.Data.TowerDefenseMessageType)9;
                    break;
                }
                case 10:
                {
                    result = (QUASATOR.Data.TowerDefenseMessageType)10;
                    break;
                }
                case 11:
                {
                    result = (QUASATOR.Data.TowerDefenseMessageType)11;
                    break;
                }
                case 12:
                {
                    result = (QUASATOR.Data.TowerDefenseMessageType)12;
                    break;
                }
                case 13:
                {
                    result = (QUASATOR.Data.TowerDefenseMessageType)13;
                    break;
                }
                case 14:
                {
                    result = (QUASATOR.Data.TowerDefenseMessageType)14;
                    break;
                }
                case 15:
                {
                    result = (QUASATOR.Data.TowerDefenseMessageType)15;
                    break;
                }
                case 16:
                {
                    result = (QUASATOR.Data.TowerDefenseMessageType)16;
                    break;
                }
                case 17:
                {
                    result = (QUASATOR.Data.TowerDefenseMessageType)17;
                    break;
                }
                case 18:
                {
                    result = (QUASATOR.Data.TowerDefenseMessageType)18;
                    break;
                }
                case 19:
                {
                    result = (QUASATOR.Data.TowerDefenseMessageType)19;
                    break;
                }
                case 20:
                {
                    result = (QUASATOR.Data.TowerDefenseMessageType)20;
                    break;
                }
                case 21:
                {
                    result = (QUASATOR.Data.TowerDefenseMessageType)21;
                    break;
                }
                case 22:
                {
                    result = (QUASATOR.Data.TowerDefenseMessageType)22;
                    break;
                }
                case 23:
                {
                    result = (QUASATOR.Data.TowerDefenseMessageType)23;
                    break;
                }
                case 24:
                {
                    result = (QUASATOR.Data.TowerDefenseMessageType)24;
                    break;
                }
                case 25:
                {
                    result = (QUASATOR.Data.TowerDefenseMessageType)25;
                    break;
                }
                case 26:
                {
                    result = (QUASATOR.Data.TowerDefenseMessageType)26;
                    break;
                }
                case 27:
                {
                    result = (QUASATOR.Data.TowerDefenseMessageType)27;
                    break;
                }
                case 28:
                {
                    result = (QUASATOR.Data.TowerDefenseMessageType)28;
                    break;
                }
                case 29:
                {
                    result = (QUASATOR.Data.TowerDefenseMessageType)29;
                    break;
                }
                case 30:
                {
                    result = (QUASATOR.Data.TowerDefenseMessageType)30;
                    break;
                }
                case 31:
                {
                    result = (QUASATOR.Data.TowerDefenseMessageType)31;
                    break;
                }
                case 32:
                {
                    result = (QUASATOR.Data.TowerDefenseMessageType)32;
                    break;
                }
                case 33:
                {
                    result = (QUASATOR.Data.TowerDefenseMessageType)33;
                    break;
                }
                case 34:
                {
                    result = (QUASATOR.Data.TowerDefenseMessageType)34;
                    break;
                }
                case 35:
                {
                    result = (QUASATOR.Data.TowerDefenseMessageType)35;
                    break;
                }
                case 36:
                {
                    result = (QUASATOR.Data.TowerDefenseMessageType)36;
                    break;
                }
                case 37:
                {
                    result = (QUASATOR.Data.TowerDefenseMessageType)37;
                    break;
                }
                case 38:
                {
                    result = (QUASATOR.Data.TowerDefenseMessageType)38;
                    break;
                }
                case 39:
                {
                    result = (QUASATOR.Data.TowerDefenseMessageType)39;
                    break;
                }
                case 40:
                {
                    result = (QUASATOR.Data.TowerDefenseMessageType)40;
                    break;
                }
                case 41:
                {
                    result = (QUASATOR.Data.TowerDefenseMessageType)41;
                    break;
                }
                case 42:
                {
                    result = (QUASATOR.Data.TowerDefenseMessageType)42;
                    break;
                }
                case 43:
                {
                    result = (QUASATOR.Data.TowerDefenseMessageType)43;
                    break;
                }
                case 44:
                {
                    result = (QUASATOR.Data.TowerDefenseMessageType)44;
                    break;
                }
                case 45:
                {
                    result = (QUASATOR.Data.TowerDefenseMessageType)45;
                    break;
                }
                case 46:
                {
                    result = (QUASATOR.Data.TowerDefenseMessageType)46;
                    break;
                }
                case 47:
                {
                    result = (QUASATOR.Data.TowerDefenseMessageType)47;
                    break;
                }
                case 48:
                {
                    result = (QUASATOR.Data.TowerDefenseMessageType)48;
                    break;
                }
                case 49:
                {
                    result = (QUASATOR.Data.TowerDefenseMessageType)49;
                    break;
                }
                case 50:
                {
                    result = (QUASATOR.Data.TowerDefenseMessageType)50;
                    break;
                }
                case 51:
                {
                    result = (QUASATOR.Data.TowerDefenseMessageType)51;
                    break;
                }
                case 52:
                {
                    result = (QUASATOR.Data.TowerDefenseMessageType)52;
                    break;
                }
                case 53:
                {
                    result = (QUASATOR.Data.TowerDefenseMessageType)53;
                    break;
                }
                case 54:
                {
                    result = (QUASATOR.Data.TowerDefenseMessageType)54;
                    break;
                }
                case 55:
                {
                    result = (QUASATOR.Data.TowerDefenseMessageType)55;
                    break;
                }
                case 56:
                {
                    result = (QUASATOR.Data.TowerDefenseMessageType)56;
                    break;
                }
                // Any other number, for example 57, makes ThrowEnumException throw with the enum
                // type and the raw value.
                default:
                {
                    reader.ThrowEnumException(typeof(QUASATOR.Data.TowerDefenseMessageType), wireValue);
                    break;
                }
            }
            return result;
        }
        /// <summary>
        /// Writes TowerEventEntityData: a nested BaseEventEntityData message as field 1, then Range
        /// as field 2 and Time as field 3 when their Specified flags are set, and then the
        /// extension data.
        /// </summary>
        private static void Write(QUASATOR.Data.TowerEventEntityData data, ProtoBuf.ProtoWriter writer)
        {
            if (data.GetType() != typeof(TowerEventEntityData))
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TowerEventEntityData), data.GetType());
            QUASATOR.Data.BaseEventEntityData baseEventEntity = data.BaseEventEntity;
            // A null BaseEventEntity leaves out field 1 entirely; this field has no Specified
            // flag.
            if (baseEventEntity != null)
            {
                // Nested messages use the length-delimited wire type, which gives the tag (1 << 3)
                // | 2 = 0x0A.
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
                // StartSubItem opens the nested message and returns a token; the writer fills in
                // the length prefix when the matching EndSubItem runs, so each token must be
                // closed on this same writer.
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(baseEventEntity, writer);
                // Overload resolution picks the BaseEventEntityData Write, and it writes the
                // nested fields between the two token calls.
                Write(baseEventEntity, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
            if (data.RangeSpecified)
            {
                int range = data.Range;
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
                // Range 2 gives 10 02, and Time 3 later gives 18 03.
                ProtoBuf.ProtoWriter.WriteInt32(range, writer);
            }
            if (data.TimeSpecified)
            {
                int time = data.Time;
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(time, writer);
            }
            // Extension data is appended after field 3, outside the nested sub-item.
            ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible)data, writer);
        }
        /// <summary>
        /// Reads TowerEventEntityData into a passed or new object. Field 1 is read as a nested
        /// message between StartSubItem and EndSubItem, and fields 2 and 3 set Range and Time along
        /// with their Specified flags.
        /// </summary>
        private static QUASATOR.Data.TowerEventEntityData Read(QUASATOR.Data.TowerEventEntityData data, ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        {
                            if (data == null)
                            {
                                QUASATOR.Data.TowerEventEntityData created = new QUASATOR.Data.TowerEventEntityData();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                data = created;
                            }
                            // The current BaseEventEntity, which may be null, is passed as the
                            // starting object for the nested Read.
                            QUASATOR.Data.BaseEventEntityData current = data.BaseEventEntity;
                            // StartSubItem reads the length prefix and limits the reader to the
                            // nested bytes, so the nested loop sees 0 at their end rather than at
                            // the end of the outer message.
                            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                            QUASATOR.Data.BaseEventEntityData baseEventEntity = Read(current, reader);
                            // EndSubItem takes the token from the matching StartSubItem and
                            // returns the reader to the outer message, so fields 2 and 3 after it
                            // are read at the outer level.
                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            // A null result leaves the previous BaseEventEntity unchanged.
                            if (baseEventEntity != null)
                                data.BaseEventEntity = baseEventEntity;
                            break;
                        }
                    case 2:
                        {
                            if (data == null)
                            {
                                QUASATOR.Data.TowerEventEntityData created = new QUASATOR.Data.TowerEventEntityData();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                data = created;
                            }
                            int range = reader.ReadInt32();
                            data.Range = range;
                            // The flag records field 2 as present, so Write emits Range again for
                            // this object.
                            data.RangeSpecified = true;
                            break;
                        }
                    case 3:
                        {
                            if (data == null)
                            {
                                QUASATOR.Data.TowerEventEntityData created = new QUASATOR.Data.TowerEventEntityData();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                data = created;
                            }
                            int time = reader.ReadInt32();
                            data.Time = time;
                            // Field 3 sets the value and its flag in the same way, and a duplicate
                            // field 3 overwrites the value.
                            data.TimeSpecified = true;
                            break;
                        }
                    default:
                    {
                        if (data == null)
                        {
                            QUASATOR.Data.TowerEventEntityData created = new QUASATOR.Data.TowerEventEntityData();
                            ProtoBuf.ProtoReader.NoteObject(created, reader);
                            data = created;
                        }
                        // Fields other than 1 to 3 are kept as extension data, and Write emits
                        // them after Time.
                        reader.AppendExtensionData((ProtoBuf.IExtensible)data);
                        break;
                    }
                }
            }
            // Empty input with no incoming object still yields a new instance.
            if (data == null)
            {
                QUASATOR.Data.TowerEventEntityData created = new QUASATOR.Data.TowerEventEntityData();
                ProtoBuf.ProtoReader.NoteObject(created, reader);
                data = created;
            }
            return data;
        }
        /// <summary>
        /// Writes UdpConnectionIDData with the same layout as TcpConnectionIDData: Id always goes
        /// out as field 1 varint, so Id 0 is 08 00, followed by any stored extension fields.
        /// </summary>
        private static void Write(QUASATOR.Data.UdpConnectionIDData data, ProtoBuf.ProtoWriter writer)
        {
            if (data.GetType() != typeof(UdpConnectionIDData))
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(UdpConnectionIDData), data.GetType());
            int id = data.Id;
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(id, writer);
            ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible)data, writer);
        }
        /// <summary>
        /// Reads UdpConnectionIDData. Field 1 sets Id with no presence flag and other fields go to
        /// extension data. An empty message with no incoming object returns a newly constructed
        /// instance.
        /// </summary>
        private static QUASATOR.Data.UdpConnectionIDData Read(QUASATOR.Data.UdpConnectionIDData data, ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        {
                            if (data == null)
                            {
                                QUASATOR.Data.UdpConnectionIDData created = new QUASATOR.Data.UdpConnectionIDData();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                data = created;
                            }
                            int id = reader.ReadInt32();
                            // When field 1 appears more than once, the last one on the wire
                            // decides Id.
                            data.Id = id;
                            break;
                        }
                    default:
                    {
                        if (data == null)
                        {
                            QUASATOR.Data.UdpConnectionIDData created = new QUASATOR.Data.UdpConnectionIDData();
                            ProtoBuf.ProtoReader.NoteObject(created, reader);
                            data = created;
                        }
                        // Unknown fields are kept so that the UdpConnectionIDData Write can append
                        // them after Id.
                        reader.AppendExtensionData((ProtoBuf.IExtensible)data);
                        break;
                    }
                }
            }
            if (data == null)
            {
                QUASATOR.Data.UdpConnectionIDData created = new QUASATOR.Data.UdpConnectionIDData();
                ProtoBuf.ProtoReader.NoteObject(created, reader);
                data = created;
            }
            return data;
        }
    }
}
