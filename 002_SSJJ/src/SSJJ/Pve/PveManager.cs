/*
 * Runs a PVE match inside the scene. It turns spawned monster objects into tracked entities and
 * counts the time limit down once the match has started. At the end it tears down the entities and
 * sends the statistics to the server. StartPVEGame gets a session key and start time from the
 * server, and the end report depends on both. EndPVEGame is guarded so it reports once per match;
 * QuitGame also clears every PVE manager and loads the lobby. Entities, level and the timer are
 * static and shared with the loader.
 */
using SSJJ.Battle;
using SSJJ.Data.GameDatas.Xml;
using SSJJ.Event;
using SSJJ.Login;
using SSJJ.Lobby;
using SSJJ.Manager;
using SSJJ.Model;
using SSJJ.Scene;
using SSJJ.Util;
using SSJJ.Utility;
using BSPLib.Math;
using BSPLib.Model;
using BSPLib.Trace;
using SSJJ.WizzardEngineLibraryCommon;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Loader;
using LitJson;
namespace SSJJ.Pve
{
	public class PveManager : MonoBehaviour
	{
		public static PveManager Ins;
		public static List<PveBaseEntity> Entities = new List<PveBaseEntity>();
		/// <summary>
		/// Stays 1 until PveLoader.Init sets the chosen level.
		/// </summary>
		public static int level = 1;
		/// <summary>
		/// Next ID handed out by GetEntityId; QuitGame resets it to 1.
		/// </summary>
		private static int entityID = 1;
		/// <summary>
		/// TimeCount leaves the timer frozen until FirstStart sets this.
		/// </summary>
		private bool firstStart = false;
		private bool quitBattle = false;
		public static float limitTime = 45;
		/// <summary>
		/// Set once an end report has been queued, and cleared again by StartPVEGame.
		/// </summary>
		public static bool hasExitGame = false;

		private static string privateKey;
		private static long startTime;

		/// <summary>
		/// Subscribes to monster spawn events and sends a lobby heartbeat every 30 seconds after a
		/// one-second delay; OnDestroy removes the subscription.
		/// </summary>
		public void Awake()
		{
			Ins = this;
			quitBattle = false;
			EventDispatcher.AddEventListener<tpl_pve_monster, GameObject>("GenNewMonster", this.CreatePveEntity);
			InstantiateHelper.Initialize();
			EventBehavior.GenEvent<PveManager>(this);
			InvokeRepeating("HeartBeat", 1f, 30);
		}

		public void OnDestroy()
		{
			EventDispatcher.RemoveEventListener<tpl_pve_monster, GameObject>("GenNewMonster", this.CreatePveEntity);
			EventBehavior.ClearEvent<PveManager>(this);
		}

		/// <summary>
		/// On levels 5, 6, 105 and 106, every monster becomes a patrol entity. On other levels the
		/// monster's code name picks a flying, human or base entity. An existing component of the
		/// chosen type is reused before a new one is added.
		/// </summary>
		public void CreatePveEntity(tpl_pve_monster data, GameObject go)
		{
			PveBaseEntity entity = null;
			if (level == 105 || level == 106 || level == 5 || level == 6)
			{
				entity = go.GetComponent<PvePatrolEntity>();
				if (entity == null)
				{
					
					entity = go.AddComponent<PvePatrolEntity>();
				}
			}
			else{
				switch (data.CodeName){
					case "zibaofeichongmuti":
						entity = go.GetComponent<PveFlyEntity>();
						if (entity == null)
						{
							entity = go.AddComponent<PveFlyEntity>();
						}
						break;
					case "dajieda":
					case "type2":
					case "huiselv":
					case "heihongluoli":
						entity = go.GetComponent<PveHumanEntity>();
						if(entity == null){
							entity = go.AddComponent<PveHumanEntity>();
						}
						break;
					default:
						entity = go.GetComponent<PveBaseEntity>();
						if (entity == null)
						{
							entity = go.AddComponent<PveBaseEntity>();
						}
						break;
				}
				
			}
			
			if (entity != null)
			{
				entity.initFromXmlData(data);
				if(go.transform.childCount > 0){
					go.transform.GetChild(0).transform.localEulerAngles = new UnityEngine.Vector3(0, 90f, 0);
					go.transform.GetChild(0).transform.localPosition = UnityEngine.Vector3.zero;
					Rigidbody r = go.transform.GetChild(0).GetComponent<Rigidbody>();
					if(r != null)
						UnityEngine.Object.Destroy(r);
				}
				// initFromXmlData runs before the first child is adjusted and SetSpecificProperity
				// after it; only then does the entity join Entities, which EndPVEGame tears down.
				entity.SetSpecificProperity();
				Entities.Add(entity);
			}
		}

