/*
 * Manages the GameObjects of weapons lying in the scene. Queued SceneWeaponEntity updates become
 * SceneWeapon objects keyed by entity ID, and any weapon whose ID was not queued before an Update
 * is deleted. Models come from a name-matched pool of inactive objects or are instantiated from
 * the weapon's asset bundle, falling back to the default weapon's bundle. Each new model is then
 * given a trigger BoxCollider, texture and shader. ReturnSceneWeapon puts objects back in the
 * pool, and the SceneWeapon for "c4" is kept in C4SceneWeapon while its entity is present.
 */
using SSJJ.Character;
using SSJJ.Model.Entity;
using SSJJ.Model.Weapon;
using SSJJ.Render;
using SSJJ.Sound;
using SSJJ.Utility;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SSJJ.Battle;

namespace SSJJ.Manager
{
    public class SceneWeaponManager
    {
        /// <summary>
        /// Found by name or created on each access, so it never returns null.
        /// </summary>
        public GameObject PlayersAnchor
        {
            get
            {
                GameObject go = GameObject.Find("SceneWeaponPool");
                return go != null ? go : (new GameObject("SceneWeaponPool"));
            }
        }

        /// <summary>
        /// Filled by ProcessEntity; Update reads it for the disappearance check and clears it at
        /// the end.
        /// </summary>
        public IList<SceneWeaponEntity> Entities = new List<SceneWeaponEntity>();

        private SceneWeapon c4SceneWeapon = null;
        public SceneWeapon C4SceneWeapon
        {
            get { return c4SceneWeapon; }
            set
            {
                this.c4SceneWeapon = value;
            }
        }

        /// <summary>
        /// Inactive objects waiting for reuse; GetSceneWeapon matches them by GameObject name.
        /// </summary>
        public IList<GameObject> SceneWeaponPool = new List<GameObject>();

        public Hashtable Players = new Hashtable();


        public static SceneWeaponManager Instance
        {
            get
            {
                return instance;
            }
        }

        private static SceneWeaponManager instance = new SceneWeaponManager();

        private string GetSceneWeaponName(string weapon)
        {
            string _weapon = WeaponConstant.getWeaponAssetBundleName(weapon);
            // Example: "ak47" becomes "third_ak47", and "c4", listed in HasGroundWeapon, becomes
            // "third_c4_ground". The ground check uses the name as passed, before lowercasing.
            string scenewpn = "third_" + weapon.ToLower();

            if (HasGroundWeapon(weapon))
                scenewpn += "_ground";

            return scenewpn;
        }

        /// <summary>
        /// 有没有地面武器
        /// </summary>
        /// <param name="weapon"></param>
        /// <returns></returns>
        private bool HasGroundWeapon(string weapon)
        {
            // Case-sensitive match; any other name keeps the plain third-person asset name.
            switch (weapon)
            {
                case "c4":
                case "crossbow":
                case "crossbow_g":
                case "double_baton":
                case "double_fangs":
                case "double_fangs_g":
                case "double_uzi":
                case "double_uzi_g":
                case "gloves":
                case "grenade":
                case "highgrenade":
                case "highgrenade_g":
                case "highgrenade_y":
                case "ghost_grenade":
                case "grenade_pumpkin":
                case "candy_grenade":
                case "double_maul":
                case "m4a1_hero":
                case "double_infinity":
                case "double_fmg_dark":
                    return true;
                default:
                    return false;
            }
        }

        public GameObject GetSceneWeapon(string weapon, SceneWeapon sw)
        {
            string scenewpn = GetSceneWeaponName(weapon);

            // The first pooled object with the matching name is reactivated and taken out of the
            // pool, so one object is not handed out twice.
            for (int i = 0; i < SceneWeaponPool.Count; i++)
            {
                if (SceneWeaponPool[i].name.Equals(scenewpn))
                {
                    GameObject go = SceneWeaponPool[i];
                    go.SetActive(true);
                    SceneWeaponPool.Remove(go);
                    return go;
                }
            }

            // On a pool miss a new object is built, which is null when neither bundle yields the
            // asset.
            return CreateSceneWeapon(weapon, sw);
        }

