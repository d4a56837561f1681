/*
 * Tracks weapon pickup objects near the local player and raises UI events when the weapon offered
 * for a swap changes. Trigger callbacks keep ChangeWeaponObjects filled with colliders on layer 0,
 * and keep MyPlayerManager.isInCollisionTrigger in step with the BSPTrigger object. Each frame,
 * Update asks GetChangeWeapon for the weapon name of the nearest usable object. It raises
 * ShowChangeWeaponPanel or HideChangeWeaponPanel only when that name differs from the previous
 * frame's. The static instance points to the last component to run Awake.
 */
using System;
using System.Collections.Generic;
using SSJJ.Model;
using SSJJ.Model.Entity;
using SSJJ.Model.Weapon;
using SSJJ.Manager;
using UnityEngine;

namespace SSJJ.Character
{
	public class CharacterController : MonoBehaviour
	{
        public const string SquatTrigger = "SquatTrigger";
		public const string BSPTrigger = "BSPTrigger";
	    public static CharacterController instance;
	    public List<GameObject> ChangeWeaponObjects = new List<GameObject>();
        /// <summary>
        /// Starts as "none" so that the first frame with nothing in reach still differs from "" and
        /// raises HideChangeWeaponPanel once.
        /// </summary>
        string lastChangeWeaponName = "none";
        public string ChangeWeaponName;

        void Awake()
        {
            instance = this;
        }

        void Update()
        {
            ChangeWeaponName = GetChangeWeapon();
            // Events fire only on change, so the panel is not raised again every frame while the
            // same weapon stays in reach.
            if (ChangeWeaponName == "")
            {
                if (lastChangeWeaponName != ChangeWeaponName)
                {
                    lastChangeWeaponName = ChangeWeaponName;
                    EventManager.Instance.RaiseEvent("HideChangeWeaponPanel");
                }
            }
            else
            {
                if (lastChangeWeaponName != ChangeWeaponName)
                {
                    lastChangeWeaponName = ChangeWeaponName;
                    EventManager.Instance.RaiseEvent("ShowChangeWeaponPanel", ChangeWeaponName);
                }
            }
        }

        void OnTriggerEnter(Collider col)
        {
            // Layer 0 is Unity's Default layer; only objects on it become swap candidates. The
            // Contains check keeps each object in the list once.
            if (col.gameObject.layer == 0)
            {
                if (!ChangeWeaponObjects.Contains(col.gameObject))
                {
                    ChangeWeaponObjects.Add(col.gameObject);
                }
            }
			if (col.gameObject.name.Equals(BSPTrigger)) 
			{
				MyPlayerManager.Instance.isInCollisionTrigger = true;
			}
        }

        /// <summary>
        /// Repeats the enter logic on every frame of contact, so an object pruned by
        /// GetChangeWeapon is added back while contact lasts.
        /// </summary>
        void OnTriggerStay(Collider col)
        {
            if (col.gameObject.layer == 0)
            {
                if (!ChangeWeaponObjects.Contains(col.gameObject))
                {
                    ChangeWeaponObjects.Add(col.gameObject);
                }
            }
			if (col.gameObject.name.Equals(BSPTrigger)) 
			{
				MyPlayerManager.Instance.isInCollisionTrigger = true;
			}
        }

        void OnTriggerExit(Collider col)
        {
            if (col.gameObject.layer == 0)
            {
                if (ChangeWeaponObjects.Contains(col.gameObject))
                {
                    ChangeWeaponObjects.Remove(col.gameObject);
                }
            }
			if (col.gameObject.name.Equals(BSPTrigger)) 
			{
				MyPlayerManager.Instance.isInCollisionTrigger = false;
			}
        }

        /// <summary>
        /// Reused buffer for pruning, because entries cannot be removed from ChangeWeaponObjects
        /// inside its own foreach.
        /// </summary>
        List<GameObject> removeList = new List<GameObject>();
        /// <summary>
        /// Returns "" when nothing should be offered. Otherwise it returns the weapon name parsed
        /// from the nearest active candidate's object name. While scanning, it also prunes inactive
        /// candidates from the list.
        /// </summary>
        private string GetChangeWeapon()
        {
            PlayerEntity entity = MyPlayerManager.Instance.MyEntity;
            if (entity == null || entity.IsDead)
                return "";
            PlayerBag bag = MyPlayerManager.Instance.CurrentChangeBag;
            if (bag == null)
            {
                return "";
            }

            GameObject go = null;
            // A dis of 0 means no distance has been taken yet; the first active object sets it.
            // Because the test is <=, among equal distances the later object in the list wins.
            float dis = 0f;
            //镜头模式不取模型
            if (!MyPlayerManager.Instance.isObserver)
            {
                removeList.Clear();
                foreach (GameObject changeWeaponObject in ChangeWeaponObjects)
                {
                    if (changeWeaponObject != null && changeWeaponObject.activeSelf)
                    {
                        Vector3 changePos = changeWeaponObject.transform.position;
                        // The entity's Y is paired with the object's z and its Z with the object's
                        // y, so entity coordinates have y and z swapped relative to Unity
                        // positions.
                        Vector3 realPos = new Vector3(entity.X - changePos.x, entity.Y - changePos.z, entity.Z - changePos.y);
                        if (dis == 0) dis = realPos.sqrMagnitude;
                        if (realPos.sqrMagnitude <= dis)
                        {
                            dis = realPos.sqrMagnitude;
                            go = changeWeaponObject;
                        }
                    }
                    else
                    {
                        // Inactive objects are pruned; entries that compare equal to null stay in
                        // the list.
                        if (changeWeaponObject != null)
                            removeList.Add(changeWeaponObject);
                    }
                }
                foreach (GameObject go1 in removeList)
                {
                    ChangeWeaponObjects.Remove(go1);
                }
                removeList.Clear();
            }
            // In observer mode the loop is skipped, go stays null and nothing is offered.
            if (go == null)
            {
                dis = 0f;
                return "";
            }
            if (!go.name.Contains("third"))
            {
                dis = 0f;
                return "";
            }
            // Takes the text after the first '_' up to the end, or up to the last '_' when the
            // name ends in _ground. For example, third_m4a1_ground and third_m4a1 both give m4a1.
            int firstIndex = go.name.IndexOf("_");
            int lastIndex = go.name.Length;
            if (go.name.EndsWith("_ground"))
                lastIndex = go.name.LastIndexOf("_");
            string weaponName = go.name.Substring(firstIndex + 1, lastIndex - firstIndex - 1);

            int weaponType = WeaponConstant.GetWeaponType(weaponName);
            // The candidate is rejected if the bag has no weapon of that type or the type is 4. It
            // is also rejected if the type differs from the weapon currently held, or if race type
            // is 15 while the held weapon is a dagger.
            if (bag.GetWeapon(weaponType) == null || weaponType == 4)
            {
                dis = 0f;
                return "";
            }
            if (MyPlayerManager.Instance.MyEntity.CurrentWeapon != weaponType)
            {
                dis = 0f;
                return "";
            }
            if (BattleGameManager.Instance.RaceType == 15 && MyPlayerManager.Instance.MyEntity.CurrentWeaponName == "dagger")
            {
                dis = 0f;
                return "";
            }
            return weaponName;
        }
		
	}
}
