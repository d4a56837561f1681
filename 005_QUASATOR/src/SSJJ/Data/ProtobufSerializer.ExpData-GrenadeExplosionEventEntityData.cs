/*
 * Hand-written protobuf-net write and read routines for several message classes, added to a custom
 * TypeModel. Each Write first rejects any instance whose runtime type is not exactly the declared
 * class. It then emits a field only when its Specified flag is set or its nested object is
 * non-null, and finishes by appending preserved extension data. Each Read loops over field headers
 * and creates the instance lazily on the first field. It stores each value with its Specified flag
 * and routes unrecognised field numbers into extension data. Nested messages are framed with
 * StartSubItem/EndSubItem around a recursive overload, and FinalBioMessageType values are
 * range-checked against 0..7 in both directions.
 */
namespace SSJJ.Data {
    using pb = global::ProtoBuf;
    using pbm = global::ProtoBuf.Meta;

    public sealed partial class ProtobufSerializer : pbm::TypeModel {
        /// <summary>
        /// Inclusive upper bound for FinalBioMessageType numeric values, so exactly the eight
        /// integers 0 through 7 are accepted.
        /// </summary>
        private const int FinalBioMessageTypeMaxValue = 7;

        /// <summary>
        /// Creates the target object only when the caller passed null, and registers the new object
        /// with the reader through NoteObject; a non-null instance is returned untouched, which
        /// lets Read merge into an existing object.
        /// </summary>
        private static T EnsureInstance<T>(T instance, pb::ProtoReader reader) where T : class, new() {
            if (instance == null) {
                instance = new T();
                pb::ProtoReader.NoteObject(instance, reader);
            }
            return instance;
        }

        /// <summary>
        /// Writes the field header with the Variant wire type and then the value; callers decide
        /// beforehand whether the field should appear at all.
        /// </summary>
        private static void WriteInt32Field(int fieldNumber, int value, pb::ProtoWriter writer) {
            pb::ProtoWriter.WriteFieldHeader(fieldNumber, pb::WireType.Variant, writer);
            pb::ProtoWriter.WriteInt32(value, writer);
        }

        /// <summary>
        /// Floats use the Fixed32 wire type, so each such field occupies four bytes after its
        /// header regardless of value.
        /// </summary>
        private static void WriteSingleField(int fieldNumber, float value, pb::ProtoWriter writer) {
            pb::ProtoWriter.WriteFieldHeader(fieldNumber, pb::WireType.Fixed32, writer);
            pb::ProtoWriter.WriteSingle(value, writer);
        }

        /// <summary>
        /// Booleans share the Variant wire type with Int32 fields and are written as a varint.
        /// </summary>
        private static void WriteBooleanField(int fieldNumber, bool value, pb::ProtoWriter writer) {
            pb::ProtoWriter.WriteFieldHeader(fieldNumber, pb::WireType.Variant, writer);
            pb::ProtoWriter.WriteBoolean(value, writer);
        }

        /// <summary>
        /// Shared by writing and reading so both sides agree on the range: 0 and 7 pass, while -1
        /// and 8 fail.
        /// </summary>
        private static bool IsKnownFinalBioMessageType(int value) {
            return value >= 0 && value <= FinalBioMessageTypeMaxValue;
        }

        /// <summary>
        /// Writes only the value, so the caller must already have written the field header; an
        /// out-of-range value, such as a cast of 8, is passed to ThrowEnumException instead of
        /// being written.
        /// </summary>
        private static void WriteFinalBioMessageTypeValue(FinalBioMessageType type, pb::ProtoWriter writer) {
            int value = (int)type;
            if (IsKnownFinalBioMessageType(value)) {
                pb::ProtoWriter.WriteInt32(value, writer);
            } else {
                pb::ProtoWriter.ThrowEnumException(writer, type);
            }
        }

        /// <summary>
        /// The raw varint is read first and validated before the cast, so a value such as 9 goes to
        /// ThrowEnumException instead of becoming an unnamed enum member.
        /// </summary>
        private static FinalBioMessageType ReadFinalBioMessageTypeValue(pb::ProtoReader reader) {
            int value = reader.ReadInt32();
            if (!IsKnownFinalBioMessageType(value)) {
                reader.ThrowEnumException(typeof(FinalBioMessageType), value);
            }
            return (FinalBioMessageType)value;
        }

