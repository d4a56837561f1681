// Stand-in for the Unity engine's animation: Animator (parameters held in tables, no clips played), Animation, clips and controllers as blank placeholders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class RuntimeAnimatorController : Object { }
    public partial class AnimatorOverrideController : RuntimeAnimatorController { }

    public partial struct AnimatorStateInfo
    {
        public int shortNameHash { get; set; }
        public float length { get; set; }
        /// <summary>
        /// Always false here, while Unity compares the name with the playing state.
        /// </summary>
        public bool IsName(string name) { return false; }
    }

    public partial class Animator : Behaviour
    {
        readonly Dictionary<int, float> floats = new Dictionary<int, float>();
        readonly Dictionary<int, bool> bools = new Dictionary<int, bool>();
        readonly Dictionary<int, float> layerWeights = new Dictionary<int, float>();

        public static int StringToHash(string name)
        {
            // A fixed hash of the name (FNV-1a), so the same name gives the same id in every run.
            unchecked
            {
                uint h = 2166136261;
                foreach (char c in name ?? "") { h ^= c; h *= 16777619; }
                return (int)h;
            }
        }

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public bool isHuman { get { return false; } }
        public float speed { get; set; } = 1f;

        public void SetFloat(string name, float value) { floats[StringToHash(name)] = value; }
        public void SetFloat(int id, float value) { floats[id] = value; }
        public void SetBool(string name, bool value) { bools[StringToHash(name)] = value; }
        public void SetBool(int id, bool value) { bools[id] = value; }
        public bool GetBool(string name) { return GetBool(StringToHash(name)); }
        public bool GetBool(int id) { bool v; return bools.TryGetValue(id, out v) && v; }
        public void SetInteger(string name, int value) { floats[StringToHash(name)] = value; }
        // A trigger is a bool that the (absent) state machine would consume.
        public void SetTrigger(string name) { SetBool(name, true); }
        public void SetTrigger(int id) { SetBool(id, true); }
        public void ResetTrigger(string name) { SetBool(name, false); }
        public void SetLayerWeight(int layerIndex, float weight) { layerWeights[layerIndex] = weight; }
        public float GetLayerWeight(int layerIndex) { float v; return layerWeights.TryGetValue(layerIndex, out v) ? v : (layerIndex == 0 ? 1f : 0f); }

        /// <summary>
        /// Gives a zero hash and zero length, since no state ever plays here, whereas Unity reports
        /// the layer's current state.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return default(AnimatorStateInfo); }
        public Transform GetBoneTransform(HumanBodyBones humanBoneId) { return null; }

        /// <summary>
        /// These calls change nothing here, while Unity starts the named state or blends into it.
        /// </summary>
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) { }
        public void PlayInFixedTime(string stateName, int layer = -1, float fixedTime = float.NegativeInfinity) { }
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = float.NegativeInfinity) { }
        public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration, int layer = -1, float fixedTimeOffset = 0f) { }
    }

    public partial class Animation : Behaviour
    {
    }

    public enum HumanBodyBones { Head = 10, LeftShoulder = 11, RightShoulder = 12 }
}
