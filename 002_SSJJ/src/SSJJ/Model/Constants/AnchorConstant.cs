/*
 * Resolves head, hand and fire-point Transforms inside character models using Unity hierarchy
 * paths. The path constants use two bone naming styles, underscore-joined and space-separated, and
 * the hand-anchor methods choose between them by model kind through PlayerCareerConstant before
 * appending a child name built from WeaponConstant's third-person animation name. Every lookup
 * goes through Transform.Find, so a path that does not match the model yields null rather than an
 * exception. GetHead and the left fire lookup try several candidates in a fixed order and return
 * null when none match.
 */
using System;

namespace SSJJ.Model.Constants
{
    using UnityEngine;
    using System;
 using SSJJ.Model.Weapon;
	class AnchorConstant
	{
		 
		public const string HeroHead = "PlayerMesh/Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 Head";
	     
		public const string PveHead = "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 Head";
	     
		public const string PveDogHead = "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 Neck1/Bip01 Head";
	     
		public const string PveHead1 = "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Spine2/Bip01 Neck/Bip01 Head";
		public const string PveSpine = "Bip01/Bip01 Pelvis/Bip01 Spine";
	     
		public const string Head = "PlayerMesh/Bip01/Bip01_Pelvis/Bip01_Spine/Bip01_Spine1/Bip01_Spine2/Bip01_Neck/Bip01_Head";
	     
		/// <summary>
		/// Fire paths start under a Gun child and end at the fire node, so they are searched
		/// relative to the model root passed to the fire lookups.
		/// </summary>
		public const string RightFireAnchor = "Gun/PlayerMesh/Bip01/Bip01_Pelvis/Bip01_Spine/Bip01_Neck/Bip01_R_Clavicle/Bip01_R_UpperArm/Bip01_R_Forearm/Bip01_R_Hand/WeaponAnchor/Fire";
		 
		public const string LeftFireAnchor = "Gun/PlayerMesh/Bip01/Bip01_Pelvis/Bip01_Spine/Bip01_Neck/Bip01_L_Clavicle/Bip01_L_UpperArm/Bip01_L_Forearm/Bip01_L_Hand/WeaponAnchor2/fire2";

		/// <summary>
		/// Hand anchor paths end with a slash so the methods can append the WeaponAnchor_ child
		/// name directly.
		/// </summary>
		public const string RightHandAnchor = "PlayerMesh/Bip01/Bip01_Pelvis/Bip01_Spine/Bip01_Spine1/Bip01_Spine2/Bip01_Neck/Bip01_R_Clavicle/Bip01_R_UpperArm/Bip01_R_Forearm/Bip01_R_Hand/WeaponAnchorR/";
		 
		public const string LeftHandAnchor = "PlayerMesh/Bip01/Bip01_Pelvis/Bip01_Spine/Bip01_Spine1/Bip01_Spine2/Bip01_Neck/Bip01_L_Clavicle/Bip01_L_UpperArm/Bip01_L_Forearm/Bip01_L_Hand/WeaponAnchorL/";

		public const string Boss01LeftHandAnchor = "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Spine2/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/Bip01 R Hand";
     
		public const string Boss01RightHandAnchor = "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Spine2/Bip01 Neck/Bip01 L Clavicle/Bip01 L UpperArm/Bip01 L Forearm/Bip01 L Hand";

		public const string WomanRightHandAnchor = "PlayerMesh/Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/Bip01 R Hand/WeaponAnchorR/";

		public const string WomanLeftHandAnchor = "PlayerMesh/Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 L Clavicle/Bip01 L UpperArm/Bip01 L Forearm/Bip01 L Hand/WeaponAnchorL/";

		public const string QueenRightHandAnchor = "PlayerMesh/Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/Bip01 R Hand/WeaponAnchorR/";

