/*
 * LoadingToBattle shows a loading background over a black camera while the Battle scene loads
 * additively; one second later it removes the background and disables the camera. WorldScene loads
 * the map, skybox and map-scene bundles. It then switches to the map scene if that bundle loaded,
 * or otherwise falls back to the same additive Battle load.
 */
using System.Collections;
using SSJJ.Scene;
using System.Collections.Generic;
using SSJJ.Channel;
using SSJJ.Login;
using SSJJ.Battle;
using SSJJ.Data;
using LitJson;
using Loader;
using UnityEngine;

namespace SSJJ.WORLD
{
	public class LoadingToBattle:MonoBehaviour
	{
		private GameObject go;
		private Camera c;
		public void Awake(){
			go=Instantiate(BattleUtility.LoadAsset("Scenes/scene_loading_asset","BGLoading")) as GameObject;
			c=gameObject.AddComponent<Camera>();
			c.clearFlags=CameraClearFlags.SolidColor;
			c.backgroundColor=UnityEngine.Color.black;
		}
		public IEnumerator Start(){
			yield return Loader.SceneManager.LoadingToSceneAdditive("Battle",SceneResource.GetBundleList(),this);
			yield return new WaitForSeconds(1f);
			Destroy (go);
			c.enabled=false;
		}
	}
	
	public class WorldScene : MonoBehaviour 
	{
		private IEnumerator Start(){
			yield return new WaitForSeconds(0.1f);
			yield return AssetManager.LoadBundle(SceneResource.GetBattleMapBundleName(),ThreadPriority.High);
			yield return AssetManager.LoadBundle(SceneResource.GetSkyBoxBundleName(),ThreadPriority.High);
			yield return AssetManager.LoadBundle(SceneResource.GetBattleMapBundleName()+"_scene",ThreadPriority.High);
			if(AssetManager.GetBundle(SceneResource.GetBattleMapBundleName()+"_scene")!=null){
				// The scene name is built from LoginManager.SceneID; for example, an id of 12
				// gives map_12_scene.
				UnityEngine.SceneManagement.SceneManager.LoadScene("map_"+LoginManager.SceneID+"_scene");
			}else{
				yield return Loader.SceneManager.LoadingToSceneAdditive("Battle",SceneResource.GetBundleList(),this);
				yield return new WaitForSeconds(1f);
				// GameObject.Find returns only active objects, so an active BGLoading must exist
				// here or this throws NullReferenceException.
				GameObject.Find("BGLoading").SetActive(false);
			}
		}
	}
}
