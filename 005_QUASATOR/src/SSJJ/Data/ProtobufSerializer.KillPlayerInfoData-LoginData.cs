/*
 * Converts a set of game data records to and from the protocol buffer wire format through
 * protobuf-net's ProtoReader and ProtoWriter, as static Read and Write overloads on a TypeModel
 * subclass. Each Write first rejects any subclass of its record type, then emits fields in
 * ascending field number, mostly only those whose Specified flag is set, and ends by replaying
 * stored unknown fields. Each Read loops over field headers until the reader reports none left,
 * creating the target instance on first need, assigning each known field and setting its flag.
 * Unrecognized field numbers go to extension data, and an instance passed in is updated in place
 * rather than replaced.
 */
namespace SSJJ.Data {
  using System;
  using System.Collections.Generic;
  using ProtoBuf;
  using ProtoBuf.Meta;
  public sealed partial class ProtobufSerializer : global::ProtoBuf.Meta.TypeModel {

    /// <summary>
    /// Fills a KillPlayerInfoData from the reader, or builds a new one when obj is null, and
    /// returns it. Fields 1 to 25 map to fixed properties, each decoded with the reader method that
    /// matches the property type: ReadInt32 for counts, ids, teams and levels, ReadString for
    /// names, ReadBoolean for flags. Fields that do not appear in the stream leave their property
    /// and its Specified flag as they were, so a caller passing an existing object keeps its
    /// earlier values for absent fields.
    /// </summary>
    private static KillPlayerInfoData Read(KillPlayerInfoData obj, global::ProtoBuf.ProtoReader reader) {
      int fieldNumber;
      // ReadFieldHeader yields the next field number, or zero once the current message ends, so
      // the loop stops at the message boundary. Field numbers may arrive in any order and the same
      // number may repeat; a repeated scalar just overwrites the earlier value.
      while ((fieldNumber = reader.ReadFieldHeader()) > 0) {
        switch (fieldNumber) {
          case 1: {
            // The instance is created lazily inside each case, so that an existing obj is reused.
            // NoteObject registers the new instance with the reader before any field is assigned,
            // which lets reference tracking resolve it.
            if (obj == null) {
              KillPlayerInfoData created = new KillPlayerInfoData(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created;
            }
            // Varint input is decoded as a 32-bit value; for example the bytes 08 03 give field 1
            // with value 3, so CurKillNum becomes 3 and CurKillNumSpecified becomes true.
            int value = reader.ReadInt32();
            obj.CurKillNum = value;
            obj.CurKillNumSpecified = true;
            break;
          }
          case 2: {
            if (obj == null) {
              KillPlayerInfoData created = new KillPlayerInfoData(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created;
            }
            int value = reader.ReadInt32();
            obj.KillNum = value;
            obj.KillNumSpecified = true;
            break;
          }
          case 3: {
            if (obj == null) {
              KillPlayerInfoData created = new KillPlayerInfoData(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created;
            }
            // The null guard keeps the current property value if the reader hands back null, but
            // the Specified flag below is still set, so any string field present on the wire is
            // marked as present even when it is empty.
            string value = reader.ReadString();
            if (value != null) {
              obj.KillPlayerName = value;
            }
            obj.KillPlayerNameSpecified = true;
            break;
          }
          case 4: {
            if (obj == null) {
              KillPlayerInfoData created = new KillPlayerInfoData(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created;
            }
            int value = reader.ReadInt32();
            obj.KillTeam = value;
            obj.KillTeamSpecified = true;
            break;
          }
          case 5: {
            if (obj == null) {
              KillPlayerInfoData created = new KillPlayerInfoData(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created;
            }
            string value = reader.ReadString();
            if (value != null) {
              obj.WeaponName = value;
            }
            obj.WeaponNameSpecified = true;
            break;
          }
          case 6: {
            if (obj == null) {
              KillPlayerInfoData created = new KillPlayerInfoData(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created;
            }
            string value = reader.ReadString();
            if (value != null) {
              obj.BeKillPlayerName = value;
            }
            obj.BeKillPlayerNameSpecified = true;
            break;
          }
          case 7: {
            if (obj == null) {
              KillPlayerInfoData created = new KillPlayerInfoData(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created;
            }
            int value = reader.ReadInt32();
            obj.BekillTeam = value;
            obj.BekillTeamSpecified = true;
            break;
          }
          case 8: {
            if (obj == null) {
              KillPlayerInfoData created = new KillPlayerInfoData(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created;
            }
            // Booleans arrive as varints; a header for field 8 is byte 0x40 and a following 0x01
            // yields true, 0x00 yields false.
            bool value = reader.ReadBoolean();
            obj.Revenge = value;
            obj.RevengeSpecified = true;
            break;
          }
          case 9: {
            if (obj == null) {
              KillPlayerInfoData created = new KillPlayerInfoData(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created;
            }
            bool value = reader.ReadBoolean();
            obj.Headshot = value;
            obj.HeadshotSpecified = true;
            break;
          }
          case 10: {
            if (obj == null) {
              KillPlayerInfoData created = new KillPlayerInfoData(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created;
            }
            int value = reader.ReadInt32();
            obj.KillPlayerId = value;
            obj.KillPlayerIdSpecified = true;
            break;
          }
          case 11: {
            if (obj == null) {
              KillPlayerInfoData created = new KillPlayerInfoData(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created;
            }
            int value = reader.ReadInt32();
            obj.BeKillPlayerId = value;
            obj.BeKillPlayerIdSpecified = true;
            break;
          }
          case 12: {
            if (obj == null) {
              KillPlayerInfoData created = new KillPlayerInfoData(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created;
            }
            bool value = reader.ReadBoolean();
            obj.Wallshot = value;
            obj.WallshotSpecified = true;
            break;
          }
          case 13: {
            if (obj == null) {
              KillPlayerInfoData created = new KillPlayerInfoData(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created;
            }
            int value = reader.ReadInt32();
            obj.WeaponType = value;
            obj.WeaponTypeSpecified = true;
            break;
          }
          case 14: {
            if (obj == null) {
              KillPlayerInfoData created = new KillPlayerInfoData(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created;
            }
            bool value = reader.ReadBoolean();
            obj.FirstBlood = value;
            obj.FirstBloodSpecified = true;
            break;
          }
          case 15: {
            if (obj == null) {
              KillPlayerInfoData created = new KillPlayerInfoData(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created;
            }
            bool value = reader.ReadBoolean();
            obj.Permanent = value;
            obj.PermanentSpecified = true;
            break;
          }
          // From field 16 upward the header no longer fits in one byte: field 16 with varint type
          // encodes as 80 01, and field 25 (Darkkill) as C8 01, followed by the value byte. The
          // switch only sees the decoded number, so this makes no difference to the code.
          case 16: {
            if (obj == null) {
              KillPlayerInfoData created = new KillPlayerInfoData(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created;
            }
            bool value = reader.ReadBoolean();
            obj.Charge = value;
            obj.ChargeSpecified = true;
            break;
          }
          case 17: {
            if (obj == null) {
              KillPlayerInfoData created = new KillPlayerInfoData(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created;
            }
            bool value = reader.ReadBoolean();
            obj.IsWoman = value;
            obj.IsWomanSpecified = true;
            break;
          }
          case 18: {
            if (obj == null) {
              KillPlayerInfoData created = new KillPlayerInfoData(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created;
            }
            bool value = reader.ReadBoolean();
            obj.IsSecondary = value;
            obj.IsSecondarySpecified = true;
            break;
          }
          case 19: {
            if (obj == null) {
              KillPlayerInfoData created = new KillPlayerInfoData(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created;
            }
            bool value = reader.ReadBoolean();
            obj.SpecialAttack = value;
            obj.SpecialAttackSpecified = true;
            break;
          }
          case 20: {
            if (obj == null) {
              KillPlayerInfoData created = new KillPlayerInfoData(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created;
            }
            int value = reader.ReadInt32();
            obj.CurInfectionNum = value;
            obj.CurInfectionNumSpecified = true;
            break;
          }
          case 21: {
            if (obj == null) {
              KillPlayerInfoData created = new KillPlayerInfoData(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created;
            }
            bool value = reader.ReadBoolean();
            obj.IsAwakenKill = value;
            obj.IsAwakenKillSpecified = true;
            break;
          }
          case 22: {
            if (obj == null) {
              KillPlayerInfoData created = new KillPlayerInfoData(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created;
            }
            int value = reader.ReadInt32();
            obj.PveCurKillNum = value;
            obj.PveCurKillNumSpecified = true;
            break;
          }
          case 23: {
            if (obj == null) {
              KillPlayerInfoData created = new KillPlayerInfoData(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created;
            }
            bool value = reader.ReadBoolean();
            obj.FromBack = value;
            obj.FromBackSpecified = true;
            break;
          }
          case 24: {
            if (obj == null) {
              KillPlayerInfoData created = new KillPlayerInfoData(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created;
            }
            int value = reader.ReadInt32();
            obj.WeaponLevel = value;
            obj.WeaponLevelSpecified = true;
            break;
          }
          case 25: {
            if (obj == null) {
              KillPlayerInfoData created = new KillPlayerInfoData(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created;
            }
            bool value = reader.ReadBoolean();
            obj.Darkkill = value;
            obj.DarkkillSpecified = true;
            break;
          }
          // Any field number without a case, such as one added by a newer message definition, is
          // not dropped: AppendExtensionData stores its raw bytes on obj so a later Write of this
          // object can send them out again.
          default: {
            if (obj == null) {
              KillPlayerInfoData created = new KillPlayerInfoData(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created;
            }
            reader.AppendExtensionData(obj);
            break;
          }
        }
      }
      // Reached when the stream holds no fields at all, or when no case ran; an empty message
      // still returns a fresh registered instance with default values and no Specified flag set by
      // this method.
      if (obj == null) {
        KillPlayerInfoData created = new KillPlayerInfoData(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created;
      }
      return obj;
    }

    /// <summary>
    /// Encodes a KingOfGunScoreData as fields 1 to 5 in ascending order, followed by any extension
    /// data kept from an earlier Read. Only fields whose Specified flag is true are written, so a
    /// freshly built object with no flags set encodes only its extension data.
    /// </summary>
    private static void Write(KingOfGunScoreData obj, global::ProtoBuf.ProtoWriter writer) {
      // Only the exact declared type is handled here; a derived instance would otherwise be
      // written as its base type and lose its extra state, so ThrowUnexpectedSubtype raises an
      // exception instead.
      if (obj.GetType() != typeof(KingOfGunScoreData)) {
        global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(KingOfGunScoreData), obj.GetType());
      }
      // Worked example: PlayerId 7 with PlayerIdSpecified true gives header byte 0x08 and value
      // byte 0x07. A negative id such as -1 is sign-extended by WriteInt32 into a ten-byte varint,
      // which ReadInt32 later folds back to -1.
      if (obj.PlayerIdSpecified) {
        int playerId = obj.PlayerId;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt32(playerId, writer);
      }
      if (obj.PlayerNameSpecified) {
        string playerName = obj.PlayerName;
        // A string property needs both its flag and a non-null value; a null name with the flag
        // set is skipped entirely, so after a round trip PlayerNameSpecified is false.
        if (playerName != null) {
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
          global::ProtoBuf.ProtoWriter.WriteString(playerName, writer);
        }
      }
      if (obj.LvSpecified) {
        int lv = obj.Lv;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt32(lv, writer);
      }
      if (obj.CurKillNumSpecified) {
        int curKillNum = obj.CurKillNum;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt32(curKillNum, writer);
      }
      if (obj.MaxKillNumSpecified) {
        int maxKillNum = obj.MaxKillNum;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt32(maxKillNum, writer);
      }
      // Extension bytes are written after the known fields, so on the wire they follow field 5;
      // readers dispatch by number, not position, so the order does not affect decoding.
      global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Mirrors the Write above: fields 1 to 5 are read back into the same properties and each sets
    /// its Specified flag, so a round trip reproduces exactly the flags that were set when writing,
    /// apart from a null PlayerName.
    /// </summary>
    private static KingOfGunScoreData Read(KingOfGunScoreData obj, global::ProtoBuf.ProtoReader reader) {
      int fieldNumber;
      while ((fieldNumber = reader.ReadFieldHeader()) > 0) {
        switch (fieldNumber) {
          case 1: {
            if (obj == null) {
              KingOfGunScoreData created = new KingOfGunScoreData(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created;
            }
            int value = reader.ReadInt32();
            obj.PlayerId = value;
            obj.PlayerIdSpecified = true;
            break;
          }
          case 2: {
            if (obj == null) {
              KingOfGunScoreData created = new KingOfGunScoreData(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created;
            }
            string value = reader.ReadString();
            if (value != null) {
              obj.PlayerName = value;
            }
            obj.PlayerNameSpecified = true;
            break;
          }
          case 3: {
            if (obj == null) {
              KingOfGunScoreData created = new KingOfGunScoreData(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created;
            }
            int value = reader.ReadInt32();
            obj.Lv = value;
            obj.LvSpecified = true;
            break;
          }
          case 4: {
            if (obj == null) {
              KingOfGunScoreData created = new KingOfGunScoreData(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created;
            }
            int value = reader.ReadInt32();
            obj.CurKillNum = value;
            obj.CurKillNumSpecified = true;
            break;
          }
          case 5: {
            if (obj == null) {
              KingOfGunScoreData created = new KingOfGunScoreData(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created;
            }
            int value = reader.ReadInt32();
            obj.MaxKillNum = value;
            obj.MaxKillNumSpecified = true;
            break;
          }
          // Unknown fields are kept on the object for re-emission by the Write above.
          default: {
            if (obj == null) {
              KingOfGunScoreData created = new KingOfGunScoreData(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created;
            }
            reader.AppendExtensionData(obj);
            break;
          }
        }
      }
      // An empty input yields a new instance with defaults, never null.
      if (obj == null) {
        KingOfGunScoreData created = new KingOfGunScoreData(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created;
      }
      return obj;
    }

    /// <summary>
    /// Writes the two string lists as repeated fields 1 and 2; a null list writes nothing for that
    /// field, and an empty list also writes nothing, so the reader cannot tell the two apart.
    /// </summary>
    private static void Write(KingOfGunShowWeaponListData obj, global::ProtoBuf.ProtoWriter writer) {
      if (obj.GetType() != typeof(KingOfGunShowWeaponListData)) {
        global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(KingOfGunShowWeaponListData), obj.GetType());
      }
      if (obj.WeaponNames != null) {
        {
          System.Collections.Generic.List<string> weaponNames = obj.WeaponNames;
          int count = weaponNames.Count;
          // Each element gets its own header rather than a packed block, because strings are
          // length-delimited. For example the list ["a", "b"] becomes 0A 01 61 0A 01 62: header
          // 0x0A, length 1, the byte for each character. Element order in the list is the order on
          // the wire.
          for (int index = 0; index < count; index ++) {
            string weaponName = weaponNames[index];
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(weaponName, writer);
          }
        }
      }
      // Same scheme as above with field number 2, so every header byte here is 0x12.
      if (obj.WeaponNames2 != null) {
        {
          System.Collections.Generic.List<string> weaponNames2 = obj.WeaponNames2;
          int count = weaponNames2.Count;
          for (int index = 0; index < count; index ++) {
            string weaponName = weaponNames2[index];
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(weaponName, writer);
          }
        }
      }
      global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads repeated string fields 1 and 2. Each case gathers a consecutive run of entries for its
    /// number in one pass; if the same number appears again later, after some other field, its case
    /// runs again for the new run.
    /// </summary>
    private static KingOfGunShowWeaponListData Read(KingOfGunShowWeaponListData obj, global::ProtoBuf.ProtoReader reader) {
      int fieldNumber;
      while ((fieldNumber = reader.ReadFieldHeader()) > 0) {
        switch (fieldNumber) {
          case 1: {
            if (obj == null) {
              KingOfGunShowWeaponListData created = new KingOfGunShowWeaponListData(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created;
            }
            // When the object already holds a list, decoded items are appended to it rather than
            // replacing it, so reading into an existing object extends its contents.
            System.Collections.Generic.List<string> list = obj.WeaponNames;
            if (list == null) {
              list = new System.Collections.Generic.List<string>();
            }
            // The current field number is kept so the loop below only continues while the very
            // next header repeats it.
            int field = reader.FieldNumber;
            // The first ReadString consumes the entry whose header the outer loop already read.
            // TryReadFieldHeader then peeks at the next header and consumes it only when it
            // carries the same number; otherwise it leaves it for the outer ReadFieldHeader. With
            // 0A 01 61 0A 01 62 12 01 63, this loop reads "a" and "b" and stops at the 0x12 header
            // for field 2.
            do {
              string item = reader.ReadString();
              list.Add(item);
            } while (reader.TryReadFieldHeader(field)); break;
          }
          case 2: {
            if (obj == null) {
              KingOfGunShowWeaponListData created = new KingOfGunShowWeaponListData(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created;
            }
            System.Collections.Generic.List<string> list = obj.WeaponNames2;
            if (list == null) {
              list = new System.Collections.Generic.List<string>();
            }
            int field = reader.FieldNumber;
            do {
              string item = reader.ReadString();
              list.Add(item);
            } while (reader.TryReadFieldHeader(field)); break;
          }
          default: {
            if (obj == null) {
              KingOfGunShowWeaponListData created = new KingOfGunShowWeaponListData(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created;
            }
            reader.AppendExtensionData(obj);
            break;
          }
        }
      }
      if (obj == null) {
        KingOfGunShowWeaponListData created = new KingOfGunShowWeaponListData(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created;
      }
      return obj;
    }

    /// <summary>
    /// Encodes a LastMvpData as three name and number pairs, fields 1 to 6, alternating a string
    /// field with an int field. The gating matches the other writers: strings need their flag and a
    /// non-null value, ints need only their flag.
    /// </summary>
    private static void Write(LastMvpData obj, global::ProtoBuf.ProtoWriter writer) {
      if (obj.GetType() != typeof(LastMvpData)) {
        global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(LastMvpData), obj.GetType());
      }
      // A null DamagePlayerName is omitted even when DamagePlayerNameSpecified is true, so reading
      // the output back leaves that flag false.
      if (obj.DamagePlayerNameSpecified) {
        string damagePlayerName = obj.DamagePlayerName;
        if (damagePlayerName != null) {
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
          global::ProtoBuf.ProtoWriter.WriteString(damagePlayerName, writer);
        }
      }
      // Example: DamageData 250 with its flag set gives header 0x10 and the two-byte varint FA 01,
      // since 250 exceeds the 127 that fits in one varint byte.
      if (obj.DamageDataSpecified) {
        int damageData = obj.DamageData;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt32(damageData, writer);
      }
      if (obj.KillPlayerNameSpecified) {
        string killPlayerName = obj.KillPlayerName;
        if (killPlayerName != null) {
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
          global::ProtoBuf.ProtoWriter.WriteString(killPlayerName, writer);
        }
      }
      if (obj.KillDataSpecified) {
        int killData = obj.KillData;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt32(killData, writer);
      }
      if (obj.RelivePlayerNameSpecified) {
        string relivePlayerName = obj.RelivePlayerName;
        if (relivePlayerName != null) {
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, writer);
          global::ProtoBuf.ProtoWriter.WriteString(relivePlayerName, writer);
        }
      }
      if (obj.ReliveDataSpecified) {
        int reliveData = obj.ReliveData;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt32(reliveData, writer);
      }
      global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads fields 1 to 6 back into the same properties; each field present sets its Specified
    /// flag, and absent fields keep the values of the object passed in.
    /// </summary>
    private static LastMvpData Read(LastMvpData obj, global::ProtoBuf.ProtoReader reader) {
      int fieldNumber;
      while ((fieldNumber = reader.ReadFieldHeader()) > 0) {
        switch (fieldNumber) {
          case 1: {
            if (obj == null) {
              LastMvpData created = new LastMvpData(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created;
            }
            // As in the other string cases, the flag is set even when the null guard skips the
            // assignment.
            string value = reader.ReadString();
            if (value != null) {
              obj.DamagePlayerName = value;
            }
            obj.DamagePlayerNameSpecified = true;
            break;
          }
          case 2: {
            if (obj == null) {
              LastMvpData created = new LastMvpData(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created;
            }
            int value = reader.ReadInt32();
            obj.DamageData = value;
            obj.DamageDataSpecified = true;
            break;
          }
          case 3: {
            if (obj == null) {
              LastMvpData created = new LastMvpData(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created;
            }
            string value = reader.ReadString();
            if (value != null) {
              obj.KillPlayerName = value;
            }
            obj.KillPlayerNameSpecified = true;
            break;
          }
          case 4: {
            if (obj == null) {
              LastMvpData created = new LastMvpData(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created;
            }
            int value = reader.ReadInt32();
            obj.KillData = value;
            obj.KillDataSpecified = true;
            break;
          }
          case 5: {
            if (obj == null) {
              LastMvpData created = new LastMvpData(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created;
            }
            string value = reader.ReadString();
            if (value != null) {
              obj.RelivePlayerName = value;
            }
            obj.RelivePlayerNameSpecified = true;
            break;
          }
          case 6: {
            if (obj == null) {
              LastMvpData created = new LastMvpData(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created;
            }
            int value = reader.ReadInt32();
            obj.ReliveData = value;
            obj.ReliveDataSpecified = true;
            break;
          }
          default: {
            if (obj == null) {
              LastMvpData created = new LastMvpData(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created;
            }
            reader.AppendExtensionData(obj);
            break;
          }
        }
      }
      if (obj == null) {
        LastMvpData created = new LastMvpData(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created;
      }
      return obj;
    }

    /// <summary>
    /// Encodes a LinkEntityData as an int id, an int type, two float triples for its own
    /// coordinates and its link coordinates, and two player ids. Unlike the other fields, Id has no
    /// Specified flag and is written every time, even when it is zero.
    /// </summary>
    private static void Write(LinkEntityData obj, global::ProtoBuf.ProtoWriter writer) {
      if (obj.GetType() != typeof(LinkEntityData)) {
        global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(LinkEntityData), obj.GetType());
      }
      // Unconditional write: a default Id of 0 still costs two bytes on the wire, 08 00.
      int id = obj.Id;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
      global::ProtoBuf.ProtoWriter.WriteInt32(id, writer);
      if (obj.ETypeSpecified) {
        int eType = obj.EType;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt32(eType, writer);
      }
      // Floats use the Fixed32 wire type, four little-endian IEEE 754 bytes after the header. For
      // example X = 1.5 writes header 0x1D then 00 00 C0 3F, because 1.5 is 0x3FC00000 in single
      // precision.
      if (obj.XSpecified) {
        float x = obj.X;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Fixed32, writer);
        global::ProtoBuf.ProtoWriter.WriteSingle(x, writer);
      }
      if (obj.YSpecified) {
        float y = obj.Y;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Fixed32, writer);
        global::ProtoBuf.ProtoWriter.WriteSingle(y, writer);
      }
      if (obj.ZSpecified) {
        float z = obj.Z;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Fixed32, writer);
        global::ProtoBuf.ProtoWriter.WriteSingle(z, writer);
      }
      if (obj.LinkXSpecified) {
        float linkX = obj.LinkX;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Fixed32, writer);
        global::ProtoBuf.ProtoWriter.WriteSingle(linkX, writer);
      }
      if (obj.LinkYSpecified) {
        float linkY = obj.LinkY;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Fixed32, writer);
        global::ProtoBuf.ProtoWriter.WriteSingle(linkY, writer);
      }
      if (obj.LinkZSpecified) {
        float linkZ = obj.LinkZ;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Fixed32, writer);
        global::ProtoBuf.ProtoWriter.WriteSingle(linkZ, writer);
      }
      // Fields 9 and 10 return to varint encoding, so their headers are 0x48 and 0x50.
      if (obj.LinkPlayerIdSpecified) {
        int linkPlayerId = obj.LinkPlayerId;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt32(linkPlayerId, writer);
      }
      if (obj.UsePlayerIdSpecified) {
        int usePlayerId = obj.UsePlayerId;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt32(usePlayerId, writer);
      }
      global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads a LinkEntityData. Id is assigned without any flag, while fields 2 to 10 set their
    /// Specified flags, matching the Write above where only Id is sent unconditionally.
    /// </summary>
    private static LinkEntityData Read(LinkEntityData obj, global::ProtoBuf.ProtoReader reader) {
      int fieldNumber;
      while ((fieldNumber = reader.ReadFieldHeader()) > 0) {
        switch (fieldNumber) {
          case 1: {
            if (obj == null) {
              LinkEntityData created = new LinkEntityData(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created;
            }
            // Field 1 has no flag to set; if the stream lacks it, Id keeps its current value,
            // which for a new instance is the type default.
            int value = reader.ReadInt32();
            obj.Id = value;
            break;
          }
          case 2: {
            if (obj == null) {
              LinkEntityData created = new LinkEntityData(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created;
            }
            int value = reader.ReadInt32();
            obj.EType = value;
            obj.ETypeSpecified = true;
            break;
          }
          case 3: {
            if (obj == null) {
              LinkEntityData created = new LinkEntityData(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created;
            }
            // ReadSingle consumes four bytes; fed 00 00 C0 3F it returns 1.5, undoing the Write
            // example above.
            float value = reader.ReadSingle();
            obj.X = value;
            obj.XSpecified = true;
            break;
          }
          case 4: {
            if (obj == null) {
              LinkEntityData created = new LinkEntityData(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created;
            }
            float value = reader.ReadSingle();
            obj.Y = value;
            obj.YSpecified = true;
            break;
          }
          case 5: {
            if (obj == null) {
              LinkEntityData created = new LinkEntityData(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created;
            }
            float value = reader.ReadSingle();
            obj.Z = value;
            obj.ZSpecified = true;
            break;
          }
          case 6: {
            if (obj == null) {
              LinkEntityData created = new LinkEntityData(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created;
            }
            float value = reader.ReadSingle();
            obj.LinkX = value;
            obj.LinkXSpecified = true;
            break;
          }
          case 7: {
            if (obj == null) {
              LinkEntityData created = new LinkEntityData(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created;
            }
            float value = reader.ReadSingle();
            obj.LinkY = value;
            obj.LinkYSpecified = true;
            break;
          }
          case 8: {
            if (obj == null) {
              LinkEntityData created = new LinkEntityData(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created;
            }
            float value = reader.ReadSingle();
            obj.LinkZ = value;
            obj.LinkZSpecified = true;
            break;
          }
          case 9: {
            if (obj == null) {
              LinkEntityData created = new LinkEntityData(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created;
            }
            int value = reader.ReadInt32();
            obj.LinkPlayerId = value;
            obj.LinkPlayerIdSpecified = true;
            break;
          }
          case 10: {
            if (obj == null) {
              LinkEntityData created = new LinkEntityData(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created;
            }
            int value = reader.ReadInt32();
            obj.UsePlayerId = value;
            obj.UsePlayerIdSpecified = true;
            break;
          }
          default: {
            if (obj == null) {
              LinkEntityData created = new LinkEntityData(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created;
            }
            reader.AppendExtensionData(obj);
            break;
          }
        }
      }
      // With no fields in the input the result is a new instance whose Id is at its default and
      // all coordinates unset.
      if (obj == null) {
        LinkEntityData created = new LinkEntityData(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created;
      }
      return obj;
    }

    /// <summary>
    /// Encodes a LoginData as two 64-bit ids and two strings in field order 1 to 4, without any
    /// Specified flags: the ids are always written, the strings whenever they are not null.
    /// </summary>
    private static void Write(LoginData obj, global::ProtoBuf.ProtoWriter writer) {
      if (obj.GetType() != typeof(LoginData)) {
        global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(LoginData), obj.GetType());
      }
      // Both ids go out even at zero. Example: RoomId 300 writes header 0x08 then varint AC 02,
      // the low seven bits 0x2C with the continue bit set, then 0x02.
      long roomId = obj.RoomId;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
      global::ProtoBuf.ProtoWriter.WriteInt64(roomId, writer);
      long userId = obj.UserId;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
      global::ProtoBuf.ProtoWriter.WriteInt64(userId, writer);
      // A null Timestamp or Sign is left out of the output entirely, while an empty string is
      // still written as a header followed by length 0.
      string timestamp = obj.Timestamp;
      if (timestamp != null) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
        global::ProtoBuf.ProtoWriter.WriteString(timestamp, writer);
      }
      string sign = obj.Sign;
      if (sign != null) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, writer);
        global::ProtoBuf.ProtoWriter.WriteString(sign, writer);
      }
      // Unknown fields collected when this object was read are appended after field 4, so a
      // message passed through keeps data this code does not model.
      global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
  }
}