        private GameObject CreateSceneWeapon(string weapon, SceneWeapon sw)
        {
            GameObject go = null;
            string scenewpn = GetSceneWeaponName(weapon);
            string _weapon = WeaponConstant.getWeaponAssetBundleName(weapon);
            UnityEngine.Object _go = BattleUtility.LoadAsset("Weapons/weapon_" + _weapon, scenewpn);

            bool isLocalWeapon = weapon != WeaponConstant.getWeaponAssetBundleName(weapon) ? Loader.AssetManager.GetWeaponBundle(weapon) != null : true;
            // Falls back when the asset is missing, or when it loaded but the weapon is neither
            // recorded as a preloaded scene weapon nor has a bundle from GetWeaponBundle.
            if (_go == null || (_go != null && !ResourceManager.Instance.HasLoadedSceneWeapon(weapon) && Loader.AssetManager.GetWeaponBundle(weapon) == null))
            {
                _weapon = WeaponConstant.getWeaponAssetBundleName(WeaponConstant.getDefaultWeaponName(weapon));
                // The default weapon's bundle is searched for the same asset name scenewpn built
                // from the requested weapon.
                _go = BattleUtility.LoadAsset("Weapons/weapon_" + _weapon, scenewpn);
                if (_go != null)
                {
                    sw.isUsingDefaultWeapon = true;
                    ResourceManager.Instance.PreloadSceneWeapon(WeaponConstant.getDefaultWeaponName(weapon));
                }
                else
                {
                    // sw is flagged as having no weapon model before null is returned.
                    sw.isUsingWeapon = false;
                    sw.isUsingDefaultWeapon = true;
                    return null;
                }
            }
            else
            {
                ResourceManager.Instance.PreloadSceneWeapon(weapon);
            }

            go = UnityEngine.Object.Instantiate(_go, Vector3.zero, Quaternion.identity) as GameObject;
            go.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
            // Instantiate appends "(Clone)" to the name, so it is reset to scenewpn; the pool
            // lookup in GetSceneWeapon depends on this.
            go.name = scenewpn;
            //CreateCollider
            CreateSceneWeaponBoxCollider(go, weapon);
            //Alignment
            RenderManager.AssignTexture(weapon, go);
            BattleUtility.SetShader(go, "MobileDiffuse");
            return go;
        }

