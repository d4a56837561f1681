/*
 * Prepares the PVE battle world when the scene object awakes. In order, it loads the collision
 * map, the battle config, the visible map model, the navigation graph and any level-specific
 * walls. The collision world and the born point are stored on BattleGameManager, and the walls are
 * registered with the client entity list and the engine. Each frame it only drives LobbyManager's
 * update during the battle.
 */
using System;
using Loader;
using SSJJ.Battle;
using SSJJ.Scene;
using SSJJ.WizzardEngineLibraryCommon;
using SSJJ.Manager;
using SSJJ.Login;
using SSJJ.Model;
using SSJJ.Trace;
using SSJJ.Util;
using SSJJ.Utility;
using UnityEngine;
using Trace = BSPLib.Trace;
using SSJJ.Data.GameDatas.Xml;
using SSJJ.Sound;
using BSPLib.Trace;
using BSPLib.Model;
using BSPLib.Math;
using BSPLib.Loader;

namespace SSJJ.Pve
{
	public class PveScene : MonoBehaviour
	{
		void Awake()
		{
			InitBattleData();
		}
		// Update is called once per frame
		void Update ()
		{
			LobbyManager.Instance.Update();
		}

		public void InitBattleData()
		{
			LoadMap();
            BattleConfig.Load();
			GenerateWorld();
			LoadNavMesh();
            SetObstacle();
        }

        /// <summary>
        /// Adds one static clip entity with career "wall" on two groups of levels. Levels 5, 6, 105
        /// and 106 get a 6500 by 100 by 1000 box; levels 7, 8, 107 and 108 get a 60 by 500 by 1000
        /// box. Each extent is the brush maximum minus its minimum, for example 3250 - (-3250) =
        /// 6500. The same brush serves every posture, and both walls use entity ID 10000.
        /// </summary>
        private void SetObstacle()
        {
            if (PveManager.level == 5 || PveManager.level == 105 || PveManager.level == 6 || PveManager.level == 106)
            {
                ClipMoveEntity clipEntity = new ClipMoveEntity();
                clipEntity._entityID = 10000;
                clipEntity.isDead = false;
                clipEntity._entityPos.x = 4614;
                clipEntity._entityPos.y = 5514;
                clipEntity._entityPos.z = 1621;
                BSPBrush brush = PveUtility.createBrushInternal(new BSPLib.Math.Vector3(-3250, -50, 0), new BSPLib.Math.Vector3(3250, 50, 1000));
                clipEntity._detectorBrush = brush;
                clipEntity._entityBrush = brush;
                clipEntity._duckBrush = brush;
                clipEntity._duckJumpBrush = brush;
                clipEntity._extents = new BSPLib.Math.Vector3(6500, 100, 1000);
                clipEntity.Career = "wall";
                clipEntity.isStatic = true;
                ClientEntityManager.Instance._clipMoveEntityList.Add(clipEntity);
                EngineProxy.engine.updateDynamicEntity(2, clipEntity.entityID, clipEntity);
            }

            if (PveManager.level == 7 || PveManager.level == 8 || PveManager.level == 107 || PveManager.level == 108)
            {
                ClipMoveEntity clipEntity = new ClipMoveEntity();
                clipEntity._entityID = 10000;
                clipEntity.isDead = false;
                clipEntity._entityPos.x = 6540;
                clipEntity._entityPos.y = 5812;
                clipEntity._entityPos.z = 388;
                BSPBrush brush = PveUtility.createBrushInternal(new BSPLib.Math.Vector3(-30, -250, 0), new BSPLib.Math.Vector3(30, 250, 1000));
                clipEntity._detectorBrush = brush;
                clipEntity._entityBrush = brush;
                clipEntity._duckBrush = brush;
                clipEntity._duckJumpBrush = brush;
                clipEntity._extents = new BSPLib.Math.Vector3(60, 500, 1000);
                clipEntity.Career = "wall";
                clipEntity.isStatic = true;
                ClientEntityManager.Instance._clipMoveEntityList.Add(clipEntity);
                EngineProxy.engine.updateDynamicEntity(2, clipEntity.entityID, clipEntity);
            }
        }

