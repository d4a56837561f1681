/*
 * Rebuilds a PlayerEntityData object from a protobuf-net reader, one tagged field at a time, as
 * one part of a serializer model class split over several files. Read walks the stream's field
 * headers and uses a switch to map each known field number to one property, and for most of them
 * it also sets a matching Specified property. The object is created lazily and registered with the
 * reader, and an instance passed in is filled in place rather than replaced. Nested Velocity data
 * goes through a sibling Read overload for Vector3DData, and unknown field numbers are kept as
 * extension data.
 */
using System;
using QUASATOR = SSJJ;
namespace SSJJ.Data {
    using global::System;
    using global::System.Collections.Generic;
    using global::ProtoBuf;
    using global::ProtoBuf.Meta;
    public sealed partial class ProtobufSerializer : ProtoBuf.Meta.TypeModel {
        /// <summary>
        /// Reads the fields of the current message into obj and returns it. When obj is null, a new
        /// PlayerEntityData is created, either at the first field or at the end for an empty
        /// message. Fields that are absent from the stream keep whatever value obj already held, so
        /// a caller passing an existing instance gets an update, not a reset. A null argument is
        /// never changed in place, so the caller must use the return value.
        /// </summary>
        private static global::SSJJ.Data.PlayerEntityData Read(global::SSJJ.Data.PlayerEntityData obj, ProtoBuf.ProtoReader source) {
            // Holds the tag of the current field; zero or below means this message has no more
            // fields.
            int fieldNumber;
            // ReadFieldHeader also records the wire type that the next ReadInt32, ReadSingle or
            // ReadString call relies on, so each case must consume exactly one value before the
            // next header is read. It returns zero at the end of the stream or at the end of an
            // enclosing sub-item, and that ends the loop.
            while ((fieldNumber = source.ReadFieldHeader()) > 0) {
                // Field numbers are not contiguous. Numbers such as 11, 18, 21 to 100, 130 and 155
                // have no case and fall into the default branch. Fields may arrive in any order,
                // and when a scalar field appears twice the later value wins.
                switch (fieldNumber)
                {
                    case 1: // Id
                        // Each case repeats this lazy creation so the instance exists before its
                        // first property is set. NoteObject hands the new object to the reader,
                        // which protobuf-net uses for its object-reference tracking.
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { int val = source.ReadInt32(); obj.Id = val; }
                        // continue goes straight back to the header loop; nothing after the switch
                        // runs for each field.
                        continue;
                    // Unlike Id, EType and most later fields pair the value with a Specified flag.
                    // The flag marks the property as received, so a sent zero or false can be told
                    // apart from a field that never arrived.
                    case 2: // EType
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { int val = source.ReadInt32(); obj.EType = val; }
                        obj.ETypeSpecified = true;
                        continue;
                    // Float fields use ReadSingle, which decodes the value according to the wire
                    // type captured with the header.
                    case 3: // X
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { float val = source.ReadSingle(); obj.X = val; }
                        obj.XSpecified = true;
                        continue;
                    case 4: // Y
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { float val = source.ReadSingle(); obj.Y = val; }
                        obj.YSpecified = true;
                        continue;
                    case 5: // Z
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { float val = source.ReadSingle(); obj.Z = val; }
                        obj.ZSpecified = true;
                        continue;
                    // ReadInt32 accepts whichever integer encoding the header announced, so time,
                    // sequence and count fields all share this one call.
                    case 6: // ClientTime
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { int val = source.ReadInt32(); obj.ClientTime = val; }
                        obj.ClientTimeSpecified = true;
                        continue;
                    case 7: // CmdSequence
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { int val = source.ReadInt32(); obj.CmdSequence = val; }
                        obj.CmdSequenceSpecified = true;
                        continue;
                    case 8: // ViewYaw
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { float val = source.ReadSingle(); obj.ViewYaw = val; }
                        obj.ViewYawSpecified = true;
                        continue;
                    case 9: // ViewPitch
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { float val = source.ReadSingle(); obj.ViewPitch = val; }
                        obj.ViewPitchSpecified = true;
                        continue;
                    case 10: // MoveYaw
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { float val = source.ReadSingle(); obj.MoveYaw = val; }
                        obj.MoveYawSpecified = true;
                        continue;
                    // There is no case for field 11 between MoveYaw and LegsAnim. A message that
                    // carries it goes to the default branch, and its value is kept only as
                    // extension data.
                    case 12: // LegsAnim
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { int val = source.ReadInt32(); obj.LegsAnim = val; }
                        obj.LegsAnimSpecified = true;
                        continue;
                    case 13: // TorsoAnim
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { int val = source.ReadInt32(); obj.TorsoAnim = val; }
                        obj.TorsoAnimSpecified = true;
                        continue;
                    case 14: // ViewAnim
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { int val = source.ReadInt32(); obj.ViewAnim = val; }
                        obj.ViewAnimSpecified = true;
                        continue;
                    case 15: // RenderTime
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { int val = source.ReadInt32(); obj.RenderTime = val; }
                        obj.RenderTimeSpecified = true;
                        continue;
                    // CharacterId is the only 64-bit integer in this message. ReadInt64 keeps
                    // values beyond the int range intact, where ReadInt32 would not.
                    case 16: // CharacterId
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { long val = source.ReadInt64(); obj.CharacterId = val; }
                        obj.CharacterIdSpecified = true;
                        continue;
                    case 17: // LeftViewAnim
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { int val = source.ReadInt32(); obj.LeftViewAnim = val; }
                        obj.LeftViewAnimSpecified = true;
                        continue;
                    // Field 18 has no case either, just like 11.
                    case 19: // LeftViewAnimationTimer
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { int val = source.ReadInt32(); obj.LeftViewAnimationTimer = val; }
                        obj.LeftViewAnimationTimerSpecified = true;
                        continue;
                    case 20: // OtherHeadEnlarge
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { float val = source.ReadSingle(); obj.OtherHeadEnlarge = val; }
                        obj.OtherHeadEnlargeSpecified = true;
                        continue;
                    // String cases assign only a non-null result, so a null from the reader leaves
                    // the previous PlayerName in place. PlayerNameSpecified is still set either
                    // way, because it sits outside the braces.
                    case 101: // PlayerName
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { string val = source.ReadString(); if (val != null) obj.PlayerName = val; 
                        }obj.PlayerNameSpecified = true;
                        continue;
                    case 102: // Career
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { string val = source.ReadString(); if (val != null) obj.Career = val; 
                        }obj.CareerSpecified = true;
                        continue;
                    case 103: // InvincibleTime
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { int val = source.ReadInt32(); obj.InvincibleTime = val; }
                        obj.InvincibleTimeSpecified = true;
                        continue;
                    case 104: // CurrentWeapon
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { int val = source.ReadInt32(); obj.CurrentWeapon = val; }
                        obj.CurrentWeaponSpecified = true;
                        continue;
                    // Same null-guarded string pattern as PlayerName: the Specified flag is set
                    // even when the assignment is skipped.
                    case 105: // CurrentWeaponName
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { string val = source.ReadString(); if (val != null) obj.CurrentWeaponName = val; 
                        }obj.CurrentWeaponNameSpecified = true;
                        continue;
                    case 106: // CurrentHandName
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { string val = source.ReadString(); if (val != null) obj.CurrentHandName = val; 
                        }obj.CurrentHandNameSpecified = true;
                        continue;
                    case 107: // Fov
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { int val = source.ReadInt32(); obj.Fov = val; }
                        obj.FovSpecified = true;
                        continue;
                    case 108: // LastFov
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { int val = source.ReadInt32(); obj.LastFov = val; }
                        obj.LastFovSpecified = true;
                        continue;
                    // Boolean fields use ReadBoolean. A received false still sets
                    // ResumeZoomSpecified, and that flag is what separates it from an absent
                    // field.
                    case 109: // ResumeZoom
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { bool val = source.ReadBoolean(); obj.ResumeZoom = val; }
                        obj.ResumeZoomSpecified = true;
                        continue;
                    // The timer fields 118 to 120 sit beside gaps at 110 to 117 and at 121 and
                    // 122, which go to the default branch.
                    case 118: // LegsAnimationTimer
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { int val = source.ReadInt32(); obj.LegsAnimationTimer = val; }
                        obj.LegsAnimationTimerSpecified = true;
                        continue;
                    case 119: // TorsoAnimationTimer
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { int val = source.ReadInt32(); obj.TorsoAnimationTimer = val; }
                        obj.TorsoAnimationTimerSpecified = true;
                        continue;
                    case 120: // ViewAnimationTimer
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { int val = source.ReadInt32(); obj.ViewAnimationTimer = val; }
                        obj.ViewAnimationTimerSpecified = true;
                        continue;
                    // IsDead and DeadTimer are separate cases and nothing here links them, so a
                    // message may carry either one alone.
                    case 123: // IsDead
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { bool val = source.ReadBoolean(); obj.IsDead = val; }
                        obj.IsDeadSpecified = true;
                        continue;
                    case 124: // DeadTimer
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { int val = source.ReadInt32(); obj.DeadTimer = val; }
                        obj.DeadTimerSpecified = true;
                        continue;
                    case 125: // Moving
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { bool val = source.ReadBoolean(); obj.Moving = val; }
                        obj.MovingSpecified = true;
                        continue;
                    // Events is a repeated int field and has no Specified flag. The wire type
                    // shows whether the sender packed the values or wrote one header per element,
                    // and both forms are accepted.
                    case 126: // Events
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { var reference = obj.Events ?? new List<int>();
                            // A length-delimited wire type means the packed form: one header, then
                            // a byte length, then back-to-back varints. For example, the values 3
                            // and 7 arrive as a length of 2 followed by the bytes 03 and 07.
                            if (source.WireType == ProtoBuf.WireType.String)
                            {
                                // StartSubItem limits the reader to the packed block's length and
                                // returns a token that EndSubItem needs. HasSubValue stays true
                                // while bytes of that block remain, so the loop stops exactly at
                                // the block's end.
                                var tmpToken = ProtoBuf.ProtoReader.StartSubItem(source);
                                while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source)) reference.Add(source.ReadInt32());
                                ProtoBuf.ProtoReader.EndSubItem(tmpToken, source);
                            }
                            else
                            {
                                // This is the unpacked form, where every element has its own
                                // header with field number 126. The first value belongs to the
                                // header already read.
                                int listField = source.FieldNumber;
                                // TryReadFieldHeader consumes the next header only if it again
                                // carries listField. For headers 126, 126, 127, two ints are
                                // appended and 127 is left for the outer loop to read as Hp.
                                do { reference.Add(source.ReadInt32()); } while (source.TryReadFieldHeader(listField));
                            } }
                        continue;
                    case 127: // Hp
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { int val = source.ReadInt32(); obj.Hp = val; }
                        obj.HpSpecified = true;
                        continue;
                    // Velocity is a nested message. Its bytes are bracketed by StartSubItem and
                    // EndSubItem, and the current Velocity is handed to the Vector3DData overload
                    // of Read, whose result is taken back.
                    case 128: // Velocity
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { global::SSJJ.Data.Vector3DData sub = obj.Velocity; var tmpToken = ProtoBuf.ProtoReader.StartSubItem(source); sub = Read(sub, source); ProtoBuf.ProtoReader.EndSubItem(tmpToken, source); global::SSJJ.Data.Vector3DData val = sub;
                            // Only a non-null result replaces Velocity, and this property has no
                            // Specified flag.
                            if ((object)val != null) obj.Velocity = val; }
                        continue;
                    case 129: // GroundEntityNum
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { int val = source.ReadInt32(); obj.GroundEntityNum = val; }
                        obj.GroundEntityNumSpecified = true;
                        continue;
                    case 131: // OnGround
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { bool val = source.ReadBoolean(); obj.OnGround = val; }
                        obj.OnGroundSpecified = true;
                        continue;
                    case 132: // BeingHit
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { bool val = source.ReadBoolean(); obj.BeingHit = val; }
                        obj.BeingHitSpecified = true;
                        continue;
                    case 133: // BeingHitTime
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { int val = source.ReadInt32(); obj.BeingHitTime = val; }
                        obj.BeingHitTimeSpecified = true;
                        continue;
                    // The remaining scalar cases up to 169 follow the same steps: create if
                    // needed, read, assign, then set the flag.
                    case 134: // PunchYaw
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { float val = source.ReadSingle(); obj.PunchYaw = val; }
                        obj.PunchYawSpecified = true;
                        continue;
                    case 135: // PunchPitch
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { float val = source.ReadSingle(); obj.PunchPitch = val; }
                        obj.PunchPitchSpecified = true;
                        continue;
                    case 136: // PunchRoll
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { float val = source.ReadSingle(); obj.PunchRoll = val; }
                        obj.PunchRollSpecified = true;
                        continue;
                    case 137: // ViewHeight
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { float val = source.ReadSingle(); obj.ViewHeight = val; }
                        obj.ViewHeightSpecified = true;
                        continue;
                    case 138: // Team
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { int val = source.ReadInt32(); obj.Team = val; }
                        obj.TeamSpecified = true;
                        continue;
                    case 139: // DuckState
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { int val = source.ReadInt32(); obj.DuckState = val; }
                        obj.DuckStateSpecified = true;
                        continue;
                    case 140: // DuckTime
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { int val = source.ReadInt32(); obj.DuckTime = val; }
                        obj.DuckTimeSpecified = true;
                        continue;
                    case 141: // Stamina
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { float val = source.ReadSingle(); obj.Stamina = val; }
                        obj.StaminaSpecified = true;
                        continue;
                    case 142: // TorsoAnimStartTime
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { int val = source.ReadInt32(); obj.TorsoAnimStartTime = val; }
                        obj.TorsoAnimStartTimeSpecified = true;
                        continue;
                    case 143: // LegsSpeedAnimTime
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { int val = source.ReadInt32(); obj.LegsSpeedAnimTime = val; }
                        obj.LegsSpeedAnimTimeSpecified = true;
                        continue;
                    case 144: // CurrentBagId
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { int val = source.ReadInt32(); obj.CurrentBagId = val; }
                        obj.CurrentBagIdSpecified = true;
                        continue;
                    case 145: // CanChangeBag
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { bool val = source.ReadBoolean(); obj.CanChangeBag = val; }
                        obj.CanChangeBagSpecified = true;
                        continue;
                    case 146: // DecayTime
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { int val = source.ReadInt32(); obj.DecayTime = val; }
                        obj.DecayTimeSpecified = true;
                        continue;
                    case 147: // HasC4
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { bool val = source.ReadBoolean(); obj.HasC4 = val; }
                        obj.HasC4Specified = true;
                        continue;
                    // Field numbers 148 and 149 fall between these cases and go to the default
                    // branch.
                    case 150: // PlayerStateFlag
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { int val = source.ReadInt32(); obj.PlayerStateFlag = val; }
                        obj.PlayerStateFlagSpecified = true;
                        continue;
                    case 151: // Velocity2D
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { int val = source.ReadInt32(); obj.Velocity2D = val; }
                        obj.Velocity2DSpecified = true;
                        continue;
                    case 152: // ArmorHead
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { bool val = source.ReadBoolean(); obj.ArmorHead = val; }
                        obj.ArmorHeadSpecified = true;
                        continue;
                    case 153: // ArmorBody
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { bool val = source.ReadBoolean(); obj.ArmorBody = val; }
                        obj.ArmorBodySpecified = true;
                        continue;
                    case 154: // C4Flag
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { bool val = source.ReadBoolean(); obj.C4Flag = val; }
                        obj.C4FlagSpecified = true;
                        continue;
                    // Field 155 has no case and reaches the default branch.
                    case 156: // MaxHp
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { int val = source.ReadInt32(); obj.MaxHp = val; }
                        obj.MaxHpSpecified = true;
                        continue;
                    case 157: // BiochemicalSerum
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { bool val = source.ReadBoolean(); obj.BiochemicalSerum = val; }
                        obj.BiochemicalSerumSpecified = true;
                        continue;
                    case 158: // TeamId
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { int val = source.ReadInt32(); obj.TeamId = val; }
                        obj.TeamIdSpecified = true;
                        continue;
                    case 159: // BiochemicalMagazineFlag
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { bool val = source.ReadBoolean(); obj.BiochemicalMagazineFlag = val; }
                        obj.BiochemicalMagazineFlagSpecified = true;
                        continue;
                    // BackAccessory follows the null-guarded string pattern, with its flag set
                    // outside the braces.
                    case 160: // BackAccessory
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { string val = source.ReadString(); if (val != null) obj.BackAccessory = val; 
                        }obj.BackAccessorySpecified = true;
                        continue;
                    case 161: // CurrentWeaponIndex
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { int val = source.ReadInt32(); obj.CurrentWeaponIndex = val; }
                        obj.CurrentWeaponIndexSpecified = true;
                        continue;
                    case 162: // CanReliveTime
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { int val = source.ReadInt32(); obj.CanReliveTime = val; }
                        obj.CanReliveTimeSpecified = true;
                        continue;
                    case 163: // DetectorFlag
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { bool val = source.ReadBoolean(); obj.DetectorFlag = val; }
                        obj.DetectorFlagSpecified = true;
                        continue;
                    case 164: // HeadEnlarge
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { float val = source.ReadSingle(); obj.HeadEnlarge = val; }
                        obj.HeadEnlargeSpecified = true;
                        continue;
                    case 165: // Scale
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { float val = source.ReadSingle(); obj.Scale = val; }
                        obj.ScaleSpecified = true;
                        continue;
                    case 166: // IsBot
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { bool val = source.ReadBoolean(); obj.IsBot = val; }
                        obj.IsBotSpecified = true;
                        continue;
                    case 167: // IsFreeze
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { bool val = source.ReadBoolean(); obj.IsFreeze = val; }
                        obj.IsFreezeSpecified = true;
                        continue;
                    case 168: // CurrentWeaponSubType
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { int val = source.ReadInt32(); obj.CurrentWeaponSubType = val; }
                        obj.CurrentWeaponSubTypeSpecified = true;
                        continue;
                    // Field 169 is the highest number with its own case; any higher number goes to
                    // default.
                    case 169: // CurrentWeaponLevel
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        { int val = source.ReadInt32(); obj.CurrentWeaponLevel = val; }
                        obj.CurrentWeaponLevelSpecified = true;
                        continue;
                    // Unknown field numbers still get an instance created before anything is
                    // stored, because the extension data lives on obj.
                    default:
                        if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
                        // AppendExtensionData copies the unknown field's raw bytes into obj's
                        // extension store, which requires PlayerEntityData to implement
                        // protobuf-net's IExtensible. The field's data is kept on obj instead of
                        // being dropped.
                        source.AppendExtensionData(obj);
                        // break leaves only the switch, so the while loop moves on to the next
                        // header just as continue does.
                        break;
                }
            }
            // An empty message never enters a case, so the instance is created and registered here
            // instead. A caller passing null therefore always gets a non-null object back.
            if ((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PlayerEntityData(), source);
            // When obj came in non-null, this is the same instance, now updated with the fields
            // that were read.
            return obj;
        }
    }
}
