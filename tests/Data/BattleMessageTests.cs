using System;
using System.IO;
using System.Linq;
using System.Reflection;
using ProtoBuf;
using SSJJ.Data;
using Xunit;

namespace Tests.Data
{
    /// <summary>
    /// The battle messages (SSJJ.Data3) through the precompiled serializer (SSJJ.Serializer3), called the way
    /// SSJJ.Utility.ProtoBufUtility does on PC: SSJJ.Data.ProtobufSerializer found by name in the loaded assembly
    /// SSJJ.Serializer3, its Serialize(Stream, object) and Deserialize(Stream, object, Type) invoked by reflection,
    /// and data types looked up as "SSJJ.Data." + name in SSJJ.Data3.
    /// </summary>
    public class BattleMessageTests
    {
        static readonly Assembly DataAssembly = Loaded("SSJJ.Data3");
        static readonly Type SerializerType = Loaded("SSJJ.Serializer3").GetType("SSJJ.Data.ProtobufSerializer");
        static readonly object Serializer = SerializerType.GetConstructor(new Type[] { }).Invoke(null);
        static readonly MethodInfo SerializeMethod = SerializerType.GetMethod("Serialize", new[] { typeof(Stream), typeof(object) });
        static readonly MethodInfo DeserializeMethod = SerializerType.GetMethod("Deserialize", new[] { typeof(Stream), typeof(object), typeof(Type) });

        // The host loads every game assembly at start; ProtoBufUtility then finds them by name among the loaded ones.
        static Assembly Loaded(string name)
        {
            return AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == name)
                ?? Assembly.Load(new AssemblyName(name));
        }

        static byte[] Serialize(object obj)
        {
            var stream = new MemoryStream();
            SerializeMethod.Invoke(Serializer, new object[] { stream, obj });
            return stream.ToArray();
        }

        static object Deserialize(byte[] data, string typeName)
        {
            Type type = DataAssembly.GetType("SSJJ.Data." + typeName);
            return DeserializeMethod.Invoke(Serializer, new object[] { new MemoryStream(data), null, type });
        }

        static LoginData Login()
        {
            return new LoginData { RoomId = 7001, UserId = 123456789012L, Timestamp = "1765650000", Sign = "9f2c" };
        }

        [Fact]
        public void BattleLoginAndSnapshotGoThroughTheSerializer()
        {
            // BattleServer sends the login as an APC whose Id is the packet phase (TcpPacketPhase.Login = 2) and whose
            // Content is the LoginData.
            var apc = new APC { Id = 2, Content = Serialize(Login()) };
            var apcBack = (APC)Deserialize(Serialize(apc), "APC");
            Assert.Equal(2, apcBack.Id);
            var login = (LoginData)Deserialize(apcBack.Content, "LoginData");
            Assert.Equal(7001, login.RoomId);
            Assert.Equal(123456789012L, login.UserId);
            Assert.Equal("1765650000", login.Timestamp);
            Assert.Equal("9f2c", login.Sign);

            // A snapshot: the SnapshotData header, then each entity as its own message (SnapshotHandler.parseData).
            var snap = new SnapshotData { ServerTime = 4000000000u, Self = 5, SeqId = 12, Base = -1, LastCmd = 3 };
            snap.DeleteIdList.AddRange(new[] { 4, 9 });
            var player = new PlayerEntityData { Id = 5, EType = 1, X = 1.5f, Y = -2f, Z = 30.25f, CmdSequence = 77 };

            var snapBack = (SnapshotData)Deserialize(Serialize(snap), "SnapshotData");
            Assert.Equal(4000000000u, snapBack.ServerTime);
            Assert.Equal(5, snapBack.Self);
            Assert.Equal(12, snapBack.SeqId);
            Assert.Equal(-1, snapBack.Base);
            Assert.Equal(3, snapBack.LastCmd);
            Assert.False(snapBack.ObserverSpecified);
            Assert.Equal(new[] { 4, 9 }, snapBack.DeleteIdList);

            var playerBack = (PlayerEntityData)Deserialize(Serialize(player), "PlayerEntityData");
            Assert.Equal(5, playerBack.Id);
            Assert.Equal(1, playerBack.EType);
            Assert.Equal(new[] { 1.5f, -2f, 30.25f }, new[] { playerBack.X, playerBack.Y, playerBack.Z });
            Assert.Equal(77, playerBack.CmdSequence);
            Assert.False(playerBack.ViewYawSpecified);
        }

        [Fact]
        public void UnknownFieldIsKeptAndWrittenAgain()
        {
            var snap = new SnapshotData { ServerTime = 1, Self = 2, SeqId = 3, Base = 0, LastCmd = 4 };
            // Field 3 is one this version does not declare: varint 42 (tag (3 << 3) | 0 = 0x18).
            byte[] sent = Serialize(snap).Concat(new byte[] { 0x18, 0x2A }).ToArray();

            var read = (SnapshotData)Deserialize(sent, "SnapshotData");
            Assert.Equal(3, read.SeqId);
            Assert.Equal(sent, Serialize(read));
        }

        [Fact]
        public void LoginMissingARequiredFieldIsRefused()
        {
            LoginData login = Login();
            login.Sign = null;   // field 4 is then not written
            byte[] data = Serialize(login);

            var e = Assert.Throws<TargetInvocationException>(() => Deserialize(data, "LoginData"));
            Assert.IsType<ProtoException>(e.InnerException);
        }

        [Fact]
        public void EnumFieldTravelsAsItsProtoEnumNumber()
        {
            // BioMessageType.WAITPLAYER is [ProtoEnum(Value = 73)]; the serializer's own table must put 73 on the wire.
            var message = new BioMessageData { Type = BioMessageType.WAITPLAYER };
            byte[] data = Serialize(message);
            Assert.Equal(new byte[] { 0x08, 73 }, data);
            Assert.Equal(BioMessageType.WAITPLAYER, ((BioMessageData)Deserialize(data, "BioMessageData")).Type);
        }
    }
}
