/*
 * Builds and recycles the scene objects that show other players and their linked part entities.
 * Each frame the game registers the entities it still sees through ProcessEntity and
 * ProcessPartEntity, and Update then runs. Update tears down any ThirdPerson whose entity was not
 * registered this frame, then creates or updates one ThirdPerson per registered entity. LateUpdate
 * runs a late pass over the full players and empties the per-frame lists, so registration has to
 * be repeated every frame. Body and weapon models are pooled by GameObject name under scene
 * anchors, handed out by CreateBody/CreateWeapon and taken back by ReturnBody/ReturnWeapon.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using SSJJ.Utility;
using Loader;
using SSJJ.Model;
using SSJJ.Model.Weapon;
using SSJJ.Common;
using SSJJ.Battle;
using SSJJ.Sound;
using SSJJ.Render;
using SSJJ.Model.Entity;

namespace SSJJ.Manager
{

    public class ThirdPlayerManager
    {

        public const int MaxBodyTypeNum = 3;
        public const int MaxWeaponTypeNum = 8;
        private GameObject playersAnchor = null;
        private GameObject bodyPoolAnchor = null;
        private GameObject weaponPoolAnchor = null;

        /// <summary>
        /// Finds the scene object named "Players" or creates it, then caches it. Unity's overloaded
        /// == makes a destroyed object compare equal to null, so the lookup runs again after a
        /// scene change or after Reset clears the field.
        /// </summary>
        public GameObject PlayersAnchor
        {
            get
            {
                if (playersAnchor == null)
                {
                    playersAnchor = GameObject.Find("Players");
                    if (playersAnchor == null)
                        playersAnchor = new GameObject("Players");
                }
                return playersAnchor;
            }
        }

        /// <summary>
        /// Same find-or-create caching as PlayersAnchor; parent of inactive pooled bodies.
        /// </summary>
        public GameObject BodyPoolAnchor
        {
            get
            {
                if (bodyPoolAnchor == null)
                {
                    bodyPoolAnchor = GameObject.Find("BodyPool");
                    if (bodyPoolAnchor == null)
                        bodyPoolAnchor = new GameObject("BodyPool");
                }
                return bodyPoolAnchor;
            }
        }

        /// <summary>
        /// Same find-or-create caching as PlayersAnchor; parent of inactive pooled weapons.
        /// </summary>
        public GameObject WeaponPoolAnchor
        {
            get
            {
                if (weaponPoolAnchor == null)
                {
                    weaponPoolAnchor = GameObject.Find("WeaponsPool");
                    if (weaponPoolAnchor == null)
                        weaponPoolAnchor = new GameObject("WeaponsPool");
                }
                return weaponPoolAnchor;
            }
        }

        /// <summary>
        /// Inactive body instances waiting for reuse, matched by GameObject name, which CreateBody
        /// sets to the model's career name.
        /// </summary>
        public IList<GameObject> bodyPool = new List<GameObject>();

        public IList<GameObject> weaponPool = new List<GameObject>();

        /// <summary>
        /// Entities registered for the current frame only; LateUpdate clears this list, and Update
        /// treats any Players entry whose ID is missing here as gone.
        /// </summary>
        public IList<PlayerEntity> Entities = new List<PlayerEntity>();

        public IList<PlayerPartEntity> PartEntities = new List<PlayerPartEntity>();

        /// <summary>
        /// Collects players to drop during Update, because Players cannot be modified while its
        /// Values are being enumerated.
        /// </summary>
        public IList<ThirdPerson> RemoveEntities = new List<ThirdPerson>();

        public IList<ThirdPerson> RemovePartEntities = new List<ThirdPerson>();

        /// <summary>
        /// Live ThirdPerson objects keyed by entity ID; they persist across frames until Update
        /// removes them.
        /// </summary>
        public Dictionary<int, ThirdPerson> Players = new Dictionary<int, ThirdPerson>();

        public Dictionary<int, ThirdPerson> PartPlayers = new Dictionary<int, ThirdPerson>();

        private static ThirdPlayerManager instance = new ThirdPlayerManager();
        public int currentBodyTypeNum = 0;
        public int currentWeaponTypeNum = 0;

        public static ThirdPlayerManager Instance
        {
            get
            {
                return instance;
            }
        }

        public void ProcessEntity(PlayerEntity entity)
        {
			Entities.Add(entity);
        }

        public void ProcessPartEntity(PlayerPartEntity entity)
        {
			PartEntities.Add(entity);
			
        }

        /// <summary>
        /// Returns a body for the career name: a pooled instance with that name if one exists,
        /// otherwise a new instance. A pooled body is only activated and detached to the scene
        /// root. Only a freshly built body is attached to bodyAnchor at zero local position.
        /// </summary>
        public GameObject CreateBody(string career, Transform bodyAnchor, ThirdPerson tp)
        {
            GameObject item = null;
            foreach (GameObject temp in bodyPool)
            {
                // Skips pool entries whose objects were destroyed. Removing inside the foreach is
                // followed at once by break, so the enumeration never continues after the list
                // changes.
                if (temp == null) continue;
                if (temp.name == career)
                {
                    item = temp;
                    bodyPool.Remove(temp);
                    item.SetActive(true);
                    item.transform.SetParent(null);
                    break;
                }
            }

            if (item == null)
            {
                UnityEngine.Object o = BattleUtility.GetCacheAsset("Characters/character_" + career, career + "_t");
                // When the cached asset is missing, the body falls back to the career's default
                // model and the ThirdPerson is flagged as using it. From here on, career holds the
                // default name.
                if (o == null)
                {
                    tp.isUsingDefaultBody = true;
					career = PlayerCareerConstant.GetDefaultPlayerBodyName(career);

                    o = BattleUtility.LoadAsset("Characters/character_" + career, career + "_t");

                }

                if (o == null)
				{
                    string msg = career + " Bundle is Null";
                    Debug.LogError(msg);
                    return null;
                }



				ResourceManager.Instance.PreloadBody(career);

                item = UnityEngine.Object.Instantiate(o, Vector3.zero, Quaternion.identity) as GameObject;
                // Naming the instance after the model actually loaded, which may be the default,
                // keeps later pool lookups keyed by the real model.
                item.name = career;

                if (bodyAnchor != null)
                {
                    item.transform.SetParent(bodyAnchor);
                    item.transform.localPosition = Vector3.zero;
                }

                // These checks use the possibly replaced career name, so a fallback body gets the
                // extras of the default model, not of the requested one.
                if (career == "death")
                {
                    DeathSurroundEffect(item);
                }
                if (PlayerCareerConstant.isHero(career) && Rule.isBigHeadMode(BattleGameManager.Instance.RaceType))
                {
                    HeroSurroundEffect(item);
                }
                if (career == "twine")
                {
                    item.transform.localScale = new Vector3(0.6f, 0.8f, 0.6f);
                }
            }


            // Runs for both reused and newly built bodies.
            if (item != null)
                BattleUtility.SetShader(item, "MobileDiffuse");

            return item;
        }

        /// <summary>
        /// Attaches a death effect instance to the body at a fixed local offset.
        /// </summary>
        public void DeathSurroundEffect(GameObject body)
        {
            GameObject effect = UnityEngine.Object.Instantiate(BattleUtility.LoadAsset("FX/fx_asset_bio","Death_Effect"), Vector3.zero, Quaternion.identity) as GameObject;
            if (effect == null) Debug.Break();
            effect.transform.SetParent(body.transform);
            effect.transform.localPosition = new Vector3(0, 44, -31);
        }

        /// <summary>
        /// Attaches the hero effect at the body's origin and moves it to the last child slot.
        /// </summary>
        public void HeroSurroundEffect(GameObject body)
        {
            GameObject effect = UnityEngine.Object.Instantiate(BattleUtility.LoadAsset("FX/fx_asset_bighead", "heroeffect"), Vector3.zero, Quaternion.identity) as GameObject;
            effect.transform.SetParent(body.transform);
            effect.transform.SetAsLastSibling();
            effect.transform.localPosition = Vector3.zero;
        }

        /// <summary>
        /// Resolves the billboard component type by name through AssemblyManager and adds it only
        /// when the object lacks one, so repeat calls do not stack components.
        /// </summary>
        public void SetToBillBoard(GameObject go)
        {
            Type t = AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Render.BillBoardToCamera");

            Component billBoard = null;
            if (go.GetComponent(t) == null)
            {
                billBoard = go.AddComponent(t);
            }
        }

        /// <summary>
        /// Pools a body once; the Contains check keeps a body from being added twice. StopBlink is
        /// raised with the current parent's name before the body is moved under the pool anchor,
        /// because after the move the parent would be the anchor.
        /// </summary>
        public void ReturnBody(GameObject body)
        {
            if (body != null)
            {
                if (!bodyPool.Contains(body))
                {
                    bodyPool.Add(body);
                    EventManager.Instance.RaiseEvent("StopBlink", body.transform.parent.name, null, true);

                    body.SetActive(false);
                    body.transform.SetParent(BodyPoolAnchor.transform);
                }
            }
        }

        /// <summary>
        /// Same as the GameObject overload, but also switches the ThirdPerson's MechFlyEffect on
        /// and recycles its chickens before the body is deactivated.
        /// </summary>
        public void ReturnBody(ThirdPerson tp)
        {
            GameObject body = tp.body;
            if (body != null)
            {
                if (!bodyPool.Contains(body))
                {
                    bodyPool.Add(body);
                    EventManager.Instance.RaiseEvent("StopBlink", body.transform.parent.name, null, true);

                    if (tp.MechFlyEffect != null) tp.MechFlyEffect.SetActive(true);
                    tp.RecyleChickens();

                    body.SetActive(false);
                    body.transform.SetParent(BodyPoolAnchor.transform);
                }
            }
        }


        /// <summary>
        /// Returns a third-person weapon under weaponAnchor, or null when there is no anchor, when
        /// the owner is a PVE bot, or when neither the weapon nor its default can be loaded. Pooled
        /// weapons are reattached to the anchor at zero local position and rotation.
        /// </summary>
        public GameObject CreateWeapon(string weaponName, Transform weaponAnchor, ThirdPerson tp)
        {
            GameObject item = null;

            if (weaponAnchor == null)
                return null;

            // PVE bots never get a weapon model, and the default-weapon flag is cleared for them.
            if (tp.entity.isPveBot)
            {
                tp.isUsingDefaultWeapon = false;
                return null;
            }


            foreach (GameObject temp in weaponPool)
            {
                if (temp == null) continue;
                if (temp.name == weaponName)
                {
                    item = temp;
                    weaponPool.Remove(temp);
                    item.SetActive(true);
                    item.transform.SetParent(weaponAnchor);
                    item.transform.localPosition = Vector3.zero;
                    item.transform.localRotation = Quaternion.identity;
                    break;
                }
            }





            // A "botweapon" name is never instantiated, so with no pooled match the result stays
            // null.
            if (item == null && weaponName != "botweapon")
            {
                // For a weapon name w, the prefab "third_w" is loaded from the bundle path
                // "Weapons/weapon_" plus the bundle name that WeaponConstant maps w to.
                string thirdWpName = "third_" + weaponName;

                UnityEngine.Object o = BattleUtility.LoadAsset("Weapons/weapon_" + WeaponConstant.getWeaponAssetBundleName(weaponName), thirdWpName);

                bool isNormalWeapon = weaponName==WeaponConstant.getWeaponAssetBundleName(weaponName)? true : AssetManager.GetWeaponBundle(weaponName) != null;

                string weaponActAnimationName = WeaponConstant.getThirdWeaponAnimationName(weaponName);
                UnityEngine.Object anim = BattleUtility.LoadAsset("Characters/character_" + weaponActAnimationName + "_animator",
                    weaponActAnimationName + "_ManAc");


                // The real weapon is built only when its model and its third-person animator both
                // loaded and the weapon is already loaded or its bundle is available. Otherwise it
                // falls back to the default weapon.
                if (o != null && anim != null && (ResourceManager.Instance.HasLoadedThirdWeapon(weaponName) || AssetManager.GetWeaponBundle(weaponName) != null))
                {
                    ResourceManager.Instance.PreloadThirdWeapon(weaponName);

                    item = UnityEngine.Object.Instantiate(o, weaponAnchor.transform.position, weaponAnchor.transform.rotation) as GameObject;
                    RenderManager.AssignTexture(weaponName, item);
                    RenderManager.FilterHand(weaponName, item, weaponAnchor);

                    item.name = weaponName;
                    item.transform.SetParent(weaponAnchor);
                    item.transform.localPosition = Vector3.zero;
                    item.transform.localRotation = Quaternion.identity;


                }
                else//使用默认武器
                {
                    string commonWPName = weaponName;
                    string defaultWeaponName = WeaponConstant.getDefaultWeaponName(weaponName);

                    thirdWpName = "third_" + defaultWeaponName;

                    o = BattleUtility.LoadAsset("Weapons/weapon_" + WeaponConstant.getWeaponAssetBundleName(defaultWeaponName), thirdWpName);
                    // If even the default model is missing, the ThirdPerson is marked as holding
                    // no weapon and null is returned.
                    if (o == null)
                    {
                        tp.isUsingWeapon = false;
                        tp.isUsingDefaultWeapon = true;
                        return null;
                    }

                    if (o != null)
                    {
                        ResourceManager.Instance.PreloadThirdWeapon(defaultWeaponName);
                        tp.isUsingDefaultWeapon = true;

                        item = UnityEngine.Object.Instantiate(o, weaponAnchor.transform.position, weaponAnchor.transform.rotation) as GameObject;

                        // The instance is named after the default weapon so the pool later matches
                        // it under that name.
                        weaponName = defaultWeaponName;
                        item.name = weaponName;
                        item.transform.SetParent(weaponAnchor);
                        item.transform.localPosition = Vector3.zero;
                        item.transform.localRotation = Quaternion.identity;
                    }
                }

            }

            // Weapons that WeaponConstant marks as dark keep their own shader; all others get the
            // same shader as bodies.
            if (item!=null && !WeaponConstant.isDarkWeapon(item.name))
            {
                BattleUtility.SetShader(item, "MobileDiffuse");
            }

            return item;
        }

        /// <summary>
        /// Pools a weapon once. Every material colour is reset to white first, so a tint set while
        /// the weapon was in use does not carry over to its next owner.
        /// </summary>
        public void ReturnWeapon(GameObject weapon)
        {
            if (weapon != null)
            {
                if (!weaponPool.Contains(weapon))
                {
                    MeshRenderer[] meshRenderers = weapon.GetComponentsInChildren<MeshRenderer>();
                    foreach (MeshRenderer meshRenderer in meshRenderers)
                    {
                        Material[] materials = meshRenderer.materials;
                        foreach (Material material in materials)
                        {
                            material.color = Color.white;

                        }
                    }

					weaponPool.Add(weapon);

                    weapon.transform.SetParent(WeaponPoolAnchor.transform);
                    weapon.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Runs the per-frame pass: remove stale players, update every registered player, then do
        /// the same for part players, and finally refresh the local player's relive state.
        /// ProcessEntity/ProcessPartEntity calls for this frame must come before this call.
        /// </summary>
        public void Update()
        {
            if (Players == null)
                return;

            ThirdPerson thirdPerson;
            foreach (var tp in Players.Values)
            {
                thirdPerson = tp;
                if (thirdPerson.entity == null) return;
                // A player is torn down when its entity was not registered this frame and it is
                // not already hidden. Its weapons and body go back to the pools, its accessory,
                // top UI and effects are cleared, and it is hidden.
                if (!ContainPlayer(thirdPerson.entity.ID) && !thirdPerson.IsHide)
                {
                    // Points PlayerTopUIManager's static entity at this player before the UI
                    // cleanup calls below.
                    PlayerTopUIManager.entity = thirdPerson.entity.commonEntity;

                    ReturnWeapon(thirdPerson.rightWeapon);
                    ReturnWeapon(thirdPerson.leftWeapon);
                    ReturnBody(thirdPerson);
                    thirdPerson.ChangeAccessory("");
                    PlayerTopUIManager.Instance.CleanPlayer();
                    SSJJ.Render.EffectManager.Ins.Remove(thirdPerson.entity);

                    if (thirdPerson.entity.isPveBot) EventManager.Instance.RaiseEvent("HideBotHpProgress", thirdPerson.entity.ID, null, true);

                    thirdPerson.Hide();
                    RemoveEntities.Add(thirdPerson);
                }
            }

            // Deferred removal after the enumeration; DestroyImmediate destroys the player's
            // object within this frame.
            for (int i = 0; i < RemoveEntities.Count; i++)
            {
                Players.Remove(RemoveEntities[i].entity.ID);
                UnityEngine.Object.DestroyImmediate(RemoveEntities[i].Object);
            }

            int currentRanking = 0;
            int partnerRanking = 0;
            // The rt32_* fields are zeroed before the per-entity updates and copied into RT32_*
            // after them. RT32_* therefore holds only what was written during this frame's
            // updates.
            BattleGameManager.Instance.rt32_1 = 0;
            BattleGameManager.Instance.rt32_2 = 0;
            BattleGameManager.Instance.rt32_3 = 0;
            BattleGameManager.Instance.rt32_4 = 0;
            BattleGameManager.Instance.rt32_5 = 0;
            BattleGameManager.Instance.rt32_6 = 0;
            BattleGameManager.Instance.rt32_7 = 0;

            foreach (var entity in Entities)
			{
                PlayerTopUIManager.entity = entity.commonEntity;
                // Looks up the ThirdPerson for the entity, creating and storing one on first
                // sight, so a newly registered entity appears in the same frame.
                thirdPerson = getThirdPlayer(entity);
                thirdPerson.Update(entity);
            }

            BattleGameManager.Instance.RT31 = currentRanking;
            BattleGameManager.Instance.RT32 = partnerRanking;
            BattleGameManager.Instance.RT32_1 = BattleGameManager.Instance.rt32_1;
            BattleGameManager.Instance.RT32_2 = BattleGameManager.Instance.rt32_2;
            BattleGameManager.Instance.RT32_3 = BattleGameManager.Instance.rt32_3;
            BattleGameManager.Instance.RT32_4 = BattleGameManager.Instance.rt32_4;
            BattleGameManager.Instance.RT32_5 = BattleGameManager.Instance.rt32_5;
            BattleGameManager.Instance.RT32_6 = BattleGameManager.Instance.rt32_6;
            BattleGameManager.Instance.RT32_7 = BattleGameManager.Instance.rt32_7;


            // Part players are only hidden and destroyed when their entity is not registered; no
            // body or weapon is returned to the pools for them.
            if(PartPlayers.Count>0)
            {
           
                foreach (var ptp in PartPlayers.Values)
                {
                    thirdPerson = ptp;
                    if (!ContainPartPlayer(thirdPerson.partentity.ID) && !thirdPerson.IsHide)
                    {
                        PlayerTopUIManager.entity = thirdPerson.partentity.commonEntity;

                        PlayerTopUIManager.Instance.CleanPlayer();

                        thirdPerson.Hide();
                        RemovePartEntities.Add(thirdPerson);
                    }
                }

                for (int i = 0; i < RemovePartEntities.Count; i++)
                {
                    PartPlayers.Remove(RemovePartEntities[i].partentity.ID);
                    UnityEngine.Object.DestroyImmediate(RemovePartEntities[i].Object);
                }
            }

            // Part entities are updated after the full players, and each new ThirdPerson is
            // created under PlayersAnchor.
            foreach ( var entity in PartEntities)
            {                              
                thirdPerson = getThirdPlayer(entity);

                thirdPerson.Update(entity);
            }

            MyPlayerManager.Instance.UpdateReliveState();

        }

        /// <summary>
        /// Calls LateUpdate only for full players, then empties all per-frame lists. An entity that
        /// is not registered again before the next Update is removed by that Update.
        /// </summary>
        public void LateUpdate()
        {
			foreach (var entity in Entities)
			{
				if (entity != null)
				{
					PlayerTopUIManager.entity = entity.commonEntity;
					ThirdPerson thirdPerson = getThirdPlayer(entity);
					thirdPerson.LateUpdate();
				}
			}
            Entities.Clear();
            PartEntities.Clear();
            RemovePartEntities.Clear();
            RemoveEntities.Clear();
        }

        /// <summary>
        /// Keyed lookup that returns null for an unknown ID and never creates a player.
        /// </summary>
        public ThirdPerson getThirdPlayer(int id)
        {
            if (Players.ContainsKey(id))
                return Players[id];
            return null;
        }

        /// <summary>
        /// Returns the stored ThirdPerson for the entity's ID or creates and stores one. A later
        /// entity object with the same ID reuses the existing ThirdPerson.
        /// </summary>
        private ThirdPerson getThirdPlayer(PlayerEntity entity)
        {
            ThirdPerson thirdPlayer;

            if (Players.ContainsKey(entity.ID))
            {
                thirdPlayer = Players[entity.ID];
            }
            else
            {
                thirdPlayer = new ThirdPerson(entity);

                Players.Add(entity.ID, thirdPlayer);
            }
            return thirdPlayer;
        }

        private ThirdPerson getThirdPlayer(PlayerPartEntity entity)
        {
            if (PartPlayers.ContainsKey(entity.ID))
                return PartPlayers[entity.ID];

            ThirdPerson ptp = new ThirdPerson(entity);
            PartPlayers.Add(entity.ID, ptp);
            ptp.Object.transform.SetParent(PlayersAnchor.transform);
            return ptp;
        }

        /// <summary>
        /// Destroys pooled objects and forgets all players, pools and cached anchors. It also
        /// resets static change timers, footstep sound state and InstantiateHelper, so the next
        /// battle starts empty.
        /// </summary>
        public void Reset()
        {
            CleanPoolObject();

            Entities.Clear();
            PartEntities.Clear();
            RemovePartEntities.Clear();
            RemoveEntities.Clear();

            Players.Clear();
            PartPlayers.Clear();

            // Nulling the anchor fields makes the properties find or create their anchors again on
            // next use.
            playersAnchor = null;
            bodyPoolAnchor = null;
            weaponPoolAnchor = null;
            bodyPool.Clear();
            weaponPool.Clear();

            ThirdPerson.lastChangeBodyResourceTime = DateTime.MinValue;
            ThirdPerson.lastChangeWeaponResourceTime = DateTime.MinValue;

            SSJJAudioListener.currentFootSoundCount = 0;
            SSJJAudioListener.selfPlaying = false;

            InstantiateHelper.Instance.Clear();
        }

        /// <summary>
        /// 换场景时要清掉
        /// </summary>
        public void CleanPoolObject()
        {
            // Destroys every child of each pool anchor and then the anchor itself; Unity's Destroy
            // takes effect at the end of the frame.
            if (bodyPoolAnchor != null)
            {
                foreach (Transform item in bodyPoolAnchor.transform)
                {
                    GameObject.Destroy(item.gameObject);
                }

                GameObject.Destroy(bodyPoolAnchor);
            }
            if (weaponPoolAnchor != null)
            {
                foreach (Transform item in weaponPoolAnchor.transform)
                {
                    GameObject.Destroy(item.gameObject);
                }
                GameObject.Destroy(weaponPoolAnchor);
            }
        }

        /// <summary>
        /// Linear scan by ID over the entities registered this frame; this is how Update decides
        /// whether a player is still present.
        /// </summary>
        private bool ContainPlayer(int id)
        {
            for (int i = 0; i < Entities.Count; i++)
            {
                if (Entities[i].ID == id)
                    return true;
            }
            return false;
        }

        private bool ContainPlayer(PlayerEntity entity)
        {
            return Entities.Contains(entity);
        }

        private bool ContainPartPlayer(int id)
        {
            for (int i = 0; i < PartEntities.Count; i++)
            {
                if (PartEntities[i].ID == id)
                    return true;
            }
            return false;
        }

        private bool ContainPartPlayer(PlayerPartEntity entity)
        {
            return PartEntities.Contains(entity);
        }

        /// <summary>
        /// Scans all players for an entity with the given ID instead of using the dictionary key,
        /// and skips players without an entity.
        /// </summary>
        public ThirdPerson GetThirdPersonWithId(int id)
        {
            foreach (var p in Players.Values)
            {
                if (p.entity != null && p.entity.ID == id)
                {
                    return p;
                }
            }
            return null;
        }

        /// <summary>
        /// Sets the same death, blink, born and rescue flags on every current player.
        /// </summary>
        public void RestPlayerState()
        {
            foreach (var p in Players.Values)
            {
                    p.hasSetDeath = true;
                    p.Blinking = false;
                    p.hasSetBorn = false;
                    p.canBeRescue = false;
            }
        }

    }
}
