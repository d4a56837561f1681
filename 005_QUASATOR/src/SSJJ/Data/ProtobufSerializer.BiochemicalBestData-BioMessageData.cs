/*
 * Converts two game-message types to and from the protobuf wire format by hand, as static helpers
 * on a protobuf-net TypeModel subclass: one reader for BiochemicalBestData, and a writer and
 * reader pair for BioMessageData. QUASATOR is only an alias for the SSJJ namespace, so every
 * QUASATOR.Data name below is an SSJJ.Data type. Each reader loops over field headers until the
 * reader reports the end of the message. It creates the target object when it first needs one,
 * copies each known field, sets that field's matching Specified flag, and keeps unknown fields as
 * extension data. The writer emits only the fields whose Specified flag is set, then replays the
 * stored extension data. BioMessageType crosses the wire as an explicit integer from 0 to 73
 * through two mirrored switches, so any change to the mapping must be made in both.
 */
using QUASATOR = SSJJ;
namespace SSJJ.Data
{
    using System;
    using ProtoBuf;
    using ProtoBuf.Meta;

    public sealed partial class ProtobufSerializer : ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Fills obj from the reader, or creates a new instance if obj is null, and returns the
        /// instance it filled. Four field numbers are understood: 1 is BestHuman (string), 2 is
        /// Damage (int), 3 is BestZombie (string) and 4 is InfectionNum (int). Fields can arrive in
        /// any order. If a field number repeats, the last value read replaces the earlier one.
        /// </summary>
        private static QUASATOR.Data.BiochemicalBestData Read(QUASATOR.Data.BiochemicalBestData obj, ProtoBuf.ProtoReader reader)
        {
            int num;
            // ReadFieldHeader returns the next field number, or 0 at the end of the current
            // message or sub-message, which ends the loop. The wire type that comes with the
            // header stays in the reader, so the following ReadString or ReadInt32 call consumes
            // exactly that field's payload.
            while ((num = reader.ReadFieldHeader()) > 0)
            {
                string str;
                if (num == 1)
                {
                    // The instance is created lazily inside each branch, so a caller that passes
                    // an existing object gets that same object back, merged with the incoming
                    // fields.
                    if (obj == null)
                    {
                        QUASATOR.Data.BiochemicalBestData o = new QUASATOR.Data.BiochemicalBestData();
                        // Registers the new instance with the reader right after construction,
                        // before any of its fields are filled. Every creation site in this file
                        // repeats this pair of steps.
                        ProtoBuf.ProtoReader.NoteObject(o, reader);
                        obj = o;
                    }
                    str = reader.ReadString();
                    // A null result leaves any BestHuman value already on obj untouched, but the
                    // Specified flag below is still set, so the field counts as present either
                    // way.
                    if (str != null)
                    {
                        obj.BestHuman = str;
                    }
                    // The Specified flag is what tells a writer the field was present. A
                    // zero-length string still sets it, which keeps "sent empty" apart from "not
                    // sent".
                    obj.BestHumanSpecified = true;
                    continue;
                }
                int num2;
                if (num == 2)
                {
                    if (obj == null)
                    {
                        QUASATOR.Data.BiochemicalBestData data2 = new QUASATOR.Data.BiochemicalBestData();
                        ProtoBuf.ProtoReader.NoteObject(data2, reader);
                        obj = data2;
                    }
                    // Reads a varint as a 32-bit int. A value of 1500 arrives as the two bytes
                    // 0xDC 0x0B after the field key.
                    num2 = reader.ReadInt32();
                    obj.Damage = num2;
                    obj.DamageSpecified = true;
                    continue;
                }
                // Field 3 is handled exactly like field 1, only storing into BestZombie and its
                // own Specified flag.
                if (num == 3)
                {
                    if (obj == null)
                    {
                        QUASATOR.Data.BiochemicalBestData data3 = new QUASATOR.Data.BiochemicalBestData();
                        ProtoBuf.ProtoReader.NoteObject(data3, reader);
                        obj = data3;
                    }
                    str = reader.ReadString();
                    if (str != null)
                    {
                        obj.BestZombie = str;
                    }
                    obj.BestZombieSpecified = true;
                    continue;
                }
                if (num == 4)
                {
                    if (obj == null)
                    {
                        QUASATOR.Data.BiochemicalBestData data4 = new QUASATOR.Data.BiochemicalBestData();
                        ProtoBuf.ProtoReader.NoteObject(data4, reader);
                        obj = data4;
                    }
                    // InfectionNum has no range check here, so zero or a negative count is stored
                    // as read.
                    num2 = reader.ReadInt32();
                    obj.InfectionNum = num2;
                    obj.InfectionNumSpecified = true;
                    continue;
                }
                // Any field number other than 1 to 4 reaches this point. The object is still
                // created first, because the unknown data has to be attached to an instance.
                if (obj == null)
                {
                    QUASATOR.Data.BiochemicalBestData data5 = new QUASATOR.Data.BiochemicalBestData();
                    ProtoBuf.ProtoReader.NoteObject(data5, reader);
                    obj = data5;
                }
                // The reader stores the unread field in obj's extension storage instead of
                // discarding it. This needs obj to be an extension holder for the library, and it
                // lets a later write emit the field again.
                reader.AppendExtensionData(obj);
            }
            // An empty message ends the loop at once with obj still null. Creating an instance
            // here means the method returns null on no path.
            if (obj == null)
            {
                QUASATOR.Data.BiochemicalBestData data6 = new QUASATOR.Data.BiochemicalBestData();
                ProtoBuf.ProtoReader.NoteObject(data6, reader);
                obj = data6;
            }
            // The returned instance is the one the caller passed in when that was not null.
            // Otherwise it is the instance created above.
            return obj;
        }