        //隐藏手雷的拖尾
        public void HideGrenadeTrail(string weapon, GameObject obj)
        {
            // Trails are hidden only in bomb sub-race modes and only for the listed grenade names;
            // other cases leave the object untouched.
            if (Rule.SubRaceTypeIsBombMode(BattleGameManager.Instance.SubRaceType))
            {
                switch (weapon)
                {
                    case "grenade":
                    case "highgrenade":
                    case "highgrenade_g":
                    case "highgrenade_y":
                    case "ghost_grenade":
                    case "grenade_pumpkin":
                    case "candy_grenade":
                        if (obj != null)
                        {
                            // Looks for a child transform named Trail.
                            var trail = obj.transform.FindChild("Trail");
                            if (trail != null) trail.gameObject.SetActive(false);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// 给场景武器加一个碰撞器
        /// </summary>
        /// <param name="go"></param>
        /// <param name="weaponName"></param>
        private void CreateSceneWeaponBoxCollider(GameObject go, string weaponName)
        {
            Vector3 boundMin = Vector3.zero;
            Vector3 boundMax = Vector3.zero;

            // Bounds depend on weapon type and are scaled by 0.8; a type not listed keeps zero
            // bounds and gets a zero-size trigger.
            if (WeaponConstant.GetWeaponType(weaponName) == WeaponType.Defuse)
            {
                boundMin = new Vector3(-10, -15, -2.5f) * 0.8f;
                boundMax = new Vector3(10, 15, 2.5f) * 0.8f;
            }
            else if (WeaponConstant.GetWeaponType(weaponName) == WeaponType.Melee)
            {
                boundMin = new Vector3(-12.5f, -10, -2.5f) * 0.8f;
                boundMax = new Vector3(12.5f, 10, 2.5f) * 0.8f;
            }
            else if (WeaponConstant.GetWeaponType(weaponName) == WeaponType.Primary)
            {
                boundMin = new Vector3(-40, -15, -2.5f) * 0.8f;
                boundMax = new Vector3(40, 15, 2.5f) * 0.8f;
            }
            else if (WeaponConstant.GetWeaponType(weaponName) == WeaponType.Primary2)
            {
                boundMin = new Vector3(-30, -15, -2.5f) * 0.8f;
                boundMax = new Vector3(30, 15, 2.5f) * 0.8f;
            }
            else if (WeaponConstant.GetWeaponType(weaponName) == WeaponType.Grenade)
            {
                boundMin = new Vector3(-40, -10, -5) * 0.8f;
                boundMax = new Vector3(40, 10, 5) * 0.8f;
            }

            BoxCollider boxCollider = go.AddComponent<BoxCollider>();
            // A trigger reports overlaps without blocking movement.
            boxCollider.isTrigger = true;
            Vector3 size = boundMax - boundMin;
            Vector3 center = (boundMax + boundMin) / 2;
            // The y and z components are swapped on assignment. Example for Primary: min (-32,
            // -12, -2) and max (32, 12, 2) give size (64, 12, 4), set as (64, 4, 12), with center
            // (0, 0, 0).
            boxCollider.size = new Vector3(size.x, size.z, size.y);
            boxCollider.center = new Vector3(center.x, center.z, center.y);
        }

        /// <summary>
        /// 释放场景武器资源
        /// </summary>
        /// <param name="go"></param>
        public void ReturnSceneWeapon(GameObject go)
        {
            // A null object is ignored; otherwise it is taken off the character's
            // ChangeWeaponObjects, added to the pool at most once, and deactivated.
            if (go != null)
            {
                if (SSJJ.Character.CharacterController.instance != null && SSJJ.Character.CharacterController.instance.ChangeWeaponObjects.Contains(go))
                    SSJJ.Character.CharacterController.instance.ChangeWeaponObjects.Remove(go);
                if (!SceneWeaponPool.Contains(go))
                    SceneWeaponPool.Add(go);
                go.SetActive(false);
            }
        }

        public void ProcessEntity(SceneWeaponEntity entity)
        {
            Entities.Add(entity);
        }

        public void Update()
        {
            //发现消失的物体
            SceneWeapon player = null;
            // IDs of deleted weapons go into RemoveList because Players cannot change while its
            // Values are enumerated.
            foreach (SceneWeapon t in Players.Values)
            {
                if (!contains(t.ID))
                {
                    if (t.entity.weaponName == "c4")
                    {
                        // Clears the C4 reference so it does not point at a deleted weapon.
                        c4SceneWeapon = null;
                    }
                    t.Delete();
                    RemoveList.Add(t.entity.ID);
                }
            }
            for (int i = 0; i < RemoveList.Count; i++)
            {
                player = Players[RemoveList[i]] as SceneWeapon;
                if (player != null)
                {
                    Players.Remove(RemoveList[i]);
                }
            }
            RemoveList.Clear();

            foreach (SceneWeaponEntity e in Entities)
            {
                player = getRenderEntity(e);
                if (player != null)
                {
                    // A SceneWeapon without an Object is tracked but not updated.
                    if (player.Object != null)
                        player.Update(e);

                }
            }

            Entities.Clear();
        }

        private SceneWeapon getRenderEntity(SceneWeaponEntity entity)
        {
            SceneWeapon player = Players[entity.ID] as SceneWeapon;
            // An existing entry is reused only if its Object exists; otherwise a new SceneWeapon
            // replaces it under the same ID.
            if (player != null && player.Object != null)
            {
                if (player.entity.weaponName == "c4")
                {
                    c4SceneWeapon = player;
                }
                return player;
            }
            //创建
            player = new SceneWeapon(entity);
            Players[entity.ID] = player;
            if (player.entity.weaponName == "c4")
            {
                c4SceneWeapon = player;
            }
            if (player.Object != null)
                player.Object.transform.parent = PlayersAnchor.transform;
            return player;
        }


        public void Reset()
        {
            Entities.Clear();
            // Pooled objects are destroyed before the pool list is emptied.
            for (int i = 0; i < SceneWeaponPool.Count; i++)
            {
                UnityEngine.Object.Destroy(SceneWeaponPool[i]);
            }
            SceneWeaponPool.Clear();
            Players.Clear();
            // PlayersAnchor creates the anchor when absent, so this branch always runs. Destroying
            // children while enumerating the transform works because Unity defers Object.Destroy
            // to the end of the frame.
            if (PlayersAnchor != null)
            {
                foreach (Transform t in PlayersAnchor.transform)
                {
                    UnityEngine.Object.Destroy(t.gameObject);
                }
                UnityEngine.Object.Destroy(PlayersAnchor);
            }
        }

        //该物体是否存在
        private bool contains(int id)
        {
            for (int i = 0; i < Entities.Count; i++)
                if (Entities[i].ID == id)
                    return true;
            return false;
        }

        /// <summary>
        /// Reused by every Update and cleared after each removal pass.
        /// </summary>
        List<int> RemoveList = new List<int>();

    }
}
