/*
 * Converts several game records (weapon state, hit events, notice messages, progress and
 * best-player data) to and from the protocol buffers wire format through protobuf-net's
 * ProtoReader and ProtoWriter, as part of a TypeModel-derived serializer. Each Read loops over
 * field headers, creates its target object lazily on the first field seen, registers it with the
 * reader, sets each value together with its matching Specified flag, and keeps unrecognised fields
 * as extension data. Each Write rejects subclasses, emits scalar fields only when their Specified
 * flag is set, in ascending field-number order, and finishes by appending the stored extension
 * data, so unknown fields survive a read-then-write round trip. Nested records go through
 * StartSubItem and EndSubItem around the overload for their own type, and the BigHeadMessageType
 * enum passes in either direction only for its declared members.
 */
using QUASATOR = SSJJ;
namespace SSJJ.Data {
  using ProtoBuf;

  public sealed partial class ProtobufSerializer : ProtoBuf.Meta.TypeModel {

    /// <summary>
    /// Reads one BaseWeaponData message from source. It merges into instance when one is passed in
    /// and builds a new object otherwise, so the caller must keep the returned reference rather
    /// than the argument.
    /// </summary>
    private static BaseWeaponData Read(BaseWeaponData instance, ProtoReader source) {
      // ReadFieldHeader returns 0 at the end of the current message or sub-item, which ends the
      // loop. Each positive result makes FieldNumber the number of the field that follows. Fields
      // may arrive in any order and may repeat, and for a repeated scalar the later value
      // overwrites the earlier one.
      while (source.ReadFieldHeader() > 0) {
        string value;
        switch (source.FieldNumber) {
          case 1: // Id
            // Every case repeats this check because any field can be the first one seen.
            // NoteObject registers the new object with the reader as soon as it exists, before any
            // of its members are filled.
            if (instance == null) {
              instance = new BaseWeaponData();
              ProtoReader.NoteObject(instance, source);
            }
            
            // Each value is paired with its Specified flag, which is what the Write side tests. A
            // field that arrives holding 0 is still marked specified and will be written back,
            // unlike a field that never appeared.
            instance.Id = source.ReadInt32();
            instance.IdSpecified = true;
            break;
          case 2: // WeaponName
            if (instance == null) {
              instance = new BaseWeaponData();
              ProtoReader.NoteObject(instance, source);
            }
            
            // A null from ReadString leaves any earlier WeaponName in place, but
            // WeaponNameSpecified is still set to true below.
            value = source.ReadString();
            if (value != null) {
              instance.WeaponName = value;
            }
            instance.WeaponNameSpecified = true;
            break;
          case 3: // NextAttackTimer
            if (instance == null) {
              instance = new BaseWeaponData();
              ProtoReader.NoteObject(instance, source);
            }
            
            // NextAttackTimer and NextSecondaryAttackTimer are read as unsigned 32-bit varints, so
            // values up to 4294967295 fit. The other counters in this record are signed Int32.
            instance.NextAttackTimer = source.ReadUInt32();
            instance.NextAttackTimerSpecified = true;
            break;
          case 4: // NextSecondaryAttackTimer
            if (instance == null) {
              instance = new BaseWeaponData();
              ProtoReader.NoteObject(instance, source);
            }
            
            instance.NextSecondaryAttackTimer = source.ReadUInt32();
            instance.NextSecondaryAttackTimerSpecified = true;
            break;
          case 5: // Clip
            if (instance == null) {
              instance = new BaseWeaponData();
              ProtoReader.NoteObject(instance, source);
            }
            
            instance.Clip = source.ReadInt32();
            instance.ClipSpecified = true;
            break;
          case 6: // CarryClip
            if (instance == null) {
              instance = new BaseWeaponData();
              ProtoReader.NoteObject(instance, source);
            }
            
            instance.CarryClip = source.ReadInt32();
            instance.CarryClipSpecified = true;
            break;
          case 7: // ShotsFired
            if (instance == null) {
              instance = new BaseWeaponData();
              ProtoReader.NoteObject(instance, source);
            }
            
            instance.ShotsFired = source.ReadInt32();
            instance.ShotsFiredSpecified = true;
            break;
          case 8: // DelayFire
            if (instance == null) {
              instance = new BaseWeaponData();
              ProtoReader.NoteObject(instance, source);
            }
            
            // Booleans travel as varints: 0 reads as false and 1 as true.
            instance.DelayFire = source.ReadBoolean();
            instance.DelayFireSpecified = true;
            break;
          case 9: // DecreaseShotsFired
            if (instance == null) {
              instance = new BaseWeaponData();
              ProtoReader.NoteObject(instance, source);
            }
            
            instance.DecreaseShotsFired = source.ReadInt32();
            instance.DecreaseShotsFiredSpecified = true;
            break;
          case 10: // Direction
            if (instance == null) {
              instance = new BaseWeaponData();
              ProtoReader.NoteObject(instance, source);
            }
            
            instance.Direction = source.ReadBoolean();
            instance.DirectionSpecified = true;
            break;
          case 11: // SpecialMode
            if (instance == null) {
              instance = new BaseWeaponData();
              ProtoReader.NoteObject(instance, source);
            }
            
            instance.SpecialMode = source.ReadBoolean();
            instance.SpecialModeSpecified = true;
            break;
          case 12: // Durable
            if (instance == null) {
              instance = new BaseWeaponData();
              ProtoReader.NoteObject(instance, source);
            }
            
            instance.Durable = source.ReadInt32();
            instance.DurableSpecified = true;
            break;
          case 13: // IsStartReload
            if (instance == null) {
              instance = new BaseWeaponData();
              ProtoReader.NoteObject(instance, source);
            }
            
            instance.IsStartReload = source.ReadBoolean();
            instance.IsStartReloadSpecified = true;
            break;
          case 14: // Clip2
            if (instance == null) {
              instance = new BaseWeaponData();
              ProtoReader.NoteObject(instance, source);
            }
            
            instance.Clip2 = source.ReadInt32();
            instance.Clip2Specified = true;
            break;
          case 15: // CarryClip2
            if (instance == null) {
              instance = new BaseWeaponData();
              ProtoReader.NoteObject(instance, source);
            }
            
            instance.CarryClip2 = source.ReadInt32();
            instance.CarryClip2Specified = true;
            break;
          case 16: // Power
            if (instance == null) {
              instance = new BaseWeaponData();
              ProtoReader.NoteObject(instance, source);
            }
            
            instance.Power = source.ReadInt32();
            instance.PowerSpecified = true;
            break;
          case 17: // MaxPower
            if (instance == null) {
              instance = new BaseWeaponData();
              ProtoReader.NoteObject(instance, source);
            }
            
            instance.MaxPower = source.ReadInt32();
            instance.MaxPowerSpecified = true;
            break;
          case 18: // AkHero
            if (instance == null) {
              instance = new BaseWeaponData();
              ProtoReader.NoteObject(instance, source);
            }
            
            {
              // The existing AkHero, if any, is handed to the nested Read, so a second occurrence
              // of field 18 merges into the same record instead of replacing it. StartSubItem
              // reads the length prefix and confines the nested Read to that many bytes.
              // EndSubItem returns the reader to the enclosing BaseWeaponData.
              global::SSJJ.Data.AKHeroRecord current = instance.AkHero;
              SubItemToken token = ProtoReader.StartSubItem(source);
              global::SSJJ.Data.AKHeroRecord read = Read(current, source);
              ProtoReader.EndSubItem(token, source);
              global::SSJJ.Data.AKHeroRecord val = read;
              // AkHero has no Specified flag; whether it is present is shown only by whether it is
              // null, so only a non-null result is stored.
              if (val != null)
                instance.AkHero = val;
            }
            break;
          case 19: // Kill
            if (instance == null) {
              instance = new BaseWeaponData();
              ProtoReader.NoteObject(instance, source);
            }
            
            instance.Kill = source.ReadInt32();
            instance.KillSpecified = true;
            break;
          case 20: // Level
            if (instance == null) {
              instance = new BaseWeaponData();
              ProtoReader.NoteObject(instance, source);
            }
            
            instance.Level = source.ReadInt32();
            instance.LevelSpecified = true;
            break;
          case 21: // Permanent
            if (instance == null) {
              instance = new BaseWeaponData();
              ProtoReader.NoteObject(instance, source);
            }
            
            instance.Permanent = source.ReadBoolean();
            instance.PermanentSpecified = true;
            break;
          case 22: // NotResetSpecialMode
            if (instance == null) {
              instance = new BaseWeaponData();
              ProtoReader.NoteObject(instance, source);
            }
            
            instance.NotResetSpecialMode = source.ReadBoolean();
            instance.NotResetSpecialModeSpecified = true;
            break;
          // Field numbers not handled above are copied into the instance's extension data rather
          // than skipped, so a later Write can emit them again unchanged.
          default:
            if (instance == null) {
              instance = new global::SSJJ.Data.BaseWeaponData();
              ProtoReader.NoteObject(instance, source);
            }
            
            source.AppendExtensionData(instance);
            break;
        }
      }
      // A message with zero fields still yields a fresh, registered object. When instance was
      // passed in non-null, that same object comes back, so this method never returns null.
      if (instance == null) {
        instance = new global::SSJJ.Data.BaseWeaponData();
        ProtoReader.NoteObject(instance, source);
      }
      return instance;
    }

