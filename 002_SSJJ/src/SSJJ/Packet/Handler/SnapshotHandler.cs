/*
 * Decodes snapshot packets from UDP into Snapshot objects and passes them to SnapshotManager.
 * HandleUdpPacket starts reading at byte 5 and calls parseData, which reads a length-prefixed
 * SnapshotData message and then typed entity records, building each entity together with the
 * matching entity of the base snapshot the message names. Base entities that were neither resent
 * nor deleted are cloned across by CopyBaseEntities, and parseBagList rebuilds the bag list
 * against the base the same way. The result is registered as a base at once, its game-side add is
 * queued on the main thread, and the decode time is stored on the server object.
 */
using SSJJ.Manager;
using SSJJ.Model;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Ionic.Zlib;
using SSJJ.Data;
using SSJJ.Battle;
using SSJJ.Utility;
using UnityEngine;
using SSJJ.Model.Entity;
using SSJJ.Model.Weapon;
using System.Reflection;
using BSPLib.Trace;

namespace SSJJ.Packet.Handler
{
	public class SnapshotHandler : UdpPacketHandler
	{
		public override void HandleUdpPacket (UdpPacket packet)
		{
			DateTime dateTime = DateTime.Now;
			MemoryStream stream = new MemoryStream (packet.Data);
			
			bool iscompress = false;
			if (iscompress) {
				Action action = null; 
				
				Snapshot snapshot;
				stream.ReadByte ();
				stream.ReadByte ();
				stream.ReadByte ();
				stream.ReadByte ();
				
				stream.ReadByte ();
				stream.ReadByte ();
				stream.ReadByte ();
				
				DeflateStream outStream = new DeflateStream (stream, Ionic.Zlib.CompressionMode.Decompress);
				
				MemoryStream memStream = new MemoryStream ();
				int len;
				while ((len = outStream.Read (zipBuff, 0, zipBuff.Length)) > 0) {
					memStream.Write (zipBuff, 0, len);
				}
				memStream.Flush (); 
				stream.Close ();
				stream.Dispose ();
				outStream.Close ();
				outStream.Dispose ();
				
				memStream.Position = 0; 
				snapshot = parseData (memStream, packet.DataLen);
				if (snapshot != null) {
					SSJJ.Manager.SnapshotManager.Instance.AddBaseSnapshot (snapshot);
					action = () => { 
						SnapshotManager.Instance.AddShapshot (snapshot);
					};
					
					Loom.QueueOnMainThread (action); 
					
				}
				memStream.Close ();
				memStream.Dispose (); 
				
			} else {
				Action action = null; 
				Snapshot snapshot;
				MemoryStream ms = new MemoryStream (packet.Data);
				// Parsing starts at byte 5; the bytes before it are not read here, and parseData
				// expects the stream to sit on the 4-byte length prefix.
				ms.Position = 5;
				snapshot = parseData (ms, packet.DataLen);
				if (snapshot != null) {
					// Registered as a base straight away on this thread, so a following packet
					// that names it as its base can find it through GetBaseSnapshot without
					// waiting for the main thread.
					SSJJ.Manager.SnapshotManager.Instance.AddBaseSnapshot (snapshot);
						// The game-side add is deferred to the main thread through Loom; the
						// lambda captures this snapshot instance.
						action = () => { 
							SnapshotManager.Instance.AddShapshot (snapshot);
						};
						Loom.QueueOnMainThread (action); 
				}
				ms.Close ();
			}
			
			// Elapsed wall-clock time for this packet in whole milliseconds; for example, 3.7 ms
			// is stored as 3 because the int cast truncates.
			TimeSpan spead = DateTime.Now - dateTime;
			BattleGameManager.Instance.Server.PassSnapTime = (int)spead.TotalMilliseconds;
		}
		
