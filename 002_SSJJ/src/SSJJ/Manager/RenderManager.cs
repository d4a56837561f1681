/*
 * Owns the first-person weapon models and the battle's per-frame render update. GetFirstWeapon
 * reuses a pooled inactive model with the same derived name, or loads and instantiates a new one,
 * falling back to the weapon's default bundle when its own is unavailable. ReturnFirstWeapon puts
 * a model back, inactive, under the WeaponsPoolFirst anchor. Update fans out to the first-person
 * view and the third-person, scene weapon, buff and moving-entity managers while the game is in
 * the Gaming state. Reset destroys the pool and the anchor.
 */
using System.Collections.Generic;
using UnityEngine;
using SSJJ.Battle;
using SSJJ.Model;
using SSJJ.Model.Weapon;
using SSJJ.Render;
using SSJJ.UI;

namespace SSJJ.Manager
{
    public class RenderManager
    {
        static RenderManager instance = new RenderManager();
        public static RenderManager Instance
        {
            get { return instance; }
        }

        //第一视角的所有显示逻辑
        public FirstPerson FirstPerson = new FirstPerson();
        //第一视角武器
        public IList<GameObject> FirstWeaponPool
        {
            get { return FirstPerson.firstWeaponPool; }
        }

        //视角内第一视角武器集的根节点
        private GameObject weaponPoolAnchor = null;
        /// <summary>
        /// Finds an existing "WeaponsPoolFirst" object in the scene or creates one, then caches it.
        /// A destroyed anchor compares equal to null and is looked up again.
        /// </summary>
        public GameObject WeaponPoolAnchor
        {
            get
            {
                if (weaponPoolAnchor == null){
                    weaponPoolAnchor = GameObject.Find("WeaponsPoolFirst");
                    if (weaponPoolAnchor == null)
                        weaponPoolAnchor = new GameObject("WeaponsPoolFirst");
                }

                return weaponPoolAnchor;
            }
        }

        /// <summary>
        /// Matches on the full derived model name, so the male and female models of one weapon are
        /// separate pool entries. Takes the first match, re-activates it and removes it from the
        /// pool. Otherwise it creates a new model, which is null if no asset loads.
        /// </summary>
        public GameObject GetFirstWeapon(string firstWeaponName, FirstPersonHand hand)
        {
            string firstName = GetFirstWeaponName(firstWeaponName);
            for (int i = 0; i < FirstWeaponPool.Count; i++)
            {
                if (FirstWeaponPool[i].name.Equals(firstName))
                {
                    GameObject weapon = FirstWeaponPool[i];
                    weapon.SetActive(true);
                    FirstWeaponPool.Remove(weapon);
                    return weapon;
                }

            }

            GameObject go = CreateFirstWeaponObject(firstWeaponName,hand);
            return go;
        }

        /// <summary>
        /// Ignores null and models already in the pool, so returning twice adds no duplicate.
        /// Material colors are reset to white before the model is hidden and reparented under the
        /// anchor.
        /// </summary>
        public void ReturnFirstWeapon(GameObject go)
        {
            if(go != null && !FirstWeaponPool.Contains(go))
            {
                FirstWeaponPool.Add(go);
                foreach (MeshRenderer render in go.GetComponentsInChildren<MeshRenderer>())
                {
                    foreach (Material material in render.materials)
                    {
                        material.color = Color.white;
                    }
                }
                go.SetActive(false);
                go.transform.parent = WeaponPoolAnchor.transform;
            }
        }


        /// <summary>
        /// Builds the model name from the lower-cased weapon name. For "Gun" it is "first_gun_man"
        /// by default, "first_gun" when PlayerCareerConstant.isHumanity is false, and
        /// "first_gun_woman" when it is true and the career is not male.
        /// </summary>
        private string GetFirstWeaponName(string weapon)
        {
            string bundleName = WeaponConstant.getWeaponAssetBundleName(weapon);
            string firstName = "first_" + weapon.ToLower() + "_man";
            if (!PlayerCareerConstant.isHumanity(weapon))
                firstName = "first_" + weapon.ToLower();
            else if (!GetCareerIsMan())
                firstName = "first_" + weapon.ToLower() + "_woman";

            return firstName;
        }

        /// <summary>
        /// Uses the local player's career when a player entity exists. Otherwise it reads the lobby
        /// avatar, avatarT for team 1 and avatarCT for any other team, and takes the career from
        /// that avatar's shop template.
        /// </summary>
        public static bool GetCareerIsMan()
        {
            if(MyPlayerManager.Instance.MyEntity != null)
                return PlayerCareerConstant.isMan(MyPlayerManager.Instance.MyEntity.Career); 
            
            int avatarId = LobbyManager.Instance.userInfo.teamId == 1 ? LobbyManager.Instance.userInfo.avatarT : LobbyManager.Instance.userInfo.avatarCT;
            TplShopAvatar tplAvatar = TplManager.Instance.getShopAvatar()[avatarId];

            return PlayerCareerConstant.isMan(tplAvatar.carrer);
        }

