/*
 * Writes room settings, scene buff and weapon entities, damage display events, a hit-point display
 * enum and skill records as protobuf wire data through protobuf-net's ProtoWriter, and reads all
 * of these except skill info records back through ProtoReader. Each message Write emits its fields
 * in ascending field-number order, leaves out optional fields whose Specified flag is false, and
 * ends by appending any unknown fields stored on the instance. Each message Read loops over field
 * headers until the reader reports the end of the message. It creates the object on first need,
 * assigns each value and sets its Specified flag, and passes unknown numbers to extension storage.
 * Nested messages are framed with paired StartSubItem and EndSubItem calls, and the enum is mapped
 * value by value in both directions.
 */
using System;
using ProtoBuf.Meta;

using QUASATOR = SSJJ;
namespace SSJJ.Data {
    public sealed partial class ProtobufSerializer : TypeModel {
        /// <summary>
        /// Writes a RoomData message: RaceType as field 1 unconditionally, fields 2 to 11 only when
        /// flagged, then stored unknown fields. For example, RaceType 3 with no other flags
        /// produces the bytes 0x08 0x03, which are the header (1&lt;&lt;3)|0 followed by the varint
        /// 3.
        /// </summary>
        private static void Write(QUASATOR.Data.RoomData instance, global::ProtoBuf.ProtoWriter dest)
        {
            // Only the exact RoomData type is accepted; an instance of a derived type throws here
            // before any byte is written.
            if (instance.GetType() != typeof(QUASATOR.Data.RoomData)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(QUASATOR.Data.RoomData), instance.GetType());
            {
                // RaceType has no Specified flag, so it is written even when it is zero, and Read
                // assigns it without setting any flag.
                var tmp = instance.RaceType;
                // The Variant wire type stores the int32 as a base-128 varint; values 0 to 127
                // take one byte, while a negative value takes ten bytes under protobuf's int32
                // encoding.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(tmp, dest);
            }
            // An optional field whose flag is false is omitted entirely; a reader can tell an
            // absent field from a present zero only through the matching Specified flag.
            if (instance.SceneIdSpecified)
            {
                var tmp = instance.SceneId;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(tmp, dest);
            }
            if (instance.WinConditionSpecified)
            {
                var tmp = instance.WinCondition;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(tmp, dest);
            }
            if (instance.WinScoreSpecified)
            {
                var tmp = instance.WinScore;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(tmp, dest);
            }
            if (instance.SubRaceTypeSpecified)
            {
                var tmp = instance.SubRaceType;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(tmp, dest);
            }
            if (instance.SectionTimeSpecified)
            {
                var tmp = instance.SectionTime;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(tmp, dest);
            }
            if (instance.ReLiveTimeSpecified)
            {
                var tmp = instance.ReLiveTime;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(tmp, dest);
            }
            if (instance.IsPromiseSpecified)
            {
                var tmp = instance.IsPromise;
                // Field 8 with the varint wire type has the header byte (8<<3)|0 = 0x40.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, dest);
                // Booleans travel as varint 0 or 1, so IsPromise true costs two bytes, 0x40 0x01.
                global::ProtoBuf.ProtoWriter.WriteBoolean(tmp, dest);
            }
            if (instance.PlayerNumSpecified)
            {
                var tmp = instance.PlayerNum;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(tmp, dest);
            }
            if (instance.IsMatchSpecified)
            {
                var tmp = instance.IsMatch;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteBoolean(tmp, dest);
            }
            if (instance.PveLevelSpecified)
            {
                var tmp = instance.PveLevel;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(tmp, dest);
            }
            // Re-emits fields that an earlier Read stored because it had no case for their
            // numbers, so a read-then-write round trip keeps them; they come after all known
            // fields.
            global::ProtoBuf.ProtoWriter.AppendExtensionData(instance, dest);
        }
        /// <summary>
        /// Reads a RoomData message and merges it into instance when one is passed in. Fields that
        /// are present overwrite values, and fields that are absent keep their previous values and
        /// flags.
        /// </summary>
        private static QUASATOR.Data.RoomData Read(QUASATOR.Data.RoomData instance, global::ProtoBuf.ProtoReader source)
        {
            int num;
            // ReadFieldHeader returns the next field number and returns zero at the end of the
            // message or sub-item, which is what ends this loop.
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        // The object is created lazily on the first field and registered with the
                        // reader through NoteObject before any value is assigned to it.
                        if (instance == null) { instance = new RoomData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                        {
                            var tmp = source.ReadInt32();
                            // A repeated field 1 simply overwrites the earlier value, so the last
                            // occurrence in the stream wins.
                            instance.RaceType = tmp;
                        }
                        break;
                    case 2:
                        if (instance == null) { instance = new RoomData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                        {
                            var tmp = source.ReadInt32();
                            instance.SceneId = tmp;
                            // Setting the flag marks the field as present, so a later Write of
                            // this object emits SceneId even when its value is zero.
                            instance.SceneIdSpecified = true;
                        }
                        break;
                    case 3:
                        if (instance == null) { instance = new RoomData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                        {
                            var tmp = source.ReadInt32();
                            instance.WinCondition = tmp;
                            instance.WinConditionSpecified = true;
                        }
                        break;
                    case 4:
                        if (instance == null) { instance = new RoomData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                        {
                            var tmp = source.ReadInt32();
                            instance.WinScore = tmp;
                            instance.WinScoreSpecified = true;
                        }
                        break;
                    case 5:
                        if (instance == null) { instance = new RoomData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                        {
                            var tmp = source.ReadInt32();
                            instance.SubRaceType = tmp;
                            instance.SubRaceTypeSpecified = true;
                        }
                        break;
                    case 6:
                        if (instance == null) { instance = new RoomData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                        {
                            var tmp = source.ReadInt32();
                            instance.SectionTime = tmp;
                            instance.SectionTimeSpecified = true;
                        }
                        break;
                    case 7:
                        if (instance == null) { instance = new RoomData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                        {
                            var tmp = source.ReadInt32();
                            instance.ReLiveTime = tmp;
                            instance.ReLiveTimeSpecified = true;
                        }
                        break;
                    case 8:
                        if (instance == null) { instance = new RoomData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                        {
                            // ReadBoolean reads the varint that WriteBoolean produced;
                            // IsPromiseSpecified becomes true whether the value is true or false.
                            var tmp = source.ReadBoolean();
                            instance.IsPromise = tmp;
                            instance.IsPromiseSpecified = true;
                        }
                        break;
                    case 9:
                        if (instance == null) { instance = new RoomData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                        {
                            var tmp = source.ReadInt32();
                            instance.PlayerNum = tmp;
                            instance.PlayerNumSpecified = true;
                        }
                        break;
                    case 10:
                        if (instance == null) { instance = new RoomData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                        {
                            var tmp = source.ReadBoolean();
                            instance.IsMatch = tmp;
                            instance.IsMatchSpecified = true;
                        }
                        break;
                    case 11:
                        if (instance == null) { instance = new RoomData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                        {
                            var tmp = source.ReadInt32();
                            instance.PveLevel = tmp;
                            instance.PveLevelSpecified = true;
                        }
                        break;
                    // Any field number without its own case, meaning anything outside 1 to 11,
                    // lands here; its data is kept on the instance for AppendExtensionData in
                    // Write.
                    default:
                        if (instance == null) { instance = new RoomData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                        source.AppendExtensionData(instance);
                        break;
                }
            }
            // An empty message, where the loop ends immediately, still yields a fresh RoomData, so
            // a null argument never comes back as a null result.
            if (instance == null) { instance = new RoomData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
            return instance;
        }
        /// <summary>
        /// Writes a SceneBufEntityData message: Id as field 1 unconditionally, EType, Team and Lv
        /// as varints, X, Y, Z, Radius and Yaw as Fixed32 floats, and BufName as a length-prefixed
        /// string, each optional one only when flagged.
        /// </summary>
        private static void Write(QUASATOR.Data.SceneBufEntityData instance, global::ProtoBuf.ProtoWriter dest)
        {
            // Exact-type check as in the other Write overloads; a derived instance throws before
            // anything is written.
            if (instance.GetType() != typeof(QUASATOR.Data.SceneBufEntityData)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(QUASATOR.Data.SceneBufEntityData), instance.GetType());
            {
                var tmp = instance.Id;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(tmp, dest);
            }
            if (instance.ETypeSpecified)
            {
                var tmp = instance.EType;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(tmp, dest);
            }
            if (instance.XSpecified)
            {
                var tmp = instance.X;
                // The Fixed32 header for field 3 is (3<<3)|5 = 0x1D, followed by exactly four
                // bytes of the single-precision value, whatever its magnitude.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Fixed32, dest);
                global::ProtoBuf.ProtoWriter.WriteSingle(tmp, dest);
            }
            if (instance.YSpecified)
            {
                var tmp = instance.Y;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Fixed32, dest);
                global::ProtoBuf.ProtoWriter.WriteSingle(tmp, dest);
            }
            if (instance.ZSpecified)
            {
                var tmp = instance.Z;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Fixed32, dest);
                global::ProtoBuf.ProtoWriter.WriteSingle(tmp, dest);
            }
            // A name flagged as specified but holding null writes nothing, so a reader of these
            // bytes leaves BufNameSpecified false.
            if (instance.BufNameSpecified)
            {
                var tmp = instance.BufName;
                if (tmp != null)
                {
                    // The String header for field 6 is (6<<3)|2 = 0x32. It is followed by the
                    // varint length of the UTF-8 bytes and then the bytes themselves, so an empty
                    // name becomes 0x32 0x00.
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.ProtoWriter.WriteString(tmp, dest);
                }
            }
            if (instance.RadiusSpecified)
            {
                var tmp = instance.Radius;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Fixed32, dest);
                global::ProtoBuf.ProtoWriter.WriteSingle(tmp, dest);
            }
            if (instance.YawSpecified)
            {
                var tmp = instance.Yaw;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Fixed32, dest);
                global::ProtoBuf.ProtoWriter.WriteSingle(tmp, dest);
            }
            if (instance.TeamSpecified)
            {
                var tmp = instance.Team;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(tmp, dest);
            }
            if (instance.LvSpecified)
            {
                var tmp = instance.Lv;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(tmp, dest);
            }
            global::ProtoBuf.ProtoWriter.AppendExtensionData(instance, dest);
        }
        /// <summary>
        /// Reads a SceneBufEntityData message with the same lazy creation, merge and
        /// last-value-wins rules as the RoomData reader.
        /// </summary>
        private static QUASATOR.Data.SceneBufEntityData Read(QUASATOR.Data.SceneBufEntityData instance, global::ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        if (instance == null) { instance = new SceneBufEntityData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                        {
                            var tmp = source.ReadInt32();
                            // Id has no Specified flag, matching Write, which always emits it.
                            instance.Id = tmp;
                        }
                        break;
                    case 2:
                        if (instance == null) { instance = new SceneBufEntityData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                        {
                            var tmp = source.ReadInt32();
                            instance.EType = tmp;
                            instance.ETypeSpecified = true;
                        }
                        break;
                    case 3:
                        if (instance == null) { instance = new SceneBufEntityData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                        {
                            // ReadSingle consumes the four bytes that WriteSingle produced under
                            // the Fixed32 wire type.
                            var tmp = source.ReadSingle();
                            instance.X = tmp;
                            instance.XSpecified = true;
                        }
                        break;
                    case 4:
                        if (instance == null) { instance = new SceneBufEntityData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                        {
                            var tmp = source.ReadSingle();
                            instance.Y = tmp;
                            instance.YSpecified = true;
                        }
                        break;
                    case 5:
                        if (instance == null) { instance = new SceneBufEntityData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                        {
                            var tmp = source.ReadSingle();
                            instance.Z = tmp;
                            instance.ZSpecified = true;
                        }
                        break;
                    case 6:
                        if (instance == null) { instance = new SceneBufEntityData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                        {
                            var tmp = source.ReadString();
                            // The name is assigned only for a non-null result, while
                            // BufNameSpecified is set in either case.
                            if (tmp != null)
                            {
                                instance.BufName = tmp;
                            }
                            instance.BufNameSpecified = true;
                        }
                        break;
                    case 7:
                        if (instance == null) { instance = new SceneBufEntityData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                        {
                            var tmp = source.ReadSingle();
                            instance.Radius = tmp;
                            instance.RadiusSpecified = true;
                        }
                        break;
                    case 8:
                        if (instance == null) { instance = new SceneBufEntityData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                        {
                            var tmp = source.ReadSingle();
                            instance.Yaw = tmp;
                            instance.YawSpecified = true;
                        }
                        break;
                    case 9:
                        if (instance == null) { instance = new SceneBufEntityData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                        {
                            var tmp = source.ReadInt32();
                            instance.Team = tmp;
                            instance.TeamSpecified = true;
                        }
                        break;
                    case 10:
                        if (instance == null) { instance = new SceneBufEntityData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                        {
                            var tmp = source.ReadInt32();
                            instance.Lv = tmp;
                            instance.LvSpecified = true;
                        }
                        break;
                    // Unknown field numbers, here anything outside 1 to 10, are stored on the
                    // instance so that Write can append them again.
                    default:
                        if (instance == null) { instance = new SceneBufEntityData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                        source.AppendExtensionData(instance);
                        break;
                }
            }
            // Guarantees a non-null result even when the message contained no fields.
            if (instance == null) { instance = new SceneBufEntityData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
            return instance;
        }
        /// <summary>
        /// Writes a SceneWeaponEntityData message. Fields 1 to 5 use the same layout as the buff
        /// entity, field 6 carries WeaponName, Yaw is field 7 rather than 8, and WeaponType is a
        /// varint on field 8.
        /// </summary>
        private static void Write(QUASATOR.Data.SceneWeaponEntityData instance, global::ProtoBuf.ProtoWriter dest)
        {
            if (instance.GetType() != typeof(QUASATOR.Data.SceneWeaponEntityData)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(QUASATOR.Data.SceneWeaponEntityData), instance.GetType());
            {
                var tmp = instance.Id;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(tmp, dest);
            }
            if (instance.ETypeSpecified)
            {
                var tmp = instance.EType;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(tmp, dest);
            }
            if (instance.XSpecified)
            {
                var tmp = instance.X;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Fixed32, dest);
                global::ProtoBuf.ProtoWriter.WriteSingle(tmp, dest);
            }
            if (instance.YSpecified)
            {
                var tmp = instance.Y;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Fixed32, dest);
                global::ProtoBuf.ProtoWriter.WriteSingle(tmp, dest);
            }
            if (instance.ZSpecified)
            {
                var tmp = instance.Z;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Fixed32, dest);
                global::ProtoBuf.ProtoWriter.WriteSingle(tmp, dest);
            }
            // As with BufName, a specified but null WeaponName writes nothing, so a reader leaves
            // the flag false.
            if (instance.WeaponNameSpecified)
            {
                var tmp = instance.WeaponName;
                if (tmp != null)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.ProtoWriter.WriteString(tmp, dest);
                }
            }
            if (instance.YawSpecified)
            {
                var tmp = instance.Yaw;
                // Yaw 0.0 still writes a header and four zero bytes when flagged, because only the
                // flag decides whether the field is present.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Fixed32, dest);
                global::ProtoBuf.ProtoWriter.WriteSingle(tmp, dest);
            }
            if (instance.WeaponTypeSpecified)
            {
                var tmp = instance.WeaponType;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(tmp, dest);
            }
            global::ProtoBuf.ProtoWriter.AppendExtensionData(instance, dest);
        }
        /// <summary>
        /// Reads a SceneWeaponEntityData message, merging into instance when one is given and
        /// creating one on the first field otherwise.
        /// </summary>
        private static QUASATOR.Data.SceneWeaponEntityData Read(QUASATOR.Data.SceneWeaponEntityData instance, global::ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        if (instance == null) { instance = new SceneWeaponEntityData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                        {
                            var tmp = source.ReadInt32();
                            instance.Id = tmp;
                        }
                        break;
                    case 2:
                        if (instance == null) { instance = new SceneWeaponEntityData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                        {
                            var tmp = source.ReadInt32();
                            instance.EType = tmp;
                            instance.ETypeSpecified = true;
                        }
                        break;
                    case 3:
                        if (instance == null) { instance = new SceneWeaponEntityData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                        {
                            var tmp = source.ReadSingle();
                            instance.X = tmp;
                            instance.XSpecified = true;
                        }
                        break;
                    case 4:
                        if (instance == null) { instance = new SceneWeaponEntityData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                        {
                            var tmp = source.ReadSingle();
                            instance.Y = tmp;
                            instance.YSpecified = true;
                        }
                        break;
                    case 5:
                        if (instance == null) { instance = new SceneWeaponEntityData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                        {
                            var tmp = source.ReadSingle();
                            instance.Z = tmp;
                            instance.ZSpecified = true;
                        }
                        break;
                    case 6:
                        if (instance == null) { instance = new SceneWeaponEntityData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                        {
                            var tmp = source.ReadString();
                            if (tmp != null)
                            {
                                // WeaponName is assigned only for a non-null string, while
                                // WeaponNameSpecified is set regardless.
                                instance.WeaponName = tmp;
                            }
                            instance.WeaponNameSpecified = true;
                        }
                        break;
                    case 7:
                        if (instance == null) { instance = new SceneWeaponEntityData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                        {
                            var tmp = source.ReadSingle();
                            instance.Yaw = tmp;
                            instance.YawSpecified = true;
                        }
                        break;
                    case 8:
                        if (instance == null) { instance = new SceneWeaponEntityData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                        {
                            var tmp = source.ReadInt32();
                            instance.WeaponType = tmp;
                            instance.WeaponTypeSpecified = true;
                        }
                        break;
                    // Field numbers 9 and above, and any other number without a case, go to
                    // extension storage.
                    default:
                        if (instance == null) { instance = new SceneWeaponEntityData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                        source.AppendExtensionData(instance);
                        break;
                }
            }
            // An empty payload still yields a new SceneWeaponEntityData.
            if (instance == null) { instance = new SceneWeaponEntityData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
            return instance;
        }
        /// <summary>
        /// Writes a ShowDamageEventEntityData message: BaseEventEntity as a nested message on field
        /// 1, Headshot and DamageAdd as booleans on 3 and 4, and Damage as a varint on 5; no field
        /// 2 is emitted.
        /// </summary>
        private static void Write(QUASATOR.Data.ShowDamageEventEntityData instance, global::ProtoBuf.ProtoWriter dest)
        {
            if (instance.GetType() != typeof(QUASATOR.Data.ShowDamageEventEntityData)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(QUASATOR.Data.ShowDamageEventEntityData), instance.GetType());
            {
                var tmp = instance.BaseEventEntity;
                // A null BaseEventEntity writes nothing for field 1, with no flag involved.
                if (tmp != null)
                {
                    // A nested message uses the length-delimited String wire type, so its header
                    // for field 1 is (1<<3)|2 = 0x0A.
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                    // StartSubItem opens the length-delimited frame and returns a token that must
                    // be handed to EndSubItem after the inner Write, so these three calls must
                    // stay paired and in this order.
                    var tok = global::ProtoBuf.ProtoWriter.StartSubItem(tmp, dest);
                    // Resolved by overload to the Write that matches BaseEventEntity's declared
                    // type.
                    Write(tmp, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
                }
            }
            if (instance.HeadshotSpecified)
            {
                var tmp = instance.Headshot;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
                // Headshot true on field 3 produces 0x18 0x01.
                global::ProtoBuf.ProtoWriter.WriteBoolean(tmp, dest);
            }
            if (instance.DamageAddSpecified)
            {
                var tmp = instance.DamageAdd;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteBoolean(tmp, dest);
            }
            if (instance.DamageSpecified)
            {
                var tmp = instance.Damage;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(tmp, dest);
            }
            global::ProtoBuf.ProtoWriter.AppendExtensionData(instance, dest);
        }
        /// <summary>
        /// Reads a ShowDamageEventEntityData message; the nested BaseEventEntity is read through a
        /// sub-item so that its field loop stops at the nested length.
        /// </summary>
        private static QUASATOR.Data.ShowDamageEventEntityData Read(QUASATOR.Data.ShowDamageEventEntityData instance, global::ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        if (instance == null) { instance = new ShowDamageEventEntityData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                        {
                            // The existing BaseEventEntity is passed in, so a second occurrence of
                            // field 1 merges into the same nested object instead of replacing it;
                            // when the property is null, the nested Read receives null.
                            var tmp = instance.BaseEventEntity;
                            // StartSubItem limits the reader to the nested message's length, so
                            // the inner loop sees zero at its end; EndSubItem then returns to the
                            // outer message.
                            var tok = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            var tmp3 = Read(tmp, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(tok, source);
                            var tmp2 = tmp3;
                            // A null result leaves the property as it was.
                            if (tmp2 != null)
                            {
                                instance.BaseEventEntity = tmp2;
                            }
                        }
                        break;
                    // Field 2 has no case, so a field 2 in the stream goes to the default branch
                    // like any other unknown number.
                    case 3:
                        if (instance == null) { instance = new ShowDamageEventEntityData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                        {
                            var tmp = source.ReadBoolean();
                            instance.Headshot = tmp;
                            instance.HeadshotSpecified = true;
                        }
                        break;
                    case 4:
                        if (instance == null) { instance = new ShowDamageEventEntityData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                        {
                            var tmp = source.ReadBoolean();
                            instance.DamageAdd = tmp;
                            instance.DamageAddSpecified = true;
                        }
                        break;
                    case 5:
                        if (instance == null) { instance = new ShowDamageEventEntityData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                        {
                            var tmp = source.ReadInt32();
                            instance.Damage = tmp;
                            instance.DamageSpecified = true;
                        }
                        break;
                    // Unknown fields, including field 2, are kept for AppendExtensionData in
                    // Write.
                    default:
                        if (instance == null) { instance = new ShowDamageEventEntityData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                        source.AppendExtensionData(instance);
                        break;
                }
            }
            // Guarantees a non-null result for an empty message.
            if (instance == null) { instance = new ShowDamageEventEntityData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
            return instance;
        }
        /// <summary>
        /// Wire values are mapped explicitly: TOWER is 0 and BOSS is 1, independent of the
        /// enum's own numbers. Any other value throws instead of writing an unknown number. The
        /// field header is written here, before the value.
        /// </summary>
        private static void Write(QUASATOR.Data.ShowHpType instance, global::ProtoBuf.ProtoWriter dest)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            // With the header, TOWER becomes the bytes 0x08 0x00 and BOSS becomes 0x08 0x01.
            switch (instance)
            {
                case QUASATOR.Data.ShowHpType.TOWER:
                    global::ProtoBuf.ProtoWriter.WriteInt32(0, dest);
                    break;
                case QUASATOR.Data.ShowHpType.BOSS:
                    global::ProtoBuf.ProtoWriter.WriteInt32(1, dest);
                    break;
                default:
                    global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, instance);
                    break;
            }
        }
        /// <summary>
        /// Reads one varint with no field-header loop, so the caller must already have consumed the
        /// header; 0 maps to TOWER and 1 maps to BOSS.
        /// </summary>
        private static QUASATOR.Data.ShowHpType Read(QUASATOR.Data.ShowHpType instance, global::ProtoBuf.ProtoReader source)
        {
            // The result starts at the enum's default and is only returned after a matched case,
            // because the default branch throws.
            QUASATOR.Data.ShowHpType result = default(QUASATOR.Data.ShowHpType);
            int token = source.ReadInt32();
            switch (token)
            {
                case 0:
                    result = QUASATOR.Data.ShowHpType.TOWER;
                    break;
                case 1:
                    result = QUASATOR.Data.ShowHpType.BOSS;
                    break;
                default:
                    // Any other wire value, such as 2 or a negative number, throws with the enum
                    // type and the offending value.
                    source.ThrowEnumException(typeof(QUASATOR.Data.ShowHpType), token);
                    break;
            }
            return result;
        }
        /// <summary>
        /// Writes a SkillData message: Lv as a varint on field 1 and SkillName as a string on field
        /// 2, both optional. An instance with neither flag set and no stored extras writes zero
        /// bytes.
        /// </summary>
        private static void Write(QUASATOR.Data.SkillData instance, global::ProtoBuf.ProtoWriter dest)
        {
            if (instance.GetType() != typeof(QUASATOR.Data.SkillData)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(QUASATOR.Data.SkillData), instance.GetType());
            if (instance.LvSpecified)
            {
                var tmp = instance.Lv;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(tmp, dest);
            }
            if (instance.SkillNameSpecified)
            {
                var tmp = instance.SkillName;
                // A specified but null SkillName writes nothing, so a reader leaves
                // SkillNameSpecified false.
                if (tmp != null)
                {
                    // The header for field 2 as a string is (2<<3)|2 = 0x12, followed by the
                    // varint length and the UTF-8 bytes.
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.ProtoWriter.WriteString(tmp, dest);
                }
            }
            global::ProtoBuf.ProtoWriter.AppendExtensionData(instance, dest);
        }
        /// <summary>
        /// Reads a SkillData message; both known fields set their flags, and every other number is
        /// kept as extension data.
        /// </summary>
        private static QUASATOR.Data.SkillData Read(QUASATOR.Data.SkillData instance, global::ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        if (instance == null) { instance = new SkillData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                        {
                            var tmp = source.ReadInt32();
                            instance.Lv = tmp;
                            instance.LvSpecified = true;
                        }
                        break;
                    case 2:
                        if (instance == null) { instance = new SkillData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                        {
                            var tmp = source.ReadString();
                            // SkillName is assigned only for a non-null string, while the flag is
                            // set in either case.
                            if (tmp != null)
                            {
                                instance.SkillName = tmp;
                            }
                            instance.SkillNameSpecified = true;
                        }
                        break;
                    default:
                        if (instance == null) { instance = new SkillData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
                        source.AppendExtensionData(instance);
                        break;
                }
            }
            // An empty message still produces a new SkillData.
            if (instance == null) { instance = new SkillData(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
            return instance;
        }
        /// <summary>
        /// Writes a SkillInfoData message with eight optional fields: Id, SkillName, CdTime, Type,
        /// CurrentCdTime, NeedMp and Lv as int32 varints, and Remove as a boolean on field 5. Each
        /// one is written only when its flag is set.
        /// </summary>
        private static void Write(QUASATOR.Data.SkillInfoData instance, global::ProtoBuf.ProtoWriter dest)
        {
            // Exact-type check; a derived instance throws before any field is written.
            if (instance.GetType() != typeof(QUASATOR.Data.SkillInfoData)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(QUASATOR.Data.SkillInfoData), instance.GetType());
            if (instance.IdSpecified)
            {
                var tmp = instance.Id;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(tmp, dest);
            }
            if (instance.SkillNameSpecified)
            {
                var tmp = instance.SkillName;
                // SkillName here is an int32 written as a varint on field 2, so a value of 7
                // becomes 0x10 0x07; this differs from SkillData, where field 2 is a string.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(tmp, dest);
            }
            if (instance.CdTimeSpecified)
            {
                var tmp = instance.CdTime;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(tmp, dest);
            }
            if (instance.TypeSpecified)
            {
                var tmp = instance.Type;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(tmp, dest);
            }
            if (instance.RemoveSpecified)
            {
                var tmp = instance.Remove;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
                // Remove true on field 5 produces 0x28 0x01, and false produces 0x28 0x00, since
                // the flag decides whether the field is present.
                global::ProtoBuf.ProtoWriter.WriteBoolean(tmp, dest);
            }
            if (instance.CurrentCdTimeSpecified)
            {
                var tmp = instance.CurrentCdTime;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(tmp, dest);
            }
            if (instance.NeedMpSpecified)
            {
                var tmp = instance.NeedMp;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(tmp, dest);
            }
            if (instance.LvSpecified)
            {
                var tmp = instance.Lv;
                // Lv is field 8 in this message, so its header is 0x40, while SkillData uses field
                // 1 for Lv.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(tmp, dest);
            }
            // Appends stored unknown fields after field 8, matching the other message writers.
            global::ProtoBuf.ProtoWriter.AppendExtensionData(instance, dest);
        }
    }
}