		/// <summary>
		/// Scratch stack shared by every ReverseArray call; it is emptied at the end of each call.
		/// </summary>
		static Stack<byte> intStack = new Stack<byte> ();
		/// <summary>
		/// Reverses arr in place over the inclusive range begin..end by pushing the elements onto
		/// intStack and popping them back into the same slots; for example, {0x00,0x00,0x01,0x2C}
		/// with begin 0 and end 3 becomes {0x2C,0x01,0x00,0x00}.
		/// </summary>
		public static void ReverseArray (byte[] arr, int begin, int end)
		{
			if (null == arr) {
				throw new ArgumentNullException ("arr", "array cannot be null");
			}
			
			if (begin < 0 || end <= 0) {
				throw new ArgumentOutOfRangeException ("begin index is wrong");
			}
			if (end > arr.Length) {
				throw new ArgumentOutOfRangeException ("end", "out of the index");
			}
			
			int start = begin;
			for (; begin <= end; begin++) {
				intStack.Push (arr [begin]);
			}
			
			for (; start <= end; start++) {
				arr [start] = intStack.Pop ();
			}
			intStack.Clear ();
		}
		
		/// <summary>
		/// True when the player record has its EType field set; parseData uses this to decide
		/// whether to store a first copy of that player.
		/// </summary>
		private bool checkPlayerIsAll (PlayerEntityData playerEntityData)
		{
			return playerEntityData.ETypeSpecified;
		}