		/// <summary>
		/// Removes the entity from tracking and broadcasts MonsterKilled with its type and object;
		/// the object itself is not destroyed here.
		/// </summary>
		public static void KillPveEntity(PveBaseEntity entity)
		{
			Entities.Remove(entity);
			EventDispatcher.TriggerEvent<object, object>("MonsterKilled", entity.entityType, entity.gameObject);
		}

		public static void EndPVEGame(bool manual = false)
		{
			// TimeCount calls this on every frame once the timer reaches zero, so only the first
			// call gets past this guard.
			if (hasExitGame) return;
			// manual is true when the player quits, which skips the result panel.
			if (!manual)
			{
                TrainingUIMgr.Ins.TrainingResultUI.ShowPanel();
			}
			foreach (PveBaseEntity pveEntity in Entities)
			{
                EngineProxy.engine.updateDynamicEntity(1, pveEntity.clipMoveEntity.entityID, pveEntity.clipMoveEntity);
                ClientEntityManager.Instance._clipMoveEntityList.Remove(pveEntity.clipMoveEntity);
				UnityEngine.Object.Destroy(pveEntity.gameObject);
			}
			Entities.Clear();

			EventDispatcher.TriggerEvent("EndPVEGame");

			// The statistics are serialized now, before QuitGame or a restart resets them, and the
			// actual send is deferred through the lobby request cache.
			string info = GetStatisticInfo().ToJson();
			LobbyManager.Instance.AddToRequestCache(delegate{RequestLeaveBattle(info);});

			hasExitGame = true;
		}
		/// <summary>
		/// Resend counter shared by every call of RequestLeaveBattle.
		/// </summary>
		private static int tryTime = 0;
		/// <summary>
		/// Arms a 3-second timer that re-queues the same report unless a reply stops it first. That
		/// allows up to five resends; on the next timeout the counter resets and an error is
		/// logged. The reply handler stops the timer, flags the next level and returns to training.
		/// </summary>
		private static void RequestLeaveBattle(string info){
			Debug.Log(info);
			CoroutineTaskManager.CoroutineTask task = MonoSingleton<CoroutineTaskManager>.Instance.WaitSecondTodo(delegate()
			{
				if(tryTime < 5){
					LobbyManager.Instance.AddToRequestCache(delegate{RequestLeaveBattle(info);});
					tryTime++;
				}else{
					tryTime = 0;
					Debug.LogError("PVE数据无效");
				}
			}, 3);
			//发送数据
			LobbyManager.Instance.callRemoteAndWaitForResponse("PVELeaveBattle", new ArrayList{info}, "onPVELeaveBattle", delegate(ArrayList array){
				Debug.Log("接收到战斗结束回调");
				TrainFieldUI.gotoNextLevel = true;
				task.Stop();

				LobbyGuideManager.Instance.TrainingBack();
			}, 5);
		}
		
		/// <summary>
		/// Every value is sent as a string. gotStarNum carries the '|'-joined achieved flags rather
		/// than a count. privateKey is the MD5 of the server key from StartPVEGame joined with a
		/// fixed suffix.
		/// </summary>
		private static JsonData GetStatisticInfo(){
			JsonData data = new JsonData();
			data["startTime"] = startTime.ToString();
			data["levelId"] = level.ToString();
			data["deadTimes"] = Statistics.Ins.DeadTime.ToString();
			data["gotStarNum"] = GameGoalMgr.Ins.GetGoalResult();
			data["shotTimes"] = Statistics.Ins.ShootTime.ToString();
			data["hitTimes"] = Statistics.Ins.HitTargetTime.ToString();
			data["killNum"] = Statistics.Ins.KillNum.ToString();
			data["headShotNum"] = Statistics.Ins.HitHeadTime.ToString();
			data["quickSnipeNum"] = Statistics.Ins.KillInMomentTime.ToString();
			data["oneShotOneKillNum"] = Statistics.Ins.OneShootKill.ToString();
			data["knifeKillNum"] = Statistics.Ins.KnifeKillNum.ToString();
			data["backStabNum"] = Statistics.Ins.BackKillNum.ToString();
			data["privateKey"] = HashHelper.CreateMD5Hash(privateKey+"PVE_END_SALT").ToString();
			return data;
		}