        /// <summary>
        /// The exact-type check sends subclasses to ThrowUnexpectedSubtype rather than silently
        /// writing only the base fields. A zero value is still written when its flag is true, and
        /// an unset flag omits the field entirely. Field numbers 1 to 14 must stay in step with the
        /// cases in the matching Read.
        /// </summary>
        private static void Write(ExpData instance, pb::ProtoWriter writer) {
            if (instance.GetType() != typeof(ExpData)) {
                ThrowUnexpectedSubtype(typeof(ExpData), instance.GetType());
            }
            if (instance.BaseExpSpecified) {
                WriteInt32Field(1, instance.BaseExp, writer);
            }
            if (instance.BaseGpSpecified) {
                WriteInt32Field(2, instance.BaseGp, writer);
            }
            if (instance.HeroWeaponAddExpSpecified) {
                WriteInt32Field(3, instance.HeroWeaponAddExp, writer);
            }
            if (instance.HeroWeaponAddGpSpecified) {
                WriteInt32Field(4, instance.HeroWeaponAddGp, writer);
            }
            if (instance.TeamAndFriendAddExpSpecified) {
                WriteInt32Field(5, instance.TeamAndFriendAddExp, writer);
            }
            if (instance.PrimaryExpCardAddExpSpecified) {
                WriteInt32Field(6, instance.PrimaryExpCardAddExp, writer);
            }
            if (instance.PrimaryGpCardAddGpSpecified) {
                WriteInt32Field(7, instance.PrimaryGpCardAddGp, writer);
            }
            if (instance.AdvancedExpCardAddExpSpecified) {
                WriteInt32Field(8, instance.AdvancedExpCardAddExp, writer);
            }
            if (instance.AdvancedGpCardAddGpSpecified) {
                WriteInt32Field(9, instance.AdvancedGpCardAddGp, writer);
            }
            if (instance.DecorationAddExpSpecified) {
                WriteInt32Field(10, instance.DecorationAddExp, writer);
            }
            if (instance.BattleAddExpSpecified) {
                WriteInt32Field(11, instance.BattleAddExp, writer);
            }
            if (instance.BattleAddGpSpecified) {
                WriteInt32Field(12, instance.BattleAddGp, writer);
            }
            if (instance.WhiteCrystalNumSpecified) {
                WriteInt32Field(13, instance.WhiteCrystalNum, writer);
            }
            if (instance.GoldNumSpecified) {
                WriteInt32Field(14, instance.GoldNum, writer);
            }
            // Re-emits unknown fields captured by AppendExtensionData during Read, so a
            // read-then-write round trip keeps them.
            pb::ProtoWriter.AppendExtensionData(instance, writer);
        }

