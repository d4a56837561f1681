/*
 * Encodes and decodes several game data messages in the protocol buffers wire format through
 * protobuf-net's ProtoReader and ProtoWriter, with one private static Read or Write overload per
 * type. Each Read loops over field headers until the reader reports the end of the message. It
 * creates its target only when needed and registers it with NoteObject, sets each value together
 * with its Specified flag, recurses into nested messages between StartSubItem and EndSubItem, and
 * keeps unknown field numbers as extension data. Each Write rejects subtypes, emits only fields
 * whose Specified flag is set, in ascending field number, then appends the stored extension data.
 * Enums are translated by explicit switches to fixed wire numbers in both directions, so the two
 * sides of each mapping must stay identical.
 */
namespace SSJJ.Data
{
    public sealed partial class ProtobufSerializer : ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Reads one GrenadeExplosionEventEntityData from b, merging into a when it is non-null and
        /// otherwise building a new instance. Fields may arrive in any order, and a repeated scalar
        /// field overwrites the earlier value. The result is never null, because an empty message
        /// still gets a fresh object after the loop.
        /// </summary>
        private static GrenadeExplosionEventEntityData Read(GrenadeExplosionEventEntityData a, ProtoBuf.ProtoReader b)
        {
            int num;
            // ReadFieldHeader returns the field number of the next tag, or 0 once the current
            // message or sub-item has no more data, which is the only way this loop ends normally.
            while ((num = b.ReadFieldHeader()) > 0)
            {
                // This token is declared once and reused by each nested-message case. Every token
                // from StartSubItem must be handed to its own EndSubItem before the next sub-item
                // starts, otherwise the reader's limits no longer match the stream.
                ProtoBuf.SubItemToken subItemToken;
                switch (num)
                {
                    case 1:
                        // The instance is created only when a field actually arrives, and
                        // NoteObject registers it with the reader before any member is set. The
                        // same guard repeats in every case, so whichever field comes first
                        // triggers creation.
                        if (a == null)
                        {
                            GrenadeExplosionEventEntityData grenadeExplosionEventEntityData = new GrenadeExplosionEventEntityData();
                            ProtoBuf.ProtoReader.NoteObject(grenadeExplosionEventEntityData, b);
                            a = grenadeExplosionEventEntityData;
                        }
                        // The current property value is passed into the nested Read, so a second
                        // occurrence of field 1 merges into the object built by the first instead
                        // of replacing it, in line with protobuf merge rules.
                        BaseEventEntityData baseEventEntity = a.BaseEventEntity;
                        // StartSubItem reads the length prefix and limits the reader to that many
                        // bytes. The nested Read's loop therefore sees ReadFieldHeader return 0 at
                        // the end of the sub-message instead of reading on into this message's
                        // fields, and EndSubItem then restores the outer limit.
                        subItemToken = ProtoBuf.ProtoReader.StartSubItem(b);
                        BaseEventEntityData baseEventEntityData = ProtobufSerializer.Read(baseEventEntity, b);
                        ProtoBuf.ProtoReader.EndSubItem(subItemToken, b);
                        BaseEventEntityData baseEventEntityData2 = baseEventEntityData;
                        // Only a non-null result replaces the property, so a null from the nested
                        // Read leaves the previous BaseEventEntity in place.
                        if (baseEventEntityData2 != null)
                        {
                            a.BaseEventEntity = baseEventEntityData2;
                        }
                        continue;
                    case 2:
                        if (a == null)
                        {
                            GrenadeExplosionEventEntityData grenadeExplosionEventEntityData2 = new GrenadeExplosionEventEntityData();
                            ProtoBuf.ProtoReader.NoteObject(grenadeExplosionEventEntityData2, b);
                            a = grenadeExplosionEventEntityData2;
                        }
                        // Setting ResTypeIDSpecified records that the field was present even when
                        // the value read is 0. That is what distinguishes a sent 0 from an absent
                        // field for any code that checks the flag.
                        a.ResTypeID = b.ReadInt32();
                        a.ResTypeIDSpecified = true;
                        continue;
                    case 3:
                        if (a == null)
                        {
                            GrenadeExplosionEventEntityData grenadeExplosionEventEntityData3 = new GrenadeExplosionEventEntityData();
                            ProtoBuf.ProtoReader.NoteObject(grenadeExplosionEventEntityData3, b);
                            a = grenadeExplosionEventEntityData3;
                        }
                        // CollisionPoint and CollisionNormal are both Vector3DData and go through
                        // the same nested Read, differing only by field number 3 versus 4.
                        // Exchanging the two case numbers would swap the vectors without any
                        // error.
                        Vector3DData collisionPoint = a.CollisionPoint;
                        subItemToken = ProtoBuf.ProtoReader.StartSubItem(b);
                        Vector3DData vector3DData = ProtobufSerializer.Read(collisionPoint, b);
                        ProtoBuf.ProtoReader.EndSubItem(subItemToken, b);
                        Vector3DData vector3DData2 = vector3DData;
                        if (vector3DData2 != null)
                        {
                            a.CollisionPoint = vector3DData2;
                        }
                        continue;
                    case 4:
                        if (a == null)
                        {
                            GrenadeExplosionEventEntityData grenadeExplosionEventEntityData4 = new GrenadeExplosionEventEntityData();
                            ProtoBuf.ProtoReader.NoteObject(grenadeExplosionEventEntityData4, b);
                            a = grenadeExplosionEventEntityData4;
                        }
                        Vector3DData collisionNormal = a.CollisionNormal;
                        subItemToken = ProtoBuf.ProtoReader.StartSubItem(b);
                        Vector3DData vector3DData3 = ProtobufSerializer.Read(collisionNormal, b);
                        ProtoBuf.ProtoReader.EndSubItem(subItemToken, b);
                        Vector3DData vector3DData4 = vector3DData3;
                        if (vector3DData4 != null)
                        {
                            a.CollisionNormal = vector3DData4;
                        }
                        continue;
                    case 5:
                        if (a == null)
                        {
                            GrenadeExplosionEventEntityData grenadeExplosionEventEntityData5 = new GrenadeExplosionEventEntityData();
                            ProtoBuf.ProtoReader.NoteObject(grenadeExplosionEventEntityData5, b);
                            a = grenadeExplosionEventEntityData5;
                        }
                        // The Specified flag is set alongside the value, so a received false is
                        // still recorded as present rather than as missing.
                        a.HaveBulletHole = b.ReadBoolean();
                        a.HaveBulletHoleSpecified = true;
                        continue;
                    case 6:
                        if (a == null)
                        {
                            GrenadeExplosionEventEntityData grenadeExplosionEventEntityData6 = new GrenadeExplosionEventEntityData();
                            ProtoBuf.ProtoReader.NoteObject(grenadeExplosionEventEntityData6, b);
                            a = grenadeExplosionEventEntityData6;
                        }
                        // HolderId has the highest number here but, like every field, may appear
                        // anywhere in the stream; the switch does not depend on order.
                        a.HolderId = b.ReadInt32();
                        a.HolderIdSpecified = true;
                        continue;
                }
                // Any field number without a case falls through to here. AppendExtensionData
                // stores the raw field on a, so fields this reader does not know are kept and can
                // be emitted again by the AppendExtensionData call in a Write.
                if (a == null)
                {
                    GrenadeExplosionEventEntityData grenadeExplosionEventEntityData7 = new GrenadeExplosionEventEntityData();
                    ProtoBuf.ProtoReader.NoteObject(grenadeExplosionEventEntityData7, b);
                    a = grenadeExplosionEventEntityData7;
                }
                b.AppendExtensionData(a);
            }
            // If the caller passed null and the message had zero fields, a is still null at this
            // point. This creates the empty instance so the method never returns null.
            if (a == null)
            {
                GrenadeExplosionEventEntityData grenadeExplosionEventEntityData8 = new GrenadeExplosionEventEntityData();
                ProtoBuf.ProtoReader.NoteObject(grenadeExplosionEventEntityData8, b);
                a = grenadeExplosionEventEntityData8;
            }
            return a;
        }

