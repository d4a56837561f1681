/*
 * Places pooled minimap markers for scene buffs. Init builds five icons for "virusy" and
 * "ammunition" buffs and three for "weapon" buffs. HideImages hides them all and rewinds both
 * cursors, and each UpdateSceneBufPoint call takes the next free icon of its kind. Buffs beyond
 * the pool size in one pass get no marker.
 */
using Loader;
using SSJJ.Manager;
using SSJJ.Model.Entity;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SSJJ.Battle
{
    class BioSmallMapUI: BaseSmallMapUI
    {
        /// <summary>
        /// Cursors to the next unused icon in VirusyImages and WeaponImages; they return to zero
        /// only in HideImages.
        /// </summary>
        int virusyIndex = 0;
        int weaponIndex = 0;

        private const int Max_Virusy_Count = 5;
        private const int Max_Weapon_Count = 3;

        private List<Image> VirusyImages = new List<Image>();
        private List<Image> WeaponImages = new List<Image>();

        public override void Init()
        {
            base.Init();
            for (var i = 0; i < Max_Virusy_Count; i++)
            {
                VirusyImages.Add(CreatImage("rader_ammunitionicon", SceneMap.transform, "Scenes/scene_battle_asset"));
            }
            for (var i = 0; i < Max_Weapon_Count; i++)
            {
                WeaponImages.Add(CreatImage("rader_weapon", SceneMap.transform, "Scenes/scene_battle_asset"));
            }

        }

        public override void HideImages()
        {
            virusyIndex = 0;
            weaponIndex = 0;
            for (var i = 0; i < Max_Virusy_Count; i++)
            {
                VirusyImages[i].gameObject.setActiveByMove(false);
            }
            for (var i = 0; i < Max_Weapon_Count; i++)
            {
                WeaponImages[i].gameObject.setActiveByMove(false);

            }
        }

        public override void UpdateSceneBufPoint(SceneBuffEntity sceneBuff)
        {
            PlayerEntity myPlayer = MyPlayerManager.Instance.MyEntity;
            base.UpdateSceneBufPoint(sceneBuff);
            // Y and Z are swapped: the buff's Z becomes the vector's y and its Y becomes the
            // vector's z.
            Vector3 bp = new Vector3(sceneBuff.X, sceneBuff.Z, sceneBuff.Y);

            // Virusy and ammunition buffs share one pool. With six such buffs after a HideImages,
            // for example, the sixth finds virusyIndex at 5 and is skipped.
            if ((sceneBuff.bufName == "virusy" || sceneBuff.bufName == "ammunition") && virusyIndex < VirusyImages.Count)
            {
                RestricImagePositionUnity(bp, myPlayer, VirusyImages[virusyIndex]);
                virusyIndex++;
            }
            else if (sceneBuff.bufName == "weapon" && weaponIndex < WeaponImages.Count)
            {
                RestricImagePositionUnity(bp, myPlayer, WeaponImages[weaponIndex]);
                weaponIndex++;
            }
        }

    }
}
