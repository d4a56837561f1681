/*
 * Caches hit box data per career, loaded once from each career's character bundle and looked up by
 * a player's career. GenerateHitInfo must run for a career before GetCareerHitInfo can return
 * anything for it. A missing asset or a failed parse stores nothing, so a later call tries again.
 */
using System.Collections;
using BSPLib.Trace;
using Loader;
using SSJJ.Battle;
using SSJJ.Model.Entity;
using SSJJ.Utility;
namespace SSJJ.Character
{
    public class CharacterManager
    {

        private Hashtable careerHitboxTable = new Hashtable();

        private static CharacterManager instance = new CharacterManager();
        public static CharacterManager Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Returns null for any career not generated yet.
        /// </summary>
        public HitHelpInfo GetCareerHitInfo(PlayerEntity entity)
        {
            if (careerHitboxTable.ContainsKey(entity.Career))
                return (HitHelpInfo)careerHitboxTable[entity.Career];

            return null;
        }

        public void GenerateHitInfo(string career)
        {
            if (careerHitboxTable.Contains(career))
                return ;

            UnityEngine.AssetBundle bundle = AssetManager.GetBundle("Characters/character_" + career);
            UnityEngine.TextAsset asset = BattleUtility.LoadAsset<UnityEngine.TextAsset>(bundle, "hitbox", "Characters/character_" + career);
            if (asset == null)
                return ;

            HitHelpInfo info = HitBoxLoader.Load(asset.text);
            if (info == null)
                return ;

            info.Career = career;
            careerHitboxTable[career] = info;
        }
    }
}
