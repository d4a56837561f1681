/*
 * Converts three game data types, PveMessageData, PveMode and PveTowerEntityData, to and from the
 * protobuf wire format using protobuf-net's ProtoWriter and ProtoReader, with one Write and one
 * Read overload per type. Each Write checks that the object is exactly the declared type, emits
 * every field whose Specified flag is set as a field header followed by its value, and finishes by
 * appending any stored extension data. Each Read loops over field headers until the reader reports
 * zero, creates the target object lazily on the first field, assigns each value together with its
 * Specified flag, and keeps unrecognised fields as extension data. Because unknown fields are
 * stored on read and appended on write, data this code does not understand survives a read/write
 * round trip.
 */
namespace SSJJ.Data
{
    public sealed partial class ProtobufSerializer : global::ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Serialises a PveMessageData into the writer as fields 1 to 8, in ascending field order,
        /// each emitted only when its Specified flag is true. obj must be non-null, because the
        /// first statement calls obj.GetType(). Read below expects the same field numbers and wire
        /// types, so a change to a number, wire type or enum mapping here needs the matching change
        /// there, or round-tripped data will decode into the wrong property or throw.
        /// </summary>
        private static void Write(global::SSJJ.Data.PveMessageData obj, global::ProtoBuf.ProtoWriter writer)
        {
            // Requires an exact type match rather than an assignable one: an instance of any class
            // derived from PveMessageData is rejected through ThrowUnexpectedSubtype, so a
            // subclass's extra state cannot be silently dropped.
            if (!global::System.Object.ReferenceEquals(obj.GetType(), typeof(global::SSJJ.Data.PveMessageData))) { global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::SSJJ.Data.PveMessageData), obj.GetType()); }
            // TypeSpecified, not the enum value, decides whether field 1 appears; with the flag
            // false nothing is written for it, even when Type holds a non-default member.
            if (obj.TypeSpecified)
            {
                global::SSJJ.Data.TowerDefenseMessageType __pbn__type = obj.Type;
                // The header goes out before the value is chosen. By the protobuf encoding, field
                // 1 with wire type Variant is the single byte (1 << 3) | 0 = 0x08, so ENEMYWAVE
                // encodes as the bytes 0x08 0x05.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
                // Each enum member is mapped to an explicit integer instead of being cast, so the
                // wire numbers stay fixed at 0 to 56 whatever numeric values the C# enum itself
                // declares. Read uses the inverse table; for example UPGRADE is written as 10 and
                // 10 is read back as UPGRADE.
                switch (__pbn__type)
                {
                    case global::SSJJ.Data.TowerDefenseMessageType.BIOBOMB: global::ProtoBuf.ProtoWriter.WriteInt32((int)0, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.BIOTHUMB: global::ProtoBuf.ProtoWriter.WriteInt32((int)1, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.ATTACKGATE: global::ProtoBuf.ProtoWriter.WriteInt32((int)2, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.GAMESTART: global::ProtoBuf.ProtoWriter.WriteInt32((int)3, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.READY: global::ProtoBuf.ProtoWriter.WriteInt32((int)4, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.ENEMYWAVE: global::ProtoBuf.ProtoWriter.WriteInt32((int)5, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.ENEMYELIMINATED: global::ProtoBuf.ProtoWriter.WriteInt32((int)6, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.ENEMYRETREAT: global::ProtoBuf.ProtoWriter.WriteInt32((int)7, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.TEAMMATEKILLED: global::ProtoBuf.ProtoWriter.WriteInt32((int)8, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.YOUAREUNDERATTACK: global::ProtoBuf.ProtoWriter.WriteInt32((int)9, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.UPGRADE: global::ProtoBuf.ProtoWriter.WriteInt32((int)10, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.AMMUNITIONSUPPLY: global::ProtoBuf.ProtoWriter.WriteInt32((int)11, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.BREASTWALL: global::ProtoBuf.ProtoWriter.WriteInt32((int)12, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.FIRSTAID: global::ProtoBuf.ProtoWriter.WriteInt32((int)13, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.LIGHTNINGBOUND: global::ProtoBuf.ProtoWriter.WriteInt32((int)14, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.AMMUNITIONSUPPLYREADY: global::ProtoBuf.ProtoWriter.WriteInt32((int)15, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.BREASTWALLREADY: global::ProtoBuf.ProtoWriter.WriteInt32((int)16, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.FIRSTAIDREADY: global::ProtoBuf.ProtoWriter.WriteInt32((int)17, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.LIGHTNINGBOUNDREADY: global::ProtoBuf.ProtoWriter.WriteInt32((int)18, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.OUTOFAMMO: global::ProtoBuf.ProtoWriter.WriteInt32((int)19, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.AIMATDEADTEAMMATE: global::ProtoBuf.ProtoWriter.WriteInt32((int)20, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.RELOADAMMO: global::ProtoBuf.ProtoWriter.WriteInt32((int)21, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.LEARNSKILL: global::ProtoBuf.ProtoWriter.WriteInt32((int)22, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.INDANGER: global::ProtoBuf.ProtoWriter.WriteInt32((int)23, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.NOTENOUGHMONEY: global::ProtoBuf.ProtoWriter.WriteInt32((int)24, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.NOTENOUGHGP: global::ProtoBuf.ProtoWriter.WriteInt32((int)25, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.GIVENFIRSTAID: global::ProtoBuf.ProtoWriter.WriteInt32((int)26, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.DEATHGRASP: global::ProtoBuf.ProtoWriter.WriteInt32((int)27, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.KILLBOSS: global::ProtoBuf.ProtoWriter.WriteInt32((int)28, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.RELIVEPLAYER: global::ProtoBuf.ProtoWriter.WriteInt32((int)29, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.SWORDSEELVE: global::ProtoBuf.ProtoWriter.WriteInt32((int)30, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.BOSSBEFALL: global::ProtoBuf.ProtoWriter.WriteInt32((int)31, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.MOREZOMBIE: global::ProtoBuf.ProtoWriter.WriteInt32((int)32, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.PARTICLE: global::ProtoBuf.ProtoWriter.WriteInt32((int)33, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.WEAPONFLASH: global::ProtoBuf.ProtoWriter.WriteInt32((int)34, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.NEARENERGYDEVICE: global::ProtoBuf.ProtoWriter.WriteInt32((int)35, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.TITANRUSH: global::ProtoBuf.ProtoWriter.WriteInt32((int)36, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.TITANJUMPATTACK: global::ProtoBuf.ProtoWriter.WriteInt32((int)37, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.TITANMISSILE: global::ProtoBuf.ProtoWriter.WriteInt32((int)38, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.GETENERGY: global::ProtoBuf.ProtoWriter.WriteInt32((int)39, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.MONEYNOTENOUGH: global::ProtoBuf.ProtoWriter.WriteInt32((int)40, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.STARNOTENOUGH: global::ProtoBuf.ProtoWriter.WriteInt32((int)41, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.PICKUPSCENEWEAPON: global::ProtoBuf.ProtoWriter.WriteInt32((int)42, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.COPYWEAPON: global::ProtoBuf.ProtoWriter.WriteInt32((int)43, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.BECURSE: global::ProtoBuf.ProtoWriter.WriteInt32((int)44, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.ONTRRIGER: global::ProtoBuf.ProtoWriter.WriteInt32((int)45, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.DOORINACTIVE: global::ProtoBuf.ProtoWriter.WriteInt32((int)46, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.DOORACTIVE: global::ProtoBuf.ProtoWriter.WriteInt32((int)47, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.DOORBREAK: global::ProtoBuf.ProtoWriter.WriteInt32((int)48, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.LASTFIVEMNOTICE: global::ProtoBuf.ProtoWriter.WriteInt32((int)49, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.LASTONEMNOTICE: global::ProtoBuf.ProtoWriter.WriteInt32((int)50, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.YINBAODAN: global::ProtoBuf.ProtoWriter.WriteInt32((int)51, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.CHAOSHENGBO: global::ProtoBuf.ProtoWriter.WriteInt32((int)52, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.ZUZHOU: global::ProtoBuf.ProtoWriter.WriteInt32((int)53, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.GOLDWEAPONRELIVE: global::ProtoBuf.ProtoWriter.WriteInt32((int)54, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.HEIGHTLEVELWARNING: global::ProtoBuf.ProtoWriter.WriteInt32((int)55, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.BOSSKUANGLUANG: global::ProtoBuf.ProtoWriter.WriteInt32((int)56, writer); break;
                    // A Type value outside the 57 listed members, for example an integer cast to
                    // the enum, ends serialisation through ThrowEnumException after the field 1
                    // header has already gone out.
                    default: global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, __pbn__type); break;
                }
            }
            if (obj.PlayerNameSpecified)
            {
                string __pbn__playerName = obj.PlayerName;
                // A set PlayerNameSpecified flag is not enough to emit field 2: a null PlayerName
                // is skipped entirely, so the reader will see no field 2 and PlayerNameSpecified
                // stays false on the receiving side. An empty string is still written, as a length
                // prefix of zero.
                if (__pbn__playerName != null)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.ProtoWriter.WriteString(__pbn__playerName, writer);
                }
            }
            if (obj.TimeSpecified)
            {
                int __pbn__time = obj.Time;
                // WriteInt32 with wire type Variant follows the protobuf int32 rule, so a negative
                // Time such as -1 is sign-extended and takes ten bytes, while 0 to 127 take one.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(__pbn__time, writer);
            }
            if (obj.LvSpecified)
            {
                int __pbn__lv = obj.Lv;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(__pbn__lv, writer);
            }
            if (obj.WaveSpecified)
            {
                int __pbn__wave = obj.Wave;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(__pbn__wave, writer);
            }
            if (obj.PlayerIdSpecified)
            {
                int __pbn__playerId = obj.PlayerId;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(__pbn__playerId, writer);
            }
            if (obj.WeaponNameSpecified)
            {
                // Same null rule as PlayerName: field 7 is emitted only when WeaponNameSpecified
                // is true and WeaponName is non-null.
                string __pbn__weaponName = obj.WeaponName;
                if (__pbn__weaponName != null)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.ProtoWriter.WriteString(__pbn__weaponName, writer);
                }
            }
            // Permanent goes out as field 8 with a Variant value; a false value is still written
            // when PermanentSpecified is true, so presence is carried by the flag, not by the
            // value.
            if (obj.PermanentSpecified)
            {
                bool __pbn__permanent = obj.Permanent;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteBoolean(__pbn__permanent, writer);
            }
            // Unknown fields captured by Read are written after all known fields, so their
            // position relative to known fields may differ from the input even though their
            // content is kept.
            global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
        }

        /// <summary>
        /// Fills obj from the reader, or creates a new PveMessageData when obj is null, and returns
        /// the instance that was filled. Passing an existing object merges into it: properties
        /// whose field is absent keep their previous values and flags. When a field number appears
        /// more than once, the last occurrence wins because each case overwrites the property.
        /// </summary>
        private static global::SSJJ.Data.PveMessageData Read(global::SSJJ.Data.PveMessageData obj, global::ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
            // ReadFieldHeader returns zero at the end of the message, which ends the loop; every
            // case ends in continue so the next header is read straight away.
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        // Each case creates the object only if none exists yet and passes it to
                        // ProtoReader.NoteObject before any property is set; the same guard is
                        // repeated in every branch because any field can be the first one in the
                        // stream.
                        if (obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PveMessageData(), reader); }
                        global::SSJJ.Data.TowerDefenseMessageType __pbn__type = default(global::SSJJ.Data.TowerDefenseMessageType);
                        // The wire value is read as a plain int32 and translated through the table
                        // below; a value that is not matched leaves __pbn__type at its default
                        // only until the exception in the default branch is raised.
                        int __pbn__typeValue = reader.ReadInt32();
                        switch (__pbn__typeValue)
                        {
                            case 0: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.BIOBOMB; break;
                            case 1: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.BIOTHUMB; break;
                            case 2: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.ATTACKGATE; break;
                            case 3: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.GAMESTART; break;
                            case 4: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.READY; break;
                            case 5: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.ENEMYWAVE; break;
                            case 6: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.ENEMYELIMINATED; break;
                            case 7: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.ENEMYRETREAT; break;
                            case 8: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.TEAMMATEKILLED; break;
                            case 9: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.YOUAREUNDERATTACK; break;
                            case 10: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.UPGRADE; break;
                            case 11: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.AMMUNITIONSUPPLY; break;
                            case 12: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.BREASTWALL; break;
                            case 13: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.FIRSTAID; break;
                            case 14: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.LIGHTNINGBOUND; break;
                            case 15: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.AMMUNITIONSUPPLYREADY; break;
                            case 16: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.BREASTWALLREADY; break;
                            case 17: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.FIRSTAIDREADY; break;
                            case 18: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.LIGHTNINGBOUNDREADY; break;
                            case 19: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.OUTOFAMMO; break;
                            case 20: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.AIMATDEADTEAMMATE; break;
                            case 21: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.RELOADAMMO; break;
                            case 22: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.LEARNSKILL; break;
                            case 23: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.INDANGER; break;
                            case 24: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.NOTENOUGHMONEY; break;
                            case 25: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.NOTENOUGHGP; break;
                            case 26: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.GIVENFIRSTAID; break;
                            case 27: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.DEATHGRASP; break;
                            case 28: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.KILLBOSS; break;
                            case 29: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.RELIVEPLAYER; break;
                            case 30: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.SWORDSEELVE; break;
                            case 31: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.BOSSBEFALL; break;
                            case 32: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.MOREZOMBIE; break;
                            case 33: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.PARTICLE; break;
                            case 34: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.WEAPONFLASH; break;
                            case 35: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.NEARENERGYDEVICE; break;
                            case 36: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.TITANRUSH; break;
                            case 37: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.TITANJUMPATTACK; break;
                            case 38: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.TITANMISSILE; break;
                            case 39: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.GETENERGY; break;
                            case 40: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.MONEYNOTENOUGH; break;
                            case 41: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.STARNOTENOUGH; break;
                            case 42: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.PICKUPSCENEWEAPON; break;
                            case 43: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.COPYWEAPON; break;
                            case 44: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.BECURSE; break;
                            case 45: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.ONTRRIGER; break;
                            case 46: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.DOORINACTIVE; break;
                            case 47: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.DOORACTIVE; break;
                            case 48: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.DOORBREAK; break;
                            case 49: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.LASTFIVEMNOTICE; break;
                            case 50: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.LASTONEMNOTICE; break;
                            case 51: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.YINBAODAN; break;
                            case 52: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.CHAOSHENGBO; break;
                            case 53: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.ZUZHOU; break;
                            case 54: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.GOLDWEAPONRELIVE; break;
                            case 55: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.HEIGHTLEVELWARNING; break;
                            case 56: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.BOSSKUANGLUANG; break;
                            default:
                                // An integer outside 0 to 56, for example 57, is not stored;
                                // ThrowEnumException stops the read instead of letting an unmapped
                                // enum value reach obj.Type.
                                reader.ThrowEnumException(typeof(global::SSJJ.Data.TowerDefenseMessageType), __pbn__typeValue); break;
                        }
                        // The value and its Specified flag are set together, which is what lets
                        // Write emit field 1 again on the next serialisation.
                        obj.Type = __pbn__type;
                        obj.TypeSpecified = true;
                        continue;
                    case 2:
                        if (obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PveMessageData(), reader); }
                        string __pbn__playerName = reader.ReadString();
                        // PlayerNameSpecified is set to true even when the string read is null, in
                        // which case the previous PlayerName value is kept.
                        if (__pbn__playerName != null)
                        {
                            obj.PlayerName = __pbn__playerName;
                        }
                        obj.PlayerNameSpecified = true;
                        continue;
                    case 3:
                        if (obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PveMessageData(), reader); }
                        int __pbn__time = reader.ReadInt32();
                        obj.Time = __pbn__time;
                        obj.TimeSpecified = true;
                        continue;
                    case 4:
                        if (obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PveMessageData(), reader); }
                        int __pbn__lv = reader.ReadInt32();
                        obj.Lv = __pbn__lv;
                        obj.LvSpecified = true;
                        continue;
                    case 5:
                        if (obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PveMessageData(), reader); }
                        int __pbn__wave = reader.ReadInt32();
                        obj.Wave = __pbn__wave;
                        obj.WaveSpecified = true;
                        continue;
                    case 6:
                        if (obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PveMessageData(), reader); }
                        int __pbn__playerId = reader.ReadInt32();
                        obj.PlayerId = __pbn__playerId;
                        obj.PlayerIdSpecified = true;
                        continue;
                    case 7:
                        if (obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PveMessageData(), reader); }
                        string __pbn__weaponName = reader.ReadString();
                        if (__pbn__weaponName != null)
                        {
                            obj.WeaponName = __pbn__weaponName;
                        }
                        obj.WeaponNameSpecified = true;
                        continue;
                    case 8:
                        if (obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PveMessageData(), reader); }
                        // Any non-zero varint is interpreted by ReadBoolean; the result and
                        // PermanentSpecified are set together, so a received false is still marked
                        // as present.
                        bool __pbn__permanent = reader.ReadBoolean();
                        obj.Permanent = __pbn__permanent;
                        obj.PermanentSpecified = true;
                        continue;
                    // Field numbers other than 1 to 8 are not discarded: AppendExtensionData
                    // stores the raw field on obj so Write can emit it again later.
                    default:
                        if (obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PveMessageData(), reader); }
                        reader.AppendExtensionData(obj);
                        continue;
                }
            }
            // An empty message never enters the loop, so this guard is the only place an object is
            // created for it; the caller therefore receives a non-null instance with every
            // Specified flag false, or the unchanged obj it passed in.
            if (obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PveMessageData(), reader); }
            return obj;
        }
        /// <summary>
        /// Serialises a PveMode as three optional int32 fields, 1 to 3, followed by extension data.
        /// The same exact-type check applies, so a subclass instance is rejected and a null obj
        /// fails at GetType.
        /// </summary>
        private static void Write(global::SSJJ.Data.PveMode obj, global::ProtoBuf.ProtoWriter writer)
        {
            if (!global::System.Object.ReferenceEquals(obj.GetType(), typeof(global::SSJJ.Data.PveMode))) { global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::SSJJ.Data.PveMode), obj.GetType()); }
            // Each of the three counters is emitted only when its flag is set; with Kill = 0 and
            // KillSpecified true the output still contains 0x08 0x00, while with the flag false
            // field 1 is left out.
            if (obj.KillSpecified)
            {
                int __pbn__kill = obj.Kill;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(__pbn__kill, writer);
            }
            if (obj.HeadshotSpecified)
            {
                int __pbn__headshot = obj.Headshot;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(__pbn__headshot, writer);
            }
            if (obj.SecondaryKillSpecified)
            {
                int __pbn__secondaryKill = obj.SecondaryKill;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(__pbn__secondaryKill, writer);
            }
            // Unknown fields previously read into this PveMode are appended after field 3.
            global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
        }

        /// <summary>
        /// Fills or creates a PveMode. Fields 1 to 3 set Kill, Headshot and SecondaryKill together
        /// with their flags; any other field number goes to extension data, and a repeated field
        /// number leaves the last value read.
        /// </summary>
        private static global::SSJJ.Data.PveMode Read(global::SSJJ.Data.PveMode obj, global::ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
            // The loop stops when ReadFieldHeader returns zero, at the end of this message.
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        if (obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PveMode(), reader); }
                        int __pbn__kill = reader.ReadInt32();
                        obj.Kill = __pbn__kill;
                        obj.KillSpecified = true;
                        continue;
                    case 2:
                        if (obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PveMode(), reader); }
                        int __pbn__headshot = reader.ReadInt32();
                        obj.Headshot = __pbn__headshot;
                        obj.HeadshotSpecified = true;
                        continue;
                    case 3:
                        if (obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PveMode(), reader); }
                        int __pbn__secondaryKill = reader.ReadInt32();
                        obj.SecondaryKill = __pbn__secondaryKill;
                        obj.SecondaryKillSpecified = true;
                        continue;
                    // Unrecognised field numbers are kept on obj through AppendExtensionData
                    // rather than skipped.
                    default:
                        if (obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PveMode(), reader); }
                        reader.AppendExtensionData(obj);
                        continue;
                }
            }
            // Guarantees a non-null result for a message with no fields.
            if (obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PveMode(), reader); }
            return obj;
        }
        /// <summary>
        /// Serialises a PveTowerEntityData as fields 1 to 9 plus extension data. Unlike the other
        /// fields, Id has no Specified flag and is always written; the remaining fields depend on
        /// their flags. Integers use Variant encoding and the four float fields use Fixed32.
        /// </summary>
        private static void Write(global::SSJJ.Data.PveTowerEntityData obj, global::ProtoBuf.ProtoWriter writer)
        {
            if (!global::System.Object.ReferenceEquals(obj.GetType(), typeof(global::SSJJ.Data.PveTowerEntityData))) { global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::SSJJ.Data.PveTowerEntityData), obj.GetType()); }
            {
                // The bare block writes Id unconditionally, so even Id = 0 produces the two bytes
                // 0x08 0x00 on the wire.
                int __pbn__id = obj.Id;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(__pbn__id, writer);
            }
            if (obj.ETypeSpecified)
            {
                int __pbn__eType = obj.EType;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(__pbn__eType, writer);
            }
            if (obj.HpSpecified)
            {
                int __pbn__hp = obj.Hp;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(__pbn__hp, writer);
            }
            if (obj.XSpecified)
            {
                float __pbn__x = obj.X;
                // Floats use wire type Fixed32, so each takes a one-byte header plus exactly four
                // bytes whatever the value; for field 4 the header byte is (4 << 3) | 5 = 0x25.
                // Changing this wire type without changing ReadSingle in Read would misalign the
                // reader.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Fixed32, writer);
                global::ProtoBuf.ProtoWriter.WriteSingle(__pbn__x, writer);
            }
            if (obj.YSpecified)
            {
                float __pbn__y = obj.Y;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Fixed32, writer);
                global::ProtoBuf.ProtoWriter.WriteSingle(__pbn__y, writer);
            }
            if (obj.ZSpecified)
            {
                float __pbn__z = obj.Z;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Fixed32, writer);
                global::ProtoBuf.ProtoWriter.WriteSingle(__pbn__z, writer);
            }
            // State and MaxHp are plain int32 values written only when their flags are set, with
            // Variant encoding like Id, EType and Hp.
            if (obj.StateSpecified)
            {
                int __pbn__state = obj.State;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(__pbn__state, writer);
            }
            if (obj.MaxHpSpecified)
            {
                int __pbn__maxHp = obj.MaxHp;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(__pbn__maxHp, writer);
            }
            // RotationZ uses field number 9; as with X, Y and Z, the header byte is (9 << 3) | 5 =
            // 0x4D followed by four bytes of float data.
            if (obj.RotationZSpecified)
            {
                float __pbn__rotationZ = obj.RotationZ;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Fixed32, writer);
                global::ProtoBuf.ProtoWriter.WriteSingle(__pbn__rotationZ, writer);
            }
            // Extension data collected by Read is appended after field 9.
            global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
        }

        /// <summary>
        /// Fills or creates a PveTowerEntityData. Every known field except Id also sets its
        /// Specified flag, so a message lacking field 1 leaves Id at its existing value (zero for a
        /// newly created object), and Write will still emit it afterwards.
        /// </summary>
        private static global::SSJJ.Data.PveTowerEntityData Read(global::SSJJ.Data.PveTowerEntityData obj, global::ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        if (obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PveTowerEntityData(), reader); }
                        int __pbn__id = reader.ReadInt32();
                        // Id has no flag to set, so there is no way to tell afterwards whether
                        // field 1 was present in the input.
                        obj.Id = __pbn__id;
                        continue;
                    case 2:
                        if (obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PveTowerEntityData(), reader); }
                        int __pbn__eType = reader.ReadInt32();
                        obj.EType = __pbn__eType;
                        obj.ETypeSpecified = true;
                        continue;
                    case 3:
                        if (obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PveTowerEntityData(), reader); }
                        int __pbn__hp = reader.ReadInt32();
                        obj.Hp = __pbn__hp;
                        obj.HpSpecified = true;
                        continue;
                    case 4:
                        if (obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PveTowerEntityData(), reader); }
                        // ReadSingle consumes the four Fixed32 bytes written by WriteSingle; X, Y,
                        // Z and RotationZ all follow this pattern.
                        float __pbn__x = reader.ReadSingle();
                        obj.X = __pbn__x;
                        obj.XSpecified = true;
                        continue;
                    case 5:
                        if (obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PveTowerEntityData(), reader); }
                        float __pbn__y = reader.ReadSingle();
                        obj.Y = __pbn__y;
                        obj.YSpecified = true;
                        continue;
                    case 6:
                        if (obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PveTowerEntityData(), reader); }
                        float __pbn__z = reader.ReadSingle();
                        obj.Z = __pbn__z;
                        obj.ZSpecified = true;
                        continue;
                    case 7:
                        if (obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PveTowerEntityData(), reader); }
                        int __pbn__state = reader.ReadInt32();
                        obj.State = __pbn__state;
                        obj.StateSpecified = true;
                        continue;
                    case 8:
                        if (obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PveTowerEntityData(), reader); }
                        int __pbn__maxHp = reader.ReadInt32();
                        obj.MaxHp = __pbn__maxHp;
                        obj.MaxHpSpecified = true;
                        continue;
                    case 9:
                        if (obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PveTowerEntityData(), reader); }
                        float __pbn__rotationZ = reader.ReadSingle();
                        obj.RotationZ = __pbn__rotationZ;
                        obj.RotationZSpecified = true;
                        continue;
                    // Any field number outside 1 to 9 is stored as extension data on obj so that
                    // Write can emit it again.
                    default:
                        if (obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PveTowerEntityData(), reader); }
                        reader.AppendExtensionData(obj);
                        continue;
                }
            }
            // For an empty message this creates a PveTowerEntityData with Id 0 and every flag
            // false, so the caller never receives null.
            if (obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PveTowerEntityData(), reader); }
            return obj;
        }
    }
}
