/*
 * Converts a set of game data types to and from the protocol buffer wire format by hand, as static
 * Read and Write overloads on a partial TypeModel subclass. Each Write first rejects any runtime
 * type other than the exact declared one. It then emits fields in ascending field-number order
 * with one header per value, wraps nested messages in length-prefixed sub-items, and ends with any
 * stored unknown fields. Each Read loops over field headers until the reader reports the end of
 * the current message or sub-item, and creates and registers the instance on the first field.
 * Container types call the element overloads, so reading or writing a SkillTreeListData drives the
 * SkillTreeData methods once per element, and SnapshotData drives the PlayerBagListData overloads
 * for its bag field.
 */
using System;
using System.Collections.Generic;
using global::ProtoBuf;
using global::ProtoBuf.Meta;

namespace SSJJ.Data
{
    public sealed partial class ProtobufSerializer : TypeModel
    {
        #region Read/Write - QUASATOR.Data.SkillInfoData
        /// <summary>
        /// Fills the given instance, or a new SkillInfoData when it is null, from the fields of the
        /// current message. A non-null instance is updated in place, so fields absent from the
        /// stream keep their previous values. Fields 1 to 4 and 6 to 8 are int32 varints and field
        /// 5 is a boolean. Each field that arrives also sets its Specified flag, so callers can
        /// tell a field that arrived as zero from one that never arrived.
        /// </summary>
        private static SkillInfoData Read(SkillInfoData instance, ProtoReader source)
        {
            int num;
            // ReadFieldHeader yields the next field number, or 0 once the message or the enclosing
            // sub-item has been fully consumed, so the loop stops exactly at the message boundary.
            // Fields may arrive in any order, and if a scalar field appears twice the later value
            // overwrites the earlier one.
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        // The object is built lazily on the first field of any number and
                        // registered with NoteObject before its contents are read, so the reader's
                        // object tracking sees it from the moment it exists.
                        if (instance == null)
                        {
                            instance = new SkillInfoData();
                            ProtoReader.NoteObject(instance, source);
                        }
                        // An int32 field arrives as a varint; for example, the bytes 0x96 0x01
                        // decode to 150, and a negative value occupies ten bytes because int32
                        // varints are sign-extended to 64 bits.
                        instance.Id = source.ReadInt32();
                        instance.IdSpecified = true;
                        break;
                    case 2:
                        if (instance == null)
                        {
                            instance = new SkillInfoData();
                            ProtoReader.NoteObject(instance, source);
                        }
                        instance.SkillName = source.ReadInt32();
                        instance.SkillNameSpecified = true;
                        break;
                    case 3:
                        if (instance == null)
                        {
                            instance = new SkillInfoData();
                            ProtoReader.NoteObject(instance, source);
                        }
                        instance.CdTime = source.ReadInt32();
                        instance.CdTimeSpecified = true;
                        break;
                    case 4:
                        if (instance == null)
                        {
                            instance = new SkillInfoData();
                            ProtoReader.NoteObject(instance, source);
                        }
                        instance.Type = source.ReadInt32();
                        instance.TypeSpecified = true;
                        break;
                    case 5:
                        if (instance == null)
                        {
                            instance = new SkillInfoData();
                            ProtoReader.NoteObject(instance, source);
                        }
                        instance.Remove = source.ReadBoolean();
                        instance.RemoveSpecified = true;
                        break;
                    case 6:
                        if (instance == null)
                        {
                            instance = new SkillInfoData();
                            ProtoReader.NoteObject(instance, source);
                        }
                        instance.CurrentCdTime = source.ReadInt32();
                        instance.CurrentCdTimeSpecified = true;
                        break;
                    case 7:
                        if (instance == null)
                        {
                            instance = new SkillInfoData();
                            ProtoReader.NoteObject(instance, source);
                        }
                        instance.NeedMp = source.ReadInt32();
                        instance.NeedMpSpecified = true;
                        break;
                    case 8:
                        if (instance == null)
                        {
                            instance = new SkillInfoData();
                            ProtoReader.NoteObject(instance, source);
                        }
                        instance.Lv = source.ReadInt32();
                        instance.LvSpecified = true;
                        break;
                    // Unknown field numbers are not dropped but copied into the instance's
                    // extension storage, so Write overloads that call
                    // ProtoWriter.AppendExtensionData can emit them again on a round trip.
                    default:
                        if (instance == null)
                        {
                            instance = new SkillInfoData();
                            ProtoReader.NoteObject(instance, source);
                        }
                        source.AppendExtensionData(instance);
                        break;
                }
            }
            // A message with no fields at all, such as a zero-length sub-item, still yields a
            // fresh registered instance rather than null.
            if (instance == null)
            {
                instance = new SkillInfoData();
                ProtoReader.NoteObject(instance, source);
            }
            return instance;
        }
        #endregion

        #region Read/Write - QUASATOR.Data.SkillListData
        /// <summary>
        /// Emits each element of Skill as field 1, a length-delimited nested message, with one
        /// header per element. A null list and an empty list both write nothing, so either one
        /// reads back as no field 1.
        /// </summary>
        private static void Write(SkillListData instance, ProtoWriter dest)
        {
            // Only the exact type is accepted; an instance of a derived type makes
            // ThrowUnexpectedSubtype raise instead of being written as if it were the base type.
            if (instance.GetType() != typeof(SkillListData))
                TypeModel.ThrowUnexpectedSubtype(typeof(SkillListData), instance.GetType());
            List<SkillData> list1 = instance.Skill;
            if (list1 != null)
            {
                foreach (SkillData instance1 in list1)
                {
                    ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                    // StartSubItem opens a length-prefixed block for the element, and EndSubItem
                    // with the same token closes it once the element's fields have been written,
                    // so the pair must always match up.
                    SubItemToken token = ProtoWriter.StartSubItem(instance1, dest);
                    // Delegates to the SkillData overload of Write in this partial class, which
                    // writes the element's own fields inside the open sub-item.
                    Write(instance1, dest);
                    ProtoWriter.EndSubItem(token, dest);
                }
            }
            // Stored unknown fields go out after all known ones, so fields this code does not map
            // still round-trip.
            ProtoWriter.AppendExtensionData(instance, dest);
        }
        /// <summary>
        /// Reads field 1 as repeated nested SkillData messages. Any other field number is kept as
        /// extension data.
        /// </summary>
        private static SkillListData Read(SkillListData instance, ProtoReader source)
        {
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        if (instance == null)
                        {
                            instance = new SkillListData();
                            ProtoReader.NoteObject(instance, source);
                        }
                        List<SkillData> list1 = instance.Skill;
                        if (list1 == null)
                            list1 = new List<SkillData>();
                        // ReadFieldHeader has already consumed the header of the first element, so
                        // the body runs at least once. TryReadFieldHeader consumes the next header
                        // only if it is field 1 again, which reads consecutive elements in one
                        // pass; a different field returns control to the outer loop, and a later
                        // field 1 enters this case again.
                        do
                        {
                            List<SkillData> list2 = list1;
                            // StartSubItem limits the reader to the element's length prefix, so
                            // the nested Read sees end-of-message at the element's end. EndSubItem
                            // then restores the enclosing message's limit.
                            SubItemToken token = ProtoReader.StartSubItem(source);
                            // Passing null makes the element reader build a new object for every
                            // element instead of reusing one.
                            SkillData instance1 = Read((SkillData)null, source);
                            ProtoReader.EndSubItem(token, source);
                            list2.Add(instance1);
                        }
                        while (source.TryReadFieldHeader(fieldNumber));
                        break;
                    default:
                        if (instance == null)
                        {
                            instance = new SkillListData();
                            ProtoReader.NoteObject(instance, source);
                        }
                        source.AppendExtensionData(instance);
                        break;
                }
            }
            if (instance == null)
            {
                instance = new SkillListData();
                ProtoReader.NoteObject(instance, source);
            }
            return instance;
        }
        #endregion

        #region Read/Write - QUASATOR.Data.SkillTreeData
        /// <summary>
        /// Writes the seven fields in order. Optional scalars are gated by their Specified flags.
        /// The repeated int fields 2, 3 and 5 are written unpacked, with one Variant header per
        /// value, and field 6 writes one String header per entry.
        /// </summary>
        private static void Write(SkillTreeData instance, ProtoWriter dest)
        {
            if (instance.GetType() != typeof(SkillTreeData))
                TypeModel.ThrowUnexpectedSubtype(typeof(SkillTreeData), instance.GetType());
            if (instance.SkillNameSpecified)
            {
                string skillName = instance.SkillName;
                // The name goes out only when it is both marked specified and non-null; a
                // specified but null name leaves field 1 out of the output entirely.
                if (skillName != null)
                {
                    ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                    ProtoWriter.WriteString(skillName, dest);
                }
            }
            List<int> data = instance.Data;
            if (data != null)
            {
                foreach (int num in data)
                {
                    int item = num;
                    // Each value gets its own header; for example, a Data entry of 5 becomes the
                    // bytes 0x12 0x05 repeated per item, since (2 << 3) | 0 is 0x10, so strictly
                    // 0x10 0x05 for each value.
                    ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
                    ProtoWriter.WriteInt32(item, dest);
                }
            }
            List<int> data2 = instance.Data2;
            if (data2 != null)
            {
                foreach (int num in data2)
                {
                    int item = num;
                    ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
                    ProtoWriter.WriteInt32(item, dest);
                }
            }
            // Gold is written only when GoldSpecified is true, so a zero Gold that was never
            // marked specified is left out.
            if (instance.GoldSpecified)
            {
                int gold = instance.Gold;
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
                ProtoWriter.WriteInt32(gold, dest);
            }
            List<int> playerLv = instance.PlayerLv;
            if (playerLv != null)
            {
                foreach (int num in playerLv)
                {
                    int item = num;
                    ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
                    ProtoWriter.WriteInt32(item, dest);
                }
            }
            List<string> parent = instance.Parent;
            if (parent != null)
            {
                // Each Parent entry is a separate length-delimited string under field 6, written
                // in list order.
                foreach (string str in parent)
                {
                    string item = str;
                    ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
                    ProtoWriter.WriteString(item, dest);
                }
            }
            // SkillLv is written last among the known fields, as field 7, and only when
            // SkillLvSpecified is true.
            if (instance.SkillLvSpecified)
            {
                int skillLv = instance.SkillLv;
                ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest);
                ProtoWriter.WriteInt32(skillLv, dest);
            }
            ProtoWriter.AppendExtensionData(instance, dest);
        }
        /// <summary>
        /// Reads the seven fields of SkillTreeData. The list fields are accepted in both packed and
        /// unpacked form, even though Write always produces the unpacked form.
        /// </summary>
        private static SkillTreeData Read(SkillTreeData instance, ProtoReader source)
        {
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        if (instance == null)
                        {
                            instance = new SkillTreeData();
                            ProtoReader.NoteObject(instance, source);
                        }
                        string str = source.ReadString();
                        // The guard keeps any existing SkillName if the reader returns null, while
                        // the Specified flag below is set either way.
                        if (str != null)
                            instance.SkillName = str;
                        instance.SkillNameSpecified = true;
                        break;
                    case 2:
                        if (instance == null)
                        {
                            instance = new SkillTreeData();
                            ProtoReader.NoteObject(instance, source);
                        }
                        List<int> list1 = instance.Data;
                        if (list1 == null)
                            list1 = new List<int>();
                        // A repeated int can arrive unpacked, as a Variant header before each
                        // value, or packed, as one String header and length followed by
                        // back-to-back varints. The wire type of the current header chooses
                        // between the two paths.
                        if (source.WireType != WireType.String)
                        {
                            do
                            {
                                int num = source.ReadInt32();
                                list1.Add(num);
                            }
                            while (source.TryReadFieldHeader(fieldNumber));
                            break;
                        }
                        SubItemToken token = ProtoReader.StartSubItem(source);
                        // For a packed block, HasSubValue stays true while bytes remain inside the
                        // length prefix; for example, 0x12 0x03 0x01 0x02 0x03 adds 1, 2 and 3 and
                        // then stops.
                        while (ProtoReader.HasSubValue(WireType.Variant, source))
                        {
                            int num = source.ReadInt32();
                            list1.Add(num);
                        }
                        ProtoReader.EndSubItem(token, source);
                        break;
                    // Field 3 is decoded exactly like field 2, but into Data2.
                    case 3:
                        if (instance == null)
                        {
                            instance = new SkillTreeData();
                            ProtoReader.NoteObject(instance, source);
                        }
                        List<int> list2 = instance.Data2;
                        if (list2 == null)
                            list2 = new List<int>();
                        if (source.WireType != WireType.String)
                        {
                            do
                            {
                                int num = source.ReadInt32();
                                list2.Add(num);
                            }
                            while (source.TryReadFieldHeader(fieldNumber));
                            break;
                        }
                        SubItemToken token1 = ProtoReader.StartSubItem(source);
                        while (ProtoReader.HasSubValue(WireType.Variant, source))
                        {
                            int num = source.ReadInt32();
                            list2.Add(num);
                        }
                        ProtoReader.EndSubItem(token1, source);
                        break;
                    case 4:
                        if (instance == null)
                        {
                            instance = new SkillTreeData();
                            ProtoReader.NoteObject(instance, source);
                        }
                        instance.Gold = source.ReadInt32();
                        instance.GoldSpecified = true;
                        break;
                    // Field 5 uses the same packed or unpacked decoding, into PlayerLv.
                    case 5:
                        if (instance == null)
                        {
                            instance = new SkillTreeData();
                            ProtoReader.NoteObject(instance, source);
                        }
                        List<int> list3 = instance.PlayerLv;
                        if (list3 == null)
                            list3 = new List<int>();
                        if (source.WireType != WireType.String)
                        {
                            do
                            {
                                int num = source.ReadInt32();
                                list3.Add(num);
                            }
                            while (source.TryReadFieldHeader(fieldNumber));
                            break;
                        }
                        SubItemToken token2 = ProtoReader.StartSubItem(source);
                        while (ProtoReader.HasSubValue(WireType.Variant, source))
                        {
                            int num = source.ReadInt32();
                            list3.Add(num);
                        }
                        ProtoReader.EndSubItem(token2, source);
                        break;
                    case 6:
                        if (instance == null)
                        {
                            instance = new SkillTreeData();
                            ProtoReader.NoteObject(instance, source);
                        }
                        List<string> list4 = instance.Parent;
                        if (list4 == null)
                            list4 = new List<string>();
                        // Strings are always length-delimited and have no packed form, so only the
                        // one-header-per-item path exists here.
                        do
                        {
                            string str2 = source.ReadString();
                            list4.Add(str2);
                        }
                        while (source.TryReadFieldHeader(fieldNumber));
                        break;
                    case 7:
                        if (instance == null)
                        {
                            instance = new SkillTreeData();
                            ProtoReader.NoteObject(instance, source);
                        }
                        // SkillLv is a single varint, so a repeated field 7 simply overwrites the
                        // previous value and sets the flag again.
                        instance.SkillLv = source.ReadInt32();
                        instance.SkillLvSpecified = true;
                        break;
                    default:
                        if (instance == null)
                        {
                            instance = new SkillTreeData();
                            ProtoReader.NoteObject(instance, source);
                        }
                        source.AppendExtensionData(instance);
                        break;
                }
            }
            if (instance == null)
            {
                instance = new SkillTreeData();
                ProtoReader.NoteObject(instance, source);
            }
            return instance;
        }
        #endregion

        #region Read/Write - QUASATOR.Data.SkillTreeListData
        /// <summary>
        /// Writes each SkillTreeData as a nested message under field 1, then writes Type as field 2
        /// when TypeSpecified is true, followed by any stored extension data.
        /// </summary>
        private static void Write(SkillTreeListData instance, ProtoWriter dest)
        {
            if (instance.GetType() != typeof(SkillTreeListData))
                TypeModel.ThrowUnexpectedSubtype(typeof(SkillTreeListData), instance.GetType());
            List<SkillTreeData> list1 = instance.List;
            if (list1 != null)
            {
                foreach (SkillTreeData instance1 in list1)
                {
                    ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                    SubItemToken token = ProtoWriter.StartSubItem(instance1, dest);
                    // Recurses into the SkillTreeData overload above, so every element goes
                    // through the same exact-type check and field order.
                    Write(instance1, dest);
                    ProtoWriter.EndSubItem(token, dest);
                }
            }
            if (instance.TypeSpecified)
            {
                int type = instance.Type;
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
                ProtoWriter.WriteInt32(type, dest);
            }
            ProtoWriter.AppendExtensionData(instance, dest);
        }
        /// <summary>
        /// Collects the nested SkillTreeData elements of field 1 and the optional Type of field 2.
        /// </summary>
        private static SkillTreeListData Read(SkillTreeListData instance, ProtoReader source)
        {
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        if (instance == null)
                        {
                            instance = new SkillTreeListData();
                            ProtoReader.NoteObject(instance, source);
                        }
                        List<SkillTreeData> list1 = instance.List;
                        if (list1 == null)
                            list1 = new List<SkillTreeData>();
                        do
                        {
                            List<SkillTreeData> list2 = list1;
                            SubItemToken token = ProtoReader.StartSubItem(source);
                            // The SkillTreeData reader above returns a non-null object even for an
                            // empty sub-message, so each element read here is an instance,
                            // possibly one with default values.
                            SkillTreeData instance1 = Read((SkillTreeData)null, source);
                            ProtoReader.EndSubItem(token, source);
                            list2.Add(instance1);
                        }
                        while (source.TryReadFieldHeader(fieldNumber));
                        break;
                    case 2:
                        if (instance == null)
                        {
                            instance = new SkillTreeListData();
                            ProtoReader.NoteObject(instance, source);
                        }
                        instance.Type = source.ReadInt32();
                        instance.TypeSpecified = true;
                        break;
                    default:
                        if (instance == null)
                        {
                            instance = new SkillTreeListData();
                            ProtoReader.NoteObject(instance, source);
                        }
                        source.AppendExtensionData(instance);
                        break;
                }
            }
            if (instance == null)
            {
                instance = new SkillTreeListData();
                ProtoReader.NoteObject(instance, source);
            }
            return instance;
        }
        #endregion

        #region Read/Write - QUASATOR.Data.SnapshotData
        /// <summary>
        /// Fields 1, 2, 6, 7 and 8 have no Specified check and are written on every call, even when
        /// zero, so every snapshot carries them. Observer and ControlId depend on their flags, and
        /// BagList and DeleteIdList depend on being non-null. No field 3 is written or read here,
        /// so a field 3 in the input ends up in extension data.
        /// </summary>
        private static void Write(SnapshotData instance, ProtoWriter dest)
        {
            if (instance.GetType() != typeof(SnapshotData))
                TypeModel.ThrowUnexpectedSubtype(typeof(SnapshotData), instance.GetType());
            uint serverTime = instance.ServerTime;
            // ServerTime uses Fixed32, always four little-endian bytes; for example, 1000 becomes
            // the header 0x0D followed by E8 03 00 00.
            ProtoWriter.WriteFieldHeader(1, WireType.Fixed32, dest);
            ProtoWriter.WriteUInt32(serverTime, dest);
            int self = instance.Self;
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt32(self, dest);
            // The bag list goes out as a length-delimited nested message under field 4, with
            // header 0x22, and is skipped when null.
            PlayerBagListData bagList = instance.BagList;
            if (bagList != null)
            {
                ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
                SubItemToken token = ProtoWriter.StartSubItem(bagList, dest);
                Write(bagList, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
            if (instance.ObserverSpecified)
            {
                int observer = instance.Observer;
                ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
                ProtoWriter.WriteInt32(observer, dest);
            }
            int seqId = instance.SeqId;
            ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
            ProtoWriter.WriteInt32(seqId, dest);
            int @base = instance.Base;
            ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest);
            ProtoWriter.WriteInt32(@base, dest);
            int lastCmd = instance.LastCmd;
            ProtoWriter.WriteFieldHeader(8, WireType.Variant, dest);
            ProtoWriter.WriteInt32(lastCmd, dest);
            if (instance.ControlIdSpecified)
            {
                int controlId = instance.ControlId;
                ProtoWriter.WriteFieldHeader(9, WireType.Variant, dest);
                ProtoWriter.WriteInt32(controlId, dest);
            }
            List<int> deleteIdList = instance.DeleteIdList;
            if (deleteIdList != null)
            {
                foreach (int num in deleteIdList)
                {
                    int item = num;
                    // The header for field 10 as a varint is (10 << 3) | 0 = 80, a single byte
                    // 0x50, written before each id in the list.
                    ProtoWriter.WriteFieldHeader(10, WireType.Variant, dest);
                    ProtoWriter.WriteInt32(item, dest);
                }
            }
            ProtoWriter.AppendExtensionData(instance, dest);
        }
        /// <summary>
        /// The always-written fields are stored without any Specified flag; only Observer and
        /// ControlId record whether they arrived.
        /// </summary>
        private static SnapshotData Read(SnapshotData instance, ProtoReader source)
        {
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        if (instance == null)
                        {
                            instance = new SnapshotData();
                            ProtoReader.NoteObject(instance, source);
                        }
                        // With the Fixed32 wire type, ReadUInt32 takes exactly four bytes, the
                        // same form that Write produces.
                        instance.ServerTime = source.ReadUInt32();
                        break;
                    case 2:
                        if (instance == null)
                        {
                            instance = new SnapshotData();
                            ProtoReader.NoteObject(instance, source);
                        }
                        instance.Self = source.ReadInt32();
                        break;
                    case 4:
                        if (instance == null)
                        {
                            instance = new SnapshotData();
                            ProtoReader.NoteObject(instance, source);
                        }
                        // The current BagList, which may be null, is handed to the
                        // PlayerBagListData overload of Read inside a sub-item. In the Read
                        // methods shown here, a non-null instance is filled in place rather than
                        // replaced.
                        PlayerBagListData playerBagListData1 = instance.BagList;
                        SubItemToken bagToken = ProtoReader.StartSubItem(source);
                        PlayerBagListData playerBagListData2 = Read(playerBagListData1, source);
                        ProtoReader.EndSubItem(bagToken, source);
                        // BagList is replaced only by a non-null result, so an existing value is
                        // never cleared by this field.
                        if (playerBagListData2 != null)
                            instance.BagList = playerBagListData2;
                        break;
                    case 5:
                        if (instance == null)
                        {
                            instance = new SnapshotData();
                            ProtoReader.NoteObject(instance, source);
                        }
                        instance.Observer = source.ReadInt32();
                        instance.ObserverSpecified = true;
                        break;
                    case 6:
                        if (instance == null)
                        {
                            instance = new SnapshotData();
                            ProtoReader.NoteObject(instance, source);
                        }
                        instance.SeqId = source.ReadInt32();
                        break;
                    case 7:
                        if (instance == null)
                        {
                            instance = new SnapshotData();
                            ProtoReader.NoteObject(instance, source);
                        }
                        instance.Base = source.ReadInt32();
                        break;
                    case 8:
                        if (instance == null)
                        {
                            instance = new SnapshotData();
                            ProtoReader.NoteObject(instance, source);
                        }
                        instance.LastCmd = source.ReadInt32();
                        break;
                    case 9:
                        if (instance == null)
                        {
                            instance = new SnapshotData();
                            ProtoReader.NoteObject(instance, source);
                        }
                        instance.ControlId = source.ReadInt32();
                        instance.ControlIdSpecified = true;
                        break;
                    case 10:
                        if (instance == null)
                        {
                            instance = new SnapshotData();
                            ProtoReader.NoteObject(instance, source);
                        }
                        List<int> list1 = instance.DeleteIdList;
                        if (list1 == null)
                            list1 = new List<int>();
                        // DeleteIdList accepts packed or unpacked ints with the same two paths as
                        // the SkillTreeData list fields.
                        if (source.WireType != WireType.String)
                        {
                            do
                            {
                                int num = source.ReadInt32();
                                list1.Add(num);
                            }
                            while (source.TryReadFieldHeader(fieldNumber));
                            break;
                        }
                        SubItemToken token = ProtoReader.StartSubItem(source);
                        while (ProtoReader.HasSubValue(WireType.Variant, source))
                        {
                            int num = source.ReadInt32();
                            list1.Add(num);
                        }
                        ProtoReader.EndSubItem(token, source);
                        break;
                    default:
                        if (instance == null)
                        {
                            instance = new SnapshotData();
                            ProtoReader.NoteObject(instance, source);
                        }
                        source.AppendExtensionData(instance);
                        break;
                }
            }
            if (instance == null)
            {
                instance = new SnapshotData();
                ProtoReader.NoteObject(instance, source);
            }
            return instance;
        }
        #endregion

        #region Read/Write - QUASATOR.Data.StringData
        /// <summary>
        /// Writes Data as field 1 only when DataSpecified is true and Data is non-null, then any
        /// stored extension data.
        /// </summary>
        private static void Write(StringData instance, ProtoWriter dest)
        {
            if (instance.GetType() != typeof(StringData))
                TypeModel.ThrowUnexpectedSubtype(typeof(StringData), instance.GetType());
            if (instance.DataSpecified)
            {
                string data = instance.Data;
                if (data != null)
                {
                    ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                    ProtoWriter.WriteString(data, dest);
                }
            }
            ProtoWriter.AppendExtensionData(instance, dest);
        }
        /// <summary>
        /// Reads the single string field. Any other field number goes into extension storage.
        /// </summary>
        private static StringData Read(StringData instance, ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        if (instance == null)
                        {
                            instance = new StringData();
                            ProtoReader.NoteObject(instance, source);
                        }
                        string str = source.ReadString();
                        // As with SkillTreeData's name, a null result leaves Data unchanged, while
                        // DataSpecified is still set to true.
                        if (str != null)
                            instance.Data = str;
                        instance.DataSpecified = true;
                        break;
                    default:
                        if (instance == null)
                        {
                            instance = new StringData();
                            ProtoReader.NoteObject(instance, source);
                        }
                        source.AppendExtensionData(instance);
                        break;
                }
            }
            if (instance == null)
            {
                instance = new StringData();
                ProtoReader.NoteObject(instance, source);
            }
            return instance;
        }
        #endregion

        #region Read/Write - QUASATOR.Data.StrongholdData
        /// <summary>
        /// All seven fields are optional and gated by their own Specified flags, so an instance
        /// with no flags set writes nothing but its extension data.
        /// </summary>
        private static void Write(StrongholdData instance, ProtoWriter dest)
        {
            if (instance.GetType() != typeof(StrongholdData))
                TypeModel.ThrowUnexpectedSubtype(typeof(StrongholdData), instance.GetType());
            if (instance.IdSpecified)
            {
                int id = instance.Id;
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
                ProtoWriter.WriteInt32(id, dest);
            }
            if (instance.Team1NumSpecified)
            {
                int team1Num = instance.Team1Num;
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
                ProtoWriter.WriteInt32(team1Num, dest);
            }
            if (instance.Team2NumSpecified)
            {
                int team2Num = instance.Team2Num;
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
                ProtoWriter.WriteInt32(team2Num, dest);
            }
            if (instance.ProgressSpecified)
            {
                int progress = instance.Progress;
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
                ProtoWriter.WriteInt32(progress, dest);
            }
            if (instance.TeamSpecified)
            {
                int team = instance.Team;
                ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
                ProtoWriter.WriteInt32(team, dest);
            }
            if (instance.SpeedSpecified)
            {
                float speed = instance.Speed;
                // Speed is a float in Fixed32 form; for example, 1.5f becomes the header 0x35
                // followed by 00 00 C0 3F.
                ProtoWriter.WriteFieldHeader(6, WireType.Fixed32, dest);
                ProtoWriter.WriteSingle(speed, dest);
            }
            if (instance.ProgressTeamSpecified)
            {
                int progressTeam = instance.ProgressTeam;
                ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest);
                ProtoWriter.WriteInt32(progressTeam, dest);
            }
            ProtoWriter.AppendExtensionData(instance, dest);
        }
        /// <summary>
        /// Reads up to seven StrongholdData fields, setting each matching Specified flag so a later
        /// Write emits exactly the fields that arrived.
        /// </summary>
        private static StrongholdData Read(StrongholdData instance, ProtoReader source)
        {
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        if (instance == null)
                        {
                            instance = new StrongholdData();
                            ProtoReader.NoteObject(instance, source);
                        }
                        instance.Id = source.ReadInt32();
                        instance.IdSpecified = true;
                        break;
                    case 2:
                        if (instance == null)
                        {
                            instance = new StrongholdData();
                            ProtoReader.NoteObject(instance, source);
                        }
                        instance.Team1Num = source.ReadInt32();
                        instance.Team1NumSpecified = true;
                        break;
                    case 3:
                        if (instance == null)
                        {
                            instance = new StrongholdData();
                            ProtoReader.NoteObject(instance, source);
                        }
                        instance.Team2Num = source.ReadInt32();
                        instance.Team2NumSpecified = true;
                        break;
                    case 4:
                        if (instance == null)
                        {
                            instance = new StrongholdData();
                            ProtoReader.NoteObject(instance, source);
                        }
                        instance.Progress = source.ReadInt32();
                        instance.ProgressSpecified = true;
                        break;
                    case 5:
                        if (instance == null)
                        {
                            instance = new StrongholdData();
                            ProtoReader.NoteObject(instance, source);
                        }
                        instance.Team = source.ReadInt32();
                        instance.TeamSpecified = true;
                        break;
                    case 6:
                        if (instance == null)
                        {
                            instance = new StrongholdData();
                            ProtoReader.NoteObject(instance, source);
                        }
                        // ReadSingle takes the four Fixed32 bytes that the Write above produces
                        // for Speed.
                        instance.Speed = source.ReadSingle();
                        instance.SpeedSpecified = true;
                        break;
                    case 7:
                        if (instance == null)
                        {
                            instance = new StrongholdData();
                            ProtoReader.NoteObject(instance, source);
                        }
                        instance.ProgressTeam = source.ReadInt32();
                        instance.ProgressTeamSpecified = true;
                        break;
                    default:
                        if (instance == null)
                        {
                            instance = new StrongholdData();
                            ProtoReader.NoteObject(instance, source);
                        }
                        source.AppendExtensionData(instance);
                        break;
                }
            }
            if (instance == null)
            {
                instance = new StrongholdData();
                ProtoReader.NoteObject(instance, source);
            }
            return instance;
        }
        #endregion

        #region Read/Write - QUASATOR.Data.StudioSkillNameData
        /// <summary>
        /// Applies the same rule as the SkillTreeData name: field 1 is written only when
        /// SkillNameSpecified is true and the name is non-null.
        /// </summary>
        private static void Write(StudioSkillNameData instance, ProtoWriter dest)
        {
            if (instance.GetType() != typeof(StudioSkillNameData))
                TypeModel.ThrowUnexpectedSubtype(typeof(StudioSkillNameData), instance.GetType());
            if (instance.SkillNameSpecified)
            {
                string skillName = instance.SkillName;
                if (skillName != null)
                {
                    ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                    ProtoWriter.WriteString(skillName, dest);
                }
            }
            // Any unknown fields stored on the instance are appended after the name, so they
            // survive a round trip.
            ProtoWriter.AppendExtensionData(instance, dest);
        }
		#endregion
	}
}
