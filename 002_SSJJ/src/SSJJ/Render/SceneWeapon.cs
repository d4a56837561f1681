/*
 * Represents a weapon lying in the scene. The constructor borrows an object from
 * SceneWeaponManager and hides grenade trails. For "c4" it also sets the Animator's Drop and
 * Active flags from c4Active. While isUsingDefaultWeapon is true, Update checks whether the real
 * asset has become available and swaps the object. Until then it requests the weapon's bundles
 * through the "LoadNewBundleList" event whenever ResourceManager allows it. Every Update ends by
 * placing the object from the snapshot. Grande is a variant that instantiates a pumpkin grenade
 * directly.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using SSJJ;
using Loader;
using SSJJ.Utility;
using SSJJ.Manager;
using SSJJ.Battle;
using SSJJ.Loading;
using SSJJ.Model.Entity;
using SSJJ.Model.Constants;
using SSJJ.Model.Weapon;

namespace SSJJ.Render
{
	public class SceneWeapon
	{
	    public SceneWeaponEntity entity;
	    public GameObject Object;
	    public bool IsHide = false;
	    private Animator animator;
	    public bool isUsingDefaultWeapon = false;
        public bool isUsingWeapon = true;
	    /// <summary>
	    /// 武器包对象
	    /// </summary>
	    public AssetBundle Bundle;
        /// <summary>
        /// 武器包名字
        /// </summary>
        public string weaponBundleName;
	    public Transform weaponAnchor;
        private float attackTimer = 0;
		private float reloadTimer = 0;

        public int ID
        {
            get
            {
                return entity == null ? 0 : entity.ID;
            }
        }

	    public SceneWeapon()
	    {
	    }

	    public SceneWeapon(SceneWeaponEntity ent)
	    {
	        entity = ent;
	        AddSceneWeapon(ent);

	        if (ent.weaponName == "c4")
	        {
	            animator = Object.GetComponent<Animator>();
	            GameObject drop = Object.transform.Find("c4drop").gameObject;
	            GameObject run = Object.transform.Find("c4run").gameObject;
	        }

	        // The animator is assigned only for c4, so only c4 gets these states.
	        if (animator != null)
	        {
	            if (BattleGameManager.Instance.c4Active)
	            {
	                animator.SetBool("Drop", false);
	                animator.SetBool("Active", true);
	            }
	            else
	            {
	                animator.SetBool("Drop", true);
	                animator.SetBool("Active", false);
	            }
	        }
	    }

	    private void AddSceneWeapon(SceneWeaponEntity ent)
	    {
	        if (ent == null)
	            Debug.Log("AddSceneWeapon Error");

	        // The object belongs to SceneWeaponManager, which is why Delete hands it back with
	        // ReturnSceneWeapon instead of destroying it.
	        Object = SceneWeaponManager.Instance.GetSceneWeapon(ent.weaponName, this);

	        //隐藏所有弹道
	        SceneWeaponManager.Instance.HideGrenadeTrail(ent.weaponName, Object);
	    }

	    public void Hide()
	    {
	        Object.SetActive(false);
	        IsHide = true;
	    }

	    public void Show()
	    {
	        Object.SetActive(true);
	        IsHide = false;
	    }

	    public void Delete()
	    {
	        SceneWeaponManager.Instance.ReturnSceneWeapon(Object);
	    }

	    public void Update(SceneWeaponEntity ent)
	    {
	        entity = ent;

	        if (isUsingDefaultWeapon)
	        {
                // The bundle path uses the weapon's asset bundle name, which can differ from
                // weaponName. hasDifferentOuterName records that case so the extra bundle can be
                // requested below.
                UnityEngine.Object resAsset = BattleUtility.LoadAsset("Weapons/weapon_" + WeaponConstant.getWeaponAssetBundleName(ent.weaponName), LoadingScene.GetSceneWeaponName(ent.weaponName));
                bool hasDifferentOuterName = ent.weaponName != WeaponConstant.getWeaponAssetBundleName(ent.weaponName);
                bool isLoadedOuterAssetName = hasDifferentOuterName ? AssetManager.GetWeaponBundle(ent.weaponName) != null : true;
                
	            // Once the asset exists and the weapon is loaded or has a registered bundle, the
	            // current object is returned and a fresh one is fetched. The flag is cleared
	            // first, so the swap happens once.
	            if (resAsset != null && (ResourceManager.Instance.HasLoadedSceneWeapon(ent.weaponName) || AssetManager.GetWeaponBundle(ent.weaponName) != null))
	            {
	                isUsingDefaultWeapon = false;

	                SceneWeaponManager.Instance.ReturnSceneWeapon(Object);

	                AddSceneWeapon(ent);
	            }
	            else
	            {
	               
	                // The request lists the weapon bundle, the outer bundle when it differs, the
	                // texture bundle and "scene". For weaponName "x" with bundle name "y" that
	                // gives "Weapons/weapon_x", "Weapons/weapon_y", "Weapons/weapon_x_tex" and
	                // "scene". The shared static timestamp is set before the event is raised.
	                if (ResourceManager.Instance.CanLoadSceneWeapon)
	                {
                        ResourceManager.lastSendLoadWeaponResourceTime = System.DateTime.Now;
                        List<string> resNameList = new List<string>();
                        resNameList.Add("Weapons/weapon_" + entity.weaponName);

                        if (hasDifferentOuterName)
                        {
                            resNameList.Add("Weapons/weapon_" + WeaponConstant.getWeaponAssetBundleName(entity.weaponName));
                            
                        }
                        resNameList.Add("Weapons/weapon_" + entity.weaponName + "_tex");

                        resNameList.Add("scene");

                        EventManager.Instance.RaiseEvent("LoadNewBundleList", resNameList, null, true);
	                }

	            }
	        }

	        UpdateTransform();
	    }

	    /// <summary>
	    /// Yaw comes from the snapshot and is applied as Euler(0, 90 - yaw, 0), so a yaw of 90
	    /// gives 0 degrees. A missing object is logged and skipped.
	    /// </summary>
	    public void UpdateTransform()
	    {
	        float yaw = SnapshotManager.Instance.GetWeaponEntityYaw(entity.ID);
	        Vector3 position = SnapshotManager.Instance.GetEntityPositionUnity(entity.ID);
	        Quaternion rotation = Quaternion.Euler(0, 90 - yaw, 0);
			
		    if (Object == null || Object.transform == null)
		    {
			    Debug.Log("Object is null");
			    return;
		    }
			
	        Object.transform.position = position;
	        Object.transform.rotation = rotation;
			
	    }
	}


    /// <summary>
    /// Uses the parameterless base constructor, so nothing is taken from SceneWeaponManager. Its
    /// weaponAnchor field hides the base one.
    /// </summary>
    public class Grande : SceneWeapon
    {
        /// <summary>
        /// 武器包对象
        /// </summary>
        public AssetBundle BombPumkinBundle;
        public Transform weaponAnchor;
        private float attackTimer = 0;
        private float reloadTimer = 0;

        public Grande(SceneWeaponEntity ent)
        {
            entity = ent;
            BombPumkinBundle = AssetManager.GetWeaponBundle(WeaponConstant.getWeaponAssetBundleName("grenade_pumpkin"));
            // The "as" cast yields null if the loaded asset is not a GameObject. The 90-degree x
            // rotation then lays the model flat.
            Object = UnityEngine.Object.Instantiate(BombPumkinBundle.LoadAsset("third_grenade_pumpkin_ground"), Vector3.zero, Quaternion.identity) as GameObject;
            Object.transform.localRotation = Quaternion.Euler(90f, 0, 0);
        }
    }
}
