/*
 * Lists skeleton bone names as string constants whose values equal their identifiers.
 * HitBoxGroupConstant matches hit bones against these exact strings, so a value here must equal
 * the bone's name in the model.
 */
namespace SSJJ.Model.Constants
{
    public class BoneNameConstant
    {
        /// <summary>
        /// Spine without a digit counts as stomach in HitBoxGroupConstant, together with Pelvis.
        /// Spine1 to Spine3 and Neck count as chest.
        /// </summary>
        public const string Bip01_Spine = "Bip01_Spine";
        public const string Bip01_Spine1 = "Bip01_Spine1";
        public const string Bip01_Spine2 = "Bip01_Spine2";
        public const string Bip01_Spine3 = "Bip01_Spine3";
        public const string Bip01_Head = "Bip01_Head";
        public const string Bip01_Neck = "Bip01_Neck";
        /// <summary>
        /// Clavicles, fingers, toes and the Bip01 root have no hit group and resolve to
        /// HITGROUP_NONE. Adding a bone here changes no hit grouping until HitBoxGroupConstant
        /// tests it too.
        /// </summary>
        public const string Bip01_L_Clavicle = "Bip01_L_Clavicle";
        public const string Bip01_L_UpperArm = "Bip01_L_UpperArm";
        public const string Bip01_L_Forearm = "Bip01_L_Forearm";
        public const string Bip01_L_Hand = "Bip01_L_Hand";
        public const string Bip01_L_Finger0 = "Bip01_L_Finger0";
        public const string Bip01_L_Finger01 = "Bip01_L_Finger01";
        public const string Bip01_R_Clavicle = "Bip01_R_Clavicle";
        public const string Bip01_R_UpperArm = "Bip01_R_UpperArm";
        public const string Bip01_R_Forearm = "Bip01_R_Forearm";
        public const string Bip01_R_Hand = "Bip01_R_Hand";
        public const string Bip01_R_Finger0 = "Bip01_R_Finger0";
        public const string Bip01_R_Finger01 = "Bip01_R_Finger01";
        public const string Bip01 = "Bip01";
        public const string Bip01_L_Calf = "Bip01_L_Calf";
        public const string Bip01_L_Thigh = "Bip01_L_Thigh";
        public const string Bip01_L_Foot = "Bip01_L_Foot";
        public const string Bip01_L_Toe0 = "Bip01_L_Toe0";
        public const string Bip01_R_Calf = "Bip01_R_Calf";
        public const string Bip01_R_Thigh = "Bip01_R_Thigh";
        public const string Bip01_R_Foot = "Bip01_R_Foot";
        public const string Bip01_R_Toe0 = "Bip01_R_Toe0";
        public const string Bip01_Pelvis = "Bip01_Pelvis";
    }
}
