/*
 * Converts player messages to and from the protobuf wire format with protobuf-net's ProtoReader
 * and ProtoWriter: a reader for PlayerInfoData, a reader and writer pair for PlayerLoginData, and
 * a writer for PlayerLogoutData. Both readers loop over field headers until ReadFieldHeader
 * returns zero or less, and they dispatch on the field number. They create the target object only
 * when the first field arrives (or at the end, for an empty message) and register it with
 * NoteObject. Unknown field numbers are stored as extension data. Both writers reject subclasses,
 * emit known fields in ascending field-number order, mostly guard optional fields with their
 * *Specified flags, and finish by appending stored extension data so unknown fields survive a
 * read-then-write round trip.
 */
namespace SSJJ.Data
{
    public sealed partial class ProtobufSerializer : global::ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Decodes one PlayerInfoData message from the reader, merging into the given instance when
        /// one is passed and building a new one when it is null. Fields may arrive in any order and
        /// any number of times; a repeated field simply overwrites the earlier value. Each
        /// recognised field also sets its *Specified flag, except fields 1 and 50, which set no
        /// flag. Field number 46 has no case and goes to the default branch like any other unknown
        /// number.
        /// </summary>
        private static PlayerInfoData Read(PlayerInfoData instance, global::ProtoBuf.ProtoReader reader)
        {
            // Holds the field number from the current header; zero or less means the message or
            // current sub-item has ended.
            int num;
            // ReadFieldHeader also records the wire type that the following ReadInt32, ReadBoolean
            // or ReadString call relies on, so each header must be followed by exactly one read or
            // skip of its value.
            while ((num = reader.ReadFieldHeader()) > 0)
                switch (num)
                {
                    // Every case repeats the same null check so that the object is created lazily
                    // by whichever field comes first. NoteObject registers the freshly created
                    // object with the reader before any field value is stored on it.
                    case 1:
                    if (instance == null)
                    {
                        instance = (new PlayerInfoData());
                        global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    }
                    // Cid is read as a 64-bit integer and, unlike the other scalar fields here, no
                    // presence flag is set, so a received 0 and an absent field look the same
                    // afterwards.
                    instance.Cid = reader.ReadInt64();
                    continue;
                    case 2:
                    if (instance == null)
                    {
                        instance = (new PlayerInfoData());
                        global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    }
                    // Lv is read as a 32-bit integer; for example, a varint of 150 on the wire
                    // yields Lv = 150.
                    instance.Lv = reader.ReadInt32();
                    // Marking presence lets later code tell an explicitly received value,
                    // including 0, apart from a field that never appeared in the message.
                    instance.LvSpecified = true;
                    continue;
                    case 3:
                    if (instance == null)
                    {
                        instance = (new PlayerInfoData());
                        global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    }
                    // Boolean fields are read with ReadBoolean, and the matching flag is set even
                    // when the value read is false, so false-but-present stays distinguishable
                    // from absent.
                    instance.BeParasitic = reader.ReadBoolean();
                    instance.BeParasiticSpecified = true;
                    continue;
                    case 4:
                    if (instance == null)
                    {
                        instance = (new PlayerInfoData());
                        global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    }
                    instance.BeVirusmissile = reader.ReadBoolean();
                    instance.BeVirusmissileSpecified = true;
                    continue;
                    case 5:
                    if (instance == null)
                    {
                        instance = (new PlayerInfoData());
                        global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    }
                    instance.BeAccelerate = reader.ReadBoolean();
                    instance.BeAccelerateSpecified = true;
                    continue;
                    case 6:
                    if (instance == null)
                    {
                        instance = (new PlayerInfoData());
                        global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    }
                    // Soullink1 and Soullink2 come from separate field numbers 6 and 7, and each
                    // keeps its own presence flag.
                    instance.Soullink1 = reader.ReadBoolean();
                    instance.Soullink1Specified = true;
                    continue;
                    case 7:
                    if (instance == null)
                    {
                        instance = (new PlayerInfoData());
                        global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    }
                    instance.Soullink2 = reader.ReadBoolean();
                    instance.Soullink2Specified = true;
                    continue;
                    case 8:
                    if (instance == null)
                    {
                        instance = (new PlayerInfoData());
                        global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    }
                    // ParasiticId is stored independently of BeParasitic from field 3; nothing
                    // here ties the two values together.
                    instance.ParasiticId = reader.ReadInt32();
                    instance.ParasiticIdSpecified = true;
                    continue;
                    case 9:
                    if (instance == null)
                    {
                        instance = (new PlayerInfoData());
                        global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    }
                    instance.Money = reader.ReadInt32();
                    instance.MoneySpecified = true;
                    continue;
                    case 10:
                    if (instance == null)
                    {
                        instance = (new PlayerInfoData());
                        global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    }
                    instance.Exp = reader.ReadInt32();
                    instance.ExpSpecified = true;
                    continue;
                    case 11:
                    if (instance == null)
                    {
                        instance = (new PlayerInfoData());
                        global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    }
                    // The flag in field 11 and its time value in field 12 are decoded
                    // independently, so a message may carry either one without the other.
                    instance.Lightningbound = reader.ReadBoolean();
                    instance.LightningboundSpecified = true;
                    continue;
                    case 12:
                    if (instance == null)
                    {
                        instance = (new PlayerInfoData());
                        global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    }
                    // If field 12 arrives but field 11 does not, LightningboundTimeSpecified is
                    // true while LightningboundSpecified keeps whatever state the passed-in
                    // instance had.
                    instance.LightningboundTime = reader.ReadInt32();
                    instance.LightningboundTimeSpecified = true;
                    continue;
                    case 13:
                    if (instance == null)
                    {
                        instance = (new PlayerInfoData());
                        global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    }
                    // TheGripOfDeath (field 13) and TheGripOfDeathTime (field 14) follow the same
                    // independent flag-and-time pairing as fields 11 and 12.
                    instance.TheGripOfDeath = reader.ReadBoolean();
                    instance.TheGripOfDeathSpecified = true;
                    continue;
                    case 14:
                    if (instance == null)
                    {
                        instance = (new PlayerInfoData());
                        global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    }
                    instance.TheGripOfDeathTime = reader.ReadInt32();
                    instance.TheGripOfDeathTimeSpecified = true;
                    continue;
                    case 15:
                    if (instance == null)
                    {
                        instance = (new PlayerInfoData());
                        global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    }
                    instance.Gp = reader.ReadInt32();
                    instance.GpSpecified = true;
                    continue;
                    case 16:
                    if (instance == null)
                    {
                        instance = (new PlayerInfoData());
                        global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    }
                    // ReliveGp, MaxReliveTime and CanReliveTime come from fields 16, 18 and 39;
                    // they are read as plain Int32 values with no cross-checking between them.
                    instance.ReliveGp = reader.ReadInt32();
                    instance.ReliveGpSpecified = true;
                    continue;
                    case 17:
                    if (instance == null)
                    {
                        instance = (new PlayerInfoData());
                        global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    }
                    instance.SkillLockPlayerID = reader.ReadInt32();
                    instance.SkillLockPlayerIDSpecified = true;
                    continue;
                    case 18:
                    if (instance == null)
                    {
                        instance = (new PlayerInfoData());
                        global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    }
                    instance.MaxReliveTime = reader.ReadInt32();
                    instance.MaxReliveTimeSpecified = true;
                    continue;
                    case 19:
                    if (instance == null)
                    {
                        instance = (new PlayerInfoData());
                        global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    }
                    instance.UseTeleportation = reader.ReadBoolean();
                    instance.UseTeleportationSpecified = true;
                    continue;
                    case 20:
                    if (instance == null)
                    {
                        instance = (new PlayerInfoData());
                        global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    }
                    instance.UseDarts = reader.ReadBoolean();
                    instance.UseDartsSpecified = true;
                    continue;
                    case 21:
                    if (instance == null)
                    {
                        instance = (new PlayerInfoData());
                        global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    }
                    instance.DamageDeep = reader.ReadBoolean();
                    instance.DamageDeepSpecified = true;
                    continue;
                    case 22:
                    if (instance == null)
                    {
                        instance = (new PlayerInfoData());
                        global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    }
                    instance.Incentivetask = reader.ReadBoolean();
                    instance.IncentivetaskSpecified = true;
                    continue;
                    case 23:
                    if (instance == null)
                    {
                        instance = (new PlayerInfoData());
                        global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    }
                    instance.HasLikesFlag = reader.ReadBoolean();
                    instance.HasLikesFlagSpecified = true;
                    continue;
                    case 24:
                    if (instance == null)
                    {
                        instance = (new PlayerInfoData());
                        global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    }
                    // ControlState is stored as a raw Int32; this method neither interprets nor
                    // range-checks it.
                    instance.ControlState = reader.ReadInt32();
                    instance.ControlStateSpecified = true;
                    continue;
                    case 25:
                    if (instance == null)
                    {
                        instance = (new PlayerInfoData());
                        global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    }
                    instance.Star = reader.ReadInt32();
                    instance.StarSpecified = true;
                    continue;
                    case 26:
                    if (instance == null)
                    {
                        instance = (new PlayerInfoData());
                        global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    }
                    instance.BeCursed = reader.ReadBoolean();
                    instance.BeCursedSpecified = true;
                    continue;
                    case 27:
                    if (instance == null)
                    {
                        instance = (new PlayerInfoData());
                        global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    }
                    instance.InLaserAttack = reader.ReadBoolean();
                    instance.InLaserAttackSpecified = true;
                    continue;
                    case 28:
                    if (instance == null)
                    {
                        instance = (new PlayerInfoData());
                        global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    }
                    instance.HaveXuKongZhuangZhi = reader.ReadBoolean();
                    instance.HaveXuKongZhuangZhiSpecified = true;
                    continue;
                    case 29:
                    if (instance == null)
                    {
                        instance = (new PlayerInfoData());
                        global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    }
                    instance.Icebound = reader.ReadBoolean();
                    instance.IceboundSpecified = true;
                    continue;
                    case 30:
                    if (instance == null)
                    {
                        instance = (new PlayerInfoData());
                        global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    }
                    instance.SlowDown = reader.ReadBoolean();
                    instance.SlowDownSpecified = true;
                    continue;
                    case 31:
                    if (instance == null)
                    {
                        instance = (new PlayerInfoData());
                        global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    }
                    instance.ProtectiveColor = reader.ReadBoolean();
                    instance.ProtectiveColorSpecified = true;
                    continue;
                    case 32:
                    if (instance == null)
                    {
                        instance = (new PlayerInfoData());
                        global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    }
                    instance.Thermalfield = reader.ReadBoolean();
                    instance.ThermalfieldSpecified = true;
                    continue;
                    case 33:
                    if (instance == null)
                    {
                        instance = (new PlayerInfoData());
                        global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    }
                    instance.Wildfire = reader.ReadBoolean();
                    instance.WildfireSpecified = true;
                    continue;
                    case 34:
                    if (instance == null)
                    {
                        instance = (new PlayerInfoData());
                        global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    }
                    instance.Warrant = reader.ReadBoolean();
                    instance.WarrantSpecified = true;
                    continue;
                    case 35:
                    if (instance == null)
                    {
                        instance = (new PlayerInfoData());
                        global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    }
                    instance.Ak47Hero = reader.ReadBoolean();
                    instance.Ak47HeroSpecified = true;
                    continue;
                    case 36:
                    if (instance == null)
                    {
                        instance = (new PlayerInfoData());
                        global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    }
                    // ReadString returns the decoded string for this length-delimited field; an
                    // empty string on the wire is non-null and is stored as-is.
                    var ak47HeroSkillUser = reader.ReadString();
                    // The property is assigned only for a non-null result, so a null read leaves
                    // any value already held by a passed-in instance in place.
                    if ((ak47HeroSkillUser != null))
                    {
                        instance.Ak47HeroSkillUser = ak47HeroSkillUser;
                    }
                    // The presence flag is set outside the null check, so it becomes true even in
                    // the case where the property was left unchanged.
                    instance.Ak47HeroSkillUserSpecified = true;
                    continue;
                    case 37:
                    if (instance == null)
                    {
                        instance = (new PlayerInfoData());
                        global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    }
                    // Thermalfield2 in field 37 is separate from Thermalfield in field 32; each
                    // has its own flag.
                    instance.Thermalfield2 = reader.ReadBoolean();
                    instance.Thermalfield2Specified = true;
                    continue;
                    case 38:
                    if (instance == null)
                    {
                        instance = (new PlayerInfoData());
                        global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    }
                    instance.ChangeHumanEffect = reader.ReadBoolean();
                    instance.ChangeHumanEffectSpecified = true;
                    continue;
                    case 39:
                    if (instance == null)
                    {
                        instance = (new PlayerInfoData());
                        global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    }
                    instance.CanReliveTime = reader.ReadInt32();
                    instance.CanReliveTimeSpecified = true;
                    continue;
                    case 40:
                    if (instance == null)
                    {
                        instance = (new PlayerInfoData());
                        global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    }
                    instance.Obtainsupplies = reader.ReadBoolean();
                    instance.ObtainsuppliesSpecified = true;
                    continue;
                    case 41:
                    if (instance == null)
                    {
                        instance = (new PlayerInfoData());
                        global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    }
                    // ObtainsuppliesTime in field 41 pairs with Obtainsupplies in field 40 in the
                    // same independent way as the other flag-and-time pairs.
                    instance.ObtainsuppliesTime = reader.ReadInt32();
                    instance.ObtainsuppliesTimeSpecified = true;
                    continue;
                    case 42:
                    if (instance == null)
                    {
                        instance = (new PlayerInfoData());
                        global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    }
                    instance.MechWarriorCoverSkillUsing = reader.ReadBoolean();
                    instance.MechWarriorCoverSkillUsingSpecified = true;
                    continue;
                    case 43:
                    if (instance == null)
                    {
                        instance = (new PlayerInfoData());
                        global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    }
                    instance.InCoverSkillUsing = reader.ReadBoolean();
                    instance.InCoverSkillUsingSpecified = true;
                    continue;
                    case 44:
                    if (instance == null)
                    {
                        instance = (new PlayerInfoData());
                        global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    }
                    instance.ShockSkillUsing = reader.ReadBoolean();
                    instance.ShockSkillUsingSpecified = true;
                    continue;
                    case 45:
                    if (instance == null)
                    {
                        instance = (new PlayerInfoData());
                        global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    }
                    instance.RageSkillUsing = reader.ReadBoolean();
                    instance.RageSkillUsingSpecified = true;
                    continue;
                    // The case list jumps from 45 to 47; a field numbered 46 reaches the default
                    // branch and is kept as extension data rather than being decoded.
                    case 47:
                    if (instance == null)
                    {
                        instance = (new PlayerInfoData());
                        global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    }
                    instance.BagGoldWeaponNum = reader.ReadInt32();
                    instance.BagGoldWeaponNumSpecified = true;
                    continue;
                    case 48:
                    if (instance == null)
                    {
                        instance = (new PlayerInfoData());
                        global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    }
                    instance.IsFlying = reader.ReadBoolean();
                    instance.IsFlyingSpecified = true;
                    continue;
                    case 49:
                    if (instance == null)
                    {
                        instance = (new PlayerInfoData());
                        global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    }
                    instance.Blur2 = reader.ReadBoolean();
                    instance.Blur2Specified = true;
                    continue;
                    case 50:
                    if (instance == null)
                    {
                        instance = (new PlayerInfoData());
                        global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    }
                    // The current nested record, which may be null, is passed to the nested Read
                    // so that it can merge into an existing object rather than always replacing
                    // it.
                    var builder = instance.AkheroRecord;
                    // StartSubItem bounds the reader to this length-delimited nested message and
                    // returns a token; the nested Read then stops at the end of that block instead
                    // of consuming the outer message's remaining fields.
                    var token_ = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    var subValue_ = Read(builder, reader);
                    // EndSubItem must receive the same token after the nested Read returns, so the
                    // reader restores the outer message's limit; omitting it would leave fields 51
                    // and later unreadable or misread.
                    global::ProtoBuf.ProtoReader.EndSubItem(token_, reader);
                    var value_ = subValue_;
                    // The property is updated only when the nested Read returned an object. No
                    // presence flag exists for this field, so callers can only detect it through a
                    // non-null AkheroRecord.
                    if ((value_ != null))
                    {
                        instance.AkheroRecord = value_;
                    }
                    continue;
                    case 51:
                    if (instance == null)
                    {
                        instance = (new PlayerInfoData());
                        global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    }
                    instance.InFrantic = reader.ReadBoolean();
                    instance.InFranticSpecified = true;
                    continue;
                    case 52:
                    if (instance == null)
                    {
                        instance = (new PlayerInfoData());
                        global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    }
                    instance.InMark = reader.ReadBoolean();
                    instance.InMarkSpecified = true;
                    continue;
                    case 53:
                    if (instance == null)
                    {
                        instance = (new PlayerInfoData());
                        global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    }
                    instance.InFear = reader.ReadBoolean();
                    instance.InFearSpecified = true;
                    continue;
                    case 54:
                    if (instance == null)
                    {
                        instance = (new PlayerInfoData());
                        global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    }
                    instance.UseGhostshock = reader.ReadBoolean();
                    instance.UseGhostshockSpecified = true;
                    continue;
                    case 55:
                    if (instance == null)
                    {
                        instance = (new PlayerInfoData());
                        global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    }
                    instance.StartUseGhostshock = reader.ReadBoolean();
                    instance.StartUseGhostshockSpecified = true;
                    continue;
                    case 56:
                    if (instance == null)
                    {
                        instance = (new PlayerInfoData());
                        global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    }
                    instance.WaitUsefear = reader.ReadBoolean();
                    instance.WaitUsefearSpecified = true;
                    continue;
                    case 57:
                    if (instance == null)
                    {
                        instance = (new PlayerInfoData());
                        global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    }
                    instance.InKuangLuan = reader.ReadBoolean();
                    instance.InKuangLuanSpecified = true;
                    continue;
                    case 58:
                    if (instance == null)
                    {
                        instance = (new PlayerInfoData());
                        global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    }
                    instance.RpkHeroSkillActive = reader.ReadBoolean();
                    instance.RpkHeroSkillActiveSpecified = true;
                    continue;
                    case 59:
                    if (instance == null)
                    {
                        instance = (new PlayerInfoData());
                        global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    }
                    instance.AwmHeroSkillPassive = reader.ReadBoolean();
                    instance.AwmHeroSkillPassiveSpecified = true;
                    continue;
                    case 60:
                    if (instance == null)
                    {
                        instance = (new PlayerInfoData());
                        global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    }
                    // ChickenNum (field 60) and ChickenSectionNum (field 62) are independent Int32
                    // counters here; no relationship between them is enforced.
                    instance.ChickenNum = reader.ReadInt32();
                    instance.ChickenNumSpecified = true;
                    continue;
                    case 61:
                    if (instance == null)
                    {
                        instance = (new PlayerInfoData());
                        global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    }
                    // Mp5mrSkillFlag is an Int32 rather than a boolean, so the full integer
                    // received is stored unchanged.
                    instance.Mp5mrSkillFlag = reader.ReadInt32();
                    instance.Mp5mrSkillFlagSpecified = true;
                    continue;
                    case 62:
                    if (instance == null)
                    {
                        instance = (new PlayerInfoData());
                        global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    }
                    instance.ChickenSectionNum = reader.ReadInt32();
                    instance.ChickenSectionNumSpecified = true;
                    continue;
                    // Any field number without a case, including 46 and anything above 62, lands
                    // here.
                    default:
                    if (instance == null)
                    {
                        instance = (new PlayerInfoData());
                        global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    }
                    // AppendExtensionData consumes the unknown field's value and stores it on the
                    // instance. This keeps the reader correctly positioned and allows a writer
                    // that appends extension data to reproduce the field. The object must exist
                    // first because it owns that stored data.
                    reader.AppendExtensionData(instance);
                    continue;
                }
            // Reached when the message had no fields at all. For a zero-length input with a null
            // argument the loop body never runs, so a new PlayerInfoData with every Specified flag
            // false is created here and the caller never gets null back.
            if (instance == null)
            {
                instance = (new PlayerInfoData());
                global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
            }
            return instance;
        }
        /// <summary>
        /// Encodes a PlayerLoginData. The instance must be non-null, because the first statement
        /// calls GetType on it, and it must be exactly PlayerLoginData: a derived type is rejected
        /// through ThrowUnexpectedSubtype before any bytes are written.
        /// </summary>
        private static void Write(PlayerLoginData instance, global::ProtoBuf.ProtoWriter writer)
        {
            if ((instance.GetType() != typeof(PlayerLoginData)))
            {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PlayerLoginData), instance.GetType());
            }
            // Id (field 1) and Team (field 3) have no presence flag and are written
            // unconditionally, so a value of 0 is still put on the wire.
            int id = instance.Id;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(id, writer);
            // PlayerName is written only when non-null, so a null name produces no field 2 at all
            // rather than an empty string; reading that message back leaves PlayerName untouched.
            string playerName = instance.PlayerName;
            if ((playerName != null))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(playerName, writer);
            }
            int team = instance.Team;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(team, writer);
            // Fields 4 to 8 are emitted only when their Specified flag is true, so a value set
            // without its flag is silently dropped; for example, CharacterId = 42 with
            // CharacterIdSpecified false writes no field 4.
            if (instance.CharacterIdSpecified)
            {
                long characterId = instance.CharacterId;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt64(characterId, writer);
            }
            if (instance.IsObserverSpecified)
            {
                bool isObserver = instance.IsObserver;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteBoolean(isObserver, writer);
            }
            // HeroWeapon needs both a true flag and a non-null string; a true flag with a null
            // weapon writes nothing, and the reader then sees HeroWeaponSpecified as false.
            if (instance.HeroWeaponSpecified)
            {
                string heroWeapon = instance.HeroWeapon;
                if ((heroWeapon != null))
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.ProtoWriter.WriteString(heroWeapon, writer);
                }
            }
            // CurKillNum is written as a signed Int32 varint, so a negative count takes the full
            // ten-byte varint form on the wire.
            if (instance.CurKillNumSpecified)
            {
                int curKillNum = instance.CurKillNum;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(curKillNum, writer);
            }
            if (instance.IsBotSpecified)
            {
                bool isBot = instance.IsBot;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteBoolean(isBot, writer);
            }
            // Unknown fields captured earlier by the PlayerLoginData reader's default branch are
            // re-emitted after all known fields, preserving them across a read-then-write round
            // trip.
            global::ProtoBuf.ProtoWriter.AppendExtensionData(instance, writer);
        }
        /// <summary>
        /// Decodes a PlayerLoginData using the same field numbers as the writer above, so the
        /// writer's output reads back into equal values. For example, writing Id = 7, Team = 2, a
        /// null PlayerName and every flag false emits only fields 1 and 3; reading that back yields
        /// Id 7, Team 2 and all Specified flags false.
        /// </summary>
        private static PlayerLoginData Read(PlayerLoginData instance, global::ProtoBuf.ProtoReader reader)
        {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0)
                switch (num)
                {
                    case 1:
                    if (instance == null)
                    {
                        instance = (new PlayerLoginData());
                        global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    }
                    // Fields 1 to 3 set no presence flag, which mirrors the writer emitting fields
                    // 1 and 3 unconditionally and field 2 only when the name is non-null.
                    instance.Id = reader.ReadInt32();
                    continue;
                    case 2:
                    if (instance == null)
                    {
                        instance = (new PlayerLoginData());
                        global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    }
                    var playerName = reader.ReadString();
                    // A null result keeps any existing PlayerName on a passed-in instance instead
                    // of clearing it.
                    if ((playerName != null))
                    {
                        instance.PlayerName = playerName;
                    }
                    continue;
                    case 3:
                    if (instance == null)
                    {
                        instance = (new PlayerLoginData());
                        global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    }
                    instance.Team = reader.ReadInt32();
                    continue;
                    case 4:
                    if (instance == null)
                    {
                        instance = (new PlayerLoginData());
                        global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    }
                    // CharacterId is a 64-bit value, matching WriteInt64 in the writer, while the
                    // other integers here are 32-bit.
                    instance.CharacterId = reader.ReadInt64();
                    instance.CharacterIdSpecified = true;
                    continue;
                    case 5:
                    if (instance == null)
                    {
                        instance = (new PlayerLoginData());
                        global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    }
                    instance.IsObserver = reader.ReadBoolean();
                    instance.IsObserverSpecified = true;
                    continue;
                    case 6:
                    if (instance == null)
                    {
                        instance = (new PlayerLoginData());
                        global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    }
                    var heroWeapon = reader.ReadString();
                    if ((heroWeapon != null))
                    {
                        instance.HeroWeapon = heroWeapon;
                    }
                    // As in the PlayerInfoData reader, the flag is set even when the string read
                    // was null and the property kept its previous value.
                    instance.HeroWeaponSpecified = true;
                    continue;
                    case 7:
                    if (instance == null)
                    {
                        instance = (new PlayerLoginData());
                        global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    }
                    instance.CurKillNum = reader.ReadInt32();
                    instance.CurKillNumSpecified = true;
                    continue;
                    case 8:
                    if (instance == null)
                    {
                        instance = (new PlayerLoginData());
                        global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    }
                    instance.IsBot = reader.ReadBoolean();
                    instance.IsBotSpecified = true;
                    continue;
                    // Unknown field numbers (anything other than 1 to 8) are stored as extension
                    // data so the writer can append them again.
                    default:
                    if (instance == null)
                    {
                        instance = (new PlayerLoginData());
                        global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    }
                    reader.AppendExtensionData(instance);
                    continue;
                }
            // An empty message with a null argument still returns a new PlayerLoginData whose Id
            // and Team are left as constructed and whose flags are all false.
            if (instance == null)
            {
                instance = (new PlayerLoginData());
                global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
            }
            return instance;
        }
        /// <summary>
        /// Encodes a PlayerLogoutData with the same exact-type check as the login writer, so the
        /// instance must be non-null and not a subclass. The field numbering differs from
        /// PlayerLoginData: here Name is 2, IsObserver 3, HeroWeapon 4, Team 5 and IsBot 6. The two
        /// layouts are therefore not interchangeable even though several property names match.
        /// </summary>
        private static void Write(PlayerLogoutData instance, global::ProtoBuf.ProtoWriter writer)
        {
            if ((instance.GetType() != typeof(PlayerLogoutData)))
            {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PlayerLogoutData), instance.GetType());
            }
            // Unlike the login writer, every field here, Id included, is guarded by a Specified
            // flag. An instance whose flags are all false writes no known fields, only any stored
            // extension data.
            if (instance.IdSpecified)
            {
                int id = instance.Id;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(id, writer);
            }
            // Name needs both its flag and a non-null value; NameSpecified = true with Name = null
            // produces no field 2.
            if (instance.NameSpecified)
            {
                string name = instance.Name;
                if ((name != null))
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.ProtoWriter.WriteString(name, writer);
                }
            }
            if (instance.IsObserverSpecified)
            {
                bool isObserver = instance.IsObserver;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteBoolean(isObserver, writer);
            }
            // HeroWeapon goes out as field 4 here, whereas the login writer uses field 6.
            if (instance.HeroWeaponSpecified)
            {
                string heroWeapon = instance.HeroWeapon;
                if ((heroWeapon != null))
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.ProtoWriter.WriteString(heroWeapon, writer);
                }
            }
            // Team is optional here and goes out as field 5, unlike the login writer, which writes
            // it unconditionally as field 3.
            if (instance.TeamSpecified)
            {
                int team = instance.Team;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(team, writer);
            }
            if (instance.IsBotSpecified)
            {
                bool isBot = instance.IsBot;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteBoolean(isBot, writer);
            }
            // Appending extension data last keeps any unknown fields stored on the instance after
            // all known fields, in the same position the login writer uses.
            global::ProtoBuf.ProtoWriter.AppendExtensionData(instance, writer);
        }
    }
}