        /// <summary>
        /// Writes the four BioMessageData fields in field-number order, 1 to 4, then any extension
        /// data. Each field is skipped unless its Specified flag is true, so a default or zero
        /// value that is flagged is still written, and a set value that is not flagged is dropped.
        /// </summary>
        private static void Write(QUASATOR.Data.BioMessageData obj, ProtoBuf.ProtoWriter dest)
        {
            // Only the exact type is accepted. For an instance of a derived class, TypeModel
            // throws an unexpected-subtype exception before anything is written to dest.
            if (obj.GetType() != typeof(QUASATOR.Data.BioMessageData))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(QUASATOR.Data.BioMessageData), obj.GetType());
            }
            // Field 1 carries the enum as a varint. Its key byte is (1 << 3) | 0 = 0x08, so
            // HUMANITYCHANGED, which maps to 0x16, goes out as 0x08 0x16.
            if (obj.TypeSpecified)
            {
                QUASATOR.Data.BioMessageType type = obj.Type;
                // The header is written once, ahead of the switch, so each case below only has to
                // write the integer value.
                ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
                // Each enum member is mapped to a fixed wire number by name, not by casting the
                // enum. The numbers run without a gap from 0 (AMMUNITIONREFRESH) to 0x49
                // (WAITPLAYER), 74 members in all. The read switch in the second Read method must
                // use the same pairs, or round trips will return a different member.
                switch (type)
                {
                    case QUASATOR.Data.BioMessageType.AMMUNITIONREFRESH:
                        ProtoWriter.WriteInt32(0, dest);
                        break;

                    case QUASATOR.Data.BioMessageType.CHANGEHERO:
                        ProtoWriter.WriteInt32(1, dest);
                        break;

                    case QUASATOR.Data.BioMessageType.HEROKILL:
                        ProtoWriter.WriteInt32(2, dest);
                        break;

                    case QUASATOR.Data.BioMessageType.RESURRECTION:
                        ProtoWriter.WriteInt32(3, dest);
                        break;

                    case QUASATOR.Data.BioMessageType.USEALLWEAPON:
                        ProtoWriter.WriteInt32(4, dest);
                        break;

                    case QUASATOR.Data.BioMessageType.USESKILL:
                        ProtoWriter.WriteInt32(5, dest);
                        break;

                    case QUASATOR.Data.BioMessageType.WEAPONKILL:
                        ProtoWriter.WriteInt32(6, dest);
                        break;

                    case QUASATOR.Data.BioMessageType.KILLHERO:
                        ProtoWriter.WriteInt32(7, dest);
                        break;

                    case QUASATOR.Data.BioMessageType.SUCCESSFULINFECTION:
                        ProtoWriter.WriteInt32(8, dest);
                        break;

                    // DAMAGE1000 through DAMAGE4000 take the six consecutive values 9 to 14. The
                    // thresholds in their names play no part in the encoding.
                    case QUASATOR.Data.BioMessageType.DAMAGE1000:
                        ProtoWriter.WriteInt32(9, dest);
                        break;

                    case QUASATOR.Data.BioMessageType.DAMAGE1500:
                        ProtoWriter.WriteInt32(10, dest);
                        break;

                    case QUASATOR.Data.BioMessageType.DAMAGE1800:
                        ProtoWriter.WriteInt32(11, dest);
                        break;

                    case QUASATOR.Data.BioMessageType.DAMAGE2000:
                        ProtoWriter.WriteInt32(12, dest);
                        break;

                    case QUASATOR.Data.BioMessageType.DAMAGE3000:
                        ProtoWriter.WriteInt32(13, dest);
                        break;

                    case QUASATOR.Data.BioMessageType.DAMAGE4000:
                        ProtoWriter.WriteInt32(14, dest);
                        break;

                    case QUASATOR.Data.BioMessageType.KILLBIO:
                        ProtoWriter.WriteInt32(15, dest);
                        break;

                    case QUASATOR.Data.BioMessageType.CHANGFAILED:
                        // 0x10 is 16, which follows KILLBIO at 15.
                        ProtoWriter.WriteInt32(0x10, dest);
                        break;

                    // From here on the literals are mostly hex. 0x11 is 17, the next value after
                    // CHANGFAILED.
                    case QUASATOR.Data.BioMessageType.GETVIRUSY:
                        ProtoWriter.WriteInt32(0x11, dest);
                        break;

                    case QUASATOR.Data.BioMessageType.USEINGDEATHCALLSKILL:
                        ProtoWriter.WriteInt32(0x12, dest);
                        break;

                    case QUASATOR.Data.BioMessageType.DEATHCALLOVER:
                        ProtoWriter.WriteInt32(0x13, dest);
                        break;

                    case QUASATOR.Data.BioMessageType.DESTROYPROTECTIVECOVER:
                        // 20 is written in decimal but is 0x14, so the sequence 0x13, 20, 0x15 has
                        // no gap.
                        ProtoWriter.WriteInt32(20, dest);
                        break;

                    case QUASATOR.Data.BioMessageType.DOUNCHANGED:
                        ProtoWriter.WriteInt32(0x15, dest);
                        break;

                    case QUASATOR.Data.BioMessageType.HUMANITYCHANGED:
                        ProtoWriter.WriteInt32(0x16, dest);
                        break;

                    case QUASATOR.Data.BioMessageType.DEATHCHANGED:
                        ProtoWriter.WriteInt32(0x17, dest);
                        break;

                    case QUASATOR.Data.BioMessageType.SELFDEATHCHANGED:
                        ProtoWriter.WriteInt32(0x18, dest);
                        break;

                    case QUASATOR.Data.BioMessageType.DEATHMAX:
                        ProtoWriter.WriteInt32(0x19, dest);
                        break;

                    case QUASATOR.Data.BioMessageType.SKILLNOTARGET:
                        ProtoWriter.WriteInt32(0x1a, dest);
                        break;

                    case QUASATOR.Data.BioMessageType.CHANGEDEATH:
                        ProtoWriter.WriteInt32(0x1b, dest);
                        break;

                    case QUASATOR.Data.BioMessageType.WARRANTDECELERATE:
                        ProtoWriter.WriteInt32(0x1c, dest);
                        break;

                    case QUASATOR.Data.BioMessageType.DISARM:
                        ProtoWriter.WriteInt32(0x1d, dest);
                        break;

                    case QUASATOR.Data.BioMessageType.KNIFEKILL:
                        // Decimal 30 is 0x1e, the value between 0x1d and 0x1f.
                        ProtoWriter.WriteInt32(30, dest);
                        break;

                    case QUASATOR.Data.BioMessageType.INSANEFULINFECTION:
                        ProtoWriter.WriteInt32(0x1f, dest);
                        break;

                    case QUASATOR.Data.BioMessageType.CHANGEDHUMANITY:
                        ProtoWriter.WriteInt32(0x20, dest);
                        break;

                    case QUASATOR.Data.BioMessageType.WAITULTIMATETIMECOMEON:
                        ProtoWriter.WriteInt32(0x21, dest);
                        break;

                    case QUASATOR.Data.BioMessageType.ULTIMATETIMECOMEON:
                        ProtoWriter.WriteInt32(0x22, dest);
                        break;

                    case QUASATOR.Data.BioMessageType.PLAYERINVINCIBLE:
                        ProtoWriter.WriteInt32(0x23, dest);
                        break;

                    case QUASATOR.Data.BioMessageType.USEDOUNCALL:
                        ProtoWriter.WriteInt32(0x24, dest);
                        break;

                    case QUASATOR.Data.BioMessageType.NEARLEADER:
                        ProtoWriter.WriteInt32(0x25, dest);
                        break;

                    case QUASATOR.Data.BioMessageType.LEADERFULINFECTIONFAIL:
                        ProtoWriter.WriteInt32(0x26, dest);
                        break;

                    case QUASATOR.Data.BioMessageType.LEADER:
                        ProtoWriter.WriteInt32(0x27, dest);
                        break;

                    case QUASATOR.Data.BioMessageType.HUMANITYCALL:
                        ProtoWriter.WriteInt32(0x28, dest);
                        break;

                    case QUASATOR.Data.BioMessageType.HUMANITYBECALL:
                        ProtoWriter.WriteInt32(0x29, dest);
                        break;

                    case QUASATOR.Data.BioMessageType.DOUNRELIVE:
                        ProtoWriter.WriteInt32(0x2a, dest);
                        break;

                    case QUASATOR.Data.BioMessageType.DOUNFULINFECTIONFAIL:
                        ProtoWriter.WriteInt32(0x2b, dest);
                        break;

                    case QUASATOR.Data.BioMessageType.BEDOUNCALL:
                        ProtoWriter.WriteInt32(0x2c, dest);
                        break;

                    case QUASATOR.Data.BioMessageType.SUPERHUMANITY:
                        ProtoWriter.WriteInt32(0x2d, dest);
                        break;

                    case QUASATOR.Data.BioMessageType.HERODEBUT:
                        ProtoWriter.WriteInt32(0x2e, dest);
                        break;

                    case QUASATOR.Data.BioMessageType.NOHERODEBUT:
                        ProtoWriter.WriteInt32(0x2f, dest);
                        break;

                    case QUASATOR.Data.BioMessageType.USEINGDOUNCALL:
                        ProtoWriter.WriteInt32(0x30, dest);
                        break;

                    case QUASATOR.Data.BioMessageType.BEVIRUSMISSILE:
                        ProtoWriter.WriteInt32(0x31, dest);
                        break;

                    case QUASATOR.Data.BioMessageType.BEACCELERATE:
                        // Decimal 50 is 0x32, between 0x31 and 0x33.
                        ProtoWriter.WriteInt32(50, dest);
                        break;

                    case QUASATOR.Data.BioMessageType.SOULLINK:
                        ProtoWriter.WriteInt32(0x33, dest);
                        break;

                    case QUASATOR.Data.BioMessageType.BEVIRUSMOISTURE:
                        ProtoWriter.WriteInt32(0x34, dest);
                        break;

                    case QUASATOR.Data.BioMessageType.CHANGEDOUN:
                        ProtoWriter.WriteInt32(0x35, dest);
                        break;

                    case QUASATOR.Data.BioMessageType.CHANGEHEROOVER:
                        ProtoWriter.WriteInt32(0x36, dest);
                        break;

                    case QUASATOR.Data.BioMessageType.DOUNLV2:
                        ProtoWriter.WriteInt32(0x37, dest);
                        break;

                    case QUASATOR.Data.BioMessageType.HAVESHIELD:
                        ProtoWriter.WriteInt32(0x38, dest);
                        break;

                    case QUASATOR.Data.BioMessageType.HUMANITYLY1:
                        ProtoWriter.WriteInt32(0x39, dest);
                        break;

                    case QUASATOR.Data.BioMessageType.NOSOULLINK:
                        ProtoWriter.WriteInt32(0x3a, dest);
                        break;

                    case QUASATOR.Data.BioMessageType.ONLV2:
                        ProtoWriter.WriteInt32(0x3b, dest);
                        break;

                    case QUASATOR.Data.BioMessageType.PETRIFIEDLV2:
                        // Decimal 60 is 0x3c, between 0x3b and 0x3d.
                        ProtoWriter.WriteInt32(60, dest);
                        break;

                    case QUASATOR.Data.BioMessageType.PHANTOMLV2:
                        ProtoWriter.WriteInt32(0x3d, dest);
                        break;

                    case QUASATOR.Data.BioMessageType.SELFPARASITIC:
                        ProtoWriter.WriteInt32(0x3e, dest);
                        break;

                    case QUASATOR.Data.BioMessageType.SOULLINK1:
                        ProtoWriter.WriteInt32(0x3f, dest);
                        break;

                    case QUASATOR.Data.BioMessageType.SOULLINK2:
                        ProtoWriter.WriteInt32(0x40, dest);
                        break;

                    case QUASATOR.Data.BioMessageType.TWINELV2:
                        ProtoWriter.WriteInt32(0x41, dest);
                        break;

                    case QUASATOR.Data.BioMessageType.USESKILLTOPLAYER:
                        ProtoWriter.WriteInt32(0x42, dest);
                        break;

                    case QUASATOR.Data.BioMessageType.HAVEPHANTOM:
                        ProtoWriter.WriteInt32(0x43, dest);
                        break;

                    case QUASATOR.Data.BioMessageType.BEPARASITIC:
                        ProtoWriter.WriteInt32(0x44, dest);
                        break;

                    case QUASATOR.Data.BioMessageType.BEWILDFIRE:
                        ProtoWriter.WriteInt32(0x45, dest);
                        break;

                    case QUASATOR.Data.BioMessageType.NOTPARASITIC:
                        // Decimal 70 is 0x46, between 0x45 and 0x47.
                        ProtoWriter.WriteInt32(70, dest);
                        break;

                    case QUASATOR.Data.BioMessageType.DEATHLV2:
                        ProtoWriter.WriteInt32(0x47, dest);
                        break;

                    case QUASATOR.Data.BioMessageType.HUMANITYLY2:
                        ProtoWriter.WriteInt32(0x48, dest);
                        break;

                    // WAITPLAYER is the highest mapped value, 0x49 = 73. A new member needs a case
                    // here and a matching case in the read switch.
                    case QUASATOR.Data.BioMessageType.WAITPLAYER:
                        ProtoWriter.WriteInt32(0x49, dest);
                        break;

                    default:
                        // Any value not listed above, such as an undefined integer cast to
                        // BioMessageType, makes the writer throw an enum exception instead of
                        // writing a number.
                        ProtoWriter.ThrowEnumException(dest, type);
                        break;
                }
            }
            // Field 2 is length-delimited, with key byte (2 << 3) | 2 = 0x12. The name "Ann" would
            // be written as 0x12 0x03 followed by its three UTF-8 bytes.
            if (obj.PlayerNameSpecified)
            {
                string playerName = obj.PlayerName;
                // When PlayerName is flagged but null, neither the header nor a value is written,
                // so a reader sees the field as absent and does not set PlayerNameSpecified.
                if (playerName != null)
                {
                    ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
                    ProtoWriter.WriteString(playerName, dest);
                }
            }
            if (obj.NumSpecified)
            {
                int num = obj.Num;
                // Num uses key byte 0x18. A Num of 5 is 0x18 0x05, while a negative Num is written
                // as a sign-extended varint of ten bytes, because plain int32 encoding is used and
                // not zigzag.
                ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
                ProtoWriter.WriteInt32(num, dest);
            }
            if (obj.SkillNameSpecified)
            {
                // SkillName is an int on the wire and in the object, written with key byte 0x20 in
                // the same varint form as Num.
                int skillName = obj.SkillName;
                ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest);
                ProtoWriter.WriteInt32(skillName, dest);
            }
            // Fields kept from an earlier read as extension data are appended after the known
            // fields. Protobuf readers accept fields in any order, so putting them last is
            // harmless.
            ProtoWriter.AppendExtensionData(obj, dest);
        }

        /// <summary>
        /// Mirror of the writer: it fills obj, or creates one if obj is null, from fields 1 to 4.
        /// It maps the field-1 integer back to BioMessageType and keeps unknown fields as extension
        /// data. As with BiochemicalBestData, a field that repeats ends up holding its last value.
        /// </summary>
        private static QUASATOR.Data.BioMessageData Read(QUASATOR.Data.BioMessageData obj, ProtoBuf.ProtoReader reader)
        {
            // The local starts at the enum's default value. Every path that stores it into obj
            // first sets it in the switch, or throws there.
            QUASATOR.Data.BioMessageType type = new QUASATOR.Data.BioMessageType();
            int num;
            while ((num = reader.ReadFieldHeader()) > 0)
            {
                string str;
                int num2;
                if (num == 1)
                {
                    if (obj == null)
                    {
                        QUASATOR.Data.BioMessageData data2 = new QUASATOR.Data.BioMessageData();
                        ProtoBuf.ProtoReader.NoteObject(data2, reader);
                        obj = data2;
                    }
                    // The raw integer is read first and only then turned into a member, so the
                    // wire value never becomes the enum by a cast.
                    num2 = reader.ReadInt32();
                    // Inverse of the write switch: 0x16 read from the wire becomes
                    // HUMANITYCHANGED, and 0 becomes AMMUNITIONREFRESH. The two switches must stay
                    // pairwise identical for a written message to read back as the same member.
                    switch (num2)
                    {
                        case 0:
                            type = QUASATOR.Data.BioMessageType.AMMUNITIONREFRESH;
                            break;

                        case 1:
                            type = QUASATOR.Data.BioMessageType.CHANGEHERO;
                            break;

                        case 2:
                            type = QUASATOR.Data.BioMessageType.HEROKILL;
                            break;

                        case 3:
                            type = QUASATOR.Data.BioMessageType.RESURRECTION;
                            break;

                        case 4:
                            type = QUASATOR.Data.BioMessageType.USEALLWEAPON;
                            break;

                        case 5:
                            type = QUASATOR.Data.BioMessageType.USESKILL;
                            break;

                        case 6:
                            type = QUASATOR.Data.BioMessageType.WEAPONKILL;
                            break;

                        case 7:
                            type = QUASATOR.Data.BioMessageType.KILLHERO;
                            break;

                        case 8:
                            type = QUASATOR.Data.BioMessageType.SUCCESSFULINFECTION;
                            break;

                        case 9:
                            type = QUASATOR.Data.BioMessageType.DAMAGE1000;
                            break;

                        case 10:
                            type = QUASATOR.Data.BioMessageType.DAMAGE1500;
                            break;

                        case 11:
                            type = QUASATOR.Data.BioMessageType.DAMAGE1800;
                            break;

                        case 12:
                            type = QUASATOR.Data.BioMessageType.DAMAGE2000;
                            break;

                        case 13:
                            type = QUASATOR.Data.BioMessageType.DAMAGE3000;
                            break;

                        case 14:
                            type = QUASATOR.Data.BioMessageType.DAMAGE4000;
                            break;

                        case 15:
                            type = QUASATOR.Data.BioMessageType.KILLBIO;
                            break;

                        // 0x10 here matches the 0x10 that the writer emits for CHANGFAILED.
                        case 0x10:
                            type = QUASATOR.Data.BioMessageType.CHANGFAILED;
                            break;

                        case 0x11:
                            type = QUASATOR.Data.BioMessageType.GETVIRUSY;
                            break;

                        case 0x12:
                            type = QUASATOR.Data.BioMessageType.USEINGDEATHCALLSKILL;
                            break;

                        case 0x13:
                            type = QUASATOR.Data.BioMessageType.DEATHCALLOVER;
                            break;

                        case 20:
                            type = QUASATOR.Data.BioMessageType.DESTROYPROTECTIVECOVER;
                            break;

                        case 0x15:
                            type = QUASATOR.Data.BioMessageType.DOUNCHANGED;
                            break;

                        case 0x16:
                            type = QUASATOR.Data.BioMessageType.HUMANITYCHANGED;
                            break;

                        case 0x17:
                            type = QUASATOR.Data.BioMessageType.DEATHCHANGED;
                            break;

                        case 0x18:
                            type = QUASATOR.Data.BioMessageType.SELFDEATHCHANGED;
                            break;

                        case 0x19:
                            type = QUASATOR.Data.BioMessageType.DEATHMAX;
                            break;

                        case 0x1a:
                            type = QUASATOR.Data.BioMessageType.SKILLNOTARGET;
                            break;

                        case 0x1b:
                            type = QUASATOR.Data.BioMessageType.CHANGEDEATH;
                            break;

                        case 0x1c:
                            type = QUASATOR.Data.BioMessageType.WARRANTDECELERATE;
                            break;

                        case 0x1d:
                            type = QUASATOR.Data.BioMessageType.DISARM;
                            break;

                        case 30:
                            type = QUASATOR.Data.BioMessageType.KNIFEKILL;
                            break;

                        case 0x1f:
                            type = QUASATOR.Data.BioMessageType.INSANEFULINFECTION;
                            break;

                        case 0x20:
                            type = QUASATOR.Data.BioMessageType.CHANGEDHUMANITY;
                            break;

                        case 0x21:
                            type = QUASATOR.Data.BioMessageType.WAITULTIMATETIMECOMEON;
                            break;

                        case 0x22:
                            type = QUASATOR.Data.BioMessageType.ULTIMATETIMECOMEON;
                            break;

                        case 0x23:
                            type = QUASATOR.Data.BioMessageType.PLAYERINVINCIBLE;
                            break;

                        case 0x24:
                            type = QUASATOR.Data.BioMessageType.USEDOUNCALL;
                            break;

                        case 0x25:
                            type = QUASATOR.Data.BioMessageType.NEARLEADER;
                            break;

                        case 0x26:
                            type = QUASATOR.Data.BioMessageType.LEADERFULINFECTIONFAIL;
                            break;

                        case 0x27:
                            type = QUASATOR.Data.BioMessageType.LEADER;
                            break;

                        case 0x28:
                            type = QUASATOR.Data.BioMessageType.HUMANITYCALL;
                            break;

                        case 0x29:
                            type = QUASATOR.Data.BioMessageType.HUMANITYBECALL;
                            break;

                        case 0x2a:
                            type = QUASATOR.Data.BioMessageType.DOUNRELIVE;
                            break;

                        case 0x2b:
                            type = QUASATOR.Data.BioMessageType.DOUNFULINFECTIONFAIL;
                            break;

                        case 0x2c:
                            type = QUASATOR.Data.BioMessageType.BEDOUNCALL;
                            break;

                        case 0x2d:
                            type = QUASATOR.Data.BioMessageType.SUPERHUMANITY;
                            break;

                        case 0x2e:
                            type = QUASATOR.Data.BioMessageType.HERODEBUT;
                            break;

                        case 0x2f:
                            type = QUASATOR.Data.BioMessageType.NOHERODEBUT;
                            break;

                        case 0x30:
                            type = QUASATOR.Data.BioMessageType.USEINGDOUNCALL;
                            break;

                        case 0x31:
                            type = QUASATOR.Data.BioMessageType.BEVIRUSMISSILE;
                            break;

                        case 50:
                            type = QUASATOR.Data.BioMessageType.BEACCELERATE;
                            break;

                        case 0x33:
                            type = QUASATOR.Data.BioMessageType.SOULLINK;
                            break;

                        case 0x34:
                            type = QUASATOR.Data.BioMessageType.BEVIRUSMOISTURE;
                            break;

                        case 0x35:
                            type = QUASATOR.Data.BioMessageType.CHANGEDOUN;
                            break;

                        case 0x36:
                            type = QUASATOR.Data.BioMessageType.CHANGEHEROOVER;
                            break;

                        case 0x37:
                            type = QUASATOR.Data.BioMessageType.DOUNLV2;
                            break;

                        case 0x38:
                            type = QUASATOR.Data.BioMessageType.HAVESHIELD;
                            break;

                        case 0x39:
                            type = QUASATOR.Data.BioMessageType.HUMANITYLY1;
                            break;

                        case 0x3a:
                            type = QUASATOR.Data.BioMessageType.NOSOULLINK;
                            break;

                        case 0x3b:
                            type = QUASATOR.Data.BioMessageType.ONLV2;
                            break;

                        case 60:
                            type = QUASATOR.Data.BioMessageType.PETRIFIEDLV2;
                            break;

                        case 0x3d:
                            type = QUASATOR.Data.BioMessageType.PHANTOMLV2;
                            break;

                        case 0x3e:
                            type = QUASATOR.Data.BioMessageType.SELFPARASITIC;
                            break;

                        case 0x3f:
                            type = QUASATOR.Data.BioMessageType.SOULLINK1;
                            break;

                        case 0x40:
                            type = QUASATOR.Data.BioMessageType.SOULLINK2;
                            break;

                        case 0x41:
                            type = QUASATOR.Data.BioMessageType.TWINELV2;
                            break;

                        case 0x42:
                            type = QUASATOR.Data.BioMessageType.USESKILLTOPLAYER;
                            break;

                        case 0x43:
                            type = QUASATOR.Data.BioMessageType.HAVEPHANTOM;
                            break;

                        case 0x44:
                            type = QUASATOR.Data.BioMessageType.BEPARASITIC;
                            break;

                        case 0x45:
                            type = QUASATOR.Data.BioMessageType.BEWILDFIRE;
                            break;

                        case 70:
                            type = QUASATOR.Data.BioMessageType.NOTPARASITIC;
                            break;

                        case 0x47:
                            type = QUASATOR.Data.BioMessageType.DEATHLV2;
                            break;

                        case 0x48:
                            type = QUASATOR.Data.BioMessageType.HUMANITYLY2;
                            break;

                        case 0x49:
                            type = QUASATOR.Data.BioMessageType.WAITPLAYER;
                            break;

                        // A number above 0x49, or a negative one, throws through the reader. The
                        // field is then never assigned, and no partly mapped type is left on obj.
                        default:
                            reader.ThrowEnumException(typeof(QUASATOR.Data.BioMessageType), num2);
                            break;
                    }
                    // obj is already non-null here, because the null check at the top of this
                    // branch ran before the value was read.
                    obj.Type = type;
                    obj.TypeSpecified = true;
                    continue;
                }
                if (num == 2)
                {
                    if (obj == null)
                    {
                        QUASATOR.Data.BioMessageData data3 = new QUASATOR.Data.BioMessageData();
                        ProtoBuf.ProtoReader.NoteObject(data3, reader);
                        obj = data3;
                    }
                    // Same rule as the other reader: a null string keeps the old PlayerName, but
                    // the field is still marked as specified.
                    str = reader.ReadString();
                    if (str != null)
                    {
                        obj.PlayerName = str;
                    }
                    obj.PlayerNameSpecified = true;
                    continue;
                }
                if (num == 3)
                {
                    if (obj == null)
                    {
                        QUASATOR.Data.BioMessageData data4 = new QUASATOR.Data.BioMessageData();
                        ProtoBuf.ProtoReader.NoteObject(data4, reader);
                        obj = data4;
                    }
                    num2 = reader.ReadInt32();
                    // Num is stored without a range check, so any value from the 32-bit range is
                    // kept.
                    obj.Num = num2;
                    obj.NumSpecified = true;
                    continue;
                }
                if (num == 4)
                {
                    if (obj == null)
                    {
                        QUASATOR.Data.BioMessageData data5 = new QUASATOR.Data.BioMessageData();
                        ProtoBuf.ProtoReader.NoteObject(data5, reader);
                        obj = data5;
                    }
                    num2 = reader.ReadInt32();
                    // SkillName is read as a plain int and stored as it is, with no lookup or
                    // mapping.
                    obj.SkillName = num2;
                    obj.SkillNameSpecified = true;
                    continue;
                }
                // Unknown field numbers are kept on obj instead of being skipped, so the writer
                // above can re-emit them through its AppendExtensionData call.
                if (obj == null)
                {
                    QUASATOR.Data.BioMessageData data6 = new QUASATOR.Data.BioMessageData();
                    ProtoBuf.ProtoReader.NoteObject(data6, reader);
                    obj = data6;
                }
                reader.AppendExtensionData(obj);
            }
            // An empty input still yields a new BioMessageData with every Specified flag false, so
            // a write of it emits only extension data, if there is any.
            if (obj == null)
            {
                QUASATOR.Data.BioMessageData data7 = new QUASATOR.Data.BioMessageData();
                ProtoBuf.ProtoReader.NoteObject(data7, reader);
                obj = data7;
            }
            // Never null. The caller's own instance comes back when one was passed in.
            return obj;
        }
    }
}