		/// <summary>
		/// Reads the BSP bytes for the scene ID and an optional brush table from the map bundle. It
		/// builds the clip map with movement areas, ladders and move data from sceneMoveConfig.xml,
		/// and wraps them in the World.
		/// </summary>
		private void LoadMap()
		{
			string mapBundleName = "";
			int sceneId = LoginManager.SceneID;

			mapBundleName = SceneResource.GetBattleMapBundleName();
			AssetBundle mapBundle = AssetManager.GetBundle(mapBundleName);
			// This asset must exist in the map bundle, since its bytes are read below without a
			// check; a missing brush.bytes just leaves bTable null.
			var textAsset = mapBundle.LoadAsset<TextAsset>("map_" + sceneId + ".bsp.bytes");
			var colTextAsset = mapBundle.LoadAsset<TextAsset>("brush.bytes");
			byte[] bTable = null;
			if (colTextAsset != null) bTable = colTextAsset.bytes;
			
			var clipMap = new BSPLib.Trace.BSPClipMap();
			BSPClipMapLoader.Load(textAsset.bytes, clipMap);

			var sceneMoveConfigText = BattleUtility.LoadAsset<TextAsset>("Scenes/scene_battle_asset", "sceneMoveConfig.xml");
			clipMap.thrustAreaList = SceneMoveConfigLoader.LoadThrustArea(sceneMoveConfigText.text, sceneId);
			clipMap.moveLadderList = SceneMoveConfigLoader.LoadMoveLadders(sceneMoveConfigText.text, sceneId);
			clipMap.sceneMoveData = SceneMoveConfigLoader.LoadSceneMoveData(sceneMoveConfigText.text, sceneId);
			// SceneMoveConst is parsed from the move data before the World is built.
			SceneMoveConst.parse(clipMap.sceneMoveData);

			BattleGameManager.Instance.World = new SSJJ.Trace.World(clipMap, textAsset.bytes, bTable, "BSP");

			// The born point uses the team-2 flag when a room user exists, and false otherwise.
			if (LobbyManager.Instance.roomUser != null)
				BattleGameManager.Instance.bornPoint = BattleGameManager.Instance.World.mp.GetTeamBornPoint(LobbyManager.Instance.roomUser.team == 2).point.UnityVector3;
			else
				BattleGameManager.Instance.bornPoint = BattleGameManager.Instance.World.mp.GetTeamBornPoint(false).point.UnityVector3;
		}

		/// <summary>
		/// Instantiates the map model at the origin and puts it and its direct children on the Map
		/// layer; only the direct children are marked static. A missing asset only logs an error.
		/// </summary>
		private void GenerateWorld()
		{
			//==================加载3D模型==================
			string mapName = SceneResource.GetBattleMapBundleName();
			if(mapName != "")
			{
				UnityEngine.Object mapRes = BattleUtility.LoadAsset(mapName, "BSP");
				if (mapRes != null)
				{
					GameObject level = GameObject.Instantiate(mapRes, UnityEngine.Vector3.zero, Quaternion.identity) as GameObject;
					level.name = "BSP";
					level.layer = LayerMask.NameToLayer("Map");
					for (int i = 0; i < level.transform.childCount; i++)
					{
						level.transform.GetChild(i).gameObject.layer = LayerMask.NameToLayer("Map");
						level.transform.GetChild(i).gameObject.isStatic = true;
					}
				}
				else
				{
					Debug.LogError(mapName + " is not found!");
				}
			}

		}
		
		private void LoadNavMesh()
		{
			// The asset name comes from the scene ID, for example naveMesh_3 for scene 3, and its
			// bytes replace the active pathfinding graphs.
			TextAsset ta = BattleUtility.LoadAsset<TextAsset>("Scenes/scene_pvescene_asset", String.Format("naveMesh_{0}", LoginManager.SceneID));
			AstarPath.active.astarData.DeserializeGraphs(ta.bytes);
		}
	}
}
