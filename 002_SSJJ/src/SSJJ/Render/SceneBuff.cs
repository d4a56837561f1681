/*
 * Builds and drives the scene object for one buff entity. The constructor picks a prefab from
 * bufName, and for weapons also from the race rules. It places the prefab at the entity's
 * converted position and fixes rotation, scale or name for some kinds. Each Update stores the new
 * entity and re-reads the position from SnapshotManager. Kinds flagged with hasRotation also spin
 * and bob along one axis. Hide and Show toggle the object and IsHide, Delete destroys it, and
 * CompareTo orders buffs by entity ID.
 */
using UnityEngine;
using System;

using SSJJ;
using Loader;
using SSJJ.Battle;
using SSJJ.Utility;
using SSJJ.Loading;
using SSJJ.Manager;
using SSJJ.Model.Entity;
using SSJJ.Model.Constants;


namespace SSJJ.Render
{
    /// <summary>
    /// Implements the non-generic IComparable so collections of buffs can be sorted by entity ID.
    /// </summary>
    public class SceneBuff : System.IComparable
    {
    	public const string WeaponClipTrigger = "WeaponClipTrigger";
        public const string SkillTrigger = "SkillTrigger";
    
        public SceneBuffEntity entity;
        public GameObject Object;
        public bool IsHide = false;
        public float yaw = 0;

        private Animator animator;
        /// <summary>
        /// 武器包对象
        /// </summary>
        public AssetBundle bundle;

        public Transform weaponAnchor;

        /// <summary>
        /// zPlus walks in steps of 0.5 between about -zMoveMax and +zMoveMax, with top giving the
        /// direction. It only moves for kinds with hasRotation set.
        /// </summary>
        public float zMoveMax = 20;
        public float zPlus = 0f;
        public bool top = false;
        public bool hasRotation = false;

        public int ID
        {
            get
            {
                // Falls back to 0 when no entity is attached.
                return entity == null ? 0 : entity.ID;
            }
        }
        
        private UnityEngine.Vector3 min_weaponclip = new UnityEngine.Vector3(-45, -75, 0);
        private UnityEngine.Vector3 max_weaponclip = new UnityEngine.Vector3(45, 75, 120);
        private UnityEngine.Vector3 min_buyskill = new UnityEngine.Vector3(-45, -45, 0);
        private UnityEngine.Vector3 max_buyskill = new UnityEngine.Vector3(45, 45, 80);


        public SceneBuff(SceneBuffEntity ent)
        {
            entity = ent;
            // Each known bufName loads its own asset and sets hasRotation, which decides whether
            // UpdateTransform spins and bobs the object. The default case creates no object.
            switch (ent.bufName)
            {
                case "ammunition":

                    hasRotation = true;
                    Object = InstantiateHelper.Instance.Instantiate(BattleUtility.LoadAsset("FX/fx_asset", "Ammunition"), Vector3.zero, Quaternion.identity, "FX/fx_asset_bio", "Ammunition");
                    Object.transform.position = TransformUtility.SSJJVector3ToUnityVector3(entity.X,entity.Y, entity.Z);
				
                    break;

                case "weapon":
                    hasRotation = true;
                    // The three race checks are independent ifs rather than else-ifs. When more
                    // than one matches, the object from the last matching branch is the one kept
                    // in Object.
                    if ( Rule.isDeathRule(BattleGameManager.Instance.RaceType)  || Rule.isMechRule(BattleGameManager.Instance.RaceType) )
                    {
                        Object = InstantiateHelper.Instance.Instantiate(BattleUtility.LoadAsset("FX/fx_asset", "WeaponBuffEffect"), Vector3.zero, Quaternion.identity, "FX/fx_asset", "WeaponBuffEffect");
                    }

                    if (Rule.isBioMode(BattleGameManager.Instance.RaceType))
                    {
                        Object = InstantiateHelper.Instance.Instantiate(BattleUtility.LoadAsset("FX/fx_asset_bio", "WeaponBioBuffEffect"), Vector3.zero, Quaternion.identity, "FX/fx_asset_bio", "WeaponBioBuffEffect");
                    }

                    if (BattleGameManager.Instance.RaceType == BattleRaceType.SiegeBattlefield)
                    {
                        Object = InstantiateHelper.Instance.Instantiate(BattleUtility.LoadAsset("FX/fx_asset_bio", "WeaponBioBuffEffect"), Vector3.zero, Quaternion.identity, "FX/fx_asset_bio", "WeaponBioBuffEffect");
                    }

                    Object.transform.position = TransformUtility.SSJJVector3ToUnityVector3(entity.X,entity.Y, entity.Z);

                    break;

            	// Purchase points keep a fixed yaw and take the public constant names. Other code
            	// can then match the GameObject by WeaponClipTrigger or SkillTrigger.
            	case "buy_weapon_clip":
                	hasRotation = false;
                    Object = InstantiateHelper.Instance.Instantiate(BattleUtility.LoadAsset("FX/fx_asset_pve", "pve_buyweaponclipbuf"), Vector3.zero, Quaternion.identity, "FX/fx_asset_pve", "pve_buyweaponclipbuf");
                    Object.transform.position = TransformUtility.SSJJVector3ToUnityVector3(entity.X,entity.Y, entity.Z);
                    Object.transform.rotation = UnityEngine.Quaternion.Euler(new UnityEngine.Vector3(0, 270, 0));
                    Object.name = WeaponClipTrigger;
                	break;
                    
                case "buy_skill":
                    	hasRotation = false;
                        Object = InstantiateHelper.Instance.Instantiate(BattleUtility.LoadAsset("FX/fx_asset_pve", "pve_buyskillbuf"), Vector3.zero, Quaternion.identity, "FX/fx_asset_pve", "pve_buyskillbuf");
                        Object.transform.position = TransformUtility.SSJJVector3ToUnityVector3(entity.X,entity.Y, entity.Z);
                        Object.transform.rotation = UnityEngine.Quaternion.Euler(new UnityEngine.Vector3(0, 90, 0));
                        Object.name = SkillTrigger;
                    break;
                case "stronghold":
                    hasRotation = false;
                    // The helper is given a different bundle path than LoadAsset. The name carries
                    // the level, so level 3 gives "Stronghold3".
                    Object = InstantiateHelper.Instance.Instantiate(BattleUtility.LoadAsset("FX/fx_asset_bladestronghold", "StrongholdModel"), Vector3.zero, Quaternion.identity, "Scenes/scene_battle_asset_bladestronghold", "StrongholdModel");
                    Object.transform.position = TransformUtility.SSJJVector3ToUnityVector3(entity.X, entity.Y, entity.Z);
                    Object.transform.rotation = UnityEngine.Quaternion.Euler(new UnityEngine.Vector3(270, 0, 0));
                    Object.transform.localScale = new UnityEngine.Vector3(46, 46, 46);
                    Object.name = "Stronghold" + ent.lv;
                    break;
                case "buff_robchicken":
                {
                    hasRotation = true;
                    string objName = "smallegg_prefab";
                    // Level 5 selects the big egg and any other level the small one. The name
                    // appends the entity ID, so a level 5 egg with ID 12 becomes
                    // "bigegg_prefab12".
                    if (ent.lv == 5)
                    {
                        objName = "bigegg_prefab";
                    }
                    Object = InstantiateHelper.Instance.Instantiate( Vector3.zero, Quaternion.identity, "Scenes/scene_battle_asset_robchicken", objName);

                    Object.transform.position = TransformUtility.SSJJVector3ToUnityVector3(entity.X, entity.Y, entity.Z);
                    Object.name = objName + ent.ID;

                    // Requires the prefab to have at least one child, whose scale is reset to one.
                    Object.transform.GetChild(0).localScale = Vector3.one;
                }
                  
                    break;
                    
                    
                default:
                    break;
            }
        }
        
