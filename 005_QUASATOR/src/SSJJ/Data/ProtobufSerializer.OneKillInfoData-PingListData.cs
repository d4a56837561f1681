/*
 * Converts four message types to and from the protobuf wire format with explicit field-by-field
 * code inside the partial ProtobufSerializer type model. It reads a per-player kill record, reads
 * and writes a game-start message and a likes count, and reads and writes a ping list that nests
 * per-player ping messages. Each Read overload takes an optional existing instance. It creates one
 * lazily when the first field arrives, or at the end when the message is empty, and registers it
 * with NoteObject, so callers get a non-null result. Unrecognised field numbers are kept as
 * extension data, and the matching Write emits them after the known fields, so unknown fields
 * survive a round trip.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using System;
using System.Collections.Generic;

namespace SSJJ.Data
{
    public sealed partial class ProtobufSerializer : TypeModel
    {
        /// <summary>
        /// Reads a kill-info record by looping over field headers until ReadFieldHeader returns
        /// zero at the end of the current message, then returns the passed instance or a newly
        /// created one. Each known field sets its value and also its Specified flag, so callers can
        /// tell a sent zero or false from an absent field.
        /// </summary>
        private static OneKillInfoData Read(OneKillInfoData data, ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                // The object is created on the first field rather than before the loop, so a
                // caller-supplied instance is filled in place. NoteObject registers the new object
                // with the reader so reference tracking can resolve it.
                if (data == null)
                {
                    data = new OneKillInfoData();
                    ProtoReader.NoteObject(data, reader);
                }
                // Field numbers 1 to 32 map one-to-one onto properties: integers are read as
                // varint Int32 and flags as Boolean. If a field number appears twice, the later
                // value wins.
                switch (field)
                {
                    case 1:
                        data.Team = reader.ReadInt32();
                        data.TeamSpecified = true;
                        break;
                    case 2:
                        {
                            string text = reader.ReadString();
                            // A null string leaves the previous PlayerName in place, yet the
                            // Specified flag is still set because the field was present on the
                            // wire.
                            if (text != null)
                            {
                                data.PlayerName = text;
                            }
                            data.PlayerNameSpecified = true;
                            break;
                        }
                    case 3:
                        data.KillNum = reader.ReadInt32();
                        data.KillNumSpecified = true;
                        break;
                    case 4:
                        data.BeKillNum = reader.ReadInt32();
                        data.BeKillNumSpecified = true;
                        break;
                    case 5:
                        data.IsDead = reader.ReadBoolean();
                        data.IsDeadSpecified = true;
                        break;
                    case 6:
                        data.Id = reader.ReadInt32();
                        data.IdSpecified = true;
                        break;
                    case 7:
                        data.HasC4 = reader.ReadBoolean();
                        data.HasC4Specified = true;
                        break;
                    case 8:
                        data.Mvp = reader.ReadBoolean();
                        data.MvpSpecified = true;
                        break;
                    case 9:
                        data.Ace = reader.ReadBoolean();
                        data.AceSpecified = true;
                        break;
                    case 10:
                        data.Ace2 = reader.ReadBoolean();
                        data.Ace2Specified = true;
                        break;
                    case 11:
                        data.Ace3 = reader.ReadBoolean();
                        data.Ace3Specified = true;
                        break;
                    case 12:
                        {
                            string text = reader.ReadString();
                            if (text != null)
                            {
                                data.Career = text;
                            }
                            data.CareerSpecified = true;
                            break;
                        }
                    case 13:
                        data.Ping = reader.ReadInt32();
                        data.PingSpecified = true;
                        break;
                    case 14:
                        data.AssistsNum = reader.ReadInt32();
                        data.AssistsNumSpecified = true;
                        break;
                    case 15:
                        {
                            string text = reader.ReadString();
                            if (text != null)
                            {
                                data.TeamName = text;
                            }
                            data.TeamNameSpecified = true;
                            break;
                        }
                    case 16:
                        data.Nurse = reader.ReadBoolean();
                        data.NurseSpecified = true;
                        break;
                    case 17:
                        data.ReliveNum = reader.ReadInt32();
                        data.ReliveNumSpecified = true;
                        break;
                    case 18:
                        data.Score = reader.ReadInt32();
                        data.ScoreSpecified = true;
                        break;
                    case 19:
                        data.HasHeroWeapon = reader.ReadBoolean();
                        data.HasHeroWeaponSpecified = true;
                        break;
                    case 20:
                        data.Leader = reader.ReadBoolean();
                        data.LeaderSpecified = true;
                        break;
                    case 21:
                        data.MaxHidePack = reader.ReadBoolean();
                        data.MaxHidePackSpecified = true;
                        break;
                    case 22:
                        data.MaxOpenPack = reader.ReadBoolean();
                        data.MaxOpenPackSpecified = true;
                        break;
                    case 23:
                        data.KdKing = reader.ReadBoolean();
                        data.KdKingSpecified = true;
                        break;
                    case 24:
                        data.TreatmentScore = reader.ReadInt32();
                        data.TreatmentScoreSpecified = true;
                        break;
                    case 25:
                        data.Terminator = reader.ReadBoolean();
                        data.TerminatorSpecified = true;
                        break;
                    case 26:
                        data.Overload = reader.ReadBoolean();
                        data.OverloadSpecified = true;
                        break;
                    case 27:
                        data.Lv = reader.ReadInt32();
                        data.LvSpecified = true;
                        break;
                    case 28:
                        data.KnifeKill = reader.ReadInt32();
                        data.KnifeKillSpecified = true;
                        break;
                    case 29:
                        data.HidePackNum = reader.ReadInt32();
                        data.HidePackNumSpecified = true;
                        break;
                    case 30:
                        data.OpenPackNum = reader.ReadInt32();
                        data.OpenPackNumSpecified = true;
                        break;
                    case 31:
                        data.GoldHunter = reader.ReadBoolean();
                        data.GoldHunterSpecified = true;
                        break;
                    case 32:
                        data.AllMoney = reader.ReadInt32();
                        data.AllMoneySpecified = true;
                        break;
                    // Unknown field numbers, for example 33, are copied into the object's
                    // extension data instead of being dropped, so a later write can pass them on.
                    default:
                        reader.AppendExtensionData(data);
                        break;
                }
            }
            // An empty message never enters the loop body; this branch still returns a fresh
            // default object rather than null.
            if (data == null)
            {
                data = new OneKillInfoData();
                ProtoReader.NoteObject(data, reader);
            }
            return data;
        }

        /// <summary>
        /// Writes the game-start message. Fields 1 (SceneId) and 9 (NewbieGuide) are always
        /// written, even when zero. The other scalars appear only when their Specified flag is
        /// true, and each list appears only when it is non-null.
        /// </summary>
        private static void Write(OnGameinitData data, ProtoWriter writer)
        {
            // Only the exact type is accepted; a derived instance could carry members this writer
            // does not know, so it throws instead of writing a partial message.
            if (data.GetType() != typeof(OnGameinitData))
            {
                ThrowUnexpectedSubtype(typeof(OnGameinitData), data.GetType());
            }
            // Field 1 with WireType.Variant encodes as the tag byte (1 << 3) | 0 = 0x08 followed
            // by the varint value, so a SceneId of 300 becomes 0x08 0xAC 0x02.
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoWriter.WriteInt32(data.SceneId, writer);
            // Repeated strings are written unpacked: each item gets its own field-2 header with
            // the String wire type (tag 0x12) plus a length prefix, so three players yield three
            // tagged entries. An empty list writes nothing, the same as null.
            if (data.PlayerList != null)
            {
                foreach (string item in data.PlayerList)
                {
                    ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                    ProtoWriter.WriteString(item, writer);
                }
            }
            if (data.WeaponList != null)
            {
                foreach (string item in data.WeaponList)
                {
                    ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                    ProtoWriter.WriteString(item, writer);
                }
            }
            if (data.ViewWeaponList != null)
            {
                foreach (string item in data.ViewWeaponList)
                {
                    ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
                    ProtoWriter.WriteString(item, writer);
                }
            }
            if (data.SceneWeaponList != null)
            {
                foreach (string item in data.SceneWeaponList)
                {
                    ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
                    ProtoWriter.WriteString(item, writer);
                }
            }
            if (data.HandName != null)
            {
                foreach (string item in data.HandName)
                {
                    ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
                    ProtoWriter.WriteString(item, writer);
                }
            }
            if (data.HandNameList != null)
            {
                foreach (string item in data.HandNameList)
                {
                    ProtoWriter.WriteFieldHeader(7, WireType.String, writer);
                    ProtoWriter.WriteString(item, writer);
                }
            }
            if (data.SceneBufferList != null)
            {
                foreach (string item in data.SceneBufferList)
                {
                    ProtoWriter.WriteFieldHeader(8, WireType.String, writer);
                    ProtoWriter.WriteString(item, writer);
                }
            }
            // NewbieGuide sits between the list fields because output follows field-number order.
            ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer);
            ProtoWriter.WriteInt32(data.NewbieGuide, writer);
            // Optional scalars are guarded by their Specified flags, which Read sets when a field
            // arrives, so a message read and written back keeps the same set of optional fields.
            if (data.IsObserverSpecified)
            {
                ProtoWriter.WriteFieldHeader(10, WireType.Variant, writer);
                ProtoWriter.WriteBoolean(data.IsObserver, writer);
            }
            if (data.TeamSpecified)
            {
                ProtoWriter.WriteFieldHeader(11, WireType.Variant, writer);
                ProtoWriter.WriteInt32(data.Team, writer);
            }
            if (data.NewbieGuideBagSpecified)
            {
                ProtoWriter.WriteFieldHeader(12, WireType.Variant, writer);
                ProtoWriter.WriteInt32(data.NewbieGuideBag, writer);
            }
            if (data.AccessoryList != null)
            {
                foreach (string item in data.AccessoryList)
                {
                    ProtoWriter.WriteFieldHeader(13, WireType.String, writer);
                    ProtoWriter.WriteString(item, writer);
                }
            }
            if (data.NpcList != null)
            {
                foreach (string item in data.NpcList)
                {
                    ProtoWriter.WriteFieldHeader(14, WireType.String, writer);
                    ProtoWriter.WriteString(item, writer);
                }
            }
            if (data.SceneObjectList != null)
            {
                foreach (string item in data.SceneObjectList)
                {
                    ProtoWriter.WriteFieldHeader(15, WireType.String, writer);
                    ProtoWriter.WriteString(item, writer);
                }
            }
            // Field 16 holds integers and is written unpacked, with one varint header per value.
            // Its tag exceeds 127, so the header itself takes two bytes: (16 << 3) | 0 = 128 is
            // encoded as 0x80 0x01.
            if (data.SceneItemIconList != null)
            {
                foreach (int icon in data.SceneItemIconList)
                {
                    ProtoWriter.WriteFieldHeader(16, WireType.Variant, writer);
                    ProtoWriter.WriteInt32(icon, writer);
                }
            }
            if (data.IsWomanSpecified)
            {
                ProtoWriter.WriteFieldHeader(17, WireType.Variant, writer);
                ProtoWriter.WriteBoolean(data.IsWoman, writer);
            }
            if (data.DebugSpecified)
            {
                ProtoWriter.WriteFieldHeader(18, WireType.Variant, writer);
                ProtoWriter.WriteBoolean(data.Debug, writer);
            }
            if (data.DefaultUseTcpSpecified)
            {
                ProtoWriter.WriteFieldHeader(19, WireType.Variant, writer);
                ProtoWriter.WriteBoolean(data.DefaultUseTcp, writer);
            }
            // Extension data gathered by Read's default branch is emitted after all known fields.
            ProtoWriter.AppendExtensionData(data, writer);
        }

        /// <summary>
        /// Reads the game-start message. SceneId and NewbieGuide have no Specified flags, so when
        /// either is absent its property keeps whatever value the instance already had.
        /// </summary>
        private static OnGameinitData Read(OnGameinitData data, ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                if (data == null)
                {
                    data = new OnGameinitData();
                    ProtoReader.NoteObject(data, reader);
                }
                switch (field)
                {
                    case 1:
                        data.SceneId = reader.ReadInt32();
                        break;
                    // The do-while reads the value under the header already consumed.
                    // TryReadFieldHeader then takes the next header only if it has the same field
                    // number, so a run of consecutive field-2 entries is read in one pass. A
                    // different header is left for the outer loop, and field-2 entries that come
                    // after another field enter this case again.
                    case 2:
                        {
                            // When PlayerList already holds a list, the new strings are appended
                            // to it rather than replacing its contents.
                            List<string> list = data.PlayerList ?? new List<string>();
                            int number = reader.FieldNumber;
                            do
                            {
                                list.Add(reader.ReadString());
                            } while (reader.TryReadFieldHeader(number));
                            break;
                        }
                    case 3:
                        {
                            List<string> list = data.WeaponList ?? new List<string>();
                            int number = reader.FieldNumber;
                            do
                            {
                                list.Add(reader.ReadString());
                            } while (reader.TryReadFieldHeader(number));
                            break;
                        }
                    case 4:
                        {
                            List<string> list = data.ViewWeaponList ?? new List<string>();
                            int number = reader.FieldNumber;
                            do
                            {
                                list.Add(reader.ReadString());
                            } while (reader.TryReadFieldHeader(number));
                            break;
                        }
                    case 5:
                        {
                            List<string> list = data.SceneWeaponList ?? new List<string>();
                            int number = reader.FieldNumber;
                            do
                            {
                                list.Add(reader.ReadString());
                            } while (reader.TryReadFieldHeader(number));
                            break;
                        }
                    case 6:
                        {
                            List<string> list = data.HandName ?? new List<string>();
                            int number = reader.FieldNumber;
                            do
                            {
                                list.Add(reader.ReadString());
                            } while (reader.TryReadFieldHeader(number));
                            break;
                        }
                    case 7:
                        {
                            List<string> list = data.HandNameList ?? new List<string>();
                            int number = reader.FieldNumber;
                            do
                            {
                                list.Add(reader.ReadString());
                            } while (reader.TryReadFieldHeader(number));
                            break;
                        }
                    case 8:
                        {
                            List<string> list = data.SceneBufferList ?? new List<string>();
                            int number = reader.FieldNumber;
                            do
                            {
                                list.Add(reader.ReadString());
                            } while (reader.TryReadFieldHeader(number));
                            break;
                        }
                    case 9:
                        data.NewbieGuide = reader.ReadInt32();
                        break;
                    case 10:
                        data.IsObserver = reader.ReadBoolean();
                        data.IsObserverSpecified = true;
                        break;
                    case 11:
                        data.Team = reader.ReadInt32();
                        data.TeamSpecified = true;
                        break;
                    case 12:
                        data.NewbieGuideBag = reader.ReadInt32();
                        data.NewbieGuideBagSpecified = true;
                        break;
                    case 13:
                        {
                            List<string> list = data.AccessoryList ?? new List<string>();
                            int number = reader.FieldNumber;
                            do
                            {
                                list.Add(reader.ReadString());
                            } while (reader.TryReadFieldHeader(number));
                            break;
                        }
                    case 14:
                        {
                            List<string> list = data.NpcList ?? new List<string>();
                            int number = reader.FieldNumber;
                            do
                            {
                                list.Add(reader.ReadString());
                            } while (reader.TryReadFieldHeader(number));
                            break;
                        }
                    case 15:
                        {
                            List<string> list = data.SceneObjectList ?? new List<string>();
                            int number = reader.FieldNumber;
                            do
                            {
                                list.Add(reader.ReadString());
                            } while (reader.TryReadFieldHeader(number));
                            break;
                        }
                    // Accepts both encodings of the integer list: a packed block (WireType.String,
                    // one length prefix around back-to-back varints) or unpacked entries that each
                    // carry their own header. Write produces the unpacked form.
                    case 16:
                        {
                            List<int> icons = data.SceneItemIconList ?? new List<int>();
                            if (reader.WireType == WireType.String)
                            {
                                // For packed input such as 0x82 0x01 0x03 0x01 0x02 0x03,
                                // StartSubItem reads the length 3 and HasSubValue yields the
                                // values 1, 2 and 3 until those three bytes are used. EndSubItem
                                // then closes the block and returns the reader to the enclosing
                                // message.
                                SubItemToken token = ProtoReader.StartSubItem(reader);
                                while (ProtoReader.HasSubValue(WireType.Variant, reader))
                                {
                                    icons.Add(reader.ReadInt32());
                                }
                                ProtoReader.EndSubItem(token, reader);
                            }
                            else
                            {
                                // Unpacked entries use the same consecutive-header loop as the
                                // string lists.
                                int number = reader.FieldNumber;
                                do
                                {
                                    icons.Add(reader.ReadInt32());
                                } while (reader.TryReadFieldHeader(number));
                            }
                            break;
                        }
                    case 17:
                        data.IsWoman = reader.ReadBoolean();
                        data.IsWomanSpecified = true;
                        break;
                    case 18:
                        data.Debug = reader.ReadBoolean();
                        data.DebugSpecified = true;
                        break;
                    case 19:
                        data.DefaultUseTcp = reader.ReadBoolean();
                        data.DefaultUseTcpSpecified = true;
                        break;
                    default:
                        reader.AppendExtensionData(data);
                        break;
                }
            }
            if (data == null)
            {
                data = new OnGameinitData();
                ProtoReader.NoteObject(data, reader);
            }
            return data;
        }

        /// <summary>
        /// Writes the likes message: a single optional Int32 in field 1, emitted only when
        /// LikesCountSpecified is true. An unset count therefore produces a body holding nothing
        /// but any extension data.
        /// </summary>
        private static void Write(PeekabooGetLikesData data, ProtoWriter writer)
        {
            if (data.GetType() != typeof(PeekabooGetLikesData))
            {
                ThrowUnexpectedSubtype(typeof(PeekabooGetLikesData), data.GetType());
            }
            if (data.LikesCountSpecified)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt32(data.LikesCount, writer);
            }
            ProtoWriter.AppendExtensionData(data, writer);
        }

        /// <summary>
        /// Only field 1 is recognised, and any other field number goes to extension data. A
        /// repeated field 1 overwrites the earlier value, leaving the last one.
        /// </summary>
        private static PeekabooGetLikesData Read(PeekabooGetLikesData data, ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                if (data == null)
                {
                    data = new PeekabooGetLikesData();
                    ProtoReader.NoteObject(data, reader);
                }
                if (field == 1)
                {
                    data.LikesCount = reader.ReadInt32();
                    data.LikesCountSpecified = true;
                }
                else
                {
                    reader.AppendExtensionData(data);
                }
            }
            if (data == null)
            {
                data = new PeekabooGetLikesData();
                ProtoReader.NoteObject(data, reader);
            }
            return data;
        }

        /// <summary>
        /// Writes the ping list as repeated field 1, with each PlayerPingData encoded as a
        /// length-delimited nested message.
        /// </summary>
        private static void Write(PingListData data, ProtoWriter writer)
        {
            if (data.GetType() != typeof(PingListData))
            {
                ThrowUnexpectedSubtype(typeof(PingListData), data.GetType());
            }
            if (data.List != null)
            {
                foreach (PlayerPingData ping in data.List)
                {
                    ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                    // StartSubItem opens a length-delimited region, the PlayerPingData overload of
                    // Write fills in the nested fields, and EndSubItem completes the length
                    // prefix, so the two calls must stay paired around each item.
                    SubItemToken token = ProtoWriter.StartSubItem(ping, writer);
                    Write(ping, writer);
                    ProtoWriter.EndSubItem(token, writer);
                }
            }
            ProtoWriter.AppendExtensionData(data, writer);
        }

        /// <summary>
        /// Reads the ping list; each field-1 entry is a nested message decoded by the
        /// PlayerPingData overload of Read.
        /// </summary>
        private static PingListData Read(PingListData data, ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                if (data == null)
                {
                    data = new PingListData();
                    ProtoReader.NoteObject(data, reader);
                }
                if (field == 1)
                {
                    // When data.List already holds a list, decoded entries are appended to it.
                    List<PlayerPingData> list = data.List ?? new List<PlayerPingData>();
                    int number = reader.FieldNumber;
                    do
                    {
                        // The sub-item token bounds the nested Read by the entry's length. Its
                        // ReadFieldHeader therefore returns zero at the entry boundary instead of
                        // running on into the next outer field.
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        // Passing a typed null selects the PlayerPingData overload and makes it
                        // create a new object for every entry, even an empty one.
                        PlayerPingData ping = Read((PlayerPingData)null, reader);
                        ProtoReader.EndSubItem(token, reader);
                        list.Add(ping);
                    } while (reader.TryReadFieldHeader(number));
                }
                else
                {
                    // Fields other than 1 are kept as extension data, which Write appends after
                    // the list entries.
                    reader.AppendExtensionData(data);
                }
            }
            if (data == null)
            {
                data = new PingListData();
                ProtoReader.NoteObject(data, reader);
            }
            return data;
        }
    }
}
