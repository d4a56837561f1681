/*
 * Spawns explosion effects for grenade explosion events and for direct AddExplosion calls.
 * ProcessEntity drops events owned by the local player unless the player is an observer, skips
 * duplicate IDs, remaps some EventIDs to effect resource IDs, and passes on the hit point and
 * normal in Unity space. AddExplosion chooses the asset bundle and a vertical offset, and for some
 * resource IDs adds a 3D sound and a bullet hole. It then schedules destruction after a delay that
 * depends on the resource ID, and that coroutine also frees the ID.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SSJJ.Model;
using SSJJ.Render;
using SSJJ.Model.Entity;
using SSJJ.Battle;
using SSJJ.Utility;
using Loader;

namespace SSJJ.Manager
{
    class GrenadeExplosionManager
    {
        public GrenadeExplosionManager()
        {

        }
        private static GrenadeExplosionManager instance = new GrenadeExplosionManager();

        public static GrenadeExplosionManager Instance
        {
            get { return GrenadeExplosionManager.instance; }
        }
		private AudioSource audio;
        /// <summary>
        /// Overwritten on every AddExplosion call, so it only holds the offset of the most recent
        /// explosion.
        /// </summary>
        int Offset = 300;
		int lastEntityID = 0;
        Vector3D vdis = new Vector3D();

        List<int> EntityIDList = new List<int>();
        public void ProcessEntity(GrenadeExplosionEventEntity entity)
        {
            if(!MyPlayerManager.Instance.isObserver)
            {
                if(entity.OwnerID == MyPlayerManager.Instance.MyEntity.ID)
                {
                    return;
                }
            }          
			if(!EntityIDList.Contains(entity.ID))
			{
                EntityIDList.Add(entity.ID);
                // Each remap overrides the ResTypeID sent with the event; events with other
                // EventIDs keep their own value.
                if (entity.EventID == 18)
                    entity.ResTypeID = 101;
                if (entity.EventID == 44)
                    entity.ResTypeID = 102;
                if (entity.EventID == 58)
                    entity.ResTypeID = 13;
                if (entity.EventID == 63)
                    entity.ResTypeID = 14;
                if (entity.EventID == 82)
                    entity.ResTypeID = 104;
                if (entity.EventID == 69)
                    entity.ResTypeID = 103;
                AddExplosion(entity.UnityCollisionPoint, entity.UnityCollisionNormal, entity.ResTypeID, entity.ID);
			}
        }
		
		/// <summary>
		/// id defaults to 0, which DestroyEffect treats as untracked, so calls without an ID never
		/// touch EntityIDList.
		/// </summary>
		public void AddExplosion(Vector3 end, Vector3 normal, int resId, int id = 0)
        {

			if(UnityEngine.Camera.main == null)return;
			if(audio == null)
			audio = UnityEngine.Camera.main.GetComponent<UnityEngine.AudioSource>();
			
			AssetBundle bundle = AssetManager.GetBundle("FX/fx_asset");
            string bundlename = "FX/fx_asset";

            // The bundle defaults to fx_asset; resource 101 uses fx_asset_bio, and 102 and 103 use
            // fx_asset_pve.
            if (resId == 101)
            {
                bundle = AssetManager.GetBundle("FX/fx_asset_bio");
                bundlename = "FX/fx_asset_bio";
            }

            if (resId == 102 || resId == 103)
            {
                bundle = AssetManager.GetBundle("FX/fx_asset_pve");
                bundlename = "FX/fx_asset_pve";
            }

            string effectAsset = Model.Constants.EffectResIDConstant.getExplosionABName(resId);
            // Resource IDs without a name spawn nothing. Any ID already added stays in
            // EntityIDList, because no destroy coroutine is started.
            if (effectAsset == "")
                return;
            // The effect is lifted along world up by this many units; for example, resId 14 at a
            // hit point of height 50 spawns at height 210.
            if (resId == 101 || resId == 3)
                Offset = 8;
            else if (resId == 7)
                Offset = 250;            
            else if (resId == 13 || resId == 103)
                Offset = 0;
            else if (resId == 14)
                Offset = 160;
            else
                Offset = 120;

            // Forces an upward-facing effect for resource 103, whatever surface was hit.
            if (resId == 103)
                normal = new Vector3(0, 1, 0);
            UnityEngine.Object asset = BattleUtility.LoadAsset(bundlename, effectAsset);
            if (asset == null)
                return;
            // FromToRotation turns the prefab's forward axis to point along the surface normal.
            GameObject explosion = InstantiateHelper.Instance.Instantiate(asset, end + Offset * new Vector3(0, 1, 0), Quaternion.FromToRotation(Vector3.forward, normal), bundlename, effectAsset);

            switch (resId)
            {
                case 0:
                case 1:
                case 9:
                case 8:
                case 2:
                case 6:
                case 7:
                case 4:
                case 14:
						{
                            AudioSource source = explosion.AddComponent<AudioSource>();
                            source.loop = false;
                            source.playOnAwake = false;
                            source.dopplerLevel = 0;
                            source.spread = 180;
                            // Makes the sound fully 3D with custom rolloff, audible up to 3000
                            // units away.
                            source.spatialBlend = 1;
                            source.rolloffMode = AudioRolloffMode.Custom;
                            source.maxDistance = 3000;
                            AudioClip clip = Battle.BattleUtility.LoadAsset<AudioClip>("Weapons/weapon_grenade", "fire");
                            if (clip)
                            {
                                source.PlaySound(clip, 0.5f);
                            }
                            // Also leaves a bullet-hole mark at the hit point, without the
                            // vertical offset.
                            BulletHoleManager.Instance.AddClientBulletHole(end, normal, 1);
					}
				break;
            }
            // Lifetimes: 13 lasts 0.8 s, 14 lasts 1.4 s, 16 lasts 1.25 s, 104 lasts 1.6 s, and
            // anything else lasts 2 s.
            if (resId == 13)
                BattleGameManager.StartSSJJCoroutine(this.DestroyEffect(explosion, 0.8f, id));
            else if (resId == 14)
                BattleGameManager.StartSSJJCoroutine(this.DestroyEffect(explosion, 1.4f, id));
            else if (resId == 16)
                BattleGameManager.StartSSJJCoroutine(this.DestroyEffect(explosion, 1.25f, id));
            else if (resId == 104)
                BattleGameManager.StartSSJJCoroutine(this.DestroyEffect(explosion, 1.6f, id));
            else
                BattleGameManager.StartSSJJCoroutine(this.DestroyEffect(explosion, 2f, id));
        }

        //设置面向摄像机
        public void SetToBillBoard(GameObject go)
        {
            // The billboard component type is looked up by name at runtime and added only if the
            // object lacks one, so repeated calls do not stack components.
            Type t = AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Render.BillBoardToCamera");
            Component c = null;
            if (go.GetComponent(t) == null)
            {
                c = go.AddComponent(t);
            }
        }

        private IEnumerator DestroyEffect(GameObject go, float delay, int id)
        {
            yield return new WaitForSeconds(delay);

            InstantiateHelper.Instance.Destroy(go);
            if (id != 0)
                EntityIDList.Remove(id);
        }
    }
}
