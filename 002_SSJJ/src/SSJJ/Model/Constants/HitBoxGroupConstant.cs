/*
 * Classifies a hit bone into a body-part hit group. getHitGroup tests the bone name against each
 * group's private predicate in turn and returns the first match, using exact, case-sensitive
 * comparisons with the BoneNameConstant values. No bone appears in two groups, so the order of
 * tests never changes the result. Anything unmatched, including null, yields HITGROUP_NONE.
 */
namespace SSJJ.Model.Constants
{
    public class HitBoxGroupConstant
    {
        /// <summary>
        /// Groups run from 1 to 8, with no zero. The arms are numbered left then right (4, 5) but
        /// the legs right then left (6, 7), so the two pairs cannot be mapped with the same offset.
        /// </summary>
        public const int HITGROUP_HEAD = 1;
        public const int HITGROUP_CHEST = 2;
        public const int HITGROUP_STOMACH = 3;
        public const int HITGROUP_LEFTARM = 4;
        public const int HITGROUP_RIGHTARM = 5;
        public const int HITGROUP_RIGHTLEG = 6;
        public const int HITGROUP_LEFTLEG = 7;
        public const int HITGROUP_NONE = 8;

        private static bool isHeadGroup(string boneName)
        {
            if (boneName == BoneNameConstant.Bip01_Head)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Neck is counted with the upper spine bones as chest, not with the head.
        /// </summary>
        private static bool isChestGroup(string boneName)
        {
            if (   boneName == BoneNameConstant.Bip01_Neck
                || boneName == BoneNameConstant.Bip01_Spine1
                || boneName == BoneNameConstant.Bip01_Spine2
                || boneName == BoneNameConstant.Bip01_Spine3)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// The spine bone without a digit sits here with the pelvis, while Spine1 and above belong
        /// to the chest.
        /// </summary>
        private static bool isStomachGroup(string boneName)
        {
            if (boneName == BoneNameConstant.Bip01_Spine || boneName == BoneNameConstant.Bip01_Pelvis)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private static bool isLeftArmGroup(string boneName)
        {
            if (boneName == BoneNameConstant.Bip01_L_Forearm || boneName == BoneNameConstant.Bip01_L_UpperArm || boneName == BoneNameConstant.Bip01_L_Hand)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        private static bool isRightArmGroup(string boneName)
        {
            if (boneName == BoneNameConstant.Bip01_R_UpperArm || boneName == BoneNameConstant.Bip01_R_Forearm || boneName == BoneNameConstant.Bip01_R_Hand)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        private static bool isLeftLegGroup(string boneName)
        {
            if (boneName == BoneNameConstant.Bip01_L_Thigh || boneName == BoneNameConstant.Bip01_L_Calf || boneName == BoneNameConstant.Bip01_L_Foot)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        private static bool isRightLegGroup(string boneName)
        {
            if (boneName == BoneNameConstant.Bip01_R_Thigh || boneName == BoneNameConstant.Bip01_R_Calf || boneName == BoneNameConstant.Bip01_R_Foot)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// For example, Bip01_L_Calf fails the head, chest and stomach tests, then matches the left
        /// leg test and returns 7. Bip01_L_Clavicle, the fingers, the toes and the Bip01 root match
        /// no test and return 8.
        /// </summary>
        public static int getHitGroup(string boneName)
        {
            if (isHeadGroup(boneName))
            {
                return HITGROUP_HEAD;
            }
            else if (isChestGroup(boneName))
            {
                return HITGROUP_CHEST;
            }
            else if (isStomachGroup(boneName))
            {
                return HITGROUP_STOMACH;
            }
            else if (isLeftLegGroup(boneName))
            {
                return HITGROUP_LEFTLEG;
            }
            else if (isRightLegGroup(boneName))
            {
                return HITGROUP_RIGHTLEG;
            }
            else if (isLeftArmGroup(boneName))
            {
                return HITGROUP_LEFTARM;
            }
            else if (isRightArmGroup(boneName))
            {
                return HITGROUP_RIGHTARM;
            }

            // Reached for any name outside the seven groups, including empty and null.
            return HITGROUP_NONE;
        }
    }
}