    /// <summary>
    /// Writes a BeingHitEventEntityData as fields 1 to 11 in ascending order, followed by any
    /// extension data.
    /// </summary>
    private static void Write(BeingHitEventEntityData instance, ProtoWriter dest) {
      // Only the exact type is accepted. An instance of a derived class makes
      // ThrowUnexpectedSubtype throw rather than being written with this layout.
      if (instance.GetType() != typeof(BeingHitEventEntityData))
        ThrowUnexpectedSubtype(typeof(BeingHitEventEntityData), instance.GetType());
      
      {
        // BaseEventEntity is written only when non-null, as field 1 with wire type String
        // (length-delimited), which gives the header byte (1 << 3) | 2 = 10. StartSubItem and
        // EndSubItem bracket the nested Write so the sub-message is written with its length
        // prefix.
        global::SSJJ.Data.BaseEventEntityData baseEventEntity = instance.BaseEventEntity;
        if (baseEventEntity != null) {
          ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
          SubItemToken token = ProtoWriter.StartSubItem(baseEventEntity, dest);
          Write(baseEventEntity, dest);
          ProtoWriter.EndSubItem(token, dest);
        }
      }
      // Field 2 uses wire type Variant, which gives the header (2 << 3) | 0 = 16, followed by the
      // varint. A negative Int32 takes ten bytes because it is sign-extended to 64 bits.
      if (instance.ParentIdSpecified) {
        int parentId = instance.ParentId;
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
        ProtoWriter.WriteInt32(parentId, dest);
      }
      if (instance.IsKillSpecified) {
        bool isKill = instance.IsKill;
        ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
        ProtoWriter.WriteBoolean(isKill, dest);
      }
      if (instance.ShootIdSpecified) {
        int shootId = instance.ShootId;
        ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
        ProtoWriter.WriteInt32(shootId, dest);
      }
      if (instance.WeaponIdSpecified) {
        int weaponId = instance.WeaponId;
        ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
        ProtoWriter.WriteInt32(weaponId, dest);
      }
      if (instance.WeaponNameSpecified) {
        string weaponName = instance.WeaponName;
        // WeaponName needs both its flag and a non-null value. A specified but null name writes
        // nothing, so reading the output back gives WeaponNameSpecified false.
        if (weaponName != null) {
          ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
          ProtoWriter.WriteString(weaponName, dest);
        }
      }
      if (instance.DamageSpecified) {
        int damage = instance.Damage;
        ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest);
        ProtoWriter.WriteInt32(damage, dest);
      }
      if (instance.HitgroupSpecified) {
        int hitgroup = instance.Hitgroup;
        ProtoWriter.WriteFieldHeader(8, WireType.Variant, dest);
        ProtoWriter.WriteInt32(hitgroup, dest);
      }
      // Floats use Fixed32, which is always four bytes whatever the value. Field 9 gets the header
      // (9 << 3) | 5 = 77.
      if (instance.ShootEndPositionXSpecified) {
        float shootEndPositionX = instance.ShootEndPositionX;
        ProtoWriter.WriteFieldHeader(9, WireType.Fixed32, dest);
        ProtoWriter.WriteSingle(shootEndPositionX, dest);
      }
      if (instance.ShootEndPositionYSpecified) {
        float shootEndPositionY = instance.ShootEndPositionY;
        ProtoWriter.WriteFieldHeader(10, WireType.Fixed32, dest);
        ProtoWriter.WriteSingle(shootEndPositionY, dest);
      }
      if (instance.ShootEndPositionZSpecified) {
        float shootEndPositionZ = instance.ShootEndPositionZ;
        ProtoWriter.WriteFieldHeader(11, WireType.Fixed32, dest);
        ProtoWriter.WriteSingle(shootEndPositionZ, dest);
      }
      