        /// <summary>
        /// Resolves the billboard component type by name through AssemblyManager and attaches it to
        /// the object's first child. The component is added only when it is absent, so repeated
        /// calls do not stack components. The object must have at least one child.
        /// </summary>
        public void BillBoard()
        {        
            Transform childT = this.Object.transform.GetChild(0);
            Type BillBoard = AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Render.BillBoardToCamera");
            Component BillBoardComponent = null;
            if( childT.gameObject.GetComponent(BillBoard) == null)
            {
                BillBoardComponent = childT.gameObject.AddComponent(BillBoard);
            }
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
            GameObject.Destroy(Object);
        }

        /// <summary>
        /// Expected to be called repeatedly with fresh entity data. The entity is replaced before
        /// UpdateTransform reads its ID.
        /// </summary>
        public void Update(SceneBuffEntity ent)
        {

            entity = ent;

            UpdateTransform();
        }

        /// <summary>
        /// Each call advances yaw by 1.5 degrees and wraps it, so 359.5 becomes 361 and then 1.
        /// Starting from zPlus 0 with top false, zPlus falls to -20.5 over 41 calls, at which point
        /// top flips. It then rises to 20.5 over 82 calls. One full bob therefore takes 164 calls.
        /// </summary>
        private void UpdateTransform()
        {
           if (hasRotation)
           {
            yaw += 1.5f;
            if (yaw >= 360)
            {
                yaw -= 360;
            }

            if (top)
            {
                zPlus += 0.5f;
            }
            else
            {
                zPlus -= 0.5f;
            }

            if (zPlus > zMoveMax)
            {
                top = false;
            }
            else if (zPlus < -zMoveMax)
            {
                top = true;
            }
           }
            // The position comes from the snapshot, not from entity.X/Y/Z. zPlus is added to the
            // SSJJ z before conversion. Non-rotating kinds keep zPlus at 0 and keep the rotation
            // set in the constructor.
            Vector3 pos = SnapshotManager.Instance.GetEntityPosition(entity.ID);
            Vector3 position = SSJJ.Utility.TransformUtility.SSJJVector3ToUnityVector3(pos.x, pos.y, pos.z + zPlus);
            Quaternion rotation = Quaternion.Euler(0, yaw, 0);

            Object.transform.position = position;
            if (hasRotation) Object.transform.rotation = rotation;
        }

        /// <summary>
        /// Orders ascending by entity.ID and returns 0 for equal IDs. A cast failure, or a null obj
        /// or entity, is caught and rethrown as a general Exception.
        /// </summary>
        public int CompareTo(object obj)
        {
            int result = 0;
            try
            {
                SceneBuff other = (SceneBuff)obj;
                if (result == 0)
                {
                    if (this.entity.ID > other.entity.ID)
                    {
                        result = 1;
                    }
                    else if (this.entity.ID < other.entity.ID)
                    {
                        result = -1;
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception("比较异常", e.InnerException);
            }
            return result;
        }
    }
}
