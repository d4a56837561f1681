/*
 * Converts a set of game data classes and two enums to and from the protocol buffer wire format,
 * using protobuf-net's ProtoReader and ProtoWriter. Each message Write first checks the exact
 * runtime type. It then emits the fields in ascending field-number order, mostly only those whose
 * Specified flag is set, and finally appends any unknown fields the object holds. Each message
 * Read loops over field headers, creates the object on the first field, and stores every value
 * with its Specified flag. Unrecognised fields go to extension data, so they survive a read
 * followed by a write. Enum values are mapped member by member to fixed wire numbers, and any
 * other value throws, while LoginData's reader instead requires all four of its fields.
 */
#pragma warning disable CS1591, CS0612

namespace SSJJ.Data
{

  public sealed partial class ProtobufSerializer : ProtoBuf.Meta.TypeModel
  {
    /// <summary>
    /// Builds or fills a LoginData from the reader. When the caller passes an instance the fields
    /// are merged into it; otherwise one is created when the first field arrives. Fields may come
    /// in any order, and a repeated field overwrites the value read before it.
    /// </summary>
    private static LoginData Read(LoginData instance, ProtoBuf.ProtoReader reader)
    {
      int fieldNumber;
      int seen = 0;   // one bit per required field read: 1 << 1 .. 1 << 4
      // ReadFieldHeader returns 0 at the end of the message, which ends the loop. Every case must
      // consume its value, so the next header is read from the right position.
      while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        switch (fieldNumber)
        {
      case 1:    // RoomId
        // A repeated RoomId only sets the same bit again, so seen records which fields appeared,
        // not how often.
        seen |= 1 << 1;
      {  if (instance == null)
          {  instance = new LoginData();ProtoBuf.ProtoReader.NoteObject(instance, reader);  }
        // RoomId, like UserId below, is read as a 64-bit varint, and LoginData has no Specified
        // flags to record its presence.
        long __fieldValue = reader.ReadInt64();
            instance.RoomId =  __fieldValue;
            break;
      }
      case 2:    // UserId
        seen |= 1 << 2;
      {  if (instance == null)
          {  instance = new LoginData();ProtoBuf.ProtoReader.NoteObject(instance, reader);  }
        long __fieldValue = reader.ReadInt64();
            instance.UserId =  __fieldValue;
            break;
      }
      case 3:    // Timestamp
        seen |= 1 << 3;
      {  if (instance == null)
          {  instance = new LoginData();ProtoBuf.ProtoReader.NoteObject(instance, reader);  }
        string __fieldValue = reader.ReadString();
            // When ReadString yields null, any earlier Timestamp is left as it was, yet the seen
            // bit above is already set, so the required-field check still counts Timestamp as
            // present.
            if (__fieldValue != null) instance.Timestamp = __fieldValue;
            break;
      }
      case 4:    // Sign
        seen |= 1 << 4;
      {  if (instance == null)
          {  instance = new LoginData();ProtoBuf.ProtoReader.NoteObject(instance, reader);  }
        string __fieldValue = reader.ReadString();
            if (__fieldValue != null) instance.Sign = __fieldValue;
            break;
      }
          default:
            {  if (instance == null)
              {  instance = new LoginData();ProtoBuf.ProtoReader.NoteObject(instance, reader);  }
                // Field numbers outside 1 to 4 are kept on the instance as extension data rather
                // than discarded, and they do not touch seen.
                reader.AppendExtensionData(instance);
              }
            break;
        }

      // The instance is created even for an empty message, which the check below then refuses.
      if (instance == null)
      {  instance = new LoginData();ProtoBuf.ProtoReader.NoteObject(instance, reader);  }
      // All four fields are required, so a message missing any of them fails to read.
      if (seen != 0x1E) throw new ProtoBuf.ProtoException("LoginData: a required field is missing");
      // Example: a message holding RoomId, UserId and Sign but no Timestamp ends with seen = 2 + 4
      // + 16 = 0x16, not 0x1E, so the check above throws before this return.
      return instance;
    }

  }
  public sealed partial class ProtobufSerializer : ProtoBuf.Meta.TypeModel
  {
    /// <summary>
    /// Writes Energy as field 1 and MaxEnergy as field 2, each only when its Specified flag is
    /// true, so an unset value is absent from the output rather than written as 0.
    /// </summary>
    private static void Write(MechHumanLvUpData instance, ProtoBuf.ProtoWriter writer)
    {
      // Only this exact type is accepted, because only its own fields are written here; an
      // instance of a subclass throws instead.
      if (instance.GetType() != typeof(MechHumanLvUpData)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(MechHumanLvUpData), instance.GetType());

      // The header packs field number 1 with the Variant wire type, and the value follows as a
      // varint.
      if (instance.EnergySpecified) {  int __value = instance.Energy;  ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);   ProtoBuf.ProtoWriter.WriteInt32(__value, writer); }
      if (instance.MaxEnergySpecified) {  int __value = instance.MaxEnergy;  ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);   ProtoBuf.ProtoWriter.WriteInt32(__value, writer); }
      // Unknown fields captured by Read's default case are written after the known ones, so data
      // this code does not understand passes through a read-write cycle.
      ProtoBuf.ProtoWriter.AppendExtensionData(instance, writer);
      
    }
  }
  public sealed partial class ProtobufSerializer : ProtoBuf.Meta.TypeModel
  {
    /// <summary>
    /// Reads a MechHumanLvUpData, setting each Specified flag when its field is present. A field
    /// absent from the message leaves both its value and its flag as the instance already had them.
    /// </summary>
    private static MechHumanLvUpData Read(MechHumanLvUpData instance, ProtoBuf.ProtoReader reader)
    {
      int fieldNumber;
      while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        switch (fieldNumber)
        {
      case 1:    // Energy
      {  if (instance == null)
          {  instance = new MechHumanLvUpData();ProtoBuf.ProtoReader.NoteObject(instance, reader);  }
        int? __fieldValue = reader.ReadInt32();
            instance.Energy =  (int)(__fieldValue!=null?__fieldValue.Value:0);
            // Setting the flag here is what makes Write emit Energy again, even when the value
            // read is 0.
            instance.EnergySpecified = true;
            break;
      }
      case 2:    // MaxEnergy
      {  if (instance == null)
          {  instance = new MechHumanLvUpData();ProtoBuf.ProtoReader.NoteObject(instance, reader);  }
        int? __fieldValue = reader.ReadInt32();
            instance.MaxEnergy =  (int)(__fieldValue!=null?__fieldValue.Value:0);
            instance.MaxEnergySpecified = true;
            break;
      }
          default:
            {  if (instance == null)
              {  instance = new MechHumanLvUpData();ProtoBuf.ProtoReader.NoteObject(instance, reader);  }
                // Unrecognised field numbers are stored as extension data so that Write can append
                // them again.
                reader.AppendExtensionData(instance);
              }
            break;
        }

      // An empty message still produces a new object, so the caller never gets null back.
      if (instance == null)
      {  instance = new MechHumanLvUpData();ProtoBuf.ProtoReader.NoteObject(instance, reader);  }
      return instance;
    }

  }
  public sealed partial class ProtobufSerializer : ProtoBuf.Meta.TypeModel
  {
    /// <summary>
    /// Cid has no Specified flag and is always written as field 1, even when it is 0; Type and Time
    /// are written only when flagged.
    /// </summary>
    private static void Write(MechWarriorChargeGiftData instance, ProtoBuf.ProtoWriter writer)
    {
      if (instance.GetType() != typeof(MechWarriorChargeGiftData)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(MechWarriorChargeGiftData), instance.GetType());

      {  long __value = instance.Cid;  ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);   ProtoBuf.ProtoWriter.WriteInt64(__value, writer); }
      // The enum is written by member, not by cast, so MOVESPEEDBUFF goes out as 2. A value
      // outside the five named members, such as one cast from an int, throws through
      // ThrowEnumException instead of being written.
      if (instance.TypeSpecified) {  MechWarriorChargeGiftType __value = instance.Type;  ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);   switch (__value) {  case MechWarriorChargeGiftType.NOBUFF:  ProtoBuf.ProtoWriter.WriteInt32(0, writer);  break;  case MechWarriorChargeGiftType.WEAPONNOCONSUMECLIPBUFF:  ProtoBuf.ProtoWriter.WriteInt32(1, writer);  break;  case MechWarriorChargeGiftType.MOVESPEEDBUFF:  ProtoBuf.ProtoWriter.WriteInt32(2, writer);  break;  case MechWarriorChargeGiftType.MAXHPBUFF:  ProtoBuf.ProtoWriter.WriteInt32(3, writer);  break;  case MechWarriorChargeGiftType.SUPERJUMPBUFF:  ProtoBuf.ProtoWriter.WriteInt32(4, writer);  break; default: ProtoBuf.ProtoWriter.ThrowEnumException(writer, __value); break;  } }
      if (instance.TimeSpecified) {  int __value = instance.Time;  ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);   ProtoBuf.ProtoWriter.WriteInt32(__value, writer); }
      // Any stored unknown fields follow the three known ones.
      ProtoBuf.ProtoWriter.AppendExtensionData(instance, writer);
      
    }
  }
  public sealed partial class ProtobufSerializer : ProtoBuf.Meta.TypeModel
  {
    /// <summary>
    /// Reads a MechWarriorChargeGiftData. Cid is stored without a flag, so after the read nothing
    /// shows whether it was in the message.
    /// </summary>
    private static MechWarriorChargeGiftData Read(MechWarriorChargeGiftData instance, ProtoBuf.ProtoReader reader)
    {
      int fieldNumber;
      while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        switch (fieldNumber)
        {
      case 1:    // Cid
      {  if (instance == null)
          {  instance = new MechWarriorChargeGiftData();ProtoBuf.ProtoReader.NoteObject(instance, reader);  }
        long __fieldValue = reader.ReadInt64();
            instance.Cid =  __fieldValue;
            break;
      }
      case 2:    // Type
      {  if (instance == null)
          {  instance = new MechWarriorChargeGiftData();ProtoBuf.ProtoReader.NoteObject(instance, reader);  }
        int __enum = reader.ReadInt32();
            // Wire numbers 0 to 4 map back to the members Write uses, so 3 gives MAXHPBUFF. Any
            // other number, such as 5 or a negative value, throws and fails the whole read rather
            // than being kept as extension data.
            switch (__enum) {  case 0: instance.Type = MechWarriorChargeGiftType.NOBUFF; break; case 1: instance.Type = MechWarriorChargeGiftType.WEAPONNOCONSUMECLIPBUFF; break; case 2: instance.Type = MechWarriorChargeGiftType.MOVESPEEDBUFF; break; case 3: instance.Type = MechWarriorChargeGiftType.MAXHPBUFF; break; case 4: instance.Type = MechWarriorChargeGiftType.SUPERJUMPBUFF; break; default: reader.ThrowEnumException(typeof(MechWarriorChargeGiftType), __enum);  break;
}
            // This flag is reached only after a valid mapping, because the default branch throws
            // first.
            instance.TypeSpecified = true;
            break;
      }
      case 3:    // Time
      {  if (instance == null)
          {  instance = new MechWarriorChargeGiftData();ProtoBuf.ProtoReader.NoteObject(instance, reader);  }
        int? __fieldValue = reader.ReadInt32();
            // Time is stored as the varint read, and its flag marks it as present for the next
            // Write.
            instance.Time =  (int)(__fieldValue!=null?__fieldValue.Value:0);
            instance.TimeSpecified = true;
            break;
      }
          default:
            {  if (instance == null)
              {  instance = new MechWarriorChargeGiftData();ProtoBuf.ProtoReader.NoteObject(instance, reader);  }
                // Unknown fields are kept on the object for Write to append.
                reader.AppendExtensionData(instance);
              }
            break;
        }

      // An empty message returns a fresh object with nothing flagged.
      if (instance == null)
      {  instance = new MechWarriorChargeGiftData();ProtoBuf.ProtoReader.NoteObject(instance, reader);  }
      return instance;
    }

  }
  public sealed partial class ProtobufSerializer : ProtoBuf.Meta.TypeModel
  {
    /// <summary>
    /// Writes the enum on its own as field 1, with the same 0 to 4 mapping used inside
    /// MechWarriorChargeGiftData; an unlisted value throws.
    /// </summary>
    private static void Write(MechWarriorChargeGiftType instance, ProtoBuf.ProtoWriter writer)
    {ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);   switch (instance) {  case MechWarriorChargeGiftType.NOBUFF:  ProtoBuf.ProtoWriter.WriteInt32(0, writer);  break;  case MechWarriorChargeGiftType.WEAPONNOCONSUMECLIPBUFF:  ProtoBuf.ProtoWriter.WriteInt32(1, writer);  break;  case MechWarriorChargeGiftType.MOVESPEEDBUFF:  ProtoBuf.ProtoWriter.WriteInt32(2, writer);  break;  case MechWarriorChargeGiftType.MAXHPBUFF:  ProtoBuf.ProtoWriter.WriteInt32(3, writer);  break;  case MechWarriorChargeGiftType.SUPERJUMPBUFF:  ProtoBuf.ProtoWriter.WriteInt32(4, writer);  break; default: ProtoBuf.ProtoWriter.ThrowEnumException(writer, instance); break;  }}
  }
  public sealed partial class ProtobufSerializer : ProtoBuf.Meta.TypeModel
  {
    /// <summary>
    /// The instance argument is ignored, and the result comes only from the reader. Unlike the
    /// message reader's switch, this accepts any integer the enum declares and casts it directly.
    /// The two paths agree only while the members' numeric values are 0 to 4 in the order the
    /// switch lists them.
    /// </summary>
    private static MechWarriorChargeGiftType Read(MechWarriorChargeGiftType instance, ProtoBuf.ProtoReader reader)
    {
      int __enum = reader.ReadInt32(); if (!System.Enum.IsDefined(typeof(MechWarriorChargeGiftType), __enum)) reader.ThrowEnumException(typeof(MechWarriorChargeGiftType), __enum); return (MechWarriorChargeGiftType)__enum;
    }

  }
  public sealed partial class ProtobufSerializer : ProtoBuf.Meta.TypeModel
  {
    /// <summary>
    /// Writes up to eight fields, numbered 1 to 8, in order, each gated by its Specified flag.
    /// Example: with only LvSpecified and ExpSpecified set, the output holds fields 1 and 2 and
    /// then any extension data.
    /// </summary>
    private static void Write(MechWarriorLvUpData instance, ProtoBuf.ProtoWriter writer)
    {
      if (instance.GetType() != typeof(MechWarriorLvUpData)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(MechWarriorLvUpData), instance.GetType());

      if (instance.LvSpecified) {  int __value = instance.Lv;  ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);   ProtoBuf.ProtoWriter.WriteInt32(__value, writer); }
      if (instance.ExpSpecified) {  int __value = instance.Exp;  ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);   ProtoBuf.ProtoWriter.WriteInt32(__value, writer); }
      if (instance.MaxExpSpecified) {  int __value = instance.MaxExp;  ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);   ProtoBuf.ProtoWriter.WriteInt32(__value, writer); }
      if (instance.EnergySpecified) {  int __value = instance.Energy;  ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);   ProtoBuf.ProtoWriter.WriteInt32(__value, writer); }
      if (instance.MaxEnergySpecified) {  int __value = instance.MaxEnergy;  ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);   ProtoBuf.ProtoWriter.WriteInt32(__value, writer); }
      if (instance.EnergySpeedSpecified) {  int __value = instance.EnergySpeed;  ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer);   ProtoBuf.ProtoWriter.WriteInt32(__value, writer); }
      // The bool is written as a Variant, so true goes out as 1 and false as 0.
      if (instance.ChargeEffectSpecified) {  bool __value = instance.ChargeEffect;  ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, writer);   ProtoBuf.ProtoWriter.WriteBoolean(__value, writer); }
      // ChargeName needs both its flag and a non-null value. When the flag is set but the value is
      // null, nothing is written for field 8 and no error is raised.
      if (instance.ChargeNameSpecified)
          {  string __value = instance.ChargeName; if (__value != null) {  ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.String, writer);   ProtoBuf.ProtoWriter.WriteString(__value, writer);} }
      // Extension data comes last, after field 8.
      ProtoBuf.ProtoWriter.AppendExtensionData(instance, writer);
      
    }
  }
  public sealed partial class ProtobufSerializer : ProtoBuf.Meta.TypeModel
  {
    /// <summary>
    /// Reads a MechWarriorLvUpData field by field into the given or a new instance. Each field
    /// found sets its value and its flag, and fields not in the message are left unchanged.
    /// </summary>
    private static MechWarriorLvUpData Read(MechWarriorLvUpData instance, ProtoBuf.ProtoReader reader)
    {
      int fieldNumber;
      while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        switch (fieldNumber)
        {
      case 1:    // Lv
      {  if (instance == null)
          {  instance = new MechWarriorLvUpData();ProtoBuf.ProtoReader.NoteObject(instance, reader);  }
        int? __fieldValue = reader.ReadInt32();
            // Lv becomes the varint read, and 0 is stored and flagged like any other value.
            instance.Lv =  (int)(__fieldValue!=null?__fieldValue.Value:0);
            instance.LvSpecified = true;
            break;
      }
      case 2:    // Exp
      {  if (instance == null)
          {  instance = new MechWarriorLvUpData();ProtoBuf.ProtoReader.NoteObject(instance, reader);  }
        int? __fieldValue = reader.ReadInt32();
            instance.Exp =  (int)(__fieldValue!=null?__fieldValue.Value:0);
            instance.ExpSpecified = true;
            break;
      }
      case 3:    // MaxExp
      {  if (instance == null)
          {  instance = new MechWarriorLvUpData();ProtoBuf.ProtoReader.NoteObject(instance, reader);  }
        int? __fieldValue = reader.ReadInt32();
            instance.MaxExp =  (int)(__fieldValue!=null?__fieldValue.Value:0);
            instance.MaxExpSpecified = true;
            break;
      }
      case 4:    // Energy
      {  if (instance == null)
          {  instance = new MechWarriorLvUpData();ProtoBuf.ProtoReader.NoteObject(instance, reader);  }
        int? __fieldValue = reader.ReadInt32();
            instance.Energy =  (int)(__fieldValue!=null?__fieldValue.Value:0);
            instance.EnergySpecified = true;
            break;
      }
      case 5:    // MaxEnergy
      {  if (instance == null)
          {  instance = new MechWarriorLvUpData();ProtoBuf.ProtoReader.NoteObject(instance, reader);  }
        int? __fieldValue = reader.ReadInt32();
            instance.MaxEnergy =  (int)(__fieldValue!=null?__fieldValue.Value:0);
            instance.MaxEnergySpecified = true;
            break;
      }
      case 6:    // EnergySpeed
      {  if (instance == null)
          {  instance = new MechWarriorLvUpData();ProtoBuf.ProtoReader.NoteObject(instance, reader);  }
        int? __fieldValue = reader.ReadInt32();
            instance.EnergySpeed =  (int)(__fieldValue!=null?__fieldValue.Value:0);
            instance.EnergySpeedSpecified = true;
            break;
      }
      case 7:    // ChargeEffect
      {  if (instance == null)
          {  instance = new MechWarriorLvUpData();ProtoBuf.ProtoReader.NoteObject(instance, reader);  }
        bool? __fieldValue = reader.ReadBoolean();
            // ChargeEffect is read as a varint boolean and flagged, so a false value is still
            // written back by Write.
            instance.ChargeEffect =  (bool)(__fieldValue!=null?__fieldValue.Value:false);
            instance.ChargeEffectSpecified = true;
            break;
      }
      case 8:    // ChargeName
      {  if (instance == null)
          {  instance = new MechWarriorLvUpData();ProtoBuf.ProtoReader.NoteObject(instance, reader);  }
        string __fieldValue = reader.ReadString();
            // A null string keeps the previous ChargeName, but the flag below is set either way.
            if (__fieldValue != null) instance.ChargeName = __fieldValue;
            instance.ChargeNameSpecified = true;
            break;
      }
          default:
            {  if (instance == null)
              {  instance = new MechWarriorLvUpData();ProtoBuf.ProtoReader.NoteObject(instance, reader);  }
                // Unrecognised field numbers are kept as extension data.
                reader.AppendExtensionData(instance);
              }
            break;
        }

      // An empty message yields a new instance rather than null.
      if (instance == null)
      {  instance = new MechWarriorLvUpData();ProtoBuf.ProtoReader.NoteObject(instance, reader);  }
      return instance;
    }

  }
  public sealed partial class ProtobufSerializer : ProtoBuf.Meta.TypeModel
  {
    /// <summary>
    /// Writes two name and score pairs: the names as length-delimited fields 1 and 3, and the
    /// scores as varint fields 2 and 4.
    /// </summary>
    private static void Write(MechWarriorMaxScoreData instance, ProtoBuf.ProtoWriter writer)
    {
      if (instance.GetType() != typeof(MechWarriorMaxScoreData)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(MechWarriorMaxScoreData), instance.GetType());

      // A name is written only when its flag is set and the string is non-null, so a flagged null
      // name simply leaves field 1 out.
      if (instance.PlayerName1Specified)
          {  string __value = instance.PlayerName1; if (__value != null) {  ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);   ProtoBuf.ProtoWriter.WriteString(__value, writer);} }
      if (instance.Score1Specified) {  int __value = instance.Score1;  ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);   ProtoBuf.ProtoWriter.WriteInt32(__value, writer); }
      if (instance.PlayerName2Specified)
          {  string __value = instance.PlayerName2; if (__value != null) {  ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);   ProtoBuf.ProtoWriter.WriteString(__value, writer);} }
      if (instance.Score2Specified) {  int __value = instance.Score2;  ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);   ProtoBuf.ProtoWriter.WriteInt32(__value, writer); }
      // Extension data follows field 4.
      ProtoBuf.ProtoWriter.AppendExtensionData(instance, writer);
      
    }
  }
  public sealed partial class ProtobufSerializer : ProtoBuf.Meta.TypeModel
  {
    /// <summary>
    /// Reads the two name and score pairs. Each field found sets its value and flag, and others
    /// keep what the instance already had.
    /// </summary>
    private static MechWarriorMaxScoreData Read(MechWarriorMaxScoreData instance, ProtoBuf.ProtoReader reader)
    {
      int fieldNumber;
      while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        switch (fieldNumber)
        {
      case 1:    // PlayerName1
      {  if (instance == null)
          {  instance = new MechWarriorMaxScoreData();ProtoBuf.ProtoReader.NoteObject(instance, reader);  }
        string __fieldValue = reader.ReadString();
            // A null result from ReadString leaves PlayerName1 unchanged, while its flag is still
            // set on the next line.
            if (__fieldValue != null) instance.PlayerName1 = __fieldValue;
            instance.PlayerName1Specified = true;
            break;
      }
      case 2:    // Score1
      {  if (instance == null)
          {  instance = new MechWarriorMaxScoreData();ProtoBuf.ProtoReader.NoteObject(instance, reader);  }
        int? __fieldValue = reader.ReadInt32();
            instance.Score1 =  (int)(__fieldValue!=null?__fieldValue.Value:0);
            instance.Score1Specified = true;
            break;
      }
      case 3:    // PlayerName2
      {  if (instance == null)
          {  instance = new MechWarriorMaxScoreData();ProtoBuf.ProtoReader.NoteObject(instance, reader);  }
        string __fieldValue = reader.ReadString();
            if (__fieldValue != null) instance.PlayerName2 = __fieldValue;
            instance.PlayerName2Specified = true;
            break;
      }
      case 4:    // Score2
      {  if (instance == null)
          {  instance = new MechWarriorMaxScoreData();ProtoBuf.ProtoReader.NoteObject(instance, reader);  }
        int? __fieldValue = reader.ReadInt32();
            // Score2 is flagged once read, so a score of 0 is written back as well.
            instance.Score2 =  (int)(__fieldValue!=null?__fieldValue.Value:0);
            instance.Score2Specified = true;
            break;
      }
          default:
            {  if (instance == null)
              {  instance = new MechWarriorMaxScoreData();ProtoBuf.ProtoReader.NoteObject(instance, reader);  }
                // Unknown fields are stored for Write to append.
                reader.AppendExtensionData(instance);
              }
            break;
        }

      // An empty message gives a new object.
      if (instance == null)
      {  instance = new MechWarriorMaxScoreData();ProtoBuf.ProtoReader.NoteObject(instance, reader);  }
      return instance;
    }

  }
  public sealed partial class ProtobufSerializer : ProtoBuf.Meta.TypeModel
  {
    /// <summary>
    /// Writes the message kind as field 1, the waiting-player count as field 2 and Time as field 3,
    /// each gated by its Specified flag.
    /// </summary>
    private static void Write(MechWarriorMessageData instance, ProtoBuf.ProtoWriter writer)
    {
      if (instance.GetType() != typeof(MechWarriorMessageData)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(MechWarriorMessageData), instance.GetType());

      // Each of the eleven members maps to a fixed number from 0 to 10, so WAITPLAYER is written
      // as 8. A value outside these members throws instead of being written.
      if (instance.TypeSpecified) {  MechWarriorMessageType __value = instance.Type;  ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);   switch (__value) {  case MechWarriorMessageType.INCOVERSKILLUSING:  ProtoBuf.ProtoWriter.WriteInt32(0, writer);  break;  case MechWarriorMessageType.SELFLV5:  ProtoBuf.ProtoWriter.WriteInt32(1, writer);  break;  case MechWarriorMessageType.TARGETLV5:  ProtoBuf.ProtoWriter.WriteInt32(2, writer);  break;  case MechWarriorMessageType.CHANGEDMECH:  ProtoBuf.ProtoWriter.WriteInt32(3, writer);  break;  case MechWarriorMessageType.BEMECHKILL:  ProtoBuf.ProtoWriter.WriteInt32(4, writer);  break;  case MechWarriorMessageType.CHANGEHERO:  ProtoBuf.ProtoWriter.WriteInt32(5, writer);  break;  case MechWarriorMessageType.KILLHERO:  ProtoBuf.ProtoWriter.WriteInt32(6, writer);  break;  case MechWarriorMessageType.NOENERGY:  ProtoBuf.ProtoWriter.WriteInt32(7, writer);  break;  case MechWarriorMessageType.WAITPLAYER:  ProtoBuf.ProtoWriter.WriteInt32(8, writer);  break;  case MechWarriorMessageType.ULTIMATETIMESTART:  ProtoBuf.ProtoWriter.WriteInt32(9, writer);  break;  case MechWarriorMessageType.MECHLEVELUP:  ProtoBuf.ProtoWriter.WriteInt32(10, writer);  break; default: ProtoBuf.ProtoWriter.ThrowEnumException(writer, __value); break;  } }
      if (instance.WaitingPlayerNumSpecified) {  int __value = instance.WaitingPlayerNum;  ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);   ProtoBuf.ProtoWriter.WriteInt32(__value, writer); }
      if (instance.TimeSpecified) {  int __value = instance.Time;  ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);   ProtoBuf.ProtoWriter.WriteInt32(__value, writer); }
      // Stored unknown fields follow field 3.
      ProtoBuf.ProtoWriter.AppendExtensionData(instance, writer);
      
    }
  }
  public sealed partial class ProtobufSerializer : ProtoBuf.Meta.TypeModel
  {
    /// <summary>
    /// Reads a MechWarriorMessageData into the given or a new instance, setting each field's flag
    /// when it is present.
    /// </summary>
    private static MechWarriorMessageData Read(MechWarriorMessageData instance, ProtoBuf.ProtoReader reader)
    {
      int fieldNumber;
      while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        switch (fieldNumber)
        {
      case 1:    // Type
      {  if (instance == null)
          {  instance = new MechWarriorMessageData();ProtoBuf.ProtoReader.NoteObject(instance, reader);  }
        int __enum = reader.ReadInt32();
            // Wire numbers 0 to 10 map back to the same members, so 9 gives ULTIMATETIMESTART. Any
            // other number, such as 11, throws and ends the read.
            switch (__enum) {  case 0: instance.Type = MechWarriorMessageType.INCOVERSKILLUSING; break; case 1: instance.Type = MechWarriorMessageType.SELFLV5; break; case 2: instance.Type = MechWarriorMessageType.TARGETLV5; break; case 3: instance.Type = MechWarriorMessageType.CHANGEDMECH; break; case 4: instance.Type = MechWarriorMessageType.BEMECHKILL; break; case 5: instance.Type = MechWarriorMessageType.CHANGEHERO; break; case 6: instance.Type = MechWarriorMessageType.KILLHERO; break; case 7: instance.Type = MechWarriorMessageType.NOENERGY; break; case 8: instance.Type = MechWarriorMessageType.WAITPLAYER; break; case 9: instance.Type = MechWarriorMessageType.ULTIMATETIMESTART; break; case 10: instance.Type = MechWarriorMessageType.MECHLEVELUP; break; default: reader.ThrowEnumException(typeof(MechWarriorMessageType), __enum);  break;
}
            // The flag is set only after the number has been mapped, because an unknown number has
            // already thrown.
            instance.TypeSpecified = true;
            break;
      }
      case 2:    // WaitingPlayerNum
      {  if (instance == null)
          {  instance = new MechWarriorMessageData();ProtoBuf.ProtoReader.NoteObject(instance, reader);  }
        int? __fieldValue = reader.ReadInt32();
            // WaitingPlayerNum becomes the varint read and is marked present.
            instance.WaitingPlayerNum =  (int)(__fieldValue!=null?__fieldValue.Value:0);
            instance.WaitingPlayerNumSpecified = true;
            break;
      }
      case 3:    // Time
      {  if (instance == null)
          {  instance = new MechWarriorMessageData();ProtoBuf.ProtoReader.NoteObject(instance, reader);  }
        int? __fieldValue = reader.ReadInt32();
            // Time becomes the varint read and is marked present.
            instance.Time =  (int)(__fieldValue!=null?__fieldValue.Value:0);
            instance.TimeSpecified = true;
            break;
      }
          default:
            {  if (instance == null)
              {  instance = new MechWarriorMessageData();ProtoBuf.ProtoReader.NoteObject(instance, reader);  }
                // Unrecognised field numbers are kept as extension data.
                reader.AppendExtensionData(instance);
              }
            break;
        }

      // An empty message returns a new object with no flags set.
      if (instance == null)
      {  instance = new MechWarriorMessageData();ProtoBuf.ProtoReader.NoteObject(instance, reader);  }
      return instance;
    }

  }
  public sealed partial class ProtobufSerializer : ProtoBuf.Meta.TypeModel
  {
    /// <summary>
    /// Writes the message enum on its own as field 1, using the 0 to 10 mapping of the message
    /// writer; an unlisted value throws.
    /// </summary>
    private static void Write(MechWarriorMessageType instance, ProtoBuf.ProtoWriter writer)
    {ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);   switch (instance) {  case MechWarriorMessageType.INCOVERSKILLUSING:  ProtoBuf.ProtoWriter.WriteInt32(0, writer);  break;  case MechWarriorMessageType.SELFLV5:  ProtoBuf.ProtoWriter.WriteInt32(1, writer);  break;  case MechWarriorMessageType.TARGETLV5:  ProtoBuf.ProtoWriter.WriteInt32(2, writer);  break;  case MechWarriorMessageType.CHANGEDMECH:  ProtoBuf.ProtoWriter.WriteInt32(3, writer);  break;  case MechWarriorMessageType.BEMECHKILL:  ProtoBuf.ProtoWriter.WriteInt32(4, writer);  break;  case MechWarriorMessageType.CHANGEHERO:  ProtoBuf.ProtoWriter.WriteInt32(5, writer);  break;  case MechWarriorMessageType.KILLHERO:  ProtoBuf.ProtoWriter.WriteInt32(6, writer);  break;  case MechWarriorMessageType.NOENERGY:  ProtoBuf.ProtoWriter.WriteInt32(7, writer);  break;  case MechWarriorMessageType.WAITPLAYER:  ProtoBuf.ProtoWriter.WriteInt32(8, writer);  break;  case MechWarriorMessageType.ULTIMATETIMESTART:  ProtoBuf.ProtoWriter.WriteInt32(9, writer);  break;  case MechWarriorMessageType.MECHLEVELUP:  ProtoBuf.ProtoWriter.WriteInt32(10, writer);  break; default: ProtoBuf.ProtoWriter.ThrowEnumException(writer, instance); break;  }}
  }
  public sealed partial class ProtobufSerializer : ProtoBuf.Meta.TypeModel
  {
    /// <summary>
    /// The instance argument is ignored. Any integer the enum declares is accepted and cast
    /// directly, so this matches the message reader's switch only while the members' numeric values
    /// equal the wire numbers 0 to 10.
    /// </summary>
    private static MechWarriorMessageType Read(MechWarriorMessageType instance, ProtoBuf.ProtoReader reader)
    {
      int __enum = reader.ReadInt32(); if (!System.Enum.IsDefined(typeof(MechWarriorMessageType), __enum)) reader.ThrowEnumException(typeof(MechWarriorMessageType), __enum); return (MechWarriorMessageType)__enum;
    }

  }
}
