/*
 * Converts several player and progress message objects to and from the protobuf wire format. It
 * does this through static Write and Read overloads on a custom protobuf-net TypeModel, which
 * drive ProtoWriter and ProtoReader directly. Each Write rejects subclasses, emits fields in
 * ascending field-number order (most of them only when a matching Specified flag is set) and ends
 * by appending any stored extension data. Each Read loops over field headers until the reader
 * reports none left, creates its target object on the first field, stores each value along with
 * its Specified flag, and keeps unrecognised fields as extension data so a later Write sends them
 * again. ProgressType values are translated to and from fixed wire numbers 0 to 4, both inside
 * ProgressData and on their own.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;

namespace SSJJ.Data
{
    public sealed partial class ProtobufSerializer : TypeModel
    {
        /// <summary>
        /// Fills data, or a new PlayerLogoutData when data is null, from the reader's current
        /// message and returns it. When an existing instance is passed in, the read merges into it:
        /// fields absent from the stream keep their old values and Specified flags, and a field
        /// that appears twice ends with the later value. For example, a stream holding field 1 = 7
        /// and field 5 = 2 yields Id 7 and Team 2, with IdSpecified and TeamSpecified true and the
        /// other flags left as they were.
        /// </summary>
        private static PlayerLogoutData Read(PlayerLogoutData data, ProtoReader reader)
        {
            int FieldNumber;
            // ReadFieldHeader returns the next field number. A result of zero or less ends the
            // loop, and that is how the end of this message is detected. Fields are matched by
            // number, so they may arrive in any order.
            while ((FieldNumber = reader.ReadFieldHeader()) > 0)
            {
                // One local holds every int32 value read in this pass; it is overwritten before
                // each use.
                int num;
                if (FieldNumber == 1)
                {
                    // The object is created only when the first field arrives. NoteObject
                    // registers the new instance with the reader before any value is stored in it,
                    // and the same three steps repeat in every branch so that whichever field
                    // comes first creates it.
                    if (data == null)
                    {
                        PlayerLogoutData result = new PlayerLogoutData();
                        ProtoReader.NoteObject(result, reader);
                        data = result;
                    }
                    // Field 1 is read as a varint int32, and IdSpecified is set so the value
                    // counts as present.
                    num = reader.ReadInt32();
                    data.Id = num;
                    data.IdSpecified = true;
                    continue;
                }
                if (FieldNumber == 2)
                {
                    if (data == null)
                    {
                        PlayerLogoutData result2 = new PlayerLogoutData();
                        ProtoReader.NoteObject(result2, reader);
                        data = result2;
                    }
                    // When ReadString returns null, the old Name is kept. NameSpecified is still
                    // set to true below, so the flag only records that field 2 was present.
                    string text = reader.ReadString();
                    if (text != null)
                    {
                        data.Name = text;
                    }
                    data.NameSpecified = true;
                    continue;
                }
                if (FieldNumber == 3)
                {
                    if (data == null)
                    {
                        PlayerLogoutData result3 = new PlayerLogoutData();
                        ProtoReader.NoteObject(result3, reader);
                        data = result3;
                    }
                    // Booleans arrive as varints. IsObserverSpecified separates an explicit false
                    // from a field that never appeared.
                    bool flag = reader.ReadBoolean();
                    data.IsObserver = flag;
                    data.IsObserverSpecified = true;
                    continue;
                }
                if (FieldNumber == 4)
                {
                    if (data == null)
                    {
                        PlayerLogoutData result4 = new PlayerLogoutData();
                        ProtoReader.NoteObject(result4, reader);
                        data = result4;
                    }
                    string text2 = reader.ReadString();
                    if (text2 != null)
                    {
                        data.HeroWeapon = text2;
                    }
                    data.HeroWeaponSpecified = true;
                    continue;
                }
                if (FieldNumber == 5)
                {
                    if (data == null)
                    {
                        PlayerLogoutData result5 = new PlayerLogoutData();
                        ProtoReader.NoteObject(result5, reader);
                        data = result5;
                    }
                    // Team is field 5 in this message, while PlayerPartEntityData below keeps Team
                    // at field 15 and TeamId at field 13.
                    num = reader.ReadInt32();
                    data.Team = num;
                    data.TeamSpecified = true;
                    continue;
                }
                if (FieldNumber == 6)
                {
                    if (data == null)
                    {
                        PlayerLogoutData result6 = new PlayerLogoutData();
                        ProtoReader.NoteObject(result6, reader);
                        data = result6;
                    }
                    bool flag2 = reader.ReadBoolean();
                    data.IsBot = flag2;
                    data.IsBotSpecified = true;
                    continue;
                }
                // Any field number not handled above, such as 7, still creates the object if
                // needed. Its raw bytes are then kept as extension data instead of being dropped.
                if (data == null)
                {
                    PlayerLogoutData result7 = new PlayerLogoutData();
                    ProtoReader.NoteObject(result7, reader);
                    data = result7;
                }
                reader.AppendExtensionData(data);
            }
            // An empty message never enters the loop. This step creates a default instance so the
            // method never returns null, even when it was called with null.
            if (data == null)
            {
                PlayerLogoutData result8 = new PlayerLogoutData();
                ProtoReader.NoteObject(result8, reader);
                data = result8;
            }
            return data;
        }

        /// <summary>
        /// Writes one PlayerPartEntityData message body. Only Id is sent unconditionally; every
        /// other field goes out only when its Specified flag is true, so an unset field costs no
        /// bytes while a set zero is still sent.
        /// </summary>
        private static void Write(PlayerPartEntityData data, ProtoWriter writer)
        {
            // Only an object whose runtime type is exactly PlayerPartEntityData is accepted. An
            // instance of a subclass goes to ThrowUnexpectedSubtype before anything is written.
            if (data.GetType() != typeof(PlayerPartEntityData))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(PlayerPartEntityData), data.GetType());
            }
            // Id has no Specified flag and is written even when it is 0, so the output always
            // starts with field 1.
            int id = data.Id;
            // The header for field 1 with wire type Variant is (1 << 3) | 0 = 8. An Id of 300 then
            // follows as the two varint bytes 0xAC 0x02, while an Id below 128 takes one byte.
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoWriter.WriteInt32(id, writer);
            if (data.PlayerStateFlagSpecified)
            {
                int playerStateFlag = data.PlayerStateFlag;
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoWriter.WriteInt32(playerStateFlag, writer);
            }
            if (data.XSpecified)
            {
                float x = data.X;
                // Fixed32 stores a float in exactly four bytes whatever its value. X, Y, Z and
                // ViewYaw each take a one-byte header plus four bytes, so X is header (3 << 3) | 5
                // = 29 followed by the float.
                ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, writer);
                ProtoWriter.WriteSingle(x, writer);
            }
            if (data.YSpecified)
            {
                float y = data.Y;
                ProtoWriter.WriteFieldHeader(4, WireType.Fixed32, writer);
                ProtoWriter.WriteSingle(y, writer);
            }
            if (data.ZSpecified)
            {
                float z = data.Z;
                ProtoWriter.WriteFieldHeader(5, WireType.Fixed32, writer);
                ProtoWriter.WriteSingle(z, writer);
            }
            if (data.PlayerNameSpecified)
            {
                string playerName = data.PlayerName;
                // A name that is flagged as Specified but null is skipped entirely. Read on the
                // other side then leaves PlayerNameSpecified unset, because field 6 never arrives.
                if (playerName != null)
                {
                    ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
                    ProtoWriter.WriteString(playerName, writer);
                }
            }
            if (data.ViewYawSpecified)
            {
                float viewYaw = data.ViewYaw;
                ProtoWriter.WriteFieldHeader(7, WireType.Fixed32, writer);
                ProtoWriter.WriteSingle(viewYaw, writer);
            }
            if (data.IsDeadSpecified)
            {
                bool isDead = data.IsDead;
                // IsDead is sent as a varint boolean, one byte after the header, but only when
                // IsDeadSpecified is true; false is sent too when the flag is set.
                ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer);
                ProtoWriter.WriteBoolean(isDead, writer);
            }
            if (data.HpSpecified)
            {
                int hp = data.Hp;
                // Int32 as a Variant follows the standard protobuf int32 encoding: an Hp of 100
                // takes one byte, while a negative Hp such as -1 is sign-extended to ten bytes.
                ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer);
                ProtoWriter.WriteInt32(hp, writer);
            }
            if (data.HasC4Specified)
            {
                bool hasC4 = data.HasC4;
                ProtoWriter.WriteFieldHeader(10, WireType.Variant, writer);
                ProtoWriter.WriteBoolean(hasC4, writer);
            }
            if (data.IsFootstepSpecified)
            {
                bool isFootstep = data.IsFootstep;
                ProtoWriter.WriteFieldHeader(11, WireType.Variant, writer);
                ProtoWriter.WriteBoolean(isFootstep, writer);
            }
            if (data.CareerSpecified)
            {
                // Career follows the same rule as PlayerName: both the Specified flag and a
                // non-null value are needed for field 12 to be written.
                string career = data.Career;
                if (career != null)
                {
                    ProtoWriter.WriteFieldHeader(12, WireType.String, writer);
                    ProtoWriter.WriteString(career, writer);
                }
            }
            if (data.TeamIdSpecified)
            {
                // TeamId (field 13) and Team (field 15) are independent int32 fields with their
                // own flags, and either can be sent without the other.
                int teamId = data.TeamId;
                ProtoWriter.WriteFieldHeader(13, WireType.Variant, writer);
                ProtoWriter.WriteInt32(teamId, writer);
            }
            if (data.OnLadderSpecified)
            {
                bool onLadder = data.OnLadder;
                ProtoWriter.WriteFieldHeader(14, WireType.Variant, writer);
                ProtoWriter.WriteBoolean(onLadder, writer);
            }
            if (data.TeamSpecified)
            {
                int team = data.Team;
                ProtoWriter.WriteFieldHeader(15, WireType.Variant, writer);
                ProtoWriter.WriteInt32(team, writer);
            }
            if (data.CharacterIdSpecified)
            {
                long characterId = data.CharacterId;
                // Field 16 is the first here that needs a two-byte header, because (16 << 3) | 0 =
                // 128 does not fit in one varint byte. CharacterId is a 64-bit varint, so values
                // beyond the int32 range survive.
                ProtoWriter.WriteFieldHeader(16, WireType.Variant, writer);
                ProtoWriter.WriteInt64(characterId, writer);
            }
            // Extension data collected by Read goes after all known fields, so unrecognised fields
            // survive a read-then-write round trip.
            ProtoWriter.AppendExtensionData(data, writer);
        }

        /// <summary>
        /// Reads fields 1 to 16 to match the Write above, with the same lazy creation, merging into
        /// a passed-in instance, and extension handling as the PlayerLogoutData reader.
        /// </summary>
        private static PlayerPartEntityData Read(PlayerPartEntityData data, ProtoReader reader)
        {
            int FieldNumber;
            while ((FieldNumber = reader.ReadFieldHeader()) > 0)
            {
                int num;
                if (FieldNumber == 1)
                {
                    if (data == null)
                    {
                        PlayerPartEntityData result = new PlayerPartEntityData();
                        ProtoReader.NoteObject(result, reader);
                        data = result;
                    }
                    // Id has no Specified flag here, just as Write sends it without one, so a
                    // stream lacking field 1 leaves Id at its default or previous value.
                    num = reader.ReadInt32();
                    data.Id = num;
                    continue;
                }
                if (FieldNumber == 2)
                {
                    if (data == null)
                    {
                        PlayerPartEntityData result2 = new PlayerPartEntityData();
                        ProtoReader.NoteObject(result2, reader);
                        data = result2;
                    }
                    num = reader.ReadInt32();
                    data.PlayerStateFlag = num;
                    data.PlayerStateFlagSpecified = true;
                    continue;
                }
                if (FieldNumber == 3)
                {
                    if (data == null)
                    {
                        PlayerPartEntityData result3 = new PlayerPartEntityData();
                        ProtoReader.NoteObject(result3, reader);
                        data = result3;
                    }
                    // ReadSingle consumes the four-byte value that Write emits under Fixed32 for
                    // fields 3, 4, 5 and 7.
                    float single = reader.ReadSingle();
                    data.X = single;
                    data.XSpecified = true;
                    continue;
                }
                if (FieldNumber == 4)
                {
                    if (data == null)
                    {
                        PlayerPartEntityData result4 = new PlayerPartEntityData();
                        ProtoReader.NoteObject(result4, reader);
                        data = result4;
                    }
                    float single2 = reader.ReadSingle();
                    data.Y = single2;
                    data.YSpecified = true;
                    continue;
                }
                if (FieldNumber == 5)
                {
                    if (data == null)
                    {
                        PlayerPartEntityData result5 = new PlayerPartEntityData();
                        ProtoReader.NoteObject(result5, reader);
                        data = result5;
                    }
                    float single3 = reader.ReadSingle();
                    data.Z = single3;
                    data.ZSpecified = true;
                    continue;
                }
                if (FieldNumber == 6)
                {
                    if (data == null)
                    {
                        PlayerPartEntityData result6 = new PlayerPartEntityData();
                        ProtoReader.NoteObject(result6, reader);
                        data = result6;
                    }
                    // A null string leaves PlayerName unchanged, but PlayerNameSpecified still
                    // becomes true.
                    string text = reader.ReadString();
                    if (text != null)
                    {
                        data.PlayerName = text;
                    }
                    data.PlayerNameSpecified = true;
                    continue;
                }
                if (FieldNumber == 7)
                {
                    if (data == null)
                    {
                        PlayerPartEntityData result7 = new PlayerPartEntityData();
                        ProtoReader.NoteObject(result7, reader);
                        data = result7;
                    }
                    float single4 = reader.ReadSingle();
                    data.ViewYaw = single4;
                    data.ViewYawSpecified = true;
                    continue;
                }
                if (FieldNumber == 8)
                {
                    if (data == null)
                    {
                        PlayerPartEntityData result8 = new PlayerPartEntityData();
                        ProtoReader.NoteObject(result8, reader);
                        data = result8;
                    }
                    // IsDead and its flag are set together, so a later Write sends field 8 even
                    // when the value read was false.
                    bool flag = reader.ReadBoolean();
                    data.IsDead = flag;
                    data.IsDeadSpecified = true;
                    continue;
                }
                if (FieldNumber == 9)
                {
                    if (data == null)
                    {
                        PlayerPartEntityData result9 = new PlayerPartEntityData();
                        ProtoReader.NoteObject(result9, reader);
                        data = result9;
                    }
                    num = reader.ReadInt32();
                    data.Hp = num;
                    data.HpSpecified = true;
                    continue;
                }
                if (FieldNumber == 10)
                {
                    if (data == null)
                    {
                        PlayerPartEntityData result10 = new PlayerPartEntityData();
                        ProtoReader.NoteObject(result10, reader);
                        data = result10;
                    }
                    bool flag2 = reader.ReadBoolean();
                    data.HasC4 = flag2;
                    data.HasC4Specified = true;
                    continue;
                }
                if (FieldNumber == 11)
                {
                    if (data == null)
                    {
                        PlayerPartEntityData result11 = new PlayerPartEntityData();
                        ProtoReader.NoteObject(result11, reader);
                        data = result11;
                    }
                    bool flag3 = reader.ReadBoolean();
                    data.IsFootstep = flag3;
                    data.IsFootstepSpecified = true;
                    continue;
                }
                if (FieldNumber == 12)
                {
                    if (data == null)
                    {
                        PlayerPartEntityData result12 = new PlayerPartEntityData();
                        ProtoReader.NoteObject(result12, reader);
                        data = result12;
                    }
                    // Career gets the same null handling as PlayerName: the value is kept only if
                    // non-null, and the flag is set either way.
                    string text2 = reader.ReadString();
                    if (text2 != null)
                    {
                        data.Career = text2;
                    }
                    data.CareerSpecified = true;
                    continue;
                }
                if (FieldNumber == 13)
                {
                    if (data == null)
                    {
                        PlayerPartEntityData result13 = new PlayerPartEntityData();
                        ProtoReader.NoteObject(result13, reader);
                        data = result13;
                    }
                    num = reader.ReadInt32();
                    data.TeamId = num;
                    data.TeamIdSpecified = true;
                    continue;
                }
                if (FieldNumber == 14)
                {
                    if (data == null)
                    {
                        PlayerPartEntityData result14 = new PlayerPartEntityData();
                        ProtoReader.NoteObject(result14, reader);
                        data = result14;
                    }
                    bool flag4 = reader.ReadBoolean();
                    data.OnLadder = flag4;
                    data.OnLadderSpecified = true;
                    continue;
                }
                if (FieldNumber == 15)
                {
                    if (data == null)
                    {
                        PlayerPartEntityData result15 = new PlayerPartEntityData();
                        ProtoReader.NoteObject(result15, reader);
                        data = result15;
                    }
                    num = reader.ReadInt32();
                    data.Team = num;
                    data.TeamSpecified = true;
                    continue;
                }
                if (FieldNumber == 16)
                {
                    if (data == null)
                    {
                        PlayerPartEntityData result16 = new PlayerPartEntityData();
                        ProtoReader.NoteObject(result16, reader);
                        data = result16;
                    }
                    // CharacterId is the only 64-bit field in this message and is read with
                    // ReadInt64 to match WriteInt64.
                    long num2 = reader.ReadInt64();
                    data.CharacterId = num2;
                    data.CharacterIdSpecified = true;
                    continue;
                }
                // Field numbers above 16, or any not handled above, are stored as extension data
                // on the object instead of failing the read.
                if (data == null)
                {
                    PlayerPartEntityData result17 = new PlayerPartEntityData();
                    ProtoReader.NoteObject(result17, reader);
                    data = result17;
                }
                reader.AppendExtensionData(data);
            }
            // With no fields at all, a fresh PlayerPartEntityData is returned rather than null.
            if (data == null)
            {
                PlayerPartEntityData result18 = new PlayerPartEntityData();
                ProtoReader.NoteObject(result18, reader);
                data = result18;
            }
            return data;
        }

        /// <summary>
        /// Writes a ping message in which Id and Ping have no Specified flags and are both written
        /// every time, even when 0. For Id 3 and Ping 45, the body is the four bytes 8, 3, 16, 45:
        /// two one-byte headers, each followed by a one-byte varint.
        /// </summary>
        private static void Write(PlayerPingData data, ProtoWriter writer)
        {
            // The exact-type check matches the other writers; a subclass instance is rejected
            // before any field is written.
            if (data.GetType() != typeof(PlayerPingData))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(PlayerPingData), data.GetType());
            }
            int id = data.Id;
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoWriter.WriteInt32(id, writer);
            int ping = data.Ping;
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoWriter.WriteInt32(ping, writer);
            ProtoWriter.AppendExtensionData(data, writer);
        }

        /// <summary>
        /// Assigns Id and Ping directly, without flags. A field missing from the stream leaves its
        /// property at the default, or at whatever value a passed-in instance already held.
        /// </summary>
        private static PlayerPingData Read(PlayerPingData data, ProtoReader reader)
        {
            int FieldNumber;
            while ((FieldNumber = reader.ReadFieldHeader()) > 0)
            {
                int num;
                if (FieldNumber == 1)
                {
                    if (data == null)
                    {
                        PlayerPingData result = new PlayerPingData();
                        ProtoReader.NoteObject(result, reader);
                        data = result;
                    }
                    num = reader.ReadInt32();
                    data.Id = num;
                    continue;
                }
                if (FieldNumber == 2)
                {
                    if (data == null)
                    {
                        PlayerPingData result2 = new PlayerPingData();
                        ProtoReader.NoteObject(result2, reader);
                        data = result2;
                    }
                    // Ping is read as a plain int32 varint, the inverse of the unconditional
                    // WriteInt32 in the writer above.
                    num = reader.ReadInt32();
                    data.Ping = num;
                    continue;
                }
                // Unknown fields still go to extension data, so a later Write sends them after
                // fields 1 and 2.
                if (data == null)
                {
                    PlayerPingData result3 = new PlayerPingData();
                    ProtoReader.NoteObject(result3, reader);
                    data = result3;
                }
                reader.AppendExtensionData(data);
            }
            // An empty ping message yields a new instance with Id and Ping left at their defaults.
            if (data == null)
            {
                PlayerPingData result4 = new PlayerPingData();
                ProtoReader.NoteObject(result4, reader);
                data = result4;
            }
            return data;
        }

        /// <summary>
        /// Writes skill modifiers in which every field is optional. With no Specified flag set, the
        /// only output is any extension data, which can leave the body empty.
        /// </summary>
        private static void Write(PlayerSkillAdditionalData data, ProtoWriter writer)
        {
            if (data.GetType() != typeof(PlayerSkillAdditionalData))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(PlayerSkillAdditionalData), data.GetType());
            }
            // Damage is field 1 and is sent only when DamageSpecified is true, so an unset
            // modifier and an explicit zero stay distinguishable.
            if (data.DamageSpecified)
            {
                int damage = data.Damage;
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt32(damage, writer);
            }
            if (data.SpeedSpecified)
            {
                int speed = data.Speed;
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoWriter.WriteInt32(speed, writer);
            }
            if (data.LimitSpeedSpecified)
            {
                int limitSpeed = data.LimitSpeed;
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
                ProtoWriter.WriteInt32(limitSpeed, writer);
            }
            if (data.JumpHeightSpecified)
            {
                int jumpHeight = data.JumpHeight;
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
                ProtoWriter.WriteInt32(jumpHeight, writer);
            }
            if (data.StealthSpecified)
            {
                // Stealth, DamageReduction and SpeedBonus are floats sent as Fixed32. The other
                // nine fields are int32 varints.
                float stealth = data.Stealth;
                ProtoWriter.WriteFieldHeader(5, WireType.Fixed32, writer);
                ProtoWriter.WriteSingle(stealth, writer);
            }
            if (data.DeathDamageSpecified)
            {
                int deathDamage = data.DeathDamage;
                ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
                ProtoWriter.WriteInt32(deathDamage, writer);
            }
            if (data.DeathRangeSpecified)
            {
                int deathRange = data.DeathRange;
                ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
                ProtoWriter.WriteInt32(deathRange, writer);
            }
            if (data.BombDamageSpecified)
            {
                int bombDamage = data.BombDamage;
                ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer);
                ProtoWriter.WriteInt32(bombDamage, writer);
            }
            if (data.DamageReductionSpecified)
            {
                float damageReduction = data.DamageReduction;
                ProtoWriter.WriteFieldHeader(9, WireType.Fixed32, writer);
                ProtoWriter.WriteSingle(damageReduction, writer);
            }
            if (data.SpeedBonusSpecified)
            {
                float speedBonus = data.SpeedBonus;
                ProtoWriter.WriteFieldHeader(10, WireType.Fixed32, writer);
                ProtoWriter.WriteSingle(speedBonus, writer);
            }
            // FirstWeaponDamageBonus is field 11, and its header still fits in one byte because
            // only numbers up to 15 do.
            if (data.FirstWeaponDamageBonusSpecified)
            {
                int firstWeaponDamageBonus = data.FirstWeaponDamageBonus;
                ProtoWriter.WriteFieldHeader(11, WireType.Variant, writer);
                ProtoWriter.WriteInt32(firstWeaponDamageBonus, writer);
            }
            if (data.FlySpeedSpecified)
            {
                int flySpeed = data.FlySpeed;
                ProtoWriter.WriteFieldHeader(12, WireType.Variant, writer);
                ProtoWriter.WriteInt32(flySpeed, writer);
            }
            // Extension data follows field 12, so any unknown fields kept by Read appear after all
            // known fields.
            ProtoWriter.AppendExtensionData(data, writer);
        }

        /// <summary>
        /// Each recognised field sets both its value and its Specified flag. A Read followed by
        /// Write therefore emits exactly the fields that were present, in ascending order even if
        /// they arrived out of order.
        /// </summary>
        private static PlayerSkillAdditionalData Read(PlayerSkillAdditionalData data, ProtoReader reader)
        {
            int FieldNumber;
            while ((FieldNumber = reader.ReadFieldHeader()) > 0)
            {
                int num;
                if (FieldNumber == 1)
                {
                    if (data == null)
                    {
                        PlayerSkillAdditionalData result = new PlayerSkillAdditionalData();
                        ProtoReader.NoteObject(result, reader);
                        data = result;
                    }
                    // Every int32 modifier is read as a varint, and a negative value arrives from
                    // the ten-byte sign-extended form.
                    num = reader.ReadInt32();
                    data.Damage = num;
                    data.DamageSpecified = true;
                    continue;
                }
                if (FieldNumber == 2)
                {
                    if (data == null)
                    {
                        PlayerSkillAdditionalData result2 = new PlayerSkillAdditionalData();
                        ProtoReader.NoteObject(result2, reader);
                        data = result2;
                    }
                    num = reader.ReadInt32();
                    data.Speed = num;
                    data.SpeedSpecified = true;
                    continue;
                }
                if (FieldNumber == 3)
                {
                    if (data == null)
                    {
                        PlayerSkillAdditionalData result3 = new PlayerSkillAdditionalData();
                        ProtoReader.NoteObject(result3, reader);
                        data = result3;
                    }
                    num = reader.ReadInt32();
                    data.LimitSpeed = num;
                    data.LimitSpeedSpecified = true;
                    continue;
                }
                if (FieldNumber == 4)
                {
                    if (data == null)
                    {
                        PlayerSkillAdditionalData result4 = new PlayerSkillAdditionalData();
                        ProtoReader.NoteObject(result4, reader);
                        data = result4;
                    }
                    num = reader.ReadInt32();
                    data.JumpHeight = num;
                    data.JumpHeightSpecified = true;
                    continue;
                }
                if (FieldNumber == 5)
                {
                    if (data == null)
                    {
                        PlayerSkillAdditionalData result5 = new PlayerSkillAdditionalData();
                        ProtoReader.NoteObject(result5, reader);
                        data = result5;
                    }
                    // Field 5 is read as a four-byte float, matching the Fixed32 wire type used
                    // for Stealth on write.
                    float single = reader.ReadSingle();
                    data.Stealth = single;
                    data.StealthSpecified = true;
                    continue;
                }
                if (FieldNumber == 6)
                {
                    if (data == null)
                    {
                        PlayerSkillAdditionalData result6 = new PlayerSkillAdditionalData();
                        ProtoReader.NoteObject(result6, reader);
                        data = result6;
                    }
                    num = reader.ReadInt32();
                    data.DeathDamage = num;
                    data.DeathDamageSpecified = true;
                    continue;
                }
                if (FieldNumber == 7)
                {
                    if (data == null)
                    {
                        PlayerSkillAdditionalData result7 = new PlayerSkillAdditionalData();
                        ProtoReader.NoteObject(result7, reader);
                        data = result7;
                    }
                    num = reader.ReadInt32();
                    data.DeathRange = num;
                    data.DeathRangeSpecified = true;
                    continue;
                }
                if (FieldNumber == 8)
                {
                    if (data == null)
                    {
                        PlayerSkillAdditionalData result8 = new PlayerSkillAdditionalData();
                        ProtoReader.NoteObject(result8, reader);
                        data = result8;
                    }
                    num = reader.ReadInt32();
                    data.BombDamage = num;
                    data.BombDamageSpecified = true;
                    continue;
                }
                if (FieldNumber == 9)
                {
                    if (data == null)
                    {
                        PlayerSkillAdditionalData result9 = new PlayerSkillAdditionalData();
                        ProtoReader.NoteObject(result9, reader);
                        data = result9;
                    }
                    // DamageReduction and SpeedBonus are the other two floats, in fields 9 and 10.
                    float single2 = reader.ReadSingle();
                    data.DamageReduction = single2;
                    data.DamageReductionSpecified = true;
                    continue;
                }
                if (FieldNumber == 10)
                {
                    if (data == null)
                    {
                        PlayerSkillAdditionalData result10 = new PlayerSkillAdditionalData();
                        ProtoReader.NoteObject(result10, reader);
                        data = result10;
                    }
                    float single3 = reader.ReadSingle();
                    data.SpeedBonus = single3;
                    data.SpeedBonusSpecified = true;
                    continue;
                }
                if (FieldNumber == 11)
                {
                    if (data == null)
                    {
                        PlayerSkillAdditionalData result11 = new PlayerSkillAdditionalData();
                        ProtoReader.NoteObject(result11, reader);
                        data = result11;
                    }
                    num = reader.ReadInt32();
                    data.FirstWeaponDamageBonus = num;
                    data.FirstWeaponDamageBonusSpecified = true;
                    continue;
                }
                if (FieldNumber == 12)
                {
                    if (data == null)
                    {
                        PlayerSkillAdditionalData result12 = new PlayerSkillAdditionalData();
                        ProtoReader.NoteObject(result12, reader);
                        data = result12;
                    }
                    num = reader.ReadInt32();
                    data.FlySpeed = num;
                    data.FlySpeedSpecified = true;
                    continue;
                }
                // A field number outside 1 to 12 lands in extension data instead of being dropped.
                if (data == null)
                {
                    PlayerSkillAdditionalData result13 = new PlayerSkillAdditionalData();
                    ProtoReader.NoteObject(result13, reader);
                    data = result13;
                }
                reader.AppendExtensionData(data);
            }
            // A skill message with no fields comes back as a new object with every Specified flag
            // left at false.
            if (data == null)
            {
                PlayerSkillAdditionalData result14 = new PlayerSkillAdditionalData();
                ProtoReader.NoteObject(result14, reader);
                data = result14;
            }
            return data;
        }

        /// <summary>
        /// ProgressData.Type is written by mapping each known ProgressType member to a fixed wire
        /// number: ACTIVE=0, DEMOLITION=1, MERELIVEPLAYER=2, PLAYERRELIVEME=3, ADDSTARS=4. The wire number does not
        /// depend on the enum's underlying values, so reordering the enum does not change the
        /// format. Any other value goes to ThrowEnumException, so an undefined enum value is
        /// rejected rather than sent.
        /// </summary>
        private static void Write(ProgressData data, ProtoWriter writer)
        {
            // As in the other writers, only an object of exactly type ProgressData is accepted.
            if (data.GetType() != typeof(ProgressData))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(ProgressData), data.GetType());
            }
            // When TypeSpecified is false, field 1 is left out, and the Type value is not checked
            // at all.
            if (data.TypeSpecified)
            {
                ProgressType type = data.Type;
                // The header for field 1 is written first; the nested comparisons below then pick
                // one of five constant values to follow it.
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProgressType progressType = type;
                // The comparisons run in member order. DEMOLITION fails the first test, passes the
                // second, and writes 1; PLAYERRELIVEME reaches the fourth test and writes 3.
                if (progressType != ProgressType.ACTIVE)
                {
                    if (progressType != ProgressType.DEMOLITION)
                    {
                        if (progressType != ProgressType.MERELIVEPLAYER)
                        {
                            if (progressType != ProgressType.PLAYERRELIVEME)
                            {
                                if (progressType != ProgressType.ADDSTARS)
                                {
                                    ProtoWriter.ThrowEnumException(writer, progressType);
                                }
                                else
                                {
                                    ProtoWriter.WriteInt32(4, writer);
                                }
                            }
                            else
                            {
                                ProtoWriter.WriteInt32(3, writer);
                            }
                        }
                        else
                        {
                            ProtoWriter.WriteInt32(2, writer);
                        }
                    }
                    else
                    {
                        ProtoWriter.WriteInt32(1, writer);
                    }
                }
                else
                {
                        // The wire number for ACTIVE is 0. It is still written explicitly whenever
                        // TypeSpecified is true, so a reader can tell "ACTIVE" from "no type".
                        ProtoWriter.WriteInt32(0, writer);
                }
            }
            // Time is a plain int32 varint sent only when TimeSpecified is true.
            if (data.TimeSpecified)
            {
                int time = data.Time;
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoWriter.WriteInt32(time, writer);
            }
            if (data.PlayerNameSpecified)
            {
                // PlayerName needs both the flag and a non-null value to be written as field 3.
                string playerName = data.PlayerName;
                if (playerName != null)
                {
                    ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                    ProtoWriter.WriteString(playerName, writer);
                }
            }
            // Extension data follows fields 1 to 3, so unrecognised fields read earlier are sent
            // again.
            ProtoWriter.AppendExtensionData(data, writer);
        }

        /// <summary>
        /// Reverses the Write mapping: wire numbers 0 to 4 become the five ProgressType members,
        /// and the other fields follow the same lazy-creation pattern as the readers above.
        /// </summary>
        private static ProgressData Read(ProgressData data, ProtoReader reader)
        {
            // type is declared outside the loop and starts at the enum default. Every path below
            // that reaches the assignment has set it from the current field 1.
            ProgressType type = default(ProgressType);
            int FieldNumber;
            while ((FieldNumber = reader.ReadFieldHeader()) > 0)
            {
                int num;
                if (FieldNumber == 1)
                {
                    if (data == null)
                    {
                        ProgressData result = new ProgressData();
                        ProtoReader.NoteObject(result, reader);
                        data = result;
                    }
                    // A wire value of 3 fails the tests for 0, 1 and 2 and selects PLAYERRELIVEME.
                    // A value of 5 or -1 goes to ThrowEnumException instead of being turned into a
                    // ProgressType.
                    num = reader.ReadInt32();
                    if (num != 0)
                    {
                        if (num != 1)
                        {
                            if (num != 2)
                            {
                                if (num != 3)
                                {
                                    if (num != 4)
                                    {
                                        reader.ThrowEnumException(typeof(ProgressType), num);
                                    }
                                    else
                                    {
                                        type = ProgressType.ADDSTARS;
                                    }
                                }
                                else
                                {
                                    type = ProgressType.PLAYERRELIVEME;
                                }
                            }
                            else
                            {
                                type = ProgressType.MERELIVEPLAYER;
                            }
                        }
                        else
                        {
                            type = ProgressType.DEMOLITION;
                        }
                    }
                    else
                    {
                        type = ProgressType.ACTIVE;
                    }
                    // Type and TypeSpecified are set together, so a field 1 carrying 0 is kept as
                    // an explicit ACTIVE.
                    ProgressType progressType = type;
                    data.Type = progressType;
                    data.TypeSpecified = true;
                    continue;
                }
                if (FieldNumber == 2)
                {
                    if (data == null)
                    {
                        ProgressData result2 = new ProgressData();
                        ProtoReader.NoteObject(result2, reader);
                        data = result2;
                    }
                    // Time is stored directly from the varint, with its flag set.
                    num = reader.ReadInt32();
                    data.Time = num;
                    data.TimeSpecified = true;
                    continue;
                }
                if (FieldNumber == 3)
                {
                    if (data == null)
                    {
                        ProgressData result3 = new ProgressData();
                        ProtoReader.NoteObject(result3, reader);
                        data = result3;
                    }
                    // A null string leaves PlayerName unchanged, while PlayerNameSpecified is set
                    // either way.
                    string text = reader.ReadString();
                    if (text != null)
                    {
                        data.PlayerName = text;
                    }
                    data.PlayerNameSpecified = true;
                    continue;
                }
                // Field numbers other than 1 to 3 are kept as extension data on the object.
                if (data == null)
                {
                    ProgressData result4 = new ProgressData();
                    ProtoReader.NoteObject(result4, reader);
                    data = result4;
                }
                reader.AppendExtensionData(data);
            }
            // An empty message yields a new ProgressData with TypeSpecified, TimeSpecified and
            // PlayerNameSpecified all unset.
            if (data == null)
            {
                ProgressData result5 = new ProgressData();
                ProtoReader.NoteObject(result5, reader);
                data = result5;
            }
            return data;
        }

        /// <summary>
        /// Writes a bare ProgressType as field 1, using the same fixed numbering as the Type field
        /// inside ProgressData and sending any value outside the five members to
        /// ThrowEnumException.
        /// </summary>
        private static void Write(ProgressType value, ProtoWriter writer)
        {
            // The header always goes out before the value is matched, so every accepted member is
            // sent under field number 1 with wire type Variant.
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            // ACTIVE is tested first and writes 0. Each later member adds one, up to ADDSTARS at
            // 4.
            if(value != ProgressType.ACTIVE)
            {
                if (value != ProgressType.DEMOLITION)
                {
                    if (value != ProgressType.MERELIVEPLAYER)
                    {
                        if (value != ProgressType.PLAYERRELIVEME)
                        {
                            if (value != ProgressType.ADDSTARS)
                            {
                                ProtoWriter.ThrowEnumException(writer, value);
                            }
                            else
                            {
                                ProtoWriter.WriteInt32(4, writer);
                            }
                        }
                        else
                        {
                            ProtoWriter.WriteInt32(3, writer);
                        }
                    }
                    else
                    {
                        ProtoWriter.WriteInt32(2, writer);
                    }
                }
                else
                {
                    ProtoWriter.WriteInt32(1, writer);
                }
            }
            else
            {
                ProtoWriter.WriteInt32(0, writer);
            }
        }

        /// <summary>
        /// Reads one int32 from the reader's current position, without reading a field header
        /// first, and maps it through the same 0 to 4 table as the ProgressData reader.
        /// </summary>
        private static ProgressType Read(ProgressType value, ProtoReader reader)
        {
            // result starts at the enum default and is replaced by one of the five members chosen
            // below.
            ProgressType result = default(ProgressType);
            // For example, a value of 2 fails the tests for 0 and 1 and returns MERELIVEPLAYER. A
            // value of 9 goes to ThrowEnumException.
            int num = reader.ReadInt32();
            if (num != 0)
            {
                if (num != 1)
                {
                    if (num != 2)
                    {
                        if (num != 3)
                        {
                            if (num != 4)
                            {
                                reader.ThrowEnumException(typeof(ProgressType), num);
                            }
                            else
                            {
                                result = ProgressType.ADDSTARS;
                            }
                        }
                        else
                        {
                            result = ProgressType.PLAYERRELIVEME;
                        }
                    }
                    else
                    {
                        result = ProgressType.MERELIVEPLAYER;
                    }
                }
                else
                {
                    result = ProgressType.DEMOLITION;
                }
            }
            else
            {
                result = ProgressType.ACTIVE;
            }
            // The returned member comes only from the number just read.
            return result;
        }
    }
}
