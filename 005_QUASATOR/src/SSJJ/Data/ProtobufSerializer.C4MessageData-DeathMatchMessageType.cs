/*
 * Converts C4 messages, login callbacks, crystal drops, damage tallies and death-match messages,
 * plus the C4 and death-match type enums, to and from the protobuf wire format as static
 * Write/Read pairs on a partial TypeModel. Each Read loops over field headers until the reader
 * reports zero, creates its object at the first field, and stores unknown fields as extension
 * data, which the matching Write appends after the known fields. Writers decide presence in three
 * ways: the crystal and damage writers follow Specified flags, the login writer always writes, and
 * the death-match writer leaves out default values. Enum members map to fixed wire integers
 * through switch tables, and each Write table must agree with its Read table.
 */
using System;
using ProtoBuf.Meta;
using QUASATOR = SSJJ;
namespace SSJJ.Data
{
    public sealed partial class ProtobufSerializer : global::ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Reads a C4 message from the current record and fills value when one is passed. Each
        /// recognized field sets its data together with the matching Specified flag, so a caller
        /// can tell a value that was sent as 0 or empty from one that never arrived. For example, a
        /// stream holding only field 3 with 2.5f gives X = 2.5f and XSpecified true. Y, Z, Type and
        /// PlayerName keep whatever the instance already held, or their defaults on a new instance.
        /// </summary>
        static QUASATOR.Data.C4MessageData Read(QUASATOR.Data.C4MessageData value, ProtoBuf.ProtoReader source)
        {
            // Holds the decoded member until the inner switch ends. If the stream repeats field 1,
            // each pass overwrites Type, so the last value in the stream is the one kept.
            QUASATOR.Data.C4MessageType __type__ = default(QUASATOR.Data.C4MessageType);
            int fieldNumber;
            // ReadFieldHeader returns zero at the end of the message or the enclosing record,
            // which ends the loop.
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        // The instance is created only when the first field arrives and is
                        // registered with the reader through NoteObject straight away. Every case
                        // repeats this step because any field may come first on the wire.
                        if (value == null) { value = new QUASATOR.Data.C4MessageData(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                        // Wire numbers are fixed per member, not taken from the enum's own values.
                        // For example, FINDC4INA is 3, so a FINDC4INA type is sent as tag byte 8 ((1 << 3) |
                        // varint) followed by 3. Renumbering breaks peers, and adding a member
                        // needs a case here and in both Write/Read pairs.
                        int rawValue = source.ReadInt32();
                        switch (rawValue)
                        {
                            case 0:
                                __type__ = QUASATOR.Data.C4MessageType.FALLING;
                                break;
                            case 1:
                                __type__ = QUASATOR.Data.C4MessageType.PICKUP;
                                break;
                            case 2:
                                __type__ = QUASATOR.Data.C4MessageType.ACTIVE;
                                break;
                            case 3:
                                __type__ = QUASATOR.Data.C4MessageType.FINDC4INA;
                                break;
                            case 4:
                                __type__ = QUASATOR.Data.C4MessageType.FINDC4INB;
                                break;
                            case 5:
                                __type__ = QUASATOR.Data.C4MessageType.SINGLEDWINNING;
                                break;
                            case 6:
                                __type__ = QUASATOR.Data.C4MessageType.AMULTIWIN;
                                break;
                            case 7:
                                __type__ = QUASATOR.Data.C4MessageType.DEMOLITIONSUCCESS;
                                break;
                            case 8:
                                __type__ = QUASATOR.Data.C4MessageType.DOWNECHANGEGHOSRKING;
                                break;
                            case 9:
                                __type__ = QUASATOR.Data.C4MessageType.CHANGEGHOSRKING;
                                break;
                            case 10:
                                __type__ = QUASATOR.Data.C4MessageType.GHOSTKINGSTATE;
                                break;
                            case 11:
                                __type__ = QUASATOR.Data.C4MessageType.NEWGHOSTKING;
                                break;
                            case 12:
                                __type__ = QUASATOR.Data.C4MessageType.KILLGHOSTKING;
                                break;
                            case 13:
                                __type__ = QUASATOR.Data.C4MessageType.NOMONEY;
                                break;
                            case 14:
                                __type__ = QUASATOR.Data.C4MessageType.HAVELUCKYWEAPON;
                                break;
                            case 15:
                                __type__ = QUASATOR.Data.C4MessageType.HAVEEQUIPMENT;
                                break;
                            default:
                                // A number outside 0..15, such as 16, is rejected here rather than
                                // cast to an undefined member. The whole read fails instead of
                                // producing a message with an unnamed type.
                                source.ThrowEnumException(typeof(QUASATOR.Data.C4MessageType), rawValue);
                                break;
                        }   // end of switch (rawValue)
                        value.Type = __type__;
                        // TypeSpecified is set even when the wire value is 0, so an explicitly
                        // sent FALLING can still be told apart from a message that carried no type
                        // at all.
                        value.TypeSpecified = true;
                        break;
                    case 2:
                        if (value == null) { value = new QUASATOR.Data.C4MessageData(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                        string playerName = source.ReadString();
                        // A null string leaves the old PlayerName in place, yet
                        // PlayerNameSpecified is still set on the next line. The flag therefore
                        // records that field 2 arrived, not that the name changed.
                        if (playerName != null) value.PlayerName = playerName;
                        value.PlayerNameSpecified = true;
                        break;
                    case 3:
                        if (value == null) { value = new QUASATOR.Data.C4MessageData(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                        // Coordinates follow the same pattern as the other fields: the value and
                        // its flag are set together, so a 0f coordinate that was actually sent is
                        // marked present.
                        value.X = source.ReadSingle();
                        value.XSpecified = true;
                        break;
                    case 4:
                        if (value == null) { value = new QUASATOR.Data.C4MessageData(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                        value.Y = source.ReadSingle();
                        value.YSpecified = true;
                        break;
                    case 5:
                        if (value == null) { value = new QUASATOR.Data.C4MessageData(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                        value.Z = source.ReadSingle();
                        value.ZSpecified = true;
                        break;
                    default:
                        if (value == null) { value = new QUASATOR.Data.C4MessageData(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                        // Any field number other than 1 to 5 is kept as extension data on the
                        // object instead of being dropped. A writer that appends extension data
                        // can then send those bytes on again.
                        source.AppendExtensionData(value);
                        break;
                }   // end of switch (fieldNumber)
            }   // end of while ((fieldNumber = source.ReadFieldHeader()) > 0)
            // An empty record still yields an object. When no field arrived and no instance was
            // passed, a default one is created and noted, so callers never receive null.
            if (value != null) return value;
            value = new QUASATOR.Data.C4MessageData();
            ProtoBuf.ProtoReader.NoteObject(value, source);
            return value;
        }
        /// <summary>
        /// Writes the C4 type as field 1 using its fixed number; HAVEEQUIPMENT, for example, goes
        /// out as tag byte 8 followed by 15. This method writes the header itself, so a caller must
        /// not write another field-1 header first.
        /// </summary>
        static void Write(QUASATOR.Data.C4MessageType value, ProtoBuf.ProtoWriter dest)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
            switch (value)
            {
                case QUASATOR.Data.C4MessageType.FALLING:
                    ProtoBuf.ProtoWriter.WriteInt32(0, dest);
                    break;
                case QUASATOR.Data.C4MessageType.PICKUP:
                    ProtoBuf.ProtoWriter.WriteInt32(1, dest);
                    break;
                case QUASATOR.Data.C4MessageType.ACTIVE:
                    ProtoBuf.ProtoWriter.WriteInt32(2, dest);
                    break;
                case QUASATOR.Data.C4MessageType.FINDC4INA:
                    ProtoBuf.ProtoWriter.WriteInt32(3, dest);
                    break;
                case QUASATOR.Data.C4MessageType.FINDC4INB:
                    ProtoBuf.ProtoWriter.WriteInt32(4, dest);
                    break;
                case QUASATOR.Data.C4MessageType.SINGLEDWINNING:
                    ProtoBuf.ProtoWriter.WriteInt32(5, dest);
                    break;
                case QUASATOR.Data.C4MessageType.AMULTIWIN:
                    ProtoBuf.ProtoWriter.WriteInt32(6, dest);
                    break;
                case QUASATOR.Data.C4MessageType.DEMOLITIONSUCCESS:
                    ProtoBuf.ProtoWriter.WriteInt32(7, dest);
                    break;
                case QUASATOR.Data.C4MessageType.DOWNECHANGEGHOSRKING:
                    ProtoBuf.ProtoWriter.WriteInt32(8, dest);
                    break;
                case QUASATOR.Data.C4MessageType.CHANGEGHOSRKING:
                    ProtoBuf.ProtoWriter.WriteInt32(9, dest);
                    break;
                case QUASATOR.Data.C4MessageType.GHOSTKINGSTATE:
                    ProtoBuf.ProtoWriter.WriteInt32(10, dest);
                    break;
                case QUASATOR.Data.C4MessageType.NEWGHOSTKING:
                    ProtoBuf.ProtoWriter.WriteInt32(11, dest);
                    break;
                case QUASATOR.Data.C4MessageType.KILLGHOSTKING:
                    ProtoBuf.ProtoWriter.WriteInt32(12, dest);
                    break;
                case QUASATOR.Data.C4MessageType.NOMONEY:
                    ProtoBuf.ProtoWriter.WriteInt32(13, dest);
                    break;
                case QUASATOR.Data.C4MessageType.HAVELUCKYWEAPON:
                    ProtoBuf.ProtoWriter.WriteInt32(14, dest);
                    break;
                case QUASATOR.Data.C4MessageType.HAVEEQUIPMENT:
                    ProtoBuf.ProtoWriter.WriteInt32(15, dest);
                    break;
                default:
                    // A value cast from an integer that matches none of the sixteen members is
                    // rejected rather than written as its raw number.
                    ProtoBuf.ProtoWriter.ThrowEnumException(dest, value);
                    break;
            }   // end of switch (value)
        }
        /// <summary>
        /// Decodes a bare C4 type from the stream's integer. For example, 5 gives SINGLEDWINNING,
        /// while 16 or -1 goes to the default case and is rejected.
        /// </summary>
        static QUASATOR.Data.C4MessageType Read(QUASATOR.Data.C4MessageType value, ProtoBuf.ProtoReader source)
        {
            QUASATOR.Data.C4MessageType result = default(QUASATOR.Data.C4MessageType);
            int rawValue = source.ReadInt32();
            switch (rawValue)
            {
                case 0:
                    result = QUASATOR.Data.C4MessageType.FALLING;
                    break;
                case 1:
                    result = QUASATOR.Data.C4MessageType.PICKUP;
                    break;
                case 2:
                    result = QUASATOR.Data.C4MessageType.ACTIVE;
                    break;
                case 3:
                    result = QUASATOR.Data.C4MessageType.FINDC4INA;
                    break;
                case 4:
                    result = QUASATOR.Data.C4MessageType.FINDC4INB;
                    break;
                case 5:
                    result = QUASATOR.Data.C4MessageType.SINGLEDWINNING;
                    break;
                case 6:
                    result = QUASATOR.Data.C4MessageType.AMULTIWIN;
                    break;
                case 7:
                    result = QUASATOR.Data.C4MessageType.DEMOLITIONSUCCESS;
                    break;
                case 8:
                    result = QUASATOR.Data.C4MessageType.DOWNECHANGEGHOSRKING;
                    break;
                case 9:
                    result = QUASATOR.Data.C4MessageType.CHANGEGHOSRKING;
                    break;
                case 10:
                    result = QUASATOR.Data.C4MessageType.GHOSTKINGSTATE;
                    break;
                case 11:
                    result = QUASATOR.Data.C4MessageType.NEWGHOSTKING;
                    break;
                case 12:
                    result = QUASATOR.Data.C4MessageType.KILLGHOSTKING;
                    break;
                case 13:
                    result = QUASATOR.Data.C4MessageType.NOMONEY;
                    break;
                case 14:
                    result = QUASATOR.Data.C4MessageType.HAVELUCKYWEAPON;
                    break;
                case 15:
                    result = QUASATOR.Data.C4MessageType.HAVEEQUIPMENT;
                    break;
                default:
                    source.ThrowEnumException(typeof(QUASATOR.Data.C4MessageType), rawValue);
                    break;
            }   // end of switch (rawValue)
            return result;
        }
        /// <summary>
        /// Writes the login result as field 1 on every call, with no presence check. A false result
        /// therefore still costs two bytes on the wire.
        /// </summary>
        static void Write(QUASATOR.Data.CallBackLoginData value, ProtoBuf.ProtoWriter dest)
        {
            // Only the exact type is accepted, and an instance of a subclass is rejected. This
            // writer knows only this type's own fields, so a subclass's extra members would be
            // lost.
            if (value.GetType() != typeof(QUASATOR.Data.CallBackLoginData))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(QUASATOR.Data.CallBackLoginData), value.GetType());
            }
            // Field 1 is a varint, so true goes out as tag byte 8 followed by 1, and false as tag
            // byte 8 followed by 0.
            bool fieldValue = value.Res;
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteBoolean(fieldValue, dest);
            // Fields captured as extension data by Read are written after the known ones. A
            // message passed through this code therefore keeps fields this code does not
            // understand.
            ProtoBuf.ProtoWriter.AppendExtensionData(value, dest);
        }
        /// <summary>
        /// Reads the login result. When field 1 is missing from the stream, Res keeps its existing
        /// value, or its default on a fresh instance.
        /// </summary>
        static QUASATOR.Data.CallBackLoginData Read(QUASATOR.Data.CallBackLoginData value, ProtoBuf.ProtoReader source)
        {
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        if (value == null) { value = new QUASATOR.Data.CallBackLoginData(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                        // If the stream repeats field 1, each occurrence overwrites Res, so the
                        // last value wins.
                        value.Res = source.ReadBoolean();
                        break;
                    default:
                        if (value == null) { value = new QUASATOR.Data.CallBackLoginData(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                        source.AppendExtensionData(value);
                        break;
                }   // end of switch (fieldNumber)
            }   // end of while ((fieldNumber = source.ReadFieldHeader()) > 0)
            if (value != null) return value;
            value = new QUASATOR.Data.CallBackLoginData();
            ProtoBuf.ProtoReader.NoteObject(value, source);
            return value;
        }
        /// <summary>
        /// Writes Num and FirstDrop only when their Specified flags are set, and the flags alone
        /// decide presence. Num = 0 with NumSpecified true is still sent as tag byte 8 and varint
        /// 0. With the flag unset, the field is left out whatever its value.
        /// </summary>
        static void Write(QUASATOR.Data.CrystalDropData value, ProtoBuf.ProtoWriter dest)
        {
            if (value.GetType() != typeof(QUASATOR.Data.CrystalDropData))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(QUASATOR.Data.CrystalDropData), value.GetType());
            }
            if (value.NumSpecified)
            {
                int fieldValue = value.Num;
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
                // Following protobuf int32 encoding, a negative number becomes a ten-byte varint;
                // -1, for example, is nine 0xFF bytes followed by 0x01.
                ProtoBuf.ProtoWriter.WriteInt32(fieldValue, dest);
            }   // end of if (value.NumSpecified)
            if (value.FirstDropSpecified)
            {
                bool fieldValue2 = value.FirstDrop;
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteBoolean(fieldValue2, dest);
            }   // end of if (value.FirstDropSpecified)
            ProtoBuf.ProtoWriter.AppendExtensionData(value, dest);
        }
        /// <summary>
        /// Mirrors the writer: each field read also sets its Specified flag, so a write-then-read
        /// round trip keeps track of which fields were present.
        /// </summary>
        static QUASATOR.Data.CrystalDropData Read(QUASATOR.Data.CrystalDropData value, ProtoBuf.ProtoReader source)
        {
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        if (value == null) { value = new QUASATOR.Data.CrystalDropData(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                        // Num is read as a varint into a 32-bit int, so a ten-byte negative from
                        // the writer comes back as the same number.
                        value.Num = source.ReadInt32();
                        value.NumSpecified = true;
                        break;
                    case 2:
                        if (value == null) { value = new QUASATOR.Data.CrystalDropData(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                        value.FirstDrop = source.ReadBoolean();
                        value.FirstDropSpecified = true;
                        break;
                    default:
                        if (value == null) { value = new QUASATOR.Data.CrystalDropData(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                        source.AppendExtensionData(value);
                        break;
                }   // end of switch (fieldNumber)
            }   // end of while ((fieldNumber = source.ReadFieldHeader()) > 0)
            if (value != null) return value;
            value = new QUASATOR.Data.CrystalDropData();
            ProtoBuf.ProtoReader.NoteObject(value, source);
            return value;
        }
        /// <summary>
        /// Writes each list entry as its own field-1 record, with its length as a prefix. A null or
        /// empty list writes nothing, so a reader sees no field 1 at all.
        /// </summary>
        static void Write(QUASATOR.Data.DamageCountData value, ProtoBuf.ProtoWriter dest)
        {
            if (value.GetType() != typeof(QUASATOR.Data.DamageCountData))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(QUASATOR.Data.DamageCountData), value.GetType());
            }
            System.Collections.Generic.List<global::SSJJ.Data.DamageData> list = value.List;
            if (list != null)
            {
                foreach (global::SSJJ.Data.DamageData fieldValue in list)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
                    // StartSubItem reserves the length prefix and EndSubItem fills it in after the
                    // nested Write. The two calls must always pair up around exactly one item.
                    ProtoBuf.SubItemToken fieldToken = ProtoBuf.ProtoWriter.StartSubItem(fieldValue, dest);
                    Write(fieldValue, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(fieldToken, dest);
                }   // end of foreach (global::SSJJ.Data.DamageData fieldValue in list)
            }   // end of if (list != null)
            ProtoBuf.ProtoWriter.AppendExtensionData(value, dest);
        }
        /// <summary>
        /// Reads repeated field 1 as a run of nested DamageData records; any other field number
        /// goes to extension data.
        /// </summary>
        static QUASATOR.Data.DamageCountData Read(QUASATOR.Data.DamageCountData value, ProtoBuf.ProtoReader source)
        {
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        if (value == null) { value = new QUASATOR.Data.DamageCountData(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                        System.Collections.Generic.List<DamageData> oldList = value.List;
                        if (oldList == null)
                        {
                            oldList = new System.Collections.Generic.List<DamageData>();
                        }   // end of if (oldList == null)
                        // The outer loop has already consumed the first field-1 header, so the
                        // do-while reads that item before checking for more. TryReadFieldHeader
                        // consumes the next header only when it is field 1 again; any other header
                        // is left for the outer switch.
                        int read_field_num = source.FieldNumber;
                        do
                        {
                            // Each item is bounded by its own length prefix. StartSubItem and
                            // EndSubItem keep the nested Read from running on into fields of the
                            // outer message.
                            ProtoBuf.SubItemToken itemToken = ProtoBuf.ProtoReader.StartSubItem(source);
                            // Passing null makes the nested Read create a new DamageData for every
                            // item, so list entries never share an instance.
                            DamageData item = Read((DamageData)null, source);
                            ProtoBuf.ProtoReader.EndSubItem(itemToken, source);
                            oldList.Add(item);
                        } while (source.TryReadFieldHeader(read_field_num));
                        break;
                    default:
                        if (value == null) { value = new QUASATOR.Data.DamageCountData(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                        source.AppendExtensionData(value);
                        break;
                }   // end of switch (fieldNumber)
            }   // end of while ((fieldNumber = source.ReadFieldHeader()) > 0)
            if (value != null) return value;
            value = new QUASATOR.Data.DamageCountData();
            ProtoBuf.ProtoReader.NoteObject(value, source);
            return value;
        }
        /// <summary>
        /// Writes damage, name and death state, each only when its Specified flag is set. Field 2
        /// also needs a non-null name.
        /// </summary>
        static void Write(QUASATOR.Data.DamageData value, ProtoBuf.ProtoWriter dest)
        {
            if (value.GetType() != typeof(QUASATOR.Data.DamageData))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(QUASATOR.Data.DamageData), value.GetType());
            }
            if (value.DamageSpecified)
            {
                int fieldValue = value.Damage;
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(fieldValue, dest);
            }   // end of if (value.DamageSpecified)
            if (value.PlayerNameSpecified)
            {
                string fieldValue2 = value.PlayerName;
                // A null name is skipped even when its flag is set, because the string wire type
                // has no way to send null. An empty string is still written, as tag byte 0x12
                // followed by length 0.
                if (fieldValue2 != null)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
                    ProtoBuf.ProtoWriter.WriteString(fieldValue2, dest);
                }   // end of if (fieldValue2 != null)
            }   // end of if (value.PlayerNameSpecified)
            if (value.IsDeadSpecified)
            {
                bool fieldValue3 = value.IsDead;
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteBoolean(fieldValue3, dest);
            }   // end of if (value.IsDeadSpecified)
            ProtoBuf.ProtoWriter.AppendExtensionData(value, dest);
        }
        /// <summary>
        /// Reads into the given DamageData or a new one. Each field also sets its Specified flag,
        /// so Write will send the same set of fields back.
        /// </summary>
        static QUASATOR.Data.DamageData Read(QUASATOR.Data.DamageData value, ProtoBuf.ProtoReader source)
        {
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        if (value == null) { value = new QUASATOR.Data.DamageData(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                        value.Damage = source.ReadInt32();
                        value.DamageSpecified = true;
                        break;
                    case 2:
                        if (value == null) { value = new QUASATOR.Data.DamageData(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                        string playerName = source.ReadString();
                        if (playerName != null) value.PlayerName = playerName;
                        value.PlayerNameSpecified = true;
                        break;
                    case 3:
                        if (value == null) { value = new QUASATOR.Data.DamageData(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                        value.IsDead = source.ReadBoolean();
                        value.IsDeadSpecified = true;
                        break;
                    default:
                        if (value == null) { value = new QUASATOR.Data.DamageData(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                        source.AppendExtensionData(value);
                        break;
                }   // end of switch (fieldNumber)
            }   // end of while ((fieldNumber = source.ReadFieldHeader()) > 0)
            if (value != null) return value;
            value = new QUASATOR.Data.DamageData();
            ProtoBuf.ProtoReader.NoteObject(value, source);
            return value;
        }
        /// <summary>
        /// Writes only non-default fields, so the wire size tracks how much is set. A RELIVEPLAYERE type,
        /// a null or empty name, a zero int and a 0f float are all left out. -0f compares equal to
        /// 0f, so it is also left out and its sign is lost.
        /// </summary>
        static void Write(QUASATOR.Data.DeathMatchMessageData value, ProtoBuf.ProtoWriter dest)
        {
            // The same exact-type check as the other writers, made before any byte of this message
            // is written.
            if (value.GetType() != typeof(QUASATOR.Data.DeathMatchMessageData))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(QUASATOR.Data.DeathMatchMessageData), value.GetType());
            }
            QUASATOR.Data.DeathMatchMessageType typeHolder = value.type;
            // RELIVEPLAYERE is the zero value and is never written. A reader that sees no field 1 keeps
            // its own value for type, so RELIVEPLAYERE must stay the enum's default.
            if (typeHolder != QUASATOR.Data.DeathMatchMessageType.RELIVEPLAYER_E)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
                // The wire numbers match the reader's table. SEND_HELP, for example, goes out as
                // tag byte 8 followed by 7.
                switch (typeHolder)
                {
                    case QUASATOR.Data.DeathMatchMessageType.RELIVEPLAYER_E:
                        ProtoBuf.ProtoWriter.WriteInt32(0, dest);
                        break;
                    case QUASATOR.Data.DeathMatchMessageType.RELIVE_FRIEND:
                        ProtoBuf.ProtoWriter.WriteInt32(1, dest);
                        break;
                    case QUASATOR.Data.DeathMatchMessageType.RELIVE_SELF:
                        ProtoBuf.ProtoWriter.WriteInt32(2, dest);
                        break;
                    case QUASATOR.Data.DeathMatchMessageType.PLAYER_IS_RELIVEING:
                        ProtoBuf.ProtoWriter.WriteInt32(3, dest);
                        break;
                    case QUASATOR.Data.DeathMatchMessageType.NO_PLAYER_RELIVE_YOU:
                        ProtoBuf.ProtoWriter.WriteInt32(4, dest);
                        break;
                    case QUASATOR.Data.DeathMatchMessageType.LIMIT_RELIVE:
                        ProtoBuf.ProtoWriter.WriteInt32(5, dest);
                        break;
                    case QUASATOR.Data.DeathMatchMessageType.RELIVE_PLAYER:
                        ProtoBuf.ProtoWriter.WriteInt32(6, dest);
                        break;
                    case QUASATOR.Data.DeathMatchMessageType.SEND_HELP:
                        ProtoBuf.ProtoWriter.WriteInt32(7, dest);
                        break;
                    case QUASATOR.Data.DeathMatchMessageType.CANCEL_HELP:
                        ProtoBuf.ProtoWriter.WriteInt32(8, dest);
                        break;
                    case QUASATOR.Data.DeathMatchMessageType.RELIVE_SOUND:
                        ProtoBuf.ProtoWriter.WriteInt32(9, dest);
                        break;
                    default:
                        // A value cast from an integer that matches none of the ten members is
                        // rejected here.
                        ProtoBuf.ProtoWriter.ThrowEnumException(dest, typeHolder);
                        break;
                }   // end of switch (typeHolder)
            }   // end of if (typeHolder != global::SSJJ.Data.DeathMatchMessageType.RELIVEPLAYER_E)
            string playerNameHolder = value.playerName;
            // Null and empty names are treated the same way and left out, so a reader cannot tell
            // them apart. A one-letter ASCII name costs three bytes: tag 0x12, length 1 and the
            // letter.
            if ((playerNameHolder != null) && (playerNameHolder != ""))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(playerNameHolder, dest);
            }   // end of if ((playerNameHolder != null) && (playerNameHolder != ""))
            string targetPlayerNameHolder = value.targetPlayerName;
            // Field 3 follows the same rule. When the field is absent, the reader leaves
            // targetPlayerName as it was.
            if ((targetPlayerNameHolder != null) && (targetPlayerNameHolder != ""))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(targetPlayerNameHolder, dest);
            }   // end of if ((targetPlayerNameHolder != null) && (targetPlayerNameHolder != ""))
            int randSayHolder = value.randSay;
            // Zero is left out. A negative randSay goes out as a ten-byte varint, because
            // WriteInt32 extends it to 64 bits.
            if (randSayHolder != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(randSayHolder, dest);
            }   // end of if (randSayHolder != 0)
            int idHolder = value.id;
            // For example, id 300 is sent as tag byte 40 followed by the varint bytes 0xAC 0x02,
            // while id 0 sends nothing.
            if (idHolder != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(idHolder, dest);
            }   // end of if (idHolder != 0)
            float xHolder = value.x;
            // A coordinate that is sent takes five bytes: tag 0x35 for x, then the four bytes of
            // the Fixed32 float. NaN compares unequal to 0f, so a NaN coordinate is written.
            if (xHolder != 0f)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Fixed32, dest);
                ProtoBuf.ProtoWriter.WriteSingle(xHolder, dest);
            }   // end of if (xHolder != 0f)
            float yHolder = value.y;
            // y uses tag byte 0x3D and the same zero test as x.
            if (yHolder != 0f)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Fixed32, dest);
                ProtoBuf.ProtoWriter.WriteSingle(yHolder, dest);
            }   // end of if (yHolder != 0f)
            float zHolder = value.z;
            // z uses tag byte 0x45 and the same zero test as x.
            if (zHolder != 0f)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Fixed32, dest);
                ProtoBuf.ProtoWriter.WriteSingle(zHolder, dest);
            }   // end of if (zHolder != 0f)
            int teamHolder = value.team;
            // team is a varint under tag byte 0x48. A team of 0 is left out, so a reader filling
            // an existing instance keeps that instance's earlier team.
            if (teamHolder != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(teamHolder, dest);
            }   // end of if (teamHolder != 0)
            // Extension data goes after field 9, so any unknown fields from an earlier read follow
            // the known ones on the wire.
            ProtoBuf.ProtoWriter.AppendExtensionData(value, dest);
        }
        /// <summary>
        /// Fills the given instance if one is passed, else creates one at the first field. Fields
        /// missing from the stream are left as they are, which matters because Write drops default
        /// values. A stream that writes RELIVEPLAYERE, empty names or zero numbers therefore sends
        /// nothing, and the result keeps whatever the instance already held.
        /// </summary>
        static QUASATOR.Data.DeathMatchMessageData Read(QUASATOR.Data.DeathMatchMessageData value, ProtoBuf.ProtoReader source)
        {
            // This type has no Specified flags, unlike the C4 reader, so presence is not recorded.
            // After the read, a missing field and one holding its default look the same.
            QUASATOR.Data.DeathMatchMessageType __type__ = default(QUASATOR.Data.DeathMatchMessageType);
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        if (value == null) { value = new QUASATOR.Data.DeathMatchMessageData(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                        int rawValue = source.ReadInt32();
                        switch (rawValue)
                        {
                            case 0:
                                __type__ = QUASATOR.Data.DeathMatchMessageType.RELIVEPLAYER_E;
                                break;
                            case 1:
                                __type__ = QUASATOR.Data.DeathMatchMessageType.RELIVE_FRIEND;
                                break;
                            case 2:
                                __type__ = QUASATOR.Data.DeathMatchMessageType.RELIVE_SELF;
                                break;
                            case 3:
                                __type__ = QUASATOR.Data.DeathMatchMessageType.PLAYER_IS_RELIVEING;
                                break;
                            case 4:
                                __type__ = QUASATOR.Data.DeathMatchMessageType.NO_PLAYER_RELIVE_YOU;
                                break;
                            case 5:
                                __type__ = QUASATOR.Data.DeathMatchMessageType.LIMIT_RELIVE;
                                break;
                            case 6:
                                __type__ = QUASATOR.Data.DeathMatchMessageType.RELIVE_PLAYER;
                                break;
                            case 7:
                                __type__ = QUASATOR.Data.DeathMatchMessageType.SEND_HELP;
                                break;
                            case 8:
                                __type__ = QUASATOR.Data.DeathMatchMessageType.CANCEL_HELP;
                                break;
                            case 9:
                                __type__ = QUASATOR.Data.DeathMatchMessageType.RELIVE_SOUND;
                                break;
                            default:
                                source.ThrowEnumException(typeof(QUASATOR.Data.DeathMatchMessageType), rawValue);
                                break;
                        }   // end of switch (rawValue)
                        // If the stream repeats field 1, each occurrence overwrites type, so the
                        // last one in the stream wins.
                        value.type = __type__;
                        break;
                    case 2:
                        if (value == null) { value = new QUASATOR.Data.DeathMatchMessageData(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                        // C# treats the whole switch block as one scope, so __value__, declared in
                        // this case, is shared with case 3. Case 3 assigns it before reading it,
                        // so nothing carries over from case 2.
                        string __value__ = source.ReadString();
                        if (__value__ != null) value.playerName = __value__;
                        break;
                    case 3:
                        if (value == null) { value = new QUASATOR.Data.DeathMatchMessageData(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                        __value__ = source.ReadString();
                        if (__value__ != null) value.targetPlayerName = __value__;
                        break;
                    case 4:
                        if (value == null) { value = new QUASATOR.Data.DeathMatchMessageData(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                        // Numbers are assigned with no presence flag. A stream that sent id 0
                        // explicitly, which the writer above never does, would still overwrite id.
                        value.randSay = source.ReadInt32();
                        break;
                    case 5:
                        if (value == null) { value = new QUASATOR.Data.DeathMatchMessageData(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                        value.id = source.ReadInt32();
                        break;
                    case 6:
                        if (value == null) { value = new QUASATOR.Data.DeathMatchMessageData(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                        value.x = source.ReadSingle();
                        break;
                    case 7:
                        if (value == null) { value = new QUASATOR.Data.DeathMatchMessageData(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                        value.y = source.ReadSingle();
                        break;
                    case 8:
                        if (value == null) { value = new QUASATOR.Data.DeathMatchMessageData(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                        value.z = source.ReadSingle();
                        break;
                    case 9:
                        if (value == null) { value = new QUASATOR.Data.DeathMatchMessageData(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                        value.team = source.ReadInt32();
                        break;
                    default:
                        // Fields above 9, or any other unknown number, go to extension data so the
                        // writer can append them again.
                        if (value == null) { value = new QUASATOR.Data.DeathMatchMessageData(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                        source.AppendExtensionData(value);
                        break;
                }   // end of switch (fieldNumber)
            }   // end of while ((fieldNumber = source.ReadFieldHeader()) > 0)
            // When the stream is empty and no instance was passed, a fresh default message is
            // created and noted, so the result is never null.
            if (value != null) return value;
            value = new QUASATOR.Data.DeathMatchMessageData();
            ProtoBuf.ProtoReader.NoteObject(value, source);
            return value;
        }
        /// <summary>
        /// Uses the same 0..9 table as the message writer, but always writes field 1, RELIVEPLAYERE
        /// included.
        /// </summary>
        static void Write(QUASATOR.Data.DeathMatchMessageType value, ProtoBuf.ProtoWriter dest)
        {
            // The header is written before the switch, so each call either produces exactly one
            // field-1 entry or raises an error.
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
            switch (value)
            {
                case QUASATOR.Data.DeathMatchMessageType.RELIVEPLAYER_E:
                    ProtoBuf.ProtoWriter.WriteInt32(0, dest);
                    break;
                case QUASATOR.Data.DeathMatchMessageType.RELIVE_FRIEND:
                    ProtoBuf.ProtoWriter.WriteInt32(1, dest);
                    break;
                case QUASATOR.Data.DeathMatchMessageType.RELIVE_SELF:
                    ProtoBuf.ProtoWriter.WriteInt32(2, dest);
                    break;
                case QUASATOR.Data.DeathMatchMessageType.PLAYER_IS_RELIVEING:
                    ProtoBuf.ProtoWriter.WriteInt32(3, dest);
                    break;
                case QUASATOR.Data.DeathMatchMessageType.NO_PLAYER_RELIVE_YOU:
                    ProtoBuf.ProtoWriter.WriteInt32(4, dest);
                    break;
                case QUASATOR.Data.DeathMatchMessageType.LIMIT_RELIVE:
                    ProtoBuf.ProtoWriter.WriteInt32(5, dest);
                    break;
                case QUASATOR.Data.DeathMatchMessageType.RELIVE_PLAYER:
                    ProtoBuf.ProtoWriter.WriteInt32(6, dest);
                    break;
                case QUASATOR.Data.DeathMatchMessageType.SEND_HELP:
                    ProtoBuf.ProtoWriter.WriteInt32(7, dest);
                    break;
                case QUASATOR.Data.DeathMatchMessageType.CANCEL_HELP:
                    ProtoBuf.ProtoWriter.WriteInt32(8, dest);
                    break;
                case QUASATOR.Data.DeathMatchMessageType.RELIVE_SOUND:
                    ProtoBuf.ProtoWriter.WriteInt32(9, dest);
                    break;
                default:
                    ProtoBuf.ProtoWriter.ThrowEnumException(dest, value);
                    break;
            }   // end of switch (value)
        }
        /// <summary>
        /// Decodes a bare death-match type: 0..9 map to the ten members in order, so 3 gives
        /// PLAYER_IS_RELIVEING. Any other number, such as -1 or 10, is rejected.
        /// </summary>
        static QUASATOR.Data.DeathMatchMessageType Read(QUASATOR.Data.DeathMatchMessageType value, ProtoBuf.ProtoReader source)
        {
            QUASATOR.Data.DeathMatchMessageType result = default(QUASATOR.Data.DeathMatchMessageType);
            int rawValue = source.ReadInt32();
            switch (rawValue)
            {
                case 0:
                    result = QUASATOR.Data.DeathMatchMessageType.RELIVEPLAYER_E;
                    break;
                case 1:
                    result = QUASATOR.Data.DeathMatchMessageType.RELIVE_FRIEND;
                    break;
                case 2:
                    result = QUASATOR.Data.DeathMatchMessageType.RELIVE_SELF;
                    break;
                case 3:
                    result = QUASATOR.Data.DeathMatchMessageType.PLAYER_IS_RELIVEING;
                    break;
                case 4:
                    result = QUASATOR.Data.DeathMatchMessageType.NO_PLAYER_RELIVE_YOU;
                    break;
                case 5:
                    result = QUASATOR.Data.DeathMatchMessageType.LIMIT_RELIVE;
                    break;
                case 6:
                    result = QUASATOR.Data.DeathMatchMessageType.RELIVE_PLAYER;
                    break;
                case 7:
                    result = QUASATOR.Data.DeathMatchMessageType.SEND_HELP;
                    break;
                case 8:
                    result = QUASATOR.Data.DeathMatchMessageType.CANCEL_HELP;
                    break;
                case 9:
                    result = QUASATOR.Data.DeathMatchMessageType.RELIVE_SOUND;
                    break;
                default:
                    source.ThrowEnumException(typeof(QUASATOR.Data.DeathMatchMessageType), rawValue);
                    break;
            }   // end of switch (rawValue)
            return result;
        }
    }   // end of class ProtobufSerializer
}  // end of namespace SSJJ.Data