		/// <summary>
		/// Builds one Snapshot from a stream positioned on the big-endian length of the
		/// SnapshotData message. It returns null when that length is out of range or the named base
		/// is missing, and otherwise returns a snapshot even if entity parsing stopped partway.
		/// </summary>
		private Snapshot parseData (MemoryStream stream, int dataLen)
		{
			// The prefix is big-endian, so on a little-endian host the bytes are reversed before
			// BitConverter reads them; 00 00 01 2C becomes 300.
			byte[] lenBytes = new byte[4];
			stream.Read (lenBytes, 0, 4);
			if (BitConverter.IsLittleEndian) {
				ReverseArray (lenBytes, 0, lenBytes.Length - 1);
			}
			int len = BitConverter.ToInt32 (lenBytes, 0);
			// Rejects a negative length or one longer than what remains; for example, a 300-byte
			// claim with only 200 bytes left is dropped before anything is allocated.
			if (len < 0 || len > stream.Length - stream.Position) {
				Debug.LogError ("drop snap, bad length " + len);
				return null;
			}
			byte[] msgData = new byte[len];
			stream.Read (msgData, 0, len);
			SnapshotData snapshotData = ProtoBufUtility.Deserialize (msgData, "SnapshotData") as SnapshotData;
			Snapshot snapshot = Snapshot.Pool.New ();
			CopyArrar (snapshotData.DeleteIdList, snapshot.DeletedEntityIds);
			snapshot.Self = snapshotData.Self;
			snapshot.ServerTime = (int)snapshotData.ServerTime;
			snapshot.Observer = snapshotData.Observer;
			snapshot.SeqId = snapshotData.SeqId;
			snapshot.LastCmd = snapshotData.LastCmd;
						
			Snapshot baseSnapshot = SnapshotManager.Instance.GetBaseSnapshot (snapshotData.Base);
			
			// A Base of -1 is accepted even when no base snapshot is found, and entities then
			// decode without one; any other Base that cannot be found drops the whole snapshot.
			if (snapshotData.Base != -1 && baseSnapshot == null) {
				Debug.LogError ("drop snap " + snapshot.SeqId);
				return null;
			}

			// An exception inside the record loop is logged and ends the loop, leaving the
			// entities parsed so far; base copying and bag parsing still run afterwards.
			try {  
				while (stream.CanRead && stream.Position < stream.Length) {
					// Each record is one type byte, a 4-byte big-endian payload length and the
					// payload; the loop runs until the stream is exhausted.
					int type = stream.ReadByte ();
					byte[] entityMsgLen = new byte[4];
					stream.Read (entityMsgLen, 0, 4);
					if (BitConverter.IsLittleEndian) {
						ReverseArray (entityMsgLen, 0, entityMsgLen.Length - 1);
					}
					int entityDataLen = BitConverter.ToInt32 (entityMsgLen, 0);
					// A bad payload length throws into the catch below, so the rest of this
					// packet's records are not read.
					if (entityDataLen < 0 || entityDataLen > stream.Length - stream.Position) {
						throw new InvalidDataException ("entity length out of range: " + entityDataLen);
					}
					byte[] entityData = new byte[entityDataLen];
					stream.Read (entityData, 0, entityDataLen);
					
					Model.Entity.Entity entity = null;
					// Each case deserializes the payload by type name and looks up the same id in
					// the base snapshot: event entities use BaseEventEntity.Id and the others
					// their own Id. The case then hands that base entity to the type's factory
					// with the new data. Hashtable's indexer gives null for a missing key, and the
					// as cast gives null for another type, so either way the factory receives no
					// base.
					switch (type) {
					case Model.Entity.EntityType.BULLET_HIT_WALL_EVENT_ENTITY: 
						BulletHitWallEventEntityData bulletHitWallEventEntityData = ProtoBufUtility.Deserialize (entityData, "BulletHitWallEventEntityData") as BulletHitWallEventEntityData;
						BulletHitWallEventEntity baseBulletHitWallEventEntity = (baseSnapshot != null ? baseSnapshot.Entities [bulletHitWallEventEntityData.BaseEventEntity.Id] : null) as BulletHitWallEventEntity;
						BulletHitWallEventEntity entityNetData16 = BulletHitWallEventEntity.CreateBulletHitWallEventEntity (bulletHitWallEventEntityData, baseBulletHitWallEventEntity);
						entity = entityNetData16;
						break;
					case Model.Entity.EntityType.BULLET_RAIL_EVENT_ENTITY: 
						BulletRailEventEntityData bulletRailEventEntityData = ProtoBufUtility.Deserialize (entityData, "BulletRailEventEntityData") as BulletRailEventEntityData;
						BulletRailEventEntity baseBulletRailEventEntity = (baseSnapshot != null ? baseSnapshot.Entities [bulletRailEventEntityData.BaseEventEntity.Id] : null) as BulletRailEventEntity;
						BulletRailEventEntity entityNetData15 = BulletRailEventEntity.CreateBulletRailEventEntity (bulletRailEventEntityData, baseBulletRailEventEntity);
						entity = entityNetData15;
						break;
					case Model.Entity.EntityType.SHOW_DAMAGE_EVENT_ENTITY: 
						ShowDamageEventEntityData showDamageEventEntityData = ProtoBufUtility.Deserialize (entityData, "ShowDamageEventEntityData") as ShowDamageEventEntityData;
						ShowDamageEventEntity baseShowDamageEventEntity = (baseSnapshot != null ? baseSnapshot.Entities [showDamageEventEntityData.BaseEventEntity.Id] : null) as ShowDamageEventEntity;
						ShowDamageEventEntity entityNetData = ShowDamageEventEntity.CreateShowDamageEventEntity (showDamageEventEntityData, baseShowDamageEventEntity);
						entity = entityNetData;
						break;
					// Records of this type are consumed but produce no entity, so they never reach
					// the snapshot.
					case Model.Entity.EntityType.SCENE_MEET_WALL_EVENT_ENTITY: 
						break;
					case Model.Entity.EntityType.SCENE_WEAPON_ENTITY: 
						SceneWeaponEntityData sceneWeaponEntityData = ProtoBufUtility.Deserialize (entityData, "SceneWeaponEntityData") as SceneWeaponEntityData;
						SceneWeaponEntity baseSceneWeaponEntity = (baseSnapshot != null ? baseSnapshot.Entities [sceneWeaponEntityData.Id] : null) as SceneWeaponEntity;
						SceneWeaponEntity entityNetData4 = SceneWeaponEntity.CreateSceneWeaponEntity (sceneWeaponEntityData, baseSceneWeaponEntity);
						entity = entityNetData4;
						break;
					case Model.Entity.EntityType.GRENADE_EXPLOSION_EVENT_ENTITY: 
						GrenadeExplosionEventEntityData grenadeExplosionEventEntityData = ProtoBufUtility.Deserialize (entityData, "GrenadeExplosionEventEntityData") as GrenadeExplosionEventEntityData;
						GrenadeExplosionEventEntity baseGrenadeExplosionEventEntity = (baseSnapshot != null ? baseSnapshot.Entities [grenadeExplosionEventEntityData.BaseEventEntity.Id] : null) as GrenadeExplosionEventEntity;
						GrenadeExplosionEventEntity entityNetData5 = GrenadeExplosionEventEntity.CreatesGrenadeExplosionEventEntity (grenadeExplosionEventEntityData, baseGrenadeExplosionEventEntity);
						entity = entityNetData5;
						break;
					case Model.Entity.EntityType.TOWER_EVENT_ENTITY: 
						TowerEventEntityData towerEventEntityData = ProtoBufUtility.Deserialize (entityData, "TowerEventEntityData") as TowerEventEntityData;
						TowerEventEntity baseTowerEventEntity = (baseSnapshot != null ? baseSnapshot.Entities [towerEventEntityData.BaseEventEntity.Id] : null) as TowerEventEntity;
						TowerEventEntity entityNetData7 = TowerEventEntity.CreatesTowerEventEntity (towerEventEntityData, baseTowerEventEntity);
						entity = entityNetData7;
						break;
					case Model.Entity.EntityType.PLAYER_FLASH_ENTITY: 
						FlashEventEntityData flashEventEntityData = ProtoBufUtility.Deserialize (entityData, "FlashEventEntityData") as FlashEventEntityData;
						FlashEventEntity baseFlashEventEntity = (baseSnapshot != null ? baseSnapshot.Entities [flashEventEntityData.BaseEventEntity.Id] : null) as FlashEventEntity;
						FlashEventEntity entityNetData8 = FlashEventEntity.CreatesFlastEventEntity (flashEventEntityData, baseFlashEventEntity);
						entity = entityNetData8;
						break;
					case Model.Entity.EntityType.PLAYER_ENTITY: 
						PlayerEntityData playerEntityData = ProtoBufUtility.Deserialize (entityData, "PlayerEntityData") as PlayerEntityData;
						PlayerEntity basePlayerEntity = (baseSnapshot != null ? baseSnapshot.Entities [playerEntityData.Id] : null) as PlayerEntity;
						PlayerEntity entityNetData6 = PlayerEntity.CreatePlayerEntity (playerEntityData, basePlayerEntity);
						// The first record of a player that has EType set is copied into
						// firstSnapPlayerList; later records with that Id get
						// setNeverChangePropertyToPlayer applied from the stored copy.
						if (SnapshotManager.firstSnapPlayerList.ContainsKey (playerEntityData.Id)) {
							PlayerEntity.setNeverChangePropertyToPlayer (SnapshotManager.firstSnapPlayerList [playerEntityData.Id], entityNetData6);
						} else {
							if (checkPlayerIsAll (playerEntityData)) {
								if (!SnapshotManager.firstSnapPlayerList.ContainsKey (playerEntityData.Id)) {
									SnapshotManager.firstSnapPlayerList.Add (playerEntityData.Id, PlayerEntity.CreateCopy (entityNetData6));
								}
							}
						}
						entityNetData6.CreatePlayerCommonEntity ();

						entity = entityNetData6;
						break;
					case Model.Entity.EntityType.SCENE_BUFF_ENTITY: 
						SceneBufEntityData sceneBufEntityData = ProtoBufUtility.Deserialize (entityData, "SceneBufEntityData") as SceneBufEntityData;
						SceneBuffEntity baseSceneBuffEntity = (baseSnapshot != null ? baseSnapshot.Entities [sceneBufEntityData.Id] : null) as SceneBuffEntity;
						SceneBuffEntity entityNetData3 = SceneBuffEntity.buildSceneBuffEntity (sceneBufEntityData, baseSceneBuffEntity);
						entity = entityNetData3;
						break;
					case Model.Entity.EntityType.PLAYER_PART_ENTITY: 
						PlayerPartEntityData playerPartEntityData = ProtoBufUtility.Deserialize (entityData, "PlayerPartEntityData") as PlayerPartEntityData;
						PlayerPartEntity basePlayerPartEntity = (baseSnapshot != null ? baseSnapshot.Entities [playerPartEntityData.Id] : null) as PlayerPartEntity;
						PlayerPartEntity entityNetData9 = PlayerPartEntity.CreatePlayerPartEntity (playerPartEntityData, basePlayerPartEntity);
						entityNetData9.CreatePlayerCommonEntity ();

						entity = entityNetData9;
						break;
					case Model.Entity.EntityType.MOVE_ENTITY: 
						MoveEntityData moveEntityData = ProtoBufUtility.Deserialize (entityData, "MoveEntityData") as MoveEntityData;
						MoveEntity baseMoveEntity = (baseSnapshot != null ? baseSnapshot.Entities [moveEntityData.Id] : null) as MoveEntity;
						MoveEntity entityNetData10 = MoveEntity.CreateMoveEntity (moveEntityData, baseMoveEntity);
						entity = entityNetData10;
						break;
					case Model.Entity.EntityType.PVE_TOWER_ENTITY: 
						PveTowerEntityData pveTowerEntityData = ProtoBufUtility.Deserialize (entityData, "PveTowerEntityData") as PveTowerEntityData;
						PveTowerEntity basePveTowerEntity = (baseSnapshot != null ? baseSnapshot.Entities [pveTowerEntityData.Id] : null) as PveTowerEntity;
						PveTowerEntity entityNetData14 = PveTowerEntity.CreatesPveTowerEntity (pveTowerEntityData, basePveTowerEntity);
						entity = entityNetData14;
						break;
					}
				
					// Unknown type bytes leave entity null; their payload was already read, so the
					// next record stays aligned.
					if (entity != null) {
					
						// A later record with the same ID replaces an earlier one in both Entities
						// and EntitiesDic, which are kept in step.
						snapshot.Entities [entity.ID] = entity;
						
						Model.Entity.Entity existing;
						if (!snapshot.EntitiesDic.TryGetValue (entity.ID, out existing)) {
							snapshot.EntitiesDic.Add (entity.ID, entity);
						} else
							snapshot.EntitiesDic [entity.ID] = entity;
						
					}
				}
			}catch (Exception e) {
				Debug.LogError ("Parse Snapshot Exception " + e.Message);
			}
			// Runs after the record loop so that base entities only fill ids the packet did not
			// resend.
			CopyBaseEntities (baseSnapshot, snapshot, snapshotData.DeleteIdList);
			
			snapshot.BagList = parseBagList (snapshotData, baseSnapshot, dataLen);
			// The current bag is taken from RenderEntity only when one is present.
			if (snapshot.RenderEntity != null)
				snapshot.BagList.CurrentBagID = snapshot.RenderEntity.CurrentBagId;
			// When Observer is 0, FirstBagList is replaced if there is none yet, or if the player
			// can change bags and the stored list differs and has no more bags than this one.
			// Because && binds tighter than ||, a null FirstBagList alone is enough.
			if (snapshot.RenderEntity != null && snapshot.Observer == 0) {
				PlayerEntity player = snapshot.RenderEntity;
				if (player.CanChangeBag
				    && MyPlayerManager.Instance.FirstBagList != null && MyPlayerManager.Instance.FirstBagList.Bags != null
						&& !PlayerBagList.isTheSameBagList (MyPlayerManager.Instance.FirstBagList, snapshot.BagList)
						&& MyPlayerManager.Instance.FirstBagList.Bags.Count <= snapshot.BagList.Bags.Count
					    || MyPlayerManager.Instance.FirstBagList == null) {
					UnityEngine.Debug.Log ("Reset FirstBagList ");
					if (MyPlayerManager.Instance.FirstBagList != null)
						MyPlayerManager.Instance.FirstBagList.Rest ();
					MyPlayerManager.Instance.FirstBagList = snapshot.BagList.CreateClone ();
				}
			}
			return snapshot;
		}
		
