/*
 * Wraps the scene object for one moving entity. The constructor maps the entity name to a resource
 * and bundle name and instantiates the asset if it loads. For "death_ray" it places the object at
 * a queen player's weapon anchor and configures its trail. Update stores the entity and moves the
 * object to the snapshot position. A death ray is tweened there, and a flying bomb is turned along
 * its direction of travel.
 */
using System.Collections.Generic;
using UnityEngine;

using SSJJ;
using SceneWeaponManager = SSJJ.Manager.SceneWeaponManager;
using SSJJ.Loading;
using SSJJ.Utility;
using SSJJ.Manager;
using Loader;
using SSJJ.Model.Entity;
using SSJJ.Model.Constants;
using SSJJ.Model.Weapon;
using SSJJ.Battle;

namespace SSJJ.Render
{
	public class SceneMoveObject
	{
	    public MoveEntity entity;
	    public GameObject Object;
	    public AssetBundle Bundle;
	    public bool IsHide = false;
        private Vector3 lastPos = Vector3.zero;

        public int ID
        {
            get
            {
                return entity == null ? 0 : entity.ID;
            }
        }

	    public SceneMoveObject() { }

	    public SceneMoveObject(MoveEntity ent)
	    {
	        entity = ent;

            // GetResName returns fixed names for three entity names. Any other name becomes
            // "third_<name>_effect", so "rocket" would map to "third_rocket_effect".
            string resName = GetResName(ent.name);

            string abname = EffectResIDConstant.getMoveObjectABName(ent.name);
            if (BattleUtility.LoadAsset(abname, resName) != null)
            {
                Object = InstantiateHelper.Instance.Instantiate(BattleUtility.LoadAsset(abname, resName),
                                                                Vector3.zero, Quaternion.identity, 
                                                                abname,
                                                                resName, 
                                                                ent.name != "death_ray");
            }
            else
            {
                Debug.LogError("Cann't find asset : " + abname + " " + resName);
            }
            
            // Every queen found overwrites the position. With several queens, the last one
            // enumerated decides where the ray starts.
            if (ent.name == "death_ray")
            {
			    foreach( KeyValuePair<int, SSJJ.Render.ThirdPerson> player in ThirdPlayerManager.Instance.Players)
			    {
				    if(player.Value.entity.Career == "queen")
				    {
					    if ( player.Value.rightWeaponAnchor != null)
					    {
						    Object.transform.position = player.Value.rightWeaponAnchor.position;
					    }
					    else
					    {
							// Without an anchor, the entity's Y and Z are swapped into Unity's
							// axis order and the point is raised 120 units.
							Object.transform.position = new Vector3(player.Value.entity.X, player.Value.entity.Z, player.Value.entity.Y) + new Vector3(0, 120, 0);
					    }

					    TrailRenderer renderer = Object.GetComponent<TrailRenderer>();
					    renderer.time = 0.5f;
					    renderer.startWidth = 10;
					    renderer.endWidth = 5.0f;
					    // With autodestruct set, the TrailRenderer removes its GameObject once the
					    // trail has no points left.
					    renderer.autodestruct = true;
				    }
			    }
		    }
    }

        private string GetResName(string career)
        {
            switch (career)
            {
                case "death_ray": return "BulletTrail1";
                case "PVE_FLYBOMB": return "WeaponFire_JJYX";
                case "PVE_MEDICALBAG": return "Ammunition";
            }

            return "third_" + career + "_effect";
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

	    /// <summary>
	    /// A death ray is not destroyed here. Its removal is left to the trail configured in the
	    /// constructor.
	    /// </summary>
	    public void Delete()
	    {
		    if ( entity.name != "death_ray")
		    {
				InstantiateHelper.Instance.Destroy(Object);
		    }

	    }

	    public void Update(MoveEntity ent)
	    {
	        entity = ent;

	        UpdateTransform();
	    }

	    /// <summary>
	    /// Rotation is Euler(0, 90 - yaw, 0). Yaw 30 gives 60 degrees, but a flying bomb first
	    /// subtracts 90 and so gets 150. lastPos is stored only for PVE_FLYBOMB, so only a flying
	    /// bomb can have its rotation replaced by a LookRotation along its motion.
	    /// </summary>
	    public void UpdateTransform()
	    {
            float yaw = entity.yaw;
	        if (entity.name == "PVE_FLYBOMB") yaw -= 90;

		    Vector3 position = SnapshotManager.Instance.GetEntityPositionUnity(entity.ID);
			Quaternion rotation = Quaternion.Euler(0, 90 - yaw, 0);

            if (lastPos != Vector3.zero && position != lastPos)
            {
                rotation = Quaternion.LookRotation(position - lastPos);
            }
            if (Object == null || Object.transform == null)
		    {
			    Debug.Log("Object is null");
		    }
            else if (entity.name == "death_ray")
            {
                // The death ray is tweened linearly at speed 10000 rather than snapped, which
                // smooths it between updates. Its rotation is not set.
                iTween.MoveTo(Object, iTween.Hash("speed", 10000, "position", position,
                                                  "easetype", iTween.EaseType.linear));
            }
            else
            {
                Object.transform.position = position;
                Object.transform.rotation = rotation;
            }
            if (entity.name == "PVE_FLYBOMB") lastPos = position;
	    }
	}
}
