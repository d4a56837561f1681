/*
 * Adds pickup markers to the radar map. Init creates fixed pools of five ammunition-style icons
 * and three weapon icons under SceneMap. HideImages hides them all and rewinds both pool cursors,
 * and UpdateSceneBufPoint places the next free icon for each scene buff by name. The cursors only
 * rewind in HideImages, so between calls at most five virusy or ammunition buffs and three weapon
 * buffs can be placed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SSJJ.Data;
using SSJJ.Manager;
using SSJJ.Model.Entity;

namespace SSJJ.Battle
{
    class BioRaderUI : BaseRaderUI
    {
        private const int Max_Virusy_Count = 5;
        private const int Max_Weapon_Count = 3;
        private int virusyIndex = 0;
        private int weaponIndex = 0;

        private List<Image> VirusyImages = new List<Image>();
        private List<Image> WeaponImages = new List<Image>();

        public override void Init()
        {
            base.Init();
            for (int i = 0; i < Max_Virusy_Count; i++)
            {
                VirusyImages.Add(CreatImage("rader_ammunitionicon", SceneMap.transform));
            }
            for (int i = 0; i < Max_Weapon_Count; i++)
            {
                WeaponImages.Add(CreatImage("rader_weapon", SceneMap.transform));
            }
        }
        public override void HideImages()
        {
            virusyIndex = 0;
            weaponIndex = 0;
            for (int i = 0; i < Max_Virusy_Count; i++)
            {
                VirusyImages[i].gameObject.setActiveByMove(false);
            }
            for (int i = 0; i < Max_Weapon_Count; i++)
            {
                WeaponImages[i].gameObject.setActiveByMove(false);
            }
        }
       
        public override void UpdateSceneBufPoint(SceneBuffEntity sceneBuff)
        {
            PlayerEntity myEntity = MyPlayerManager.Instance.MyEntity;
            base.UpdateSceneBufPoint(sceneBuff);
            // The buff's Y and Z are swapped when building the point.
            Vector3 bufPoint = new Vector3(sceneBuff.X, sceneBuff.Z, sceneBuff.Y);
            // virusy and ammunition share one pool; any other name except weapon places no icon
            // here.
            if (sceneBuff.bufName == "virusy" || sceneBuff.bufName == "ammunition")
            {
                RestricImagePositionUnity(bufPoint, myEntity, VirusyImages[virusyIndex]);
                virusyIndex++;
            }
            else if (sceneBuff.bufName == "weapon")
            {
                RestricImagePositionUnity(bufPoint, myEntity, WeaponImages[weaponIndex]);
                weaponIndex++;
            }
        }
    }
}