      // Extension data captured by Read's default branch goes after field 11, whatever its
      // position was in the original input.
      ProtoWriter.AppendExtensionData(instance, dest);
    }

    /// <summary>
    /// Follows the same merge-or-create pattern as the BaseWeaponData reader, with field 1 as its
    /// only nested record.
    /// </summary>
    private static BeingHitEventEntityData Read(BeingHitEventEntityData instance, ProtoReader source) {
      while (source.ReadFieldHeader() > 0) {
        switch (source.FieldNumber) {
          case 1: // BaseEventEntity
            if (instance == null) {
              instance = new BeingHitEventEntityData();
              ProtoReader.NoteObject(instance, source);
            }
            
            {
              // Passing the current BaseEventEntity lets a repeated field 1 merge into one object.
              // The sub-item token limits the nested Read to the length-prefixed bytes of that
              // field.
              global::SSJJ.Data.BaseEventEntityData current = instance.BaseEventEntity;
              SubItemToken token = ProtoReader.StartSubItem(source);
              global::SSJJ.Data.BaseEventEntityData read = Read(current, source);
              ProtoReader.EndSubItem(token, source);
              global::SSJJ.Data.BaseEventEntityData val = read;
              if (val != null)
                instance.BaseEventEntity = val;
            }
            break;
          case 2: // ParentId
            if (instance == null) {
              instance = new BeingHitEventEntityData();
              ProtoReader.NoteObject(instance, source);
            }
            
            instance.ParentId = source.ReadInt32();
            instance.ParentIdSpecified = true;
            break;
          case 3: // IsKill
            if (instance == null) {
              instance = new BeingHitEventEntityData();
              ProtoReader.NoteObject(instance, source);
            }
            
            instance.IsKill = source.ReadBoolean();
            instance.IsKillSpecified = true;
            break;
          case 4: // ShootId
            if (instance == null) {
              instance = new BeingHitEventEntityData();
              ProtoReader.NoteObject(instance, source);
            }
            
            instance.ShootId = source.ReadInt32();
            instance.ShootIdSpecified = true;
            break;
          case 5: // WeaponId
            if (instance == null) {
              instance = new BeingHitEventEntityData();
              ProtoReader.NoteObject(instance, source);
            }
            
            instance.WeaponId = source.ReadInt32();
            instance.WeaponIdSpecified = true;
            break;
          case 6: // WeaponName
            if (instance == null) {
              instance = new BeingHitEventEntityData();
              ProtoReader.NoteObject(instance, source);
            }
            
            {
              string value = source.ReadString();
              if (value != null) {
                instance.WeaponName = value;
              }
            }
            // The flag is set even when ReadString gave null, so the object can end up with
            // WeaponName specified while its value is unchanged.
            instance.WeaponNameSpecified = true;
            break;
          case 7: // Damage
            if (instance == null) {
              instance = new BeingHitEventEntityData();
              ProtoReader.NoteObject(instance, source);
            }
            
            instance.Damage = source.ReadInt32();
            instance.DamageSpecified = true;
            break;
          case 8: // Hitgroup
            if (instance == null) {
              instance = new BeingHitEventEntityData();
              ProtoReader.NoteObject(instance, source);
            }
            
            instance.Hitgroup = source.ReadInt32();
            instance.HitgroupSpecified = true;
            break;
          case 9: // ShootEndPositionX
            if (instance == null) {
              instance = new BeingHitEventEntityData();
              ProtoReader.NoteObject(instance, source);
            }
            
            // ReadSingle consumes exactly four bytes, matching the Fixed32 wire type used for
            // fields 9, 10 and 11 on the Write side.
            instance.ShootEndPositionX = source.ReadSingle();
            instance.ShootEndPositionXSpecified = true;
            break;
          case 10: // ShootEndPositionY
            if (instance == null) {
              instance = new BeingHitEventEntityData();
              ProtoReader.NoteObject(instance, source);
            }
            
            instance.ShootEndPositionY = source.ReadSingle();
            instance.ShootEndPositionYSpecified = true;
            break;
          case 11: // ShootEndPositionZ
            if (instance == null) {
              instance = new BeingHitEventEntityData();
              ProtoReader.NoteObject(instance, source);
            }
            
            instance.ShootEndPositionZ = source.ReadSingle();
            instance.ShootEndPositionZSpecified = true;
            break;
          default:
            if (instance == null) {
              instance = new global::SSJJ.Data.BeingHitEventEntityData();
              ProtoReader.NoteObject(instance, source);
            }
            
            // Unrecognised fields are kept here for the matching AppendExtensionData call in
            // Write.
            source.AppendExtensionData(instance);
            break;
        }
      }
      // As in the other readers, an empty message still produces an object, so null is never
      // returned.
      if (instance == null) {
        instance = new global::SSJJ.Data.BeingHitEventEntityData();
        ProtoReader.NoteObject(instance, source);
      }
      return instance;
    }