        /// <summary>
        /// The instance may be null. The loop ends when ReadFieldHeader returns zero or less, which
        /// happens at the end of the message or sub-item.
        /// </summary>
        private static ExpData Read(ExpData instance, pb::ProtoReader reader) {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0) {
                // Called on every field but allocates only once, on the first field; an object
                // supplied by the caller is kept and its fields are overwritten one by one.
                instance = EnsureInstance(instance, reader);
                switch (fieldNumber) {
                    case 1:
                        instance.BaseExp = reader.ReadInt32();
                        instance.BaseExpSpecified = true;
                        break;
                    case 2:
                        instance.BaseGp = reader.ReadInt32();
                        instance.BaseGpSpecified = true;
                        break;
                    case 3:
                        instance.HeroWeaponAddExp = reader.ReadInt32();
                        instance.HeroWeaponAddExpSpecified = true;
                        break;
                    case 4:
                        instance.HeroWeaponAddGp = reader.ReadInt32();
                        instance.HeroWeaponAddGpSpecified = true;
                        break;
                    case 5:
                        instance.TeamAndFriendAddExp = reader.ReadInt32();
                        instance.TeamAndFriendAddExpSpecified = true;
                        break;
                    case 6:
                        instance.PrimaryExpCardAddExp = reader.ReadInt32();
                        instance.PrimaryExpCardAddExpSpecified = true;
                        break;
                    case 7:
                        instance.PrimaryGpCardAddGp = reader.ReadInt32();
                        instance.PrimaryGpCardAddGpSpecified = true;
                        break;
                    case 8:
                        instance.AdvancedExpCardAddExp = reader.ReadInt32();
                        instance.AdvancedExpCardAddExpSpecified = true;
                        break;
                    case 9:
                        instance.AdvancedGpCardAddGp = reader.ReadInt32();
                        instance.AdvancedGpCardAddGpSpecified = true;
                        break;
                    case 10:
                        instance.DecorationAddExp = reader.ReadInt32();
                        instance.DecorationAddExpSpecified = true;
                        break;
                    case 11:
                        instance.BattleAddExp = reader.ReadInt32();
                        instance.BattleAddExpSpecified = true;
                        break;
                    case 12:
                        instance.BattleAddGp = reader.ReadInt32();
                        instance.BattleAddGpSpecified = true;
                        break;
                    case 13:
                        instance.WhiteCrystalNum = reader.ReadInt32();
                        instance.WhiteCrystalNumSpecified = true;
                        break;
                    case 14:
                        instance.GoldNum = reader.ReadInt32();
                        instance.GoldNumSpecified = true;
                        break;
                    default:
                        // Any other field number, such as 15, is kept on the instance as extension
                        // data rather than dropped, and Write appends it again.
                        reader.AppendExtensionData(instance);
                        break;
                }
            }
            // For an empty message the loop body never runs, so this call is what turns a null
            // input into a fresh, empty ExpData.
            return EnsureInstance(instance, reader);
        }

        /// <summary>
        /// Uses the same exact-type rule and flag-gated fields as the ExpData writer.
        /// </summary>
        private static void Write(FinalBioMessageData instance, pb::ProtoWriter writer) {
            if (instance.GetType() != typeof(FinalBioMessageData)) {
                ThrowUnexpectedSubtype(typeof(FinalBioMessageData), instance.GetType());
            }
            if (instance.TypeSpecified) {
                FinalBioMessageType type = instance.Type;
                // The header goes out here because WriteFinalBioMessageTypeValue writes only the
                // validated varint value.
                pb::ProtoWriter.WriteFieldHeader(1, pb::WireType.Variant, writer);
                WriteFinalBioMessageTypeValue(type, writer);
            }
            if (instance.TimeSpecified) {
                WriteInt32Field(2, instance.Time, writer);
            }
            if (instance.NumSpecified) {
                WriteInt32Field(3, instance.Num, writer);
            }
            pb::ProtoWriter.AppendExtensionData(instance, writer);
        }