		/// <summary>
		/// FBX career models use the space-separated woman path, queens use the queen path, and all
		/// others use the underscore path. The child is "WeaponAnchor_" plus the upper-cased
		/// animation name, with "_R" added for names starting with "double", for "gloves" and for
		/// "cat_claw". For example, an animation name "pistol" resolves to the chosen path plus
		/// "WeaponAnchor_PISTOL". A null weaponName throws.
		/// </summary>
		public static Transform GetRightWeaponAnchorTransform(Transform root, string weaponName)
		{
			Transform result = null;

			var anchor = PlayerCareerConstant.isFbxCareerModel(root.name) ? WomanRightHandAnchor : RightHandAnchor;
			// Checked after the FBX choice, so a queen model gets the queen path even when it is
			// also an FBX career model.
			if(PlayerCareerConstant.isQueen(root.name))
			{
				anchor = QueenRightHandAnchor;
			}
            if (weaponName.StartsWith("double") || weaponName == "gloves" || weaponName == "cat_claw")
            {
                result = root.Find(anchor + "WeaponAnchor_" +
                    WeaponConstant.getThirdWeaponAnimationName(weaponName).ToUpper() + "_R");
            }
            else
            {
                result = root.Find(anchor + "WeaponAnchor_" +
                    WeaponConstant.getThirdWeaponAnimationName(weaponName).ToUpper());
            }
			return result;
		}

		/// <summary>
		/// Chooses only between the woman and underscore paths, with no queen case, and appends
		/// "_L" for every weapon name. The result is null whenever the model has no such child.
		/// </summary>
		public static Transform GetLeftWeaponAnchorTransform(Transform root, string weaponName)
		{
			var anchor = PlayerCareerConstant.isFbxCareerModel(root.name) ? WomanLeftHandAnchor : LeftHandAnchor;
			Transform result = root.Find(anchor + "WeaponAnchor_" + 
				WeaponConstant.getThirdWeaponAnimationName(weaponName).ToUpper() + "_L");
			return result;
		}


		/// <summary>
		/// Tries Gun/WeaponAnchor/Fire, then the full LeftFireAnchor path, then
		/// Gun/WeaponAnchor2/Fire, and returns the first one found or null. weaponName is not read.
		/// </summary>
		public static Transform GetLeftWeaponAnchorFireTransform(Transform root, string weaponName)
		{
			Transform result= root.Find("Gun/WeaponAnchor/Fire");
			if (result == null)
			{
				result = root.Find(AnchorConstant.LeftFireAnchor);
				if (result == null)
				{
					result = root.Find("Gun/WeaponAnchor2/Fire");
				}
				return result;
			}
			return result;
		}

		/// <summary>
		/// result starts null, so the branch always runs and returns the RightFireAnchor lookup,
		/// null if absent. weaponName is not read.
		/// </summary>
		public static Transform GetRightWeaponAnchorFireTransform(Transform root, string weaponName)
		{
			Transform result = null;
			if (result == null)
			{
				result = root.Find(AnchorConstant.RightFireAnchor);
				return result;
			}
			return result;
		}
		 
		/// <summary>
		/// Prefers the humanoid Animator's Head bone. With no Animator, a non-humanoid rig or an
		/// unmapped head, it falls back to PveHead1, then HeroHead, then PveHead. PveDogHead and
		/// Head are not tried here.
		/// </summary>
		public static Transform GetHead(GameObject root)
		{
			Transform headTransform = null;
			Animator animator = root.GetComponent<Animator>();
			if (animator != null && animator.isHuman)
			{
				headTransform = animator.GetBoneTransform(HumanBodyBones.Head);
			}
			if ( headTransform == null )
			{
				headTransform = root.transform.Find(AnchorConstant.PveHead1);
				if ( headTransform == null )
				{
					headTransform = root.transform.Find(AnchorConstant.HeroHead);
				}
				if ( headTransform == null )
				{
					headTransform = root.transform.Find(AnchorConstant.PveHead);
				}
			}
			return headTransform;
		}
	}
}