    /// <summary>
    /// Writes the Type enum as field 1, then the two counters as fields 2 and 3, each only when
    /// flagged.
    /// </summary>
    private static void Write(BigHeadMessageData instance, ProtoWriter dest) {
      if (instance.GetType() != typeof(BigHeadMessageData))
        ThrowUnexpectedSubtype(typeof(BigHeadMessageData), instance.GetType());
      
      if (instance.TypeSpecified) {
        BigHeadMessageType type = instance.Type;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        // Only declared members of BigHeadMessageType are written, as their underlying int. Any
        // other value, such as one produced by casting an arbitrary integer to the enum, reaches
        // ThrowEnumException.
        switch (type) {
          case global::SSJJ.Data.BigHeadMessageType.LASTTIME:
            ProtoWriter.WriteInt32(((int)BigHeadMessageType.LASTTIME), dest);
            break;
          case global::SSJJ.Data.BigHeadMessageType.CANHERODEBUT:
            ProtoWriter.WriteInt32(((int)BigHeadMessageType.CANHERODEBUT), dest);
            break;
          case global::SSJJ.Data.BigHeadMessageType.MAXHERO:
            ProtoWriter.WriteInt32(((int)BigHeadMessageType.MAXHERO), dest);
            break;
          case global::SSJJ.Data.BigHeadMessageType.HERODEBUT:
            ProtoWriter.WriteInt32(((int)BigHeadMessageType.HERODEBUT), dest);
            break;
          case global::SSJJ.Data.BigHeadMessageType.BIGHEADKING:
            ProtoWriter.WriteInt32(((int)BigHeadMessageType.BIGHEADKING), dest);
            break;
          case global::SSJJ.Data.BigHeadMessageType.SHOWTREATMENT:
            ProtoWriter.WriteInt32(((int)BigHeadMessageType.SHOWTREATMENT), dest);
            break;
          case global::SSJJ.Data.BigHeadMessageType.WATEHERODEBUT:
            ProtoWriter.WriteInt32(((int)BigHeadMessageType.WATEHERODEBUT), dest);
            break;
          case global::SSJJ.Data.BigHeadMessageType.SHOWHERO:
            ProtoWriter.WriteInt32(((int)BigHeadMessageType.SHOWHERO), dest);
            break;
          case global::SSJJ.Data.BigHeadMessageType.SELFLEAD:
            ProtoWriter.WriteInt32(((int)BigHeadMessageType.SELFLEAD), dest);
            break;
          case global::SSJJ.Data.BigHeadMessageType.NEARLEAD:
            ProtoWriter.WriteInt32(((int)BigHeadMessageType.NEARLEAD), dest);
            break;
          default:
            ProtoWriter.ThrowEnumException(dest, type);
            break;
        }
      }
      // MaxHeroNum and BigHeadKingNum are plain Int32 varints with headers (2 << 3) | 0 = 16 and
      // (3 << 3) | 0 = 24.
      if (instance.MaxHeroNumSpecified) {
        int maxHeroNum = instance.MaxHeroNum;
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
        ProtoWriter.WriteInt32(maxHeroNum, dest);
      }
      if (instance.BigHeadKingNumSpecified) {
        int bigHeadKingNum = instance.BigHeadKingNum;
        ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
        ProtoWriter.WriteInt32(bigHeadKingNum, dest);
      }
      
      ProtoWriter.AppendExtensionData(instance, dest);
    }

