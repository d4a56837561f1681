/*
 * Maps a fixed set of SSJJ.Data types to integer keys and converts them to and from the protobuf
 * wire format through protobuf-net's TypeModel extension points. The static constructor fills
 * knownTypes with 109 type-to-key pairs. GetKeyImpl turns a runtime type into its key, and
 * Serialize and Deserialize switch on that key to call a strongly typed Write or Read overload.
 * The Write overloads shown here emit selected fields as tag-and-value pairs, then the unknown
 * fields kept on the object. The Read overloads loop over field headers, create the target object
 * lazily and keep unrecognised fields as extension data. The key numbers in the dictionary and in
 * both switches must stay identical, or a type would be handled by the wrong method.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using SSJJ.Data;

namespace SSJJ.Data
{
    public sealed partial class ProtobufSerializer : ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Writes an UpdateMpData as up to two varint fields: Mp as field 1 and MaxMp as field 2.
        /// Any unknown fields kept from an earlier read follow them. A field is written only when
        /// its Specified flag is set. So a zero Mp with MpSpecified true still goes on the wire,
        /// while an unset field is left out whatever its value.
        /// </summary>
        private static void Write(global::SSJJ.Data.UpdateMpData obj, ProtoBuf.ProtoWriter dest)
        {
            // Only the exact runtime type is accepted, and a derived instance makes
            // ThrowUnexpectedSubtype raise an error, because this method writes only the two
            // fields listed below. A null obj fails here with a NullReferenceException from
            // GetType before anything is written.
            if((object)((object)obj).@GetType() != (object)typeof(global::SSJJ.Data.UpdateMpData)) TypeModel.ThrowUnexpectedSubtype(typeof(global::SSJJ.Data.UpdateMpData), ((object)obj).@GetType());
            // The flag, not the value, decides presence: Mp 0 with MpSpecified true writes a tag
            // and a zero byte, while Mp 40 with MpSpecified false writes nothing for field 1.
            if(obj.MpSpecified)
            {
                int val = obj.Mp;
                // Field number and wire type together form the tag, here a single byte for field
                // 1. Variant is a base-128 varint, so a value such as 50 takes one byte. A
                // negative Int32 is sign-extended and takes ten bytes.
                ProtoBuf.ProtoWriter.WriteFieldHeader(/*field-number*/ 1, /*wire-type*/ ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(/*value*/ val, dest);
            }
            // Same pattern as Mp. The order in which the fields are written follows the code,
            // field 1 before field 2, but a reader loops over headers and accepts them in any
            // order.
            if(obj.MaxMpSpecified)
            {
                int val = obj.MaxMp;
                ProtoBuf.ProtoWriter.WriteFieldHeader(/*field-number*/ 2, /*wire-type*/ ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(/*value*/ val, dest);
            }
            // Called after the known fields, so fields that Read's default branch stored on the
            // object are emitted again after Mp and MaxMp.
            ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible)obj, dest);
        }
        /// <summary>
        /// Reads fields until the reader reports no more headers and merges them into obj, which
        /// may be null or an existing instance. Fields missing from the input keep whatever value
        /// obj already held. Fields that are present set both the value and its Specified flag, so
        /// writing and then reading restores which fields were set.
        /// </summary>
        private static global::SSJJ.Data.UpdateMpData Read(global::SSJJ.Data.UpdateMpData obj, ProtoBuf.ProtoReader source)
        {
            int num;
            // ReadFieldHeader returns the next field number, and zero or less ends the loop. Each
            // header is then followed by exactly one value read or an AppendExtensionData call
            // that consumes the field, keeping the reader positioned at the next header.
            while ((num = source.ReadFieldHeader()) > 0)
            {
                // One int local serves both cases, because fields 1 and 2 are both read as Int32.
                int t;
                switch (num) {
                    case 1:
                        {
                            // The instance is created only when the first field arrives and is
                            // registered with the reader through NoteObject before its fields are
                            // filled. A caller-supplied obj is used as is.
                            if(obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.UpdateMpData(), source);
                            t = source.ReadInt32();
                            obj.Mp = t;
                            // Setting MpSpecified records that the field was present. That is what
                            // makes Write emit it again, even when the value read was 0.
                            obj.MpSpecified = true;
                        }
                        break;
                    case 2:
                        {
                            if(obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.UpdateMpData(), source);
                            // Decodes the varint written by WriteInt32 for field 2, so the width
                            // used here must match the writer.
                            t = source.ReadInt32();
                            obj.MaxMp = t;
                            // Without this flag a MaxMp received from the wire would not be
                            // written back out by Write.
                            obj.MaxMpSpecified = true;
                        }
                        break;
                    default:
                        // An unknown field number, such as 3, is stored in the object's extension
                        // data rather than skipped, which is why the object must exist first.
                        if(obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.UpdateMpData(), source);
                        // Consumes the current field's payload as well as storing it, so the next
                        // ReadFieldHeader starts at the following tag.
                        source.AppendExtensionData((ProtoBuf.IExtensible)obj);
                        break;
                }
            }
            // For empty input the loop never runs, and a null obj is then replaced by a fresh
            // instance, so the method never returns null.
            if(obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.UpdateMpData(), source);
            return obj;
        }
        /// <summary>
        /// Unlike the Specified-flag types, this one uses implicit presence: cid (field 1, Int64
        /// varint) and friendly (field 2, Int32 varint) are written only when non-zero. For
        /// example, cid 0 and friendly 5 produce just the field-2 tag and the value 5. A reader
        /// then leaves cid at whatever its target object holds.
        /// </summary>
        private static void Write(global::SSJJ.Data.UpdatePlayerFriendlyData obj, ProtoBuf.ProtoWriter dest)
        {
            // Exact-type check as in the other Write overloads. A subclass or a null obj throws
            // before any bytes are written.
            if((object)((object)obj).@GetType() != (object)typeof(global::SSJJ.Data.UpdatePlayerFriendlyData)) TypeModel.ThrowUnexpectedSubtype(typeof(global::SSJJ.Data.UpdatePlayerFriendlyData), ((object)obj).@GetType());
            {
                long val = obj.cid;
                // Comparing against default(long) means 0 is never sent, so a receiver cannot tell
                // an explicit zero from an absent field.
                if(val != default(long))
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(/*field-number*/ 1, /*wire-type*/ ProtoBuf.WireType.Variant, dest);
                    // Writes the 64-bit value as a varint. A large positive id such as 2^40 takes
                    // six bytes, and a negative one takes ten.
                    ProtoBuf.ProtoWriter.WriteInt64(/*value*/ val, dest);
                }
            }
            {
                int val = obj.friendly;
                // The same zero test as cid. A friendly value of 0 produces no bytes at all for
                // field 2.
                if(val != default(int))
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(/*field-number*/ 2, /*wire-type*/ ProtoBuf.WireType.Variant, dest);
                    ProtoBuf.ProtoWriter.WriteInt32(/*value*/ val, dest);
                }
            }
            // Unknown fields stored by Read are written after the two known ones, as in the other
            // Write overloads.
            ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible)obj, dest);
        }
        /// <summary>
        /// Uses the same header loop as the other Read methods, but has no Specified flags to set.
        /// A present field overwrites the property and an absent one is left alone, so reading into
        /// an existing instance merges rather than resets.
        /// </summary>
        private static global::SSJJ.Data.UpdatePlayerFriendlyData Read(global::SSJJ.Data.UpdatePlayerFriendlyData obj, ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                // Each case declares its own val inside braces, so field 1 can use a long and
                // field 2 an int without clashing names.
                switch (num) {
                    case 1:
                        {
                            if(obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.UpdatePlayerFriendlyData(), source);
                            // Must read Int64 to match WriteInt64 on the writer side. Reading it
                            // as Int32 would truncate ids above the 32-bit range.
                            long val = source.ReadInt64();
                            obj.cid = val;
                        }
                        break;
                    case 2:
                        {
                            if(obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.UpdatePlayerFriendlyData(), source);
                            // Field 2 is read as Int32, matching the writer's width.
                            int val = source.ReadInt32();
                            obj.friendly = val;
                        }
                        break;
                    default:
                        // Any field number other than 1 or 2 ends up in extension data, the same
                        // as in the UpdateMpData reader.
                        if(obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.UpdatePlayerFriendlyData(), source);
                        source.AppendExtensionData((ProtoBuf.IExtensible)obj);
                        break;
                }
            }
            // An empty message into a null obj yields a new instance with cid and friendly at
            // their initial values.
            if(obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.UpdatePlayerFriendlyData(), source);
            return obj;
        }
        /// <summary>
        /// Writes X, Y and Z as fields 1 to 3, each only when its Specified flag is set. Floats use
        /// the Fixed32 wire type, so each present coordinate costs one tag byte plus exactly four
        /// bytes, whatever its magnitude. A vector with only X set therefore takes five bytes
        /// before any extension data.
        /// </summary>
        private static void Write(global::SSJJ.Data.Vector3DData obj, ProtoBuf.ProtoWriter dest)
        {
            // Exact-type check: a derived vector type or a null obj throws here.
            if((object)((object)obj).@GetType() != (object)typeof(global::SSJJ.Data.Vector3DData)) TypeModel.ThrowUnexpectedSubtype(typeof(global::SSJJ.Data.Vector3DData), ((object)obj).@GetType());
            // A coordinate of 0.0 with XSpecified true is still written, while one whose flag is
            // false is left out even if non-zero.
            if(obj.XSpecified)
            {
                float val = obj.X;
                // Fixed32 must match WriteSingle. The reader uses the header's wire type to know
                // that four little-endian bytes follow.
                ProtoBuf.ProtoWriter.WriteFieldHeader(/*field-number*/ 1, /*wire-type*/ ProtoBuf.WireType.Fixed32, dest);
                ProtoBuf.ProtoWriter.WriteSingle(/*value*/ val, dest);
            }
            if(obj.YSpecified)
            {
                float val = obj.Y;
                ProtoBuf.ProtoWriter.WriteFieldHeader(/*field-number*/ 2, /*wire-type*/ ProtoBuf.WireType.Fixed32, dest);
                ProtoBuf.ProtoWriter.WriteSingle(/*value*/ val, dest);
            }
            // Z is field 3. The tag byte for a field number below 16 fits in one byte, so all
            // three coordinates cost the same.
            if(obj.ZSpecified)
            {
                float val = obj.Z;
                ProtoBuf.ProtoWriter.WriteFieldHeader(/*field-number*/ 3, /*wire-type*/ ProtoBuf.WireType.Fixed32, dest);
                ProtoBuf.ProtoWriter.WriteSingle(/*value*/ val, dest);
            }
            ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible)obj, dest);
        }
        /// <summary>
        /// Mirrors Write. Each coordinate present in the input sets both the value and its
        /// Specified flag, and coordinates missing from the input keep their prior state. So
        /// reading only field 2 into a new object leaves X and Z unset.
        /// </summary>
        private static global::SSJJ.Data.Vector3DData Read(global::SSJJ.Data.Vector3DData obj, ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                // One float local is reused across the cases, because every known field of this
                // type is a single-precision float.
                float t;
                switch (num) {
                    case 1:
                        {
                            // As in the other readers, the instance is created on the first field
                            // and registered with NoteObject before it is filled.
                            if(obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.Vector3DData(), source);
                            t = source.ReadSingle();
                            obj.X = t;
                            // Marks X as present, so that a later Write includes it even when the
                            // decoded value is 0.0.
                            obj.XSpecified = true;
                        }
                        break;
                    case 2:
                        {
                            if(obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.Vector3DData(), source);
                            t = source.ReadSingle();
                            obj.Y = t;
                            obj.YSpecified = true;
                        }
                        break;
                    case 3:
                        {
                            if(obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.Vector3DData(), source);
                            t = source.ReadSingle();
                            obj.Z = t;
                            // Setting ZSpecified is what separates a received zero from a
                            // coordinate that never arrived.
                            obj.ZSpecified = true;
                        }
                        break;
                    default:
                        if(obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.Vector3DData(), source);
                        // Unknown field numbers, such as 4, are kept as extension data on the
                        // vector instead of being dropped.
                        source.AppendExtensionData((ProtoBuf.IExtensible)obj);
                        break;
                }
            }
            // Guarantees a non-null result: an empty message into a null obj returns a vector with
            // no coordinates marked as specified.
            if(obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.Vector3DData(), source);
            return obj;
        }
        /// <summary>
        /// Maps a runtime type to the key used by Serialize and Deserialize, using an exact Type
        /// lookup in knownTypes. Any type not added in the static constructor, including a subclass
        /// of a registered type, gets -1, which marks it as unknown to this model.
        /// </summary>
        protected override int GetKeyImpl(global::System.Type type)
        {
            int known;
            // TryGetValue avoids an exception for unknown types. For example, typeof(Vector3DData)
            // yields 108.
            if (knownTypes.TryGetValue(type, out known)) return known;
            return -1;
        }
        /// <summary>
        /// Dispatches on the key from GetKeyImpl to the Write overload for that type. The cast must
        /// agree with the key: a value whose type differs from the key's entry throws
        /// InvalidCastException. An unknown key falls to default and writes nothing, without an
        /// error.
        /// </summary>
        protected override void Serialize(int key, object value, ProtoBuf.ProtoWriter dest)
        {
            switch(key)
            {
                case 0:
                    // Each case number equals the value added to knownTypes for the same type. For
                    // example, AchievementData is 0 in the dictionary and in this switch.
                    Write((global::SSJJ.Data.AchievementData)value, dest);
                    break;
                case 1:
                    Write((global::SSJJ.Data.AddExpData)value, dest);
                    break;
                case 2:
                    Write((global::SSJJ.Data.AKHeroRecord)value, dest);
                    break;
                case 3:
                    Write((global::SSJJ.Data.AllKillInfoData)value, dest);
                    break;
                case 4:
                    Write((global::SSJJ.Data.APC)value, dest);
                    break;
                case 5:
                    Write((global::SSJJ.Data.BaseEventEntityData)value, dest);
                    break;
                case 6:
                    Write((global::SSJJ.Data.BaseWeaponData)value, dest);
                    break;
                case 7:
                    Write((global::SSJJ.Data.BeingHitEventEntityData)value, dest);
                    break;
                case 8:
                    Write((global::SSJJ.Data.BigHeadMessageData)value, dest);
                    break;
                case 9:
                    // Key 9 is reached with a direct cast here, while Deserialize routes the same
                    // key through a helper that handles a null value.
                    Write((global::SSJJ.Data.BigHeadMessageType)value, dest);
                    break;
                case 10:
                    Write((global::SSJJ.Data.BigHeadProgressData)value, dest);
                    break;
                case 11:
                    Write((global::SSJJ.Data.BiochemicalBestData)value, dest);
                    break;
                case 12:
                    Write((global::SSJJ.Data.BioMessageData)value, dest);
                    break;
                case 13:
                    Write((global::SSJJ.Data.BioMessageType)value, dest);
                    break;
                case 14:
                    Write((global::SSJJ.Data.BioMode)value, dest);
                    break;
                case 15:
                    Write((global::SSJJ.Data.BladeStrongholdMessageData)value, dest);
                    break;
                case 16:
                    Write((global::SSJJ.Data.BroadcastScoreData)value, dest);
                    break;
                case 17:
                    Write((global::SSJJ.Data.BulletHitWallEventEntityData)value, dest);
                    break;
                case 18:
                    Write((global::SSJJ.Data.BulletRailEventEntityData)value, dest);
                    break;
                case 19:
                    Write((global::SSJJ.Data.BuyArea)value, dest);
                    break;
                case 20:
                    Write((global::SSJJ.Data.BuyAreaListData)value, dest);
                    break;
                case 21:
                    Write((global::SSJJ.Data.BuyIndexData)value, dest);
                    break;
                case 22:
                    Write((global::SSJJ.Data.BuyItemData)value, dest);
                    break;
                case 23:
                    Write((global::SSJJ.Data.BuyItemListData)value, dest);
                    break;
                case 24:
                    Write((global::SSJJ.Data.C4ActiveData)value, dest);
                    break;
                case 25:
                    Write((global::SSJJ.Data.C4MessageData)value, dest);
                    break;
                case 26:
                    Write((global::SSJJ.Data.C4MessageType)value, dest);
                    break;
                case 27:
                    Write((global::SSJJ.Data.CallBackLoginData)value, dest);
                    break;
                case 28:
                    Write((global::SSJJ.Data.CrystalDropData)value, dest);
                    break;
                case 29:
                    Write((global::SSJJ.Data.DamageCountData)value, dest);
                    break;
                case 30:
                    Write((global::SSJJ.Data.DamageData)value, dest);
                    break;
                case 31:
                    Write((global::SSJJ.Data.DeathMatchMessageData)value, dest);
                    break;
                case 32:
                    Write((global::SSJJ.Data.DeathMatchMessageType)value, dest);
                    break;
                case 33:
                    Write((global::SSJJ.Data.ExpData)value, dest);
                    break;
                case 34:
                    Write((global::SSJJ.Data.FinalBioMessageData)value, dest);
                    break;
                case 35:
                    Write((global::SSJJ.Data.FinalBioMessageType)value, dest);
                    break;
                case 36:
                    Write((global::SSJJ.Data.FlashEventEntityData)value, dest);
                    break;
                case 37:
                    Write((global::SSJJ.Data.GameMessageData)value, dest);
                    break;
                case 38:
                    Write((global::SSJJ.Data.GameServerSetupData)value, dest);
                    break;
                case 39:
                    Write((global::SSJJ.Data.GrenadeExplosionEventEntityData)value, dest);
                    break;
                case 40:
                    Write((global::SSJJ.Data.GroupKingOfGunMessageData)value, dest);
                    break;
                case 41:
                    Write((global::SSJJ.Data.GroupKingOfGunMessageType)value, dest);
                    break;
                case 42:
                    Write((global::SSJJ.Data.GroupKingOfGunScoreData)value, dest);
                    break;
                case 43:
                    Write((global::SSJJ.Data.HitPlayerInfoData)value, dest);
                    break;
                case 44:
                    Write((global::SSJJ.Data.HpTypeData)value, dest);
                    break;
                case 45:
                    Write((global::SSJJ.Data.IntData)value, dest);
                    break;
                case 46:
                    Write((global::SSJJ.Data.KillPlayerInfoData)value, dest);
                    break;
                case 47:
                    Write((global::SSJJ.Data.KingOfGunScoreData)value, dest);
                    break;
                case 48:
                    Write((global::SSJJ.Data.KingOfGunShowWeaponListData)value, dest);
                    break;
                case 49:
                    Write((global::SSJJ.Data.LastMvpData)value, dest);
                    break;
                case 50:
                    Write((global::SSJJ.Data.LinkEntityData)value, dest);
                    break;
                case 51:
                    Write((global::SSJJ.Data.LoginData)value, dest);
                    break;
                case 52:
                    Write((global::SSJJ.Data.MechHumanLvUpData)value, dest);
                    break;
                case 53:
                    Write((global::SSJJ.Data.MechWarriorChargeGiftData)value, dest);
                    break;
                case 54:
                    Write((global::SSJJ.Data.MechWarriorChargeGiftType)value, dest);
                    break;
                case 55:
                    Write((global::SSJJ.Data.MechWarriorLvUpData)value, dest);
                    break;
                case 56:
                    Write((global::SSJJ.Data.MechWarriorMaxScoreData)value, dest);
                    break;
                case 57:
                    Write((global::SSJJ.Data.MechWarriorMessageData)value, dest);
                    break;
                case 58:
                    Write((global::SSJJ.Data.MechWarriorMessageType)value, dest);
                    break;
                case 59:
                    Write((global::SSJJ.Data.MoveEntityData)value, dest);
                    break;
                case 60:
                    Write((global::SSJJ.Data.ObserverInfoData)value, dest);
                    break;
                case 61:
                    Write((global::SSJJ.Data.OneKillInfoData)value, dest);
                    break;
                case 62:
                    Write((global::SSJJ.Data.OnGameinitData)value, dest);
                    break;
                case 63:
                    Write((global::SSJJ.Data.PeekabooGetLikesData)value, dest);
                    break;
                case 64:
                    Write((global::SSJJ.Data.PingListData)value, dest);
                    break;
                case 65:
                    Write((global::SSJJ.Data.PlayerBagData)value, dest);
                    break;
                case 66:
                    Write((global::SSJJ.Data.PlayerBagListData)value, dest);
                    break;
                case 67:
                    Write((global::SSJJ.Data.PlayerEntityData)value, dest);
                    break;
                case 68:
                    Write((global::SSJJ.Data.PlayerInfoData)value, dest);
                    break;
                case 69:
                    Write((global::SSJJ.Data.PlayerLoginData)value, dest);
                    break;
                case 70:
                    Write((global::SSJJ.Data.PlayerLogoutData)value, dest);
                    break;
                case 71:
                    Write((global::SSJJ.Data.PlayerPartEntityData)value, dest);
                    break;
                case 72:
                    Write((global::SSJJ.Data.PlayerPingData)value, dest);
                    break;
                case 73:
                    Write((global::SSJJ.Data.PlayerSkillAdditionalData)value, dest);
                    break;
                case 74:
                    Write((global::SSJJ.Data.ProgressData)value, dest);
                    break;
                case 75:
                    Write((global::SSJJ.Data.ProgressType)value, dest);
                    break;
                case 76:
                    Write((global::SSJJ.Data.PveMessageData)value, dest);
                    break;
                case 77:
                    Write((global::SSJJ.Data.PveMode)value, dest);
                    break;
                case 78:
                    Write((global::SSJJ.Data.PveTowerEntityData)value, dest);
                    break;
                case 79:
                    Write((global::SSJJ.Data.PvpMode)value, dest);
                    break;
                case 80:
                    Write((global::SSJJ.Data.RecreationGroupMessageData)value, dest);
                    break;
                case 81:
                    Write((global::SSJJ.Data.RecreationGroupMessageType)value, dest);
                    break;
                case 82:
                    Write((global::SSJJ.Data.ResetYawData)value, dest);
                    break;
                case 83:
                    Write((global::SSJJ.Data.RobChickenData)value, dest);
                    break;
                case 84:
                    Write((global::SSJJ.Data.RobChickenMessageType)value, dest);
                    break;
                case 85:
                    Write((global::SSJJ.Data.RoomData)value, dest);
                    break;
                case 86:
                    Write((global::SSJJ.Data.SceneBufEntityData)value, dest);
                    break;
                case 87:
                    Write((global::SSJJ.Data.SceneWeaponEntityData)value, dest);
                    break;
                case 88:
                    Write((global::SSJJ.Data.ShowDamageEventEntityData)value, dest);
                    break;
                case 89:
                    Write((global::SSJJ.Data.ShowHpType)value, dest);
                    break;
                case 90:
                    Write((global::SSJJ.Data.SkillData)value, dest);
                    break;
                case 91:
                    Write((global::SSJJ.Data.SkillInfoData)value, dest);
                    break;
                case 92:
                    Write((global::SSJJ.Data.SkillListData)value, dest);
                    break;
                case 93:
                    Write((global::SSJJ.Data.SkillTreeData)value, dest);
                    break;
                case 94:
                    Write((global::SSJJ.Data.SkillTreeListData)value, dest);
                    break;
                case 95:
                    Write((global::SSJJ.Data.SnapshotData)value, dest);
                    break;
                case 96:
                    Write((global::SSJJ.Data.StringData)value, dest);
                    break;
                case 97:
                    Write((global::SSJJ.Data.StrongholdData)value, dest);
                    break;
                case 98:
                    Write((global::SSJJ.Data.StudioSkillNameData)value, dest);
                    break;
                case 99:
                    Write((global::SSJJ.Data.TacticsSoundData)value, dest);
                    break;
                case 100:
                    Write((global::SSJJ.Data.TcpConnectionIDData)value, dest);
                    break;
                case 101:
                    Write((global::SSJJ.Data.TestLoginData)value, dest);
                    break;
                case 102:
                    Write((global::SSJJ.Data.TimeData)value, dest);
                    break;
                case 103:
                    Write((global::SSJJ.Data.TowerDefenseMessageType)value, dest);
                    break;
                case 104:
                    Write((global::SSJJ.Data.TowerEventEntityData)value, dest);
                    break;
                case 105:
                    Write((global::SSJJ.Data.UdpConnectionIDData)value, dest);
                    break;
                case 106:
                    // Keys 106 to 108 reach the three Write overloads defined at the top of this
                    // class, and each runs its exact-type check again.
                    Write((global::SSJJ.Data.UpdateMpData)value, dest);
                    break;
                case 107:
                    Write((global::SSJJ.Data.UpdatePlayerFriendlyData)value, dest);
                    break;
                case 108:
                    Write((global::SSJJ.Data.Vector3DData)value, dest);
                    break;
                // An unrecognised key is ignored, so a key without a case gives empty output
                // rather than an exception.
                default:
                    break;
            }
        }
        /// <summary>
        /// Dispatches on key to a Read overload and passes value, the object to merge into or null.
        /// It returns the object the Read produced, which may be a new instance when value was
        /// null. Unknown keys return null.
        /// </summary>
        protected override object Deserialize(int key, object value, ProtoBuf.ProtoReader source)
        {
            switch(key)
            {
                case 0:
                    // The result of Read is returned rather than value, because Read replaces a
                    // null value with a new instance.
                    return Read((global::SSJJ.Data.AchievementData)value, source);
                case 1:
                    return Read((global::SSJJ.Data.AddExpData)value, source);
                case 2:
                    return Read((global::SSJJ.Data.AKHeroRecord)value, source);
                case 3:
                    return Read((global::SSJJ.Data.AllKillInfoData)value, source);
                case 4:
                    return Read((global::SSJJ.Data.APC)value, source);
                case 5:
                    return Read((global::SSJJ.Data.BaseEventEntityData)value, source);
                case 6:
                    return Read((global::SSJJ.Data.BaseWeaponData)value, source);
                case 7:
                    return Read((global::SSJJ.Data.BeingHitEventEntityData)value, source);
                case 8:
                    return Read((global::SSJJ.Data.BigHeadMessageData)value, source);
                case 9:
                    // Key 9 and the other message-type keys go through a helper instead of a
                    // direct cast. A null value is then replaced by the type's default before Read
                    // is called.
                    return ReadBigHeadMessageType(value, source);
                case 10:
                    return Read((global::SSJJ.Data.BigHeadProgressData)value, source);
                case 11:
                    return Read((global::SSJJ.Data.BiochemicalBestData)value, source);
                case 12:
                    return Read((global::SSJJ.Data.BioMessageData)value, source);
                case 13:
                    return ReadBioMessageType(value, source);
                case 14:
                    // Key 14 is cast directly, so a null value reaches its Read overload as null.
                    return Read((global::SSJJ.Data.BioMode)value, source);
                case 15:
                    return Read((global::SSJJ.Data.BladeStrongholdMessageData)value, source);
                case 16:
                    return Read((global::SSJJ.Data.BroadcastScoreData)value, source);
                case 17:
                    return Read((global::SSJJ.Data.BulletHitWallEventEntityData)value, source);
                case 18:
                    return Read((global::SSJJ.Data.BulletRailEventEntityData)value, source);
                case 19:
                    return Read((global::SSJJ.Data.BuyArea)value, source);
                case 20:
                    return Read((global::SSJJ.Data.BuyAreaListData)value, source);
                case 21:
                    return Read((global::SSJJ.Data.BuyIndexData)value, source);
                case 22:
                    return Read((global::SSJJ.Data.BuyItemData)value, source);
                case 23:
                    return Read((global::SSJJ.Data.BuyItemListData)value, source);
                case 24:
                    return Read((global::SSJJ.Data.C4ActiveData)value, source);
                case 25:
                    return Read((global::SSJJ.Data.C4MessageData)value, source);
                case 26:
                    return ReadC4MessageType(value, source);
                case 27:
                    return Read((global::SSJJ.Data.CallBackLoginData)value, source);
                case 28:
                    return Read((global::SSJJ.Data.CrystalDropData)value, source);
                case 29:
                    return Read((global::SSJJ.Data.DamageCountData)value, source);
                case 30:
                    return Read((global::SSJJ.Data.DamageData)value, source);
                case 31:
                    return Read((global::SSJJ.Data.DeathMatchMessageData)value, source);
                case 32:
                    return ReadDeathMatchMessageType(value, source);
                case 33:
                    return Read((global::SSJJ.Data.ExpData)value, source);
                case 34:
                    return Read((global::SSJJ.Data.FinalBioMessageData)value, source);
                case 35:
                    return ReadFinalBioMessageType(value, source);
                case 36:
                    return Read((global::SSJJ.Data.FlashEventEntityData)value, source);
                case 37:
                    return Read((global::SSJJ.Data.GameMessageData)value, source);
                case 38:
                    return Read((global::SSJJ.Data.GameServerSetupData)value, source);
                case 39:
                    return Read((global::SSJJ.Data.GrenadeExplosionEventEntityData)value, source);
                case 40:
                    return Read((global::SSJJ.Data.GroupKingOfGunMessageData)value, source);
                case 41:
                    return ReadGroupKingOfGunMessageType(value, source);
                case 42:
                    return Read((global::SSJJ.Data.GroupKingOfGunScoreData)value, source);
                case 43:
                    return Read((global::SSJJ.Data.HitPlayerInfoData)value, source);
                case 44:
                    return Read((global::SSJJ.Data.HpTypeData)value, source);
                case 45:
                    return Read((global::SSJJ.Data.IntData)value, source);
                case 46:
                    return Read((global::SSJJ.Data.KillPlayerInfoData)value, source);
                case 47:
                    return Read((global::SSJJ.Data.KingOfGunScoreData)value, source);
                case 48:
                    return Read((global::SSJJ.Data.KingOfGunShowWeaponListData)value, source);
                case 49:
                    return Read((global::SSJJ.Data.LastMvpData)value, source);
                case 50:
                    return Read((global::SSJJ.Data.LinkEntityData)value, source);
                case 51:
                    return Read((global::SSJJ.Data.LoginData)value, source);
                case 52:
                    return Read((global::SSJJ.Data.MechHumanLvUpData)value, source);
                case 53:
                    return Read((global::SSJJ.Data.MechWarriorChargeGiftData)value, source);
                case 54:
                    return ReadMechWarriorChargeGiftType(value, source);
                case 55:
                    return Read((global::SSJJ.Data.MechWarriorLvUpData)value, source);
                case 56:
                    return Read((global::SSJJ.Data.MechWarriorMaxScoreData)value, source);
                case 57:
                    return Read((global::SSJJ.Data.MechWarriorMessageData)value, source);
                case 58:
                    return ReadMechWarriorMessageType(value, source);
                case 59:
                    return Read((global::SSJJ.Data.MoveEntityData)value, source);
                case 60:
                    return Read((global::SSJJ.Data.ObserverInfoData)value, source);
                case 61:
                    return Read((global::SSJJ.Data.OneKillInfoData)value, source);
                case 62:
                    return Read((global::SSJJ.Data.OnGameinitData)value, source);
                case 63:
                    return Read((global::SSJJ.Data.PeekabooGetLikesData)value, source);
                case 64:
                    return Read((global::SSJJ.Data.PingListData)value, source);
                case 65:
                    return Read((global::SSJJ.Data.PlayerBagData)value, source);
                case 66:
                    return Read((global::SSJJ.Data.PlayerBagListData)value, source);
                case 67:
                    return Read((global::SSJJ.Data.PlayerEntityData)value, source);
                case 68:
                    return Read((global::SSJJ.Data.PlayerInfoData)value, source);
                case 69:
                    return Read((global::SSJJ.Data.PlayerLoginData)value, source);
                case 70:
                    return Read((global::SSJJ.Data.PlayerLogoutData)value, source);
                case 71:
                    return Read((global::SSJJ.Data.PlayerPartEntityData)value, source);
                case 72:
                    return Read((global::SSJJ.Data.PlayerPingData)value, source);
                case 73:
                    return Read((global::SSJJ.Data.PlayerSkillAdditionalData)value, source);
                case 74:
                    return Read((global::SSJJ.Data.ProgressData)value, source);
                case 75:
                    return ReadProgressType(value, source);
                case 76:
                    return Read((global::SSJJ.Data.PveMessageData)value, source);
                case 77:
                    return Read((global::SSJJ.Data.PveMode)value, source);
                case 78:
                    return Read((global::SSJJ.Data.PveTowerEntityData)value, source);
                case 79:
                    return Read((global::SSJJ.Data.PvpMode)value, source);
                case 80:
                    return Read((global::SSJJ.Data.RecreationGroupMessageData)value, source);
                case 81:
                    return ReadRecreationGroupMessageType(value, source);
                case 82:
                    return Read((global::SSJJ.Data.ResetYawData)value, source);
                case 83:
                    return Read((global::SSJJ.Data.RobChickenData)value, source);
                case 84:
                    return ReadRobChickenMessageType(value, source);
                case 85:
                    return Read((global::SSJJ.Data.RoomData)value, source);
                case 86:
                    return Read((global::SSJJ.Data.SceneBufEntityData)value, source);
                case 87:
                    return Read((global::SSJJ.Data.SceneWeaponEntityData)value, source);
                case 88:
                    return Read((global::SSJJ.Data.ShowDamageEventEntityData)value, source);
                case 89:
                    return ReadShowHpType(value, source);
                case 90:
                    return Read((global::SSJJ.Data.SkillData)value, source);
                case 91:
                    return Read((global::SSJJ.Data.SkillInfoData)value, source);
                case 92:
                    return Read((global::SSJJ.Data.SkillListData)value, source);
                case 93:
                    return Read((global::SSJJ.Data.SkillTreeData)value, source);
                case 94:
                    return Read((global::SSJJ.Data.SkillTreeListData)value, source);
                case 95:
                    return Read((global::SSJJ.Data.SnapshotData)value, source);
                case 96:
                    return Read((global::SSJJ.Data.StringData)value, source);
                case 97:
                    return Read((global::SSJJ.Data.StrongholdData)value, source);
                case 98:
                    return Read((global::SSJJ.Data.StudioSkillNameData)value, source);
                case 99:
                    return Read((global::SSJJ.Data.TacticsSoundData)value, source);
                case 100:
                    return Read((global::SSJJ.Data.TcpConnectionIDData)value, source);
                case 101:
                    return Read((global::SSJJ.Data.TestLoginData)value, source);
                case 102:
                    return Read((global::SSJJ.Data.TimeData)value, source);
                case 103:
                    return ReadTowerDefenseMessageType(value, source);
                case 104:
                    return Read((global::SSJJ.Data.TowerEventEntityData)value, source);
                case 105:
                    return Read((global::SSJJ.Data.UdpConnectionIDData)value, source);
                case 106:
                    // Keys 106 to 108 reach the three Read overloads defined at the top of this
                    // class. Each returns a non-null instance, even for an empty message.
                    return Read((global::SSJJ.Data.UpdateMpData)value, source);
                case 107:
                    return Read((global::SSJJ.Data.UpdatePlayerFriendlyData)value, source);
                case 108:
                    return Read((global::SSJJ.Data.Vector3DData)value, source);
                default:
                    // Null here means the key has no case in this model, which is different from
                    // an empty message for a known key.
                    return null;
            }
        }
        /// <summary>
        /// Reads into the supplied value when there is one, and otherwise into
        /// default(BigHeadMessageType). Handling null before the cast avoids unboxing null, which
        /// throws NullReferenceException when the target is a value type. The result is boxed back
        /// to object for Deserialize.
        /// </summary>
        internal static object ReadBigHeadMessageType(object value, ProtoBuf.ProtoReader source)
        {
            if (value != null) return Read((global::SSJJ.Data.BigHeadMessageType)value, source);
            return Read(default(global::SSJJ.Data.BigHeadMessageType), source);
        }
        /// <summary>
        /// Same null-or-cast choice as the other helpers, here for BioMessageType and used by
        /// Deserialize for key 13.
        /// </summary>
        internal static object ReadBioMessageType(object value, ProtoBuf.ProtoReader source)
        {
            if (value != null) return Read((global::SSJJ.Data.BioMessageType)value, source);
            return Read(default(global::SSJJ.Data.BioMessageType), source);
        }
        /// <summary>
        /// Used for key 26. A null value is read into default(C4MessageType) instead of being cast.
        /// </summary>
        internal static object ReadC4MessageType(object value, ProtoBuf.ProtoReader source)
        {
            if (value != null) return Read((global::SSJJ.Data.C4MessageType)value, source);
            return Read(default(global::SSJJ.Data.C4MessageType), source);
        }
        /// <summary>
        /// Handles key 32. A non-null value is cast and passed on, and a null value starts from the
        /// type's default.
        /// </summary>
        internal static object ReadDeathMatchMessageType(object value, ProtoBuf.ProtoReader source)
        {
            if (value != null) return Read((global::SSJJ.Data.DeathMatchMessageType)value, source);
            return Read(default(global::SSJJ.Data.DeathMatchMessageType), source);
        }
        /// <summary>
        /// Handles key 35 with the same null check before the cast.
        /// </summary>
        internal static object ReadFinalBioMessageType(object value, ProtoBuf.ProtoReader source)
        {
            if (value != null) return Read((global::SSJJ.Data.FinalBioMessageType)value, source);
            return Read(default(global::SSJJ.Data.FinalBioMessageType), source);
        }
        /// <summary>
        /// Handles key 41. The chosen starting value is passed to Read, and whatever Read returns
        /// is boxed as the result.
        /// </summary>
        internal static object ReadGroupKingOfGunMessageType(object value, ProtoBuf.ProtoReader source)
        {
            if (value != null) return Read((global::SSJJ.Data.GroupKingOfGunMessageType)value, source);
            return Read(default(global::SSJJ.Data.GroupKingOfGunMessageType), source);
        }
        /// <summary>
        /// Handles key 54, substituting default(MechWarriorChargeGiftType) for a null value.
        /// </summary>
        internal static object ReadMechWarriorChargeGiftType(object value, ProtoBuf.ProtoReader source)
        {
            if (value != null) return Read((global::SSJJ.Data.MechWarriorChargeGiftType)value, source);
            return Read(default(global::SSJJ.Data.MechWarriorChargeGiftType), source);
        }
        /// <summary>
        /// Handles key 58 in the same way as the other message-type helpers.
        /// </summary>
        internal static object ReadMechWarriorMessageType(object value, ProtoBuf.ProtoReader source)
        {
            if (value != null) return Read((global::SSJJ.Data.MechWarriorMessageType)value, source);
            return Read(default(global::SSJJ.Data.MechWarriorMessageType), source);
        }
        /// <summary>
        /// Handles key 75. ProgressType gets a helper, while ProgressData at key 74 is cast
        /// directly.
        /// </summary>
        internal static object ReadProgressType(object value, ProtoBuf.ProtoReader source)
        {
            if (value != null) return Read((global::SSJJ.Data.ProgressType)value, source);
            return Read(default(global::SSJJ.Data.ProgressType), source);
        }
        /// <summary>
        /// Handles key 81, choosing between the supplied value and the type's default.
        /// </summary>
        internal static object ReadRecreationGroupMessageType(object value, ProtoBuf.ProtoReader source)
        {
            if (value != null) return Read((global::SSJJ.Data.RecreationGroupMessageType)value, source);
            return Read(default(global::SSJJ.Data.RecreationGroupMessageType), source);
        }
        /// <summary>
        /// Handles key 84. RobChickenData at key 83 is cast directly instead.
        /// </summary>
        internal static object ReadRobChickenMessageType(object value, ProtoBuf.ProtoReader source)
        {
            if (value != null) return Read((global::SSJJ.Data.RobChickenMessageType)value, source);
            return Read(default(global::SSJJ.Data.RobChickenMessageType), source);
        }
        /// <summary>
        /// Handles key 89 with a default ShowHpType when no value is supplied.
        /// </summary>
        internal static object ReadShowHpType(object value, ProtoBuf.ProtoReader source)
        {
            if (value != null) return Read((global::SSJJ.Data.ShowHpType)value, source);
            return Read(default(global::SSJJ.Data.ShowHpType), source);
        }
        /// <summary>
        /// Handles key 103. It is the last helper, and it follows the same null-then-cast order as
        /// the others.
        /// </summary>
        internal static object ReadTowerDefenseMessageType(object value, ProtoBuf.ProtoReader source)
        {
            if (value != null) return Read((global::SSJJ.Data.TowerDefenseMessageType)value, source);
            return Read(default(global::SSJJ.Data.TowerDefenseMessageType), source);
        }
        /// <summary>
        /// Runs once, before the class is first used, and fills knownTypes with 109 entries keyed 0
        /// to 108. The capacity 109 equals the number of entries, so the dictionary does not grow
        /// during setup. Add throws ArgumentException for a duplicate type. That would fail type
        /// initialization, so every later use of the class would throw TypeInitializationException.
        /// </summary>
        static ProtobufSerializer()
        {
            knownTypes = new System.Collections.Generic.Dictionary<global::System.Type,int>(109);
            // Keys must be unique and must match the case labels in Serialize and Deserialize,
            // although the dictionary itself checks only that each type is unique. Adding a type
            // means adding an entry here, a case in both switches, and a Write and Read overload.
            knownTypes.Add(typeof(global::SSJJ.Data.AchievementData), 0);
            knownTypes.Add(typeof(global::SSJJ.Data.AddExpData), 1);
            knownTypes.Add(typeof(global::SSJJ.Data.AKHeroRecord), 2);
            knownTypes.Add(typeof(global::SSJJ.Data.AllKillInfoData), 3);
            knownTypes.Add(typeof(global::SSJJ.Data.APC), 4);
            knownTypes.Add(typeof(global::SSJJ.Data.BaseEventEntityData), 5);
            knownTypes.Add(typeof(global::SSJJ.Data.BaseWeaponData), 6);
            knownTypes.Add(typeof(global::SSJJ.Data.BeingHitEventEntityData), 7);
            knownTypes.Add(typeof(global::SSJJ.Data.BigHeadMessageData), 8);
            // BigHeadMessageType gets key 9, the key that Deserialize sends through
            // ReadBigHeadMessageType.
            knownTypes.Add(typeof(global::SSJJ.Data.BigHeadMessageType), 9);
            knownTypes.Add(typeof(global::SSJJ.Data.BigHeadProgressData), 10);
            knownTypes.Add(typeof(global::SSJJ.Data.BiochemicalBestData), 11);
            knownTypes.Add(typeof(global::SSJJ.Data.BioMessageData), 12);
            knownTypes.Add(typeof(global::SSJJ.Data.BioMessageType), 13);
            knownTypes.Add(typeof(global::SSJJ.Data.BioMode), 14);
            knownTypes.Add(typeof(global::SSJJ.Data.BladeStrongholdMessageData), 15);
            knownTypes.Add(typeof(global::SSJJ.Data.BroadcastScoreData), 16);
            knownTypes.Add(typeof(global::SSJJ.Data.BulletHitWallEventEntityData), 17);
            knownTypes.Add(typeof(global::SSJJ.Data.BulletRailEventEntityData), 18);
            knownTypes.Add(typeof(global::SSJJ.Data.BuyArea), 19);
            knownTypes.Add(typeof(global::SSJJ.Data.BuyAreaListData), 20);
            knownTypes.Add(typeof(global::SSJJ.Data.BuyIndexData), 21);
            knownTypes.Add(typeof(global::SSJJ.Data.BuyItemData), 22);
            knownTypes.Add(typeof(global::SSJJ.Data.BuyItemListData), 23);
            knownTypes.Add(typeof(global::SSJJ.Data.C4ActiveData), 24);
            knownTypes.Add(typeof(global::SSJJ.Data.C4MessageData), 25);
            knownTypes.Add(typeof(global::SSJJ.Data.C4MessageType), 26);
            knownTypes.Add(typeof(global::SSJJ.Data.CallBackLoginData), 27);
            knownTypes.Add(typeof(global::SSJJ.Data.CrystalDropData), 28);
            knownTypes.Add(typeof(global::SSJJ.Data.DamageCountData), 29);
            knownTypes.Add(typeof(global::SSJJ.Data.DamageData), 30);
            knownTypes.Add(typeof(global::SSJJ.Data.DeathMatchMessageData), 31);
            knownTypes.Add(typeof(global::SSJJ.Data.DeathMatchMessageType), 32);
            knownTypes.Add(typeof(global::SSJJ.Data.ExpData), 33);
            knownTypes.Add(typeof(global::SSJJ.Data.FinalBioMessageData), 34);
            knownTypes.Add(typeof(global::SSJJ.Data.FinalBioMessageType), 35);
            knownTypes.Add(typeof(global::SSJJ.Data.FlashEventEntityData), 36);
            knownTypes.Add(typeof(global::SSJJ.Data.GameMessageData), 37);
            knownTypes.Add(typeof(global::SSJJ.Data.GameServerSetupData), 38);
            knownTypes.Add(typeof(global::SSJJ.Data.GrenadeExplosionEventEntityData), 39);
            knownTypes.Add(typeof(global::SSJJ.Data.GroupKingOfGunMessageData), 40);
            knownTypes.Add(typeof(global::SSJJ.Data.GroupKingOfGunMessageType), 41);
            knownTypes.Add(typeof(global::SSJJ.Data.GroupKingOfGunScoreData), 42);
            knownTypes.Add(typeof(global::SSJJ.Data.HitPlayerInfoData), 43);
            knownTypes.Add(typeof(global::SSJJ.Data.HpTypeData), 44);
            knownTypes.Add(typeof(global::SSJJ.Data.IntData), 45);
            knownTypes.Add(typeof(global::SSJJ.Data.KillPlayerInfoData), 46);
            knownTypes.Add(typeof(global::SSJJ.Data.KingOfGunScoreData), 47);
            knownTypes.Add(typeof(global::SSJJ.Data.KingOfGunShowWeaponListData), 48);
            knownTypes.Add(typeof(global::SSJJ.Data.LastMvpData), 49);
            knownTypes.Add(typeof(global::SSJJ.Data.LinkEntityData), 50);
            knownTypes.Add(typeof(global::SSJJ.Data.LoginData), 51);
            knownTypes.Add(typeof(global::SSJJ.Data.MechHumanLvUpData), 52);
            knownTypes.Add(typeof(global::SSJJ.Data.MechWarriorChargeGiftData), 53);
            knownTypes.Add(typeof(global::SSJJ.Data.MechWarriorChargeGiftType), 54);
            knownTypes.Add(typeof(global::SSJJ.Data.MechWarriorLvUpData), 55);
            knownTypes.Add(typeof(global::SSJJ.Data.MechWarriorMaxScoreData), 56);
            knownTypes.Add(typeof(global::SSJJ.Data.MechWarriorMessageData), 57);
            knownTypes.Add(typeof(global::SSJJ.Data.MechWarriorMessageType), 58);
            knownTypes.Add(typeof(global::SSJJ.Data.MoveEntityData), 59);
            knownTypes.Add(typeof(global::SSJJ.Data.ObserverInfoData), 60);
            knownTypes.Add(typeof(global::SSJJ.Data.OneKillInfoData), 61);
            knownTypes.Add(typeof(global::SSJJ.Data.OnGameinitData), 62);
            knownTypes.Add(typeof(global::SSJJ.Data.PeekabooGetLikesData), 63);
            knownTypes.Add(typeof(global::SSJJ.Data.PingListData), 64);
            knownTypes.Add(typeof(global::SSJJ.Data.PlayerBagData), 65);
            knownTypes.Add(typeof(global::SSJJ.Data.PlayerBagListData), 66);
            knownTypes.Add(typeof(global::SSJJ.Data.PlayerEntityData), 67);
            knownTypes.Add(typeof(global::SSJJ.Data.PlayerInfoData), 68);
            knownTypes.Add(typeof(global::SSJJ.Data.PlayerLoginData), 69);
            knownTypes.Add(typeof(global::SSJJ.Data.PlayerLogoutData), 70);
            knownTypes.Add(typeof(global::SSJJ.Data.PlayerPartEntityData), 71);
            knownTypes.Add(typeof(global::SSJJ.Data.PlayerPingData), 72);
            knownTypes.Add(typeof(global::SSJJ.Data.PlayerSkillAdditionalData), 73);
            knownTypes.Add(typeof(global::SSJJ.Data.ProgressData), 74);
            knownTypes.Add(typeof(global::SSJJ.Data.ProgressType), 75);
            knownTypes.Add(typeof(global::SSJJ.Data.PveMessageData), 76);
            knownTypes.Add(typeof(global::SSJJ.Data.PveMode), 77);
            knownTypes.Add(typeof(global::SSJJ.Data.PveTowerEntityData), 78);
            knownTypes.Add(typeof(global::SSJJ.Data.PvpMode), 79);
            knownTypes.Add(typeof(global::SSJJ.Data.RecreationGroupMessageData), 80);
            knownTypes.Add(typeof(global::SSJJ.Data.RecreationGroupMessageType), 81);
            knownTypes.Add(typeof(global::SSJJ.Data.ResetYawData), 82);
            knownTypes.Add(typeof(global::SSJJ.Data.RobChickenData), 83);
            knownTypes.Add(typeof(global::SSJJ.Data.RobChickenMessageType), 84);
            knownTypes.Add(typeof(global::SSJJ.Data.RoomData), 85);
            knownTypes.Add(typeof(global::SSJJ.Data.SceneBufEntityData), 86);
            knownTypes.Add(typeof(global::SSJJ.Data.SceneWeaponEntityData), 87);
            knownTypes.Add(typeof(global::SSJJ.Data.ShowDamageEventEntityData), 88);
            knownTypes.Add(typeof(global::SSJJ.Data.ShowHpType), 89);
            knownTypes.Add(typeof(global::SSJJ.Data.SkillData), 90);
            knownTypes.Add(typeof(global::SSJJ.Data.SkillInfoData), 91);
            knownTypes.Add(typeof(global::SSJJ.Data.SkillListData), 92);
            knownTypes.Add(typeof(global::SSJJ.Data.SkillTreeData), 93);
            knownTypes.Add(typeof(global::SSJJ.Data.SkillTreeListData), 94);
            knownTypes.Add(typeof(global::SSJJ.Data.SnapshotData), 95);
            knownTypes.Add(typeof(global::SSJJ.Data.StringData), 96);
            knownTypes.Add(typeof(global::SSJJ.Data.StrongholdData), 97);
            knownTypes.Add(typeof(global::SSJJ.Data.StudioSkillNameData), 98);
            knownTypes.Add(typeof(global::SSJJ.Data.TacticsSoundData), 99);
            knownTypes.Add(typeof(global::SSJJ.Data.TcpConnectionIDData), 100);
            knownTypes.Add(typeof(global::SSJJ.Data.TestLoginData), 101);
            knownTypes.Add(typeof(global::SSJJ.Data.TimeData), 102);
            knownTypes.Add(typeof(global::SSJJ.Data.TowerDefenseMessageType), 103);
            knownTypes.Add(typeof(global::SSJJ.Data.TowerEventEntityData), 104);
            knownTypes.Add(typeof(global::SSJJ.Data.UdpConnectionIDData), 105);
            // Keys 106 to 108 belong to the three types whose Write and Read overloads appear at
            // the top of this class. Their numbers must stay in line with cases 106 to 108 in both
            // switches.
            knownTypes.Add(typeof(global::SSJJ.Data.UpdateMpData), 106);
            knownTypes.Add(typeof(global::SSJJ.Data.UpdatePlayerFriendlyData), 107);
            // The last key, 108, is one less than the initial capacity. Any new entry would take
            // 109 and make the dictionary grow past its initial size.
            knownTypes.Add(typeof(global::SSJJ.Data.Vector3DData), 108);
        }
    }
}
