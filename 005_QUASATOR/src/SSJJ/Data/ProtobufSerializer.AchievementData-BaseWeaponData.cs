/*
 * Encodes and decodes several message classes in the protobuf wire format through protobuf-net's
 * ProtoWriter and ProtoReader, as one partial piece of a TypeModel subclass. Each Write emits its
 * class's fields in ascending field-number order, skips optional ones whose Specified flag is
 * false, and then re-emits unknown fields kept from an earlier read. Each Read loops over field
 * headers until the reader returns 0. It creates the target object lazily, or merges into the one
 * the caller passes in. Nested messages are written as length-delimited sub-items bracketed by
 * StartSubItem and EndSubItem, and the Write and Read overloads pick each other by static type for
 * those nested values.
 */
namespace SSJJ.Data
{
    using global::System;
    using global::System.Collections.Generic;
    using global::ProtoBuf;

    public sealed partial class ProtobufSerializer : global::ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// A static readonly map from Type to int, shared across the whole class; readonly fixes
        /// the dictionary reference but not the entries inside it.
        /// </summary>
        private static readonly Dictionary<Type, int> knownTypes;

        /// <summary>
        /// Emits Type, Max and Now as varint fields 1, 3 and 4; field number 2 is never written
        /// here. For example, Type = 150 with TypeSpecified true yields header byte 0x08 ((1
        /// &lt;&lt; 3) | 0) followed by the varint bytes 0x96 0x01. A field whose Specified flag is
        /// false is left out entirely, so a reader sees it as absent rather than as zero.
        /// </summary>
        private static void Write(AchievementData a, ProtoWriter b)
        {
            // The comparison is on the exact runtime type, so an instance of a class derived from
            // AchievementData is passed to ThrowUnexpectedSubtype before any field is written;
            // this method only knows the base class's fields.
            if (a.GetType() != typeof(AchievementData))
                ThrowUnexpectedSubtype(typeof(AchievementData), a.GetType());
            if (a.TypeSpecified)
            {
                int num = a.Type;
                // The header fixes the field number and wire type that the following value is read
                // with, so it must be written immediately before the value. A negative Type
                // written as a varint takes ten bytes, because WriteInt32 sign-extends it to 64
                // bits.
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
                ProtoWriter.WriteInt32(num, b);
            }
            if (a.MaxSpecified)
            {
                int num = a.Max;
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, b);
                ProtoWriter.WriteInt32(num, b);
            }
            if (a.NowSpecified)
            {
                int num = a.Now;
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, b);
                ProtoWriter.WriteInt32(num, b);
            }
            // Writes back the fields the object collected as extension data during Read, so
            // unknown fields survive a read-then-write round trip; because this runs last, those
            // fields follow the known ones in the output.
            ProtoWriter.AppendExtensionData(a, b);
        }

        /// <summary>
        /// Reads fields until ReadFieldHeader returns 0, which marks the end of the current message
        /// or sub-item. A non-null a is merged into: only fields present in the input are
        /// overwritten and get their Specified flags set, and the rest keep their values. With a
        /// null a, the object is created on the first field seen, or after the loop if the input
        /// was empty, so a non-null instance is returned either way.
        /// </summary>
        private static AchievementData Read(AchievementData a, ProtoReader b)
        {
            while (true)
            {
                int num;
                // The case 0 label sits after default, but C# matches labels by value and not by
                // position, so 0 still reaches the break that leaves the loop while every other
                // case continues it.
                switch (num = b.ReadFieldHeader())
                {
                    case 1:
                    {
                        if (a == null)
                        {
                            AchievementData achievementData;
                            // NoteObject registers the new instance with the reader as soon as it
                            // exists, before any field value is stored in it.
                            ProtoReader.NoteObject(achievementData = new AchievementData(), b);
                            a = achievementData;
                        }
                        int i = b.ReadInt32();
                        a.Type = i;
                        // Setting TypeSpecified marks the field as present, so a later Write emits
                        // it even when the value read was 0.
                        a.TypeSpecified = true;
                        continue;
                    }
                    case 3:
                    {
                        if (a == null)
                        {
                            AchievementData achievementData;
                            ProtoReader.NoteObject(achievementData = new AchievementData(), b);
                            a = achievementData;
                        }
                        int i = b.ReadInt32();
                        a.Max = i;
                        a.MaxSpecified = true;
                        continue;
                    }
                    case 4:
                    {
                        if (a == null)
                        {
                            AchievementData achievementData;
                            ProtoReader.NoteObject(achievementData = new AchievementData(), b);
                            a = achievementData;
                        }
                        int i = b.ReadInt32();
                        a.Now = i;
                        a.NowSpecified = true;
                        continue;
                    }
                    default:
                    {
                        // The object has to exist before an unknown field can be stored on it,
                        // hence the same lazy creation as in the known cases.
                        if (a == null)
                        {
                            AchievementData achievementData;
                            ProtoReader.NoteObject(achievementData = new AchievementData(), b);
                            a = achievementData;
                        }
                        // Any field number without a case, such as 2 here, is stored on the object
                        // as extension data instead of being dropped; Write re-emits it through
                        // ProtoWriter.AppendExtensionData.
                        b.AppendExtensionData(a);
                        continue;
                    }
                    case 0:
                        break;
                }
                break;
            }
            // Reached when the message had no fields at all, for example a zero-length sub-item;
            // the resulting object has every Specified flag false.
            if (a == null)
            {
                AchievementData achievementData;
                ProtoReader.NoteObject(achievementData = new AchievementData(), b);
                a = achievementData;
            }
            return a;
        }

        /// <summary>
        /// Same layout as AchievementData's Write, but with consecutive field numbers 1 to 3 for
        /// Exp, MaxExp and AddExp. Their headers are the single bytes 0x08, 0x10 and 0x18, so
        /// AddExp = 5 on its own encodes as 0x18 0x05.
        /// </summary>
        private static void Write(AddExpData a, ProtoWriter b)
        {
            if (a.GetType() != typeof(AddExpData))
                ThrowUnexpectedSubtype(typeof(AddExpData), a.GetType());
            if (a.ExpSpecified)
            {
                int num = a.Exp;
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
                ProtoWriter.WriteInt32(num, b);
            }
            if (a.MaxExpSpecified)
            {
                int num = a.MaxExp;
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, b);
                ProtoWriter.WriteInt32(num, b);
            }
            if (a.AddExpSpecified)
            {
                int num = a.AddExp;
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, b);
                ProtoWriter.WriteInt32(num, b);
            }
            ProtoWriter.AppendExtensionData(a, b);
        }

        /// <summary>
        /// Mirrors Write: field 1 fills Exp, 2 fills MaxExp and 3 fills AddExp, each also setting
        /// its Specified flag. If a field number repeats in the input, the later occurrence
        /// overwrites the earlier value, so the last one wins.
        /// </summary>
        private static AddExpData Read(AddExpData a, ProtoReader b)
        {
            while (true)
            {
                int num;
                switch (num = b.ReadFieldHeader())
                {
                    case 1:
                    {
                        if (a == null)
                        {
                            AddExpData addExpData;
                            ProtoReader.NoteObject(addExpData = new AddExpData(), b);
                            a = addExpData;
                        }
                        int i = b.ReadInt32();
                        a.Exp = i;
                        a.ExpSpecified = true;
                        continue;
                    }
                    case 2:
                    {
                        if (a == null)
                        {
                            AddExpData addExpData;
                            ProtoReader.NoteObject(addExpData = new AddExpData(), b);
                            a = addExpData;
                        }
                        int i = b.ReadInt32();
                        a.MaxExp = i;
                        a.MaxExpSpecified = true;
                        continue;
                    }
                    case 3:
                    {
                        if (a == null)
                        {
                            AddExpData addExpData;
                            ProtoReader.NoteObject(addExpData = new AddExpData(), b);
                            a = addExpData;
                        }
                        int i = b.ReadInt32();
                        a.AddExp = i;
                        a.AddExpSpecified = true;
                        continue;
                    }
                    default:
                    {
                        if (a == null)
                        {
                            AddExpData addExpData;
                            ProtoReader.NoteObject(addExpData = new AddExpData(), b);
                            a = addExpData;
                        }
                        b.AppendExtensionData(a);
                        continue;
                    }
                    case 0:
                        break;
                }
                break;
            }
            if (a == null)
            {
                AddExpData addExpData;
                ProtoReader.NoteObject(addExpData = new AddExpData(), b);
                a = addExpData;
            }

            return a;
        }

        /// <summary>
        /// Writes up to three nested messages, Pvp, Bio and Pve, as length-delimited fields 1 to 3.
        /// Presence is decided by null rather than by a Specified flag, so a non-null but empty
        /// sub-object still appears as a header with length 0. Field 1 here starts with header byte
        /// 0x0A ((1 &lt;&lt; 3) | 2).
        /// </summary>
        private static void Write(AKHeroRecord a, ProtoWriter b)
        {
            if (a.GetType() != typeof(AKHeroRecord))
                ThrowUnexpectedSubtype(typeof(AKHeroRecord), a.GetType());
            PvpMode pvp;
            SubItemToken token;
            if ((pvp = a.Pvp) != null)
            {
                // WireType.String is the length-delimited wire type, used for embedded messages as
                // well as for text.
                ProtoWriter.WriteFieldHeader(1, WireType.String, b);
                // StartSubItem opens a length-prefixed region and returns a token; the nested
                // Write fills the region and EndSubItem must receive that same token so the writer
                // can settle the length. One token variable serves all three fields because each
                // sub-item is closed before the next one opens.
                token = ProtoWriter.StartSubItem(pvp, b);
                Write(pvp, b);
                ProtoWriter.EndSubItem(token, b);
            }
            BioMode bio;
            if ((bio = a.Bio) != null)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, b);
                token = ProtoWriter.StartSubItem(bio, b);
                Write(bio, b);
                ProtoWriter.EndSubItem(token, b);
            }
            PveMode pve;
            if ((pve = a.Pve) != null)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, b);
                token = ProtoWriter.StartSubItem(pve, b);
                Write(pve, b);
                ProtoWriter.EndSubItem(token, b);
            }
            ProtoWriter.AppendExtensionData(a, b);
        }

        /// <summary>
        /// Each nested field is read by handing the sub-object already held to its Read. A second
        /// occurrence of the same field number therefore merges into that object instead of
        /// replacing it, which is how protobuf treats embedded messages.
        /// </summary>
        private static AKHeroRecord Read(AKHeroRecord a, ProtoReader b)
        {
            while (true)
            {
                int num;
                SubItemToken token;
                switch (num = b.ReadFieldHeader())
                {
                    case 1:
                    {
                        if (a == null)
                        {
                            AKHeroRecord akHeroRecord;
                            ProtoReader.NoteObject(akHeroRecord = new AKHeroRecord(), b);
                            a = akHeroRecord;
                        }
                        PvpMode pvpMode = a.Pvp;
                        // StartSubItem limits the reader to this field's length, so the nested
                        // Read sees header 0 at the sub-message's end; EndSubItem then returns to
                        // the outer message. The pair must enclose exactly one nested Read.
                        token = ProtoReader.StartSubItem(b);
                        PvpMode pvp = Read(pvpMode, b);
                        ProtoReader.EndSubItem(token, b);
                        PvpMode pvpMode2;
                        // Only a non-null result is stored; for a null result the previous Pvp
                        // value stays in place.
                        if ((pvpMode2 = pvp) == null)
                            continue;
                        a.Pvp = pvpMode2;
                        continue;
                    }
                    case 2:
                    {
                        if (a == null)
                        {
                            AKHeroRecord akHeroRecord;
                            ProtoReader.NoteObject(akHeroRecord = new AKHeroRecord(), b);
                            a = akHeroRecord;
                        }
                        BioMode bioMode = a.Bio;
                        token = ProtoReader.StartSubItem(b);
                        BioMode bio = Read(bioMode, b);
                        ProtoReader.EndSubItem(token, b);
                        BioMode bioMode2;
                        if ((bioMode2 = bio) == null)
                            continue;
                        a.Bio = bioMode2;
                        continue;
                    }
                    case 3:
                    {
                        if (a == null)
                        {
                            AKHeroRecord akHeroRecord;
                            ProtoReader.NoteObject(akHeroRecord = new AKHeroRecord(), b);
                            a = akHeroRecord;
                        }
                        PveMode pveMode = a.Pve;
                        token = ProtoReader.StartSubItem(b);
                        PveMode pve = Read(pveMode, b);
                        ProtoReader.EndSubItem(token, b);
                        PveMode pveMode2;
                        if ((pveMode2 = pve) == null)
                            continue;
                        a.Pve = pveMode2;
                        continue;
                    }
                    default:
                    {
                        if (a == null)
                        {
                            AKHeroRecord akHeroRecord;
                            ProtoReader.NoteObject(akHeroRecord = new AKHeroRecord(), b);
                            a = akHeroRecord;
                        }
                        b.AppendExtensionData(a);
                        continue;
                    }
                    case 0:
                        break;
                }
                break;
            }
            if (a == null)
            {
                AKHeroRecord akHeroRecord;
                ProtoReader.NoteObject(akHeroRecord = new AKHeroRecord(), b);
                a = akHeroRecord;
            }
            return a;
        }

        /// <summary>
        /// List is a repeated message field written unpacked: each element gets its own field-1
        /// header and its own length-delimited sub-item. Three entries produce three separate 0x0A
        /// headers, each followed by that entry's length and bytes; an empty List writes nothing
        /// for field 1.
        /// </summary>
        private static void Write(AllKillInfoData a, ProtoWriter b)
        {
            if (a.GetType() != typeof(AllKillInfoData))
                ThrowUnexpectedSubtype(typeof(AllKillInfoData), a.GetType());
            List<OneKillInfoData> list;
            if ((list = a.List) != null)
            {
                List<OneKillInfoData> oneKillInfoDataList = list;
                foreach (OneKillInfoData oneKillInfoData in oneKillInfoDataList)
                {
                    ProtoWriter.WriteFieldHeader(1, WireType.String, b);
                    SubItemToken token = ProtoWriter.StartSubItem(oneKillInfoData, b);
                    Write(oneKillInfoData, b);
                    ProtoWriter.EndSubItem(token, b);
                }
            }
            // Unknown fields kept from an earlier read are appended after all list entries.
            ProtoWriter.AppendExtensionData(a, b);
        }

        /// <summary>
        /// Each field-1 entry is parsed as a fresh OneKillInfoData and added to the list. When the
        /// object passed in already holds a List with items, new entries extend it rather than
        /// replace it.
        /// </summary>
        private static AllKillInfoData Read(AllKillInfoData a, ProtoReader b)
        {
            while (true)
            {
                int num;
                switch (num = b.ReadFieldHeader())
                {
                    case 1:
                    {
                        if (a == null)
                        {
                            AllKillInfoData allKillInfoData;
                            ProtoReader.NoteObject(allKillInfoData = new AllKillInfoData(), b);
                            a = allKillInfoData;
                        }
                        List<OneKillInfoData> oneKillInfoDataList = a.List ?? new List<OneKillInfoData>();
                        // FieldNumber is the number of the header just read, 1 here.
                        // TryReadFieldHeader below consumes further headers only while they repeat
                        // that number, so a run of consecutive entries is read in one pass, and a
                        // header with a different number is left for the outer switch.
                        int fieldNumber = b.FieldNumber;
                        do
                        {
                            SubItemToken token = ProtoReader.StartSubItem(b);
                            // The null argument, cast to pick the OneKillInfoData overload, makes
                            // each element a new object instead of a merge into an earlier one.
                            OneKillInfoData oneKillInfoData = Read((OneKillInfoData)null, b);
                            ProtoReader.EndSubItem(token, b);
                            oneKillInfoDataList.Add(oneKillInfoData);
                        } while (b.TryReadFieldHeader(fieldNumber));
                        continue;
                    }
                    default:
                    {
                        if (a == null)
                        {
                            AllKillInfoData allKillInfoData;
                            ProtoReader.NoteObject(allKillInfoData = new AllKillInfoData(), b);
                            a = allKillInfoData;
                        }
                        b.AppendExtensionData(a);
                        continue;
                    }
                    case 0:
                        break;
                }
                break;
            }
            if (a == null)
            {
                AllKillInfoData allKillInfoData;
                ProtoReader.NoteObject(allKillInfoData = new AllKillInfoData(), b);
                a = allKillInfoData;
            }

            return a;
        }

        /// <summary>
        /// APC carries an Id and an optional byte payload; Id has no Specified flag, while Content
        /// depends on both its flag and a non-null array.
        /// </summary>
        private static void Write(APC a, ProtoWriter b)
        {
            if (a.GetType() != typeof(APC))
                ThrowUnexpectedSubtype(typeof(APC), a.GetType());
            // Id is written on every call, even when it is 0, so field 1 is always present in the
            // output.
            int id = a.Id;
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
            ProtoWriter.WriteInt32(id, b);
            // With ContentSpecified true and Content null, nothing goes out for field 2. A 3-byte
            // Content gives header 0x12, the length byte 0x03 and then the three bytes.
            if (a.ContentSpecified)
            {
                byte[] content;
                if ((content = a.Content) != null)
                {
                    ProtoWriter.WriteFieldHeader(2, WireType.String, b);
                    ProtoWriter.WriteBytes(content, b);
                }
            }
            ProtoWriter.AppendExtensionData(a, b);
        }

        private static APC Read(APC a, ProtoReader b)
        {
            while (true)
            {
                int num;
                switch (num = b.ReadFieldHeader())
                {
                    case 1:
                    {
                        if (a == null)
                        {
                            APC apc;
                            ProtoReader.NoteObject(apc = new APC(), b);
                            a = apc;
                        }
                        int i = b.ReadInt32();
                        a.Id = i;
                        continue;
                    }
                    case 2:
                    {
                        if (a == null)
                        {
                            APC apc;
                            ProtoReader.NoteObject(apc = new APC(), b);
                            a = apc;
                        }
                        // AppendBytes joins the incoming bytes onto the array already in Content.
                        // Several field-2 occurrences, or a merge into an object that already has
                        // Content, therefore concatenate instead of replacing.
                        byte[] bytes = ProtoReader.AppendBytes(a.Content, b);
                        if (bytes != null)
                            a.Content = bytes;
                        // ContentSpecified is set even when bytes is null, in which case Content
                        // keeps its earlier value.
                        a.ContentSpecified = true;
                        continue;
                    }
                    default:
                    {
                        if (a == null)
                        {
                            APC apc;
                            ProtoReader.NoteObject(apc = new APC(), b);
                            a = apc;
                        }
                        b.AppendExtensionData(a);
                        continue;
                    }
                    case 0:
                        break;
                }
                break;
            }
            if (a == null)
            {
                APC apc;
                ProtoReader.NoteObject(apc = new APC(), b);
                a = apc;
            }
            return a;
        }

        /// <summary>
        /// Id and EType have no Specified flag and are always written. X, Y, Z, EventId and OwnerId
        /// are each written only when their flag is set.
        /// </summary>
        private static void Write(BaseEventEntityData a, ProtoWriter b)
        {
            if (a.GetType() != typeof(BaseEventEntityData))
                ThrowUnexpectedSubtype(typeof(BaseEventEntityData), a.GetType());
            int id = a.Id;
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
            ProtoWriter.WriteInt32(id, b);
            int etype = a.EType;
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, b);
            ProtoWriter.WriteInt32(etype, b);
            if (a.XSpecified)
            {
                float x = a.X;
                // Floats go out as Fixed32: four little-endian bytes after the header, whatever
                // the value. For field 3 the header is 0x1D ((3 << 3) | 5), so X = 1.0f encodes as
                // 1D 00 00 80 3F.
                ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, b);
                ProtoWriter.WriteSingle(x, b);
            }
            if (a.YSpecified)
            {
                float y = a.Y;
                ProtoWriter.WriteFieldHeader(4, WireType.Fixed32, b);
                ProtoWriter.WriteSingle(y, b);
            }
            if (a.ZSpecified)
            {
                float z = a.Z;
                ProtoWriter.WriteFieldHeader(5, WireType.Fixed32, b);
                ProtoWriter.WriteSingle(z, b);
            }
            if (a.EventIdSpecified)
            {
                int eventId = a.EventId;
                ProtoWriter.WriteFieldHeader(6, WireType.Variant, b);
                ProtoWriter.WriteInt32(eventId, b);
            }
            if (a.OwnerIdSpecified)
            {
                int ownerId = a.OwnerId;
                ProtoWriter.WriteFieldHeader(7, WireType.Variant, b);
                ProtoWriter.WriteInt32(ownerId, b);
            }
            ProtoWriter.AppendExtensionData(a, b);
        }

        /// <summary>
        /// Id and EType have no flag to set on read. If field 1 or 2 is missing, the object keeps
        /// what it already held, which for a fresh object is whatever new BaseEventEntityData()
        /// gave it.
        /// </summary>
        private static BaseEventEntityData Read(BaseEventEntityData a, ProtoReader b)
        {
            while (true)
            {
                int num;
                switch (num = b.ReadFieldHeader())
                {
                    case 1:
                    {
                        if (a == null)
                        {
                            BaseEventEntityData eventEntityData;
                            ProtoReader.NoteObject(eventEntityData = new BaseEventEntityData(), b);
                            a = eventEntityData;
                        }
                        int i = b.ReadInt32();
                        a.Id = i;
                        continue;
                    }
                    case 2:
                    {
                        if (a == null)
                        {
                            BaseEventEntityData eventEntityData;
                            ProtoReader.NoteObject(eventEntityData = new BaseEventEntityData(), b);
                            a = eventEntityData;
                        }
                        int i = b.ReadInt32();
                        a.EType = i;
                        continue;
                    }
                    case 3:
                    {
                        if (a == null)
                        {
                            BaseEventEntityData eventEntityData;
                            ProtoReader.NoteObject(eventEntityData = new BaseEventEntityData(), b);
                            a = eventEntityData;
                        }
                        // ReadSingle expects the four-byte Fixed32 layout that Write produces for
                        // fields 3 to 5.
                        float i = b.ReadSingle();
                        a.X = i;
                        a.XSpecified = true;
                        continue;
                    }
                    case 4:
                    {
                        if (a == null)
                        {
                            BaseEventEntityData eventEntityData;
                            ProtoReader.NoteObject(eventEntityData = new BaseEventEntityData(), b);
                            a = eventEntityData;
                        }
                        float i = b.ReadSingle();
                        a.Y = i;
                        a.YSpecified = true;
                        continue;
                    }
                    case 5:
                    {
                        if (a == null)
                        {
                            BaseEventEntityData eventEntityData;
                            ProtoReader.NoteObject(eventEntityData = new BaseEventEntityData(), b);
                            a = eventEntityData;
                        }
                        float i = b.ReadSingle();
                        a.Z = i;
                        a.ZSpecified = true;
                        continue;
                    }
                    case 6:
                    {
                        if (a == null)
                        {
                            BaseEventEntityData eventEntityData;
                            ProtoReader.NoteObject(eventEntityData = new BaseEventEntityData(), b);
                            a = eventEntityData;
                        }
                        int i = b.ReadInt32();
                        a.EventId = i;
                        a.EventIdSpecified = true;
                        continue;
                    }
                    case 7:
                    {
                        if (a == null)
                        {
                            BaseEventEntityData eventEntityData;
                            ProtoReader.NoteObject(eventEntityData = new BaseEventEntityData(), b);
                            a = eventEntityData;
                        }
                        int i = b.ReadInt32();
                        a.OwnerId = i;
                        a.OwnerIdSpecified = true;
                        continue;
                    }
                    default:
                    {
                        if (a == null)
                        {
                            BaseEventEntityData eventEntityData;
                            ProtoReader.NoteObject(eventEntityData = new BaseEventEntityData(), b);
                            a = eventEntityData;
                        }
                        b.AppendExtensionData(a);
                        continue;
                    }
                    case 0:
                        break;
                }
                break;
            }
            if (a == null)
            {
                BaseEventEntityData eventEntityData;
                ProtoReader.NoteObject(eventEntityData = new BaseEventEntityData(), b);
                a = eventEntityData;
            }
            return a;
        }

        /// <summary>
        /// Emits up to 22 fields in ascending order, mostly varint ints and booleans behind
        /// Specified flags. Field numbers from 16 up need a two-byte header: Power at field 16 with
        /// the varint wire type has header (16 &lt;&lt; 3) | 0 = 128, written as 0x80 0x01.
        /// </summary>
        private static void Write(BaseWeaponData a, ProtoWriter b)
        {
            if (a.GetType() != typeof(BaseWeaponData))
                ThrowUnexpectedSubtype(typeof(BaseWeaponData), a.GetType());
            if (a.IdSpecified)
            {
                int id = a.Id;
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
                ProtoWriter.WriteInt32(id, b);
            }
            if (a.WeaponNameSpecified)
            {
                // WeaponName is written only when its flag is set and the string is non-null, as a
                // length-prefixed UTF-8 string under field 2.
                string weaponName;
                if ((weaponName = a.WeaponName) != null)
                {
                    ProtoWriter.WriteFieldHeader(2, WireType.String, b);
                    ProtoWriter.WriteString(weaponName, b);
                }
            }
            if (a.NextAttackTimerSpecified)
            {
                // NextAttackTimer and NextSecondaryAttackTimer are unsigned and use Fixed32, so
                // each takes four bytes after its header regardless of its size; a reader must
                // decode fields 3 and 4 with the fixed32 layout.
                uint attackTimer = a.NextAttackTimer;
                ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, b);
                ProtoWriter.WriteUInt32(attackTimer, b);
            }
            if (a.NextSecondaryAttackTimerSpecified)
            {
                uint secondaryAttackTimer = a.NextSecondaryAttackTimer;
                ProtoWriter.WriteFieldHeader(4, WireType.Fixed32, b);
                ProtoWriter.WriteUInt32(secondaryAttackTimer, b);
            }
            if (a.ClipSpecified)
            {
                int clip = a.Clip;
                ProtoWriter.WriteFieldHeader(5, WireType.Variant, b);
                ProtoWriter.WriteInt32(clip, b);
            }
            if (a.CarryClipSpecified)
            {
                int carryClip = a.CarryClip;
                ProtoWriter.WriteFieldHeader(6, WireType.Variant, b);
                ProtoWriter.WriteInt32(carryClip, b);
            }
            if (a.ShotsFiredSpecified)
            {
                int shotsFired = a.ShotsFired;
                ProtoWriter.WriteFieldHeader(7, WireType.Variant, b);
                ProtoWriter.WriteInt32(shotsFired, b);
            }
            if (a.DelayFireSpecified)
            {
                bool delayFire = a.DelayFire;
                ProtoWriter.WriteFieldHeader(8, WireType.Variant, b);
                // Booleans are written as varints holding 0 or 1, one byte each after the header.
                ProtoWriter.WriteBoolean(delayFire, b);
            }
            if (a.DecreaseShotsFiredSpecified)
            {
                int increaseShotsFired = a.DecreaseShotsFired;
                ProtoWriter.WriteFieldHeader(9, WireType.Variant, b);
                ProtoWriter.WriteInt32(increaseShotsFired, b);
            }
            if (a.DirectionSpecified)
            {
                bool direction = a.Direction;
                ProtoWriter.WriteFieldHeader(10, WireType.Variant, b);
                ProtoWriter.WriteBoolean(direction, b);
            }
            if (a.SpecialModeSpecified)
            {
                bool specialMode = a.SpecialMode;
                ProtoWriter.WriteFieldHeader(11, WireType.Variant, b);
                ProtoWriter.WriteBoolean(specialMode, b);
            }
            if (a.DurableSpecified)
            {
                int durable = a.Durable;
                ProtoWriter.WriteFieldHeader(12, WireType.Variant, b);
                ProtoWriter.WriteInt32(durable, b);
            }
            if (a.IsStartReloadSpecified)
            {
                bool startReload = a.IsStartReload;
                ProtoWriter.WriteFieldHeader(13, WireType.Variant, b);
                ProtoWriter.WriteBoolean(startReload, b);
            }
            if (a.Clip2Specified)
            {
                int clip2 = a.Clip2;
                ProtoWriter.WriteFieldHeader(14, WireType.Variant, b);
                ProtoWriter.WriteInt32(clip2, b);
            }
            if (a.CarryClip2Specified)
            {
                int carryClip2 = a.CarryClip2;
                ProtoWriter.WriteFieldHeader(15, WireType.Variant, b);
                ProtoWriter.WriteInt32(carryClip2, b);
            }
            if (a.PowerSpecified)
            {
                int power = a.Power;
                ProtoWriter.WriteFieldHeader(16, WireType.Variant, b);
                ProtoWriter.WriteInt32(power, b);
            }
            if (a.MaxPowerSpecified)
            {
                int maxPower = a.MaxPower;
                ProtoWriter.WriteFieldHeader(17, WireType.Variant, b);
                ProtoWriter.WriteInt32(maxPower, b);
            }
            AKHeroRecord akHero;
            // AkHero has no Specified flag and is written whenever it is non-null, as a nested
            // AKHeroRecord under field 18. Its header is (18 << 3) | 2 = 146, the two bytes 0x92
            // 0x01.
            if ((akHero = a.AkHero) != null)
            {
                ProtoWriter.WriteFieldHeader(18, WireType.String, b);
                SubItemToken token = ProtoWriter.StartSubItem(akHero, b);
                Write(akHero, b);
                ProtoWriter.EndSubItem(token, b);
            }
            if (a.KillSpecified)
            {
                int kill = a.Kill;
                ProtoWriter.WriteFieldHeader(19, WireType.Variant, b);
                ProtoWriter.WriteInt32(kill, b);
            }
            if (a.LevelSpecified)
            {
                int level = a.Level;
                ProtoWriter.WriteFieldHeader(20, WireType.Variant, b);
                ProtoWriter.WriteInt32(level, b);
            }
            if (a.PermanentSpecified)
            {
                bool permanent = a.Permanent;
                ProtoWriter.WriteFieldHeader(21, WireType.Variant, b);
                ProtoWriter.WriteBoolean(permanent, b);
            }
            if (a.NotResetSpecialModeSpecified)
            {
                bool notResetSpecialMode = a.NotResetSpecialMode;
                ProtoWriter.WriteFieldHeader(22, WireType.Variant, b);
                ProtoWriter.WriteBoolean(notResetSpecialMode, b);
            }
            // Extension data also goes last here, after field 22.
            ProtoWriter.AppendExtensionData(a, b);
        }
    }
}