        /// <summary>
        /// Writes a GroupKingOfGunMessageData as fields 1 to 6 in ascending order, each only when
        /// its Specified flag is true, then any stored extension data. An instance with no flags
        /// set produces no known fields at all.
        /// </summary>
        private static void Write(GroupKingOfGunMessageData a, ProtoBuf.ProtoWriter b)
        {
            // Only the exact type is accepted. An instance of a derived class makes
            // ThrowUnexpectedSubtype throw rather than being written as if it were this type.
            if (a.GetType() != typeof(GroupKingOfGunMessageData))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(GroupKingOfGunMessageData), a.GetType());
            }
            if (a.TypeSpecified)
            {
                GroupKingOfGunMessageType type = a.Type;
                // Field 1 with varint wire type gives the tag byte (1 << 3) | 0 = 0x08. The enum
                // is then mapped by name, not cast, so NOGAMESTART, GAMESTART and PHASESTART
                // travel as 0, 1 and 2 whatever their numeric values in C#.
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, b);
                switch (type)
                {
                    case GroupKingOfGunMessageType.NOGAMESTART:
                        ProtoBuf.ProtoWriter.WriteInt32(0, b);
                        break;
                    case GroupKingOfGunMessageType.GAMESTART:
                        ProtoBuf.ProtoWriter.WriteInt32(1, b);
                        break;
                    case GroupKingOfGunMessageType.PHASESTART:
                        ProtoBuf.ProtoWriter.WriteInt32(2, b);
                        break;
                    // Any value outside the three named members, such as an integer cast to the
                    // enum, goes to ThrowEnumException instead of being written as a number.
                    default:
                        ProtoBuf.ProtoWriter.ThrowEnumException(b, type);
                        break;
                }
            }
            if (a.LvSpecified)
            {
                // Example: Lv = 300 produces tag 0x10 for field 2, then 300 as the varint bytes
                // 0xAC 0x02. A negative level is written by WriteInt32 as a sign-extended ten-byte
                // varint.
                int lv = a.Lv;
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, b);
                ProtoBuf.ProtoWriter.WriteInt32(lv, b);
            }
            // WinTeam is a plain int with no range check, so any value the caller sets, including
            // negative ones, is written as is.
            if (a.WinTeamSpecified)
            {
                int winTeam = a.WinTeam;
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, b);
                ProtoBuf.ProtoWriter.WriteInt32(winTeam, b);
            }
            // Team1KillNum and Team2KillNum are independent fields 4 and 5. Each is omitted when
            // unset, and the matching Read then leaves that Specified flag false.
            if (a.Team1KillNumSpecified)
            {
                int team1KillNum = a.Team1KillNum;
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, b);
                ProtoBuf.ProtoWriter.WriteInt32(team1KillNum, b);
            }
            if (a.Team2KillNumSpecified)
            {
                int team2KillNum = a.Team2KillNum;
                ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, b);
                ProtoBuf.ProtoWriter.WriteInt32(team2KillNum, b);
            }
            // Score takes field 6 here; in GroupKingOfGunScoreData the same member name uses field
            // 5, so each type's numbering must be kept separately.
            if (a.ScoreSpecified)
            {
                int score = a.Score;
                ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, b);
                ProtoBuf.ProtoWriter.WriteInt32(score, b);
            }
            // AppendExtensionData writes back, after the known fields, any unknown fields that a
            // Read stored on this object, so values this code does not understand survive a read
            // and write cycle.
            ProtoBuf.ProtoWriter.AppendExtensionData(a, b);
        }

        /// <summary>
        /// Mirror of the Write above for the same six field numbers. Each received value sets its
        /// member and its Specified flag, the last occurrence of a field wins, and the result is
        /// never null.
        /// </summary>
        private static GroupKingOfGunMessageData Read(GroupKingOfGunMessageData a, ProtoBuf.ProtoReader b)
        {
            // Holds the mapped enum between the inner switch and the assignment. The default
            // branch calls ThrowEnumException instead of assigning, so an unmapped number is not
            // stored as this local's default.
            GroupKingOfGunMessageType typeSpecified = default(GroupKingOfGunMessageType);
            int num;
            while ((num = b.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        {
                            if (a == null)
                            {
                                GroupKingOfGunMessageData groupKingOfGunMessageData = new GroupKingOfGunMessageData();
                                ProtoBuf.ProtoReader.NoteObject(groupKingOfGunMessageData, b);
                                a = groupKingOfGunMessageData;
                            }
                            int num2 = b.ReadInt32();
                            // This must map exactly back to the numbers written in Write. For
                            // example, 2 becomes PHASESTART, and 3 throws.
                            switch (num2)
                            {
                                case 0:
                                    typeSpecified = GroupKingOfGunMessageType.NOGAMESTART;
                                    break;
                                case 1:
                                    typeSpecified = GroupKingOfGunMessageType.GAMESTART;
                                    break;
                                case 2:
                                    typeSpecified = GroupKingOfGunMessageType.PHASESTART;
                                    break;
                                default:
                                    b.ThrowEnumException(typeof(GroupKingOfGunMessageType), num2);
                                    break;
                            }
                            // Type and TypeSpecified are set together, so a Write of this object
                            // re-emits field 1 with the same wire number that was read.
                            GroupKingOfGunMessageType type = typeSpecified;
                            a.Type = type;
                            a.TypeSpecified = true;
                            continue;
                        }
                    case 2:
                        {
                            if (a == null)
                            {
                                GroupKingOfGunMessageData groupKingOfGunMessageData2 = new GroupKingOfGunMessageData();
                                ProtoBuf.ProtoReader.NoteObject(groupKingOfGunMessageData2, b);
                                a = groupKingOfGunMessageData2;
                            }
                            // Lv is field 2 in this message; a tag of 0x10 followed by 0x07 sets
                            // Lv to 7 and LvSpecified to true.
                            a.Lv = b.ReadInt32();
                            a.LvSpecified = true;
                            continue;
                        }
                    case 3:
                        {
                            if (a == null)
                            {
                                GroupKingOfGunMessageData groupKingOfGunMessageData3 = new GroupKingOfGunMessageData();
                                ProtoBuf.ProtoReader.NoteObject(groupKingOfGunMessageData3, b);
                                a = groupKingOfGunMessageData3;
                            }
                            a.WinTeam = b.ReadInt32();
                            a.WinTeamSpecified = true;
                            continue;
                        }
                    case 4:
                        {
                            if (a == null)
                            {
                                GroupKingOfGunMessageData groupKingOfGunMessageData4 = new GroupKingOfGunMessageData();
                                ProtoBuf.ProtoReader.NoteObject(groupKingOfGunMessageData4, b);
                                a = groupKingOfGunMessageData4;
                            }
                            a.Team1KillNum = b.ReadInt32();
                            a.Team1KillNumSpecified = true;
                            continue;
                        }
                    case 5:
                        {
                            if (a == null)
                            {
                                GroupKingOfGunMessageData groupKingOfGunMessageData5 = new GroupKingOfGunMessageData();
                                ProtoBuf.ProtoReader.NoteObject(groupKingOfGunMessageData5, b);
                                a = groupKingOfGunMessageData5;
                            }
                            a.Team2KillNum = b.ReadInt32();
                            a.Team2KillNumSpecified = true;
                            continue;
                        }
                    case 6:
                        {
                            if (a == null)
                            {
                                GroupKingOfGunMessageData groupKingOfGunMessageData6 = new GroupKingOfGunMessageData();
                                ProtoBuf.ProtoReader.NoteObject(groupKingOfGunMessageData6, b);
                                a = groupKingOfGunMessageData6;
                            }
                            a.Score = b.ReadInt32();
                            a.ScoreSpecified = true;
                            continue;
                        }
                }
                // Field numbers 7 and above, or any number without a case, are kept as extension
                // data on a instead of being dropped.
                if (a == null)
                {
                    GroupKingOfGunMessageData groupKingOfGunMessageData7 = new GroupKingOfGunMessageData();
                    ProtoBuf.ProtoReader.NoteObject(groupKingOfGunMessageData7, b);
                    a = groupKingOfGunMessageData7;
                }
                b.AppendExtensionData(a);
            }
            // An empty message still yields a new, registered instance with every Specified flag
            // false.
            if (a == null)
            {
                GroupKingOfGunMessageData groupKingOfGunMessageData8 = new GroupKingOfGunMessageData();
                ProtoBuf.ProtoReader.NoteObject(groupKingOfGunMessageData8, b);
                a = groupKingOfGunMessageData8;
            }
            return a;
        }

        /// <summary>
        /// Writes a bare GroupKingOfGunMessageType as field 1, using the same 0, 1, 2 mapping as
        /// the Type member of GroupKingOfGunMessageData. Changing one of these mappings means
        /// changing both Writes and both Reads.
        /// </summary>
        private static void Write(GroupKingOfGunMessageType a, ProtoBuf.ProtoWriter b)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, b);
            // The header goes out before the switch, so an unmapped value throws after the tag for
            // field 1 has already been written.
            switch (a)
            {
                case GroupKingOfGunMessageType.NOGAMESTART:
                    ProtoBuf.ProtoWriter.WriteInt32(0, b);
                    break;
                case GroupKingOfGunMessageType.GAMESTART:
                    ProtoBuf.ProtoWriter.WriteInt32(1, b);
                    break;
                case GroupKingOfGunMessageType.PHASESTART:
                    ProtoBuf.ProtoWriter.WriteInt32(2, b);
                    break;
                default:
                    ProtoBuf.ProtoWriter.ThrowEnumException(b, a);
                    break;
            }
        }

        /// <summary>
        /// Reads one varint and maps it back; for example, 1 yields GAMESTART. Unlike the matching
        /// Write, this reads no field header, so the caller must already have consumed the tag. The
        /// incoming a is not consulted.
        /// </summary>
        private static GroupKingOfGunMessageType Read(GroupKingOfGunMessageType a, ProtoBuf.ProtoReader b)
        {
            // The default of the enum is returned only when the switch matched; every other number
            // goes to ThrowEnumException.
            GroupKingOfGunMessageType result = default(GroupKingOfGunMessageType);
            int num = b.ReadInt32();
            switch (num)
            {
                case 0:
                    result = GroupKingOfGunMessageType.NOGAMESTART;
                    break;
                case 1:
                    result = GroupKingOfGunMessageType.GAMESTART;
                    break;
                case 2:
                    result = GroupKingOfGunMessageType.PHASESTART;
                    break;
                default:
                    b.ThrowEnumException(typeof(GroupKingOfGunMessageType), num);
                    break;
            }
            return result;
        }

        /// <summary>
        /// Writes a GroupKingOfGunScoreData as fields 1 to 5. Lv is field 1 here, not 2 as in
        /// GroupKingOfGunMessageData, and MaxKillNum takes field 4. The two types share member
        /// names but not numbers, so code copied between them must keep each type's numbering.
        /// </summary>
        private static void Write(GroupKingOfGunScoreData a, ProtoBuf.ProtoWriter b)
        {
            if (a.GetType() != typeof(GroupKingOfGunScoreData))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(GroupKingOfGunScoreData), a.GetType());
            }
            if (a.LvSpecified)
            {
                int lv = a.Lv;
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, b);
                ProtoBuf.ProtoWriter.WriteInt32(lv, b);
            }
            if (a.Team1KillNumSpecified)
            {
                int team1KillNum = a.Team1KillNum;
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, b);
                ProtoBuf.ProtoWriter.WriteInt32(team1KillNum, b);
            }
            if (a.Team2KillNumSpecified)
            {
                int team2KillNum = a.Team2KillNum;
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, b);
                ProtoBuf.ProtoWriter.WriteInt32(team2KillNum, b);
            }
            // MaxKillNum uses tag (4 << 3) | 0 = 0x20; for example, 30 is written as 0x20 0x1E.
            if (a.MaxKillNumSpecified)
            {
                int maxKillNum = a.MaxKillNum;
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, b);
                ProtoBuf.ProtoWriter.WriteInt32(maxKillNum, b);
            }
            if (a.ScoreSpecified)
            {
                int score = a.Score;
                ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, b);
                ProtoBuf.ProtoWriter.WriteInt32(score, b);
            }
            // Stored unknown fields are appended last, after field 5.
            ProtoBuf.ProtoWriter.AppendExtensionData(a, b);
        }

        /// <summary>
        /// Reads a GroupKingOfGunScoreData into a or a new instance, setting each value with its
        /// Specified flag. Numbers other than 1 to 5 become extension data, and the result is never
        /// null.
        /// </summary>
        private static GroupKingOfGunScoreData Read(GroupKingOfGunScoreData a, ProtoBuf.ProtoReader b)
        {
            int num;
            while ((num = b.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        {
                            if (a == null)
                            {
                                GroupKingOfGunScoreData groupKingOfGunScoreData = new GroupKingOfGunScoreData();
                                ProtoBuf.ProtoReader.NoteObject(groupKingOfGunScoreData, b);
                                a = groupKingOfGunScoreData;
                            }
                            // Example: the bytes 0x08 0x05 reach this case and set Lv to 5 and
                            // LvSpecified to true.
                            a.Lv = b.ReadInt32();
                            a.LvSpecified = true;
                            continue;
                        }
                    case 2:
                        {
                            if (a == null)
                            {
                                GroupKingOfGunScoreData groupKingOfGunScoreData2 = new GroupKingOfGunScoreData();
                                ProtoBuf.ProtoReader.NoteObject(groupKingOfGunScoreData2, b);
                                a = groupKingOfGunScoreData2;
                            }
                            a.Team1KillNum = b.ReadInt32();
                            a.Team1KillNumSpecified = true;
                            continue;
                        }
                    case 3:
                        {
                            if (a == null)
                            {
                                GroupKingOfGunScoreData groupKingOfGunScoreData3 = new GroupKingOfGunScoreData();
                                ProtoBuf.ProtoReader.NoteObject(groupKingOfGunScoreData3, b);
                                a = groupKingOfGunScoreData3;
                            }
                            a.Team2KillNum = b.ReadInt32();
                            a.Team2KillNumSpecified = true;
                            continue;
                        }
                    case 4:
                        {
                            if (a == null)
                            {
                                GroupKingOfGunScoreData groupKingOfGunScoreData4 = new GroupKingOfGunScoreData();
                                ProtoBuf.ProtoReader.NoteObject(groupKingOfGunScoreData4, b);
                                a = groupKingOfGunScoreData4;
                            }
                            // Because MaxKillNum is field 4 here, a GroupKingOfGunMessageData
                            // payload read by this method would put its Team1KillNum into
                            // MaxKillNum; the two messages are not interchangeable.
                            a.MaxKillNum = b.ReadInt32();
                            a.MaxKillNumSpecified = true;
                            continue;
                        }
                    case 5:
                        {
                            if (a == null)
                            {
                                GroupKingOfGunScoreData groupKingOfGunScoreData5 = new GroupKingOfGunScoreData();
                                ProtoBuf.ProtoReader.NoteObject(groupKingOfGunScoreData5, b);
                                a = groupKingOfGunScoreData5;
                            }
                            a.Score = b.ReadInt32();
                            a.ScoreSpecified = true;
                            continue;
                        }
                }
                if (a == null)
                {
                    GroupKingOfGunScoreData groupKingOfGunScoreData6 = new GroupKingOfGunScoreData();
                    ProtoBuf.ProtoReader.NoteObject(groupKingOfGunScoreData6, b);
                    a = groupKingOfGunScoreData6;
                }
                b.AppendExtensionData(a);
            }
            if (a == null)
            {
                GroupKingOfGunScoreData groupKingOfGunScoreData7 = new GroupKingOfGunScoreData();
                ProtoBuf.ProtoReader.NoteObject(groupKingOfGunScoreData7, b);
                a = groupKingOfGunScoreData7;
            }
            return a;
        }

        /// <summary>
        /// Writes HitPlayerInfoData as two varint fields and one string field, each only when
        /// flagged, then extension data.
        /// </summary>
        private static void Write(HitPlayerInfoData a, ProtoBuf.ProtoWriter b)
        {
            if (a.GetType() != typeof(HitPlayerInfoData))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(HitPlayerInfoData), a.GetType());
            }
            if (a.RenderTimeSpecified)
            {
                int renderTime = a.RenderTime;
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, b);
                ProtoBuf.ProtoWriter.WriteInt32(renderTime, b);
            }
            if (a.PlayerIdSpecified)
            {
                int playerId = a.PlayerId;
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, b);
                ProtoBuf.ProtoWriter.WriteInt32(playerId, b);
            }
            // A string field needs both its Specified flag and a non-null value. A specified null
            // writes nothing, so a reader sees the field as absent and leaves HitInfoSpecified
            // false.
            if (a.HitInfoSpecified)
            {
                string hitInfo = a.HitInfo;
                if (hitInfo != null)
                {
                    // Field 3 with the length-delimited wire type gives tag (3 << 3) | 2 = 0x1A.
                    // WriteString follows it with the UTF-8 byte length and the bytes, so "ab"
                    // becomes 0x1A 0x02 0x61 0x62.
                    ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, b);
                    ProtoBuf.ProtoWriter.WriteString(hitInfo, b);
                }
            }
            ProtoBuf.ProtoWriter.AppendExtensionData(a, b);
        }

        /// <summary>
        /// Reads HitPlayerInfoData into a or a new instance. Values received for the same field
        /// number later in the stream overwrite earlier ones, unknown numbers become extension
        /// data, and the result is never null.
        /// </summary>
        private static HitPlayerInfoData Read(HitPlayerInfoData a, ProtoBuf.ProtoReader b)
        {
            int num;
            while ((num = b.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        {
                            if (a == null)
                            {
                                HitPlayerInfoData hitPlayerInfoData = new HitPlayerInfoData();
                                ProtoBuf.ProtoReader.NoteObject(hitPlayerInfoData, b);
                                a = hitPlayerInfoData;
                            }
                            a.RenderTime = b.ReadInt32();
                            a.RenderTimeSpecified = true;
                            continue;
                        }
                    case 2:
                        {
                            if (a == null)
                            {
                                HitPlayerInfoData hitPlayerInfoData2 = new HitPlayerInfoData();
                                ProtoBuf.ProtoReader.NoteObject(hitPlayerInfoData2, b);
                                a = hitPlayerInfoData2;
                            }
                            a.PlayerId = b.ReadInt32();
                            a.PlayerIdSpecified = true;
                            continue;
                        }
                    case 3:
                        {
                            if (a == null)
                            {
                                HitPlayerInfoData hitPlayerInfoData3 = new HitPlayerInfoData();
                                ProtoBuf.ProtoReader.NoteObject(hitPlayerInfoData3, b);
                                a = hitPlayerInfoData3;
                            }
                            // HitInfoSpecified is set even when the null check skips the
                            // assignment. The flag then marks the field as received while HitInfo
                            // keeps whatever value it had before.
                            string hitInfo = b.ReadString();
                            if (hitInfo != null)
                            {
                                a.HitInfo = hitInfo;
                            }
                            a.HitInfoSpecified = true;
                            continue;
                        }
                }
                if (a == null)
                {
                    HitPlayerInfoData hitPlayerInfoData4 = new HitPlayerInfoData();
                    ProtoBuf.ProtoReader.NoteObject(hitPlayerInfoData4, b);
                    a = hitPlayerInfoData4;
                }
                b.AppendExtensionData(a);
            }
            if (a == null)
            {
                HitPlayerInfoData hitPlayerInfoData5 = new HitPlayerInfoData();
                ProtoBuf.ProtoReader.NoteObject(hitPlayerInfoData5, b);
                a = hitPlayerInfoData5;
            }
            return a;
        }

        /// <summary>
        /// Writes HpTypeData: Id as field 1 and the ShowHpType as field 2, mapped by name to 0 for
        /// TOWER and 1 for BOSS.
        /// </summary>
        private static void Write(HpTypeData a, ProtoBuf.ProtoWriter b)
        {
            if (a.GetType() != typeof(HpTypeData))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(HpTypeData), a.GetType());
            }
            if (a.IdSpecified)
            {
                int id = a.Id;
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, b);
                ProtoBuf.ProtoWriter.WriteInt32(id, b);
            }
            if (a.TypeSpecified)
            {
                ShowHpType type = a.Type;
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, b);
                // Example: Type = BOSS emits tag 0x10 and then 0x01. Any other ShowHpType value
                // goes to ThrowEnumException after the tag has been written.
                switch (type)
                {
                    case ShowHpType.TOWER:
                        ProtoBuf.ProtoWriter.WriteInt32(0, b);
                        break;
                    case ShowHpType.BOSS:
                        ProtoBuf.ProtoWriter.WriteInt32(1, b);
                        break;
                    default:
                        ProtoBuf.ProtoWriter.ThrowEnumException(b, type);
                        break;
                }
            }
            ProtoBuf.ProtoWriter.AppendExtensionData(a, b);
        }

        /// <summary>
        /// Reads HpTypeData into a or a new instance. Field 2 goes through the inverse of the enum
        /// mapping in Write, and any number other than 1 or 2 is kept as extension data.
        /// </summary>
        private static HpTypeData Read(HpTypeData a, ProtoBuf.ProtoReader b)
        {
            // Local for the mapped ShowHpType. The default branch below calls ThrowEnumException
            // instead of assigning, so the local's default is stored only after a case matched.
            ShowHpType typeSpecified = default(ShowHpType);
            int num;
            while ((num = b.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        {
                            if (a == null)
                            {
                                HpTypeData hpTypeData = new HpTypeData();
                                ProtoBuf.ProtoReader.NoteObject(hpTypeData, b);
                                a = hpTypeData;
                            }
                            a.Id = b.ReadInt32();
                            a.IdSpecified = true;
                            continue;
                        }
                    case 2:
                        {
                            if (a == null)
                            {
                                HpTypeData hpTypeData2 = new HpTypeData();
                                ProtoBuf.ProtoReader.NoteObject(hpTypeData2, b);
                                a = hpTypeData2;
                            }
                            // Must stay the inverse of the mapping in Write. For example, 1
                            // becomes BOSS.
                            int num2 = b.ReadInt32();
                            switch (num2)
                            {
                                case 0:
                                    typeSpecified = ShowHpType.TOWER;
                                    break;
                                case 1:
                                    typeSpecified = ShowHpType.BOSS;
                                    break;
                                default:
                                    b.ThrowEnumException(typeof(ShowHpType), num2);
                                    break;
                            }
                            ShowHpType type = typeSpecified;
                            a.Type = type;
                            a.TypeSpecified = true;
                            continue;
                        }
                }
                if (a == null)
                {
                    HpTypeData hpTypeData3 = new HpTypeData();
                    ProtoBuf.ProtoReader.NoteObject(hpTypeData3, b);
                    a = hpTypeData3;
                }
                b.AppendExtensionData(a);
            }
            if (a == null)
            {
                HpTypeData hpTypeData4 = new HpTypeData();
                ProtoBuf.ProtoReader.NoteObject(hpTypeData4, b);
                a = hpTypeData4;
            }
            return a;
        }

        /// <summary>
        /// Wraps a single int as field 1. When DataSpecified is false the message body holds only
        /// extension data, which may be empty.
        /// </summary>
        private static void Write(IntData a, ProtoBuf.ProtoWriter b)
        {
            if (a.GetType() != typeof(IntData))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(IntData), a.GetType());
            }
            if (a.DataSpecified)
            {
                int data = a.Data;
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, b);
                ProtoBuf.ProtoWriter.WriteInt32(data, b);
            }
            ProtoBuf.ProtoWriter.AppendExtensionData(a, b);
        }

        /// <summary>
        /// Reads IntData with an if/else on field 1 instead of a switch. Every other number goes to
        /// extension data. For example, 0x08 0x2A sets Data to 42 and DataSpecified to true.
        /// </summary>
        private static IntData Read(IntData a, ProtoBuf.ProtoReader b)
        {
            int num;
            while ((num = b.ReadFieldHeader()) > 0)
            {
                if (num == 1)
                {
                    if (a == null)
                    {
                        IntData intData = new IntData();
                        ProtoBuf.ProtoReader.NoteObject(intData, b);
                        a = intData;
                    }
                    a.Data = b.ReadInt32();
                    a.DataSpecified = true;
                }
                else
                {
                    if (a == null)
                    {
                        IntData intData2 = new IntData();
                        ProtoBuf.ProtoReader.NoteObject(intData2, b);
                        a = intData2;
                    }
                    b.AppendExtensionData(a);
                }
            }
            // An empty IntData message still returns a new instance whose DataSpecified is false.
            if (a == null)
            {
                IntData intData3 = new IntData();
                ProtoBuf.ProtoReader.NoteObject(intData3, b);
                a = intData3;
            }
            return a;
        }

        /// <summary>
        /// Writes KillPlayerInfoData as up to 25 fields, checked one by one in ascending order from
        /// 1 to 25, each only when its Specified flag is set. Ints and bools use varints; the three
        /// names use the length-delimited type. Field numbers 16 and up need two-byte tags.
        /// </summary>
        private static void Write(KillPlayerInfoData a, ProtoBuf.ProtoWriter b)
        {
            if (a.GetType() != typeof(KillPlayerInfoData))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(KillPlayerInfoData), a.GetType());
            }
            if (a.CurKillNumSpecified)
            {
                int curKillNum = a.CurKillNum;
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, b);
                ProtoBuf.ProtoWriter.WriteInt32(curKillNum, b);
            }
            if (a.KillNumSpecified)
            {
                int killNum = a.KillNum;
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, b);
                ProtoBuf.ProtoWriter.WriteInt32(killNum, b);
            }
            // Names at fields 3 and 6 and WeaponName at field 5 follow the same rule as HitInfo: a
            // specified but null string writes nothing.
            if (a.KillPlayerNameSpecified)
            {
                string killPlayerName = a.KillPlayerName;
                if (killPlayerName != null)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, b);
                    ProtoBuf.ProtoWriter.WriteString(killPlayerName, b);
                }
            }
            // KillTeam (field 4) and BekillTeam (field 7) are separate fields, so one can be sent
            // without the other.
            if (a.KillTeamSpecified)
            {
                int killTeam = a.KillTeam;
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, b);
                ProtoBuf.ProtoWriter.WriteInt32(killTeam, b);
            }
            if (a.WeaponNameSpecified)
            {
                string weaponName = a.WeaponName;
                if (weaponName != null)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, b);
                    ProtoBuf.ProtoWriter.WriteString(weaponName, b);
                }
            }
            if (a.BeKillPlayerNameSpecified)
            {
                string beKillPlayerName = a.BeKillPlayerName;
                if (beKillPlayerName != null)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, b);
                    ProtoBuf.ProtoWriter.WriteString(beKillPlayerName, b);
                }
            }
            if (a.BekillTeamSpecified)
            {
                int bekillTeam = a.BekillTeam;
                ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, b);
                ProtoBuf.ProtoWriter.WriteInt32(bekillTeam, b);
            }
            // Booleans travel as varint 0 or 1 after the tag; Revenge = true at field 8 is written
            // as 0x40 0x01.
            if (a.RevengeSpecified)
            {
                bool revenge = a.Revenge;
                ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, b);
                ProtoBuf.ProtoWriter.WriteBoolean(revenge, b);
            }
            if (a.HeadshotSpecified)
            {
                bool headshot = a.Headshot;
                ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.Variant, b);
                ProtoBuf.ProtoWriter.WriteBoolean(headshot, b);
            }
            // KillPlayerId (field 10) and BeKillPlayerId (field 11) are independent of the name
            // fields 3 and 6; either pair may be present without the other.
            if (a.KillPlayerIdSpecified)
            {
                int killPlayerId = a.KillPlayerId;
                ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.Variant, b);
                ProtoBuf.ProtoWriter.WriteInt32(killPlayerId, b);
            }
            if (a.BeKillPlayerIdSpecified)
            {
                int beKillPlayerId = a.BeKillPlayerId;
                ProtoBuf.ProtoWriter.WriteFieldHeader(11, ProtoBuf.WireType.Variant, b);
                ProtoBuf.ProtoWriter.WriteInt32(beKillPlayerId, b);
            }
            if (a.WallshotSpecified)
            {
                bool wallshot = a.Wallshot;
                ProtoBuf.ProtoWriter.WriteFieldHeader(12, ProtoBuf.WireType.Variant, b);
                ProtoBuf.ProtoWriter.WriteBoolean(wallshot, b);
            }
            if (a.WeaponTypeSpecified)
            {
                int weaponType = a.WeaponType;
                ProtoBuf.ProtoWriter.WriteFieldHeader(13, ProtoBuf.WireType.Variant, b);
                ProtoBuf.ProtoWriter.WriteInt32(weaponType, b);
            }
            if (a.FirstBloodSpecified)
            {
                bool firstBlood = a.FirstBlood;
                ProtoBuf.ProtoWriter.WriteFieldHeader(14, ProtoBuf.WireType.Variant, b);
                ProtoBuf.ProtoWriter.WriteBoolean(firstBlood, b);
            }
            if (a.PermanentSpecified)
            {
                bool permanent = a.Permanent;
                ProtoBuf.ProtoWriter.WriteFieldHeader(15, ProtoBuf.WireType.Variant, b);
                ProtoBuf.ProtoWriter.WriteBoolean(permanent, b);
            }
            // From field 16 on, the tag exceeds 127 and becomes two varint bytes: (16 << 3) | 0 =
            // 128, written as 0x80 0x01 before Charge's value.
            if (a.ChargeSpecified)
            {
                bool charge = a.Charge;
                ProtoBuf.ProtoWriter.WriteFieldHeader(16, ProtoBuf.WireType.Variant, b);
                ProtoBuf.ProtoWriter.WriteBoolean(charge, b);
            }
            if (a.IsWomanSpecified)
            {
                bool isWoman = a.IsWoman;
                ProtoBuf.ProtoWriter.WriteFieldHeader(17, ProtoBuf.WireType.Variant, b);
                ProtoBuf.ProtoWriter.WriteBoolean(isWoman, b);
            }
            if (a.IsSecondarySpecified)
            {
                bool isSecondary = a.IsSecondary;
                ProtoBuf.ProtoWriter.WriteFieldHeader(18, ProtoBuf.WireType.Variant, b);
                ProtoBuf.ProtoWriter.WriteBoolean(isSecondary, b);
            }
            if (a.SpecialAttackSpecified)
            {
                bool specialAttack = a.SpecialAttack;
                ProtoBuf.ProtoWriter.WriteFieldHeader(19, ProtoBuf.WireType.Variant, b);
                ProtoBuf.ProtoWriter.WriteBoolean(specialAttack, b);
            }
            // CurInfectionNum at field 20 has tag 160, written as 0xA0 0x01, followed by the
            // value's varint.
            if (a.CurInfectionNumSpecified)
            {
                int curInfectionNum = a.CurInfectionNum;
                ProtoBuf.ProtoWriter.WriteFieldHeader(20, ProtoBuf.WireType.Variant, b);
                ProtoBuf.ProtoWriter.WriteInt32(curInfectionNum, b);
            }
            if (a.IsAwakenKillSpecified)
            {
                bool isAwakenKill = a.IsAwakenKill;
                ProtoBuf.ProtoWriter.WriteFieldHeader(21, ProtoBuf.WireType.Variant, b);
                ProtoBuf.ProtoWriter.WriteBoolean(isAwakenKill, b);
            }
            if (a.PveCurKillNumSpecified)
            {
                int pveCurKillNum = a.PveCurKillNum;
                ProtoBuf.ProtoWriter.WriteFieldHeader(22, ProtoBuf.WireType.Variant, b);
                ProtoBuf.ProtoWriter.WriteInt32(pveCurKillNum, b);
            }
            if (a.FromBackSpecified)
            {
                bool fromBack = a.FromBack;
                ProtoBuf.ProtoWriter.WriteFieldHeader(23, ProtoBuf.WireType.Variant, b);
                ProtoBuf.ProtoWriter.WriteBoolean(fromBack, b);
            }
            if (a.WeaponLevelSpecified)
            {
                int weaponLevel = a.WeaponLevel;
                ProtoBuf.ProtoWriter.WriteFieldHeader(24, ProtoBuf.WireType.Variant, b);
                ProtoBuf.ProtoWriter.WriteInt32(weaponLevel, b);
            }
            // Darkkill is the highest field here: (25 << 3) | 0 = 200 is written as 0xC8 0x01,
            // then 0x00 or 0x01.
            if (a.DarkkillSpecified)
            {
                bool darkkill = a.Darkkill;
                ProtoBuf.ProtoWriter.WriteFieldHeader(25, ProtoBuf.WireType.Variant, b);
                ProtoBuf.ProtoWriter.WriteBoolean(darkkill, b);
            }
            // Extension data follows all 25 known fields, so unknown numbers read earlier are
            // written back after them.
            ProtoBuf.ProtoWriter.AppendExtensionData(a, b);
        }
    }
}
