/*
 * Converts three player data types to and from the protobuf wire format with protobuf-net's
 * ProtoWriter and ProtoReader: a bag of weapons, a list of bags with a separate C4 weapon, and the
 * write side of a player entity's state. Each Write method emits one field at a time as a header
 * (field number plus wire type) followed by the value. Nested messages are framed between
 * StartSubItem and EndSubItem around a recursive Write call, so data flows from PlayerBagListData
 * through PlayerBagData down to the BaseWeaponData overloads. Each Read method loops over field
 * headers, creates its object only when first needed, and merges values into any instance passed
 * in. Fields it does not recognise are stored as extension data, and every Write appends them at
 * the end, so a read-then-write round trip keeps them.
 */
using QUASATOR = SSJJ;
namespace SSJJ.Data {
  using System;
  using System.Collections.Generic;

  public sealed partial class ProtobufSerializer : global::ProtoBuf.Meta.TypeModel {
    /// <summary>
    /// Writes a PlayerBagData as a field 1 bag id, the optional weapon slots in fields 2 to 4, the
    /// repeated bomb weapons in field 5, and then any kept unknown fields.
    /// </summary>
    private static void Write(global::SSJJ.Data.PlayerBagData obj, global::ProtoBuf.ProtoWriter writer) {
      // Only the exact PlayerBagData type is accepted; an instance of a derived class throws
      // through ThrowUnexpectedSubtype, so none of its extra members are written without notice.
      if(((object)obj).GetType() != typeof(global::SSJJ.Data.PlayerBagData))
        global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::SSJJ.Data.PlayerBagData), ((object)obj).GetType());
      // These three locals are reused for every field below rather than declared per field.
      int num;
      global::SSJJ.Data.BaseWeaponData val;
      global::ProtoBuf.SubItemToken token;
      // BagId is written unconditionally, even when it is zero. Its tag byte is (1 << 3) | 0 = 8,
      // followed by the varint value.
      num = obj.BagId;
      // Int32 uses a Variant wire type, so a negative id is written as a ten-byte varint, while
      // small positive ids take one byte.
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
      global::ProtoBuf.ProtoWriter.WriteInt32(num, writer);
      // A weapon slot is written only when it is non-null, so an empty slot leaves no bytes at all
      // and a reader keeps its existing value for that field.
      val = obj.FirstWeapon;
      if (val != null) {
        // WireType.String marks a length-delimited payload. Here that payload is the nested weapon
        // message, not text.
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
        // StartSubItem opens a length-prefixed frame and returns the token that the matching
        // EndSubItem needs to close it. The two calls must stay paired around the nested Write, or
        // the length prefix and the stream position go wrong.
        token = global::ProtoBuf.ProtoWriter.StartSubItem(val, writer);
        Write(val, writer);
        global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
      }
      val = obj.SecondaryWeapon;
      if (val != null) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
        token = global::ProtoBuf.ProtoWriter.StartSubItem(val, writer);
        Write(val, writer);
        global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
      }
      val = obj.MeleeWeapon;
      if (val != null) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, writer);
        token = global::ProtoBuf.ProtoWriter.StartSubItem(val, writer);
        Write(val, writer);
        global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
      }
      // Bomb weapons form a repeated field that is not packed. Each element gets its own field 5
      // header and frame, in list order. A null or empty list writes nothing.
      if (obj.BombWeapons != null) {
        global::System.Collections.Generic.List<global::SSJJ.Data.BaseWeaponData> items = obj.BombWeapons;
        foreach (global::SSJJ.Data.BaseWeaponData item in items) {
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, writer);
          token = global::ProtoBuf.ProtoWriter.StartSubItem(item, writer);
          Write(item, writer);
          global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
      }
      // Re-emits any unknown fields kept from an earlier read, after all known fields.
      global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads one PlayerBagData message. When obj is non-null, fields found in the stream overwrite
    /// or merge into it; when obj is null, a new instance is made on the first field or at the end.
    /// The method returns the resulting object.
    /// </summary>
    private static global::SSJJ.Data.PlayerBagData Read(global::SSJJ.Data.PlayerBagData obj, global::ProtoBuf.ProtoReader reader) {
      int num;
      // ReadFieldHeader returns 0 at the end of the current message or sub-item frame, which ends
      // the loop. Fields may arrive in any order and are handled by number.
      while ((num = reader.ReadFieldHeader()) > 0) {
        global::ProtoBuf.SubItemToken token;
        switch (num) {
          case 1:
            // Every case repeats this lazy creation, so the object exists before any property is
            // set, whichever field comes first. NoteObject registers the new instance with the
            // reader.
            if (obj == null) { obj = new global::SSJJ.Data.PlayerBagData(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            // A repeated field 1 simply overwrites BagId, so the last value in the stream wins.
            obj.BagId = reader.ReadInt32();
            continue;
          case 2:
            if (obj == null) { obj = new global::SSJJ.Data.PlayerBagData(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            // Enters the length-delimited frame of the nested weapon message, so that the nested
            // Read stops at the frame end instead of consuming the parent's fields.
            token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
            // Passing the current FirstWeapon lets the nested Read merge into an existing weapon
            // instead of replacing it.
            global::SSJJ.Data.BaseWeaponData baseWeaponData_FirstWeapon = Read(obj.FirstWeapon, reader);
            global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
            // Assigns only a non-null result, so an existing slot is never cleared by this step.
            if (baseWeaponData_FirstWeapon != null) obj.FirstWeapon = baseWeaponData_FirstWeapon;
            continue;
          case 3:
            if (obj == null) { obj = new global::SSJJ.Data.PlayerBagData(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
            global::SSJJ.Data.BaseWeaponData baseWeaponData_SecondaryWeapon = Read(obj.SecondaryWeapon, reader);
            global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
            if (baseWeaponData_SecondaryWeapon != null) obj.SecondaryWeapon = baseWeaponData_SecondaryWeapon;
            continue;
          case 4:
            if (obj == null) { obj = new global::SSJJ.Data.PlayerBagData(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
            global::SSJJ.Data.BaseWeaponData baseWeaponData_MeleeWeapon = Read(obj.MeleeWeapon, reader);
            global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
            if (baseWeaponData_MeleeWeapon != null) obj.MeleeWeapon = baseWeaponData_MeleeWeapon;
            continue;
          case 5:
            if (obj == null) { obj = new global::SSJJ.Data.PlayerBagData(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            global::System.Collections.Generic.List<global::SSJJ.Data.BaseWeaponData> bombWeapons = obj.BombWeapons;
            if (bombWeapons == null) bombWeapons = new global::System.Collections.Generic.List<global::SSJJ.Data.BaseWeaponData>();
            // Remembers the field number, here 5, so that the loop below can pull further adjacent
            // entries of the same repeated field.
            int field = reader.FieldNumber;
            do {
              token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
              // Each element is read with a null target, so every entry becomes a new
              // BaseWeaponData instance rather than merging into an earlier one.
              global::SSJJ.Data.BaseWeaponData bombWeapon = Read((global::SSJJ.Data.BaseWeaponData)null, reader);
              global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
              bombWeapons.Add(bombWeapon);
            } while (reader.TryReadFieldHeader(field));
            continue;
          default:
            // Unknown field numbers are not dropped. AppendExtensionData stores the raw field on
            // obj, so the Write methods can emit it again.
            if (obj == null) { obj = new global::SSJJ.Data.PlayerBagData(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            reader.AppendExtensionData(obj);
            continue;
        }
      }
      // An empty message, such as a zero-length sub-item, still yields a fresh PlayerBagData with
      // default values, so callers never get null back from this method.
      if (obj == null) { obj = new global::SSJJ.Data.PlayerBagData(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
      return obj;
    }
    /// <summary>
    /// Writes a PlayerBagListData as an optional field 1 C4 weapon followed by each bag as a
    /// repeated field 2 sub-message, and then kept unknown fields.
    /// </summary>
    private static void Write(global::SSJJ.Data.PlayerBagListData obj, global::ProtoBuf.ProtoWriter writer) {
      // As with the bag type, only the exact PlayerBagListData type passes; a derived instance
      // throws.
      if(((object)obj).GetType() != typeof(global::SSJJ.Data.PlayerBagListData))
        global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::SSJJ.Data.PlayerBagListData), ((object)obj).GetType());
      global::SSJJ.Data.BaseWeaponData val;
      global::ProtoBuf.SubItemToken token;
      // The C4 weapon is written only when it is non-null; an absent weapon emits nothing for
      // field 1.
      val = obj.C4Weapon;
      if (val != null) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
        token = global::ProtoBuf.ProtoWriter.StartSubItem(val, writer);
        Write(val, writer);
        global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
      }
      // Every bag becomes its own field 2 frame in list order, and each frame is filled by the
      // PlayerBagData Write above. A bag's weapons therefore sit two frames deep inside the list
      // message.
      if (obj.Bags != null) {
        global::System.Collections.Generic.List<global::SSJJ.Data.PlayerBagData> items = obj.Bags;
        foreach (global::SSJJ.Data.PlayerBagData item in items) {
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
          token = global::ProtoBuf.ProtoWriter.StartSubItem(item, writer);
          Write(item, writer);
          global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
      }
      // Appends kept unknown fields after the known fields, as in the bag writer.
      global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads a PlayerBagListData, merging into obj when one is passed. It follows the same
    /// lazy-creation and extension-data rules as the PlayerBagData reader.
    /// </summary>
    private static global::SSJJ.Data.PlayerBagListData Read(global::SSJJ.Data.PlayerBagListData obj, global::ProtoBuf.ProtoReader reader) {
      int num;
      while ((num = reader.ReadFieldHeader()) > 0) {
        global::ProtoBuf.SubItemToken token;
        switch (num) {
          case 1:
            if (obj == null) { obj = new global::SSJJ.Data.PlayerBagListData(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
            // Reads the C4 weapon into the existing instance if there is one. The weapon is
            // assigned only when the result is non-null.
            global::SSJJ.Data.BaseWeaponData baseWeaponData_C4Weapon = Read(obj.C4Weapon, reader);
            global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
            if (baseWeaponData_C4Weapon != null) obj.C4Weapon = baseWeaponData_C4Weapon;
            continue;
          case 2:
            if (obj == null) { obj = new global::SSJJ.Data.PlayerBagListData(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            global::System.Collections.Generic.List<global::SSJJ.Data.PlayerBagData> bags = obj.Bags;
            if (bags == null) bags = new global::System.Collections.Generic.List<global::SSJJ.Data.PlayerBagData>();
            // Keeps field number 2, so that runs of adjacent bag entries are read without going
            // back to the outer switch.
            int field = reader.FieldNumber;
            do {
              token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
              // Each bag is read with a null target, so the PlayerBagData reader creates a new bag
              // per entry. A zero-length entry still produces a bag with default values.
              global::SSJJ.Data.PlayerBagData bag = Read((global::SSJJ.Data.PlayerBagData)null, reader);
              global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
              bags.Add(bag);
            } while (reader.TryReadFieldHeader(field));
            continue;
          default:
            // Fields with unknown numbers are stored as extension data on the list object.
            if (obj == null) { obj = new global::SSJJ.Data.PlayerBagListData(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            reader.AppendExtensionData(obj);
            continue;
        }
      }
      // A stream with no fields still returns a new, empty PlayerBagListData rather than null.
      if (obj == null) { obj = new global::SSJJ.Data.PlayerBagListData(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
      return obj;
    }
    /// <summary>
    /// Writes a PlayerEntityData. Id is written unconditionally, each other scalar or string only
    /// when its matching Specified flag is true, Events and Velocity only when they are non-null,
    /// and kept unknown fields last. Field numbers rise through the method but leave gaps, for
    /// example 11, 18 and 21 to 100 are never written.
    /// </summary>
    private static void Write(global::SSJJ.Data.PlayerEntityData obj, global::ProtoBuf.ProtoWriter writer) {
      // Only the exact PlayerEntityData type is accepted; a subclass instance throws before any
      // bytes are written.
      if(((object)obj).GetType() != typeof(global::SSJJ.Data.PlayerEntityData))
        global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::SSJJ.Data.PlayerEntityData), ((object)obj).GetType());
      // num and val are reused for every int and float field below. The long, string and bool
      // values use their own locals.
      int num;
      float val;
      // Id has no Specified guard, so it is present in every message, with a value of 0 when
      // unset.
      num = obj.Id;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
      global::ProtoBuf.ProtoWriter.WriteInt32(num, writer);
      // A Specified flag, rather than the value itself, decides whether a field is sent. A flag
      // set with EType 0 still writes field 2 with value 0, while a cleared flag omits the field
      // entirely.
      if(obj.ETypeSpecified) {
        num = obj.EType;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt32(num, writer);
      }
      // Floats use the Fixed32 wire type and always take four bytes after the header, whatever
      // their value.
      if(obj.XSpecified) {
        val = obj.X;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Fixed32, writer);
        global::ProtoBuf.ProtoWriter.WriteSingle(val, writer);
      }
      if(obj.YSpecified) {
        val = obj.Y;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Fixed32, writer);
        global::ProtoBuf.ProtoWriter.WriteSingle(val, writer);
      }
      if(obj.ZSpecified) {
        val = obj.Z;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Fixed32, writer);
        global::ProtoBuf.ProtoWriter.WriteSingle(val, writer);
      }
      if(obj.ClientTimeSpecified) {
        num = obj.ClientTime;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt32(num, writer);
      }
      if(obj.CmdSequenceSpecified) {
        num = obj.CmdSequence;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt32(num, writer);
      }
      if(obj.ViewYawSpecified) {
        val = obj.ViewYaw;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Fixed32, writer);
        global::ProtoBuf.ProtoWriter.WriteSingle(val, writer);
      }
      if(obj.ViewPitchSpecified) {
        val = obj.ViewPitch;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Fixed32, writer);
        global::ProtoBuf.ProtoWriter.WriteSingle(val, writer);
      }
      if(obj.MoveYawSpecified) {
        val = obj.MoveYaw;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Fixed32, writer);
        global::ProtoBuf.ProtoWriter.WriteSingle(val, writer);
      }
      if(obj.LegsAnimSpecified) {
        num = obj.LegsAnim;
        // Field numbers 16 and above need a two-byte tag. For example, field 101 with wire type
        // String gives (101 << 3) | 2 = 810, which takes two varint bytes.
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt32(num, writer);
      }
      if(obj.TorsoAnimSpecified) {
        num = obj.TorsoAnim;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt32(num, writer);
      }
      if(obj.ViewAnimSpecified) {
        num = obj.ViewAnim;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(14, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt32(num, writer);
      }
      if(obj.RenderTimeSpecified) {
        num = obj.RenderTime;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(15, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt32(num, writer);
      }
      if(obj.CharacterIdSpecified) {
        long characterId = obj.CharacterId;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(16, global::ProtoBuf.WireType.Variant, writer);
        // CharacterId is the only Int64 field here. It is still written as a Variant, so large or
        // negative values take up to ten bytes.
        global::ProtoBuf.ProtoWriter.WriteInt64(characterId, writer);
      }
      if(obj.LeftViewAnimSpecified) {
        num = obj.LeftViewAnim;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(17, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt32(num, writer);
      }
      if(obj.LeftViewAnimationTimerSpecified) {
        num = obj.LeftViewAnimationTimer;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(19, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt32(num, writer);
      }
      if(obj.OtherHeadEnlargeSpecified) {
        val = obj.OtherHeadEnlarge;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(20, global::ProtoBuf.WireType.Fixed32, writer);
        global::ProtoBuf.ProtoWriter.WriteSingle(val, writer);
      }
      if(obj.PlayerNameSpecified) {
        string str = obj.PlayerName;
        // A string field needs both its Specified flag and a non-null value; a null string is
        // skipped even when the flag is set.
        if (str != null) {
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(101, global::ProtoBuf.WireType.String, writer);
          // WriteString writes the text as a length-prefixed byte payload under the String wire
          // type. An empty string still writes a header and a zero length.
          global::ProtoBuf.ProtoWriter.WriteString(str, writer);
        }
      }
      if(obj.CareerSpecified) {
        string str = obj.Career;
        if (str != null) {
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(102, global::ProtoBuf.WireType.String, writer);
          global::ProtoBuf.ProtoWriter.WriteString(str, writer);
        }
      }
      if(obj.InvincibleTimeSpecified) {
        num = obj.InvincibleTime;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(103, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt32(num, writer);
      }
      if(obj.CurrentWeaponSpecified) {
        num = obj.CurrentWeapon;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(104, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt32(num, writer);
      }
      if(obj.CurrentWeaponNameSpecified) {
        string str = obj.CurrentWeaponName;
        if (str != null) {
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(105, global::ProtoBuf.WireType.String, writer);
          global::ProtoBuf.ProtoWriter.WriteString(str, writer);
        }
      }
      if(obj.CurrentHandNameSpecified) {
        string str = obj.CurrentHandName;
        if (str != null) {
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(106, global::ProtoBuf.WireType.String, writer);
          global::ProtoBuf.ProtoWriter.WriteString(str, writer);
        }
      }
      if(obj.FovSpecified) {
        num = obj.Fov;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(107, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt32(num, writer);
      }
      if(obj.LastFovSpecified) {
        num = obj.LastFov;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(108, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt32(num, writer);
      }
      if(obj.ResumeZoomSpecified) {
        // Booleans are written as a Variant, one byte of 0 or 1 after the header.
        bool flag = obj.ResumeZoom;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(109, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteBoolean(flag, writer);
      }
      if(obj.LegsAnimationTimerSpecified) {
        num = obj.LegsAnimationTimer;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(118, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt32(num, writer);
      }
      if(obj.TorsoAnimationTimerSpecified) {
        num = obj.TorsoAnimationTimer;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(119, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt32(num, writer);
      }
      if(obj.ViewAnimationTimerSpecified) {
        num = obj.ViewAnimationTimer;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(120, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt32(num, writer);
      }
      if(obj.IsDeadSpecified) {
        bool flag = obj.IsDead;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(123, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteBoolean(flag, writer);
      }
      if(obj.DeadTimerSpecified) {
        num = obj.DeadTimer;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(124, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt32(num, writer);
      }
      if(obj.MovingSpecified) {
        bool flag = obj.Moving;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(125, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteBoolean(flag, writer);
      }
      // Events has no Specified flag; a non-null list writes one field 126 entry per int in list
      // order. This is an unpacked repeated field, so each value carries its own two-byte tag, and
      // an empty list writes nothing.
      if (obj.Events != null) {
        global::System.Collections.Generic.List<int> items = obj.Events;
        foreach (int item in items) {
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(126, global::ProtoBuf.WireType.Variant, writer);
          global::ProtoBuf.ProtoWriter.WriteInt32(item, writer);
        }
      }
      if(obj.HpSpecified) {
        num = obj.Hp;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(127, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt32(num, writer);
      }
      // Velocity has no Specified flag either. It is written as a nested Vector3DData message
      // whenever the reference is non-null.
      global::SSJJ.Data.Vector3DData velocity;
      global::ProtoBuf.SubItemToken token;
      velocity = obj.Velocity;
      if (velocity != null) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(128, global::ProtoBuf.WireType.String, writer);
        // The token from StartSubItem must reach EndSubItem after the nested Vector3DData Write,
        // so that the length prefix of field 128 matches the bytes written.
        token = global::ProtoBuf.ProtoWriter.StartSubItem(velocity, writer);
        Write(velocity, writer);
        global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
      }
      if(obj.GroundEntityNumSpecified) {
        num = obj.GroundEntityNum;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(129, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt32(num, writer);
      }
      if(obj.OnGroundSpecified) {
        bool flag = obj.OnGround;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(131, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteBoolean(flag, writer);
      }
      if(obj.BeingHitSpecified) {
        bool flag = obj.BeingHit;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(132, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteBoolean(flag, writer);
      }
      if(obj.BeingHitTimeSpecified) {
        num = obj.BeingHitTime;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(133, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt32(num, writer);
      }
      if(obj.PunchYawSpecified) {
        val = obj.PunchYaw;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(134, global::ProtoBuf.WireType.Fixed32, writer);
        global::ProtoBuf.ProtoWriter.WriteSingle(val, writer);
      }
      if(obj.PunchPitchSpecified) {
        val = obj.PunchPitch;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(135, global::ProtoBuf.WireType.Fixed32, writer);
        global::ProtoBuf.ProtoWriter.WriteSingle(val, writer);
      }
      if(obj.PunchRollSpecified) {
        val = obj.PunchRoll;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(136, global::ProtoBuf.WireType.Fixed32, writer);
        global::ProtoBuf.ProtoWriter.WriteSingle(val, writer);
      }
      if(obj.ViewHeightSpecified) {
        val = obj.ViewHeight;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(137, global::ProtoBuf.WireType.Fixed32, writer);
        global::ProtoBuf.ProtoWriter.WriteSingle(val, writer);
      }
      if(obj.TeamSpecified) {
        num = obj.Team;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(138, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt32(num, writer);
      }
      if(obj.DuckStateSpecified) {
        num = obj.DuckState;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(139, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt32(num, writer);
      }
      if(obj.DuckTimeSpecified) {
        num = obj.DuckTime;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(140, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt32(num, writer);
      }
      if(obj.StaminaSpecified) {
        val = obj.Stamina;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(141, global::ProtoBuf.WireType.Fixed32, writer);
        global::ProtoBuf.ProtoWriter.WriteSingle(val, writer);
      }
      if(obj.TorsoAnimStartTimeSpecified) {
        num = obj.TorsoAnimStartTime;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(142, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt32(num, writer);
      }
      if(obj.LegsSpeedAnimTimeSpecified) {
        num = obj.LegsSpeedAnimTime;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(143, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt32(num, writer);
      }
      if(obj.CurrentBagIdSpecified) {
        num = obj.CurrentBagId;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(144, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt32(num, writer);
      }
      if(obj.CanChangeBagSpecified) {
        bool flag = obj.CanChangeBag;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(145, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteBoolean(flag, writer);
      }
      if(obj.DecayTimeSpecified) {
        num = obj.DecayTime;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(146, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt32(num, writer);
      }
      if(obj.HasC4Specified) {
        bool flag = obj.HasC4;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(147, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteBoolean(flag, writer);
      }
      if(obj.PlayerStateFlagSpecified) {
        // PlayerStateFlag goes out as a plain Int32 varint; any bit layout within it is not
        // interpreted here.
        num = obj.PlayerStateFlag;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(150, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt32(num, writer);
      }
      // Velocity2D is an int field separate from the Velocity sub-message above. It has its own
      // flag and field number 151.
      if(obj.Velocity2DSpecified) {
        num = obj.Velocity2D;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(151, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt32(num, writer);
      }
      if(obj.ArmorHeadSpecified) {
        bool flag = obj.ArmorHead;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(152, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteBoolean(flag, writer);
      }
      if(obj.ArmorBodySpecified) {
        bool flag = obj.ArmorBody;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(153, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteBoolean(flag, writer);
      }
      if(obj.C4FlagSpecified) {
        bool flag = obj.C4Flag;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(154, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteBoolean(flag, writer);
      }
      if(obj.MaxHpSpecified) {
        num = obj.MaxHp;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(156, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt32(num, writer);
      }
      if(obj.BiochemicalSerumSpecified) {
        bool flag = obj.BiochemicalSerum;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(157, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteBoolean(flag, writer);
      }
      if(obj.TeamIdSpecified) {
        num = obj.TeamId;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(158, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt32(num, writer);
      }
      if(obj.BiochemicalMagazineFlagSpecified) {
        bool flag = obj.BiochemicalMagazineFlag;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(159, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteBoolean(flag, writer);
      }
      if(obj.BackAccessorySpecified) {
        string str = obj.BackAccessory;
        if (str != null) {
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(160, global::ProtoBuf.WireType.String, writer);
          global::ProtoBuf.ProtoWriter.WriteString(str, writer);
        }
      }
      if(obj.CurrentWeaponIndexSpecified) {
        num = obj.CurrentWeaponIndex;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(161, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt32(num, writer);
      }
      if(obj.CanReliveTimeSpecified) {
        num = obj.CanReliveTime;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(162, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt32(num, writer);
      }
      if(obj.DetectorFlagSpecified) {
        bool flag = obj.DetectorFlag;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(163, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteBoolean(flag, writer);
      }
      if(obj.HeadEnlargeSpecified) {
        val = obj.HeadEnlarge;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(164, global::ProtoBuf.WireType.Fixed32, writer);
        global::ProtoBuf.ProtoWriter.WriteSingle(val, writer);
      }
      if(obj.ScaleSpecified) {
        val = obj.Scale;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(165, global::ProtoBuf.WireType.Fixed32, writer);
        global::ProtoBuf.ProtoWriter.WriteSingle(val, writer);
      }
      if(obj.IsBotSpecified) {
        bool flag = obj.IsBot;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(166, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteBoolean(flag, writer);
      }
      if(obj.IsFreezeSpecified) {
        bool flag = obj.IsFreeze;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(167, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteBoolean(flag, writer);
      }
      if(obj.CurrentWeaponSubTypeSpecified) {
        num = obj.CurrentWeaponSubType;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(168, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt32(num, writer);
      }
      if(obj.CurrentWeaponLevelSpecified) {
        num = obj.CurrentWeaponLevel;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(169, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt32(num, writer);
      }
      // Writes back unknown fields kept from an earlier read of this entity, after all known
      // fields, so a read-modify-write cycle does not lose them.
      global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
  }

}