    /// <summary>
    /// value is declared once outside the loop and is reused each time field 1 appears.
    /// </summary>
    private static BigHeadMessageData Read(BigHeadMessageData instance, ProtoReader source) {
      global::SSJJ.Data.BigHeadMessageType value;
      while (source.ReadFieldHeader() > 0) {
        switch (source.FieldNumber) {
          case 1: // type
            if (instance == null) {
              instance = new BigHeadMessageData();
              ProtoReader.NoteObject(instance, source);
            }
            
            // The raw Int32 is cast to the enum first and then checked. Each case maps a member to
            // itself, so the switch only lets declared members through, and an undeclared number
            // is passed to ThrowEnumException.
            value = (BigHeadMessageType)source.ReadInt32();
            switch (value) {
              case global::SSJJ.Data.BigHeadMessageType.LASTTIME:
                value = BigHeadMessageType.LASTTIME;
                break;
              case global::SSJJ.Data.BigHeadMessageType.CANHERODEBUT:
                value = BigHeadMessageType.CANHERODEBUT;
                break;
              case global::SSJJ.Data.BigHeadMessageType.MAXHERO:
                value = BigHeadMessageType.MAXHERO;
                break;
              case global::SSJJ.Data.BigHeadMessageType.HERODEBUT:
                value = BigHeadMessageType.HERODEBUT;
                break;
              case global::SSJJ.Data.BigHeadMessageType.BIGHEADKING:
                value = BigHeadMessageType.BIGHEADKING;
                break;
              case global::SSJJ.Data.BigHeadMessageType.SHOWTREATMENT:
                value = BigHeadMessageType.SHOWTREATMENT;
                break;
              case global::SSJJ.Data.BigHeadMessageType.WATEHERODEBUT:
                value = BigHeadMessageType.WATEHERODEBUT;
                break;
              case global::SSJJ.Data.BigHeadMessageType.SHOWHERO:
                value = BigHeadMessageType.SHOWHERO;
                break;
              case global::SSJJ.Data.BigHeadMessageType.SELFLEAD:
                value = BigHeadMessageType.SELFLEAD;
                break;
              case global::SSJJ.Data.BigHeadMessageType.NEARLEAD:
                value = BigHeadMessageType.NEARLEAD;
                break;
              default:
                source.ThrowEnumException(typeof(BigHeadMessageType), (int)value);
                break;
            }
            // Once the value passes the check it is stored and flagged. If field 1 repeats, the
            // last valid value wins.
            instance.Type = value;
            instance.TypeSpecified = true;
            break;
          case 2: // maxHeroNum
            if (instance == null) {
              instance = new BigHeadMessageData();
              ProtoReader.NoteObject(instance, source);
            }
            
            instance.MaxHeroNum = source.ReadInt32();
            instance.MaxHeroNumSpecified = true;
            break;
          case 3: // bigHeadKingNum
            if (instance == null) {
              instance = new BigHeadMessageData();
              ProtoReader.NoteObject(instance, source);
            }
            
            instance.BigHeadKingNum = source.ReadInt32();
            instance.BigHeadKingNumSpecified = true;
            break;
          default:
            if (instance == null) {
              instance = new global::SSJJ.Data.BigHeadMessageData();
              ProtoReader.NoteObject(instance, source);
            }
            
            // Fields other than 1 to 3 go to extension data, as in the other readers.
            source.AppendExtensionData(instance);
            break;
        }
      }
      if (instance == null) {
        instance = new global::SSJJ.Data.BigHeadMessageData();
        ProtoReader.NoteObject(instance, source);
      }
      return instance;
    }