		/// <summary>
		/// Locks player control and gives it back three seconds later, together with the StartPVE
		/// event; the MonsterGener is built for the current level and not kept here.
		/// </summary>
		public void StartPVEGame()
		{
			hasExitGame = false;
			ControlManager.Instance.ControlEnabled = false;

			//产生怪物队列
			MonsterGener gener = new MonsterGener(level);
			StartCoroutine(DelayToDo(3, delegate(){
				EventDispatcher.TriggerEvent("StartPVE");
				ControlManager.Instance.ControlEnabled = true;
			}));
			PveCharacterController.instance.ResetPlayerData();
			//请求后台连接GS
			LobbyManager.Instance.callRemoteAndWaitForResponse("PVEEnterBattle", new ArrayList{level}, "onPVEEnterBattle", delegate(ArrayList array){
				privateKey = array[0] as string;
				startTime = ((string)array[1]).GetValue<long>();
				if(privateKey == "err"){
					CommonManager.Instance.popWordY("服务器请求错误", -100);
					Debug.LogError("服务器请求错误");
				}
			}, 5);
		}
		public IEnumerator DelayToDo(float time, System.Action action)
		{
			yield return new WaitForSeconds(time);
			if (action != null)
			{
				action();
			}
		}
		/// <summary>
		/// Returns the current value and then increments it, so the first ID after a reset is 1.
		/// </summary>
		public static int GetEntityId()
		{
			return entityID++;
		}

		/// <summary>
		/// Restores the full time limit from the template, because TimeCount has already counted
		/// limitTime down.
		/// </summary>
		public void RestartGame()
		{
			limitTime = tpl_pve_level.datamapWithLevelId[level].LimitTime;
			StartPVEGame();
			TrainingUIMgr.Ins.Reset();
			Statistics.Ins.Reset();
			GameGoalMgr.Ins.Reset();
		}
		public void HeartBeat(){
			LobbyManager.Instance.heartBeat();
		}
		public void Update()
		{
			TimeCount();
		}

		/// <summary>
		/// Subtracts frame time while limitTime is positive; at zero or below it calls EndPVEGame.
		/// </summary>
		private void TimeCount()
		{
			if(!firstStart)
				return;
			if (limitTime > 0)
			{
				limitTime -= Time.deltaTime;
			}
			else
			{
				EndPVEGame();
			}
		}

		[GenEventable(new string[]{"FirstStart"})]
		public void FirstStart()
		{
			firstStart = true;
			TrainingUIMgr.Ins.ShowWeapons();
			StartPVEGame();
		}

		/// <summary>
		/// Runs once per manager. It ends the match without the result panel, clears every PVE
		/// manager, gives control back and loads the lobby. The bundle list is emptied so the next
		/// level builds a new one.
		/// </summary>
		public void QuitGame()
		{
			if(!quitBattle)
			{
				EndPVEGame(true);
				WeaponMgr.Ins.Clear();
				GameDataMgr.Ins.Clear();
				GameGoalMgr.Ins.Clear();
				Statistics.Ins.Clear();
				TrainingUIMgr.Ins.Clear();
				
				Statistics.Ins.Reset();
				GameGoalMgr.Ins.Reset();
				firstStart = false;
				quitBattle = true;
				ControlManager.Instance.ControlEnabled = true;
				
				BattleScene.ClearCache();
				StartCoroutine(SceneManager.LoadingToScene("Lobby", SceneResource.LobbySceneBundleList, this, "Loading"));
				// The player's entity is gone (ClearCache): its controller stops until the scene is replaced.
				PveCharacterController.instance.enabled = false;
				PveCharacterController.instance = null;
				entityID = 1;
				PveResourceList.bundles.Clear();
			}
		}
	}

}
