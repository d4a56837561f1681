namespace SSJJ.Data
{
    public sealed partial class ProtobufSerializer : global::ProtoBuf.Meta.TypeModel
    {
        private static void Write(global::SSJJ.Data.PveMessageData obj, global::ProtoBuf.ProtoWriter writer)
        {
            // Only the exact type is accepted. A subclass instance throws here, so derived types
            // cannot pass through this writer and lose their extra members without notice.
            if (!global::System.Object.ReferenceEquals(obj.GetType(), typeof(global::SSJJ.Data.PveMessageData))) { global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::SSJJ.Data.PveMessageData), obj.GetType()); }
            // Every optional field is emitted only when its Specified flag is true. A value left
            // at its default is written whenever the flag says so, and skipped otherwise.
            if (obj.TypeSpecified)
            {
                global::SSJJ.Data.TowerDefenseMessageType __pbn__type = obj.Type;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Varint, writer);
                // The wire number for each kind is spelled out here, not taken from the enum's
                // underlying value. Reordering or renumbering enum members therefore leaves the
                // wire format as it is, as long as these cases stay the same. The table in Read
                // has to mirror this one exactly.
                switch (__pbn__type)
                {
                    case global::SSJJ.Data.TowerDefenseMessageType.TD_PlayerAccount: global::ProtoBuf.ProtoWriter.WriteInt32((int)0, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.TD_Login: global::ProtoBuf.ProtoWriter.WriteInt32((int)1, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.TD_BuildTower: global::ProtoBuf.ProtoWriter.WriteInt32((int)2, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.TD_UpgradeTower: global::ProtoBuf.ProtoWriter.WriteInt32((int)3, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.TD_KillMonster: global::ProtoBuf.ProtoWriter.WriteInt32((int)4, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.TD_Report: global::ProtoBuf.ProtoWriter.WriteInt32((int)5, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.TD_Logout: global::ProtoBuf.ProtoWriter.WriteInt32((int)6, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.ANNOUNCEMENT_ADD: global::ProtoBuf.ProtoWriter.WriteInt32((int)7, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.ANNOUNCEMENT_DELETE: global::ProtoBuf.ProtoWriter.WriteInt32((int)8, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.ANNOUNCEMENT_SEND: global::ProtoBuf.ProtoWriter.WriteInt32((int)9, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.TD_DeleteTower: global::ProtoBuf.ProtoWriter.WriteInt32((int)10, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.TD_Start: global::ProtoBuf.ProtoWriter.WriteInt32((int)11, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.TD_ComebackQueue: global::ProtoBuf.ProtoWriter.WriteInt32((int)12, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.TD_ComebackNoQueue: global::ProtoBuf.ProtoWriter.WriteInt32((int)13, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.TD_StartNoQueue: global::ProtoBuf.ProtoWriter.WriteInt32((int)14, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.TD_Pause: global::ProtoBuf.ProtoWriter.WriteInt32((int)15, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.TD_ContinueGame: global::ProtoBuf.ProtoWriter.WriteInt32((int)16, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.TD_ChangeMapMode: global::ProtoBuf.ProtoWriter.WriteInt32((int)17, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.TD_CreateMap: global::ProtoBuf.ProtoWriter.WriteInt32((int)18, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.TD_SyncGame: global::ProtoBuf.ProtoWriter.WriteInt32((int)19, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.TD_BeyondMap: global::ProtoBuf.ProtoWriter.WriteInt32((int)20, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.TD_Restart: global::ProtoBuf.ProtoWriter.WriteInt32((int)21, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.TD_StartCountDown: global::ProtoBuf.ProtoWriter.WriteInt32((int)22, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.TD_SyncTowerContainer: global::ProtoBuf.ProtoWriter.WriteInt32((int)23, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.TD_AddTowerEntity: global::ProtoBuf.ProtoWriter.WriteInt32((int)24, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.TD_DeleteTowerEntity: global::ProtoBuf.ProtoWriter.WriteInt32((int)25, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.TD_SyncTowerEntityContainer: global::ProtoBuf.ProtoWriter.WriteInt32((int)26, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.TD_ModeInfo: global::ProtoBuf.ProtoWriter.WriteInt32((int)27, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.TD_ChangePlayerMode: global::ProtoBuf.ProtoWriter.WriteInt32((int)28, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.TD_Fail: global::ProtoBuf.ProtoWriter.WriteInt32((int)29, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.TD_BuyLottery: global::ProtoBuf.ProtoWriter.WriteInt32((int)30, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.TD_LotteryData: global::ProtoBuf.ProtoWriter.WriteInt32((int)31, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.TD_CanCreateMap: global::ProtoBuf.ProtoWriter.WriteInt32((int)32, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.TD_SyncGameFail: global::ProtoBuf.ProtoWriter.WriteInt32((int)33, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.TD_Request: global::ProtoBuf.ProtoWriter.WriteInt32((int)34, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.TD_Upgrade: global::ProtoBuf.ProtoWriter.WriteInt32((int)35, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.TD_UpdateData: global::ProtoBuf.ProtoWriter.WriteInt32((int)36, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.TD_Success: global::ProtoBuf.ProtoWriter.WriteInt32((int)37, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.TD_ChangeGameStatus: global::ProtoBuf.ProtoWriter.WriteInt32((int)38, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.TD_Boss: global::ProtoBuf.ProtoWriter.WriteInt32((int)39, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.TD_Create: global::ProtoBuf.ProtoWriter.WriteInt32((int)40, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.TD_SelectMonsterTower: global::ProtoBuf.ProtoWriter.WriteInt32((int)41, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.TD_FifthKilled: global::ProtoBuf.ProtoWriter.WriteInt32((int)42, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.TD_FifthChoice: global::ProtoBuf.ProtoWriter.WriteInt32((int)43, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.TD_Win: global::ProtoBuf.ProtoWriter.WriteInt32((int)44, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.TD_LegendaryRatio: global::ProtoBuf.ProtoWriter.WriteInt32((int)45, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.TD_CreatePrivateRoom: global::ProtoBuf.ProtoWriter.WriteInt32((int)46, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.TD_LuckyPoint: global::ProtoBuf.ProtoWriter.WriteInt32((int)47, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.TD_ChallengeLottery: global::ProtoBuf.ProtoWriter.WriteInt32((int)48, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.TD_FreeLottery: global::ProtoBuf.ProtoWriter.WriteInt32((int)49, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.TD_PointMsg: global::ProtoBuf.ProtoWriter.WriteInt32((int)50, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.TD_TowerLowerKill: global::ProtoBuf.ProtoWriter.WriteInt32((int)51, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.TD_CommentMsg: global::ProtoBuf.ProtoWriter.WriteInt32((int)52, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.TD_ExpLevelUpgrade: global::ProtoBuf.ProtoWriter.WriteInt32((int)53, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.TD_ExitGame: global::ProtoBuf.ProtoWriter.WriteInt32((int)54, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.TD_GUIDERESULT: global::ProtoBuf.ProtoWriter.WriteInt32((int)55, writer); break;
                    case global::SSJJ.Data.TowerDefenseMessageType.TD_ACCOUNT_INFO: global::ProtoBuf.ProtoWriter.WriteInt32((int)56, writer); break;
                    // A value outside the listed kinds, such as an integer cast to the enum,
                    // throws here. By then the field header has already been written, so the
                    // writer is left part-way through a field.
                    default: global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, __pbn__type); break;
                }
            }
            if (obj.PlayerNameSpecified)
            {
                string __pbn__playerName = obj.PlayerName;
                // A name can be flagged as specified and still be null. In that case the field is
                // skipped entirely, so the reader will not see the field and will leave
                // PlayerNameSpecified false.
                if (__pbn__playerName != null)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.ProtoWriter.WriteString(__pbn__playerName, writer);
                }
            }
            if (obj.TimeSpecified)
            {
                int __pbn__time = obj.Time;
                // A negative int32 is sign-extended to 64 bits as a varint, so a value like -1
                // takes 10 bytes on the wire instead of 1. Values 0 to 127 take a single byte.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Varint, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(__pbn__time, writer);
            }
            if (obj.LvSpecified)
            {
                int __pbn__lv = obj.Lv;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Varint, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(__pbn__lv, writer);
            }
            if (obj.WaveSpecified)
            {
                int __pbn__wave = obj.Wave;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Varint, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(__pbn__wave, writer);
            }
            if (obj.PlayerIdSpecified)
            {
                int __pbn__playerId = obj.PlayerId;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Varint, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(__pbn__playerId, writer);
            }
            if (obj.WeaponNameSpecified)
            {
                string __pbn__weaponName = obj.WeaponName;
                // A name flagged as specified but null writes nothing, so WeaponNameSpecified will
                // not come back true on the other side.
                if (__pbn__weaponName != null)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.ProtoWriter.WriteString(__pbn__weaponName, writer);
                }
            }
            if (obj.PermanentSpecified)
            {
                bool __pbn__permanent = obj.Permanent;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Varint, writer);
                // A bool is written as varint 0 or 1. ReadBoolean on the other side turns it back
                // into a bool.
                global::ProtoBuf.ProtoWriter.WriteBoolean(__pbn__permanent, writer);
            }
            // Unrecognised fields that were kept during Read are written back out after the known
            // fields. A message that passes through this server therefore still carries fields it
            // does not understand.
            global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
        }

        /// <summary>
        /// Fills the object that is passed in, or creates one when it is null, and returns it. A
        /// field that appears more than once is assigned each time, so the last occurrence wins.
        /// </summary>
        private static global::SSJJ.Data.PveMessageData Read(global::SSJJ.Data.PveMessageData obj, global::ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
            // ReadFieldHeader returns 0 at the end of the message or group, which ends the loop.
            // Fields may arrive in any order.
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        // The object is created lazily on the first field and registered with the
                        // reader through NoteObject before any member is set.
                        if (obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PveMessageData(), reader); }
                        global::SSJJ.Data.TowerDefenseMessageType __pbn__type = default(global::SSJJ.Data.TowerDefenseMessageType);
                        int __pbn__typeValue = reader.ReadInt32();
                        // This is the inverse of the table in Write and must stay in step with it.
                        // A wire number added on one side only will throw on the other side.
                        switch (__pbn__typeValue)
                        {
                            case 0: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.TD_PlayerAccount; break;
                            case 1: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.TD_Login; break;
                            case 2: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.TD_BuildTower; break;
                            case 3: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.TD_UpgradeTower; break;
                            case 4: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.TD_KillMonster; break;
                            case 5: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.TD_Report; break;
                            case 6: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.TD_Logout; break;
                            case 7: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.ANNOUNCEMENT_ADD; break;
                            case 8: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.ANNOUNCEMENT_DELETE; break;
                            case 9: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.ANNOUNCEMENT_SEND; break;
                            case 10: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.TD_DeleteTower; break;
                            case 11: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.TD_Start; break;
                            case 12: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.TD_ComebackQueue; break;
                            case 13: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.TD_ComebackNoQueue; break;
                            case 14: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.TD_StartNoQueue; break;
                            case 15: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.TD_Pause; break;
                            case 16: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.TD_ContinueGame; break;
                            case 17: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.TD_ChangeMapMode; break;
                            case 18: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.TD_CreateMap; break;
                            case 19: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.TD_SyncGame; break;
                            case 20: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.TD_BeyondMap; break;
                            case 21: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.TD_Restart; break;
                            case 22: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.TD_StartCountDown; break;
                            case 23: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.TD_SyncTowerContainer; break;
                            case 24: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.TD_AddTowerEntity; break;
                            case 25: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.TD_DeleteTowerEntity; break;
                            case 26: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.TD_SyncTowerEntityContainer; break;
                            case 27: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.TD_ModeInfo; break;
                            case 28: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.TD_ChangePlayerMode; break;
                            case 29: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.TD_Fail; break;
                            case 30: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.TD_BuyLottery; break;
                            case 31: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.TD_LotteryData; break;
                            case 32: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.TD_CanCreateMap; break;
                            case 33: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.TD_SyncGameFail; break;
                            case 34: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.TD_Request; break;
                            case 35: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.TD_Upgrade; break;
                            case 36: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.TD_UpdateData; break;
                            case 37: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.TD_Success; break;
                            case 38: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.TD_ChangeGameStatus; break;
                            case 39: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.TD_Boss; break;
                            case 40: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.TD_Create; break;
                            case 41: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.TD_SelectMonsterTower; break;
                            case 42: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.TD_FifthKilled; break;
                            case 43: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.TD_FifthChoice; break;
                            case 44: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.TD_Win; break;
                            case 45: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.TD_LegendaryRatio; break;
                            case 46: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.TD_CreatePrivateRoom; break;
                            case 47: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.TD_LuckyPoint; break;
                            case 48: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.TD_ChallengeLottery; break;
                            case 49: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.TD_FreeLottery; break;
                            case 50: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.TD_PointMsg; break;
                            case 51: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.TD_TowerLowerKill; break;
                            case 52: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.TD_CommentMsg; break;
                            case 53: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.TD_ExpLevelUpgrade; break;
                            case 54: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.TD_ExitGame; break;
                            case 55: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.TD_GUIDERESULT; break;
                            case 56: __pbn__type = global::SSJJ.Data.TowerDefenseMessageType.TD_ACCOUNT_INFO; break;
                            default:
                                // Unknown message kinds are rejected rather than stored as raw
                                // integers. A peer that sends a newer kind above 56 therefore
                                // makes the whole read fail.
                                reader.ThrowEnumException(typeof(global::SSJJ.Data.TowerDefenseMessageType), __pbn__typeValue); break;
                        }
                        // The Specified flag is set only after the value has been assigned. A
                        // throw above leaves both the value and the flag untouched.
                        obj.Type = __pbn__type;
                        obj.TypeSpecified = true;
                        continue;
                    case 2:
                        if (obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PveMessageData(), reader); }
                        string __pbn__playerName = reader.ReadString();
                        // ReadString is not expected to yield null. The guard keeps any earlier
                        // value if it ever does, yet the field is still marked as specified below.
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
                        // Like PlayerName, a null result keeps the previous value while
                        // WeaponNameSpecified is still set.
                        if (__pbn__weaponName != null)
                        {
                            obj.WeaponName = __pbn__weaponName;
                        }
                        obj.WeaponNameSpecified = true;
                        continue;
                    case 8:
                        if (obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PveMessageData(), reader); }
                        bool __pbn__permanent = reader.ReadBoolean();
                        obj.Permanent = __pbn__permanent;
                        obj.PermanentSpecified = true;
                        continue;
                    // A field number not listed above is stored as raw extension data rather than
                    // skipped, so Write can send it out again.
                    default:
                        if (obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PveMessageData(), reader); }
                        reader.AppendExtensionData(obj);
                        continue;
                }
            }
            // An empty message still yields a fresh instance with no Specified flags set, never
            // null.
            if (obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PveMessageData(), reader); }
            return obj;
        }
        private static void Write(global::SSJJ.Data.PveMode obj, global::ProtoBuf.ProtoWriter writer)
        {
            // Only the exact type is accepted. Any subclass throws, which keeps unmodelled members
            // from being dropped without notice.
            if (!global::System.Object.ReferenceEquals(obj.GetType(), typeof(global::SSJJ.Data.PveMode))) { global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::SSJJ.Data.PveMode), obj.GetType()); }
            // Each counter is written only when its flag is set, so a zero with the flag set still
            // costs two bytes.
            if (obj.KillSpecified)
            {
                int __pbn__kill = obj.Kill;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Varint, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(__pbn__kill, writer);
            }
            if (obj.HeadshotSpecified)
            {
                int __pbn__headshot = obj.Headshot;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Varint, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(__pbn__headshot, writer);
            }
            if (obj.SecondaryKillSpecified)
            {
                int __pbn__secondaryKill = obj.SecondaryKill;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Varint, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(__pbn__secondaryKill, writer);
            }
            // Re-emits any unknown fields captured by Read, after fields 1 to 3.
            global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
        }

        /// <summary>
        /// Same pattern as the message reader. A null obj is created on the first field or at the
        /// end, and repeated fields keep the last value.
        /// </summary>
        private static global::SSJJ.Data.PveMode Read(global::SSJJ.Data.PveMode obj, global::ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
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
                    default:
                        if (obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PveMode(), reader); }
                        reader.AppendExtensionData(obj);
                        continue;
                }
            }
            // Empty input gives an object whose three Specified flags are all false.
            if (obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PveMode(), reader); }
            return obj;
        }
        private static void Write(global::SSJJ.Data.PveTowerEntityData obj, global::ProtoBuf.ProtoWriter writer)
        {
            // Only the exact type is accepted. A subclass throws instead of being written without
            // its extra members.
            if (!global::System.Object.ReferenceEquals(obj.GetType(), typeof(global::SSJJ.Data.PveTowerEntityData))) { global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::SSJJ.Data.PveTowerEntityData), obj.GetType()); }
            {
                // Id has no Specified flag, so it is always written, even when it is zero. With
                // the value 0 it still costs two bytes: tag byte 0x08 ((1 << 3) | 0) followed by
                // varint 0.
                int __pbn__id = obj.Id;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Varint, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(__pbn__id, writer);
            }
            if (obj.ETypeSpecified)
            {
                int __pbn__eType = obj.EType;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Varint, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(__pbn__eType, writer);
            }
            if (obj.HpSpecified)
            {
                int __pbn__hp = obj.Hp;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Varint, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(__pbn__hp, writer);
            }
            // X, Y, Z and RotationZ are each written only when their own flag is set. A partial
            // update can therefore carry a single axis.
            if (obj.XSpecified)
            {
                float __pbn__x = obj.X;
                // Fixed32 stores the float as exactly four little-endian bytes whatever its value.
                // NaN and the infinities pass through unchanged.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Fixed32, writer);
                // The tag byte is (4 << 3) | 5 = 0x25, so each coordinate costs five bytes in
                // total.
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
            if (obj.StateSpecified)
            {
                int __pbn__state = obj.State;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Varint, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(__pbn__state, writer);
            }
            if (obj.MaxHpSpecified)
            {
                int __pbn__maxHp = obj.MaxHp;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Varint, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(__pbn__maxHp, writer);
            }
            if (obj.RotationZSpecified)
            {
                float __pbn__rotationZ = obj.RotationZ;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Fixed32, writer);
                global::ProtoBuf.ProtoWriter.WriteSingle(__pbn__rotationZ, writer);
            }
            // Re-emits captured unknown fields after field 9, so a round trip does not drop data
            // from newer peers.
            global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
        }

        /// <summary>
        /// Fills or creates the entity. Fields 1 to 9 map to known members, and anything else is
        /// kept as extension data.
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
                        // Id has no Specified flag to set, so a stream that lacks field 1 leaves
                        // Id at whatever the object already held.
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
                    default:
                        if (obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PveTowerEntityData(), reader); }
                        reader.AppendExtensionData(obj);
                        continue;
                }
            }
            // Empty input returns a new entity whose Id keeps its default value.
            if (obj == null) { ProtoBuf.ProtoReader.NoteObject(obj = new global::SSJJ.Data.PveTowerEntityData(), reader); }
            return obj;
        }
    }
}
