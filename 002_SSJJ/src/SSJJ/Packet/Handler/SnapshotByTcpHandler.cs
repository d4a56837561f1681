/*
 * Turns a snapshot packet sent over TCP into a pooled Snapshot and hands it to SnapshotManager.
 * The content holds a length-prefixed protobuf header followed by typed, length-prefixed entity
 * records. The header names a base snapshot, and each entity and bag is built from its new data
 * together with the matching object from that base, so the base must already be known to
 * SnapshotManager for it to be used. Big-endian length prefixes are converted with ReverseArray or
 * Array.Reverse before BitConverter reads them. After the entities, the bag list is built from the
 * header and its current bag id is copied from the snapshot.
 */
using common.net;
using System;
using System.Collections.Generic;
using System.IO;
using SSJJ.Model;
using SSJJ.Data;
using SSJJ.Network;
using SSJJ.Model.Entity;
using SSJJ.Manager;
using SSJJ.Model.Weapon;
using SSJJ.Utility;
using BSPLib.Trace;
using UnityEngine;
using System.Reflection;

namespace SSJJ.Packet.Handler
{
    public class SnapshotByTcpHandler : TcpPacketHandler
    {
        private byte[] zipBuff = new byte[20480];
        /// <summary>
        /// Wraps the APC content in a stream, parses one snapshot from it and adds it to
        /// SnapshotManager; an InvalidDataException from the header length check leaves this method
        /// before AddShapshot and Close run.
        /// </summary>
        public override void HandleTcpPacket(TcpPacket packet)
        {
            MemoryStream stream = new MemoryStream(packet.APC.Content);
            Snapshot shot = parseData(stream, packet.APC.Content.Length);
            SnapshotManager.Instance.AddShapshot(shot);
            stream.Close();

        } 
        /// <summary>
        /// 逆序 byte[] （将小端模式装换成大端模式）
        /// </summary>
        /// <param name="arr">待逆序的数组</param>
        /// <param name="begin">数组中待逆序的开始索引</param>
        /// <param name="end">数组中待逆序的结束索引</param>
        public static void ReverseArray(byte[] arr, int begin, int end)
        {
            //防空判断
            if (null == arr)
            {
                throw new ArgumentNullException("arr", "array cannot be null");
            }
            //数组的下标是从0开始的
            if (begin < 0 || end <= 0)
            {
                throw new ArgumentOutOfRangeException("begin index is wrong");
            }
            //注意，数组的长度是随机的
            if (end > arr.Length)
            {
                throw new ArgumentOutOfRangeException("end", "out of the index");
            }
            //定义一个栈存储数组的元素
            Stack<byte> stack = new Stack<byte>();
            // Because end is inclusive, begin 0 and end 3 push four bytes and pop them back in
            // reverse, turning 01 02 03 04 into 04 03 02 01.
            int oldBegin = begin;
            //元素入栈
            while (begin <= end)
            {
                stack.Push(arr[begin]);
                begin++;
            }

            //元素出栈
            while (oldBegin <= end)
            {
                arr[oldBegin] = stack.Pop();
                oldBegin++;
            }
        }
        /// <summary>
        /// Reads a 4-byte big-endian length, that many bytes of protobuf SnapshotData, then entity
        /// records until the stream ends, each being one type byte, a 4-byte big-endian length and
        /// that many protobuf bytes. dataLen is only passed on for the log message in parseBagList.
        /// </summary>
        private Snapshot parseData(MemoryStream stream, int dataLen)
        {
            byte[] buff = new byte[4];
            stream.Read(buff, 0, 4);
            // The prefix is big-endian, so on little-endian hosts the bytes are reversed before
            // BitConverter reads them; bytes 00 00 01 2C give 300.
            if (BitConverter.IsLittleEndian) ReverseArray(buff, 0, buff.Length - 1);
            int snapFragLen = BitConverter.ToInt32(buff, 0);
            // A negative length or one longer than the bytes left throws InvalidDataException
            // before any buffer is allocated.
            if (snapFragLen < 0 || snapFragLen > stream.Length - stream.Position)
            {
                throw new InvalidDataException("snapshot length out of range: " + snapFragLen);
            }
            byte[] buffer = new byte[snapFragLen];
            stream.Read(buffer, 0, snapFragLen);
            // The header is decoded by type name through ProtoBufUtility and supplies Self,
            // ServerTime, Observer, SeqId and the Base reference; ServerTime is narrowed to int by
            // the cast.
            SnapshotData sd = ProtoBufUtility.Deserialize(buffer, typeof(SnapshotData).Name) as SnapshotData;
            // The snapshot object comes from Snapshot.Pool and its fields are overwritten here.
            Snapshot data = Snapshot.Pool.New();
            data.Self = sd.Self;
            data.ServerTime = (int)sd.ServerTime;
            data.Observer = sd.Observer;
            data.SeqId = sd.SeqId;
            // Base names an earlier snapshot used as previous state by the entity factories; when
            // baseSnap is null the ?. lookups yield null and every factory gets a null base.
            Snapshot baseSnap = SnapshotManager.Instance.GetBaseSnapshot(sd.Base);
            try
            {
                // Each pass consumes one entity record; the position check keeps ReadByte from
                // being called at the end of the stream, where it would return -1.
                while (stream.CanRead && stream.Position < stream.Length)
                {
                    int entityType = stream.ReadByte();
                    byte[] lenBuff = new byte[4];
                    stream.Read(lenBuff, 0, 4);
                    // Same big-endian conversion as the header, done here with Array.Reverse over
                    // all four bytes.
                    if (BitConverter.IsLittleEndian) Array.Reverse(lenBuff);
                    int entityLen = BitConverter.ToInt32(lenBuff, 0);
                    // Same range check as the header: the record length must fit in the bytes
                    // still unread.
                    if (entityLen < 0 || entityLen > stream.Length - stream.Position)
                    {
                        throw new InvalidDataException("entity length out of range: " + entityLen);
                    }

                    byte[] entityBuff = new byte[entityLen];
                    stream.Read(entityBuff, 0, entityLen);

                    Entity entity = null;
                    // Every handled type follows one pattern: decode the payload, look up the
                    // entity with the same id in the base snapshot, and build the new entity from
                    // both; event entities take their id from BaseEventEntity.
                    switch (entityType)
                    {
                        case (int)CommonConstant.EntityType.Player:
                            {
                                PlayerEntityData ped = ProtoBufUtility.Deserialize(entityBuff, typeof(PlayerEntityData).Name) as PlayerEntityData;
                                var PlayerEntity = baseSnap?.Entities[ped.Id] as PlayerEntity;
                                var pe = SSJJ.Model.Entity.PlayerEntity.CreatePlayerEntity(ped, PlayerEntity);
                                entity = pe;
                            }
                            break;
                        case (int)CommonConstant.EntityType.BulletHitWallEventEntity:
                            {
                                BulletHitWallEventEntityData bhweed = ProtoBufUtility.Deserialize(entityBuff, typeof(BulletHitWallEventEntityData).Name) as BulletHitWallEventEntityData;
                                var BulletHitWallEventEntity = baseSnap?.Entities[bhweed.BaseEventEntity.Id] as BulletHitWallEventEntity;
                                var bhwee = SSJJ.Model.Entity.BulletHitWallEventEntity.CreateBulletHitWallEventEntity(bhweed, BulletHitWallEventEntity);
                                entity = bhwee;
                            }
                            break;
                        case (int)CommonConstant.EntityType.BulletRailEventEntity:
                            {
                                BulletRailEventEntityData bred = ProtoBufUtility.Deserialize(entityBuff, typeof(BulletRailEventEntityData).Name) as BulletRailEventEntityData;
                                var bulletRailEventEntity = baseSnap?.Entities[bred.BaseEventEntity.Id] as BulletRailEventEntity;
                                var bee = SSJJ.Model.Entity.BulletRailEventEntity.CreateBulletRailEventEntity(bred, bulletRailEventEntity);
                                entity = bee;
                            }
                            break;

                        // Records of this type are read past and skipped, so entity stays null and
                        // nothing is stored.
                        case (int)CommonConstant.EntityType.BulletTraceEventEntity:
                            break;

                        case (int)CommonConstant.EntityType.SceneWeaponEntity:
                            {
                                SceneWeaponEntityData sweed = ProtoBufUtility.Deserialize(entityBuff, typeof(SceneWeaponEntityData).Name) as SceneWeaponEntityData;
                                var sceneWeaponEntity = baseSnap?.Entities[sweed.Id] as SceneWeaponEntity;
                                var swe = SSJJ.Model.Entity.SceneWeaponEntity.CreateSceneWeaponEntity(sweed, sceneWeaponEntity);
                                entity = swe;
                            }
                            break;
                        case (int)CommonConstant.EntityType.ShowDamageEventEntity:
                            {
                                ShowDamageEventEntityData sded = ProtoBufUtility.Deserialize(entityBuff, typeof(ShowDamageEventEntityData).Name) as ShowDamageEventEntityData;
                                var showDamageEventEntity = baseSnap?.Entities[sded.BaseEventEntity.Id] as ShowDamageEventEntity;
                                var sde = SSJJ.Model.Entity.ShowDamageEventEntity.CreateShowDamageEventEntity(sded, showDamageEventEntity);
                                entity = sde;
                            }
                            break;
                        case (int)CommonConstant.EntityType.SceneBuffEntity:
                            {
                                SceneBufEntityData sbed = ProtoBufUtility.Deserialize(entityBuff, typeof(SceneBufEntityData).Name) as SceneBufEntityData;
                                var sceneBuffEntity = baseSnap?.Entities[sbed.Id] as SceneBuffEntity;
                                var sbe = SSJJ.Model.Entity.SceneBuffEntity.buildSceneBuffEntity(sbed, sceneBuffEntity);
                                entity = sbe;
                            }
                            break;
                        case (int)CommonConstant.EntityType.GrenadeExplosionEventEntity:
                            {
                                GrenadeExplosionEventEntityData geeed = ProtoBufUtility.Deserialize(entityBuff, typeof(GrenadeExplosionEventEntityData).Name) as GrenadeExplosionEventEntityData;
                                var grenadeExplosionEventEntity = baseSnap?.Entities[geeed.BaseEventEntity.Id] as GrenadeExplosionEventEntity;
                                var geee = SSJJ.Model.Entity.GrenadeExplosionEventEntity.CreatesGrenadeExplosionEventEntity(geeed, grenadeExplosionEventEntity);
                                entity = geee;
                            }

                            break;
                        case (int)CommonConstant.EntityType.PlayerPartEntity:
                            {
                                PlayerPartEntityData ppsed = ProtoBufUtility.Deserialize(entityBuff, typeof(PlayerPartEntityData).Name) as PlayerPartEntityData;
                                var playerPartEntity = baseSnap?.Entities[ppsed.Id] as PlayerPartEntity;
                                var ppe = SSJJ.Model.Entity.PlayerPartEntity.CreatePlayerPartEntity(ppsed, playerPartEntity);
                                entity = ppe;
                            }
                            break;
                        case (int)CommonConstant.EntityType.Move:
                            {
                                MoveEntityData med = ProtoBufUtility.Deserialize(entityBuff, typeof(MoveEntityData).Name) as MoveEntityData;
                                var moveEntity = baseSnap?.Entities[med.Id] as MoveEntity;
                                var me = SSJJ.Model.Entity.MoveEntity.CreateMoveEntity(med, moveEntity);
                                entity = me;
                            }
                            break;
                    }
                    // Entities are keyed by ID, so a later record with the same ID replaces an
                    // earlier one; types not listed in the switch leave entity null and are
                    // dropped.
                    if (entity != null) data.Entities[entity.ID] = entity;
                }
            }
            catch (Exception)
            {
            }
            // Bags are parsed after the entity loop whether it finished or was ended by an
            // exception, in which case the entities stored before it are kept.
            data.BagList = parseBagList(sd, baseSnap, dataLen);
            // The current bag id is copied from the snapshot's RenderEntity onto the newly built
            // bag list.
            data.BagList.CurrentBagID = data.RenderEntity.CurrentBagId;
            return data;
        }