        private static FinalBioMessageData Read(FinalBioMessageData instance, pb::ProtoReader reader) {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0) {
                instance = EnsureInstance(instance, reader);
                switch (fieldNumber) {
                    case 1:
                        // An invalid enum number reaches ThrowEnumException inside the helper
                        // before TypeSpecified is set.
                        instance.Type = ReadFinalBioMessageTypeValue(reader);
                        instance.TypeSpecified = true;
                        break;
                    case 2:
                        instance.Time = reader.ReadInt32();
                        instance.TimeSpecified = true;
                        break;
                    case 3:
                        instance.Num = reader.ReadInt32();
                        instance.NumSpecified = true;
                        break;
                    default:
                        reader.AppendExtensionData(instance);
                        break;
                }
            }
            return EnsureInstance(instance, reader);
        }

        /// <summary>
        /// Wraps a bare enum value as field 1 with a varint, using the same 0..7 range check as the
        /// message field.
        /// </summary>
        private static void Write(FinalBioMessageType type, pb::ProtoWriter writer) {
            pb::ProtoWriter.WriteFieldHeader(1, pb::WireType.Variant, writer);
            WriteFinalBioMessageTypeValue(type, writer);
        }

        /// <summary>
        /// The incoming value is not used; the result comes entirely from the next varint in the
        /// reader.
        /// </summary>
        private static FinalBioMessageType Read(FinalBioMessageType type, pb::ProtoReader reader) {
            return ReadFinalBioMessageTypeValue(reader);
        }

        /// <summary>
        /// BaseEventEntity is written as length-delimited field 1. StartSubItem and EndSubItem
        /// bracket the recursive Write so the writer can frame the nested bytes, and each
        /// StartSubItem must be paired with the EndSubItem for its own token.
        /// </summary>
        private static void Write(FlashEventEntityData instance, pb::ProtoWriter writer) {
            if (instance.GetType() != typeof(FlashEventEntityData)) {
                ThrowUnexpectedSubtype(typeof(FlashEventEntityData), instance.GetType());
            }
            BaseEventEntityData baseEventEntity = instance.BaseEventEntity;
            if (baseEventEntity != null) {
                pb::ProtoWriter.WriteFieldHeader(1, pb::WireType.String, writer);
                pb::SubItemToken token = pb::ProtoWriter.StartSubItem(baseEventEntity, writer);
                Write(baseEventEntity, writer);
                pb::ProtoWriter.EndSubItem(token, writer);
            }
            if (instance.TargetXSpecified) {
                WriteSingleField(2, instance.TargetX, writer);
            }
            if (instance.TargetYSpecified) {
                WriteSingleField(3, instance.TargetY, writer);
            }
            if (instance.TargetZSpecified) {
                WriteSingleField(4, instance.TargetZ, writer);
            }
            if (instance.ResIdSpecified) {
                WriteInt32Field(5, instance.ResId, writer);
            }
            pb::ProtoWriter.AppendExtensionData(instance, writer);
        }

        private static FlashEventEntityData Read(FlashEventEntityData instance, pb::ProtoReader reader) {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0) {
                instance = EnsureInstance(instance, reader);
                switch (fieldNumber) {
                    case 1: {
                        // The sub-item token limits the nested Read to this field's bytes, so its
                        // loop stops at the sub-message boundary instead of consuming the outer
                        // fields.
                        pb::SubItemToken token = pb::ProtoReader.StartSubItem(reader);
                        // Passing the current BaseEventEntity makes a repeated field 1 merge into
                        // the same object; the result replaces the property only when it is
                        // non-null.
                        BaseEventEntityData baseEventEntity = Read(instance.BaseEventEntity, reader);
                        pb::ProtoReader.EndSubItem(token, reader);
                        if (baseEventEntity != null) {
                            instance.BaseEventEntity = baseEventEntity;
                        }
                        break;
                    }
                    case 2:
                        // The target coordinates are read as four-byte singles, matching the
                        // Fixed32 header used by WriteSingleField.
                        instance.TargetX = reader.ReadSingle();
                        instance.TargetXSpecified = true;
                        break;
                    case 3:
                        instance.TargetY = reader.ReadSingle();
                        instance.TargetYSpecified = true;
                        break;
                    case 4:
                        instance.TargetZ = reader.ReadSingle();
                        instance.TargetZSpecified = true;
                        break;
                    case 5:
                        instance.ResId = reader.ReadInt32();
                        instance.ResIdSpecified = true;
                        break;
                    default:
                        reader.AppendExtensionData(instance);
                        break;
                }
            }
            return EnsureInstance(instance, reader);
        }

        /// <summary>
        /// PlayerName needs both its Specified flag and a non-null value; with the flag set but a
        /// null string, nothing is written for field 2.
        /// </summary>
        private static void Write(GameMessageData instance, pb::ProtoWriter writer) {
            if (instance.GetType() != typeof(GameMessageData)) {
                ThrowUnexpectedSubtype(typeof(GameMessageData), instance.GetType());
            }
            if (instance.TypeSpecified) {
                WriteInt32Field(1, instance.Type, writer);
            }
            if (instance.PlayerNameSpecified) {
                string playerName = instance.PlayerName;
                if (playerName != null) {
                    pb::ProtoWriter.WriteFieldHeader(2, pb::WireType.String, writer);
                    pb::ProtoWriter.WriteString(playerName, writer);
                }
            }
            pb::ProtoWriter.AppendExtensionData(instance, writer);
        }

        private static GameMessageData Read(GameMessageData instance, pb::ProtoReader reader) {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0) {
                instance = EnsureInstance(instance, reader);
                switch (fieldNumber) {
                    case 1:
                        instance.Type = reader.ReadInt32();
                        instance.TypeSpecified = true;
                        break;
                    case 2: {
                        // PlayerNameSpecified becomes true even when the string read is null, in
                        // which case the previous PlayerName is kept.
                        string playerName = reader.ReadString();
                        if (playerName != null) {
                            instance.PlayerName = playerName;
                        }
                        instance.PlayerNameSpecified = true;
                        break;
                    }
                    default:
                        reader.AppendExtensionData(instance);
                        break;
                }
            }
            return EnsureInstance(instance, reader);
        }

        /// <summary>
        /// This class has no Specified flag, so HitPlayerInfo is always written as field 1,
        /// including when it is false.
        /// </summary>
        private static void Write(GameServerSetupData instance, pb::ProtoWriter writer) {
            if (instance.GetType() != typeof(GameServerSetupData)) {
                ThrowUnexpectedSubtype(typeof(GameServerSetupData), instance.GetType());
            }
            WriteBooleanField(1, instance.HitPlayerInfo, writer);
            pb::ProtoWriter.AppendExtensionData(instance, writer);
        }

        private static GameServerSetupData Read(GameServerSetupData instance, pb::ProtoReader reader) {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0) {
                instance = EnsureInstance(instance, reader);
                // Field 1 is the only known field here; every other number goes to extension data.
                if (fieldNumber == 1) {
                    instance.HitPlayerInfo = reader.ReadBoolean();
                } else {
                    reader.AppendExtensionData(instance);
                }
            }
            return EnsureInstance(instance, reader);
        }

        /// <summary>
        /// Writes an event whose optional parts are a nested BaseEventEntity, two Vector3DData
        /// sub-messages, and flag-gated scalars.
        /// </summary>
        private static void Write(GrenadeExplosionEventEntityData instance, pb::ProtoWriter writer) {
            if (instance.GetType() != typeof(GrenadeExplosionEventEntityData)) {
                ThrowUnexpectedSubtype(typeof(GrenadeExplosionEventEntityData), instance.GetType());
            }
            // One token variable is reused because each StartSubItem/EndSubItem pair closes before
            // the next sub-message opens.
            pb::SubItemToken token;
            BaseEventEntityData baseEventEntity = instance.BaseEventEntity;
            if (baseEventEntity != null) {
                pb::ProtoWriter.WriteFieldHeader(1, pb::WireType.String, writer);
                token = pb::ProtoWriter.StartSubItem(baseEventEntity, writer);
                Write(baseEventEntity, writer);
                pb::ProtoWriter.EndSubItem(token, writer);
            }
            if (instance.ResTypeIDSpecified) {
                WriteInt32Field(2, instance.ResTypeID, writer);
            }
            // CollisionPoint and CollisionNormal become length-delimited fields 3 and 4, and each
            // is skipped entirely when null.
            Vector3DData collisionPoint = instance.CollisionPoint;
            if (collisionPoint != null) {
                pb::ProtoWriter.WriteFieldHeader(3, pb::WireType.String, writer);
                token = pb::ProtoWriter.StartSubItem(collisionPoint, writer);
                Write(collisionPoint, writer);
                pb::ProtoWriter.EndSubItem(token, writer);
            }
            Vector3DData collisionNormal = instance.CollisionNormal;
            if (collisionNormal != null) {
                pb::ProtoWriter.WriteFieldHeader(4, pb::WireType.String, writer);
                token = pb::ProtoWriter.StartSubItem(collisionNormal, writer);
                Write(collisionNormal, writer);
                pb::ProtoWriter.EndSubItem(token, writer);
            }
            // HaveBulletHole is written only when its flag is set, unlike HitPlayerInfo above, so
            // false with the flag set is still emitted.
            if (instance.HaveBulletHoleSpecified) {
                WriteBooleanField(5, instance.HaveBulletHole, writer);
            }
            if (instance.HolderIdSpecified) {
                WriteInt32Field(6, instance.HolderId, writer);
            }
            // Extension data is appended after all known fields, the same order every writer in
            // this class uses.
            pb::ProtoWriter.AppendExtensionData(instance, writer);
        }
    }
}
