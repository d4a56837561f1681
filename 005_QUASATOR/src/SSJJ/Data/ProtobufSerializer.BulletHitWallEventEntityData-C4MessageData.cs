/*
 * Protobuf-net serialization routines for several game message types, written as static Read and
 * Write overloads on a partial TypeModel. Each Write checks for the exact runtime type, then emits
 * only the fields whose Specified flag is set or whose reference is non-null, in ascending
 * field-number order, and finishes with any stored extension data. Each Read loops over field
 * headers until the current message scope ends, creates the target object on the first field if
 * none was passed in, dispatches on field number, and keeps unknown fields as extension data.
 * Nested messages are framed with StartSubItem/EndSubItem around a call to the matching overload,
 * so these methods call one another for BaseEventEntityData, Vector3DData, BuyArea and
 * BuyItemData.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

namespace SSJJ.Data
{
    public sealed partial class ProtobufSerializer : TypeModel
    {
        /// <summary>
        /// Reads a BulletHitWallEventEntityData from the current message scope, merging into value
        /// when one is passed in. Fields 1, 3 and 4 are nested messages, 2 is an int32 and 5 a
        /// bool. Each scalar also sets its Specified flag, so a later Write emits it again.
        /// </summary>
        private static BulletHitWallEventEntityData Read(BulletHitWallEventEntityData value, ProtoReader reader)
        {
            int field;
            // ReadFieldHeader returns 0 at the end of the current sub-item or stream, which ends
            // the loop. Field number 0 is never valid in protobuf, so no real field is lost by
            // this test.
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                // The instance is created inside the loop, on the first field only, so a
                // caller-supplied instance is kept for merging. NoteObject registers the new
                // object with the reader right after construction and before any nested read, as
                // protobuf-net's reference tracking expects.
                if (value == null)
                {
                    value = new BulletHitWallEventEntityData();
                    ProtoReader.NoteObject(value, reader);
                }

                switch (field)
                {
                    case 1:
                    {
                        // The existing nested value is passed in, so repeated occurrences of field
                        // 1 merge into one object, as protobuf merge rules require for embedded
                        // messages.
                        BaseEventEntityData current = value.BaseEventEntity;
                        // StartSubItem reads the length prefix and limits the reader to that
                        // nested message. EndSubItem must follow the nested Read to restore the
                        // outer limit; otherwise the outer fields that follow would be misread.
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        BaseEventEntityData baseEvent = Read(current, reader);
                        ProtoReader.EndSubItem(token, reader);
                        // A null result from the nested Read leaves the existing BaseEventEntity
                        // in place.
                        if (baseEvent != null)
                        {
                            value.BaseEventEntity = baseEvent;
                        }
                        break;
                    }
                    case 2:
                        value.ResTypeID = reader.ReadInt32();
                        value.ResTypeIDSpecified = true;
                        break;
                    case 3:
                    {
                        Vector3DData current = value.CollisionPoint;
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        Vector3DData point = Read(current, reader);
                        ProtoReader.EndSubItem(token, reader);
                        if (point != null)
                        {
                            value.CollisionPoint = point;
                        }
                        break;
                    }
                    case 4:
                    {
                        Vector3DData current = value.CollisionNormal;
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        Vector3DData normal = Read(current, reader);
                        ProtoReader.EndSubItem(token, reader);
                        if (normal != null)
                        {
                            value.CollisionNormal = normal;
                        }
                        break;
                    }
                    case 5:
                        // Booleans arrive as varints and are read as 0 or non-zero.
                        value.IsThroughWall = reader.ReadBoolean();
                        value.IsThroughWallSpecified = true;
                        break;
                    // Unknown field numbers are stored on the object as extension data, so the
                    // matching Write can append them again and fields this code does not know
                    // survive a round trip.
                    default:
                        reader.AppendExtensionData(value);
                        break;
                }
            }

            // If the message had no fields and no instance was passed in, a new default instance
            // is still returned rather than null. A caller-supplied instance is returned
            // unchanged.
            if (value == null)
            {
                value = new BulletHitWallEventEntityData();
                ProtoReader.NoteObject(value, reader);
            }
            return value;
        }

        /// <summary>
        /// Writes BulletRailEventEntityData. Fields 1, 3 and 4 are length-delimited nested messages
        /// and field 2 is a varint. Null nested values and unspecified scalars are left out.
        /// </summary>
        private static void Write(BulletRailEventEntityData value, ProtoWriter writer)
        {
            // Only the exact type is written here. A derived instance is handed to
            // ThrowUnexpectedSubtype instead of being serialized as its base.
            if (value.GetType() != typeof(BulletRailEventEntityData))
            {
                ThrowUnexpectedSubtype(typeof(BulletRailEventEntityData), value.GetType());
            }

            SubItemToken token;
            BaseEventEntityData baseEvent = value.BaseEventEntity;
            if (baseEvent != null)
            {
                // WireType.String is protobuf's length-delimited wire type, used here for embedded
                // messages. StartSubItem reserves the length prefix, and EndSubItem fills it in
                // once the nested bytes are known.
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                token = ProtoWriter.StartSubItem(baseEvent, writer);
                Write(baseEvent, writer);
                ProtoWriter.EndSubItem(token, writer);
            }

            // The Specified flag, not the value, decides whether the field is present. A ResTypeID
            // of 0 with the flag set is written, while a nonzero ResTypeID without the flag is
            // skipped.
            if (value.ResTypeIDSpecified)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoWriter.WriteInt32(value.ResTypeID, writer);
            }

            Vector3DData startPos = value.StartPos;
            if (startPos != null)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                token = ProtoWriter.StartSubItem(startPos, writer);
                Write(startPos, writer);
                ProtoWriter.EndSubItem(token, writer);
            }

            // EndPos is framed the same way as StartPos, under field 4 instead of field 3.
            Vector3DData endPos = value.EndPos;
            if (endPos != null)
            {
                ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
                token = ProtoWriter.StartSubItem(endPos, writer);
                Write(endPos, writer);
                ProtoWriter.EndSubItem(token, writer);
            }

            // Appends any unknown fields kept from an earlier Read, after all known fields, so
            // data from newer senders is passed along unchanged.
            ProtoWriter.AppendExtensionData(value, writer);
        }

        /// <summary>
        /// Reads BulletRailEventEntityData with the same lazy-create and merge pattern as the
        /// hit-wall reader. Fields 1, 3 and 4 are nested, 2 is an int32, and any other field is
        /// kept as extension data.
        /// </summary>
        private static BulletRailEventEntityData Read(BulletRailEventEntityData value, ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                if (value == null)
                {
                    value = new BulletRailEventEntityData();
                    ProtoReader.NoteObject(value, reader);
                }

                switch (field)
                {
                    case 1:
                    {
                        BaseEventEntityData current = value.BaseEventEntity;
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        BaseEventEntityData baseEvent = Read(current, reader);
                        ProtoReader.EndSubItem(token, reader);
                        if (baseEvent != null)
                        {
                            value.BaseEventEntity = baseEvent;
                        }
                        break;
                    }
                    case 2:
                        value.ResTypeID = reader.ReadInt32();
                        value.ResTypeIDSpecified = true;
                        break;
                    case 3:
                    {
                        Vector3DData current = value.StartPos;
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        Vector3DData startPos = Read(current, reader);
                        ProtoReader.EndSubItem(token, reader);
                        if (startPos != null)
                        {
                            value.StartPos = startPos;
                        }
                        break;
                    }
                    case 4:
                    {
                        Vector3DData current = value.EndPos;
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        Vector3DData endPos = Read(current, reader);
                        ProtoReader.EndSubItem(token, reader);
                        if (endPos != null)
                        {
                            value.EndPos = endPos;
                        }
                        break;
                    }
                    default:
                        reader.AppendExtensionData(value);
                        break;
                }
            }

            if (value == null)
            {
                value = new BulletRailEventEntityData();
                ProtoReader.NoteObject(value, reader);
            }
            return value;
        }

        /// <summary>
        /// Writes BuyArea's two int lists as repeated, unpacked varints with one header per
        /// element. For example, a Min of [3, 7] becomes field 1 twice, followed by each Max
        /// element under field 2, then BuyTeam under field 3 if specified.
        /// </summary>
        private static void Write(BuyArea value, ProtoWriter writer)
        {
            if (value.GetType() != typeof(BuyArea))
            {
                ThrowUnexpectedSubtype(typeof(BuyArea), value.GetType());
            }

            List<int> min = value.Min;
            if (min != null)
            {
                // An empty list writes nothing, so after reading it cannot be told apart from a
                // null list.
                foreach (int item in min)
                {
                    ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                    ProtoWriter.WriteInt32(item, writer);
                }
            }

            List<int> max = value.Max;
            if (max != null)
            {
                foreach (int item in max)
                {
                    ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                    ProtoWriter.WriteInt32(item, writer);
                }
            }

            if (value.BuyTeamSpecified)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
                ProtoWriter.WriteInt32(value.BuyTeam, writer);
            }

            ProtoWriter.AppendExtensionData(value, writer);
        }

        /// <summary>
        /// Reads BuyArea. Fields 1 and 2 share one branch that accepts both the unpacked and the
        /// packed encoding of a repeated int32.
        /// </summary>
        private static BuyArea Read(BuyArea value, ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                if (value == null)
                {
                    value = new BuyArea();
                    ProtoReader.NoteObject(value, reader);
                }

                switch (field)
                {
                    case 1:
                    case 2:
                    {
                        // The field number selects the target list: 1 selects Min, 2 selects Max.
                        List<int> list = field == 1 ? value.Min : value.Max;
                        if (list == null)
                        {
                            list = new List<int>();
                        }

                        // Any wire type other than length-delimited is treated as the unpacked
                        // form. The code reads one value, then keeps reading while the next header
                        // repeats the same field number. For example, headers 1, 1, 1, 2 consume
                        // three values and leave field 2 for the outer loop.
                        if (reader.WireType != WireType.String)
                        {
                            int fieldNumber = reader.FieldNumber;
                            do
                            {
                                list.Add(reader.ReadInt32());
                            } while (reader.TryReadFieldHeader(fieldNumber));
                        }
                        else
                        {
                            // In the packed form, a single length-delimited block holds
                            // consecutive varints. HasSubValue reports whether bytes remain inside
                            // that block.
                            SubItemToken token = ProtoReader.StartSubItem(reader);
                            while (ProtoReader.HasSubValue(WireType.Variant, reader))
                            {
                                list.Add(reader.ReadInt32());
                            }
                            ProtoReader.EndSubItem(token, reader);
                        }
                        break;
                    }
                    // BuyTeam is a plain int32; a repeated occurrence overwrites the earlier
                    // value.
                    case 3:
                        value.BuyTeam = reader.ReadInt32();
                        value.BuyTeamSpecified = true;
                        break;
                    default:
                        reader.AppendExtensionData(value);
                        break;
                }
            }

            if (value == null)
            {
                value = new BuyArea();
                ProtoReader.NoteObject(value, reader);
            }
            return value;
        }

        /// <summary>
        /// Writes BuyAreaListData: BuyTime under field 1 if specified, then each BuyArea as its own
        /// length-delimited field-2 entry, in list order.
        /// </summary>
        private static void Write(BuyAreaListData value, ProtoWriter writer)
        {
            if (value.GetType() != typeof(BuyAreaListData))
            {
                ThrowUnexpectedSubtype(typeof(BuyAreaListData), value.GetType());
            }

            if (value.BuyTimeSpecified)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt32(value.BuyTime, writer);
            }

            List<BuyArea> areas = value.Area;
            if (areas != null)
            {
                foreach (BuyArea area in areas)
                {
                    ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                    SubItemToken token = ProtoWriter.StartSubItem(area, writer);
                    Write(area, writer);
                    ProtoWriter.EndSubItem(token, writer);
                }
            }

            ProtoWriter.AppendExtensionData(value, writer);
        }

        /// <summary>
        /// Reads BuyAreaListData. Field 1 is the int32 BuyTime and field 2 is a repeated nested
        /// BuyArea.
        /// </summary>
        private static BuyAreaListData Read(BuyAreaListData value, ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                if (value == null)
                {
                    value = new BuyAreaListData();
                    ProtoReader.NoteObject(value, reader);
                }

                switch (field)
                {
                    case 1:
                        value.BuyTime = reader.ReadInt32();
                        value.BuyTimeSpecified = true;
                        break;
                    case 2:
                    {
                        List<BuyArea> areas = value.Area;
                        if (areas == null)
                        {
                            areas = new List<BuyArea>();
                        }

                        // Consecutive field-2 entries are read in one pass. Each iteration frames
                        // one nested message. TryReadFieldHeader consumes the next header only if
                        // it repeats field 2; otherwise it leaves that header for the outer loop.
                        int fieldNumber = reader.FieldNumber;
                        do
                        {
                            SubItemToken token = ProtoReader.StartSubItem(reader);
                            // default(BuyArea) is null, so each entry is read into a fresh
                            // instance and entries never merge into one another.
                            BuyArea area = Read(default(BuyArea), reader);
                            ProtoReader.EndSubItem(token, reader);
                            areas.Add(area);
                        } while (reader.TryReadFieldHeader(fieldNumber));
                        break;
                    }
                    default:
                        reader.AppendExtensionData(value);
                        break;
                }
            }

            if (value == null)
            {
                value = new BuyAreaListData();
                ProtoReader.NoteObject(value, reader);
            }
            return value;
        }

        /// <summary>
        /// Writes BuyIndexData as two optional int32 varints, PackageId and then ItemIndex, each
        /// present only when its Specified flag is set.
        /// </summary>
        private static void Write(BuyIndexData value, ProtoWriter writer)
        {
            if (value.GetType() != typeof(BuyIndexData))
            {
                ThrowUnexpectedSubtype(typeof(BuyIndexData), value.GetType());
            }

            if (value.PackageIdSpecified)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt32(value.PackageId, writer);
            }

            if (value.ItemIndexSpecified)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoWriter.WriteInt32(value.ItemIndex, writer);
            }

            ProtoWriter.AppendExtensionData(value, writer);
        }

        /// <summary>
        /// Reads BuyIndexData. If a field appears twice, the last value wins, because each
        /// occurrence overwrites the property.
        /// </summary>
        private static BuyIndexData Read(BuyIndexData value, ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                if (value == null)
                {
                    value = new BuyIndexData();
                    ProtoReader.NoteObject(value, reader);
                }

                switch (field)
                {
                    case 1:
                        value.PackageId = reader.ReadInt32();
                        value.PackageIdSpecified = true;
                        break;
                    case 2:
                        value.ItemIndex = reader.ReadInt32();
                        value.ItemIndexSpecified = true;
                        break;
                    default:
                        reader.AppendExtensionData(value);
                        break;
                }
            }

            if (value == null)
            {
                value = new BuyIndexData();
                ProtoReader.NoteObject(value, reader);
            }
            return value;
        }

        /// <summary>
        /// Writes BuyItemData. Weapon needs both its Specified flag and a non-null string, so a
        /// specified but null Weapon is left out of the output.
        /// </summary>
        private static void Write(BuyItemData value, ProtoWriter writer)
        {
            if (value.GetType() != typeof(BuyItemData))
            {
                ThrowUnexpectedSubtype(typeof(BuyItemData), value.GetType());
            }

            if (value.WeaponSpecified)
            {
                string weapon = value.Weapon;
                if (weapon != null)
                {
                    ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                    ProtoWriter.WriteString(weapon, writer);
                }
            }

            if (value.PriceSpecified)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoWriter.WriteInt32(value.Price, writer);
            }

            if (value.LuckySpecified)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
                // WriteBoolean emits a single varint byte, 0 or 1.
                ProtoWriter.WriteBoolean(value.Lucky, writer);
            }

            ProtoWriter.AppendExtensionData(value, writer);
        }

        /// <summary>
        /// Reads BuyItemData: field 1 is the string Weapon, field 2 the int32 Price and field 3 the
        /// bool Lucky.
        /// </summary>
        private static BuyItemData Read(BuyItemData value, ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                if (value == null)
                {
                    value = new BuyItemData();
                    ProtoReader.NoteObject(value, reader);
                }

                switch (field)
                {
                    case 1:
                    {
                        string weapon = reader.ReadString();
                        // A null result leaves Weapon unchanged, while WeaponSpecified is set
                        // either way.
                        if (weapon != null)
                        {
                            value.Weapon = weapon;
                        }
                        value.WeaponSpecified = true;
                        break;
                    }
                    case 2:
                        value.Price = reader.ReadInt32();
                        value.PriceSpecified = true;
                        break;
                    case 3:
                        value.Lucky = reader.ReadBoolean();
                        value.LuckySpecified = true;
                        break;
                    default:
                        reader.AppendExtensionData(value);
                        break;
                }
            }

            if (value == null)
            {
                value = new BuyItemData();
                ProtoReader.NoteObject(value, reader);
            }
            return value;
        }

        /// <summary>
        /// Writes BuyItemListData: Name as an int32 varint under field 1 when specified, then each
        /// BuyItemData as a separate length-delimited field-2 entry.
        /// </summary>
        private static void Write(BuyItemListData value, ProtoWriter writer)
        {
            if (value.GetType() != typeof(BuyItemListData))
            {
                ThrowUnexpectedSubtype(typeof(BuyItemListData), value.GetType());
            }

            if (value.NameSpecified)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt32(value.Name, writer);
            }

            List<BuyItemData> items = value.ItemList;
            if (items != null)
            {
                foreach (BuyItemData item in items)
                {
                    ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                    SubItemToken token = ProtoWriter.StartSubItem(item, writer);
                    Write(item, writer);
                    ProtoWriter.EndSubItem(token, writer);
                }
            }

            ProtoWriter.AppendExtensionData(value, writer);
        }

        /// <summary>
        /// Reads BuyItemListData. The field-2 branch works like the one in BuyAreaListData: a fresh
        /// BuyItemData per entry, with consecutive entries read in a single pass.
        /// </summary>
        private static BuyItemListData Read(BuyItemListData value, ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                if (value == null)
                {
                    value = new BuyItemListData();
                    ProtoReader.NoteObject(value, reader);
                }

                switch (field)
                {
                    case 1:
                        value.Name = reader.ReadInt32();
                        value.NameSpecified = true;
                        break;
                    case 2:
                    {
                        List<BuyItemData> items = value.ItemList;
                        if (items == null)
                        {
                            items = new List<BuyItemData>();
                        }

                        int fieldNumber = reader.FieldNumber;
                        do
                        {
                            SubItemToken token = ProtoReader.StartSubItem(reader);
                            BuyItemData item = Read(default(BuyItemData), reader);
                            ProtoReader.EndSubItem(token, reader);
                            items.Add(item);
                        } while (reader.TryReadFieldHeader(fieldNumber));
                        break;
                    }
                    default:
                        reader.AppendExtensionData(value);
                        break;
                }
            }

            if (value == null)
            {
                value = new BuyItemListData();
                ProtoReader.NoteObject(value, reader);
            }
            return value;
        }

        /// <summary>
        /// Writes C4ActiveData: the bool Active as field 1 and the int32 Time as field 2, each
        /// gated by its Specified flag.
        /// </summary>
        private static void Write(C4ActiveData value, ProtoWriter writer)
        {
            if (value.GetType() != typeof(C4ActiveData))
            {
                ThrowUnexpectedSubtype(typeof(C4ActiveData), value.GetType());
            }

            if (value.ActiveSpecified)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteBoolean(value.Active, writer);
            }

            if (value.TimeSpecified)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoWriter.WriteInt32(value.Time, writer);
            }

            ProtoWriter.AppendExtensionData(value, writer);
        }

        /// <summary>
        /// Reads C4ActiveData with the same lazy-create pattern. Fields other than 1 and 2 go to
        /// extension data.
        /// </summary>
        private static C4ActiveData Read(C4ActiveData value, ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                if (value == null)
                {
                    value = new C4ActiveData();
                    ProtoReader.NoteObject(value, reader);
                }

                switch (field)
                {
                    case 1:
                        value.Active = reader.ReadBoolean();
                        value.ActiveSpecified = true;
                        break;
                    case 2:
                        value.Time = reader.ReadInt32();
                        value.TimeSpecified = true;
                        break;
                    default:
                        reader.AppendExtensionData(value);
                        break;
                }
            }

            if (value == null)
            {
                value = new C4ActiveData();
                ProtoReader.NoteObject(value, reader);
            }
            return value;
        }

        /// <summary>
        /// Writes C4MessageData: the enum Type as a varint, the PlayerName string, and the floats
        /// X, Y and Z as fixed 32-bit fields, each only when specified.
        /// </summary>
        private static void Write(C4MessageData value, ProtoWriter writer)
        {
            if (value.GetType() != typeof(C4MessageData))
            {
                ThrowUnexpectedSubtype(typeof(C4MessageData), value.GetType());
            }

            if (value.TypeSpecified)
            {
                C4MessageType type = value.Type;
                // The field header is written before the range check, so the check only decides
                // whether the value follows it or the enum exception is raised.
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                int typeValue = (int)type;
                // Only enum values 0 through 15 are written as their int. Any other value, such as
                // a cast (C4MessageType)16, is handed to ThrowEnumException instead of being
                // written.
                if (typeValue >= 0 && typeValue <= 15)
                {
                    ProtoWriter.WriteInt32(typeValue, writer);
                }
                else
                {
                    ProtoWriter.ThrowEnumException(writer, type);
                }
            }

            if (value.PlayerNameSpecified)
            {
                // PlayerName needs both its Specified flag and a non-null string before anything
                // is written.
                string playerName = value.PlayerName;
                if (playerName != null)
                {
                    ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                    ProtoWriter.WriteString(playerName, writer);
                }
            }

            if (value.XSpecified)
            {
                // Fixed32 stores each float as its 4 raw IEEE 754 bytes, so X takes 4 bytes
                // regardless of its value. With the header ((3 << 3) | 5 = 29, one byte), the
                // field takes 5 bytes in total.
                ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, writer);
                ProtoWriter.WriteSingle(value.X, writer);
            }

            if (value.YSpecified)
            {
                ProtoWriter.WriteFieldHeader(4, WireType.Fixed32, writer);
                ProtoWriter.WriteSingle(value.Y, writer);
            }

            if (value.ZSpecified)
            {
                ProtoWriter.WriteFieldHeader(5, WireType.Fixed32, writer);
                ProtoWriter.WriteSingle(value.Z, writer);
            }

            // Extension data goes after Z, so unknown fields from an earlier read follow all known
            // fields in the output.
            ProtoWriter.AppendExtensionData(value, writer);
        }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