        /// <summary>
        /// Loads the model from "Weapons/weapon_" plus the weapon's bundle name. The default-weapon
        /// path runs when nothing loaded, or when the weapon is neither preloaded by
        /// ResourceManager nor has its own bundle. That path loads the same model name from the
        /// default weapon's bundle and sets hand.isUsingDefaultWeapon. Otherwise the weapon itself
        /// is preloaded.
        /// </summary>
        private GameObject CreateFirstWeaponObject(string weapon,FirstPersonHand hand)
        {
            GameObject weaponObj = null;
            string firstName = GetFirstWeaponName(weapon);
            string bundleName = WeaponConstant.getWeaponAssetBundleName(weapon);
            UnityEngine.Object target = BattleUtility.LoadAsset("Weapons/weapon_" + bundleName, firstName);
            bool actualLoadWeapon = weapon != WeaponConstant.getWeaponAssetBundleName(weapon) ? (Loader.AssetManager.GetWeaponBundle(weapon) != null) : true;
            if (target == null || (target != null && !ResourceManager.Instance.HasLoadedFirstWeapon(weapon) && Loader.AssetManager.GetWeaponBundle(weapon) == null))
            {
                bundleName = WeaponConstant.getWeaponAssetBundleName(WeaponConstant.getDefaultWeaponName(weapon));
                target = BattleUtility.LoadAsset("Weapons/weapon_" + bundleName, firstName);

                if (target != null){
                    ResourceManager.Instance.PreloadFirstWeapon(WeaponConstant.getDefaultWeaponName(weapon));
                }

                hand.isUsingDefaultWeapon = true;
            }
            else{
                ResourceManager.Instance.PreloadFirstWeapon(weapon);
            }

            if (target == null)
            {
                return null;
            }

            // Instantiate names the copy with a "(Clone)" suffix; resetting it to firstName lets
            // GetFirstWeapon match it after it returns to the pool.
            weaponObj = Object.Instantiate(target) as GameObject;
            weaponObj.name = firstName;
            AssignTexture(weapon, weaponObj);
            BattleUtility.SetShader(weaponObj, "MobileDiffuse");
            return weaponObj;
        }

        /// <summary>
        /// Runs only when the weapon name differs from its bundle name. For each skinned renderer
        /// whose root bone name starts with "weapon" (in any case), it swaps in the texture
        /// "&lt;weapon&gt;_tex" from the weapon's own bundle. If that bundle is not loaded, the
        /// method returns at the first matching renderer and changes nothing.
        /// </summary>
        public static void AssignTexture(string weapon, GameObject WeaponObject)
        {
            //如果解析得到了默认类型，就还原贴图
            if (weapon != WeaponConstant.getWeaponAssetBundleName(weapon) && WeaponObject != null){
                SkinnedMeshRenderer[] skives = WeaponObject.GetComponentsInChildren<SkinnedMeshRenderer>();
                foreach (SkinnedMeshRenderer skive in skives){
                    if (skive != null && skive.rootBone != null && skive.rootBone.name.ToLower().StartsWith("weapon")){
                        if (Loader.AssetManager.GetWeaponBundle(weapon) == null)
                            return;

                        Texture texture = BattleUtility.LoadAsset<Texture>("Weapons/weapon_" + weapon,
                            weapon + "_tex");
                        if (texture != null && skive != null && skive.material != null){
                            skive.material.mainTexture = texture;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only the "double_infinity" weapon is affected. On an anchor ending "_R" its leftHand
        /// child is hidden; on one ending "_L", its rightHand child. Other anchors change nothing.
        /// </summary>
        public static void FilterHand(string weaponName, GameObject weapon, Transform weaponAnchor)
        {
            if (weaponName.Equals("double_infinity"))
            {
                if (weaponAnchor.name.EndsWith("_R"))
                {
                    Transform leftHand = weapon.transform.Find("leftHand");
                    if(leftHand != null)
                        leftHand.gameObject.SetActive(false);
                }   
                else if(weaponAnchor.name.EndsWith("_L"))
                {
                    Transform rightHand = weapon.transform.Find("rightHand");
                    if(rightHand != null)
                        rightHand.gameObject.SetActive(false);
                }
            }
        }

        public void Start()
        {
        }

        /// <summary>
        /// Does nothing outside the Gaming state. The first-person view updates before the other
        /// managers, which run in this fixed order.
        /// </summary>
        public void Update()
        {
            if (BattleGameManager.Instance.State != BattleGameState.Gaming)
                return;

            FirstPerson.Update();

            ThirdPlayerManager.Instance.Update();

            SceneWeaponManager.Instance.Update();

            SceneBuffManager.Instance.Update();

            MoveEntityManager.Instance.Update();

        }

        /// <summary>
        /// Pooled models are destroyed and the list cleared before FirstPerson is replaced, because
        /// FirstWeaponPool reads the list of the current FirstPerson. The anchor's children are
        /// destroyed next, then the anchor itself.
        /// </summary>
        public void Reset()
        {
            //移除第一视角武器 信息完全清除
            for(int i = 0; i < FirstWeaponPool.Count; i++)
            {
                GameObject.Destroy(FirstWeaponPool[i]);
            }
            FirstWeaponPool.Clear();

            FirstPerson = new FirstPerson();
            if(WeaponPoolAnchor != null){
                foreach (Transform parent in WeaponPoolAnchor.transform){
                    GameObject.Destroy(parent.gameObject);
                }
                GameObject.Destroy(WeaponPoolAnchor);
            }
        }
    }
}