    /// <summary>
    /// Writes the enum by itself as field 1, with the same member check and Int32 encoding used for
    /// the Type field of BigHeadMessageData.
    /// </summary>
    private static void Write(BigHeadMessageType instance, ProtoWriter dest) {
      ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
      switch (instance) {
        case global::SSJJ.Data.BigHeadMessageType.LASTTIME:
          ProtoWriter.WriteInt32(((int)BigHeadMessageType.LASTTIME), dest);
          break;
        case global::SSJJ.Data.BigHeadMessageType.CANHERODEBUT:
          ProtoWriter.WriteInt32(((int)BigHeadMessageType.CANHERODEBUT), dest);
          break;
        case global::SSJJ.Data.BigHeadMessageType.MAXHERO:
          ProtoWriter.WriteInt32(((int)BigHeadMessageType.MAXHERO), dest);
          break;
        case global::SSJJ.Data.BigHeadMessageType.HERODEBUT:
          ProtoWriter.WriteInt32(((int)BigHeadMessageType.HERODEBUT), dest);
          break;
        case global::SSJJ.Data.BigHeadMessageType.BIGHEADKING:
          ProtoWriter.WriteInt32(((int)BigHeadMessageType.BIGHEADKING), dest);
          break;
        case global::SSJJ.Data.BigHeadMessageType.SHOWTREATMENT:
          ProtoWriter.WriteInt32(((int)BigHeadMessageType.SHOWTREATMENT), dest);
          break;
        case global::SSJJ.Data.BigHeadMessageType.WATEHERODEBUT:
          ProtoWriter.WriteInt32(((int)BigHeadMessageType.WATEHERODEBUT), dest);
          break;
        case global::SSJJ.Data.BigHeadMessageType.SHOWHERO:
          ProtoWriter.WriteInt32(((int)BigHeadMessageType.SHOWHERO), dest);
          break;
        case global::SSJJ.Data.BigHeadMessageType.SELFLEAD:
          ProtoWriter.WriteInt32(((int)BigHeadMessageType.SELFLEAD), dest);
          break;
        case global::SSJJ.Data.BigHeadMessageType.NEARLEAD:
          ProtoWriter.WriteInt32(((int)BigHeadMessageType.NEARLEAD), dest);
          break;
        default:
          // This is reached only for values outside the declared members, so nothing beyond the
          // field header is written for them.
          ProtoWriter.ThrowEnumException(dest, instance);
          break;
      }
    }