		/// <summary>
		/// Carries entities forward from the base. Each base entity whose ID is not in
		/// cullEntityIdList and whose key is still empty in the new snapshot is cloned into both
		/// Entities and EntitiesDic; with no base, nothing is copied.
		/// </summary>
		private void CopyBaseEntities (Snapshot baseSnapshot, Snapshot snapshot, List<int> cullEntityIdList)
		{
			if (baseSnapshot != null) {
				Hashtable baseEntities = baseSnapshot.Entities;
				IDictionaryEnumerator iter = baseEntities.GetEnumerator ();
				while (iter.MoveNext ()) {
					// Example: the base holds ids 1, 2 and 3, and the packet resent 2 and deletes
					// 3, so only 1 is cloned.
					if (!cullEntityIdList.Contains (((Model.Entity.Entity)iter.Value).ID) && snapshot.Entities [iter.Key] == null) {
						object entity = ((Model.Entity.Entity)iter.Value).Clone ();
						snapshot.Entities [iter.Key] = entity;
						Model.Entity.Entity clonedEntity = (Model.Entity.Entity)entity;
						snapshot.EntitiesDic.Add (clonedEntity.ID, clonedEntity);
					}
				}
			}
		}
		
		/// <summary>
		/// Builds the snapshot's bag list, reusing a pooled PlayerBagList when the pool returns one
		/// and otherwise creating one through the parameterless constructor.
		/// </summary>
		private PlayerBagList parseBagList (SnapshotData data, Snapshot baseSnap, int dataLen)
		{
			PlayerBagList baseBagList = baseSnap != null ? baseSnap.BagList : null;
			
			PlayerBagList bagList = ObjectPool<Type>.getPool (typeof(PlayerBagList)).borrowObject () as PlayerBagList;
			if (bagList == null)
			{
				ConstructorInfo constructorInfo = (typeof(PlayerBagList)).GetConstructor (Type.EmptyTypes);
				bagList = constructorInfo.Invoke (null) as PlayerBagList;
			}
			if(data.BagList==null)
			{
				Debug.LogError ("wrong snapshot data, seq : "+data.SeqId+", size : "+dataLen);
			}
			IList<PlayerBagData> bagDatas = data.BagList.Bags;
			for (int i = 0; i < data.BagList.Bags.Count; i++) {
				PlayerBagData bagData = data.BagList.Bags [i];
				// The base bag is matched by BagId; a bag missing from the base, or no base at
				// all, gives CreatePlayerBag a null base.
				PlayerBag baseBag = baseBagList != null && baseBagList.Bags.ContainsKey (bagData.BagId)
                        ? baseBagList.Bags [bagData.BagId] : null;
				PlayerBag bag = PlayerBag.CreatePlayerBag (bagData, baseBag);
				// If the message repeats a BagID, the later bag overwrites the earlier one.
				if (bagList.Bags.ContainsKey (bag.BagID))
					bagList.Bags [bag.BagID] = bag;
				else
					bagList.Bags.Add (bag.BagID, bag);
			}
			// Any C4Weapon entry yields a freshly created c4 weapon; the entry's own fields are
			// not read.
			if (data.BagList.C4Weapon != null) {
				bagList.C4Weapon = WeaponConstant.CreateWeaponFromName ("c4");
			}
			return bagList;
		}
		
		/// <summary>
		/// Appends each id of src to dst in order, without clearing dst first.
		/// </summary>
		public void CopyArrar (List<int> src, List<int> dst)
		{
			for (int i = 0; i < src.Count; i++) {
				dst.Add (src [i]);
			}
		}

		private byte[] zipBuff = new byte[20480];

        public SnapshotHandler()
		{
			
		}
	}
}