        /// <summary>
        /// Builds the bag list for the new snapshot from the header's BagList, using the base
        /// snapshot's bag with the same BagId as the previous state of each bag.
        /// </summary>
        private PlayerBagList parseBagList(SnapshotData data, Snapshot baseSnap, int dataLen)
        {
            var origBaglist = baseSnap != null ? baseSnap.BagList : null;
            // A PlayerBagList is borrowed from the pool keyed by its type; if the pool yields
            // null, one is made through its public parameterless constructor by reflection.
            var localBagList = ObjectPool<Type>.getPool(typeof(PlayerBagList)).borrowObject() as PlayerBagList;
            if (localBagList == null)
            {
                var csr = typeof(PlayerBagList).GetConstructor(Type.EmptyTypes);
                localBagList = csr.Invoke(null) as PlayerBagList;
            }
            // A header without BagList is logged with its sequence id and packet size, and the
            // borrowed list is returned without adding bags.
            if (data.BagList == null)
            {
                Debug.LogError("wrong snapshot data, seq : " + data.SeqId + ", size : " + dataLen);
                return localBagList;
            }
            var details = data.BagList.Bags;
            for (int i = 0; i < data.BagList.Bags.Count; i++)
            {
                var bagData = data.BagList.Bags[i];
                // A bag with no match in the base list, or with no base snapshot at all, is built
                // with a null base.
                var basePlayerBag = origBaglist != null && origBaglist.Bags.ContainsKey(bagData.BagId) ? origBaglist.Bags[bagData.BagId] : null;
                var bag = PlayerBag.CreatePlayerBag(bagData, basePlayerBag);
                // Bags are keyed by BagID, so a repeated id keeps the last bag; the indexer branch
                // avoids the exception Add throws on a duplicate key.
                if (localBagList.Bags.ContainsKey(bag.BagID))
                    localBagList.Bags[bag.BagID] = bag;
                else
                    localBagList.Bags.Add(bag.BagID, bag);
            }

            // Only the presence of C4Weapon is checked; the weapon stored is a new one built from
            // the name c4.
            if (data.BagList.C4Weapon != null)
            {
                localBagList.C4Weapon = WeaponConstant.CreateWeaponFromName("c4");
            }
            return localBagList;
        }
    }
}