    /// <summary>
    /// Reads the Int32 at the reader's current position without reading a field header, so the
    /// caller must already have consumed the header.
    /// </summary>
    private static BigHeadMessageType Read(BigHeadMessageType instance, ProtoReader source) {
      global::SSJJ.Data.BigHeadMessageType value = (BigHeadMessageType)source.ReadInt32();
      switch (value) {
        case global::SSJJ.Data.BigHeadMessageType.LASTTIME:
          value = BigHeadMessageType.LASTTIME;
          break;
        case global::SSJJ.Data.BigHeadMessageType.CANHERODEBUT:
          value = BigHeadMessageType.CANHERODEBUT;
          break;
        case global::SSJJ.Data.BigHeadMessageType.MAXHERO:
          value = BigHeadMessageType.MAXHERO;
          break;
        case global::SSJJ.Data.BigHeadMessageType.HERODEBUT:
          value = BigHeadMessageType.HERODEBUT;
          break;
        case global::SSJJ.Data.BigHeadMessageType.BIGHEADKING:
          value = BigHeadMessageType.BIGHEADKING;
          break;
        case global::SSJJ.Data.BigHeadMessageType.SHOWTREATMENT:
          value = BigHeadMessageType.SHOWTREATMENT;
          break;
        case global::SSJJ.Data.BigHeadMessageType.WATEHERODEBUT:
          value = BigHeadMessageType.WATEHERODEBUT;
          break;
        case global::SSJJ.Data.BigHeadMessageType.SHOWHERO:
          value = BigHeadMessageType.SHOWHERO;
          break;
        case global::SSJJ.Data.BigHeadMessageType.SELFLEAD:
          value = BigHeadMessageType.SELFLEAD;
          break;
        case global::SSJJ.Data.BigHeadMessageType.NEARLEAD:
          value = BigHeadMessageType.NEARLEAD;
          break;
        default:
          // An undeclared number throws here. Otherwise the value is returned unchanged.
          source.ThrowEnumException(typeof(BigHeadMessageType), (int)value);
          break;
      }
      return value;
    }

