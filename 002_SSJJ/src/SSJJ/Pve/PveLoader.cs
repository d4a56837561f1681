/*
 * Starts a PVE level. Init records the level ID, captures the lobby player data, builds level data
 * and then goals, and finally queues the LoadLevel coroutine. LoadLevel registers the needed asset
 * bundles, sets the scene ID and time limit from the level template, and loads the PveScene scene
 * with the gathered bundle list.
 */
using System.Collections;
using System.Collections.Generic;
using Loader;
using SSJJ.Data.GameDatas.Xml;
using SSJJ.Login;
using SSJJ.Model;
using SSJJ.Scene;
using SSJJ.Util;
using UnityEngine;

namespace SSJJ.Pve
{
	public class PveLoader : Singleton<PveLoader>
	{
		private string privateKey;

		public void Init(int levelId)
		{
			LoginManager.IsTestLogin = false;
			PveManager.level = levelId;

			// The order matters: GameDataMgr reads the career and name captured here, and
			// GameGoalMgr reads the goals that GameDataMgr builds.
			LobbyToBattle.Ins.Init();
			GameDataMgr.Ins.InitData();
			GameGoalMgr.Ins.Init();
			MonoSingleton<CoroutineTaskManager>.Instance.AddTask(LoadLevel());
		}

		private IEnumerator LoadLevel()
		{
			InitWeaponBundles();

			LoginManager.SceneID = tpl_pve_level.datamapWithLevelId[PveManager.level].MapId;
			PveManager.limitTime = tpl_pve_level.datamapWithLevelId[PveManager.level].LimitTime;
            List<string> bundleList = PveResourceList.GetPveSceneBundleList(LoginManager.SceneID);
			yield return SceneManager.LoadingToScene("PveScene", bundleList, MonoSingleton<CoroutineTaskManager>.Instance, "Loading");
		}

		/// <summary>
		/// The character bundle name comes from the lobby career, so LobbyToBattle must already be
		/// initialized. Each level gun adds its own weapon bundle, and AddBundle drops any repeats.
		/// </summary>
		public static void InitWeaponBundles()
		{
			PveResourceList.AddBundle("Characters/character_" + LobbyToBattle.Ins.Career);
			PveResourceList.AddBundle("Weapons/weapon_dagger");
			PveResourceList.AddBundle("Scenes/scene_battle_asset_gunking");
			PveResourceList.AddBundle("Weapons/weapon_ak47");
			//加载枪械资源
			List<int> gunList = tpl_pve_level.datamapWithLevelId[PveManager.level].GunList;
			for (int i = 0, iLen = gunList.Count; i < iLen; i++)
			{
				string weaponBundleName = TplManager.Instance.getWeaponResourceInfoMap()[gunList[i]].WeaponAssetBundleName;
				PveResourceList.AddBundle("Weapons/weapon_" + weaponBundleName);
			}
		}
	}
}