    /// <summary>
    /// Writes Lv as field 1 (header byte 8) and Progress as field 2 (header byte 16), each only
    /// when its Specified flag is set.
    /// </summary>
    private static void Write(BigHeadProgressData instance, ProtoWriter dest) {
      if (instance.GetType() != typeof(BigHeadProgressData))
        ThrowUnexpectedSubtype(typeof(BigHeadProgressData), instance.GetType());
      
      if (instance.LvSpecified) {
        int lv = instance.Lv;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        ProtoWriter.WriteInt32(lv, dest);
      }
      if (instance.ProgressSpecified) {
        int progress = instance.Progress;
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
        ProtoWriter.WriteInt32(progress, dest);
      }
      
      ProtoWriter.AppendExtensionData(instance, dest);
    }

    /// <summary>
    /// Reads Lv and Progress by the same merge-or-create pattern, with every other field number
    /// kept as extension data.
    /// </summary>
    private static BigHeadProgressData Read(BigHeadProgressData instance, ProtoReader source) {
      while (source.ReadFieldHeader() > 0) {
        switch (source.FieldNumber) {
          case 1: // Lv
            if (instance == null) {
              instance = new BigHeadProgressData();
              ProtoReader.NoteObject(instance, source);
            }
            
            instance.Lv = source.ReadInt32();
            instance.LvSpecified = true;
            break;
          case 2: // Progress
            if (instance == null) {
              instance = new BigHeadProgressData();
              ProtoReader.NoteObject(instance, source);
            }
            
            instance.Progress = source.ReadInt32();
            instance.ProgressSpecified = true;
            break;
          default:
            if (instance == null) {
              instance = new global::SSJJ.Data.BigHeadProgressData();
              ProtoReader.NoteObject(instance, source);
            }
            
            source.AppendExtensionData(instance);
            break;
        }
      }
      // A message with zero fields returns a new BigHeadProgressData with both flags false, never
      // null.
      if (instance == null) {
        instance = new global::SSJJ.Data.BigHeadProgressData();
        ProtoReader.NoteObject(instance, source);
      }
      return instance;
    }

    /// <summary>
    /// Writes BestHuman and BestZombie as string fields 1 and 3, and Damage and InfectionNum as
    /// Int32 fields 2 and 4.
    /// </summary>
    private static void Write(BiochemicalBestData instance, ProtoWriter dest) {
      if (instance.GetType() != typeof(BiochemicalBestData))
        ThrowUnexpectedSubtype(typeof(BiochemicalBestData), instance.GetType());
      
      if (instance.BestHumanSpecified) {
        string bestHuman = instance.BestHuman;
        // Each string needs both its flag and a non-null value. The output is the header (1 << 3)
        // | 2 = 10, a varint byte count, then the UTF-8 bytes. For example, a five-character ASCII
        // name takes 1 + 1 + 5 = 7 bytes.
        if (bestHuman != null) {
          ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
          ProtoWriter.WriteString(bestHuman, dest);
        }
      }
      // Damage and InfectionNum are varints, so values 0 to 127 fit in one byte after their
      // header, and negative values take ten.
      if (instance.DamageSpecified) {
        int damage = instance.Damage;
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
        ProtoWriter.WriteInt32(damage, dest);
      }
      if (instance.BestZombieSpecified) {
        string bestZombie = instance.BestZombie;
        if (bestZombie != null) {
          ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
          ProtoWriter.WriteString(bestZombie, dest);
        }
      }
      if (instance.InfectionNumSpecified) {
        int infectionNum = instance.InfectionNum;
        ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
        ProtoWriter.WriteInt32(infectionNum, dest);
      }
      
      // Extension data kept from an earlier read goes after field 4, so unknown fields are carried
      // through unchanged.
      ProtoWriter.AppendExtensionData(instance, dest);
    }
  }
}
